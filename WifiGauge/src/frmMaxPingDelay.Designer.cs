namespace WifiGauge
{
    partial class frmMaxPingDelay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.customPanel1 = new ControlsBRAVATIX.CustomPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdo6000Msec = new System.Windows.Forms.RadioButton();
            this.rdo5000Msec = new System.Windows.Forms.RadioButton();
            this.rdo4000Msec = new System.Windows.Forms.RadioButton();
            this.rdo3500Msec = new System.Windows.Forms.RadioButton();
            this.rdo3000Msec = new System.Windows.Forms.RadioButton();
            this.rdo2500Msec = new System.Windows.Forms.RadioButton();
            this.rdo2000Msec = new System.Windows.Forms.RadioButton();
            this.rdo1500Msec = new System.Windows.Forms.RadioButton();
            this.rdo1000Msec = new System.Windows.Forms.RadioButton();
            this.rdo500Msec = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            this.customPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonManager
            // 
            this.kryptonManager.GlobalAllowFormChrome = false;
            this.kryptonManager.GlobalPaletteMode = ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2007Black;
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.customPanel1);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(262, 248);
            this.kryptonPanel.TabIndex = 0;
            // 
            // customPanel1
            // 
            this.customPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.customPanel1.BackColor2 = System.Drawing.Color.Gainsboro;
            this.customPanel1.Controls.Add(this.btnOK);
            this.customPanel1.Controls.Add(this.groupBox1);
            this.customPanel1.Curvature = 20;
            this.customPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customPanel1.Location = new System.Drawing.Point(0, 0);
            this.customPanel1.Name = "customPanel1";
            this.customPanel1.Padding = new System.Windows.Forms.Padding(20);
            this.customPanel1.Size = new System.Drawing.Size(262, 248);
            this.customPanel1.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(94, 196);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdo6000Msec);
            this.groupBox1.Controls.Add(this.rdo5000Msec);
            this.groupBox1.Controls.Add(this.rdo4000Msec);
            this.groupBox1.Controls.Add(this.rdo3500Msec);
            this.groupBox1.Controls.Add(this.rdo3000Msec);
            this.groupBox1.Controls.Add(this.rdo2500Msec);
            this.groupBox1.Controls.Add(this.rdo2000Msec);
            this.groupBox1.Controls.Add(this.rdo1500Msec);
            this.groupBox1.Controls.Add(this.rdo1000Msec);
            this.groupBox1.Controls.Add(this.rdo500Msec);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(20, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(222, 151);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Max Ping Delay (Msec)";
            // 
            // rdo6000Msec
            // 
            this.rdo6000Msec.AutoSize = true;
            this.rdo6000Msec.Location = new System.Drawing.Point(125, 110);
            this.rdo6000Msec.Name = "rdo6000Msec";
            this.rdo6000Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo6000Msec.TabIndex = 13;
            this.rdo6000Msec.Text = "6000 Msec";
            this.rdo6000Msec.UseVisualStyleBackColor = true;
            // 
            // rdo5000Msec
            // 
            this.rdo5000Msec.AutoSize = true;
            this.rdo5000Msec.Location = new System.Drawing.Point(125, 90);
            this.rdo5000Msec.Name = "rdo5000Msec";
            this.rdo5000Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo5000Msec.TabIndex = 12;
            this.rdo5000Msec.Text = "5000 Msec";
            this.rdo5000Msec.UseVisualStyleBackColor = true;
            // 
            // rdo4000Msec
            // 
            this.rdo4000Msec.AutoSize = true;
            this.rdo4000Msec.Location = new System.Drawing.Point(125, 70);
            this.rdo4000Msec.Name = "rdo4000Msec";
            this.rdo4000Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo4000Msec.TabIndex = 11;
            this.rdo4000Msec.Text = "4000 Msec";
            this.rdo4000Msec.UseVisualStyleBackColor = true;
            // 
            // rdo3500Msec
            // 
            this.rdo3500Msec.AutoSize = true;
            this.rdo3500Msec.Checked = true;
            this.rdo3500Msec.Location = new System.Drawing.Point(125, 50);
            this.rdo3500Msec.Name = "rdo3500Msec";
            this.rdo3500Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo3500Msec.TabIndex = 10;
            this.rdo3500Msec.TabStop = true;
            this.rdo3500Msec.Text = "3500 Msec";
            this.rdo3500Msec.UseVisualStyleBackColor = true;
            // 
            // rdo3000Msec
            // 
            this.rdo3000Msec.AutoSize = true;
            this.rdo3000Msec.Location = new System.Drawing.Point(125, 30);
            this.rdo3000Msec.Name = "rdo3000Msec";
            this.rdo3000Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo3000Msec.TabIndex = 9;
            this.rdo3000Msec.Text = "3000 Msec";
            this.rdo3000Msec.UseVisualStyleBackColor = true;
            // 
            // rdo2500Msec
            // 
            this.rdo2500Msec.AutoSize = true;
            this.rdo2500Msec.Location = new System.Drawing.Point(25, 110);
            this.rdo2500Msec.Name = "rdo2500Msec";
            this.rdo2500Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo2500Msec.TabIndex = 5;
            this.rdo2500Msec.Text = "2500 Msec";
            this.rdo2500Msec.UseVisualStyleBackColor = true;
            // 
            // rdo2000Msec
            // 
            this.rdo2000Msec.AutoSize = true;
            this.rdo2000Msec.Location = new System.Drawing.Point(25, 90);
            this.rdo2000Msec.Name = "rdo2000Msec";
            this.rdo2000Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo2000Msec.TabIndex = 4;
            this.rdo2000Msec.Text = "2000 Msec";
            this.rdo2000Msec.UseVisualStyleBackColor = true;
            // 
            // rdo1500Msec
            // 
            this.rdo1500Msec.AutoSize = true;
            this.rdo1500Msec.Location = new System.Drawing.Point(25, 70);
            this.rdo1500Msec.Name = "rdo1500Msec";
            this.rdo1500Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo1500Msec.TabIndex = 3;
            this.rdo1500Msec.Text = "1500 Msec";
            this.rdo1500Msec.UseVisualStyleBackColor = true;
            // 
            // rdo1000Msec
            // 
            this.rdo1000Msec.AutoSize = true;
            this.rdo1000Msec.Location = new System.Drawing.Point(25, 50);
            this.rdo1000Msec.Name = "rdo1000Msec";
            this.rdo1000Msec.Size = new System.Drawing.Size(78, 17);
            this.rdo1000Msec.TabIndex = 2;
            this.rdo1000Msec.Text = "1000 Msec";
            this.rdo1000Msec.UseVisualStyleBackColor = true;
            // 
            // rdo500Msec
            // 
            this.rdo500Msec.AutoSize = true;
            this.rdo500Msec.Location = new System.Drawing.Point(25, 30);
            this.rdo500Msec.Name = "rdo500Msec";
            this.rdo500Msec.Size = new System.Drawing.Size(72, 17);
            this.rdo500Msec.TabIndex = 1;
            this.rdo500Msec.Text = "500 Msec";
            this.rdo500Msec.UseVisualStyleBackColor = true;
            // 
            // frmMaxPingDelay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 248);
            this.Controls.Add(this.kryptonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMaxPingDelay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Max Ping Delay (Msec)";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.customPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ControlsBRAVATIX.CustomPanel customPanel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdo6000Msec;
        private System.Windows.Forms.RadioButton rdo5000Msec;
        private System.Windows.Forms.RadioButton rdo4000Msec;
        private System.Windows.Forms.RadioButton rdo3500Msec;
        private System.Windows.Forms.RadioButton rdo3000Msec;
        private System.Windows.Forms.RadioButton rdo2500Msec;
        private System.Windows.Forms.RadioButton rdo2000Msec;
        private System.Windows.Forms.RadioButton rdo1500Msec;
        private System.Windows.Forms.RadioButton rdo1000Msec;
        private System.Windows.Forms.RadioButton rdo500Msec;
    }
}
