namespace CalvaTro
{
    partial class frmCheckForNewVersion
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCheckForNewVersion));
            this.customPanel1 = new ControlsBRAVATIX.CustomPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.timerCheckProductVersion = new System.Windows.Forms.Timer(this.components);
            this.linklblFileUrl = new System.Windows.Forms.LinkLabel();
            this.btnFinished = new System.Windows.Forms.Button();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblInstalledVersion = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblLatestVersion = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.customPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel1
            // 
            this.customPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.customPanel1.Controls.Add(this.textBox1);
            this.customPanel1.Curvature = 20;
            this.customPanel1.Location = new System.Drawing.Point(11, 17);
            this.customPanel1.Name = "customPanel1";
            this.customPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.customPanel1.Size = new System.Drawing.Size(471, 123);
            this.customPanel1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.LightGray;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = System.Drawing.Color.Black;
            this.textBox1.Location = new System.Drawing.Point(10, 10);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(451, 103);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Please wait -- checking whether a newer version is available...";
            // 
            // timerCheckProductVersion
            // 
            this.timerCheckProductVersion.Tick += new System.EventHandler(this.timerCheckProductVersion_Tick);
            // 
            // linklblFileUrl
            // 
            this.linklblFileUrl.AutoSize = true;
            this.linklblFileUrl.BackColor = System.Drawing.Color.Transparent;
            this.linklblFileUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklblFileUrl.ForeColor = System.Drawing.Color.Black;
            this.linklblFileUrl.LinkColor = System.Drawing.Color.White;
            this.linklblFileUrl.Location = new System.Drawing.Point(21, 158);
            this.linklblFileUrl.Name = "linklblFileUrl";
            this.linklblFileUrl.Size = new System.Drawing.Size(198, 15);
            this.linklblFileUrl.TabIndex = 3;
            this.linklblFileUrl.TabStop = true;
            this.linklblFileUrl.Text = "Link to newer version of application";
            this.linklblFileUrl.Visible = false;
            this.linklblFileUrl.Click += new System.EventHandler(this.linklblFileUrl_Click);
            // 
            // btnFinished
            // 
            this.btnFinished.Location = new System.Drawing.Point(384, 191);
            this.btnFinished.Name = "btnFinished";
            this.btnFinished.Size = new System.Drawing.Size(75, 23);
            this.btnFinished.TabIndex = 4;
            this.btnFinished.Text = "Finished";
            this.btnFinished.UseVisualStyleBackColor = true;
            this.btnFinished.Click += new System.EventHandler(this.btnFinished_Click);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(19, 191);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(103, 20);
            this.kryptonLabel1.StateNormal.ShortText.Color1 = System.Drawing.Color.White;
            this.kryptonLabel1.TabIndex = 5;
            this.kryptonLabel1.Values.Text = "Installed Version:";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(19, 216);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(90, 20);
            this.kryptonLabel2.StateNormal.ShortText.Color1 = System.Drawing.Color.White;
            this.kryptonLabel2.TabIndex = 6;
            this.kryptonLabel2.Values.Text = "Latest Version:";
            // 
            // lblInstalledVersion
            // 
            this.lblInstalledVersion.Location = new System.Drawing.Point(130, 191);
            this.lblInstalledVersion.Name = "lblInstalledVersion";
            this.lblInstalledVersion.Size = new System.Drawing.Size(36, 20);
            this.lblInstalledVersion.StateNormal.ShortText.Color1 = System.Drawing.Color.White;
            this.lblInstalledVersion.TabIndex = 7;
            this.lblInstalledVersion.Values.Text = "0.0.0";
            // 
            // lblLatestVersion
            // 
            this.lblLatestVersion.Location = new System.Drawing.Point(130, 216);
            this.lblLatestVersion.Name = "lblLatestVersion";
            this.lblLatestVersion.Size = new System.Drawing.Size(36, 20);
            this.lblLatestVersion.StateNormal.ShortText.Color1 = System.Drawing.Color.White;
            this.lblLatestVersion.TabIndex = 8;
            this.lblLatestVersion.Values.Text = "0.0.0";
            // 
            // frmCheckForNewVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.ClientSize = new System.Drawing.Size(495, 253);
            this.Controls.Add(this.customPanel1);
            this.Controls.Add(this.lblLatestVersion);
            this.Controls.Add(this.lblInstalledVersion);
            this.Controls.Add(this.kryptonLabel2);
            this.Controls.Add(this.kryptonLabel1);
            this.Controls.Add(this.btnFinished);
            this.Controls.Add(this.linklblFileUrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCheckForNewVersion";
            this.Padding = new System.Windows.Forms.Padding(20);
            this.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update -- Check For Latest Version";
            this.Load += new System.EventHandler(this.frmCheckForNewVersion_Load);
            this.customPanel1.ResumeLayout(false);
            this.customPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Timer timerCheckProductVersion;
        private System.Windows.Forms.LinkLabel linklblFileUrl;
        private System.Windows.Forms.Button btnFinished;
        private ControlsBRAVATIX.CustomPanel customPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblInstalledVersion;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblLatestVersion;
    }
}
