// Stand-in for IfxEagleEngine, the wrapper of the native Eagle (AirHORN) engine that measures the
// per-channel transmission performance of the licensed adapter. There is no Eagle adapter here, so
// the device paths report failure. In demo mode the engine simulates: initialisation completes at
// once and the simulator acquisition produces, once a second, a percent value per channel (a bounded
// random walk). Like the native engine, it hands its results on as messages
// (DataType_INITIALIZATION_COMPLETED_SUCCESSFULLY, DataType_CLOSE_SPLASH,
// DataType_AIRHORN_SCAN_RESULTS), which the client's message poll thread fetches with GetNextMessage.
// The 802.11 local and gateway addresses are those of this machine's Wi-Fi interfaces (none here).
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CalvaTro;

namespace EvvaVel
{
    public class IfxEagleEngine
    {
        private const int MAX_QUEUED_MESSAGES = 100;
        private static readonly IfxEagleEngine s_oThisInstance = new IfxEagleEngine();
        private static readonly Queue<KeyValuePair<InteropDataType, int[]>> s_aoMessages = new Queue<KeyValuePair<InteropDataType, int[]>>();
        private static readonly Random s_oRandom = new Random();
        private static Timer s_oSimulator = null;
        private static int[] s_aiSimulated = new int[0];
        private static bool s_bDemoMode = false;
        private static bool s_bInitialized = false;
        private static bool s_bIsAppClosing = false;
        private static bool s_bIsIMMIApplication = false;
        private static IntPtr s_hWndMain = IntPtr.Zero;
        private static UInt32 s_uiSplashScreen = 0;
        private static string s_strUserRegistrationCode = "";
        private static string s_strComputedEncryptedCipher = "";
        private static string s_strActiveServiceName = "";
        private static string[] s_astrConnectionNames = new string[0];
        private static int s_iPacketSizePerIteration = 0;
        private static int s_iLoopsPerIteration = 0;
        private static int s_iMaxPingDelayMsec = 0;
        private static bool s_bDebugLogFile = false;

        public static IfxEagleEngine ThisInstance
        {
            get { return s_oThisInstance; }
        }

        #region Set-up

        public void ExecInitializer()
        {
            s_bInitialized = true;
            s_bIsAppClosing = false;
        }

        public void ExecWinMain(IntPtr hWnd)
        {
            s_hWndMain = hWnd;
        }

        public void ExecTerminate()
        {
            StopSimulator();
            s_bInitialized = false;
        }

        public static void eagle_EnableDebugLogFile(int iEnable, string strBaseLogFileName)
        {
            s_bDebugLogFile = (iEnable != 0);
        }

        public static void EnableDemoMode(int iEnable)
        {
            s_bDemoMode = (iEnable != 0);
        }

        public static void CurrentSplashScreen(UInt32 uiHandle)
        {
            s_uiSplashScreen = uiHandle;
        }

        public static void SetConnectionNames(string[] astrConnectionNames, int iCount)
        {
            s_astrConnectionNames = new string[iCount];
            Array.Copy(astrConnectionNames, s_astrConnectionNames, iCount);
        }

        public static void SetActiveServiceName(string strServiceName)
        {
            s_strActiveServiceName = strServiceName;
        }

        public static void SetIsIMMIApplication(int iIsIMMI)
        {
            s_bIsIMMIApplication = (iIsIMMI != 0);
        }

        public static void SetIsAppClosing(int iClosing)
        {
            s_bIsAppClosing = (iClosing != 0);
            if (s_bIsAppClosing)
            {
                StopSimulator();
            }
        }

        public static void SetPacketSizePerIteration(int iBytes)
        {
            s_iPacketSizePerIteration = iBytes;
        }

        public static void SetLoopsPerIteration(int iLoops)
        {
            s_iLoopsPerIteration = iLoops;
        }

        public static void SetMaxPingDelayMsec(int iMsec)
        {
            s_iMaxPingDelayMsec = iMsec;
        }

        #endregion

        #region Licence

        public void CallSetUserRegistrationCode(string strCode)
        {
            s_strUserRegistrationCode = strCode;
        }

        public void CallSetComputedEncryptedCipher(string strCipher)
        {
            s_strComputedEncryptedCipher = strCipher;
        }

        /// <summary>
        /// 1 when the user's code equals the computed cipher (letters and digits, any case) or in
        /// demo mode; 0 otherwise.
        /// </summary>
        public static int CompareHashes()
        {
            if (s_bDemoMode)
            {
                return 1;
            }
            string strUser = LocalAdapters.HexOnly(s_strUserRegistrationCode);
            return (strUser.Length > 0 && String.Equals(strUser, LocalAdapters.HexOnly(s_strComputedEncryptedCipher), StringComparison.OrdinalIgnoreCase)) ? 1 : 0;
        }

