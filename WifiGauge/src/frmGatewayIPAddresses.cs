/*
 * Fills a five-slot dialog from shared state and lets the user edit per-slot gateway IP addresses.
 * On load it takes SSIDs from the global ping results, connection names from a global array, and
 * local and gateway addresses from the engine, so engine index i always maps to the controls
 * numbered i+1. Each slot's gateway field stays editable only if the engine reports a gateway for
 * that slot. OK writes all five gateway fields back to the engine by index before closing; Cancel
 * closes without writing anything.
 */
using System;
using ComponentFactory.Krypton.Toolkit;

namespace WifiGauge
{
    public partial class frmGatewayIPAddresses : KryptonForm
    {
        /// <summary>
        /// InitializeComponent creates every control, so it must run before the Load handler reads
        /// or writes any of them.
        /// </summary>
        public frmGatewayIPAddresses()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every slot is first reset to placeholder text, and then only slots with data are
        /// overwritten. A slot with no SSID therefore shows "&lt;NOT_CONNECTED&gt;", and one with
        /// no name shows a bare "Connection Name: ".
        /// </summary>
        private void frmGatewayIPAddresses_Load(object sender, EventArgs e)
        {
            //------------------------------------------------------------------------------------------------
            // Get any associated Connection SSID strings
            //------------------------------------------------------------------------------------------------
            CalvaTro.Charts.PingResults Ping_Results        = CalvaTro.DataGlobals.GaugePingResults;

            grpDevice1.Text = "Device: 1     SSID: <NOT_CONNECTED>";
            grpDevice2.Text = "Device: 2     SSID: <NOT_CONNECTED>";
            grpDevice3.Text = "Device: 3     SSID: <NOT_CONNECTED>";
            grpDevice4.Text = "Device: 4     SSID: <NOT_CONNECTED>";
            grpDevice5.Text = "Device: 5     SSID: <NOT_CONNECTED>";

            lblConnection1.Text = "Connection Name: ";
            lblConnection2.Text = "Connection Name: ";
            lblConnection3.Text = "Connection Name: ";
            lblConnection4.Text = "Connection Name: ";
            lblConnection5.Text = "Connection Name: ";

            // Slot indexes 0 to 4 are read by fixed number, and an SSID replaces the placeholder
            // only when its string form is non-empty. For example, a non-empty value at index 2
            // retitles grpDevice3.
            if (Ping_Results.Current_ConnectionSsids(0).ToString().Length > 0) { grpDevice1.Text = "Device: 1    SSID: " + Ping_Results.Current_ConnectionSsids(0).ToString(); }
            if (Ping_Results.Current_ConnectionSsids(1).ToString().Length > 0) { grpDevice2.Text = "Device: 2    SSID: " + Ping_Results.Current_ConnectionSsids(1).ToString(); }
            if (Ping_Results.Current_ConnectionSsids(2).ToString().Length > 0) { grpDevice3.Text = "Device: 3    SSID: " + Ping_Results.Current_ConnectionSsids(2).ToString(); }
            if (Ping_Results.Current_ConnectionSsids(3).ToString().Length > 0) { grpDevice4.Text = "Device: 4    SSID: " + Ping_Results.Current_ConnectionSsids(3).ToString(); }
            if (Ping_Results.Current_ConnectionSsids(4).ToString().Length > 0) { grpDevice5.Text = "Device: 5    SSID: " + Ping_Results.Current_ConnectionSsids(4).ToString(); }

            //------------------------------------------------------------------------------------------------
            // Get any associated Connection Name strings
            //------------------------------------------------------------------------------------------------
            if (CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[0].Length > 0) { lblConnection1.Text = "Connection Name: " + CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[0].ToString(); }
            // The names array is read at fixed indexes 0 to 4, so it needs at least five entries.
            // An empty entry leaves that slot's label at its reset text.
            if (CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[1].Length > 0) { lblConnection2.Text = "Connection Name: " + CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[1].ToString(); }
            if (CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[2].Length > 0) { lblConnection3.Text = "Connection Name: " + CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[2].ToString(); }
            if (CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[3].Length > 0) { lblConnection4.Text = "Connection Name: " + CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[3].ToString(); }
            if (CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[4].Length > 0) { lblConnection5.Text = "Connection Name: " + CalvaTro.DataGlobals.ConnectionNamesOf80211Adapters[4].ToString(); }

            //----------------------------------------------------------------------------------
            // Get Any graphed Wifi LAN adapter's local IP addresses.
            //----------------------------------------------------------------------------------
            System.Text.StringBuilder IPAddr_Local = new System.Text.StringBuilder(100);
            int Count_LocalIPAddr_80211 = EvvaVel.IfxEagleEngine.GetCountLocalIPAddress_80211();
            if (Count_LocalIPAddr_80211 > 0) { EvvaVel.IfxEagleEngine.GetLocalIPAddress_80211(0, IPAddr_Local); _ipAddressLocal1.Text = IPAddr_Local.ToString(); }
            if (Count_LocalIPAddr_80211 > 1) { EvvaVel.IfxEagleEngine.GetLocalIPAddress_80211(1, IPAddr_Local); _ipAddressLocal2.Text = IPAddr_Local.ToString(); }
            if (Count_LocalIPAddr_80211 > 2) { EvvaVel.IfxEagleEngine.GetLocalIPAddress_80211(2, IPAddr_Local); _ipAddressLocal3.Text = IPAddr_Local.ToString(); }
            if (Count_LocalIPAddr_80211 > 3) { EvvaVel.IfxEagleEngine.GetLocalIPAddress_80211(3, IPAddr_Local); _ipAddressLocal4.Text = IPAddr_Local.ToString(); }
            if (Count_LocalIPAddr_80211 > 4) { EvvaVel.IfxEagleEngine.GetLocalIPAddress_80211(4, IPAddr_Local); _ipAddressLocal5.Text = IPAddr_Local.ToString(); }

            //----------------------------------------------------------------------------------
            // Default all IP addresses to grayed out [ disabled].
            //----------------------------------------------------------------------------------
            _ipAddressGateway1.ReadOnly = true;
            _ipAddressGateway2.ReadOnly = true;
            _ipAddressGateway3.ReadOnly = true;
            _ipAddressGateway4.ReadOnly = true;
            _ipAddressGateway5.ReadOnly = true;

            //----------------------------------------------------------------------------------
            // Get previous associated Gateway IP Addresses, if any.
            //----------------------------------------------------------------------------------
            System.Text.StringBuilder IPAddr_Gateway = new System.Text.StringBuilder(100);
            // The designer leaves every gateway field editable, but the lines above lock all five
            // first. Only slots the engine reports are unlocked here, so a slot beyond the count
            // stays read-only.
            int Count_GatewayIPAddr_80211 = EvvaVel.IfxEagleEngine.GetCountGatewayIPAddress_80211();
            // Each slot is loaded and unlocked only when the count exceeds its index. A count of 3
            // fills and unlocks gateways 1 to 3 and leaves 4 and 5 read-only with their designer
            // text.
            if (Count_GatewayIPAddr_80211 > 0)  { EvvaVel.IfxEagleEngine.GetGatewayIPAddress_80211(0, IPAddr_Gateway); _ipAddressGateway1.Text = IPAddr_Gateway.ToString(); _ipAddressGateway1.ReadOnly = false; }
            if (Count_GatewayIPAddr_80211 > 1) { EvvaVel.IfxEagleEngine.GetGatewayIPAddress_80211(1, IPAddr_Gateway); _ipAddressGateway2.Text = IPAddr_Gateway.ToString(); _ipAddressGateway2.ReadOnly = false; }
            if (Count_GatewayIPAddr_80211 > 2) { EvvaVel.IfxEagleEngine.GetGatewayIPAddress_80211(2, IPAddr_Gateway); _ipAddressGateway3.Text = IPAddr_Gateway.ToString(); _ipAddressGateway3.ReadOnly = false; }
            if (Count_GatewayIPAddr_80211 > 3)  { EvvaVel.IfxEagleEngine.GetGatewayIPAddress_80211(3, IPAddr_Gateway); _ipAddressGateway4.Text = IPAddr_Gateway.ToString(); _ipAddressGateway4.ReadOnly = false; }
            if (Count_GatewayIPAddr_80211 > 4)  { EvvaVel.IfxEagleEngine.GetGatewayIPAddress_80211(4, IPAddr_Gateway); _ipAddressGateway5.Text = IPAddr_Gateway.ToString(); _ipAddressGateway5.ReadOnly = false; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            EvvaVel.IfxEagleEngine.SetGatewayIPAddress_80211(0, _ipAddressGateway1.Text.ToString());
            EvvaVel.IfxEagleEngine.SetGatewayIPAddress_80211(1, _ipAddressGateway2.Text.ToString());
            EvvaVel.IfxEagleEngine.SetGatewayIPAddress_80211(2, _ipAddressGateway3.Text.ToString());
            EvvaVel.IfxEagleEngine.SetGatewayIPAddress_80211(3, _ipAddressGateway4.Text.ToString());
            EvvaVel.IfxEagleEngine.SetGatewayIPAddress_80211(4, _ipAddressGateway5.Text.ToString());
            // The form is hidden before it is closed, the same order the Cancel handler uses.
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// Nothing is sent to the engine here, so it keeps the gateway values it had before the
        /// dialog opened.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.Close();
        }
    }
}
