using System;
using System.Collections;
using System.Windows.Forms;
using CalvaTro;
using System.Collections.Generic;
using System.Threading;

namespace WifiBRAVATIX
{
    /// <summary>
    /// This class is responsible for the Wifi driver interface logic
    /// </summary>
    public sealed class WifiInfo
    {
        /////// Member variables
        private volatile static WifiInfo _Instance;

        private bool m_b80211_Initialization_Completed;
        ArrayList m_aoNativeBindingNames;
        NativeWrapper.WlanInterface m_oWhichNativeBindingName;
        private static ArrayList m_aoBssidInfos_NetInfo;


        /// <summary>
        /// This static member is essential for threading.
        /// </summary>
        private static ThreadProcWrapper_GetBssidInformation m_threadWrapper = null;

        /// <summary>
        /// This is the worker thread that continuously receives BSSID information.
        /// </summary>
        public static Thread m_thdGetBssidInformation = null;

        /// <summary>
        /// Used in the while loop as the main thread execution control.
        /// </summary>
        private static bool s_bIsScanningEnabled = false;

        /// <summary>
        /// Member object for MyNativeInterface.  Serves the native radio calls.
        /// </summary>
        public static MyNativeInterface m_oOurNativeAdapter = null;

        private static bool m_bUseSimulationMode = false;


        /// Member variables

        /// <summary>
        /// Starts the background thread that runs the while loop and gathers BSSID info.
        /// </summary>
        /// <param name="oOurNativeAdapter"></param>
        /// <returns>always returns true</returns>
        public static bool LaunchWifiThread(MyNativeInterface oOurNativeAdapter)
        {
            // Only the first call creates and starts the worker; later calls return true without
            // touching the existing thread.
            if (m_threadWrapper == null)
            {
                // The wrapper's constructor casts its argument to an object array, so this must
                // stay an object[] or construction throws.
                m_threadWrapper = new ThreadProcWrapper_GetBssidInformation(new object[] { "none" });
                m_thdGetBssidInformation = new Thread(new ThreadStart(m_threadWrapper.ThreadProc));
                m_thdGetBssidInformation.Start();
            }
            return true;
        }

        /// <summary>
        /// The worker sets this true when it starts, and checks it every half second during a
        /// retrieve and once per loop, so setting it false stops scanning within about 500 ms.
        /// </summary>
        public static bool IsScanningEnabled
        {
            get
            {
                return s_bIsScanningEnabled;
            }
            set
            {
                s_bIsScanningEnabled = value;
            }
        }

