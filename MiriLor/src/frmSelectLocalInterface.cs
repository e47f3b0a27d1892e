/*
 * A modal dialog that checks that a local network adapter holds the expected static address, then
 * logs in to the diagnostic access point and records what it reports in OpenwrtGlobals. The
 * constructor asks the Windows Firewall to open TCP ports 7561 and 7560; if that fails, it
 * arranges for the dialog to cancel itself as soon as it loads. Load fills the grid with the
 * matching adapters, selects the first row and copies that row's address into the static
 * SelectedInterface, which later grid clicks keep updated. Connect runs a fixed sequence of
 * reachability and daemon checks against DefaultIpAddrWifiBuilder and advances the progress bar
 * between steps. It closes with OK only when every check passes, while Cancel and Demo Mode close
 * with Cancel and Ignore. The settings live in static fields, so every instance shares them and
 * callers can set them before the form is built.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;
using ControlsBRAVATIX;
using PelmeTec;
using NetFwTypeLib;
using raltatec;

namespace MiriLor
{
    /// <summary>
    /// The caller tells the outcome apart by DialogResult: OK after a full login, Cancel after any
    /// failure or the Cancel button, and Ignore for Demo Mode.
    /// </summary>
    public class frmSelectLocalInterface : KryptonForm
    {
        #region -- Class Fields

        /// <summary>
        /// Set to the most recently constructed instance. The field is static, so it keeps pointing
        /// at that form after the form closes, until another instance replaces it.
        /// </summary>
        public static frmSelectLocalInterface m_TheForm = null;
        /// <summary>
        /// Cached from ctrlGrid in the constructor; Load and ctrlGrid_Click read row selection
        /// through this view.
        /// </summary>
        private KryptonDataGridView dv;
        /// <summary>
        /// Backing table of the grid; Load adds rows in the order friendly name, description,
        /// physical address, IP address, and ctrlGrid_Click depends on that column order.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// The address a local adapter must contain to appear in the grid. It also becomes
        /// SelectedInterface when Load finds a match.
        /// </summary>
        private static String s_strStaticIPAddrForLocalInterface = "10.0.0.35";
        /// <summary>
        /// Holds the sentinel until Load or a grid click stores a row's address; btnConnect closes
        /// the dialog without logging in while the sentinel is still here.
        /// </summary>
        private static String s_strSelectedInterface = "0.0.0.0";
        /// <summary>
        /// Overwritten by every constructor call, so the last argument passed decides whether Load
        /// hides the Demo Mode button.
        /// </summary>
        private static Boolean s_bIsDemoModeSupported = true;
        /// <summary>
        /// Target of every check in btnConnect_Click; on success it is copied into
        /// OpenwrtGlobals.WifiBuilderIpAddress.
        /// </summary>
        private static String s_strDefaultIpAddrWifiBuilder = "10.0.0.100";
        private static String s_strRootPassword = "admin";
        #endregion

        #region -- Class Properties

        /// <summary>
        /// Static accessors so callers can change the expected adapter address before creating the
        /// dialog; Load reads the value each time it runs.
        /// </summary>
        public static String OurStaticIPAddrForLocalInterface
        {
            get { return s_strStaticIPAddrForLocalInterface; }
            set { s_strStaticIPAddrForLocalInterface = value; }
        }
        /// <summary>
        /// Read by btnConnect_Click to decide whether any adapter was chosen; written by Load and
        /// ctrlGrid_Click.
        /// </summary>
        public static String SelectedInterface
        {
            get { return s_strSelectedInterface; }
            set { s_strSelectedInterface = value; }
        }
        /// <summary>
        /// Read only in Load, after the constructor has already overwritten it with its argument.
        /// </summary>
        public static Boolean IsDemoModeSupported
        {
            set { s_bIsDemoModeSupported = value; }
            get { return s_bIsDemoModeSupported; }
        }
        /// <summary>
        /// The connect sequence requires a value longer than seven characters, the length of the
        /// shortest dotted quad, before it tries anything.
        /// </summary>
        public static String DefaultIpAddrWifiBuilder
        {
            set { s_strDefaultIpAddrWifiBuilder = value; }
            get { return s_strDefaultIpAddrWifiBuilder; }
        }
        public static String RootPassword
        {
            set { s_strRootPassword = value; }
            get { return s_strRootPassword; }
        }
        #endregion

        #region -- Constructor Methods

        /// <summary>
        /// bShowDemoModeButton is stored in the static IsDemoModeSupported flag rather than an
        /// instance field, so it also affects any other instance.
        /// </summary>
        public frmSelectLocalInterface(bool bShowDemoModeButton)
        {
            InitializeComponent();

            // These must be taken after InitializeComponent has created ctrlGrid; the Load handler
            // uses them even when a firewall check below returns early.
            dv = ctrlGrid.OurDataView;
            dt = ctrlGrid.OurDataTable;
            m_TheForm = this;
            frmSelectLocalInterface.IsDemoModeSupported = bShowDemoModeButton;

            // ------------------------------------------
            //  Open local socket ports for our local use
            // ------------------------------------------

            bool Result;
            // All firewall work is skipped when the firewall is off, leaving both ports as the
            // system has them.
            if (FireWall.IsFirewallEnabled())
            {
                // Opens 7561 for TCP from any scope and IP version. The rule is then checked
                // separately, because adding it and the port being allowed are tested as two
                // conditions.
                Result = FireWall.GloballyOpenPort("WifiBuilder-DaqServer", 7561, NET_FW_SCOPE_.NET_FW_SCOPE_ALL, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP, NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY);
                if (Result == false)
                {
                    String strMsg = String.Format("Port {0} is blocked by Windows' Firewall. The application uses this port to communicate with the diagnostic access point.  It will be necessary to configure the Firewall to allow remote TCP access to this port.  Here is a link you might find helpful:\n\nhttp://windows.microsoft.com/en-us/windows/open-port-windows-firewall#1TC=windows-7\n\nAlternatively, you can also disable the Windows firewall.", 7561);
                    KryptonMessageBox.Show(strMsg, "Port Blocked By Windows' Firewall", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.Hide();
                    // A constructor cannot end a modal dialog yet, so the Cancel result is
                    // attached to Load. When the dialog is shown and loads, setting DialogResult
                    // closes it. The return skips the remaining port checks.
                    this.Load += delegate { this.DialogResult = System.Windows.Forms.DialogResult.Cancel; };
                    return;
                }

                Result = FireWall.IsPortAllowed(7561);
                if (Result == false)
                {
                    String strMsg = String.Format("Port {0} is blocked by Windows' Firewall. The application uses this port to communicate with the diagnostic access point.  It will be necessary to configure the Firewall to allow remote TCP access to this port.  Here is a link you might find helpful:\n\nhttp://windows.microsoft.com/en-us/windows/open-port-windows-firewall#1TC=windows-7\n\nAlternatively, you can also disable the Windows firewall.", 7561);
                    KryptonMessageBox.Show(strMsg, "Port Blocked By Windows' Firewall", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.Hide();
                    this.Load += delegate { this.DialogResult = System.Windows.Forms.DialogResult.Cancel; };
                    return;
                }

                // Port 7560 is handled only after 7561 has been opened and verified, so a failure
                // on 7561 never touches 7560.
                Result = FireWall.GloballyOpenPort("WifiBuilder-DbgMsgServer", 7560, NET_FW_SCOPE_.NET_FW_SCOPE_ALL, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP, NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY);
                if (Result == false)
                {
                    String strMsg = String.Format("Port {0} is blocked by Windows' Firewall. The application uses this port to communicate with the diagnostic access point.  It will be necessary to configure the Firewall to allow remote TCP access to this port.  Here is a link you might find helpful:\n\nhttp://windows.microsoft.com/en-us/windows/open-port-windows-firewall#1TC=windows-7\n\nAlternatively, you can also disable the Windows firewall.", 7560);
                    KryptonMessageBox.Show(strMsg, "Port Blocked By Windows' Firewall", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.Hide();
                    this.Load += delegate { this.DialogResult = System.Windows.Forms.DialogResult.Cancel; };
                    return;
                }

                Result = FireWall.IsPortAllowed(7560);
                if (Result == false)
                {
                    String strMsg = String.Format("Port {0} is blocked by Windows' Firewall. The application uses this port to communicate with the diagnostic access point.  It will be necessary to configure the Firewall to allow remote TCP access to this port.  Here is a link you might find helpful:\n\nhttp://windows.microsoft.com/en-us/windows/open-port-windows-firewall#1TC=windows-7\n\nAlternatively, you can also disable the Windows firewall.", 7560);
                    KryptonMessageBox.Show(strMsg, "Port Blocked By Windows' Firewall", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.Hide();
                    this.Load += delegate { this.DialogResult = System.Windows.Forms.DialogResult.Cancel; };
                    return;
                }
            }  // if

        } // ()

        #endregion

        #region -- Event Handlers

        /// <summary>
        /// Runs when the dialog is first shown; the designer subscribed it before any Cancel
        /// delegate the constructor may add, so this handler runs first.
        /// </summary>
        private void frmSelectLocalInterface_Load(object sender, EventArgs e)
        {
            // Setup event handlers for this form

            ctrlGrid.Callback_CellClick = ctrlGrid_Click;

            // Populate the grid from the static IP address boxes entries

            ArrayList arrayList = new ArrayList();
            // The adapter manager fills this list; the count it returns is kept globally,
            // separately from how many adapters match below.
            arrayList.Clear();

            AdapterMgr adapterManager = new AdapterMgr();
            OpenwrtGlobals.Count_ListOfInterfaces = adapterManager.GetListOfLocalAdapters_Version2(arrayList);

            try
            {
                ctrlGrid.ClearTable();

                int Count = 0;

                // Add all network adapters which match the static IP address

                foreach (AdapterInfo info in arrayList)
                {
                    String FriendlyName = "";
                    String Description = "";
                    String PhysicalAddress = "";
                    String IPAddress = "";

                    // Only adapters whose IPAddress contains the expected static address are
                    // listed; the count of matches decides whether the dialog continues.
                    if (info.IPAddress.Contains(OurStaticIPAddrForLocalInterface) == true)
                    {
                        FriendlyName = info.FriendlyName.ToString();
                        Description = info.Description.ToString();
                        PhysicalAddress = info.PhysicalAddress.ToString();
                        IPAddress = info.IPAddress.ToString();

                        // A row that cannot be added is skipped silently, but Count still
                        // increments for that adapter.
                        try { dt.Rows.Add(FriendlyName, Description, PhysicalAddress, IPAddress); }
                        catch (Exception) { }

                        Count++;
                    } // if
                } // foreach

                // Exit if we couldn't find a matching network adapter

                if (Count < 1)
                {
                    // With no matching adapter, the form is closed, the global demo flag is raised
                    // and the main form's close callback is invoked with null arguments, so the
                    // program's shutdown path runs from here.
                    this.Hide();
                    this.Close();
                    KryptonMessageBox.Show("Sorry -- please verify that a local ethernet interface has been configured to use a static IP address of: 10.0.0.35.\n\nThe application will now exit...\n\n", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    OpenwrtGlobals.RunInDemoMode = true;
                    OpenwrtGlobals.Callback_frmMain_FormClosed(null, null);
                    return;
                }
                else
                {
                    // Highlight the 1st row

                    dv.Rows[0].Selected = true;

                    // Set the selected IP address

                    SelectedInterface = OurStaticIPAddrForLocalInterface;
                    // Selecting row 0 programmatically does not raise the grid's click callback,
                    // so it is called directly to copy that row's address into SelectedInterface.
                    ctrlGrid_Click(null, null);
                } // if

            }
            catch (Exception) { }

            // Control visibility of the Demo Mode button -- used for unit testing the GUI

            if (!IsDemoModeSupported)
            {
                // When demo mode is off, the button is removed and the other two are re-centred.
                // With the designer positions, Cancel goes from 335 to the Demo slot at 517 and
                // then to 442, while Connect goes from 152 to 227, both on row 206.
                btnDemoMode.Enabled = false;
                btnDemoMode.Visible = false;

                // Move the Cancel button into the Demo Mode button's slot

                btnCancel.Location = btnDemoMode.Location;

                // Move the Connect button over a little

                btnConnect.Location = new Point(btnConnect.Location.X + 75, btnConnect.Location.Y);

                // Move the Cancel button over a little

                btnCancel.Location = new Point(btnCancel.Location.X - 75, btnCancel.Location.Y);
            }

            // Set the z-index of this form so it'll be seen

            this.WindowState = FormWindowState.Normal;
            // The form is TopMost and centred on screen; these calls restore and raise it in case
            // it was shown minimised or behind another window.
            this.BringToFront();
            this.Enabled = true;
        } // ()

        // The cell is clicked, but hasn't been selected/highlighted yet

        private void ctrlGrid_Click(object sender, DataGridViewCellEventArgs e)
        {
            // Get the IP address for the row the user selected
            String sIPAddr;
            // Every selected row is visited, so with multi-select the last selected row wins. With
            // no selection, SelectedInterface keeps its previous value. Cells[3] is the IP address
            // column added in Load.
            foreach (DataGridViewRow row in dv.Rows)
            {
                if (row.Selected)
                {
                    sIPAddr = row.Cells[3].Value.ToString();
                    SelectedInterface = sIPAddr;
                }
            } // foreach
        } // ()

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created non-control resources; the controls
            // themselves are disposed by the base call.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        } // ()

        #endregion

        #region -- Miscellaneous Methods

        /// <summary>
        /// Advances the bar by its Step of 15, then repaints it at once and blocks the calling
        /// thread for iDelay milliseconds. Because the connect handler runs on the UI thread, the
        /// explicit Refresh is the only way the bar visibly moves.
        /// </summary>
        void IncrementProgressBar(int iDelay)
        {
            // Increment clamps at Maximum, so the twelve steps of a successful connect (180 in
            // total) stop at 140 after the tenth step.
            progLogin.Increment(progLogin.Step);
            progLogin.Refresh();
            System.Threading.Thread.Sleep(iDelay);
        } // ()

        void ResetProgressBar()
        {
            // Called on every failure path and again in the finally block, so the bar is empty
            // whenever the dialog stays open.
            progLogin.Value = 0;
        } // ()

        /// <summary>
        /// Each progress step sleeps 500 ms, so a full successful login spends at least 12 × 0.5 s
        /// plus a final 1 s, about 7 s, blocking the UI beyond the time the network calls
        /// themselves take.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Refresh is needed because the label would otherwise not repaint until the handler
            // returns.
            lblPleaseWait.Visible = true;
            lblPleaseWait.Refresh();
            IncrementProgressBar(500);

            try
            {
                try
                {
                    // The sentinel means Load found no adapter; the dialog then closes without
                    // setting DialogResult.
                    if (SelectedInterface.Equals("0.0.0.0") == true)
                    {
                        // Close the dialog

                        this.Hide();
                        this.Close();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    KryptonMessageBox.Show(ex.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

                try
                {
                    NandCommands nc = new NandCommands();
                    bool Result = true;

                    // A default address of seven characters or fewer bypasses every check and goes
                    // straight to the Cancel block at the end of this try.
                    if (DefaultIpAddrWifiBuilder.Length > 7)
                    {
                        IncrementProgressBar(500);

                        // Verify the IP address is valid

                        if (socklib.IsValidIPAddress(DefaultIpAddrWifiBuilder) == false)
                        {
                            // Unlike the later failures, this path stores the rejected address
                            // rather than the sentinel in WifiBuilderIpAddress.
                            ResetProgressBar();
                            String oo = String.Format("{0} is not a valid IP address.\n\nThe application will now exit...", DefaultIpAddrWifiBuilder.ToString());
                            KryptonMessageBox.Show(oo, "ERROR -- Invalid IP Address", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            this.Hide();
                            this.Close();
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            OpenwrtGlobals.WifiBuilderIpAddress = DefaultIpAddrWifiBuilder;
                            return;
                        } // if

                        // The checks run from cheapest to most specific: address syntax, a 100 ms
                        // ping, a ping from the local static address, the remote daemon, then
                        // wlan0 state. The first failure shows its message, cancels and returns.
                        IncrementProgressBar(500);

                        // Verify the IP address can be pinged

                        if (Pinger.PingTest(DefaultIpAddrWifiBuilder, 100) == false)
                        {
                            ResetProgressBar();
                            String oo = String.Format("{0} is not reachable via ICMP (i.e. ping)\n\nThe application will now exit...", DefaultIpAddrWifiBuilder);
                            KryptonMessageBox.Show(oo, "ERROR -- Unreachable IP Address", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            this.Hide();
                            this.Close();
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            OpenwrtGlobals.WifiBuilderIpAddress = "0.0.0.0";
                            return;
                        } // if

                        IncrementProgressBar(500);

                        // Print a message if the host is not reachable for ping using the specified TTL

                        int Result1 = Pinger.PingHost(OpenwrtGlobals.OurLocalStaticIpAddress, DefaultIpAddrWifiBuilder, 256, 1, 2000);
                        // PingHost signals failure with a negative result; any zero or positive
                        // value counts as reachable.
                        if (Result1 < 0)
                        {
                            ResetProgressBar();
                            String oo = String.Format("{0} is not reachable via ICMP (i.e. ping)\n\nThe application will now exit...?", DefaultIpAddrWifiBuilder);
                            KryptonMessageBox.Show(oo, "ERROR -- Unreachable IP Address", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            this.Hide();
                            this.Close();
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            OpenwrtGlobals.WifiBuilderIpAddress = "0.0.0.0";
                            return;
                        } // if

                        IncrementProgressBar(500);

                        // Verify the remote Wifi Builder diagnostic daemon is running

                        Result = nc.nand_immid_server_is_running(DefaultIpAddrWifiBuilder);
                        // This probe and the wlan0 probe take the address explicitly; the later
                        // NandCommands queries take none and run after WifiBuilderIpAddress has
                        // been stored.
                        if (Result == false)
                        {
                            ResetProgressBar();
                            String oo = String.Format("{0} is not a valid IP address for diagnostic AP or the remote IMMID daemon is not running.\n\nThe application will now exit...?", DefaultIpAddrWifiBuilder);
                            KryptonMessageBox.Show(oo, "ERROR -- Not A Diagnostic AP", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            this.Hide();
                            this.Close();
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            OpenwrtGlobals.WifiBuilderIpAddress = "0.0.0.0";
                            return;
                        }

                        IncrementProgressBar(500);

                        // Verify the wlan0 interface on the remote diagnostic AP is up

                        Result = nc.nand_wlan_is_up(DefaultIpAddrWifiBuilder, "wlan0");
                        if (Result == false)
                        {
                            ResetProgressBar();
                            String oo = String.Format("The wlan0 interface on the diagnostic AP appears to be disabled.\n\nThe application will now exit...", DefaultIpAddrWifiBuilder);
                            KryptonMessageBox.Show(oo, "ERROR -- wlan0 Interface Is Down", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            this.Hide();
                            this.Close();
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            OpenwrtGlobals.WifiBuilderIpAddress = "0.0.0.0";
                            return;
                        }

                        // ------------------
                        // Login was success
                        // ------------------

                        OpenwrtGlobals.WifiBuilderIpAddress = DefaultIpAddrWifiBuilder.ToString();

                        // Query diagnostic access point machine type

                        NandCommands nandCmd = new NandCommands();

                        IncrementProgressBar(500);

                        String strMachineType = "";
                        // Machine type, MAC address and image validity are informational: each
                        // failure stores a fallback ("Unknown", an all-zero MAC string, false) and
                        // the login continues.
                        Result = nc.nand_machine_type(ref strMachineType);
                        if (Result == true)
                            OpenwrtGlobals.AccessPointMachineType = strMachineType;
                        else
                            OpenwrtGlobals.AccessPointMachineType = "Unknown";

                        // Query MAC address of diagnostic AP

                        IncrementProgressBar(500);

                        String strMacAddr = "";
                        Result = nc.nand_macaddr(ref strMacAddr);
                        if (Result == true)
                            OpenwrtGlobals.AccessPointMacAddr = strMacAddr;
                        else
                            OpenwrtGlobals.AccessPointMacAddr = "00:00:00:00:00:00";

                        // See if Wifi Builder is a valid wireless image

                        OpenwrtGlobals.IsValidWifiBuilderImage = false;
                        // The flag is cleared first, so it is true only when this check succeeds
                        // in the current login.
                        if (nc.nand_is_valid_image() == true)
                            OpenwrtGlobals.IsValidWifiBuilderImage = true;

                        // ----------------------------
                        //  Start the DAQ data server
                        // ----------------------------

                        IncrementProgressBar(500);
                        // Reading Instance is the step the surrounding comment calls starting the
                        // DAQ server; the local variable itself is not used afterwards.
                        DaqServer ourDaqServer = DaqServer.Instance;

                        IncrementProgressBar(500);

                        // ------------------
                        // Set maxtxbitspersec for wlan0
                        // ------------------

                        nc.nand_set_maxtxbitspersec();

                        IncrementProgressBar(500);

                        // ------------------
                        // Check BravaTix support using 'nanversion'
                        // ------------------

                        String strBravatixVersion = "";
                        // The version text is trimmed and has embedded NUL characters removed
                        // after the query.
                        nc.nand_query_nanversion(ref strBravatixVersion);
                        strBravatixVersion = strBravatixVersion.Trim();
                        strBravatixVersion = strBravatixVersion.Replace("\0", "");

                        // --------------------
                        // Query radio channel
                        // --------------------

                        int iChannel = 0;
                        // This query goes through nandCmd, a second NandCommands instance;
                        // iChannel stays 0 unless the call assigns it.
                        nandCmd.nand_getchannel("wlan0", ref iChannel);

                        IncrementProgressBar(500);

                        // The int channel is cast to uint, so a negative value would wrap to a
                        // large unsigned number.
                        OpenwrtGlobals.SavedInitialChannel2X = (uint)iChannel;

                        // Close this dialog and return

                        progLogin.Value = progLogin.Maximum;
                        // Fills the bar and holds it for a second so the user sees completion
                        // before the dialog closes with OK.
                        progLogin.Refresh();
                        System.Threading.Thread.Sleep(1000);

                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Hide();
                        this.Close();
                        return;
                    } // if

                    // Reached only when DefaultIpAddrWifiBuilder is too short to try.
                    ResetProgressBar();
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    OpenwrtGlobals.WifiBuilderIpAddress = "0.0.0.0";
                    this.Hide();
                    this.Close();
                }
                catch (Exception ex)
                {
                    // An exception from any step shows its message and leaves the dialog open,
                    // with DialogResult unchanged, so the user can retry or cancel.
                    KryptonMessageBox.Show(ex.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            finally
            {
                // Runs on every exit, including the early returns above, so a retry always starts
                // with a hidden label and an empty bar.
                lblPleaseWait.Visible = false;
                ResetProgressBar();
            }
        } // ()

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close this dialog

            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // Clearing the global address tells the rest of the program that no access point is
            // connected.
            OpenwrtGlobals.WifiBuilderIpAddress = "0.0.0.0";
            this.Hide();
            this.Close();
        } // ()

        private void btnDemoMode_Click(object sender, EventArgs e)
        {
            // Close this dialog

            this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            // Ignore rather than Cancel lets the caller start demo mode instead of exiting.
            OpenwrtGlobals.WifiBuilderIpAddress = "0.0.0.0";
            this.Hide();
            this.Close();
        } // ()
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private KryptonPanel kryptonPanel;
        private CustomPanel customPanel1;
        private KryptonButton btnConnect;
        /// <summary>
        /// Grid control whose view and table are cached in dv and dt by the constructor; Load
        /// installs ctrlGrid_Click as its cell-click callback.
        /// </summary>
        private NetStressGridCtrl ctrlGrid;
        private KryptonLabel kryptonLabel2;
        private KryptonButton btnCancel;
        /// <summary>
        /// Hidden by the designer and shown only while btnConnect_Click is running.
        /// </summary>
        private System.Windows.Forms.Label lblPleaseWait;
        /// <summary>
        /// Removed at load time when IsDemoModeSupported is false, and the other buttons are
        /// shifted to cover its slot.
        /// </summary>
        private KryptonButton btnDemoMode;
        /// <summary>
        /// Set up with Maximum 140 and Step 15; driven only by IncrementProgressBar and
        /// ResetProgressBar, plus the final fill on success.
        /// </summary>
        private System.Windows.Forms.ProgressBar progLogin;
        private KryptonLabel kryptonLabel8;
        private KryptonLabel kryptonLabel7;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectLocalInterface));
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.customPanel1 = new ControlsBRAVATIX.CustomPanel();
            this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.progLogin = new System.Windows.Forms.ProgressBar();
            this.btnDemoMode = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lblPleaseWait = new System.Windows.Forms.Label();
            this.btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.btnConnect = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.ctrlGrid = new PelmeTec.NetStressGridCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            this.customPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.customPanel1);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Margin = new System.Windows.Forms.Padding(4);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(789, 334);
            this.kryptonPanel.TabIndex = 0;
            // 
            // customPanel1
            // 
            this.customPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.customPanel1.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.customPanel1.BorderWidth = 0;
            this.customPanel1.Controls.Add(this.kryptonLabel8);
            this.customPanel1.Controls.Add(this.kryptonLabel7);
            this.customPanel1.Controls.Add(this.progLogin);
            this.customPanel1.Controls.Add(this.btnDemoMode);
            this.customPanel1.Controls.Add(this.lblPleaseWait);
            this.customPanel1.Controls.Add(this.btnCancel);
            this.customPanel1.Controls.Add(this.kryptonLabel2);
            this.customPanel1.Controls.Add(this.btnConnect);
            this.customPanel1.Controls.Add(this.ctrlGrid);
            this.customPanel1.Curvature = 20;
            this.customPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customPanel1.Location = new System.Drawing.Point(0, 0);
            this.customPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.customPanel1.Name = "customPanel1";
            this.customPanel1.Padding = new System.Windows.Forms.Padding(27, 25, 27, 25);
            this.customPanel1.Size = new System.Drawing.Size(789, 334);
            this.customPanel1.TabIndex = 1;
            // 
            // kryptonLabel8
            // 
            this.kryptonLabel8.Location = new System.Drawing.Point(125, 152);
            this.kryptonLabel8.Margin = new System.Windows.Forms.Padding(4);
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
            this.kryptonLabel8.Size = new System.Drawing.Size(584, 24);
            this.kryptonLabel8.StateNormal.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel8.TabIndex = 62;
            this.kryptonLabel8.Values.Text = "Please verify that 10.0.0.100 is reachable via ICMP -- e.g. using 'ping' from 10. 0.0.35.";
            // 
            // kryptonLabel7
            // 
            this.kryptonLabel7.Location = new System.Drawing.Point(125, 127);
            this.kryptonLabel7.Margin = new System.Windows.Forms.Padding(4);
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
            this.kryptonLabel7.Size = new System.Drawing.Size(582, 24);
            this.kryptonLabel7.StateNormal.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel7.TabIndex = 61;
            this.kryptonLabel7.Values.Text = "via ethernet adapter that has been configured to use a static IP address of 10.0.0.35.";
            // 
            // progLogin
            // 
            this.progLogin.Location = new System.Drawing.Point(73, 275);
            this.progLogin.Margin = new System.Windows.Forms.Padding(4);
            this.progLogin.Maximum = 140;
            this.progLogin.Name = "progLogin";
            this.progLogin.Size = new System.Drawing.Size(643, 28);
            this.progLogin.Step = 15;
            this.progLogin.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progLogin.TabIndex = 60;
            // 
            // btnDemoMode
            // 
            this.btnDemoMode.Location = new System.Drawing.Point(517, 206);
            this.btnDemoMode.Margin = new System.Windows.Forms.Padding(4);
            this.btnDemoMode.Name = "btnDemoMode";
            this.btnDemoMode.Size = new System.Drawing.Size(120, 31);
            this.btnDemoMode.TabIndex = 59;
            this.btnDemoMode.Values.Text = "Demo Mode";
            this.btnDemoMode.Click += new System.EventHandler(this.btnDemoMode_Click);
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.AutoSize = true;
            this.lblPleaseWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPleaseWait.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblPleaseWait.Location = new System.Drawing.Point(251, 253);
            this.lblPleaseWait.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new System.Drawing.Size(284, 17);
            this.lblPleaseWait.TabIndex = 53;
            this.lblPleaseWait.Text = "Please wait -- connecting to diagnostic AP...";
            this.lblPleaseWait.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(335, 206);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 31);
            this.btnCancel.TabIndex = 49;
            this.btnCancel.Values.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(71, 102);
            this.kryptonLabel2.Margin = new System.Windows.Forms.Padding(4);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
            this.kryptonLabel2.Size = new System.Drawing.Size(646, 24);
            this.kryptonLabel2.StateNormal.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel2.TabIndex = 36;
            this.kryptonLabel2.Values.Text = "NOTE:   The diagnostic AP uses an IP address of 10.0.0.100 and connects to your Windows PC";
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(152, 206);
            this.btnConnect.Margin = new System.Windows.Forms.Padding(4);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(120, 31);
            this.btnConnect.TabIndex = 7;
            this.btnConnect.Values.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // ctrlGrid
            // 
            this.ctrlGrid.BackColor = System.Drawing.Color.Transparent;
            this.ctrlGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlGrid.Callback_CellClick = null;
            this.ctrlGrid.Callback_CellContentClick = null;
            this.ctrlGrid.Callback_CellFormatting = null;
            this.ctrlGrid.Callback_CellMouseUp = null;
            this.ctrlGrid.Callback_CellValueChanged = null;
            this.ctrlGrid.Callback_ColumnHeaderMouseClick = null;
            this.ctrlGrid.Callback_ColumnSortModeChanged = null;
            this.ctrlGrid.Callback_RowHeaderMouseClick = null;
            this.ctrlGrid.DataSet_Eagle = null;
            this.ctrlGrid.DataSet_EaglePlayback = null;
            this.ctrlGrid.DataSet_Gauge = null;
            this.ctrlGrid.DataSet_GaugePlayback = null;
            this.ctrlGrid.DataSet_Survey = null;
            this.ctrlGrid.DataSet_SurveyPlayback = null;
            this.ctrlGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlGrid.Location = new System.Drawing.Point(27, 25);
            this.ctrlGrid.Margin = new System.Windows.Forms.Padding(5);
            this.ctrlGrid.Name = "ctrlGrid";
            this.ctrlGrid.OurGridType = PelmeTec.TelraLia.NetStress;
            this.ctrlGrid.Size = new System.Drawing.Size(735, 65);
            this.ctrlGrid.TabIndex = 6;
            this.ctrlGrid.WhichRowWasSelected = -1;
            // 
            // frmSelectLocalInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(789, 334);
            this.Controls.Add(this.kryptonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectLocalInterface";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connect To Diagnostic AP";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.FromArgb(192, 192, 0);
            this.Load += new System.EventHandler(this.frmSelectLocalInterface_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.customPanel1.ResumeLayout(false);
            this.customPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    } // class
} // namespace
