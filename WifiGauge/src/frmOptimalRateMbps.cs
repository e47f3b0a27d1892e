/*
 * Shows a dialog where the user picks a target rate from eighteen fixed Mbps choices, and stores
 * it in DataGlobals.OptimalPingRateBytesPerSec as bytes per second. Each choice converts as Mbps ×
 * 1,000,000 / 8, so 28 Mbps becomes 3,500,000 and 54 Mbps becomes 6,750,000. The constructor
 * builds the controls and then checks the button that matches the stored value. The OK handler
 * maps the checked button back to bytes and closes the form. To add a choice, add a case to the
 * switch, a branch to btnOK_Click and a control in InitializeComponent, keeping the same numbers
 * in all three.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using CalvaTro;

namespace WifiGauge
{
    public class frmOptimalRateMbps : KryptonForm
    {
        /// <summary>
        /// Owns non-control components such as kryptonManager, so Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Sets the Krypton palette and turns off form chrome through its Global properties in
        /// InitializeComponent.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ControlsBRAVATIX.CustomPanel customPanel1;
        private GroupBox groupBox1;
        private Button btnOK;
        /// <summary>
        /// All eighteen buttons sit in groupBox1, so checking one unchecks the others in the group.
        /// </summary>
        private RadioButton rdo26Mbps;
        private RadioButton rdo24Mbps;
        private RadioButton rdo20Mbps;
        private RadioButton rdo16Mbps;
        private RadioButton rdo14Mbps;
        private RadioButton rdo12Mbps;
        private RadioButton rdo10Mbps;
        private RadioButton rdo8Mbps;
        private RadioButton rdo6Mbps;
        private RadioButton rdo4Mbps;
        private RadioButton rdo2Mbps;
        private RadioButton rdo300Mbps;
        private RadioButton rdo200Mbps;
        private RadioButton rdo100Mbps;
        private RadioButton rdo54Mbps;
        private RadioButton rdo40Mbps;
        private RadioButton rdo32Mbps;
        private RadioButton rdo28Mbps;

        public frmOptimalRateMbps()
        {
            // This call must come first, because it creates the buttons the switch sets. It also
            // checks rdo4Mbps, and the switch below overrides that.
            this.InitializeComponent();

            // Matches exact byte values only. A stored value such as 3,400,000 or 0 matches no
            // case and falls to default.
            switch (DataGlobals.OptimalPingRateBytesPerSec)
            {
                case 250000:
                    rdo2Mbps.Checked = true;
                    break;
                case 500000:
                    rdo4Mbps.Checked = true;
                    break;
                case 750000:
                    rdo6Mbps.Checked = true;
                    break;
                case 1000000:
                    rdo8Mbps.Checked = true;
                    break;
                case 1250000:
                    rdo10Mbps.Checked = true;
                    break;
                case 1500000:
                    rdo12Mbps.Checked = true;
                    break;
                case 1750000:
                    rdo14Mbps.Checked = true;
                    break;
                case 2000000:
                    rdo16Mbps.Checked = true;
                    break;
                case 2500000:
                    rdo20Mbps.Checked = true;
                    break;
                case 3000000:
                    rdo24Mbps.Checked = true;
                    break;
                case 3250000:
                    rdo26Mbps.Checked = true;
                    break;
                case 3500000:
                    rdo28Mbps.Checked = true;
                    break;
                case 4000000:
                    rdo32Mbps.Checked = true;
                    break;
                case 5000000:
                    rdo40Mbps.Checked = true;
                    break;
                case 6750000:
                    rdo54Mbps.Checked = true;
                    break;
                case 12500000:
                    rdo100Mbps.Checked = true;
                    break;
                case 25000000:
                    rdo200Mbps.Checked = true;
                    break;
                case 37500000:
                    rdo300Mbps.Checked = true;
                    break;
                default:
                    // Writes 3,500,000 (28 Mbps) to the global at once, so the stored value
                    // matches the checked button. This write stays even if the dialog is later
                    // closed without OK.
                    DataGlobals.OptimalPingRateBytesPerSec = 3500000;
                    rdo28Mbps.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Checks the buttons in ascending order. The constructor always checks one of them, so one
        /// branch normally applies; if none were checked, the global would keep its value.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {    
            if (rdo2Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 250000;
            }
            else if (rdo4Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 500000;
            }
            else if (rdo6Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 750000;
            }
            else if (rdo8Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 1000000;
            }
            else if (rdo10Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 1250000;
            }
            else if (rdo12Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 1500000;
            }
            else if (rdo14Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 1750000;
            }
            else if (rdo16Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 2000000;
            }
            else if (rdo20Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 2500000;
            }
            else if (rdo24Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 3000000;
            }
            else if (rdo26Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 3250000;
            }
            else if (rdo28Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 3500000;
            }
            else if (rdo32Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 4000000;
            }
            else if (rdo40Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 5000000;
            }
            else if (rdo54Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 6750000;
            }
            else if (rdo100Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 12500000;
            }
            else if (rdo200Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 25000000;
            }
            else if (rdo300Mbps.Checked == true)
            {
                DataGlobals.OptimalPingRateBytesPerSec = 37500000;
            }

            // The handler only runs for OK, so closing from the title bar leaves the global as the
            // constructor set it.
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only created in InitializeComponent, so the null check covers disposal
            // before that runs.
            if ( disposing && ( components != null ) ) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// kryptonPanel fills the form and customPanel1 fills it with 20 pixels of padding.
        /// groupBox1 is docked at the top and holds two columns of nine buttons, at x 25 and x 125.
        /// The OK button sits below the group, and its Click event is wired to btnOK_Click here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.customPanel1 = new ControlsBRAVATIX.CustomPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdo300Mbps = new System.Windows.Forms.RadioButton();
            this.rdo200Mbps = new System.Windows.Forms.RadioButton();
            this.rdo100Mbps = new System.Windows.Forms.RadioButton();
            this.rdo54Mbps = new System.Windows.Forms.RadioButton();
            this.rdo40Mbps = new System.Windows.Forms.RadioButton();
            this.rdo32Mbps = new System.Windows.Forms.RadioButton();
            this.rdo28Mbps = new System.Windows.Forms.RadioButton();
            this.rdo26Mbps = new System.Windows.Forms.RadioButton();
            this.rdo24Mbps = new System.Windows.Forms.RadioButton();
            this.rdo20Mbps = new System.Windows.Forms.RadioButton();
            this.rdo16Mbps = new System.Windows.Forms.RadioButton();
            this.rdo14Mbps = new System.Windows.Forms.RadioButton();
            this.rdo12Mbps = new System.Windows.Forms.RadioButton();
            this.rdo10Mbps = new System.Windows.Forms.RadioButton();
            this.rdo8Mbps = new System.Windows.Forms.RadioButton();
            this.rdo6Mbps = new System.Windows.Forms.RadioButton();
            this.rdo4Mbps = new System.Windows.Forms.RadioButton();
            this.rdo2Mbps = new System.Windows.Forms.RadioButton();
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
            this.kryptonPanel.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.FormMain;
            this.kryptonPanel.Size = new System.Drawing.Size(262, 332);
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
            this.customPanel1.Size = new System.Drawing.Size(262, 332);
            this.customPanel1.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(94, 285);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdo300Mbps);
            this.groupBox1.Controls.Add(this.rdo200Mbps);
            this.groupBox1.Controls.Add(this.rdo100Mbps);
            this.groupBox1.Controls.Add(this.rdo54Mbps);
            this.groupBox1.Controls.Add(this.rdo40Mbps);
            this.groupBox1.Controls.Add(this.rdo32Mbps);
            this.groupBox1.Controls.Add(this.rdo28Mbps);
            this.groupBox1.Controls.Add(this.rdo26Mbps);
            this.groupBox1.Controls.Add(this.rdo24Mbps);
            this.groupBox1.Controls.Add(this.rdo20Mbps);
            this.groupBox1.Controls.Add(this.rdo16Mbps);
            this.groupBox1.Controls.Add(this.rdo14Mbps);
            this.groupBox1.Controls.Add(this.rdo12Mbps);
            this.groupBox1.Controls.Add(this.rdo10Mbps);
            this.groupBox1.Controls.Add(this.rdo8Mbps);
            this.groupBox1.Controls.Add(this.rdo6Mbps);
            this.groupBox1.Controls.Add(this.rdo4Mbps);
            this.groupBox1.Controls.Add(this.rdo2Mbps);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(20, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(222, 243);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Optimal Rate (Mbps)";
            // 
            // rdo300Mbps
            // 
            this.rdo300Mbps.AutoSize = true;
            this.rdo300Mbps.Location = new System.Drawing.Point(125, 190);
            this.rdo300Mbps.Name = "rdo300Mbps";
            this.rdo300Mbps.Size = new System.Drawing.Size(72, 17);
            this.rdo300Mbps.TabIndex = 17;
            this.rdo300Mbps.Text = "300 Mbps";
            this.rdo300Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo200Mbps
            // 
            this.rdo200Mbps.AutoSize = true;
            this.rdo200Mbps.Location = new System.Drawing.Point(125, 170);
            this.rdo200Mbps.Name = "rdo200Mbps";
            this.rdo200Mbps.Size = new System.Drawing.Size(72, 17);
            this.rdo200Mbps.TabIndex = 16;
            this.rdo200Mbps.Text = "200 Mbps";
            this.rdo200Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo100Mbps
            // 
            this.rdo100Mbps.AutoSize = true;
            this.rdo100Mbps.Location = new System.Drawing.Point(125, 150);
            this.rdo100Mbps.Name = "rdo100Mbps";
            this.rdo100Mbps.Size = new System.Drawing.Size(72, 17);
            this.rdo100Mbps.TabIndex = 15;
            this.rdo100Mbps.Text = "100 Mbps";
            this.rdo100Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo54Mbps
            // 
            this.rdo54Mbps.AutoSize = true;
            this.rdo54Mbps.Location = new System.Drawing.Point(125, 130);
            this.rdo54Mbps.Name = "rdo54Mbps";
            this.rdo54Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo54Mbps.TabIndex = 14;
            this.rdo54Mbps.Text = "54 Mbps";
            this.rdo54Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo40Mbps
            // 
            this.rdo40Mbps.AutoSize = true;
            this.rdo40Mbps.Location = new System.Drawing.Point(125, 110);
            this.rdo40Mbps.Name = "rdo40Mbps";
            this.rdo40Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo40Mbps.TabIndex = 13;
            this.rdo40Mbps.Text = "40 Mbps";
            this.rdo40Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo32Mbps
            // 
            this.rdo32Mbps.AutoSize = true;
            this.rdo32Mbps.Location = new System.Drawing.Point(125, 90);
            this.rdo32Mbps.Name = "rdo32Mbps";
            this.rdo32Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo32Mbps.TabIndex = 12;
            this.rdo32Mbps.Text = "32 Mbps";
            this.rdo32Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo28Mbps
            // 
            this.rdo28Mbps.AutoSize = true;
            this.rdo28Mbps.Location = new System.Drawing.Point(125, 70);
            this.rdo28Mbps.Name = "rdo28Mbps";
            this.rdo28Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo28Mbps.TabIndex = 11;
            this.rdo28Mbps.Text = "28 Mbps";
            this.rdo28Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo26Mbps
            // 
            this.rdo26Mbps.AutoSize = true;
            this.rdo26Mbps.Location = new System.Drawing.Point(125, 50);
            this.rdo26Mbps.Name = "rdo26Mbps";
            this.rdo26Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo26Mbps.TabIndex = 10;
            this.rdo26Mbps.Text = "26 Mbps";
            this.rdo26Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo24Mbps
            // 
            this.rdo24Mbps.AutoSize = true;
            this.rdo24Mbps.Location = new System.Drawing.Point(125, 30);
            this.rdo24Mbps.Name = "rdo24Mbps";
            this.rdo24Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo24Mbps.TabIndex = 9;
            this.rdo24Mbps.Text = "24 Mbps";
            this.rdo24Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo20Mbps
            // 
            this.rdo20Mbps.AutoSize = true;
            this.rdo20Mbps.Location = new System.Drawing.Point(25, 190);
            this.rdo20Mbps.Name = "rdo20Mbps";
            this.rdo20Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo20Mbps.TabIndex = 8;
            this.rdo20Mbps.Text = "20 Mbps";
            this.rdo20Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo16Mbps
            // 
            this.rdo16Mbps.AutoSize = true;
            this.rdo16Mbps.Location = new System.Drawing.Point(25, 170);
            this.rdo16Mbps.Name = "rdo16Mbps";
            this.rdo16Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo16Mbps.TabIndex = 7;
            this.rdo16Mbps.Text = "16 Mbps";
            this.rdo16Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo14Mbps
            // 
            this.rdo14Mbps.AutoSize = true;
            this.rdo14Mbps.Location = new System.Drawing.Point(25, 150);
            this.rdo14Mbps.Name = "rdo14Mbps";
            this.rdo14Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo14Mbps.TabIndex = 6;
            this.rdo14Mbps.Text = "14 Mbps";
            this.rdo14Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo12Mbps
            // 
            this.rdo12Mbps.AutoSize = true;
            this.rdo12Mbps.Location = new System.Drawing.Point(25, 130);
            this.rdo12Mbps.Name = "rdo12Mbps";
            this.rdo12Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo12Mbps.TabIndex = 5;
            this.rdo12Mbps.Text = "12 Mbps";
            this.rdo12Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo10Mbps
            // 
            this.rdo10Mbps.AutoSize = true;
            this.rdo10Mbps.Location = new System.Drawing.Point(25, 110);
            this.rdo10Mbps.Name = "rdo10Mbps";
            this.rdo10Mbps.Size = new System.Drawing.Size(66, 17);
            this.rdo10Mbps.TabIndex = 4;
            this.rdo10Mbps.Text = "10 Mbps";
            this.rdo10Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo8Mbps
            // 
            this.rdo8Mbps.AutoSize = true;
            this.rdo8Mbps.Location = new System.Drawing.Point(25, 90);
            this.rdo8Mbps.Name = "rdo8Mbps";
            this.rdo8Mbps.Size = new System.Drawing.Size(60, 17);
            this.rdo8Mbps.TabIndex = 3;
            this.rdo8Mbps.Text = "8 Mbps";
            this.rdo8Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo6Mbps
            // 
            this.rdo6Mbps.AutoSize = true;
            this.rdo6Mbps.Location = new System.Drawing.Point(25, 70);
            this.rdo6Mbps.Name = "rdo6Mbps";
            this.rdo6Mbps.Size = new System.Drawing.Size(60, 17);
            this.rdo6Mbps.TabIndex = 2;
            this.rdo6Mbps.Text = "6 Mbps";
            this.rdo6Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo4Mbps
            // 
            this.rdo4Mbps.AutoSize = true;
            this.rdo4Mbps.Checked = true;
            this.rdo4Mbps.Location = new System.Drawing.Point(25, 50);
            this.rdo4Mbps.Name = "rdo4Mbps";
            this.rdo4Mbps.Size = new System.Drawing.Size(60, 17);
            this.rdo4Mbps.TabIndex = 1;
            this.rdo4Mbps.TabStop = true;
            this.rdo4Mbps.Text = "4 Mbps";
            this.rdo4Mbps.UseVisualStyleBackColor = true;
            // 
            // rdo2Mbps
            // 
            this.rdo2Mbps.AutoSize = true;
            this.rdo2Mbps.Location = new System.Drawing.Point(25, 30);
            this.rdo2Mbps.Name = "rdo2Mbps";
            this.rdo2Mbps.Size = new System.Drawing.Size(60, 17);
            this.rdo2Mbps.TabIndex = 0;
            this.rdo2Mbps.Text = "2 Mbps";
            this.rdo2Mbps.UseVisualStyleBackColor = true;
            // 
            // frmOptimalRateMbps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 332);
            this.Controls.Add(this.kryptonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptimalRateMbps";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Optimal Rate (Mbps)";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.customPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
