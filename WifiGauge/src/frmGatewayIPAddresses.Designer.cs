namespace WifiGauge
{
    partial class frmGatewayIPAddresses
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
		private ControlsBRAVATIX.CustomPanel customPanel1;
		private System.Windows.Forms.Label label1;
		private IPAddressControlLib.IPAddressControl _ipAddressGateway5;
		private IPAddressControlLib.IPAddressControl _ipAddressGateway4;
		private IPAddressControlLib.IPAddressControl _ipAddressGateway3;
		private IPAddressControlLib.IPAddressControl _ipAddressGateway2;
		private IPAddressControlLib.IPAddressControl _ipAddressGateway1;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnCancel;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnOK;
		private System.Windows.Forms.GroupBox grpDevice2;
		private System.Windows.Forms.GroupBox grpDevice3;
		private System.Windows.Forms.GroupBox grpDevice1;
		private System.Windows.Forms.GroupBox grpDevice5;
		private System.Windows.Forms.GroupBox grpDevice4;
		private System.Windows.Forms.Label lblConnection1;
		private System.Windows.Forms.Label lblConnection3;
		private System.Windows.Forms.Label lblConnection2;
		private System.Windows.Forms.Label lblConnection5;
		private System.Windows.Forms.Label lblConnection4;
		private IPAddressControlLib.IPAddressControl _ipAddressLocal1;
		private System.Windows.Forms.Label lblGatewayIPAddr1;
		private System.Windows.Forms.Label lblLocalIPAddr1;
		private System.Windows.Forms.Label lblGatewayIPAddr5;
		private System.Windows.Forms.Label lblLocalIPAddr5;
		private System.Windows.Forms.Label lblGatewayIPAddr4;
		private System.Windows.Forms.Label lblLocalIPAddr4;
		private System.Windows.Forms.Label lblGatewayIPAddr3;
		private System.Windows.Forms.Label lblLocalIPAddr3;
		private System.Windows.Forms.Label lblGatewayIPAddr2;
		private System.Windows.Forms.Label lblLocalIPAddr2;
		private IPAddressControlLib.IPAddressControl _ipAddressLocal5;
		private IPAddressControlLib.IPAddressControl _ipAddressLocal4;
		private IPAddressControlLib.IPAddressControl _ipAddressLocal3;
		private IPAddressControlLib.IPAddressControl _ipAddressLocal2;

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
            this.grpDevice5 = new System.Windows.Forms.GroupBox();
            this._ipAddressLocal5 = new IPAddressControlLib.IPAddressControl();
            this.lblGatewayIPAddr5 = new System.Windows.Forms.Label();
            this.lblLocalIPAddr5 = new System.Windows.Forms.Label();
            this.lblConnection5 = new System.Windows.Forms.Label();
            this._ipAddressGateway5 = new IPAddressControlLib.IPAddressControl();
            this.grpDevice4 = new System.Windows.Forms.GroupBox();
            this._ipAddressLocal4 = new IPAddressControlLib.IPAddressControl();
            this.lblGatewayIPAddr4 = new System.Windows.Forms.Label();
            this.lblLocalIPAddr4 = new System.Windows.Forms.Label();
            this.lblConnection4 = new System.Windows.Forms.Label();
            this._ipAddressGateway4 = new IPAddressControlLib.IPAddressControl();
            this.grpDevice3 = new System.Windows.Forms.GroupBox();
            this._ipAddressLocal3 = new IPAddressControlLib.IPAddressControl();
            this.lblGatewayIPAddr3 = new System.Windows.Forms.Label();
            this.lblLocalIPAddr3 = new System.Windows.Forms.Label();
            this.lblConnection3 = new System.Windows.Forms.Label();
            this._ipAddressGateway3 = new IPAddressControlLib.IPAddressControl();
            this.grpDevice2 = new System.Windows.Forms.GroupBox();
            this._ipAddressLocal2 = new IPAddressControlLib.IPAddressControl();
            this.lblGatewayIPAddr2 = new System.Windows.Forms.Label();
            this.lblLocalIPAddr2 = new System.Windows.Forms.Label();
            this.lblConnection2 = new System.Windows.Forms.Label();
            this._ipAddressGateway2 = new IPAddressControlLib.IPAddressControl();
            this.grpDevice1 = new System.Windows.Forms.GroupBox();
            this._ipAddressLocal1 = new IPAddressControlLib.IPAddressControl();
            this.lblGatewayIPAddr1 = new System.Windows.Forms.Label();
            this.lblLocalIPAddr1 = new System.Windows.Forms.Label();
            this.lblConnection1 = new System.Windows.Forms.Label();
            this._ipAddressGateway1 = new IPAddressControlLib.IPAddressControl();
            this.btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnOK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            this.customPanel1.SuspendLayout();
            this.grpDevice5.SuspendLayout();
            this.grpDevice4.SuspendLayout();
            this.grpDevice3.SuspendLayout();
            this.grpDevice2.SuspendLayout();
            this.grpDevice1.SuspendLayout();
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
            this.kryptonPanel.Size = new System.Drawing.Size(616, 387);
            this.kryptonPanel.TabIndex = 0;
            // 
            // customPanel1
            // 
            this.customPanel1.Controls.Add(this.grpDevice5);
            this.customPanel1.Controls.Add(this.grpDevice4);
            this.customPanel1.Controls.Add(this.grpDevice3);
            this.customPanel1.Controls.Add(this.grpDevice2);
            this.customPanel1.Controls.Add(this.grpDevice1);
            this.customPanel1.Controls.Add(this.btnCancel);
            this.customPanel1.Controls.Add(this.btnOK);
            this.customPanel1.Controls.Add(this.label1);
            this.customPanel1.Curvature = 20;
            this.customPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customPanel1.Location = new System.Drawing.Point(0, 0);
            this.customPanel1.Name = "customPanel1";
            this.customPanel1.Size = new System.Drawing.Size(616, 387);
            this.customPanel1.TabIndex = 0;
            // 
            // grpDevice5
            // 
            this.grpDevice5.Controls.Add(this._ipAddressLocal5);
            this.grpDevice5.Controls.Add(this.lblGatewayIPAddr5);
            this.grpDevice5.Controls.Add(this.lblLocalIPAddr5);
            this.grpDevice5.Controls.Add(this.lblConnection5);
            this.grpDevice5.Controls.Add(this._ipAddressGateway5);
            this.grpDevice5.Location = new System.Drawing.Point(318, 159);
            this.grpDevice5.Name = "grpDevice5";
            this.grpDevice5.Size = new System.Drawing.Size(279, 100);
            this.grpDevice5.TabIndex = 29;
            this.grpDevice5.TabStop = false;
            this.grpDevice5.Text = "Device: 5     SSID: <NOT_CONNECTED>";
            // 
            // _ipAddressLocal5
            // 
            this._ipAddressLocal5.AllowInternalTab = false;
            this._ipAddressLocal5.AutoHeight = true;
            this._ipAddressLocal5.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressLocal5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressLocal5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressLocal5.Location = new System.Drawing.Point(122, 39);
            this._ipAddressLocal5.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressLocal5.Name = "_ipAddressLocal5";
            this._ipAddressLocal5.ReadOnly = true;
            this._ipAddressLocal5.Size = new System.Drawing.Size(120, 20);
            this._ipAddressLocal5.TabIndex = 28;
            this._ipAddressLocal5.Text = "0.0.0.0";
            // 
            // lblGatewayIPAddr5
            // 
            this.lblGatewayIPAddr5.AutoSize = true;
            this.lblGatewayIPAddr5.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblGatewayIPAddr5.Location = new System.Drawing.Point(6, 68);
            this.lblGatewayIPAddr5.Name = "lblGatewayIPAddr5";
            this.lblGatewayIPAddr5.Size = new System.Drawing.Size(106, 13);
            this.lblGatewayIPAddr5.TabIndex = 27;
            this.lblGatewayIPAddr5.Text = "Gateway IP Address:";
            // 
            // lblLocalIPAddr5
            // 
            this.lblLocalIPAddr5.AutoSize = true;
            this.lblLocalIPAddr5.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblLocalIPAddr5.Location = new System.Drawing.Point(6, 43);
            this.lblLocalIPAddr5.Name = "lblLocalIPAddr5";
            this.lblLocalIPAddr5.Size = new System.Drawing.Size(90, 13);
            this.lblLocalIPAddr5.TabIndex = 26;
            this.lblLocalIPAddr5.Text = "Local IP Address:";
            // 
            // lblConnection5
            // 
            this.lblConnection5.AutoSize = true;
            this.lblConnection5.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblConnection5.Location = new System.Drawing.Point(6, 19);
            this.lblConnection5.Name = "lblConnection5";
            this.lblConnection5.Size = new System.Drawing.Size(95, 13);
            this.lblConnection5.TabIndex = 25;
            this.lblConnection5.Text = "Connection Name:";
            // 
            // _ipAddressGateway5
            // 
            this._ipAddressGateway5.AllowInternalTab = false;
            this._ipAddressGateway5.AutoHeight = true;
            this._ipAddressGateway5.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressGateway5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressGateway5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressGateway5.Location = new System.Drawing.Point(122, 66);
            this._ipAddressGateway5.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressGateway5.Name = "_ipAddressGateway5";
            this._ipAddressGateway5.ReadOnly = false;
            this._ipAddressGateway5.Size = new System.Drawing.Size(120, 20);
            this._ipAddressGateway5.TabIndex = 24;
            this._ipAddressGateway5.Text = "0.0.0.0";
            // 
            // grpDevice4
            // 
            this.grpDevice4.Controls.Add(this._ipAddressLocal4);
            this.grpDevice4.Controls.Add(this.lblGatewayIPAddr4);
            this.grpDevice4.Controls.Add(this.lblLocalIPAddr4);
            this.grpDevice4.Controls.Add(this.lblConnection4);
            this.grpDevice4.Controls.Add(this._ipAddressGateway4);
            this.grpDevice4.Location = new System.Drawing.Point(318, 47);
            this.grpDevice4.Name = "grpDevice4";
            this.grpDevice4.Size = new System.Drawing.Size(279, 100);
            this.grpDevice4.TabIndex = 29;
            this.grpDevice4.TabStop = false;
            this.grpDevice4.Text = "Device: 4     SSID: <NOT_CONNECTED>";
            // 
            // _ipAddressLocal4
            // 
            this._ipAddressLocal4.AllowInternalTab = false;
            this._ipAddressLocal4.AutoHeight = true;
            this._ipAddressLocal4.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressLocal4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressLocal4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressLocal4.Location = new System.Drawing.Point(122, 39);
            this._ipAddressLocal4.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressLocal4.Name = "_ipAddressLocal4";
            this._ipAddressLocal4.ReadOnly = true;
            this._ipAddressLocal4.Size = new System.Drawing.Size(120, 20);
            this._ipAddressLocal4.TabIndex = 27;
            this._ipAddressLocal4.Text = "0.0.0.0";
            // 
            // lblGatewayIPAddr4
            // 
            this.lblGatewayIPAddr4.AutoSize = true;
            this.lblGatewayIPAddr4.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblGatewayIPAddr4.Location = new System.Drawing.Point(6, 68);
            this.lblGatewayIPAddr4.Name = "lblGatewayIPAddr4";
            this.lblGatewayIPAddr4.Size = new System.Drawing.Size(106, 13);
            this.lblGatewayIPAddr4.TabIndex = 26;
            this.lblGatewayIPAddr4.Text = "Gateway IP Address:";
            // 
            // lblLocalIPAddr4
            // 
            this.lblLocalIPAddr4.AutoSize = true;
            this.lblLocalIPAddr4.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblLocalIPAddr4.Location = new System.Drawing.Point(6, 43);
            this.lblLocalIPAddr4.Name = "lblLocalIPAddr4";
            this.lblLocalIPAddr4.Size = new System.Drawing.Size(90, 13);
            this.lblLocalIPAddr4.TabIndex = 25;
            this.lblLocalIPAddr4.Text = "Local IP Address:";
            // 
            // lblConnection4
            // 
            this.lblConnection4.AutoSize = true;
            this.lblConnection4.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblConnection4.Location = new System.Drawing.Point(6, 19);
            this.lblConnection4.Name = "lblConnection4";
            this.lblConnection4.Size = new System.Drawing.Size(95, 13);
            this.lblConnection4.TabIndex = 24;
            this.lblConnection4.Text = "Connection Name:";
            // 
            // _ipAddressGateway4
            // 
            this._ipAddressGateway4.AllowInternalTab = false;
            this._ipAddressGateway4.AutoHeight = true;
            this._ipAddressGateway4.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressGateway4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressGateway4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressGateway4.Location = new System.Drawing.Point(122, 66);
            this._ipAddressGateway4.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressGateway4.Name = "_ipAddressGateway4";
            this._ipAddressGateway4.ReadOnly = false;
            this._ipAddressGateway4.Size = new System.Drawing.Size(120, 20);
            this._ipAddressGateway4.TabIndex = 23;
            this._ipAddressGateway4.Text = "0.0.0.0";
            // 
            // grpDevice3
            // 
            this.grpDevice3.Controls.Add(this._ipAddressLocal3);
            this.grpDevice3.Controls.Add(this.lblGatewayIPAddr3);
            this.grpDevice3.Controls.Add(this.lblLocalIPAddr3);
            this.grpDevice3.Controls.Add(this.lblConnection3);
            this.grpDevice3.Controls.Add(this._ipAddressGateway3);
            this.grpDevice3.Location = new System.Drawing.Point(15, 271);
            this.grpDevice3.Name = "grpDevice3";
            this.grpDevice3.Size = new System.Drawing.Size(279, 100);
            this.grpDevice3.TabIndex = 29;
            this.grpDevice3.TabStop = false;
            this.grpDevice3.Text = "Device: 3     SSID: <NOT_CONNECTED>";
            // 
            // _ipAddressLocal3
            // 
            this._ipAddressLocal3.AllowInternalTab = false;
            this._ipAddressLocal3.AutoHeight = true;
            this._ipAddressLocal3.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressLocal3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressLocal3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressLocal3.Location = new System.Drawing.Point(122, 39);
            this._ipAddressLocal3.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressLocal3.Name = "_ipAddressLocal3";
            this._ipAddressLocal3.ReadOnly = true;
            this._ipAddressLocal3.Size = new System.Drawing.Size(120, 20);
            this._ipAddressLocal3.TabIndex = 26;
            this._ipAddressLocal3.Text = "0.0.0.0";
            // 
            // lblGatewayIPAddr3
            // 
            this.lblGatewayIPAddr3.AutoSize = true;
            this.lblGatewayIPAddr3.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblGatewayIPAddr3.Location = new System.Drawing.Point(6, 68);
            this.lblGatewayIPAddr3.Name = "lblGatewayIPAddr3";
            this.lblGatewayIPAddr3.Size = new System.Drawing.Size(106, 13);
            this.lblGatewayIPAddr3.TabIndex = 25;
            this.lblGatewayIPAddr3.Text = "Gateway IP Address:";
            // 
            // lblLocalIPAddr3
            // 
            this.lblLocalIPAddr3.AutoSize = true;
            this.lblLocalIPAddr3.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblLocalIPAddr3.Location = new System.Drawing.Point(6, 43);
            this.lblLocalIPAddr3.Name = "lblLocalIPAddr3";
            this.lblLocalIPAddr3.Size = new System.Drawing.Size(90, 13);
            this.lblLocalIPAddr3.TabIndex = 24;
            this.lblLocalIPAddr3.Text = "Local IP Address:";
            // 
            // lblConnection3
            // 
            this.lblConnection3.AutoSize = true;
            this.lblConnection3.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblConnection3.Location = new System.Drawing.Point(6, 19);
            this.lblConnection3.Name = "lblConnection3";
            this.lblConnection3.Size = new System.Drawing.Size(95, 13);
            this.lblConnection3.TabIndex = 23;
            this.lblConnection3.Text = "Connection Name:";
            // 
            // _ipAddressGateway3
            // 
            this._ipAddressGateway3.AllowInternalTab = false;
            this._ipAddressGateway3.AutoHeight = true;
            this._ipAddressGateway3.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressGateway3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressGateway3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressGateway3.Location = new System.Drawing.Point(122, 66);
            this._ipAddressGateway3.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressGateway3.Name = "_ipAddressGateway3";
            this._ipAddressGateway3.ReadOnly = false;
            this._ipAddressGateway3.Size = new System.Drawing.Size(120, 20);
            this._ipAddressGateway3.TabIndex = 22;
            this._ipAddressGateway3.Text = "0.0.0.0";
            // 
            // grpDevice2
            // 
            this.grpDevice2.Controls.Add(this._ipAddressLocal2);
            this.grpDevice2.Controls.Add(this.lblGatewayIPAddr2);
            this.grpDevice2.Controls.Add(this.lblLocalIPAddr2);
            this.grpDevice2.Controls.Add(this.lblConnection2);
            this.grpDevice2.Controls.Add(this._ipAddressGateway2);
            this.grpDevice2.Location = new System.Drawing.Point(16, 159);
            this.grpDevice2.Name = "grpDevice2";
            this.grpDevice2.Size = new System.Drawing.Size(279, 100);
            this.grpDevice2.TabIndex = 28;
            this.grpDevice2.TabStop = false;
            this.grpDevice2.Text = "Device: 2     SSID: <NOT_CONNECTED>";
            // 
            // _ipAddressLocal2
            // 
            this._ipAddressLocal2.AllowInternalTab = false;
            this._ipAddressLocal2.AutoHeight = true;
            this._ipAddressLocal2.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressLocal2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressLocal2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressLocal2.Location = new System.Drawing.Point(122, 39);
            this._ipAddressLocal2.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressLocal2.Name = "_ipAddressLocal2";
            this._ipAddressLocal2.ReadOnly = true;
            this._ipAddressLocal2.Size = new System.Drawing.Size(120, 20);
            this._ipAddressLocal2.TabIndex = 25;
            this._ipAddressLocal2.Text = "0.0.0.0";
            // 
            // lblGatewayIPAddr2
            // 
            this.lblGatewayIPAddr2.AutoSize = true;
            this.lblGatewayIPAddr2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblGatewayIPAddr2.Location = new System.Drawing.Point(6, 68);
            this.lblGatewayIPAddr2.Name = "lblGatewayIPAddr2";
            this.lblGatewayIPAddr2.Size = new System.Drawing.Size(106, 13);
            this.lblGatewayIPAddr2.TabIndex = 24;
            this.lblGatewayIPAddr2.Text = "Gateway IP Address:";
            // 
            // lblLocalIPAddr2
            // 
            this.lblLocalIPAddr2.AutoSize = true;
            this.lblLocalIPAddr2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblLocalIPAddr2.Location = new System.Drawing.Point(6, 43);
            this.lblLocalIPAddr2.Name = "lblLocalIPAddr2";
            this.lblLocalIPAddr2.Size = new System.Drawing.Size(90, 13);
            this.lblLocalIPAddr2.TabIndex = 23;
            this.lblLocalIPAddr2.Text = "Local IP Address:";
            // 
            // lblConnection2
            // 
            this.lblConnection2.AutoSize = true;
            this.lblConnection2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblConnection2.Location = new System.Drawing.Point(6, 19);
            this.lblConnection2.Name = "lblConnection2";
            this.lblConnection2.Size = new System.Drawing.Size(95, 13);
            this.lblConnection2.TabIndex = 22;
            this.lblConnection2.Text = "Connection Name:";
            // 
            // _ipAddressGateway2
            // 
            this._ipAddressGateway2.AllowInternalTab = false;
            this._ipAddressGateway2.AutoHeight = true;
            this._ipAddressGateway2.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressGateway2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressGateway2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressGateway2.Location = new System.Drawing.Point(122, 66);
            this._ipAddressGateway2.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressGateway2.Name = "_ipAddressGateway2";
            this._ipAddressGateway2.ReadOnly = false;
            this._ipAddressGateway2.Size = new System.Drawing.Size(120, 20);
            this._ipAddressGateway2.TabIndex = 21;
            this._ipAddressGateway2.Text = "0.0.0.0";
            // 
            // grpDevice1
            // 
            this.grpDevice1.Controls.Add(this._ipAddressLocal1);
            this.grpDevice1.Controls.Add(this.lblGatewayIPAddr1);
            this.grpDevice1.Controls.Add(this.lblLocalIPAddr1);
            this.grpDevice1.Controls.Add(this.lblConnection1);
            this.grpDevice1.Controls.Add(this._ipAddressGateway1);
            this.grpDevice1.Location = new System.Drawing.Point(16, 47);
            this.grpDevice1.Name = "grpDevice1";
            this.grpDevice1.Size = new System.Drawing.Size(279, 100);
            this.grpDevice1.TabIndex = 27;
            this.grpDevice1.TabStop = false;
            this.grpDevice1.Text = "Device: 1     SSID: <NOT_CONNECTED>";
            // 
            // _ipAddressLocal1
            // 
            this._ipAddressLocal1.AllowInternalTab = false;
            this._ipAddressLocal1.AutoHeight = true;
            this._ipAddressLocal1.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressLocal1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressLocal1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressLocal1.Location = new System.Drawing.Point(122, 39);
            this._ipAddressLocal1.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressLocal1.Name = "_ipAddressLocal1";
            this._ipAddressLocal1.ReadOnly = true;
            this._ipAddressLocal1.Size = new System.Drawing.Size(120, 20);
            this._ipAddressLocal1.TabIndex = 24;
            this._ipAddressLocal1.Text = "0.0.0.0";
            // 
            // lblGatewayIPAddr1
            // 
            this.lblGatewayIPAddr1.AutoSize = true;
            this.lblGatewayIPAddr1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblGatewayIPAddr1.Location = new System.Drawing.Point(6, 68);
            this.lblGatewayIPAddr1.Name = "lblGatewayIPAddr1";
            this.lblGatewayIPAddr1.Size = new System.Drawing.Size(106, 13);
            this.lblGatewayIPAddr1.TabIndex = 23;
            this.lblGatewayIPAddr1.Text = "Gateway IP Address:";
            // 
            // lblLocalIPAddr1
            // 
            this.lblLocalIPAddr1.AutoSize = true;
            this.lblLocalIPAddr1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblLocalIPAddr1.Location = new System.Drawing.Point(6, 43);
            this.lblLocalIPAddr1.Name = "lblLocalIPAddr1";
            this.lblLocalIPAddr1.Size = new System.Drawing.Size(90, 13);
            this.lblLocalIPAddr1.TabIndex = 22;
            this.lblLocalIPAddr1.Text = "Local IP Address:";
            // 
            // lblConnection1
            // 
            this.lblConnection1.AutoSize = true;
            this.lblConnection1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblConnection1.Location = new System.Drawing.Point(6, 19);
            this.lblConnection1.Name = "lblConnection1";
            this.lblConnection1.Size = new System.Drawing.Size(95, 13);
            this.lblConnection1.TabIndex = 21;
            this.lblConnection1.Text = "Connection Name:";
            // 
            // _ipAddressGateway1
            // 
            this._ipAddressGateway1.AllowInternalTab = false;
            this._ipAddressGateway1.AutoHeight = true;
            this._ipAddressGateway1.BackColor = System.Drawing.SystemColors.Window;
            this._ipAddressGateway1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipAddressGateway1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipAddressGateway1.Location = new System.Drawing.Point(122, 66);
            this._ipAddressGateway1.MinimumSize = new System.Drawing.Size(87, 20);
            this._ipAddressGateway1.Name = "_ipAddressGateway1";
            this._ipAddressGateway1.ReadOnly = false;
            this._ipAddressGateway1.Size = new System.Drawing.Size(120, 20);
            this._ipAddressGateway1.TabIndex = 20;
            this._ipAddressGateway1.Text = "0.0.0.0";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(476, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Values.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(340, 310);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 25);
            this.btnOK.TabIndex = 25;
            this.btnOK.Values.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(118, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(381, 20);
            this.label1.TabIndex = 15;
            this.label1.Text = "Gateway IP Addresses for Associated Access Points";
            // 
            // frmGatewayIPAddresses
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 387);
            this.ControlBox = false;
			this.Controls.Add(this.kryptonPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGatewayIPAddresses";
			this.ShowIcon = false;
            this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Gateway IP Addresses";
			this.Load += new System.EventHandler(this.frmGatewayIPAddresses_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.customPanel1.ResumeLayout(false);
            this.customPanel1.PerformLayout();
            this.grpDevice5.ResumeLayout(false);
            this.grpDevice5.PerformLayout();
            this.grpDevice4.ResumeLayout(false);
            this.grpDevice4.PerformLayout();
            this.grpDevice3.ResumeLayout(false);
            this.grpDevice3.PerformLayout();
            this.grpDevice2.ResumeLayout(false);
            this.grpDevice2.PerformLayout();
            this.grpDevice1.ResumeLayout(false);
            this.grpDevice1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
