/*
 * A settings dialog for the packet size used per iteration, offering fourteen fixed sizes as radio
 * buttons. The constructor reads the shared value DataGlobals.PacketSizePerIteration and checks
 * the matching button. The OK handler writes the checked size back to that value and passes the
 * same number to IfxEagleEngine.SetPacketSizePerIteration. InitializeComponent must run before the
 * constructor's switch, because the switch sets Checked on buttons that InitializeComponent
 * creates. A stored size that is not in the list is reset to 16384 as soon as the form is built,
 * whether or not OK is pressed.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;
using EvvaVel;
using ComponentFactory.Krypton.Toolkit;

#endregion Using Directives

namespace WifiGauge
{
	/// <summary>
	/// Summary description for frmPingPacketSize.
	/// </summary>
	public class frmPingPacketSize : KryptonForm
	{
		#region Class Members

		/// <summary>
		/// Container that owns the Krypton manager. Dispose releases it along with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private KryptonManager kryptonManager;
        private KryptonPanel kryptonPanel;
        private ControlsBRAVATIX.CustomPanel customPanel1;
        private System.Windows.Forms.Button btnOK;
        private GroupBox groupBox1;
        /// <summary>
        /// Each button stands for the size in its label. The same numbers appear in the constructor
        /// switch, in btnOK_Click and in InitializeComponent, so adding or removing a size means
        /// editing all three places.
        /// </summary>
        private RadioButton rdo64Bytes;
        private RadioButton rdo128Bytes;
        private RadioButton rdo256Bytes;
        private RadioButton rdo512Bytes;
        private RadioButton rdo1024Bytes;
        private RadioButton rdo2048Bytes;
        private RadioButton rdo4096Bytes;
        private RadioButton rdo8192Bytes;
        private RadioButton rdo16384Bytes;
        private RadioButton rdo24576Bytes;
        private RadioButton rdo32768Bytes;
        private RadioButton rdo40960Bytes;
        private RadioButton rdo49152Bytes;
        private RadioButton rdo57344Bytes;


		#endregion Class Members

		#region Class Constructor

		/// <summary>
		/// Class Constructor.
		/// </summary>
        public frmPingPacketSize()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Set radio button selection based on current packet size
            switch (DataGlobals.PacketSizePerIteration)
            {
                case 64:
                    rdo64Bytes.Checked = true;
                    break;
                case 128:
                    rdo128Bytes.Checked = true;
                    break;
                case 256:
                    rdo256Bytes.Checked = true;
                    break;
                case 512:
                    rdo512Bytes.Checked = true;
                    break;
                case 1024:
                    rdo1024Bytes.Checked = true;
                    break;
                case 2048:
                    rdo2048Bytes.Checked = true;
                    break;
                case 4096:
                    rdo4096Bytes.Checked = true;
                    break;
                case 8192:
                    rdo8192Bytes.Checked = true;
                    break;
                case 16384:
                    rdo16384Bytes.Checked = true;
                    break;
                case 24576:
                    rdo24576Bytes.Checked = true;
                    break;
                case 32768:
                    rdo32768Bytes.Checked = true;
                    break;
                case 40960:
                    rdo40960Bytes.Checked = true;
                    break;
                case 49152:
                    rdo49152Bytes.Checked = true;
                    break;
                case 57344:
                    rdo57344Bytes.Checked = true;
                    break;
                // A size outside the list, such as 1500, is written back to DataGlobals here as
                // 16384, and the 16384 button is checked. This changes shared state during
                // construction, not only when OK is pressed.
                default:
                    DataGlobals.PacketSizePerIteration = 16384;
                    rdo16384Bytes.Checked = true;
                    break;
            }

		}
		#endregion Class Constructor

		#region Control Event Methods


        /// <summary>
        /// Tests the buttons from smallest to largest and stores the first checked one. All the
        /// buttons sit in groupBox1, so WinForms lets only one be checked. If none were checked,
        /// the stored value would stay as it is and still be passed on below.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Determine packet size from radio button selection
            if (rdo64Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 64;
            else if (rdo128Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 128;
            else if (rdo256Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 256;
            else if (rdo512Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 512;
            else if (rdo1024Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 1024;
            else if (rdo2048Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 2048;
            else if (rdo4096Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 4096;
            else if (rdo8192Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 8192;
            else if (rdo16384Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 16384;
            else if (rdo24576Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 24576;
            else if (rdo32768Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 32768;
            else if (rdo40960Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 40960;
            else if (rdo49152Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 49152;
            else if (rdo57344Bytes.Checked == true)            
                DataGlobals.PacketSizePerIteration = 57344;

            // The engine gets exactly the value just stored, cast to int, so DataGlobals and the
            // engine keep the same size.
            IfxEagleEngine.SetPacketSizePerIteration((int)DataGlobals.PacketSizePerIteration);

            // The engine is updated before the form is hidden and closed, so the new size is
            // already in effect when the dialog goes away.
            this.Hide();
            this.Close();
        }

		#endregion Control Event Methods

		#region Class Destructor

		/// <summary>
        /// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true for an explicit Dispose call and false for a finalizer call. Only
			// the explicit call releases the managed components.
			if ( disposing )
			{
				// Skips disposal if the container was never assigned.
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			// Always runs, so the base form frees its own resources in both cases.
			base.Dispose( disposing );
		}
		#endregion Class Destructor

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
            this.rdo57344Bytes = new System.Windows.Forms.RadioButton();
            this.rdo49152Bytes = new System.Windows.Forms.RadioButton();
            this.rdo40960Bytes = new System.Windows.Forms.RadioButton();
            this.rdo32768Bytes = new System.Windows.Forms.RadioButton();
            this.rdo24576Bytes = new System.Windows.Forms.RadioButton();
            this.rdo16384Bytes = new System.Windows.Forms.RadioButton();
            this.rdo8192Bytes = new System.Windows.Forms.RadioButton();
            this.rdo4096Bytes = new System.Windows.Forms.RadioButton();
            this.rdo2048Bytes = new System.Windows.Forms.RadioButton();
            this.rdo1024Bytes = new System.Windows.Forms.RadioButton();
            this.rdo512Bytes = new System.Windows.Forms.RadioButton();
            this.rdo256Bytes = new System.Windows.Forms.RadioButton();
            this.rdo128Bytes = new System.Windows.Forms.RadioButton();
            this.rdo64Bytes = new System.Windows.Forms.RadioButton();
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
            this.kryptonPanel.Size = new System.Drawing.Size(262, 295);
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
            this.customPanel1.Size = new System.Drawing.Size(262, 295);
            this.customPanel1.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(94, 238);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdo57344Bytes);
            this.groupBox1.Controls.Add(this.rdo49152Bytes);
            this.groupBox1.Controls.Add(this.rdo40960Bytes);
            this.groupBox1.Controls.Add(this.rdo32768Bytes);
            this.groupBox1.Controls.Add(this.rdo24576Bytes);
            this.groupBox1.Controls.Add(this.rdo16384Bytes);
            this.groupBox1.Controls.Add(this.rdo8192Bytes);
            this.groupBox1.Controls.Add(this.rdo4096Bytes);
            this.groupBox1.Controls.Add(this.rdo2048Bytes);
            this.groupBox1.Controls.Add(this.rdo1024Bytes);
            this.groupBox1.Controls.Add(this.rdo512Bytes);
            this.groupBox1.Controls.Add(this.rdo256Bytes);
            this.groupBox1.Controls.Add(this.rdo128Bytes);
            this.groupBox1.Controls.Add(this.rdo64Bytes);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(20, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(222, 190);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Packet Size (Bytes)";
            // 
            // rdo57344Bytes
            // 
            this.rdo57344Bytes.AutoSize = true;
            this.rdo57344Bytes.Location = new System.Drawing.Point(125, 150);
            this.rdo57344Bytes.Name = "rdo57344Bytes";
            this.rdo57344Bytes.Size = new System.Drawing.Size(83, 17);
            this.rdo57344Bytes.TabIndex = 15;
            this.rdo57344Bytes.Text = "57344 bytes";
            this.rdo57344Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo49152Bytes
            // 
            this.rdo49152Bytes.AutoSize = true;
            this.rdo49152Bytes.Location = new System.Drawing.Point(125, 130);
            this.rdo49152Bytes.Name = "rdo49152Bytes";
            this.rdo49152Bytes.Size = new System.Drawing.Size(83, 17);
            this.rdo49152Bytes.TabIndex = 14;
            this.rdo49152Bytes.Text = "49152 bytes";
            this.rdo49152Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo40960Bytes
            // 
            this.rdo40960Bytes.AutoSize = true;
            this.rdo40960Bytes.Location = new System.Drawing.Point(125, 110);
            this.rdo40960Bytes.Name = "rdo40960Bytes";
            this.rdo40960Bytes.Size = new System.Drawing.Size(83, 17);
            this.rdo40960Bytes.TabIndex = 13;
            this.rdo40960Bytes.Text = "40960 bytes";
            this.rdo40960Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo32768Bytes
            // 
            this.rdo32768Bytes.AutoSize = true;
            this.rdo32768Bytes.Location = new System.Drawing.Point(125, 90);
            this.rdo32768Bytes.Name = "rdo32768Bytes";
            this.rdo32768Bytes.Size = new System.Drawing.Size(83, 17);
            this.rdo32768Bytes.TabIndex = 12;
            this.rdo32768Bytes.Text = "32768 bytes";
            this.rdo32768Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo24576Bytes
            // 
            this.rdo24576Bytes.AutoSize = true;
            this.rdo24576Bytes.Location = new System.Drawing.Point(125, 70);
            this.rdo24576Bytes.Name = "rdo24576Bytes";
            this.rdo24576Bytes.Size = new System.Drawing.Size(83, 17);
            this.rdo24576Bytes.TabIndex = 11;
            this.rdo24576Bytes.Text = "24576 bytes";
            this.rdo24576Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo16384Bytes
            // 
            this.rdo16384Bytes.AutoSize = true;
            this.rdo16384Bytes.Checked = true;
            this.rdo16384Bytes.Location = new System.Drawing.Point(125, 50);
            this.rdo16384Bytes.Name = "rdo16384Bytes";
            this.rdo16384Bytes.Size = new System.Drawing.Size(83, 17);
            this.rdo16384Bytes.TabIndex = 10;
            this.rdo16384Bytes.TabStop = true;
            this.rdo16384Bytes.Text = "16384 bytes";
            this.rdo16384Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo8192Bytes
            // 
            this.rdo8192Bytes.AutoSize = true;
            this.rdo8192Bytes.Location = new System.Drawing.Point(125, 30);
            this.rdo8192Bytes.Name = "rdo8192Bytes";
            this.rdo8192Bytes.Size = new System.Drawing.Size(77, 17);
            this.rdo8192Bytes.TabIndex = 9;
            this.rdo8192Bytes.Text = "8192 bytes";
            this.rdo8192Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo4096Bytes
            // 
            this.rdo4096Bytes.AutoSize = true;
            this.rdo4096Bytes.Location = new System.Drawing.Point(25, 150);
            this.rdo4096Bytes.Name = "rdo4096Bytes";
            this.rdo4096Bytes.Size = new System.Drawing.Size(77, 17);
            this.rdo4096Bytes.TabIndex = 7;
            this.rdo4096Bytes.Text = "4096 bytes";
            this.rdo4096Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo2048Bytes
            // 
            this.rdo2048Bytes.AutoSize = true;
            this.rdo2048Bytes.Location = new System.Drawing.Point(25, 130);
            this.rdo2048Bytes.Name = "rdo2048Bytes";
            this.rdo2048Bytes.Size = new System.Drawing.Size(77, 17);
            this.rdo2048Bytes.TabIndex = 6;
            this.rdo2048Bytes.Text = "2048 bytes";
            this.rdo2048Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo1024Bytes
            // 
            this.rdo1024Bytes.AutoSize = true;
            this.rdo1024Bytes.Location = new System.Drawing.Point(25, 110);
            this.rdo1024Bytes.Name = "rdo1024Bytes";
            this.rdo1024Bytes.Size = new System.Drawing.Size(77, 17);
            this.rdo1024Bytes.TabIndex = 5;
            this.rdo1024Bytes.Text = "1024 bytes";
            this.rdo1024Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo512Bytes
            // 
            this.rdo512Bytes.AutoSize = true;
            this.rdo512Bytes.Location = new System.Drawing.Point(25, 90);
            this.rdo512Bytes.Name = "rdo512Bytes";
            this.rdo512Bytes.Size = new System.Drawing.Size(71, 17);
            this.rdo512Bytes.TabIndex = 4;
            this.rdo512Bytes.Text = "512 bytes";
            this.rdo512Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo256Bytes
            // 
            this.rdo256Bytes.AutoSize = true;
            this.rdo256Bytes.Location = new System.Drawing.Point(25, 70);
            this.rdo256Bytes.Name = "rdo256Bytes";
            this.rdo256Bytes.Size = new System.Drawing.Size(71, 17);
            this.rdo256Bytes.TabIndex = 3;
            this.rdo256Bytes.Text = "256 bytes";
            this.rdo256Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo128Bytes
            // 
            this.rdo128Bytes.AutoSize = true;
            this.rdo128Bytes.Location = new System.Drawing.Point(25, 50);
            this.rdo128Bytes.Name = "rdo128Bytes";
            this.rdo128Bytes.Size = new System.Drawing.Size(71, 17);
            this.rdo128Bytes.TabIndex = 2;
            this.rdo128Bytes.Text = "128 bytes";
            this.rdo128Bytes.UseVisualStyleBackColor = true;
            // 
            // rdo64Bytes
            // 
            this.rdo64Bytes.AutoSize = true;
            this.rdo64Bytes.Location = new System.Drawing.Point(25, 30);
            this.rdo64Bytes.Name = "rdo64Bytes";
            this.rdo64Bytes.Size = new System.Drawing.Size(65, 17);
            this.rdo64Bytes.TabIndex = 1;
            this.rdo64Bytes.Text = "64 bytes";
            this.rdo64Bytes.UseVisualStyleBackColor = true;
            // 
            // frmPingPacketSize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 295);
            this.Controls.Add(this.kryptonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPingPacketSize";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Packet Size";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.customPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code
	}
}