        /// <summary>
        /// this touches the CPU, so don't call from main UI thread.
        /// </summary>
        public void TerminateBssidThread()
        {
            // Any exception from stopping the thread is swallowed, and the references may then
            // stay set.
            try
            {
                if (m_threadWrapper != null)
                {
                    // Abort reads m_thdGetBssidInformation, so it must run before the fields are
                    // cleared below.
                    m_threadWrapper.Abort();
                }

                // Clearing the wrapper lets a later LaunchWifiThread start a fresh worker thread.
                m_threadWrapper = null;
                m_thdGetBssidInformation = null;

                IsScanningEnabled = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tells whether the 802.11 initialization has completed.
        /// </summary>
        public bool Is80211InitCompleted
        {
            set
            {
                m_b80211_Initialization_Completed = value;
            }
            get
            {
                return m_b80211_Initialization_Completed;
            }
        }

        /// <summary>
        /// returns the total number of binding names we were able to find
        /// </summary>
        /// <returns>number of binding names in our array</returns>
        public int TotalCountBindingNames
        {
            // Returns 0 until SelectWifiAdapter has built the list.
            get
            {
                int iTotalCount = 0;
                if (m_aoNativeBindingNames != null)
                {
                    iTotalCount += m_aoNativeBindingNames.Count;
                }
                return iTotalCount;
            }
        }

        /// <summary>
        /// Will retrieve the list of Native WiFi interfaces and select the adapter to use.
        /// </summary>
        /// <returns>True if successful, false if not</returns>
        private bool SelectWifiAdapter()
        {
            NativeWrapper nWifi = null;
            NativeWrapper.WlanInterface iface;

            try
            {
                bool bExitLoop = false;

                // Flags are reset first so an early failure leaves the native mode off.
                BssidInfo.UseNativeWlanApiMode = false;
                BssidInfo.IsDetect80211Adapter = false;

                m_oWhichNativeBindingName = null;
                m_aoNativeBindingNames = new ArrayList();
                m_aoNativeBindingNames.Clear();

                nWifi = new NativeWrapper();
                uint result = nWifi.Init();

                // --- For Native WiFi wifi adapters
                if (result == NativeConstants.ERROR_SUCCESS)
                {
                    try
                    {
                        // Probe for a first interface; if there is none the indexer throws and the
                        // native wrapper is dropped.
                        iface = nWifi.Interfaces[0];
                    }
                    catch
                    {
                        nWifi = null;
                    }
                }
                else
                {
                    nWifi = null;
                }

                if (nWifi != null)
                {
                    foreach (NativeWrapper.WlanInterface oneBindingName in nWifi.Interfaces)
                    {
                        try
                        {
                            String strWlanInterfaceGuid_Current = oneBindingName.InterfaceGuid.ToString();
                            String strWlanInterfaceGuid_Excluded = CalvaTro.DataGlobals.DeviceGuidUsedByWifiEagle.ToString();

                            // Case-insensitive containment test, so the interface is skipped when
                            // its GUID text appears anywhere within the excluded GUID text.
                            if (strWlanInterfaceGuid_Excluded.ToUpper().Contains(strWlanInterfaceGuid_Current.ToUpper()))                              {
                                continue;
                            }

                            if (oneBindingName.TestThisInterface() == false)
                            {
                                continue;
                            }

                            // An exception while testing one interface skips only that interface.
                            m_aoNativeBindingNames.Add(oneBindingName);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                BssidInfo.IsDetect80211Adapter = false;
                // Native mode is chosen only when at least one usable interface survived the
                // filters.
                if (m_aoNativeBindingNames.Count >= 1)
                {
                    BssidInfo.UseNdisMode = false;
                    BssidInfo.UseNativeWlanApiMode = true;
                    BssidInfo.IsDetect80211Adapter = true;
                }
                else
                {
                    BssidInfo.UseNdisMode = false;
                    BssidInfo.UseNativeWlanApiMode = false;
                    BssidInfo.IsDetect80211Adapter = false;
                }

                if (BssidInfo.IsDetect80211Adapter == false)
                {
                    ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show("Sorry -- the application failed to detect a Wi-Fi adapter.  Please verify that a Wi-Fi adapter is installed, enabled, and properly configured.\n",
                        "ERROR -- No Wi-Fi Adapter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Every branch either sets bExitLoop or returns, so the loop body runs at most
                // once.
                while (bExitLoop == false)
                {
                    // if there is only one binding name to choose from
                    // no reason to ask
                    if (m_aoNativeBindingNames.Count == 1)
                    {
                        m_oWhichNativeBindingName = (NativeWrapper.WlanInterface)m_aoNativeBindingNames[0];
                        bExitLoop = true;
                    }
                    else if (m_aoNativeBindingNames.Count > 1)
                    {
                        // ask the user which adapter
                        // create the form
                        frmSelectAdapter frmAdapter = new frmSelectAdapter();

                        frmAdapter.Prepare(m_aoNativeBindingNames);
                        // Modal, so this blocks the calling thread until the dialog closes.
                        frmAdapter.ShowDialog();
                        bool bUserSelectedAdapter = frmAdapter.GetResult(ref m_oWhichNativeBindingName);

                        // did the user select an adapter
                        if (bUserSelectedAdapter)
                        {
                            bExitLoop = true;
                        }
                        else
                        {
                            // Cancelling the choice ends the whole process rather than returning
                            // to the caller.
                            EvvaVel.MachineInfo.InternalErrorMB("Failed to select a valid BindingName");
                            Environment.Exit(1);
                            return false;
                        }
                    }
                    else
                    {
                        EvvaVel.MachineInfo.InternalErrorMB("*** ERROR: Internal Error -- Failed to select a valid BindingName");
                        Environment.Exit(1);
                        return false;
                    }
                }
            }
            catch (Exception)
            {
            }
            return true;
        } /// private bool SelectWifiAdapter()

        /// <summary>
        /// Populates the listOfNativeInterfaces reference param and returns the number of Native 802.11 adapters
        /// </summary>
        /// <param name="aoListOfNativeInterfaces">Reference param to be populated with all the Native 802.11 interfaces</param>
        /// <returns>Number of Native adapters found as an expression of int</returns>
        public static int GetNativeWifiInterfaces(ArrayList aoListOfNativeInterfaces)
        {
            // Appends to the caller's list without clearing it; the return value counts only the
            // interfaces added by this call.
            int iReturnValue = 0;
            NativeWrapper nWifi = null;

            nWifi = new NativeWrapper();
            uint result = nWifi.Init();

            // --- For Native WiFi wifi adapters
            if (result == NativeConstants.ERROR_SUCCESS)
            {
                try
                {
                    // Probe for a first interface; none means zero is returned and nothing is
                    // added.
                    NativeWrapper.WlanInterface iface = nWifi.Interfaces[0];
                }
                catch
                {
                    nWifi = null;
                    return iReturnValue;
                }
            }
            else
            {
                // if the init function did not work
                nWifi = null;
                return iReturnValue;
            }

            if (nWifi != null)
            {
                // Unlike SelectWifiAdapter, no excluded GUID or TestThisInterface filter is
                // applied here.
                foreach (NativeWrapper.WlanInterface oneBindingName in nWifi.Interfaces)
                {
                    try
                    {
                        // Reading the GUID first means an interface whose GUID cannot be read is
                        // neither added nor counted.
                        String strWlanInterfaceGuid = oneBindingName.InterfaceGuid.ToString();
                        aoListOfNativeInterfaces.Add(oneBindingName);
                        iReturnValue++;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return iReturnValue;
        }

        /// <summary>
        /// The list of BSSIDs found so far
        /// </summary>
        /// <returns>list of BSSID infos as an expression of ArrayList</returns>
        public static ArrayList BssidInfos
        {
            // Null until Instance is first read, since the constructor creates the list; the
            // worker rewrites this same list each scan.
            get
            {
                return m_aoBssidInfos_NetInfo;
            }
        }

        /// <summary>
        /// If we are just testing our graphs, this will tell us
        /// that we want to display a simulation based on a
        /// predetermined list and not from what the driver found.
        /// This is useful in Rf chambers.
        /// </summary>
        /// <value>true or false if this app should run in simulation mode</value>
        public static bool UseSimulationMode
        {
            get
            {
                return m_bUseSimulationMode;
            }
            set
            {
                m_bUseSimulationMode = value;
            }
        }

        // lock object for multi-threaded safety
        static object syncRoot = new Object();

        /// <summary>
        /// Retrieves a singleton of a WifiInfo object.
        /// </summary>
        /// <value>WifiInfo object</value>
        public static WifiInfo Instance
        {
            get
            {
                // Double-checked locking; _Instance is volatile so a thread passing the outer
                // check sees a fully constructed object.
                if (_Instance == null)
                {
                    bool lockTaken = false;
                    try
                    {
                    // The lockTaken overload lets the finally block release the monitor only if it
                    // was actually acquired.
                    System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
                        if (_Instance == null)
                        {
                            _Instance = new WifiInfo();
                        }
                    }
                    finally
                    {
                        if (lockTaken) System.Threading.Monitor.Exit(syncRoot);
                    }
                }

                return _Instance;
            }
        }

        WifiInfo()
        {
            try
            {
                m_aoBssidInfos_NetInfo = new ArrayList();
                m_aoBssidInfos_NetInfo.Clear();
                m_b80211_Initialization_Completed = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Responsible for liaining a native C# call with the 8021 wifi driver.
        /// </summary>
        /// <returns>true if it works, false if it doesn't</returns>
        public bool InitWifi()
        {
            bool bResult = true;

            // In simulation mode no adapter is selected, so m_oOurNativeAdapter can still be null
            // when the worker starts; the scan methods never use it in that mode.
            if (UseSimulationMode == false) 
            {
                bResult = SelectWifiAdapter();
                if (bResult == false)
                {
                    return false;
                }


                //now see which mode we are in
                if (BssidInfo.UseNativeWlanApiMode)
                {
                    m_oOurNativeAdapter = new MyNativeInterface(m_oWhichNativeBindingName);
                }
                else
                {
                    EvvaVel.MachineInfo.InternalErrorMB("*** ERROR: Internal Error -- Neither NDIS nor Native WiFi is available");
                    return false;//must bail out because we will crash next
                }
            }
            // starts the background thread.
            LaunchWifiThread(m_oOurNativeAdapter);

            return bResult;
        }

        /// <summary>
        /// This function is responsible for communicating with the driver.
        /// </summary>
        /// <param name="oOurNativeAdapter">the native radio interface</param>
        /// <returns>true, or false if the scan could not be initiated</returns>
        public static bool InitiateBssidScan(MyNativeInterface oOurNativeAdapter)
        {
            try
            {
                // Simulation needs no driver call, so the adapter may be null here.
                if (UseSimulationMode == true)
                    {
                        return true;
                    }

                    oOurNativeAdapter.GetWirelessDetails();
                    oOurNativeAdapter.ForceNetworkScan();
            }
            catch (Exception)
            {
                // This runs on the worker thread; after the box is dismissed the process exits, so
                // the false return is not reached.
                ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show("Could not initiate BSSID list scan.", "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Responsible for GETing wifi data from driver
        /// </summary>
        /// <param name="oOurNativeAdapter"></param>
        /// <returns>true, or false if scanning was stopped or retrieval failed</returns>
        public static bool RetrieveBssidScan(MyNativeInterface oOurNativeAdapter)
        {
            // Reset on every retrieve.
            BssidInfo.TimeIntervalPerScan = 5000;

            List<WirelessDetails> allWapsFound;
            int iCompleted = 0;
            // Nine half-second waits give the driver about 4.5 s to finish the scan; progress
            // posts 10, 20 … 90, so the 100 cap never applies in this range.
            for (int i = 1; i < 10; i++)
            {
                if (WifiInfo.IsScanningEnabled == false)        {
                        return false;
                }
                iCompleted = i * 10;
                if (iCompleted > 100)
                {
                    iCompleted = 100;
                }
                // Post queues the update on the UI thread's context so the progress bar is not
                // touched from this thread.
                DataGlobals.OurMainUiContext.Post(DataGlobals.UpdateGui_WifiScanProgressBar, iCompleted);
                Thread.Sleep(500);
            }

            // Every known entry is first marked inactive at -100 dBm; entries seen again are
            // replaced by the fill, and the rest keep these values, as nothing is removed.
            foreach (BssidInfo n in m_aoBssidInfos_NetInfo)
            {
                n.IsActive = "NO".ToString();
                n.Signal_dBm = "-100";
                n.FriendlyQuality = "No Signal";
            }

            {
                    try
                    {
                        if (UseSimulationMode)
                        {
                            WLANInfo_Simulator oWifiSim = WLANInfo_Simulator.Instance;
                            oWifiSim.RepopulateSimulatorList();
                            WLANInfo_Simulator.RetrieveBssidScan(ref m_aoBssidInfos_NetInfo);
                        }
                        else
                        {
                            allWapsFound = oOurNativeAdapter.GetWirelessDetails();
                            FillBssidInfoListFromNativeList(allWapsFound, ref m_aoBssidInfos_NetInfo);
                        }
                    }
                    catch (Exception)
                    {
                        ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show("Sorry -- the application failed to detect a Wi-Fi adapter.  Please verify that a Wi-Fi adapter is installed, enabled, and properly configured.\n",
                            "ERROR -- No Wi-Fi Adapter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(1);
                        return false;
                    }

                    return true;
            }
        }

        /// <summary>
        /// Fills the BSSID info list from the details reported by the driver.
        /// </summary>
        /// <param name="detailList"></param>
        /// <param name="aoBssidInfoList"></param>
        private static void FillBssidInfoListFromNativeList(List<WirelessDetails> detailList, ref ArrayList aoBssidInfoList)
        {
            int iChannel = -1;
            String strChannel = "";
            // Without native API mode the list is left exactly as marked above.
            if (BssidInfo.UseNativeWlanApiMode == false)
            {
                return;
            }

            foreach (WirelessDetails oneWap in detailList)
            {
                strChannel = oneWap.Channel.ToString();
                // Entries whose channel text is not an integer are skipped.
                if (Int32.TryParse(strChannel, out iChannel))
                {
                    switch (IsmBand.Instance.CurrentIsmMode)
                    {
                        case IsmMode.ISM_24X:
                            if (IsmBand.Instance.Is24xChannel(iChannel) == false)
                            {
                                continue;
                            }
                            break;
                        case IsmMode.ISM_5X:
                            if (IsmBand.Instance.Is5xChannel(iChannel) == false)
                            {
                                continue;
                            }
                            break;
                        default:
                            // An unrecognised band mode ends the whole fill, not just this entry,
                            // so later access points are not refreshed.
                            return;
                    }
                    BssidInfo basicInfo = new BssidInfo();
                    basicInfo.IsActive = "YES".ToString();
                    basicInfo.Bssid = oneWap.MacAddress.ToString();
                    basicInfo.Ssid = oneWap.Ssid;
                    // An empty SSID, a lone NUL character, or text that IsSneakyString returns
                    // true for is shown as "UNKNOWN".
                    if (oneWap.Ssid.ToString().Length < 1)
                    {
                        basicInfo.Ssid = "UNKNOWN";
                    }
                    else if (oneWap.Ssid.ToString() == "\0")
                    {
                        basicInfo.Ssid = "UNKNOWN";
                    }
                    else
                    {
                        bool bIsValidSsid = Validation.IsSneakyString(oneWap.Ssid.ToString());
                        if (bIsValidSsid == true)
                        {
                            basicInfo.Ssid = "UNKNOWN";
                        }
                    }

                    basicInfo.EncryptionStatus = oneWap.Privacy.ToString();
                    // Any privacy value other than "None" (any case) collapses to "YES"; "None"
                    // keeps the reported text.
                    if (!basicInfo.EncryptionStatus.ToString().Equals("None", StringComparison.OrdinalIgnoreCase))
                    {
                        basicInfo.EncryptionStatus = "YES";
                    }

                    int iQuality = BssidInfo.Convert_dBm_To_Percent(oneWap.RssiDbm);
                    basicInfo.PercentQuality = iQuality.ToString();
                    String strFriendlyQuality = BssidInfo.Convert_dBm_To_SignalQualityString(oneWap.RssiDbm);
                    basicInfo.Signal_dBm = oneWap.RssiDbm.ToString();
                    basicInfo.FriendlyQuality = strFriendlyQuality;
                    basicInfo.NetworkType = oneWap.RadioType.ToString();
                    basicInfo.InfrastructureMode = oneWap.NetworkType.ToString();
                    basicInfo.SupportedRates = oneWap.Rates.ToString();
                    basicInfo.Channel = oneWap.Channel.ToString();
                    basicInfo.OleDateTime = DateTime.Now.ToOADate();
                    // Fields are not zero-padded, so 09:05:07 becomes "9:5:7"; each part reads the
                    // clock separately.
                    basicInfo.CurrentTime = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() +
                        ":" + DateTime.Now.Second.ToString();
                    // A match is replaced at the same index, so rows keep their positions; new
                    // BSSIDs are appended at the end.
                    int iFoundBssid = BssidInfo.FindIndex(aoBssidInfoList, basicInfo);
                    if (iFoundBssid >= 0)
                    {
                        // The BSSID is registered in the color table before its color is looked
                        // up, in both branches.
                        BssidInfo.AddBssidToColorTable(basicInfo);
                        basicInfo.Color = BssidInfo.GetColorAssociatedWithBssid(basicInfo);
                        aoBssidInfoList.RemoveAt(iFoundBssid);
                        aoBssidInfoList.Insert(iFoundBssid, basicInfo);
                    }
                    else
                    {
                        BssidInfo.AddBssidToColorTable(basicInfo);
                        basicInfo.Color = BssidInfo.GetColorAssociatedWithBssid(basicInfo);
                        aoBssidInfoList.Add(basicInfo);
                    }
                }
            }
        }
    }    /* of class */

    /// <summary>
    /// Normally a thread is started with a function that doesn't return a value
    /// and doesn't take a parameter.  This class wraps these conditions, and
    /// allows a thread to be started with an object parameter.  The thread
    /// then can produce any side effect.  (In the case of this application,
    /// the thread changes a member variable.)
    /// </summary>
    public class ThreadProcWrapper_GetBssidInformation
    {
        private bool m_bAbort;

        public ThreadProcWrapper_GetBssidInformation(Object lParams)
        {
            // The argument must be an object array or this cast throws; its elements are not read.
            Object[] lParamsObjs = (Object[])(lParams);
            m_bAbort = false;
        }

        /// <summary>
        /// This function tries to kill the native C# threads that gathers wifi status
        /// </summary>
        public void Abort()
        {
            m_bAbort = true;
            if (WifiInfo.m_thdGetBssidInformation != null)
            {
                // Gives the loop up to 8 s to notice the flag; one pass spends about 4.5 s waiting
                // in the retrieve plus a 1 s sleep, before the scan itself.
                TimeSpan oTimeOut = new TimeSpan(0, 0, 8);
                if (WifiInfo.m_thdGetBssidInformation.Join(oTimeOut) == false)
                {
                    // Thread.Abort is used only after the wait times out.
                    WifiInfo.m_thdGetBssidInformation.Abort();
                }
            }
        }/// public void Abort()


        /// <summary>
        /// C# calls this function.
        /// Responsible for drawing progress bar advancing
        /// Also responsible for gathering wifi information
        /// </summary>
        public void ThreadProc()
        {
            int iCompleted = 0;
            // Set true on start, so a false left over from a previous termination does not stop a
            // new worker.
            WifiInfo.IsScanningEnabled = true;
            while (!m_bAbort)
            {
                if (WifiInfo.IsScanningEnabled == false)
                {
                    break;
                }

                iCompleted = 0;
                DataGlobals.OurMainUiContext.Post(DataGlobals.UpdateGui_WifiScanProgressBar, iCompleted);

                WifiInfo.InitiateBssidScan(WifiInfo.m_oOurNativeAdapter);
                // The false result of a stopped retrieve is not checked, so "completed" and 100%
                // are still posted once before the loop exits.
                WifiInfo.RetrieveBssidScan(WifiInfo.m_oOurNativeAdapter);
                DataGlobals.OurMainUiContext.Post(DataGlobals.UpdateGui_WifiScanCompleted, null);

                iCompleted = 100;
                DataGlobals.OurMainUiContext.Post(DataGlobals.UpdateGui_WifiScanProgressBar, iCompleted);
                Thread.Sleep(1000);
            }

            // Resets the bar when the loop ends normally; if the thread is aborted this may not
            // run.
            iCompleted = 0;
            DataGlobals.OurMainUiContext.Post(DataGlobals.UpdateGui_WifiScanProgressBar, iCompleted);
        } /// public void ThreadProc()
    } /// public class ThreadProcWrapper_GetBssidInformation
}
