/*
 * Holds the application's process-wide settings, scan buffers and device result objects in static
 * fields behind static properties, so any form or worker thread can read and write them without
 * passing references around. Constants fix array sizes and dBm limits. Mutable statics carry
 * defaults that callers may change at runtime. The buffers that need allocation are created by the
 * private constructor, which runs once, the first time Instance is read, through double-checked
 * locking; until then those arrays, SyncThreads and the live result objects are null.
 * ResetRealTime and the other Reset methods refill trace arrays with the -118 dBm chart floor, and
 * the DbgView helpers write trace output filtered by OurDebugLevel and tagged with the running
 * app's name.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalvaTro.Charts;
using System.Threading;
using System.Text.RegularExpressions;
using Thread = System.Threading.Thread;
using ComponentFactory.Krypton.Toolkit;
using System.Management;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace CalvaTro
{
    /// <summary>
    /// Sealed, with a private constructor, so the only instance is the one Instance creates. Nearly
    /// all state is static, so the static properties work before that instance exists, but they
    /// then return only what the field initializers set, and every field the constructor allocates
    /// is still null.
    /// </summary>
    public sealed class DataGlobals
    {
        #region Attributes

        /// <summary>
        /// 160 monitored frequencies split into charts of 40 gives 4 charts. The constructor sizes
        /// the monitored-frequency arrays with this value, and the MonitoredFrequencies setter
        /// bounds its copy loop with it, so both follow any change here.
        /// </summary>
        public const int MAX_MONITORED_FREQUENCIES = 160;
        public const int MAX_MONITORED_FREQUENCIES_PER_CHART = 40;
        public const int MONITORED_FREQ_WIDTH = 75000;
        /// <summary>
        /// Same 160-over-40 split as the monitored frequencies. It sizes the monitored-band arrays
        /// and bounds the MonitoredBands setter's copy loop.
        /// </summary>
        public const int MAX_MONITORED_BANDS = 160;
        public const int MAX_MONITORED_BANDS_PER_CHART = 40;

        /// <summary>
        /// Fixed length of every trace buffer the constructor and ResetRealTime allocate, including
        /// the raw, best, peak hold, delta, snapshot, threshold, ROI, real-time and
        /// scanned-frequency arrays. The reset loops walk all 14000 entries whatever number of
        /// buckets a scan fills.
        /// </summary>
        public const int MAX_RADIO_BUCKETS = 14000;
        public const int MIN_RADIO_BUCKETS = 50;

        /// <summary>
        /// Spans are held as int in the same unit as FREQ_SPAN_THRESHOLD, whose 300000000 is
        /// commented as 300MHZ. 1,700,000,000 still fits under int.MaxValue (2,147,483,647); a
        /// frequency such as the 4.4 GHz PAWS4400 maximum would not, and such values are kept in
        /// long fields further down.
        /// </summary>
        public const int RTLSDR_MAX_MONITORED_FREQUENCIES_SPAN = 300000000;
        public const int RTLSDR_MAX_MONITORED_BANDS_SPAN = 1700000000;

        /// <summary>
        /// Length of both DTV edge tables and the starting value of LastScanHeatMap. The edge
        /// tables fill only entries 0 through 69, so entries 70 to 99 stay 0.
        /// </summary>
        public const int MAX_WHITESPACE_SPANS = 100;

        // Spectrum density dots: one annotation per (signal %, bucket %) key, 0..100 * 100 + 0..100
        public const bool ENABLE_SPECTRUM_DENSITY_DOTS = true;
        /// <summary>
        /// Evaluates to 10100, the largest key the formula above can produce (signal 100 times 100,
        /// plus bucket 100).
        /// </summary>
        public const int SPECTRUM_DENSITY_MAX_DOTS = 100 * 100 + 100;
        public const int MAX_TRANSMITTERS = 24;

        // App charts: InitialProperties' "not specified" values and the bits per Mbps divisor
        public const string DEFAULT_EMPTY = "<empty>";
        /// <summary>
        /// Alias of DEFAULT_EMPTY, so comparing against either constant matches the same
        /// "&lt;empty&gt;" text.
        /// </summary>
        public const string NOT_SET = DEFAULT_EMPTY;
        public const int PROP_NOT_SPECIFIED_INTEGER = -99;
        /// <summary>
        /// Dividing a bits-per-second figure by this gives Mbps, e.g. 3,000,000 / 1000000f = 3.0.
        /// </summary>
        public const float TRANS_CONVERT_Mbps = 1000000f;

        /// <summary>
        /// Win32 message id for WM_COPYDATA, the message that carries a data block to another
        /// window.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Win32 WM_USER base. Ids from here upward are free for a window's private messages, so
        /// the app's own messages below are built as offsets from it.
        /// </summary>
        public const int WM_USER = 0x0400;
        /// <summary>
        /// Evaluates to 0x0401. It must stay distinct from WM_SLEUTHENGINE_TERMINATING (0x0402) and
        /// from any other WM_USER offset the receiving window handles.
        /// </summary>
        public const int WM_RELOAD_TOPTEN = WM_USER + 0x001;
        public const int WM_SLEUTHENGINE_TERMINATING = WM_USER + 0x002;
        /// <summary>
        /// Length of SelectedPages. The constructor clears exactly this many entries, so an array
        /// assigned through SelectedPages before construction must be at least this long.
        /// </summary>
        public const int COUNT_SELECTED_PAGES = 50;

        /// <summary>
        /// Size of the ChannelBand array the constructor allocates. CountChannelBands says how many
        /// of these slots are in use and is reset to 0 at construction.
        /// </summary>
        public const int MAX_CHANNEL_BANDS = 6;
        /// <summary>
        /// The PDBM twin holds the same magnitude without the sign (115 for -115 dBm). The same
        /// pairing repeats for the chart maximum and baseline below.
        /// </summary>
        public const int TARGET_BASELINE_DBM = -115;
        public const int TARGET_BASELINE_PDBM = 115;

        /* Our range is +30 down to -118 */
        public const int TOUCHSTONE_CHARTS_MAX_DBM = -30;
        public const int TOUCHSTONE_CHARTS_MAX_PDBM = 30;
        /// <summary>
        /// -118 dBm is the floor that the constructor and every Reset method write into signal
        /// arrays, so an untouched bucket plots at the bottom of the chart rather than at 0 dBm.
        /// </summary>
        public const int TOUCHSTONE_CHARTS_BASELINE_DBM = -118;
        public const int TOUCHSTONE_CHARTS_BASELINE_PDBM = 118;

        /// <summary>
        /// Sits 20 dB above TARGET_BASELINE_DBM (-95 against -115).
        /// </summary>
        public const int RTLSDR_TARGET_BASELINE_DBM = -95;

        private static bool s_bIsDesignMode = false;

        /// <summary>
        /// Unlike the consts above, these limits are mutable static fields. NBuckets, the
        /// adapter-name array and the baseline thresholds copy their values when the type
        /// initializes, and the data-stream results read MAX_DATA_STREAMS when the constructor
        /// runs. Changing one of these fields afterwards does not resize or update anything already
        /// built from it.
        /// </summary>
        public static int MAX_BRIZO_BUCKETS = 100;
        public static int MAX_PROFILER24X_CHANNELS = 13;
        public static int MAX_PROFILER5X_CHANNELS = 9;
        public static int MAX_DATA_STREAMS = 8;
        public static int MAX_WIFIGAUGE_DEVICES = 5;
        public static int MAX_VERALINK_DEVICES = 1;
        public static int MAX_EAGLE24x_CHANNELS = 13;
        public static int MAX_EAGLE5x_CHANNELS = 19;
        public static int MAX_EAGLE_DBX_CHANNELS = 36;
        /// <summary>
        /// Sizes m_astrConnectionNamesOf80211Adapters when the type initializes and bounds the
        /// constructor's loop that clears those names.
        /// </summary>
        public static int MAX_WIFI_CONNECTIONS = 13;
        public static int MAX_SCANNED_BANDS = 13;
        public static int MIN_FREQ_SPAN = 10000000;          // Setting Minimum Frequency Span - 10MHZ
        public static int FREQ_SPAN_THRESHOLD = 300000000;   // Setting Minimum Frequency Span - 300MHZ

        /// <summary>
        /// These seed BaselineThreshold and BaselineThreshold_dBm during type initialization.
        /// Setting them later through MinimumBaselineThreshold or MinimumBaselineThreshold_dBm
        /// leaves the current thresholds unchanged.
        /// </summary>
        public static int MIN_BASELINE_THRESHOLD = 7;
        public static int MIN_BASELINE_THRESHOLD_DBM = -129;
        /// <summary>
        /// Public field behind OurDebugLevel. At the default Zero, DbgView_Printf passes only
        /// Zero-level messages and DbgView_PrintFileAndLineNumber prints nothing.
        /// </summary>
        public static DebugLevel s_eDebugLevel = DebugLevel.Zero;
        private static bool m_bDebugLogFile = false;
        /// <summary>
        /// Created by the constructor, not here, so SyncThreads returns null until Instance has
        /// been read once.
        /// </summary>
        private static object m_syncThreads = null;
        private static DeviceType s_oDeviceType = DeviceType.None;
        /// <summary>
        /// Allocated with COUNT_SELECTED_PAGES entries, all false by default. The constructor
        /// writes false into them again.
        /// </summary>
        private static bool[] s_aeSelectedPages = new bool[COUNT_SELECTED_PAGES];
        private static WhichAppIsRunning m_eWhichAppIsRunning = WhichAppIsRunning.TouchstonePro;
        private static string m_strAppVersionString = "1.0.8000";
        private static System.Version m_oCurrentApplicationVersion = null;
        /// <summary>
        /// Application.StartupPath is read when the type initializes. The constructor assigns the
        /// same Profiles and DataFiles paths again through the properties.
        /// </summary>
        private static string m_strProfilesDirectory = Application.StartupPath + "\\Profiles";
        private static string m_strDataDirectory = Application.StartupPath + "\\DataFiles";

        private static DownConverterMode m_eDownConverterMode = DownConverterMode.None;
        private static int m_iCountChannelBands = 0;
        /// <summary>
        /// Null until the constructor allocates MAX_CHANNEL_BANDS ChannelBand objects. An array
        /// assigned before construction is kept as it is.
        /// </summary>
        private static ChannelBand[] m_aChannelBands = null;
        private static string m_strImportedPAWS4400XmlFile = "";
        private static MyIntDictionary m_oGrowingListOfIMDCompatibleFrequencies = null;

        private static CalcMode m_eCalcMode = CalcMode.Unknown;
        private static IntermodStrictness m_eIMDStrictness = IntermodStrictness.Unknown;
        /// <summary>
        /// These public list fields are also reachable through the matching properties. The
        /// constructor creates any list that is null and empties every one, keeping the same
        /// ArrayList objects, so references taken earlier stay valid but lose their contents.
        /// </summary>
        public static ArrayList m_arrReservedFrequencies = null;
        public static ArrayList m_arrLockoutRanges = null;
        public static ArrayList m_arrDTVLockoutChannels = null;
        public static ArrayList m_arrRegularFreqSet = null;
        public static ArrayList m_arrSmartFreqSet_ClassA = null;
        public static ArrayList m_arrSmartFreqSet_ClassB = null;
        public static ArrayList m_arrSmartFreqSet_ClassC = null;
        public static ArrayList m_arrSmartFreqSet_ClassD = null;

        private static bool s_bDoWeHaveAFrequencySetToWorkWith = false;

        /// <summary>
        /// Allocated and filled by ResetRealTime. Every frequency is set to 0 and every strength to
        /// -118 dBm across MAX_RADIO_BUCKETS entries, and RealTimeCount and the counters below go
        /// back to 0.
        /// </summary>
        private static long[] s_ai64RealTimeFrequenciesHZ = null;
        public static int[] s_aiRealTimeSignalStrengthsDbm = null;
        private static int s_iRealTimeCount = 0;
        private static int s_iRealTimePercent = 0;
        private static int s_iPreviousRealTimeCount = 0;
        private static int s_iRealTimeSuggestedNBuckets = 0;
        /// <summary>
        /// Public field, also reached through PeakHoldSignalStrengths. The constructor allocates it
        /// only when it is null, and ResetPeakHoldSignalStrengths refills it with -118 dBm.
        /// </summary>
        public static int[] s_aiPeakHoldSignalStrengths = null;
        private static long[] s_ai64PeakHoldFreqsHZ = null;
        /// <summary>
        /// DTV channel edge tables in MHz, built by the constructor. Each filled low and upper pair
        /// spans 6 MHz, for example entry 14 runs from 470 to 476.
        /// </summary>
        private static long[] m_ai64LowEdgeMHz = null;
        private static long[] m_ai64UpperEdgeMHz = null;
        /// <summary>
        /// Both start as the DataFiles folder under the startup path, the same value
        /// m_strDataDirectory holds.
        /// </summary>
        private static string m_strOurStartupPath = Application.StartupPath + "\\DataFiles";
        private static string m_strOurDatafilesPath = Application.StartupPath + "\\DataFiles";

        private static bool m_bRunInSimulationMode = false;   // Track whether we have been put in Simulation Mode.
        private static bool m_bWasStopButtonPressed = false;  // Track whether we have been put in Stop Mode.
        private static bool m_bIsClearWavesForRackPro = false;
        
        private static int m_iFreqSpectrumSteps = 112;      // Number of steps to take across the Spectrum Frequency Range

        private static long m_iRTL2832U_MIN_FREQ = 24000000;        // 24MHz
        private static long m_iRTL2832U_MAX_FREQ = 1766000000;      // 1.766GHz

        private static long m_iPAWS4400_MIN_FREQ = 500000;          // 500KHz
        private static long m_iPAWS4400_MAX_FREQ = 4400000000;      // 4.4GHz

        private static long m_iSpectrumTrace_InitialStartFreq = 470000000;       // 470MHZ
        private static long m_iSpectrumTrace_InitialEndFreq = 700000000;         // 700MHZ

        /// <summary>
        /// These float fields hold Hz values. A float keeps 24 bits of mantissa, so between 268 MHz
        /// and 536 MHz it resolves steps of 32 Hz and above 536 MHz steps of 64 Hz. 470,000,000 and
        /// 700,000,000 happen to be exact, but other frequencies are rounded to those steps.
        /// </summary>
        private static float m_fSpectrumTrace_StartFrequency = 0, m_fSpectrumTrace_EndFrequency = 0;
        private static float m_fSpectrumTrace_RoiStartFrequency = 0, m_fSpectrumTrace_RoiEndFrequency = 0;
        /// <summary>
        /// Allocated by the constructor with MAX_RADIO_BUCKETS entries when still null.
        /// </summary>
        private static float[] m_afSpectrumTrace_ScannedFrequencies = null;
        private static float[] m_afSpectrumTrace_RoiScannedFrequencies = null;

        private static int m_iFullPointsPerScan = 100;
        private static long m_i64StepSizeHz = 25000;

        private static int m_iRoiPointsPerScan = 100;
        private static int m_iBaselineThreshold = MIN_BASELINE_THRESHOLD;
        private static int m_iBaselineThreshold_dBm = MIN_BASELINE_THRESHOLD_DBM;
        private static bool m_bSubtractBaselineThreshold = false;
        private static int m_iScansToAverage = 0;

        private static int m_iWhiteSpaceThreshold = 0;

        private static bool m_bShowWhiteSpaces = true;               // default True

        private static int m_iHistoryTracker = 10;
        /// <summary>
        /// Trace buffers of MAX_RADIO_BUCKETS entries that the constructor creates only when still
        /// null. ThresholdTrace and RoiPeakHold are refilled with -118 dBm by their Reset methods.
        /// </summary>
        private static int[] m_aiRawSignalStrengths = null;
        private static int[] m_aiBestRawSignalStrengths = null;
        private static int[] m_aiRoiRawSignalStrengths = null;
        private static int[] m_aiRoiBestRawSignalStrengths = null;
        private static int[] m_aiRoiPeakHoldSignalStrengths = null;
        private static int[] m_aiDeltaSignalStrengths = null;
        private static int[] m_aiSnapshotSignalStrengths = null;
        private static int[] m_aiThresholdTraceSignalStrengths = null;
        /// <summary>
        /// The constructor allocates this array and fills it with MAX_MONITORED_FREQUENCIES
        /// disabled entries, each with frequency 0 and an empty name. The MonitoredFrequencies
        /// setter copies into this array rather than replacing it.
        /// </summary>
        private static MonitoredFrequency[] m_aoMonitoredFrequencies = null;
        /// <summary>
        /// Filled with -118 dBm by the constructor. MonitoredFrequenciesRawMaxHolds, by contrast,
        /// starts as 160 zeros from type initialization and is not touched by the constructor.
        /// </summary>
        private static int[] m_aiMonitoredFrequenciesRawSignalStrengths = null;
        /// <summary>
        /// Built like the monitored frequencies: the constructor makes MAX_MONITORED_BANDS disabled
        /// bands with both edges at 0, and the readings start at -118 dBm.
        /// </summary>
        private static MonitoredBand[] m_aoMonitoredBands = null;
        private static int[] m_aiMonitoredBandsRawSignalStrengths = null;
        private static bool m_bHasScanOfficiallyBegun = false;
        private static int m_iAttenuationSetting = 0;
        private static bool m_bNoTextHotSpot = false;
        private static bool m_bNoChartLabels = false;
        private static int m_iScanBaselineValue_dBm = -115;    // default for 1240-1260MHZ
        private static bool s_bFastScanOnlyMode = false;
        private static bool s_bMonitoredFrequenciesMode = false;
        private static bool s_bMonitoredBandsMode = false;
        private static bool s_bNetDiscoveryMode = false;
        /// <summary>
        /// volatile, so a progress value written by a scanning thread is seen by the UI thread on
        /// its next read. It does not make read-modify-write updates such as increments atomic.
        /// </summary>
        private static volatile int m_iPercent_ProgressScanning = 0;

        private static int s_iCount_UpdateTraces_WithReference = 0;
        private static int m_iAlertThresholdForMonitoredFrequencies = 128;
        private static int m_iAlertThresholdForMonitoredBands = 128;

        private static bool m_bROI_IsMaximaTraceVisible = true;
        private static bool m_bROI_IsDeltaTraceVisible = true;

        private static bool m_bFULL_IsMaximaTraceVisible = true;
        private static bool m_bFULL_IsDeltaTraceVisible = true;
        private static bool m_bIsReferenceTraceVisible = true;
        private static int m_iCount_SpectrumFrequencies = 0;
        private static int m_iResolution = 350000;
        private static int m_iRoiResolution = 350000;
        /// <summary>
        /// Copied from MAX_BRIZO_BUCKETS (100) when the type initializes.
        /// </summary>
        private static int m_iNBuckets = MAX_BRIZO_BUCKETS;
        /// <summary>
        /// The array of IsmBand.COUNT_WIFICHANNELS_24X_5X slots is allocated here, but each element
        /// stays null until the constructor puts a new BestChannelResults in every slot.
        /// </summary>
        private static BestChannelResults[] m_aoBestChannelResults = new BestChannelResults[IsmBand.COUNT_WIFICHANNELS_24X_5X];
        private static uint m_uiBestChannelElapsedTimeMsecs = 0;
        /// <summary>
        /// Elements start false, as in any new bool array, and the constructor sets every one to
        /// true. There is no setter, so callers check or uncheck channels by writing elements in
        /// place.
        /// </summary>
        private static bool[] m_abCheckedChannels = new bool[IsmBand.COUNT_WIFICHANNELS_24X_5X];      // default to all checked
        private static long m_iCalibStartFreq = 2400000000;     // Calibrate Start freq-This is the ISM band.
        private static long m_iCalibEndFreq = 2499000000;       // Calibrate End freq-This is the ISM band.
        private static TypeOfWirelessDevice m_eTypeOfHomeRFDevice = TypeOfWirelessDevice.Unknown;
        /// <summary>
        /// Ping, Eagle scan and Brizo results share one pattern. The constructor creates the live
        /// object and sets the _Snapshot and _Charts copies to null, so anything reading those two
        /// must handle null until they are assigned.
        /// </summary>
        private static PingResults m_oGaugePingResults = null;
        // Use a lock when reading from or writing to m_oGaugePingResults_Snapshot
        private static PingResults m_oGaugePingResults_Snapshot = null;
        private static PingResults m_oGaugePingResults_Charts = null;
        private static uint m_OPTIMAL_PING_RATE_BYTESPERSEC = 250000;
        private static uint m_OPTIMAL_PING_RATE_MBPS = 3;
        /// <summary>
        /// Computed once, at type initialization, from the starting byte rate: 250000 * 8 =
        /// 2,000,000, and dividing by 1,000,000 with integer division gives 2. It is not recomputed
        /// when OptimalPingRateBytesPerSec changes. The byte-rate field must stay declared above
        /// this line, because static initializers run in text order.
        /// </summary>
        private static uint m_uiMaxYScaleMbps = (m_OPTIMAL_PING_RATE_BYTESPERSEC * 8) /1000000;
        /// <summary>
        /// Sized from MAX_WIFI_CONNECTIONS (13) at type initialization. The constructor writes ""
        /// into that many entries, so the two must agree if MAX_WIFI_CONNECTIONS is changed before
        /// Instance is first read.
        /// </summary>
        private static string[] m_astrConnectionNamesOf80211Adapters = new string[MAX_WIFI_CONNECTIONS];
        /// <summary>
        /// Number of adapter names in use, starting at 0. The names array keeps its
        /// MAX_WIFI_CONNECTIONS slots unless replaced through its setter.
        /// </summary>
        private static uint m_uiCount_80211Adapters = 0;
        /// <summary>
        /// 32 * 1024 = 32768 bytes.
        /// </summary>
        private static uint m_uiPacketSizePerIteration = (32 * 1024);
        private static uint m_uiLoopsPerIteration = 1;
        private static uint m_uiMaxPingDelayMsec = 1000;
        private static string m_strWhatToDoWithWZCService = "stop";
        private static ScanResults m_oEagleScanResults = null;
        // Use a lock when reading from or writing to m_oEagleScanResults_Snapshot
        private static ScanResults m_oEagleScanResults_Snapshot = null;
        private static ScanResults m_oEagleScanResults_Charts = null;
        private static uint m_BASELINE_TIME_DELAY_24X = 15; // ~15.3 msec - 24x time delay for 30662 probe_responses in 8 seconds
        private static uint m_WORST_TIME_DELAY_24X = 200; // ~195.5 msec - 24x time delay for 599 probe_responses in 8 seconds
        private static uint m_BASELINE_TIME_DELAY_5X = 20; // ~20.4 msec - 5x time delay for 23404 probe_responses in 8 seconds
        private static uint m_WORST_TIME_DELAY_5X = 320; // ~326.9 msec - 5x time delay for 388 probe_responses in 8 seconds
        private static uint m_BASELINE_TRANSMISSION_RATE_24X = 120000; // 12.5MBps * 8 = 100 mbps
        private static uint m_BASELINE_TRANSMISSION_RATE_5X = 720000; // 90MBps * 8 = 720mbps
        private static RadioMode m_eCurrentRadioMode = RadioMode.Radio24x;  // default
        private static string m_strMacAddressUsedByWifiEagle = "00-00-00-00-00-00";
        private static string m_strDeviceGuidUsedByWifiEagle = "{00000000-0000-0000-0000-000000000000}";
        private static string m_strMacAddressUsedByWifiProfiler = "00-00-00-00-00-00";
        private static string m_strDeviceGuidUsedByWifiProfiler = "{00000000-0000-0000-0000-000000000000}";
        private static string m_strMacAddressUsedByWifiScope = "00-00-00-00-00-00";
        private static string m_strDeviceGuidUsedByWifiScope = "{00000000-0000-0000-0000-000000000000}";
        private static bool s_bIsTestOnlyLicenseKey = false;
        private static bool s_bUsingSignalHoundDevice = false;
        private static bool s_bUsingRtlSdrDevice = false;
        private static KryptonForm s_oMainForm = null;
        /// <summary>
        /// The constructor creates all six Signal Hound result objects: current, snapshot and
        /// charts for both the full and the ROI scan. This differs from the Eagle, ping and Brizo
        /// sets, whose snapshot and charts copies start null.
        /// </summary>
        private static SignalHoundBucketResults m_oSignalHoundBucketResults_Current = null;
        private static SignalHoundBucketResults m_oSignalHoundBucketResults_Snapshot = null;
        private static SignalHoundBucketResults m_oSignalHoundBucketResults_Charts = null;
        private static SignalHoundBucketResults m_oSignalHoundBucketResults_RoiCurrent = null;
        private static SignalHoundBucketResults m_oSignalHoundBucketResults_RoiSnapshot = null;
        private static SignalHoundBucketResults m_oSignalHoundBucketResults_RoiCharts = null;
        /// <summary>
        /// The constructor does not create these, so both RF Explorer results stay null until
        /// assigned through their properties.
        /// </summary>
        private static SimpleBucketResults m_oRFExplorerBucketResults_Current = null;
        private static SimpleBucketResults m_oRFExplorerBucketResults_Snapshot = null;
        private static BrizoBucketResults m_oBrizoBucketResults_Current = null;
        private static BrizoBucketResults m_oBrizoBucketResults_Snapshot = null;
        private static BrizoBucketResults m_oBrizoBucketResults_Charts = null;
        /// <summary>
        /// The constructor creates each live client and server result (total, TCP and UDP) with
        /// MAX_DATA_STREAMS slots and sets every _Charts twin to null.
        /// </summary>
        private static DataStreamResults_ThreadSafe m_oClientTotalDataStreamResults = null;
        private static DataStreamResults_ThreadSafe m_oClientTotalDataStreamResults_Charts = null;
        private static DataStreamResults_ThreadSafe m_oClientTCPDataStreamResults = null;
        private static DataStreamResults_ThreadSafe m_oClientTCPDataStreamResults_Charts = null;
        private static DataStreamResults_ThreadSafe m_oClientUDPDataStreamResults = null;
        private static DataStreamResults_ThreadSafe m_oClientUDPDataStreamResults_Charts = null;
        private static DataStreamResults_ThreadSafe m_oServerTotalDataStreamResults = null;
        private static DataStreamResults_ThreadSafe m_oServerTotalDataStreamResults_Charts = null;
        private static DataStreamResults_ThreadSafe m_oServerTCPDataStreamResults = null;
        private static DataStreamResults_ThreadSafe m_oServerTCPDataStreamResults_Charts = null;
        private static DataStreamResults_ThreadSafe m_oServerUDPDataStreamResults = null;
        private static DataStreamResults_ThreadSafe m_oServerUDPDataStreamResults_Charts = null;
        /// <summary>
        /// No initializer, and the constructor does not allocate them, so both are null until
        /// assigned.
        /// </summary>
        public static  Hashtable m_HashTable_BssidColors;
        public static  Color[] m_aoAvailableColors;

        // The object of PDF Generation
        private static int m_iPdfChartWidth = 580;
        private static int m_iPdfChartHeight = 240;
        /// <summary>
        /// The constructor replaces this with a new empty list and sets FirstScanHeatMap to 0 and
        /// LastScanHeatMap to MAX_WHITESPACE_SPANS (100).
        /// </summary>
        private static ArrayList m_aoListOfCurrentScansForHeatmap = null;
        private static int m_iFirstScanHeatMap = 0;
        private static int m_iLastScanHeatMap = MAX_WHITESPACE_SPANS;
        /// <summary>
        /// Held as Object, so callers cast it back to whatever form type they stored.
        /// </summary>
        private static Object m_frmSplash = null;
        private static EagleDisplayMode m_eEagleDisplayMode = EagleDisplayMode.PercentOptimalPerformance;
        private static int m_iDefaultPointsPerChannel = 10;
        /// <summary>
        /// Starts at -1, below any zero-based index.
        /// </summary>
        private static int m_iEagleSelectedChannel = -1;
        private static string m_strCurrentPlaybackFormatID = "Unknown";

        private static ChartingMode m_eChartingMode = ChartingMode.Unknown;

        private static bool m_bIsFormClosing = false;    // Only set to true when the main form is closing

        private static bool m_bUsingNamedPipesIPC = false;

        private static KryptonRichTextBox m_richLogText = null;
        /// <summary>
        /// The UI context and the SendOrPostCallback fields below are null until assigned.
        /// SendOrPostCallback is the delegate type that SynchronizationContext.Post and Send
        /// accept, so worker threads can pass these callbacks to the context to have them run on
        /// the UI thread.
        /// </summary>
        private static WindowsFormsSynchronizationContext s_oMainUiContext = null;
        public static SendOrPostCallback UpdateGui_FromWorkerThread = null;
        public static SendOrPostCallback UpdateGui_WifiScanCompleted = null;
        public static SendOrPostCallback UpdateGui_WifiScanProgressBar = null;

        /// <summary>
        /// Shared by the DbgView helpers, which overwrite it from ThisApp. While it is empty they
        /// print nothing.
        /// </summary>
        private static string s_strAppName = "";

        public static bool IsDesignMode
        {
            get { return s_bIsDesignMode; }
            set { s_bIsDesignMode = value; }
        }

        /// <summary>
        /// Has a setter despite the constant-style backing name. A new minimum reaches only code
        /// that reads this property afterwards.
        /// </summary>
        public static int MinimumBaselineThreshold
        {
            get { return MIN_BASELINE_THRESHOLD; }
            set { MIN_BASELINE_THRESHOLD = value; }
        }

        public static int MinimumBaselineThreshold_dBm
        {
            get { return MIN_BASELINE_THRESHOLD_DBM; }
            set { MIN_BASELINE_THRESHOLD_DBM = value; }
        }

        public static CalvaTro.DebugLevel OurDebugLevel
        {
            get { return s_eDebugLevel; }
            set { s_eDebugLevel = value; }
        }

        public static Boolean DebugLogFile
        {
            get { return m_bDebugLogFile; }
            set { m_bDebugLogFile = value; }
        }
        
        /// <summary>
        /// Null until the first Instance read runs the constructor. Code that locks on it must make
        /// sure Instance was touched first, because lock on a null reference throws
        /// ArgumentNullException.
        /// </summary>
        public static object SyncThreads
        {
            get { return m_syncThreads; }
        }

        public static CalvaTro.DeviceType OurDeviceType
        {
            get { return s_oDeviceType; }
            set { s_oDeviceType = value; }
        }

        /// <summary>
        /// The setter replaces the whole array. The constructor writes COUNT_SELECTED_PAGES entries
        /// through this property, so a replacement assigned before construction must be at least
        /// that long.
        /// </summary>
        public static bool[] SelectedPages
        {
            get { return s_aeSelectedPages; }
            set { s_aeSelectedPages = value; }
        }

        public static CalvaTro.WhichAppIsRunning ThisApp
        {
            get { return m_eWhichAppIsRunning; }
            set { m_eWhichAppIsRunning = value; }
        }

        public static String AppVersionString
        {
            get { return m_strAppVersionString; }
            set { m_strAppVersionString = value; }
        }

        public static System.Version CurrentApplicationVersion
        {
            get { return m_oCurrentApplicationVersion; }
            set { m_oCurrentApplicationVersion = value; }
        }

        public static String OurProfilesDirectory
        {
            get { return m_strProfilesDirectory; }
            set { m_strProfilesDirectory = value; }
        }

        public static String OurDataDirectory
        {
            get { return m_strDataDirectory; }
            set { m_strDataDirectory = value; }
        }

        public static CalvaTro.DownConverterMode ThisDownConverterMode
        {
            get { return m_eDownConverterMode; }
            set { m_eDownConverterMode = value; }
        }

        /// <summary>
        /// Number of OurChannelBands slots in use. The constructor resets it to 0 without clearing
        /// the bands themselves.
        /// </summary>
        public static int CountChannelBands
        {
            get { return m_iCountChannelBands; }
            set { m_iCountChannelBands = value; }
        }

        public static ChannelBand[] OurChannelBands
        {
            get { return m_aChannelBands; }
            set { m_aChannelBands = value; }
        }

        public static String ImportedPAWS4400XmlFile
        {
            get { return m_strImportedPAWS4400XmlFile; }
            set { m_strImportedPAWS4400XmlFile = value; }
        }

        public static MyIntDictionary GrowingListOfIMDCompatibleFrequencies
        {
            get { return m_oGrowingListOfIMDCompatibleFrequencies; }
            set { m_oGrowingListOfIMDCompatibleFrequencies = value; }
        }

        public static CalvaTro.CalcMode OurCalcMode
        {
            get { return m_eCalcMode; }
            set { m_eCalcMode = value; }
        }

        public static CalvaTro.IntermodStrictness OurIMDStrictness
        {
            get { return m_eIMDStrictness; }
            set { m_eIMDStrictness = value; }
        }
        
        /// <summary>
        /// Returns the live shared list. The constructor keeps a list assigned before Instance is
        /// first read but empties it.
        /// </summary>
        public static ArrayList ReservedFrequencies
        {
            get { return m_arrReservedFrequencies; }
            set { m_arrReservedFrequencies = value; }
        }
        public static ArrayList LockoutRanges
        {
            get { return m_arrLockoutRanges; }
            set { m_arrLockoutRanges = value; }
        }
        public static ArrayList DTVLockoutChannels
        {
            get { return m_arrDTVLockoutChannels; }
            set { m_arrDTVLockoutChannels = value; }
        }

        public static ArrayList RegularFreqSet
        {
            get { return m_arrRegularFreqSet; }
            set { m_arrRegularFreqSet = value; }
        }
        public static ArrayList SmartFreqSet_ClassA
        {
            get { return m_arrSmartFreqSet_ClassA; }
            set { m_arrSmartFreqSet_ClassA = value; }
        }
        public static ArrayList SmartFreqSet_ClassB
        {
            get { return m_arrSmartFreqSet_ClassB; }
            set { m_arrSmartFreqSet_ClassB = value; }
        }
        public static ArrayList SmartFreqSet_ClassC
        {
            get { return m_arrSmartFreqSet_ClassC; }
            set { m_arrSmartFreqSet_ClassC = value; }
        }
        public static ArrayList SmartFreqSet_ClassD
        {
            get { return m_arrSmartFreqSet_ClassD; }
            set { m_arrSmartFreqSet_ClassD = value; }
        }

        public static bool DoWeHaveAFrequencySetToWorkWith
        {
            get { return s_bDoWeHaveAFrequencySetToWorkWith; }
            set { s_bDoWeHaveAFrequencySetToWorkWith = value; }
        }

        /// <summary>
        /// Allocated by ResetRealTime. The array keeps MAX_RADIO_BUCKETS entries whatever
        /// RealTimeCount holds.
        /// </summary>
        public static long[] RealTimeFrequenciesHZ 
        {
            get { return s_ai64RealTimeFrequenciesHZ; }
            set { s_ai64RealTimeFrequenciesHZ = value; }
        }

        public static Int32[] RealTimeSignalStrengthsDbm 
        {
            get { return s_aiRealTimeSignalStrengthsDbm; }
            set { s_aiRealTimeSignalStrengthsDbm = value; }
        }

        public static int RealTimeCount
        {
            get { return s_iRealTimeCount; }
            set { s_iRealTimeCount = value; }
        }

        public static int RealTimePercent
        {
            get { return s_iRealTimePercent; }
            set { s_iRealTimePercent = value; }
        }

        public static int PreviousRealTimeCount
        {
            get { return s_iPreviousRealTimeCount; }
            set { s_iPreviousRealTimeCount = value; }
        }

        public static int RealTimeSuggestedNBuckets
        {
            get { return s_iRealTimeSuggestedNBuckets; }
            set { s_iRealTimeSuggestedNBuckets = value; }
        }

        /// <summary>
        /// Same array as the public field s_aiPeakHoldSignalStrengths. ResetPeakHoldSignalStrengths
        /// always walks MAX_RADIO_BUCKETS entries, so any array assigned here must be at least that
        /// long.
        /// </summary>
        public static int[] PeakHoldSignalStrengths
        {
            get { return s_aiPeakHoldSignalStrengths; }
            set { s_aiPeakHoldSignalStrengths = value; }
        }

        public static long[] PeakHoldFreqsHZ
        {
            get { return s_ai64PeakHoldFreqsHZ; }
            set { s_ai64PeakHoldFreqsHZ = value; }
        }

        /// <summary>
        /// Indexed the same way as DTVChannels_UpperEdgeMHz, so the low and upper edges at one
        /// index bound one span. Entries 0, 1 and 70 to 99 hold 0 for both edges.
        /// </summary>
        public static long[] DTVChannels_LowEdgeMHz
        {
            get { return m_ai64LowEdgeMHz; }
            set { m_ai64LowEdgeMHz = value; }
        }

        public static long[] DTVChannels_UpperEdgeMHz
        {
            get { return m_ai64UpperEdgeMHz; }
            set { m_ai64UpperEdgeMHz = value; }
        }

        public static string OurStartupPath
        {
            get { return m_strOurStartupPath; }
            set { m_strOurStartupPath = value; }
        }

        public static string OurDatafilesPath
        {
            get { return m_strOurDatafilesPath; }
            set { m_strOurDatafilesPath = value; }
        }

        public static bool RunInSimulationMode
        {
            get { return m_bRunInSimulationMode; }
            set { m_bRunInSimulationMode = value; }
        }

        public static bool WasStopButtonPressed
        {
            get { return m_bWasStopButtonPressed; }
            set { m_bWasStopButtonPressed = value; }
        }

        public static bool IsClearWavesForRackPro
        {
            get { return m_bIsClearWavesForRackPro; }
            set { m_bIsClearWavesForRackPro = value; }
        }

        public static int FreqSpectrumSteps
        {
            get { return m_iFreqSpectrumSteps; }
            set { m_iFreqSpectrumSteps = value; }
        }

        /// <summary>
        /// Hz values held in long. The RTL2832U maximum of 1,766,000,000 would fit an int, but the
        /// PAWS4400 maximum of 4,400,000,000 would not.
        /// </summary>
        public static long RTL2832U_MIN_FREQ
        {
            get { return m_iRTL2832U_MIN_FREQ; }
            set { m_iRTL2832U_MIN_FREQ = value; }
        }

        public static long RTL2832U_MAX_FREQ
        {
            get { return m_iRTL2832U_MAX_FREQ; }
            set { m_iRTL2832U_MAX_FREQ = value; }
        }

        public static long PAWS4400_MIN_FREQ
        {
            get { return m_iPAWS4400_MIN_FREQ; }
            set { m_iPAWS4400_MIN_FREQ = value; }
        }

        public static long PAWS4400_MAX_FREQ
        {
            get { return m_iPAWS4400_MAX_FREQ; }
            set { m_iPAWS4400_MAX_FREQ = value; }
        }

        public static long SpectrumTrace_InitialStartFreq
        {
            get { return m_iSpectrumTrace_InitialStartFreq; }
            set { m_iSpectrumTrace_InitialStartFreq = value; }
        }

        public static long SpectrumTrace_InitialEndFreq
        {
            get { return m_iSpectrumTrace_InitialEndFreq; }
            set { m_iSpectrumTrace_InitialEndFreq = value; }
        }

        public static float SpectrumTrace_StartFrequency
        {
            get { return m_fSpectrumTrace_StartFrequency; }
            set { m_fSpectrumTrace_StartFrequency = value; }
        }

        public static float SpectrumTrace_EndFrequency
        {
            get { return m_fSpectrumTrace_EndFrequency; }
            set { m_fSpectrumTrace_EndFrequency = value; }
        }

        public static float SpectrumTrace_RoiStartFrequency
        {
            get { return m_fSpectrumTrace_RoiStartFrequency; }
            set { m_fSpectrumTrace_RoiStartFrequency = value; }
        }

        public static float SpectrumTrace_RoiEndFrequency
        {
            get { return m_fSpectrumTrace_RoiEndFrequency; }
            set { m_fSpectrumTrace_RoiEndFrequency = value; }
        }

        public static float[] SpectrumTrace_ScannedFrequencies
        {
            get { return m_afSpectrumTrace_ScannedFrequencies; }
            set { m_afSpectrumTrace_ScannedFrequencies = value; }
        }

        public static float[] SpectrumTrace_RoiScannedFrequencies
        {
            get { return m_afSpectrumTrace_RoiScannedFrequencies; }
            set { m_afSpectrumTrace_RoiScannedFrequencies = value; }
        }

        public static int FullPointsPerScan
        {
            get { return m_iFullPointsPerScan; }
            set { m_iFullPointsPerScan = value; }
        }

        public static long StepSizeHz
        {
            get { return m_i64StepSizeHz; }
            set { m_i64StepSizeHz = value; }
        }

        public static int RoiPointsPerScan
        {
            get { return m_iRoiPointsPerScan; }
            set { m_iRoiPointsPerScan = value; }
        }

        public static int BaselineThreshold
        {
            get { return m_iBaselineThreshold; }
            set { m_iBaselineThreshold = value; }
        }

        public static int BaselineThreshold_dBm
        {
            get { return m_iBaselineThreshold_dBm; }
            set { m_iBaselineThreshold_dBm = value; }
        }

        public static bool SubtractBaselineThreshold
        {
            get { return m_bSubtractBaselineThreshold; }
            set { m_bSubtractBaselineThreshold = value; }
        }

        public static int ScansToAverage
        {
            get { return m_iScansToAverage; }
            set { m_iScansToAverage = value; }
        }

        public static int WhiteSpaceThreshold
        {
            get { return m_iWhiteSpaceThreshold; }
            set { m_iWhiteSpaceThreshold = value; }
        }

        public static Boolean ShowWhiteSpaces
        {
            get { return m_bShowWhiteSpaces; }
            set { m_bShowWhiteSpaces = value; }
        }

        public static int HistoryTracker
        {
            get { return m_iHistoryTracker; }
            set { m_iHistoryTracker = value; }
        }

        public static int[] RawSignalStrengths
        {
            get { return m_aiRawSignalStrengths; }
            set { m_aiRawSignalStrengths = value; }
        }

        public static int[] BestRawSignalStrengths
        {
            get { return m_aiBestRawSignalStrengths; }
            set { m_aiBestRawSignalStrengths = value; }
        }

        public static int[] RoiRawSignalStrengths
        {
            get { return m_aiRoiRawSignalStrengths; }
            set { m_aiRoiRawSignalStrengths = value; }
        }

        public static int[] RoiBestRawSignalStrengths
        {
            get { return m_aiRoiBestRawSignalStrengths; }
            set { m_aiRoiBestRawSignalStrengths = value; }
        }

        public static int[] RoiPeakHoldSignalStrengths
        {
            get { return m_aiRoiPeakHoldSignalStrengths; }
            set { m_aiRoiPeakHoldSignalStrengths = value; }
        }

        public static int[] DeltaSignalStrengths
        {
            get { return m_aiDeltaSignalStrengths; }
            set { m_aiDeltaSignalStrengths = value; }
        }

        public static int[] SnapshotSignalStrengths
        {
            get { return m_aiSnapshotSignalStrengths; }
            set { m_aiSnapshotSignalStrengths = value; }
        }

        public static int[] ThresholdTraceSignalStrengths
        {
            get { return m_aiThresholdTraceSignalStrengths; }
            set { m_aiThresholdTraceSignalStrengths = value; }
        }

        /// <summary>
        /// The getter returns the live array. The setter copies MAX_MONITORED_FREQUENCIES elements
        /// of value into the existing array instead of replacing it. So the array built by the
        /// constructor must already exist, value must hold at least 160 entries, and any array a
        /// caller fetched earlier sees the new entries.
        /// </summary>
        public static MonitoredFrequency[] MonitoredFrequencies
        {
            get { return m_aoMonitoredFrequencies; }
            set
            {
                for (int iIndex = 0; iIndex < MAX_MONITORED_FREQUENCIES; ++iIndex)
                {
                    m_aoMonitoredFrequencies[iIndex] = value[iIndex];
                }
            }
        }

        public static int[] MonitoredFrequenciesRawSignalStrengths
        {
            get { return m_aiMonitoredFrequenciesRawSignalStrengths; }
            set { m_aiMonitoredFrequenciesRawSignalStrengths = value; }
        }

        // Highest raw reading so far per monitored frequency
        public static int[] MonitoredFrequenciesRawMaxHolds { get; set; } = new int[MAX_MONITORED_FREQUENCIES];

        public static int AlertThresholdForMonitoredFrequencies
        {
            get { return m_iAlertThresholdForMonitoredFrequencies; }
            set { m_iAlertThresholdForMonitoredFrequencies = value; }
        }

        /// <summary>
        /// The setter copies MAX_MONITORED_BANDS elements into the array the constructor built,
        /// with the same requirements as MonitoredFrequencies: the array must exist and value must
        /// hold at least 160 entries.
        /// </summary>
        public static MonitoredBand[] MonitoredBands
        {
            get { return m_aoMonitoredBands; }
            set
            {
                for (int iIndex = 0; iIndex < MAX_MONITORED_BANDS; ++iIndex)
                {
                    m_aoMonitoredBands[iIndex] = value[iIndex];
                }
            }
        }

        public static int[] MonitoredBandsRawSignalStrengths
        {
            get { return m_aiMonitoredBandsRawSignalStrengths; }
            set { m_aiMonitoredBandsRawSignalStrengths = value; }
        }

        public static int AlertThresholdForMonitoredBands
        {
            get { return m_iAlertThresholdForMonitoredBands; }
            set { m_iAlertThresholdForMonitoredBands = value; }
        }

        public static Boolean HasScanOfficiallyBegun 
        {
            get { return m_bHasScanOfficiallyBegun; }
            set { m_bHasScanOfficiallyBegun = value; }
        }

        public static int AttenuationSetting
        {
            get { return m_iAttenuationSetting; }
            set { m_iAttenuationSetting = value; }
        }

        public static Boolean NoTextHotSpot
        {
            get { return m_bNoTextHotSpot; }
            set { m_bNoTextHotSpot = value; }
        }

        public static Boolean NoChartLabels
        {
            get { return m_bNoChartLabels; }
            set { m_bNoChartLabels = value; }
        }

        public static int ScanBaselineValue_dBm
        {
            get { return m_iScanBaselineValue_dBm; }
            set { m_iScanBaselineValue_dBm = value; }
        }

        public static Boolean FastScanOnlyMode
        {
            get { return s_bFastScanOnlyMode; }
            set { s_bFastScanOnlyMode = value; }
        }

        public static Boolean MonitoredFrequenciesMode
        {
            get { return s_bMonitoredFrequenciesMode; }
            set { s_bMonitoredFrequenciesMode = value; }
        }

        public static Boolean MonitoredBandsMode
        {
            get { return s_bMonitoredBandsMode; }
            set { s_bMonitoredBandsMode = value; }
        }

        public static Boolean NetDiscoveryMode
        {
            get { return s_bNetDiscoveryMode; }
            set { s_bNetDiscoveryMode = value; }
        }

        public static int Percent_ProgressScanning
        {
            get { return m_iPercent_ProgressScanning; }
            set { m_iPercent_ProgressScanning = value; }
        }

        public static int Count_UpdateTraces_WithReference
        {
            get { return s_iCount_UpdateTraces_WithReference; }
            set { s_iCount_UpdateTraces_WithReference = value; }
        }

        public static Boolean ROI_IsMaximaTraceVisible
        {
            get { return m_bROI_IsMaximaTraceVisible; }
            set { m_bROI_IsMaximaTraceVisible = value; }
        }

        public static Boolean ROI_IsDeltaTraceVisible
        {
            get { return m_bROI_IsDeltaTraceVisible; }
            set { m_bROI_IsDeltaTraceVisible = value; }
        }

        public static Boolean FULL_IsMaximaTraceVisible
        {
            get { return m_bFULL_IsMaximaTraceVisible; }
            set { m_bFULL_IsMaximaTraceVisible = value; }
        }

        public static Boolean FULL_IsDeltaTraceVisible
        {
            get { return m_bFULL_IsDeltaTraceVisible; }
            set { m_bFULL_IsDeltaTraceVisible = value; }
        }

        public static Boolean IsReferenceTraceVisible
        {
            get { return m_bIsReferenceTraceVisible; }
            set { m_bIsReferenceTraceVisible = value; }
        }

        public static int Count_SpectrumFrequencies
        {
            get { return m_iCount_SpectrumFrequencies; }
            set { m_iCount_SpectrumFrequencies = value; }
        }

        public static int Resolution
        {
            get { return m_iResolution; }
            set { m_iResolution = value; }
        }

        public static int RoiResolution
        {
            get { return m_iRoiResolution; }
            set { m_iRoiResolution = value; }
        }

        public static int NBuckets 
        {
            get { return m_iNBuckets; }
            set { m_iNBuckets = value; }
        }

        public static BestChannelResults[] BestChannelResults
        {
            get { return m_aoBestChannelResults; }
            set { m_aoBestChannelResults = value; }
        }

        public static uint BestChannelElapsedTimeMSecs
        {
            get { return m_uiBestChannelElapsedTimeMsecs; }
            set { m_uiBestChannelElapsedTimeMsecs = value; }
        }
        
        /// <summary>
        /// Read-only property over the shared array. Callers change channels by writing its
        /// elements, and its length stays IsmBand.COUNT_WIFICHANNELS_24X_5X.
        /// </summary>
        public static bool[] CheckedChannels
        {
            get { return m_abCheckedChannels; }
        }

        public static long CalibStartFreq
        {
            get { return m_iCalibStartFreq; }
            set { m_iCalibStartFreq = value; }
        }

        public static long CalibEndFreq
        {
            get { return m_iCalibEndFreq; }
            set { m_iCalibEndFreq = value; }
        }


        public static TypeOfWirelessDevice TypeOfHomeRFDevice
        {
            get { return m_eTypeOfHomeRFDevice; }
            set { m_eTypeOfHomeRFDevice = value; }
        }

        // Use a lock when reading from or writing to this object!
        public static PingResults GaugePingResults
        {
            get { return m_oGaugePingResults; }
        }

        // Use a lock when reading from or writing to this object!
        public static PingResults GaugePingResults_Snapshot
        {
            get { return m_oGaugePingResults_Snapshot; }
            set { m_oGaugePingResults_Snapshot = value; }
        }

        public static PingResults GaugePingResults_Charts
        {
            get { return m_oGaugePingResults_Charts; }
            set { m_oGaugePingResults_Charts = value; }
        }

        /// <summary>
        /// Changing this at runtime leaves MaxYScaleMbps at the value computed during type
        /// initialization. MaxYScaleMbps must be set separately if the chart scale is to follow.
        /// </summary>
        public static uint OptimalPingRateBytesPerSec
        {
            get { return m_OPTIMAL_PING_RATE_BYTESPERSEC; }
            set { m_OPTIMAL_PING_RATE_BYTESPERSEC = value; }
        }

        public static uint OptimalPingRateMBPS
        {
            get { return m_OPTIMAL_PING_RATE_MBPS; }
            set { m_OPTIMAL_PING_RATE_MBPS = value; }
        }

        public static uint MaxYScaleMbps
        {
            get { return m_uiMaxYScaleMbps; }
            set { m_uiMaxYScaleMbps = value; }
        }

        public static string[] ConnectionNamesOf80211Adapters
        {
            get { return m_astrConnectionNamesOf80211Adapters; }
            set { m_astrConnectionNamesOf80211Adapters = value; }
        }
        
        public static uint Count_80211Adapters
        {
            get { return m_uiCount_80211Adapters; }
            set { m_uiCount_80211Adapters = value; }
        }

        public static uint PacketSizePerIteration
        {
            get { return m_uiPacketSizePerIteration; }
            set { m_uiPacketSizePerIteration = value; }
        }

        public static uint LoopsPerIteration
        {
            get { return m_uiLoopsPerIteration; }
            set { m_uiLoopsPerIteration = value; }
        }

        public static uint MaxPingDelayMsec
        {
            get { return m_uiMaxPingDelayMsec; }
            set { m_uiMaxPingDelayMsec = value; }
        }

        public static String WhatToDoWithWZCService
        {
            get { return m_strWhatToDoWithWZCService; }
            set { m_strWhatToDoWithWZCService = value; }
        }

        /// <summary>
        /// Getter only. The live Eagle scan object is assigned only by the constructor, while the
        /// snapshot and charts copies have setters.
        /// </summary>
        public static ScanResults EagleScanResults
        {
            get { return m_oEagleScanResults; }
        }

        public static ScanResults EagleScanResults_Snapshot
        {
            get { return m_oEagleScanResults_Snapshot; }
            set { m_oEagleScanResults_Snapshot = value; }
        }

        public static ScanResults EagleScanResults_Charts
        {
            get { return m_oEagleScanResults_Charts; }
            set { m_oEagleScanResults_Charts = value; }
        }

        public static uint BaselineTimeDelay_24X
        {
            get { return m_BASELINE_TIME_DELAY_24X; }
            set { m_BASELINE_TIME_DELAY_24X = value; }
        }

        public static uint WorstTimeDelay_24X
        {
            get { return m_WORST_TIME_DELAY_24X; }
            set { m_WORST_TIME_DELAY_24X = value; }
        }

        public static uint BaselineTimeDelay_5X
        {
            get { return m_BASELINE_TIME_DELAY_5X; }
            set { m_BASELINE_TIME_DELAY_5X = value; }
        }

        public static uint WorstTimeDelay_5X
        {
            get { return m_WORST_TIME_DELAY_5X; }
            set { m_WORST_TIME_DELAY_5X = value; }
        }

        public static uint BaselineTransmissionRate_24X
        {
            get { return m_BASELINE_TRANSMISSION_RATE_24X; }
            set { m_BASELINE_TRANSMISSION_RATE_24X = value; }
        }

        public static uint BaselineTransmissionRate_5X
        {
            get { return m_BASELINE_TRANSMISSION_RATE_5X; }
            set { m_BASELINE_TRANSMISSION_RATE_5X = value; }
        }

        public static RadioMode CurrentRadioMode
        {
            get { return m_eCurrentRadioMode; }
            set { m_eCurrentRadioMode = value; }
        }

        public static string MacAddressUsedByWifiEagle
        {
            get { return m_strMacAddressUsedByWifiEagle; }
            set { m_strMacAddressUsedByWifiEagle = value; }
        }

        public static string DeviceGuidUsedByWifiEagle
        {
            get { return m_strDeviceGuidUsedByWifiEagle; }
            set { m_strDeviceGuidUsedByWifiEagle = value; }
        }

        public static string MacAddressUsedByWifiProfiler
        {
            get { return m_strMacAddressUsedByWifiProfiler; }
            set { m_strMacAddressUsedByWifiProfiler = value; }
        }

        public static string DeviceGuidUsedByWifiProfiler
        {
            get { return m_strDeviceGuidUsedByWifiProfiler; }
            set { m_strDeviceGuidUsedByWifiProfiler = value; }
        }

        public static string MacAddressUsedByWifiScope
        {
            get { return m_strMacAddressUsedByWifiScope; }
            set { m_strMacAddressUsedByWifiScope = value; }
        }

        public static string DeviceGuidUsedByWifiScope
        {
            get { return m_strDeviceGuidUsedByWifiScope; }
            set { m_strDeviceGuidUsedByWifiScope = value; }
        }

        public static Boolean IsTestOnlyLicenseKey
        { 
          get { return s_bIsTestOnlyLicenseKey; }
          set { s_bIsTestOnlyLicenseKey = value; }
        }

        public static Boolean UsingSignalHoundDevice 
        {
            get { return s_bUsingSignalHoundDevice; }
            set { s_bUsingSignalHoundDevice = value; }
        }

        public static Boolean UsingRtlSdrDevice 
        {
            get { return s_bUsingRtlSdrDevice; }
            set { s_bUsingRtlSdrDevice = value; }
        }

        public static  SignalHoundBucketResults SignalHoundBucketResults_Current
        {
            get { return m_oSignalHoundBucketResults_Current; }
            set { m_oSignalHoundBucketResults_Current = value; }
        }

        public static  SignalHoundBucketResults SignalHoundBucketResults_Snapshot
        {
            get { return m_oSignalHoundBucketResults_Snapshot; }
            set { m_oSignalHoundBucketResults_Snapshot = value; }
        }

        public static  SignalHoundBucketResults SignalHoundBucketResults_Charts
        {
            get { return m_oSignalHoundBucketResults_Charts; }
            set { m_oSignalHoundBucketResults_Charts = value; }
        }

        public static SignalHoundBucketResults SignalHoundBucketResults_RoiCurrent
        {
            get { return m_oSignalHoundBucketResults_RoiCurrent; }
            set { m_oSignalHoundBucketResults_RoiCurrent = value; }
        }

        public static SignalHoundBucketResults SignalHoundBucketResults_RoiSnapshot
        {
            get { return m_oSignalHoundBucketResults_RoiSnapshot; }
            set { m_oSignalHoundBucketResults_RoiSnapshot = value; }
        }

        public static SignalHoundBucketResults SignalHoundBucketResults_RoiCharts
        {
            get { return m_oSignalHoundBucketResults_RoiCharts; }
            set { m_oSignalHoundBucketResults_RoiCharts = value; }
        }

        public static  SimpleBucketResults RFExplorerBucketResults_Current
        {
            get { return m_oRFExplorerBucketResults_Current; }
            set { m_oRFExplorerBucketResults_Current = value; }
        }

        public static  SimpleBucketResults RFExplorerBucketResults_Snapshot
        {
            get { return m_oRFExplorerBucketResults_Snapshot; }
            set { m_oRFExplorerBucketResults_Snapshot = value; }
        }

        public static KryptonForm MainForm
        {
          get { return s_oMainForm; }
          set { s_oMainForm = value; }
        }

        public static BrizoBucketResults BrizoBucketResults_Current 
        {
          get { return m_oBrizoBucketResults_Current; }
          set { m_oBrizoBucketResults_Current = value; }
        }

        public static BrizoBucketResults BrizoBucketResults_Snapshot 
        {
          get { return m_oBrizoBucketResults_Snapshot; }
          set { m_oBrizoBucketResults_Snapshot = value; }
        }

        public static BrizoBucketResults BrizoBucketResults_Charts 
        {
          get { return m_oBrizoBucketResults_Charts; }
          set { m_oBrizoBucketResults_Charts = value; }
        }

        public static DataStreamResults_ThreadSafe ClientTotalDataStreamResults 
        { 
          get { return m_oClientTotalDataStreamResults; } 
          set { m_oClientTotalDataStreamResults = value; }
        }

        public static DataStreamResults_ThreadSafe ClientTotalDataStreamResults_Charts 
        { 
          get { return m_oClientTotalDataStreamResults_Charts; } 
          set { m_oClientTotalDataStreamResults_Charts = value; }
        }
        
        public static DataStreamResults_ThreadSafe ClientTCPDataStreamResults 
        { 
          get { return m_oClientTCPDataStreamResults; } 
          set { m_oClientTCPDataStreamResults = value; }
        }

        public static DataStreamResults_ThreadSafe ClientTCPDataStreamResults_Charts 
        { 
          get { return m_oClientTCPDataStreamResults_Charts; } 
          set { m_oClientTCPDataStreamResults_Charts = value; }
        }

        public static DataStreamResults_ThreadSafe ClientUDPDataStreamResults 
        {
            get { return m_oClientUDPDataStreamResults; } 
            set { m_oClientUDPDataStreamResults = value; }
        }

        public static DataStreamResults_ThreadSafe ClientUDPDataStreamResults_Charts 
        {
            get { return m_oClientUDPDataStreamResults_Charts; } 
            set { m_oClientUDPDataStreamResults_Charts = value; }
        }

        public static DataStreamResults_ThreadSafe ServerTotalDataStreamResults 
        { 
          get { return m_oServerTotalDataStreamResults; } 
          set { m_oServerTotalDataStreamResults = value; }
        }

        public static DataStreamResults_ThreadSafe ServerTotalDataStreamResults_Charts 
        { 
          get { return m_oServerTotalDataStreamResults_Charts; } 
          set { m_oServerTotalDataStreamResults_Charts = value; }
        }
        
        public static DataStreamResults_ThreadSafe ServerTCPDataStreamResults 
        { 
          get { return m_oServerTCPDataStreamResults; } 
          set { m_oServerTCPDataStreamResults = value; }
        }

        public static DataStreamResults_ThreadSafe ServerTCPDataStreamResults_Charts 
        { 
          get { return m_oServerTCPDataStreamResults_Charts; } 
          set { m_oServerTCPDataStreamResults_Charts = value; }
        }

        public static DataStreamResults_ThreadSafe ServerUDPDataStreamResults 
        { 
          get { return m_oServerUDPDataStreamResults; } 
          set { m_oServerUDPDataStreamResults = value; }
        }

        public static DataStreamResults_ThreadSafe ServerUDPDataStreamResults_Charts 
        { 
          get { return m_oServerUDPDataStreamResults_Charts; } 
          set { m_oServerUDPDataStreamResults_Charts = value; }
        }

        public static int PdfChartWidth
        {
            get { return m_iPdfChartWidth; }
            set { m_iPdfChartWidth = value; }
        }

        public static int PdfChartHeight
        {
            get { return m_iPdfChartHeight; }
            set { m_iPdfChartHeight = value; }
        }

        /// <summary>
        /// Returns the live list. The constructor always creates a fresh one, so a list assigned
        /// before construction is replaced rather than kept.
        /// </summary>
        public static ArrayList ListOfCurrentScansForHeatmap
        {
            get { return m_aoListOfCurrentScansForHeatmap; }
            set { m_aoListOfCurrentScansForHeatmap = value; }
        }

        public static int FirstScanHeatMap
        {
            get { return m_iFirstScanHeatMap; }
            set { m_iFirstScanHeatMap = value; }
        }

        public static int LastScanHeatMap
        {
            get { return m_iLastScanHeatMap; }
            set { m_iLastScanHeatMap = value; }
        }

        public static Object CurrentSplashForm
        {
            get { return m_frmSplash; }
            set { m_frmSplash = value; }
        }

        public static CalvaTro.EagleDisplayMode CurrentEagleDisplayMode
        {
            get { return m_eEagleDisplayMode; }
            set { m_eEagleDisplayMode = value; }
        }

        /// <summary>
        /// Mutable despite its constant-style name. It starts at 10.
        /// </summary>
        public static int DEFAULT_POINTS_PER_CHANNEL
        {
            get { return m_iDefaultPointsPerChannel; }
            set { m_iDefaultPointsPerChannel = value; }
        }
        
        public static int CurrentEagleSelectedChannel
        {
            get { return m_iEagleSelectedChannel; }
            set { m_iEagleSelectedChannel = value; }
        }

        public static string CurrentPlaybackFormatID
        {
            get { return m_strCurrentPlaybackFormatID; }
            set { m_strCurrentPlaybackFormatID = value; }
        }

        public static ChartingMode GlobalChartingMode
        {
            get { return m_eChartingMode; }
            set { m_eChartingMode = value; }
        }

        public static bool IsFormClosing
        {
            get { return m_bIsFormClosing; }
            set { m_bIsFormClosing = value; }
        }

        public static bool UsingNamedPipesIPC
        {
            get { return m_bUsingNamedPipesIPC; }
            set { m_bUsingNamedPipesIPC = value; }
        }

        public static KryptonRichTextBox LogText
        {
            get { return m_richLogText; }
            set { m_richLogText = value; }
        }

        public static WindowsFormsSynchronizationContext OurMainUiContext
        {
            get { return s_oMainUiContext; }
            set { s_oMainUiContext = value; }
        }

        #endregion

        #region Object Construction

        /// <summary>
        /// Runs once, from Instance under its lock. It allocates each buffer that is still null, so
        /// arrays assigned through properties beforehand survive. It then empties the shared lists,
        /// fills the defaults and DTV tables, creates the live result objects and makes sure the
        /// DataFiles folder exists. Any exception is logged and asserted but not rethrown, so
        /// Instance still returns an object even when later steps never ran.
        /// </summary>
        private DataGlobals()
        {
            // Created outside the try, so SyncThreads is non-null even if initialization stops
            // partway.
            m_syncThreads = new object();

            try
            {
                // These calls between steps print the constructor's file and line only at debug
                // level Five or another level outside Zero to Four, marking how far construction
                // got.
                DbgView_PrintFileAndLineNumber("");

                // Without ThisAssembly.Instance the constructor asserts and returns here. The
                // finally block still runs, but nothing after this point is allocated.
                if (ThisAssembly.Instance == null) {
                    System.Diagnostics.Trace.Assert(false);
                    return;
                }

                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Begin: DataGlobals contructor");

                // Clears exactly COUNT_SELECTED_PAGES entries through the SelectedPages property.
                for (int iIndex = 0; iIndex < COUNT_SELECTED_PAGES; ++iIndex)
                {
                    SelectedPages[iIndex] = false;
                }
                OurProfilesDirectory = Application.StartupPath + "\\Profiles";
                OurDataDirectory = Application.StartupPath + "\\DataFiles";

                DbgView_PrintFileAndLineNumber("");

                // Both the full-range and ROI traces start at 470 MHz to 700 MHz, converted from
                // long to float.
                m_fSpectrumTrace_StartFrequency = m_iSpectrumTrace_InitialStartFreq;
                m_fSpectrumTrace_EndFrequency = m_iSpectrumTrace_InitialEndFreq;
                if (m_afSpectrumTrace_ScannedFrequencies == null) {
                    m_afSpectrumTrace_ScannedFrequencies = new float[MAX_RADIO_BUCKETS];
                }

                DbgView_PrintFileAndLineNumber("");

                m_fSpectrumTrace_RoiStartFrequency = m_iSpectrumTrace_InitialStartFreq;
                m_fSpectrumTrace_RoiEndFrequency = m_iSpectrumTrace_InitialEndFreq;
                if (m_afSpectrumTrace_RoiScannedFrequencies == null) {
                    m_afSpectrumTrace_RoiScannedFrequencies = new float[MAX_RADIO_BUCKETS];
                }

                DbgView_PrintFileAndLineNumber("");

                // Every slot gets a fresh MonitoredFrequency with frequency 0, an empty name and
                // IsEnabled false, and its reading starts at the -118 dBm chart floor.
                m_aiMonitoredFrequenciesRawSignalStrengths = new int[MAX_MONITORED_FREQUENCIES];
                m_aoMonitoredFrequencies = new MonitoredFrequency[MAX_MONITORED_FREQUENCIES];
                for (int iIndex = 0; iIndex < MAX_MONITORED_FREQUENCIES; ++iIndex)
                {
                    m_aoMonitoredFrequencies[iIndex] = new MonitoredFrequency();
                    m_aoMonitoredFrequencies[iIndex].Frequency = 0;
                    m_aoMonitoredFrequencies[iIndex].FriendlyName = "";
                    m_aoMonitoredFrequencies[iIndex].IsEnabled = false;
                    m_aiMonitoredFrequenciesRawSignalStrengths[iIndex] = TOUCHSTONE_CHARTS_BASELINE_DBM;
                }

                DbgView_PrintFileAndLineNumber("");

                // Bands get the same treatment, with both edges at 0.
                m_aiMonitoredBandsRawSignalStrengths = new int[MAX_MONITORED_BANDS];
                m_aoMonitoredBands = new MonitoredBand[MAX_MONITORED_BANDS];
                for (int iIndex = 0; iIndex < MAX_MONITORED_BANDS; ++iIndex)
                {
                    m_aoMonitoredBands[iIndex] = new MonitoredBand();
                    m_aoMonitoredBands[iIndex].StartFrequency = 0;
                    m_aoMonitoredBands[iIndex].EndFrequency = 0;
                    m_aoMonitoredBands[iIndex].FriendlyName = "";
                    m_aoMonitoredBands[iIndex].IsEnabled = false;
                    m_aiMonitoredBandsRawSignalStrengths[iIndex] = TOUCHSTONE_CHARTS_BASELINE_DBM;
                }

                DbgView_PrintFileAndLineNumber("");

                // The null checks keep any buffer assigned before construction, and only missing
                // ones are allocated at MAX_RADIO_BUCKETS entries. New arrays start at 0, not -118
                // dBm, until a Reset method runs.
                if (m_aiRawSignalStrengths == null) {
                    m_aiRawSignalStrengths = new Int32[MAX_RADIO_BUCKETS];
                }

                if (DataGlobals.s_aiPeakHoldSignalStrengths == null) {
                    DataGlobals.s_aiPeakHoldSignalStrengths = new Int32[MAX_RADIO_BUCKETS];
                }

                if (DataGlobals.s_ai64PeakHoldFreqsHZ == null) {
                    DataGlobals.s_ai64PeakHoldFreqsHZ = new Int64[MAX_RADIO_BUCKETS];
                }

                if (m_aiBestRawSignalStrengths == null) {
                    m_aiBestRawSignalStrengths = new Int32[MAX_RADIO_BUCKETS];
                }

                DbgView_PrintFileAndLineNumber("");

                if (m_aiRoiRawSignalStrengths == null) {
                    m_aiRoiRawSignalStrengths = new Int32[MAX_RADIO_BUCKETS];
                }
                
                if (m_aiRoiPeakHoldSignalStrengths == null) {
                    m_aiRoiPeakHoldSignalStrengths = new Int32[MAX_RADIO_BUCKETS];
                }

                DbgView_PrintFileAndLineNumber("");

                if (m_aiDeltaSignalStrengths == null) {
                    m_aiDeltaSignalStrengths = new Int32[MAX_RADIO_BUCKETS];
                }

                if (m_aiSnapshotSignalStrengths == null) {
                    m_aiSnapshotSignalStrengths = new Int32[MAX_RADIO_BUCKETS];
                }

                DbgView_PrintFileAndLineNumber("");

                if (m_aiThresholdTraceSignalStrengths == null) {
                    m_aiThresholdTraceSignalStrengths = new Int32[MAX_RADIO_BUCKETS];
                }

                DbgView_PrintFileAndLineNumber("");

                // Puts a new BestChannelResults in every slot and zeroes the elapsed time.
                for (int iIndex = 0; iIndex < IsmBand.COUNT_WIFICHANNELS_24X_5X; ++iIndex)
                {
                    m_aoBestChannelResults[iIndex] = new BestChannelResults();
                }
                m_uiBestChannelElapsedTimeMsecs = 0;

                DbgView_PrintFileAndLineNumber("");

                for (int iIndex = 0; iIndex < IsmBand.COUNT_WIFICHANNELS_24X_5X; ++iIndex)
                {
                    m_abCheckedChannels[iIndex] = true;
                }

                DbgView_PrintFileAndLineNumber("");

                // ResetRealTime allocates the real-time arrays if needed and sets their contents
                // and counters to the start state.
                ResetRealTime();

                DbgView_PrintFileAndLineNumber("");

                // Created if missing, then cleared, so an existing dictionary is reused but
                // emptied.
                if (GrowingListOfIMDCompatibleFrequencies == null) {
                    GrowingListOfIMDCompatibleFrequencies = new MyIntDictionary();
                }
                GrowingListOfIMDCompatibleFrequencies.Clear();

                DbgView_PrintFileAndLineNumber("");

                // Bands are allocated only when missing. An existing array keeps its contents,
                // though CountChannelBands drops to 0.
                if (OurChannelBands == null) {
                    OurChannelBands = new ChannelBand[MAX_CHANNEL_BANDS];
                    for(int i = 0; i < MAX_CHANNEL_BANDS; i++ ) {
                      OurChannelBands[i] = new ChannelBand();
                    }
                }
                CountChannelBands = 0;

                DbgView_PrintFileAndLineNumber("");

                if (ReservedFrequencies == null) {
                    ReservedFrequencies = new ArrayList();
                }
                ReservedFrequencies.Clear();

                DbgView_PrintFileAndLineNumber("");
                
                if (LockoutRanges == null) {
                    LockoutRanges = new ArrayList();
                }
                LockoutRanges.Clear();
                if (DTVLockoutChannels == null) {
                  DTVLockoutChannels = new ArrayList();
                }
                DTVLockoutChannels.Clear();

                DbgView_PrintFileAndLineNumber("");

                if (RegularFreqSet == null) {
                    RegularFreqSet = new ArrayList();
                }
                RegularFreqSet.Clear();
                RegularFreqSet.Clear();
                if (SmartFreqSet_ClassA == null) {
                    SmartFreqSet_ClassA = new ArrayList();
                }
                SmartFreqSet_ClassA.Clear();
                if (SmartFreqSet_ClassB == null) {
                    SmartFreqSet_ClassB = new ArrayList();
                }
                SmartFreqSet_ClassB.Clear();
                if (SmartFreqSet_ClassC == null) {
                    SmartFreqSet_ClassC = new ArrayList();
                }
                SmartFreqSet_ClassC.Clear();
                if (SmartFreqSet_ClassD == null) {
                    SmartFreqSet_ClassD = new ArrayList();
                }
                SmartFreqSet_ClassD.Clear();

                DbgView_PrintFileAndLineNumber("");

	            // Both arrays get MAX_WHITESPACE_SPANS (100) entries, of which 0 to 69 are filled.
	            // Entries 0 and 1 stay 0, and the low edges jump where ranges are skipped: 72 to
	            // 76, 88 to 174 and 216 to 470.
	            m_ai64LowEdgeMHz = new long[MAX_WHITESPACE_SPANS];
	            m_ai64UpperEdgeMHz = new long[MAX_WHITESPACE_SPANS];

	            // Entry n here holds the low edge and upper entry n the high edge. For example,
	            // entry 2 is 54 to 60 MHz and entry 69 is 800 to 806 MHz.
	            m_ai64LowEdgeMHz[0] = 0;
	            m_ai64LowEdgeMHz[1] = 0;
	            m_ai64LowEdgeMHz[2] = 54;
	            m_ai64LowEdgeMHz[3] = 60;
	            m_ai64LowEdgeMHz[4] = 66;
	            m_ai64LowEdgeMHz[5] = 76;
	            m_ai64LowEdgeMHz[6] = 82;
	            m_ai64LowEdgeMHz[7] = 174;
	            m_ai64LowEdgeMHz[8] = 180;
	            m_ai64LowEdgeMHz[9] = 186;
	            m_ai64LowEdgeMHz[10] = 192;
	            m_ai64LowEdgeMHz[11] = 198;
	            m_ai64LowEdgeMHz[12] = 204;
	            m_ai64LowEdgeMHz[13] = 210;
	            m_ai64LowEdgeMHz[14] = 470;
	            m_ai64LowEdgeMHz[15] = 476;
	            m_ai64LowEdgeMHz[16] = 482;
	            m_ai64LowEdgeMHz[17] = 488;
	            m_ai64LowEdgeMHz[18] = 494;
	            m_ai64LowEdgeMHz[19] = 500;
	            m_ai64LowEdgeMHz[20] = 506;
	            m_ai64LowEdgeMHz[21] = 512;
	            m_ai64LowEdgeMHz[22] = 518;
	            m_ai64LowEdgeMHz[23] = 524;
	            m_ai64LowEdgeMHz[24] = 530;
	            m_ai64LowEdgeMHz[25] = 536;
	            m_ai64LowEdgeMHz[26] = 542;
	            m_ai64LowEdgeMHz[27] = 548;
	            m_ai64LowEdgeMHz[28] = 554;
	            m_ai64LowEdgeMHz[29] = 560;
	            m_ai64LowEdgeMHz[30] = 566;
	            m_ai64LowEdgeMHz[31] = 572;
	            m_ai64LowEdgeMHz[32] = 578;
	            m_ai64LowEdgeMHz[33] = 584;
	            m_ai64LowEdgeMHz[34] = 590;
	            m_ai64LowEdgeMHz[35] = 596;
	            m_ai64LowEdgeMHz[36] = 602;
	            m_ai64LowEdgeMHz[37] = 608;
	            m_ai64LowEdgeMHz[38] = 614;
	            m_ai64LowEdgeMHz[39] = 620;
	            m_ai64LowEdgeMHz[40] = 626;
	            m_ai64LowEdgeMHz[41] = 632;
	            m_ai64LowEdgeMHz[42] = 638;
	            m_ai64LowEdgeMHz[43] = 644;
	            m_ai64LowEdgeMHz[44] = 650;
	            m_ai64LowEdgeMHz[45] = 656;
	            m_ai64LowEdgeMHz[46] = 662;
	            m_ai64LowEdgeMHz[47] = 668;
	            m_ai64LowEdgeMHz[48] = 674;
	            m_ai64LowEdgeMHz[49] = 680;
	            m_ai64LowEdgeMHz[50] = 686;
	            m_ai64LowEdgeMHz[51] = 692;
	            m_ai64LowEdgeMHz[52] = 698;
	            m_ai64LowEdgeMHz[53] = 704;
	            m_ai64LowEdgeMHz[54] = 710;
	            m_ai64LowEdgeMHz[55] = 716;
	            m_ai64LowEdgeMHz[56] = 722;
	            m_ai64LowEdgeMHz[57] = 728;
	            m_ai64LowEdgeMHz[58] = 734;
	            m_ai64LowEdgeMHz[59] = 740;
	            m_ai64LowEdgeMHz[60] = 746;
	            m_ai64LowEdgeMHz[61] = 752;
	            m_ai64LowEdgeMHz[62] = 758;
	            m_ai64LowEdgeMHz[63] = 764;
	            m_ai64LowEdgeMHz[64] = 770;
	            m_ai64LowEdgeMHz[65] = 776;
	            m_ai64LowEdgeMHz[66] = 782;
	            m_ai64LowEdgeMHz[67] = 788;
	            m_ai64LowEdgeMHz[68] = 794;
	            m_ai64LowEdgeMHz[69] = 800;

	            // Each upper edge equals the low edge at the same index plus 6, so changing one
	            // table at an index means changing the other at that index too.
	            m_ai64UpperEdgeMHz[0] = 0;
	            m_ai64UpperEdgeMHz[1] = 0;
	            m_ai64UpperEdgeMHz[2] = 60;
	            m_ai64UpperEdgeMHz[3] = 66;
	            m_ai64UpperEdgeMHz[4] = 72;
	            m_ai64UpperEdgeMHz[5] = 82;
	            m_ai64UpperEdgeMHz[6] = 88;
	            m_ai64UpperEdgeMHz[7] = 180;
	            m_ai64UpperEdgeMHz[8] = 186;
	            m_ai64UpperEdgeMHz[9] = 192;
	            m_ai64UpperEdgeMHz[10] = 198;
	            m_ai64UpperEdgeMHz[11] = 204;
	            m_ai64UpperEdgeMHz[12] = 210;
	            m_ai64UpperEdgeMHz[13] = 216;
	            m_ai64UpperEdgeMHz[14] = 476;
	            m_ai64UpperEdgeMHz[15] = 482;
	            m_ai64UpperEdgeMHz[16] = 488;
	            m_ai64UpperEdgeMHz[17] = 494;
	            m_ai64UpperEdgeMHz[18] = 500;
	            m_ai64UpperEdgeMHz[19] = 506;
	            m_ai64UpperEdgeMHz[20] = 512;
	            m_ai64UpperEdgeMHz[21] = 518;
	            m_ai64UpperEdgeMHz[22] = 524;
	            m_ai64UpperEdgeMHz[23] = 530;
	            m_ai64UpperEdgeMHz[24] = 536;
	            m_ai64UpperEdgeMHz[25] = 542;
	            m_ai64UpperEdgeMHz[26] = 548;
	            m_ai64UpperEdgeMHz[27] = 554;
	            m_ai64UpperEdgeMHz[28] = 560;
	            m_ai64UpperEdgeMHz[29] = 566;
	            m_ai64UpperEdgeMHz[30] = 572;
	            m_ai64UpperEdgeMHz[31] = 578;
	            m_ai64UpperEdgeMHz[32] = 584;
	            m_ai64UpperEdgeMHz[33] = 590;
	            m_ai64UpperEdgeMHz[34] = 596;
	            m_ai64UpperEdgeMHz[35] = 602;
	            m_ai64UpperEdgeMHz[36] = 608;
	            m_ai64UpperEdgeMHz[37] = 614;
	            m_ai64UpperEdgeMHz[38] = 620;
	            m_ai64UpperEdgeMHz[39] = 626;
	            m_ai64UpperEdgeMHz[40] = 632;
	            m_ai64UpperEdgeMHz[41] = 638;
	            m_ai64UpperEdgeMHz[42] = 644;
	            m_ai64UpperEdgeMHz[43] = 650;
	            m_ai64UpperEdgeMHz[44] = 656;
	            m_ai64UpperEdgeMHz[45] = 662;
	            m_ai64UpperEdgeMHz[46] = 668;
	            m_ai64UpperEdgeMHz[47] = 674;
	            m_ai64UpperEdgeMHz[48] = 680;
	            m_ai64UpperEdgeMHz[49] = 686;
	            m_ai64UpperEdgeMHz[50] = 692;
	            m_ai64UpperEdgeMHz[51] = 698;
	            m_ai64UpperEdgeMHz[52] = 704;
	            m_ai64UpperEdgeMHz[53] = 710;
	            m_ai64UpperEdgeMHz[54] = 716;
	            m_ai64UpperEdgeMHz[55] = 722;
	            m_ai64UpperEdgeMHz[56] = 728;
	            m_ai64UpperEdgeMHz[57] = 734;
	            m_ai64UpperEdgeMHz[58] = 740;
	            m_ai64UpperEdgeMHz[59] = 746;
	            m_ai64UpperEdgeMHz[60] = 752;
	            m_ai64UpperEdgeMHz[61] = 758;
	            m_ai64UpperEdgeMHz[62] = 764;
	            m_ai64UpperEdgeMHz[63] = 770;
	            m_ai64UpperEdgeMHz[64] = 776;
	            m_ai64UpperEdgeMHz[65] = 782;
	            m_ai64UpperEdgeMHz[66] = 788;
	            m_ai64UpperEdgeMHz[67] = 794;
	            m_ai64UpperEdgeMHz[68] = 800;
	            m_ai64UpperEdgeMHz[69] = 806;

                DbgView_PrintFileAndLineNumber("");

                // Live Eagle results are created here. The snapshot and charts copies are set to
                // null, which also discards any assigned before construction.
                m_oEagleScanResults = new ScanResults();
                m_oEagleScanResults_Snapshot = null;
                m_oEagleScanResults_Charts = null;

                DbgView_PrintFileAndLineNumber("");

                // Brizo results follow the same live-only pattern as Eagle.
                BrizoBucketResults_Current = new BrizoBucketResults();
                BrizoBucketResults_Snapshot = null;
                BrizoBucketResults_Charts = null;

                DbgView_PrintFileAndLineNumber("");

                // Signal Hound gets all six objects up front, so its snapshot and charts
                // properties are non-null after construction.
                SignalHoundBucketResults_Current = new SignalHoundBucketResults();
                SignalHoundBucketResults_Snapshot = new SignalHoundBucketResults();
                SignalHoundBucketResults_Charts = new SignalHoundBucketResults();
                
                SignalHoundBucketResults_RoiCurrent = new SignalHoundBucketResults();
                SignalHoundBucketResults_RoiSnapshot = new SignalHoundBucketResults();
                SignalHoundBucketResults_RoiCharts = new SignalHoundBucketResults();

                DbgView_PrintFileAndLineNumber("");

                m_oGaugePingResults = new PingResults();
                m_oGaugePingResults_Snapshot = null;
                m_oGaugePingResults_Charts = null;

                // Writes "" into MAX_WIFI_CONNECTIONS entries of the array sized at type
                // initialization.
                for (int iIndex = 0; iIndex < MAX_WIFI_CONNECTIONS; ++iIndex) {
                    ConnectionNamesOf80211Adapters[iIndex] = "";
                }

                DbgView_PrintFileAndLineNumber("");

                // Each live result holds MAX_DATA_STREAMS streams, read at this moment, and each
                // charts copy starts null.
                m_oClientTotalDataStreamResults = new DataStreamResults_ThreadSafe(MAX_DATA_STREAMS);
                m_oClientTotalDataStreamResults_Charts = null;

                m_oClientTCPDataStreamResults = new DataStreamResults_ThreadSafe(MAX_DATA_STREAMS);
                m_oClientTCPDataStreamResults_Charts = null;

                m_oClientUDPDataStreamResults = new DataStreamResults_ThreadSafe(MAX_DATA_STREAMS);
                m_oClientUDPDataStreamResults_Charts = null;

                m_oServerTotalDataStreamResults = new DataStreamResults_ThreadSafe(MAX_DATA_STREAMS);
                m_oServerTotalDataStreamResults_Charts = null;

                m_oServerTCPDataStreamResults = new DataStreamResults_ThreadSafe(MAX_DATA_STREAMS);
                m_oServerTCPDataStreamResults_Charts = null;

                m_oServerUDPDataStreamResults = new DataStreamResults_ThreadSafe(MAX_DATA_STREAMS);
                m_oServerUDPDataStreamResults_Charts = null;

                DbgView_PrintFileAndLineNumber("");

                m_aoListOfCurrentScansForHeatmap = new ArrayList();
                m_aoListOfCurrentScansForHeatmap.Clear();
                m_iFirstScanHeatMap = 0;
                m_iLastScanHeatMap = MAX_WHITESPACE_SPANS;

                DbgView_PrintFileAndLineNumber("");

                // Directory.CreateDirectory does nothing when the folder already exists. It uses
                // the literal DataFiles path under the startup folder, not OurDataDirectory, so a
                // changed OurDataDirectory is not created here.
                System.IO.Directory.CreateDirectory(Application.StartupPath + "\\DataFiles");
            }
            catch (Exception ex)
            {
                // The exception message goes out at debug level Zero, which passes the filter for
                // any current level from Zero to Five, and is then asserted. It is not rethrown.
                DbgView_PrintFileAndLineNumber("");
                DbgView_Exception(ex.Message.ToString());
                System.Diagnostics.Trace.Assert(false);
            }
            finally 
            {
                DbgView_PrintFileAndLineNumber("");

                // Runs on every path, so End is logged even after the early return, which happens
                // before Begin is written.
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "End: DataGlobals contructor");
            }
        }


        /// <summary>
        /// Can be called at any time. It allocates the two real-time arrays on first use, then sets
        /// all MAX_RADIO_BUCKETS frequencies to 0 and strengths to -118 dBm, and zeroes the count,
        /// previous count, suggested bucket count and percent.
        /// </summary>
        public static void ResetRealTime()
        {
            if (DataGlobals.s_ai64RealTimeFrequenciesHZ == null) {
                DataGlobals.s_ai64RealTimeFrequenciesHZ = new Int64[MAX_RADIO_BUCKETS];
            }
            if (DataGlobals.s_aiRealTimeSignalStrengthsDbm == null) {
                DataGlobals.s_aiRealTimeSignalStrengthsDbm = new Int32[MAX_RADIO_BUCKETS];
            }
            for (int iIndex = 0; iIndex < MAX_RADIO_BUCKETS; ++iIndex)
            {
                DataGlobals.s_ai64RealTimeFrequenciesHZ[iIndex] = 0;
                DataGlobals.s_aiRealTimeSignalStrengthsDbm[iIndex] = TOUCHSTONE_CHARTS_BASELINE_DBM;
            }
            DataGlobals.s_iRealTimeCount = 0;
            DataGlobals.s_iPreviousRealTimeCount = 0;
            DataGlobals.s_iRealTimeSuggestedNBuckets = 0;
            DataGlobals.s_iRealTimePercent = 0;
        }

        /// <summary>
        /// Writes -118 dBm into all MAX_RADIO_BUCKETS entries. PeakHoldSignalStrengths must already
        /// be allocated, as the constructor does, and be at least that long, or the loop throws.
        /// </summary>
        public static void ResetPeakHoldSignalStrengths()
        {
            for (int iIndex = 0; iIndex < MAX_RADIO_BUCKETS; ++iIndex)
            {
                DataGlobals.PeakHoldSignalStrengths[iIndex] = TOUCHSTONE_CHARTS_BASELINE_DBM;
            }
        }

        /// <summary>
        /// Same refill for the threshold trace. The array must exist with at least
        /// MAX_RADIO_BUCKETS entries.
        /// </summary>
        public static void ResetThresholdTraceSignalStrengths()
        {
            for (int iIndex = 0; iIndex < MAX_RADIO_BUCKETS; ++iIndex)
            {
                DataGlobals.ThresholdTraceSignalStrengths[iIndex] = TOUCHSTONE_CHARTS_BASELINE_DBM;
            }
        }

        /// <summary>
        /// Same refill for the ROI peak hold. The array must exist with at least MAX_RADIO_BUCKETS
        /// entries.
        /// </summary>
        public static void ResetRoiPeakHoldSignalStrengths()
        {
            for (int iIndex = 0; iIndex < MAX_RADIO_BUCKETS; ++iIndex)
            {
                DataGlobals.RoiPeakHoldSignalStrengths[iIndex] = TOUCHSTONE_CHARTS_BASELINE_DBM;
            }
        }

        #endregion

        #region Object Methods

        // Accessors - Properties
        private static bool m_bEnableConditionalDebugPrintf = false;
        public static bool EnableConditionalDebugPrintf
        {
            get { return m_bEnableConditionalDebugPrintf; }
            set { m_bEnableConditionalDebugPrintf = value; }
        }

        public static void ConditionalDebugPrintf(String strDebugMsgString)
        {
        }

        /// <summary>
        /// Keeps only digits and dots and removes everything else, including a minus sign, so
        /// "-12.5 dBm" becomes "12.5" and "1,234.5" becomes "1234.5". The result is not checked, so
        /// "1.2.3" passes unchanged and text with no digits becomes empty. A null input makes
        /// Regex.Replace throw ArgumentNullException.
        /// </summary>
        public static string RemoveNonNumericChars( String oldString )
        {
          string filteredString = Regex.Replace(oldString, "[^.0-9]", "");
          return filteredString;
        }

        /// <summary>
        /// Returns true when the requested level is at or below OurDebugLevel within Zero to Five,
        /// so the levels are cumulative. For example, with OurDebugLevel Two a One request returns
        /// true and a Three request returns false. A current level outside Zero to Five returns
        /// false for every request, Zero included.
        /// </summary>
        public static bool IsDebugLevelEnabled(CalvaTro.DebugLevel eUseDebugLevel)
        {
            bool eReturn = false;

            switch( OurDebugLevel ) {
                case DebugLevel.Zero:
                    switch(eUseDebugLevel) {
                        case DebugLevel.Zero:
                            eReturn = true;
                            break;
                        default:
                            eReturn = false;
                            break;
                    }
                    break;

                case DebugLevel.One:
                    switch(eUseDebugLevel) {
                        case DebugLevel.Zero:
                        case DebugLevel.One:
                            eReturn = true;
                            break;
                        default:
                            eReturn = false;
                            break;
                    }
                    break;

                case DebugLevel.Two:
                    switch(eUseDebugLevel) {
                        case DebugLevel.Zero:
                        case DebugLevel.One:
                        case DebugLevel.Two:
                            eReturn = true;
                            break;
                        default:
                            eReturn = false;
                            break;
                    }
                    break;

                case DebugLevel.Three:
                    switch (eUseDebugLevel) {
                      case DebugLevel.Zero:
                      case DebugLevel.One:
                      case DebugLevel.Two:
                      case DebugLevel.Three:
                          eReturn = true;
                          break;
                      default:
                          eReturn = false;
                          break;
                    }
                    break;
        
                case DebugLevel.Four:
                    switch (eUseDebugLevel) {
                      case DebugLevel.Zero:
                      case DebugLevel.One:
                      case DebugLevel.Two:
                      case DebugLevel.Three:
                      case DebugLevel.Four:
                          eReturn = true;
                          break;
                      default:
                          eReturn = false;
                          break;
                    }
                    break;
        
                case DebugLevel.Five:
                    switch (eUseDebugLevel) {
                      case DebugLevel.Zero:
                      case DebugLevel.One:
                      case DebugLevel.Two:
                      case DebugLevel.Three:
                      case DebugLevel.Four:
                      case DebugLevel.Five:
                          eReturn = true;
                          break;
                      default:
                          eReturn = false;
                          break;
                    }
                    break;
        
                // Any other current level lands here and turns off all output.
                default:
                    eReturn = false;
                    break;
            }

            return eReturn;
        }
		
		#endregion
		
        #region DEBUG HELPER CALLABLE OUTPUT FUNCTIONS

        /// <summary>
        /// Prints the caller's source file and line only when OurDebugLevel is Five or another
        /// value outside Zero to Four. First it refreshes the shared app name from ThisApp. For
        /// other apps the argument replaces the name only when it is non-empty; otherwise the
        /// earlier name stays, and an empty name suppresses the output.
        /// </summary>
        public static void DbgView_PrintFileAndLineNumber(String strAppName = "")
        {
            switch (OurDebugLevel) {
                case DebugLevel.Zero:
                case DebugLevel.One:
                case DebugLevel.Two:
                case DebugLevel.Three:
                    break;
                case DebugLevel.Four:
                    break;
                default:
                    switch (ThisApp) {
                        case WhichAppIsRunning.Touchstone:
                            s_strAppName = "Touchstone";
                            break;
                        case WhichAppIsRunning.TouchstonePro:
                            s_strAppName = "Touchstone-Pro";
                            break;
                        case WhichAppIsRunning.ClearWaves:
                            s_strAppName = "ClearWaves";
                            break;
                        case WhichAppIsRunning.WifiSurveyor:
                            s_strAppName = "WifiSurveyor";
                            break;
                        default:
                            if (strAppName != null && strAppName.Length > 0) {
                                s_strAppName = strAppName;
                            }
                            break;
                    }
                    try {
                        // StackFrame(1, true) describes the method that called this one. Its file
                        // name and line come from debug symbols, so without them GetFileName
                        // returns null and the line is 0.
                        StackFrame oStackFrame = new StackFrame(1, true);
                        string fileName = oStackFrame.GetFileName();
                        int lineNo = oStackFrame.GetFileLineNumber();
                        if (s_strAppName.Length > 0) {
                          Trace.WriteLine(String.Format("{0}: File: {1}, Line: {2}", s_strAppName, fileName, lineNo));
                        }
                    } catch (Exception ex) {
                        // A failure is asserted and passed to DbgView_Exception instead of
                        // reaching the caller.
                        Trace.Assert(false);
                        DbgView_Exception(ex.Message.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the caller's file and line with no level check, but only if an earlier call
        /// already left an app name. It then sends the message with an "*** ERROR: " prefix through
        /// DbgView_Printf at level Zero, which sets the name from ThisApp itself and passes for any
        /// current level from Zero to Five.
        /// </summary>
        public static void DbgView_Exception(String strLogMessage)
        {
            StackFrame oStackFrame = new StackFrame(1, true);
            string fileName = oStackFrame.GetFileName();
            int lineNo = oStackFrame.GetFileLineNumber();
            if (s_strAppName.Length > 0) {
                Trace.WriteLine(String.Format("{0}: File: {1}, Line: {2}", s_strAppName, fileName, lineNo));
            }

            // File and line are not requested again here, because the StackFrame inside
            // DbgView_Printf would point at this method rather than at the original caller.
            DbgView_Printf(DebugLevel.Zero, "*** ERROR: "+strLogMessage, false);
        }

        /// <summary>
        /// Drops the message unless IsDebugLevelEnabled accepts eUseDebugLevel. It then sets the
        /// shared app name from ThisApp and writes an optional "name: File: f, Line: n" line
        /// followed by "name: message". For example, ThisApp TouchstonePro with "scan done" writes
        /// "Touchstone-Pro: scan done". TestRFExplorer and unlisted apps keep the previous name, so
        /// their output depends on what an earlier call stored.
        /// </summary>
        public static void DbgView_Printf(DebugLevel eUseDebugLevel, String strLogMessage, bool bShowFileAndLineNo)
        {
            if (!DataGlobals.IsDebugLevelEnabled(eUseDebugLevel)) {
                return;
            }

            switch (ThisApp) {
                case WhichAppIsRunning.Touchstone:
                    s_strAppName = "Touchstone";
                    break;
                case WhichAppIsRunning.TouchstonePro:
                    s_strAppName = "Touchstone-Pro";
                    break;
                case WhichAppIsRunning.ClearWaves:
                    s_strAppName = "ClearWaves";
                    break;
                case WhichAppIsRunning.WifiSurveyor:
                    s_strAppName = "WifiSurveyor";
                    break;
                case WhichAppIsRunning.TestRFExplorer:
                    break;
            }

            try {
                StackFrame oStackFrame = new StackFrame(1, true);
                string fileName = oStackFrame.GetFileName();
                int lineNo = oStackFrame.GetFileLineNumber();

                if (s_strAppName.Length > 0) {
                    if (bShowFileAndLineNo) {
                        Trace.WriteLine(String.Format("{0}: File: {1}, Line: {2}", s_strAppName, fileName, lineNo));
                    }
                    Trace.WriteLine(String.Format("{0}: {1}", s_strAppName, strLogMessage));
                }

            } catch (Exception ex) {
                Trace.Assert(false);
                DbgView_Exception(ex.Message.ToString());
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// volatile, so a thread that sees a non-null reference also sees the finished object,
        /// which the double-checked locking in Instance relies on.
        /// </summary>
        private static volatile DataGlobals _Instance;
        /// <summary>
        /// Lock object used only for creating the instance. It is separate from SyncThreads, which
        /// the constructor creates.
        /// </summary>
        private static object syncRoot = new Object();

        /// <summary>A static property that holds the instance of this singleton object.</summary>
        public static DataGlobals Instance
        {
            // Checks without the lock first so later reads stay cheap, then checks again inside
            // the lock so two threads that both pass the first test still construct only once.
            get { 
                if (_Instance == null) {
                    lock (syncRoot) {
                        if (_Instance == null) {
                            // The constructor fills the static fields here. Any static property
                            // used before this line sees only field-initializer values.
                            _Instance = new DataGlobals();
                        }
                    }
                }
                // After the first construction, every call returns the same object.
                return _Instance;
            }
        }

        #endregion
    }
}
