/*
 * Holds process-wide settings and state as static fields behind get/set properties, so any part of
 * the program reads and writes the same values without passing an object around. Constructing an
 * OpenwrtGlobals fills in the shared window handle, the DataGlobals instance and the INI file
 * object, and until then those stay at their zero or null defaults. The INI file is looked up next
 * to the executable. A missing or unreadable file shows an error box instead of throwing.
 * IsValidChannel checks a channel number against the ISM band currently held by IsmBand, and
 * NANTX_DATA keeps each reading in both text and integer form.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Principal;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using CalvaTro;
using raltatec;


namespace MiriLor
{
    public class NANTX_DATA
    {
        public String strChannel;
        public String strTxBitsPerSec;
        public String strPercent;

        public int iChannel;
        public int iTxBitsPerSec;
        public int iPercent;

        /// <summary>
        /// Starts every field at -1, in both the text and the integer form, so a reading that has
        /// not been filled in can be told apart from a real value.
        /// </summary>
        public NANTX_DATA()
        {
            strChannel = "-1";
            strTxBitsPerSec = "-1";
            strPercent = "-1";
            iChannel = -1;
            iTxBitsPerSec = -1;
            iPercent = -1;
        }
    }

    public class OpenwrtGlobals
    {
        // published version
        public const int MIRILOR_VERSION_ID = 1000;
        public const int MAX_DAQ_DATA_SIZE = 2048;
        /// <summary>
        /// Size of the two per-channel arrays below; it is larger than 165, the highest channel
        /// number IsValidChannel accepts.
        /// </summary>
        public const int MAX_SIZE_CHANNEL_ARRAY = 200;
        public const int BELRIDEX_100PERCENT_TX_BITS_PER_SEC = 1000000;

        // ISM- Standards: 2.4 GHz channels 1-11 for U.S., 1-13 for Europe, and 1-14 for Japan;
        // 5 GHz UNII-1 channels 36-48; UNII-2 channels 52 and 64;
        // 5 GHz UNII-3 channels 149 to 165

        private static string s_strLocalIpAddress = "10.0.0.35";
        /// <summary>
        /// volatile so a write made on one thread is seen by reads on other threads without a lock;
        /// the property below does plain reads and writes, so a read-modify-write through it is not
        /// atomic.
        /// </summary>
        private static volatile int s_iCurrentChannel = 1;
        private static int[] s_aiBelridexChannelPercentages = new int[MAX_SIZE_CHANNEL_ARRAY];
        private static int[] s_aiBelridexChannelTxBitsPerSec = new int[MAX_SIZE_CHANNEL_ARRAY];
        /// <summary>
        /// Sized by DataGlobals.MAX_PROFILER24X_CHANNELS rather than by MAX_SIZE_CHANNEL_ARRAY like
        /// the two arrays above.
        /// </summary>
        private static int[] s_aiDensityCenters = new int[DataGlobals.MAX_PROFILER24X_CHANNELS];
        public static DataGlobals m_oDataGlobals = null;

        /// <summary>
        /// No setter, so the local address always stays at its initializer value.
        /// </summary>
        public static String OurLocalStaticIpAddress
        {
            get { return (s_strLocalIpAddress); }
        }

        public static int CurrentChannel
        {
            get { return (s_iCurrentChannel); }
            set { s_iCurrentChannel = value; }
        }

        /// <summary>
        /// The setter swaps the whole array reference; code that kept the earlier array goes on
        /// reading and writing the old one.
        /// </summary>
        public static int[] BelridexChannelPercentages
        {
            get { return (s_aiBelridexChannelPercentages); }
            set { s_aiBelridexChannelPercentages = value; }
        }

        public static int[] BelridexChannelTxBitsPerSec
        {
            get { return (s_aiBelridexChannelTxBitsPerSec); }
            set { s_aiBelridexChannelTxBitsPerSec = value; }
        }

        public static int[] DensityCenters
        {
            get { return (s_aiDensityCenters); }
            set { s_aiDensityCenters = value; }
        }

        private static IntPtr m_hwndGuiWndProc = (IntPtr)0;

        /// <summary>
        /// Window that WmCopyData.SendMessage(InteropDataType) posts its notifications to; it is
        /// zero until the constructor assigns it.
        /// </summary>
        public static IntPtr HwndGuiWndProc
        {
            get { return (m_hwndGuiWndProc); }
            set { m_hwndGuiWndProc = value; }
        }

        private static bool m_bRunInDemoMode = false;

        public static bool RunInDemoMode
        {
            get { return (m_bRunInDemoMode); }
            set { m_bRunInDemoMode = value; }
        }

        public static void LaunchDebugServer()
        {
        }

        public static void ShutdownDebugServer()
        {
        }

        private static Delegate_FormClosed s_delfrmMain_FormClosed = null;

        /// <summary>
        /// Holds a handler with the FormClosed signature; it stays null until a caller assigns one.
        /// </summary>
        public static Delegate_FormClosed Callback_frmMain_FormClosed
        {
            get { return (s_delfrmMain_FormClosed); }
            set { s_delfrmMain_FormClosed = value; }
        }

        /// <summary>
        /// Static fields are written from an instance constructor, so each new OpenwrtGlobals
        /// overwrites the window handle, the DataGlobals reference and the INI object for the whole
        /// process.
        /// </summary>
        public OpenwrtGlobals(IntPtr hwndGuiWndProc, String strIniFilename)
        {
            HwndGuiWndProc = hwndGuiWndProc;

            m_oDataGlobals = DataGlobals.Instance;

            // The ini file is in the path folder
            String strIniFilenameArg = strIniFilename;
            // Builds the full path from the executable's folder and the given name, joined with a
            // backslash; only this path is tested for existence.
            String strPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + strIniFilenameArg;

            if (System.IO.File.Exists(strPath))
            {
                try
                {
                    // If the file is missing or this constructor throws, OurIniFile keeps its
                    // previous value, which is null on first construction.
                    OurIniFile = new IniFile(strIniFilenameArg);

                    // The return value is not kept; an exception thrown here also lands in the
                    // catch below.
                    OurIniFile.GetMaxTxBitsPerSec();
                }
                catch (Exception ex)
                {
                    // Uses the same message as the missing-file branch, so the user sees one error
                    // text for both cases; the exception is not rethrown.
                    string strMessage = "Error accessing " + strIniFilenameArg + " file...";
                        KryptonMessageBox.Show(strMessage, "INI File Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                string strMessage = "Error accessing " + strIniFilenameArg + " file...";
                KryptonMessageBox.Show(strMessage, "INI File Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tests whether the current Windows identity belongs to the built-in Administrators role
        /// and returns false when it does not.
        /// </summary>
        public static bool IsRunningAsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                return false;

            return true;
        }


        private static CalvaTro.IniFile s_oIniFile = null;
        public static CalvaTro.IniFile OurIniFile
        {
            get { return (s_oIniFile); }
            set { s_oIniFile = value; }
        }


        private static String s_strWifiBuilderIpAddress = "0.0.0.0";
        public static String WifiBuilderIpAddress
        {
            get { return (s_strWifiBuilderIpAddress); }
            set { s_strWifiBuilderIpAddress = value; }
        }

        private static int s_iCount_ListOfInterfaces = 0;
        public static int Count_ListOfInterfaces
        {
            get { return (s_iCount_ListOfInterfaces); }
            set { s_iCount_ListOfInterfaces = value; }
        }


        private static String s_strAccessPointMachineType = "Unknown";
        public static String AccessPointMachineType
        {
            get { return s_strAccessPointMachineType; }
            set { s_strAccessPointMachineType = value; }
        }

        private static String s_strAccessPointMacAddr = "00:00:00:00:00:00";
        public static String AccessPointMacAddr
        {
            get { return s_strAccessPointMacAddr; }
            set { s_strAccessPointMacAddr = value; }
        }

        private static bool s_bIsValidWifiBuilderImage = false;
        public static bool IsValidWifiBuilderImage
        {
            get { return s_bIsValidWifiBuilderImage; }
            set { s_bIsValidWifiBuilderImage = value; }
        }

        /// <summary>
        /// The defaults 1 and 36 are the lowest channels IsValidChannel accepts in the 2.4 GHz and
        /// 5 GHz modes.
        /// </summary>
        private static uint s_uiSavedInitialChannel2X = 1;
        public static uint SavedInitialChannel2X
        {
            get { return s_uiSavedInitialChannel2X; }
            set { s_uiSavedInitialChannel2X = value; }
        }

        private static uint s_uiSavedInitialChannel5X = 36;
        public static uint SavedInitialChannel5X
        {
            get { return s_uiSavedInitialChannel5X; }
            set { s_uiSavedInitialChannel5X = value; }
        }

        private static int s_iTxPowerDBM = 14;
        public static int OurTxPowerDBM
        {
            get { return s_iTxPowerDBM; }
            set { s_iTxPowerDBM = value; }
        }

        // Watchdog for BelridexBRAVATIX Tx
        private static int s_iCounter_NantxWatchdog = 0;
        /// <summary>
        /// Plain get/set with no locking, so an increment done by a caller is a separate read and
        /// write.
        /// </summary>
        public static int Counter_NantxWatchdog
        {
            get { return s_iCounter_NantxWatchdog; }
            set { s_iCounter_NantxWatchdog = value; }
        }

        // AirHORN and Profiler numbers
        private static int s_iAirHORN24X_MaxTxBitsPerSec = 5700000;
        /// <summary>
        /// Starting maximum rates in bits per second; the setters accept any int, including zero or
        /// negative values.
        /// </summary>
        public static int AirHORN24X_MaxTxBitsPerSec
        {
            get { return s_iAirHORN24X_MaxTxBitsPerSec; }
            set { s_iAirHORN24X_MaxTxBitsPerSec = value; }
        }

        private static int s_iAirHORN5X_MaxTxBitsPerSec = 5700000;
        public static int AirHORN5X_MaxTxBitsPerSec
        {
            get { return s_iAirHORN5X_MaxTxBitsPerSec; }
            set { s_iAirHORN5X_MaxTxBitsPerSec = value; }
        }

        private static int s_iWifiPROBE24X_MaxTxBitsPerSec = 70000;
        public static int WifiPROBE24X_MaxTxBitsPerSec
        {
            get { return s_iWifiPROBE24X_MaxTxBitsPerSec; }
            set { s_iWifiPROBE24X_MaxTxBitsPerSec = value; }
        }

        private static int s_iWifiPROBE5X_MaxTxBitsPerSec = 700000;
        public static int WifiPROBE5X_MaxTxBitsPerSec
        {
            get { return s_iWifiPROBE5X_MaxTxBitsPerSec; }
            set { s_iWifiPROBE5X_MaxTxBitsPerSec = value; }
        }

        /// <summary>
        /// Validates against the band currently selected in IsmBand, not a band passed by the
        /// caller. For example, channel 6 passes in ISM_24X but fails in ISM_5X, 14 fails in both,
        /// and 52 passes only in ISM_5X. Any other mode value returns false.
        /// </summary>
        public static bool IsValidChannel(int iWhichChannel)
        {
            switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
            {
                case CalvaTro.IsmMode.ISM_24X:
                {
                    // Accepts 1 through 13; channel 14 and anything else fall through to the final
                    // return false.
                    switch(iWhichChannel)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                            return true;
                    }
                    break;
                }

                case CalvaTro.IsmMode.ISM_5X:
                {
                    // Accepts 36 to 64 and 149 to 165, each in steps of 4; for example, 38 or 100
                    // reach the final return false.
                    switch(iWhichChannel)
                    {
                        case 36: return true;
                        case 40: return true;
                        case 44: return true;
                        case 48: return true;
                        case 52: return true;
                        case 56: return true;
                        case 60: return true;
                        case 64: return true;
                        case 149: return true;
                        case 153: return true;
                        case 157: return true;
                        case 161: return true;
                        case 165: return true;
                    }
                    break;
                }
            }

            return false;
        }
    }
}