        /// <summary>
        /// True when an adapter with this address is on this machine.
        /// </summary>
        public bool VerifyPhysicalMacAddress(string strMac)
        {
            return LocalAdapters.FindByMac(strMac) != null;
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// Initialises the Eagle adapter; only the simulator (demo mode) can be initialised here.
        /// </summary>
        public bool RunInitMode()
        {
            if (!s_bInitialized || !s_bDemoMode)
            {
                return false;
            }
            PostMessage(InteropDataType.DataType_INITIALIZATION_COMPLETED_SUCCESSFULLY, new int[0]);
            PostMessage(InteropDataType.DataType_CLOSE_SPLASH, new int[0]);
            return true;
        }

        /// <summary>
        /// The gauge's initialisation needs no Eagle adapter, only the engine.
        /// </summary>
        public static void RunMinimalInitMode()
        {
            if (s_bInitialized)
            {
                PostMessage(InteropDataType.DataType_INITIALIZATION_COMPLETED_SUCCESSFULLY, new int[0]);
            }
        }

        public static bool InitNONImmi()
        {
            return false;
        }

        public bool RunIMMITestMode(int iChannel)
        {
            return false;
        }

        public bool RunPacCapTestMode(int iChannel)
        {
            return false;
        }

        public static void Cleanup80211()
        {
            StopSimulator();
        }

        public static int Supports80211A()
        {
            return s_bDemoMode ? 1 : 0;
        }

        #endregion

        #region Acquisition

        public static void RunDataAcquisition24xMode(int iStartChannel)
        {
        }

        public static void RunDataAcquisition5xMode(int iStartChannel)
        {
        }

        public static void RunWifiGaugeMode()
        {
        }

        public static void RunDataAcquisitionSimulatorMode_24x(int iStartChannel)
        {
            StartSimulator(IsmBand.MAX_WIFICHANNELS_24X);
        }

        public static void RunDataAcquisitionSimulatorMode_5x(int iStartChannel)
        {
            StartSimulator(IsmBand.MAX_WIFICHANNELS_5X);
        }

        public static void PauseEagleEngineDAQ(int iUnused)
        {
            StopSimulator();
        }

        private static void StartSimulator(int iChannels)
        {
            lock (s_aoMessages)
            {
                if (!s_bDemoMode || s_bIsAppClosing)
                {
                    return;
                }
                StopSimulator();
                s_aiSimulated = new int[iChannels];
                for (int i = 0; i < iChannels; i++)
                {
                    s_aiSimulated[i] = s_oRandom.Next(20, 81);
                }
                s_oSimulator = new Timer(SimulatorTick, null, 0, 1000);
            }
        }

        private static void StopSimulator()
        {
            lock (s_aoMessages)
            {
                if (s_oSimulator != null)
                {
                    s_oSimulator.Dispose();
                    s_oSimulator = null;
                }
            }
        }

        /// <summary>
        /// Each channel moves up to 5 percent either way, kept within 0..100.
        /// </summary>
        private static void SimulatorTick(object oState)
        {
            lock (s_aoMessages)
            {
                if (s_oSimulator == null)
                {
                    return;
                }
                for (int i = 0; i < s_aiSimulated.Length; i++)
                {
                    s_aiSimulated[i] = Math.Max(0, Math.Min(100, s_aiSimulated[i] + s_oRandom.Next(-5, 6)));
                }
                PostMessage(InteropDataType.DataType_AIRHORN_SCAN_RESULTS, (int[])s_aiSimulated.Clone());
            }
        }

        #endregion

        #region 802.11 addresses

        private static readonly Dictionary<int, string> s_astrGatewaySet = new Dictionary<int, string>();

        public static int GetCountLocalIPAddress_80211()
        {
            return LocalAdapters.Wireless().Count;
        }

        /// <summary>
        /// The IPv4 address of this machine's 802.11 interface iIndex into sbAddress (replacing its text).
        /// </summary>
        public static bool GetLocalIPAddress_80211(int iIndex, StringBuilder sbAddress)
        {
            List<NetworkInterface> aoNics = LocalAdapters.Wireless();
            sbAddress.Clear();
            if (iIndex < 0 || iIndex >= aoNics.Count)
            {
                return false;
            }
            foreach (UnicastIPAddressInformation oAddr in aoNics[iIndex].GetIPProperties().UnicastAddresses)
            {
                if (oAddr.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    sbAddress.Append(oAddr.Address.ToString());
                    return true;
                }
            }
            return false;
        }

        public static int GetCountGatewayIPAddress_80211()
        {
            return LocalAdapters.Wireless().Count;
        }

        /// <summary>
        /// The gateway set for device iIndex, else the gateway of its 802.11 interface, into sbAddress.
        /// </summary>
        public static bool GetGatewayIPAddress_80211(int iIndex, StringBuilder sbAddress)
        {
            List<NetworkInterface> aoNics = LocalAdapters.Wireless();
            sbAddress.Clear();
            if (iIndex < 0 || iIndex >= aoNics.Count)
            {
                return false;
            }
            string strSet;
            lock (s_astrGatewaySet)
            {
                if (s_astrGatewaySet.TryGetValue(iIndex, out strSet))
                {
                    sbAddress.Append(strSet);
                    return true;
                }
            }
            foreach (GatewayIPAddressInformation oGateway in aoNics[iIndex].GetIPProperties().GatewayAddresses)
            {
                if (oGateway.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    sbAddress.Append(oGateway.Address.ToString());
                    return true;
                }
            }
            return false;
        }

        public static void SetGatewayIPAddress_80211(int iIndex, string strAddress)
        {
            lock (s_astrGatewaySet)
            {
                s_astrGatewaySet[iIndex] = strAddress;
            }
        }

        #endregion

        #region Messages

        private static void PostMessage(InteropDataType eType, int[] aiData)
        {
            lock (s_aoMessages)
            {
                if (s_aoMessages.Count >= MAX_QUEUED_MESSAGES)
                {
                    s_aoMessages.Dequeue();
                }
                s_aoMessages.Enqueue(new KeyValuePair<InteropDataType, int[]>(eType, aiData));
            }
        }

        /// <summary>
        /// The oldest message the engine has for its client, false when there is none.
        /// </summary>
        public static bool GetNextMessage(out InteropDataType eType, out int[] aiData)
        {
            lock (s_aoMessages)
            {
                if (s_aoMessages.Count < 1)
                {
                    eType = InteropDataType.DataType_Last;
                    aiData = null;
                    return false;
                }
                KeyValuePair<InteropDataType, int[]> oMessage = s_aoMessages.Dequeue();
                eType = oMessage.Key;
                aiData = oMessage.Value;
                return true;
            }
        }

        #endregion
    }
}
