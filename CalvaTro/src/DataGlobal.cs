using System;
using System.Windows.Forms;
using System.Management;
using System.IO;
using ComponentFactory.Krypton.Toolkit;

namespace CalvaTro
{
    //  *** [ENUMS] ***
    // When adding new items, search for ['#region'] to make sure no duplicates. Add new items to the end, in organized groups. Definitions marked with
    // '' shoud be immutable so that the order of execution can never be changed from what has been
    // programmed into the code. Definitions that are to remain at the top of the list are marked with //< 

    #region enum DebugLevel
    // Use #if DEBUG_LEVEL < 2 blocks to get rid of testing and diagnostic code when making
    // production apps. Make sure DebugLevel = 1 for production
    public enum DebugLevel
    {
        /// <summary>
        /// Values equal their names: Zero is 0, through Five at 5.
        /// </summary>
        Zero,
        One,
        Two,
        Three,
        Four,
        Five
    }
    #endregion

    #region enum IntermodStrictness
    public enum IntermodStrictness  // intensity of IMD's to look for / process. Strictest means find & alert us when we even hint at an IMD.
    {
        /// <summary>
        /// Later members count up from 101, so Strict is 102 and Unknown is 108. Values grow as
        /// strictness falls.
        /// </summary>
        Strictest = 101,
        Strict,
        Moderate,
        Lenient,
        Weak,
        Weaker,
        Weakest,
        Unknown,
        Custom              // user-chosen classes
    }
    #endregion

    #region enum TypeOfIntermod
    public enum TypeOfIntermod
    {
        /// <summary>
        /// Values run from 101 to 111, with IMD_Unknown at 111. Inserting a member shifts every
        /// value after it.
        /// </summary>
        IMD_2Tx3rd = 101,
        IMD_2Tx3rd_A,
        IMD_2Tx3rd_B,
        IMD_3Tx3rd,
        IMD_3Tx3rd_A,
        IMD_3Tx3rd_B,
        IMD_3Tx3rd_C,
        IMD_2Tx5th,
        IMD_2Tx5th_A,
        IMD_2Tx5th_B,
        IMD_Unknown
    }
    #endregion

    #region enum WhichClass
    public enum WhichClass
    {
        eClassA = 101,
        eClassB = 102,
        eClassC = 103,
        eClassD = 104,
        /// <summary>
        /// eUnknown follows eClassD, so it is 105.
        /// </summary>
        eUnknown
    }
    #endregion

    #region enum TypeOfWirelessDevice
    public enum TypeOfWirelessDevice
    {
        /// <summary>
        /// Members run from 101 to 104, with Unknown at 105.
        /// </summary>
        V1HomeRF_USB_or_PCMCIA_Device = 101, //< this is a non-spectrum display wireless device - PollOne: Find USB Spectrum Analyzer
        V2HomeRF_USB_or_PCMCIA_Device,
        WiNRADiO_G305e,
        Zydas_80211b_USB_Device,
        Unknown,
        WavePlus
    }
    #endregion


    #region enum BravatixConnectionStatusCode
    public enum BravatixConnectionStatusCode
    {
        CONNECTION_ERROR = 1,   // PingResults.Current_ConnectionStatuses of a failed connection (0: none reported)
    }
    #endregion

    #region enum DeviceType
    public enum DeviceType
    {
        /// <summary>
        /// A member added after a fixed value takes the next number. For example, one added after
        /// Simulator would be 104 and share that value with RtlSdr.
        /// </summary>
        RFExplorer = 101,
        Simulator = 103,
        RtlSdr = 104,
        Openwrt = 106,
        None = 110,
    }
    #endregion

    #region enum InteropDataType
    public enum InteropDataType
    {
        /// <summary>
        /// Each group starts at a fixed value and counts up. C# accepts two names with one value
        /// without complaint, so a group must stay below the next group's start. The 601 group ends
        /// at 614, the 701 group at 716, the 750 group at 771 and the 800 group at 804.
        /// </summary>
        DataType_BestRawSignalStrengths = 101, // [UInt32] ThreadSafe_WmCopyData_SendMessage() from Device_NetSurveyor* in CallbackInvoker
        DataType_RawSignalStrengths,  // [UInt32] ThreadSafe_WmCopyData_SendMessage() from Device_NetSurveyor* in CallbackInvoker
        DataType_PeakHoldSignalStrengths,  // no data is send for this type. I believe it is generated on NetSurveyor side
        DataType_ScannedFrequencies,   // [float] ThreadSafe_WmCopyData_SendMessage() from Device_NetSurveyor* in CallbackInvoker
        DataType_RealtimeTrackingLine,

        DataType_RoiBestRawSignalStrengths = 201,
        DataType_RoiRawSignalStrengths,
        DataType_RoiPeakHoldSignalStrengths,
        DataType_RoiScannedFrequencies,
        DataType_RoiRealtimeTrackingLine,

        DataType_MonitoredFrequencies_RadioBuckets = 301,
        DataType_MonitoredFrequencies_ScannedFrequencies,
        DataType_MonitoredFrequencies_Pairs,
        DataType_MonitoredBands_SignalStrengths_Dbm,

        DataType_RealtimePoint = 401, // Device_NetSurveyor3x_StartRealtimePointTrace
        DataType_RoiRealtimePoint, // Device_NetSurveyor3x_StartRealtimePointTrace
        DataType_SingleRealtimePoint, // Device_NetSurveyor3x_GetPoint_1
        DataType_RoiSingleRealtimePoint, // Device_NetSurveyor3x_GetPoint_2

        DataType_ScanOfficiallyBegins = 501,  // from Device_RfExplorer::RealTimeScan2
        DataType_ScanOfficiallyEnds,  // from Device_RfExplorer::RealTimeScan2
        DataType_BeginRealtimeScan,  // from Device_RfExplorer::RealTimeScan2
        DataType_BeginRoiRealtimeScan,  // from Device_RfExplorer::RealTimeScan2
        DataType_EndRealtimeScan,  // from Device_RfExplorer::RealTimeScan2
        DataType_EndRoiRealtimeScan,  // from Device_RfExplorer::RealTimeScan2

        DataType_FhssRawSmoothed = 601, // AirHORN NetSurveyor Processing
        DataType_FhssAveraged, // AirHORN NetSurveyor Processing
        DataType_FhssMaxima, // AirHORN NetSurveyor Processing
        DataType_FhssDeltaTraces, // AirHORN NetSurveyor Processing
        DataType_FhssSnapshotTraces, // AirHORN NetSurveyor Processing
        DataType_RssiAveragedChannels, // AirHORN NetSurveyor Processing
        DataType_FhssIntegralSum, // AirHORN NetSurveyor Processing
        DataType_ScanCompleted, 
        DataType_ScanBegun, 

        DataType_BestChannelResults, 
        DataType_BestChannelElapsedTime,
        DataType_DeviceNotResponding,        // could be wifi card crashed, or RF Explorer was unplugged.
        DataType_ForceShutdown,

        DataType_BucketsPerScan,

        DataType_FullSpectrum = 701, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_RoiSpectrum, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_GetRBW, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_Initialize, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_SetAttenuator, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_Configure, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_FullGetFastSweep, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_RoiGetFastSweep, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_FullGetFastSweepCount, // NetSurveyor Processing ( for RF Explorer 3G)
        DataType_RoiGetFastSweepCount, // NetSurveyor Processing ( for RF Explorer 3G)

        DataType_CyclePort,
        DataType_DeviceUnhealthy,
        DataType_NonFatalError,
        DataType_UpdateScanningProgressBar,
        DataType_SmartFrequencySet,
        DataType_BucketMgrWasReset,

        DataType_AIRHORN_SCAN_RESULTS = 750, // AirHORN UI message ( for RF Explorer )
        DataType_AIRHORN_UPDATE_PROGRESSBAR, // AirHORN UI message ( for RF Explorer )
        DataType_AIRHORN_SCAN_BEGUN, // AirHORN UI message ( for RF Explorer )
        DataType_AIRHORN_SCAN_COMPLETED, // AirHORN UI message ( for RF Explorer )
        DataType_NEW_PING_DATA_IS_READY, // AirHORN UI message ( for RF Explorer )
        DataType_NEW_BLAST_DATA_IS_READY,// AirHORN UI message ( for RF Explorer )
        DataType_HIDE_SPLASH_ON_INITIALIZATION_ERROR, // AirHORN UI message ( for RF Explorer )
        DataType_UPDATE_SPLASH, // AirHORN UI message ( for RF Explorer )
        DataType_INITIALIZATION_COMPLETED_SUCCESSFULLY, // AirHORN UI message ( for RF Explorer )
        DataType_FAILED_TO_INITIALIZE_DEVICE, // AirHORN UI message ( for RF Explorer )
        DataType_FORCE_SHUTDOWN, // AirHORN App message from main thread, or UI 'Exit' button was pressed ( for RF Explorer )
        DataType_CHANGE_NETWORK_TYPE, // AirHORN UI message ( for RF Explorer )
        DataType_GetAdapterPingData, // AirHORN UI message ( for RF Explorer )
        DataType_GetAdapterConnectionDropData, // AirHORN UI message ( for RF Explorer )
        DataType_GetAdapterConnectionStatusData, // AirHORN UI message ( for RF Explorer )
        DataType_GetAdapterConnectionChannelIdData, // AirHORN UI message ( for RF Explorer )
        DataType_GetAdapterConnectionRssiData, // AirHORN UI message ( for RF Explorer )
        DataType_GetChannelBlastData, // AirHORN UI message ( for RF Explorer )
        DataType_NotifyClient_ExitApp, // from CallbackInvoker
        DataType_StopLogging, // from CallbackInvoker
        DataType_CLOSE_SPLASH, // AirHORN UI message ( for RF Explorer )
        DataType_HIDE_SPLASH, // AirHORN UI message ( for RF Explorer )

        DataType_ChannelID = 800,
        DataType_ProgressBar,
        DataType_Values, // if this is the only data in messages from external object SpectrumTrace instance, we know it is from data runtime
        DataType_Error,
        DataType_IsValidPassword,

        DataType_IntegralSum = 901, // AirHORN (not RF Explorer) Processing - does not look like AirHORN is even sending this.
        DataType_RescannedPeaks, // AirHORN (not RF Explorer) Processing - does not look like AirHORN is even sending this.


        // Wireless care pod bands
        Resource_ScannedBands = 911,
        /// <summary>
        /// Resource_SpectrumTrace is 912 and Resource_MonitoredFrequencies is 913.
        /// </summary>
        Resource_SpectrumTrace,
        Resource_MonitoredFrequencies,

        Resource_None = 940,

        DataType_RealTimeData_Completed = 951, //InvisibleWaves & WifiSwordfish properties
        DataType_RealTimeData_RetuneFailed, //InvisibleWaves & WifiSwordfish properties
        DataType_ScanData_Completed, //InvisibleWaves & WifiSwordfish properties

        /// <summary>
        /// DataType_Last is fixed at 1002, one past DataType_TcpError. Any new member placed after
        /// DataType_TcpError would therefore share 1002 with it.
        /// </summary>
        DataType_TcpError = 1001,

        DataType_Last = 1002,
    }
    #endregion

    #region enum RadioMode
    public enum RadioMode
    {
        /// <summary>
        /// Radio5x follows as 301.
        /// </summary>
        Radio24x = 300,
        Radio5x,
    }
    #endregion

    #region enum IsmMode
    public enum IsmMode
    {
        /// <summary>
        /// ISM_5X is 102 and ISM_UNKNOWN is 103.
        /// </summary>
        ISM_24X = 101,
        ISM_5X,
        ISM_UNKNOWN,
    }
    #endregion

    #region enum CalcMode
    public enum CalcMode
    {
        /// <summary>
        /// Counts up from 101, ending with Unknown at 112.
        /// </summary>
        CandidatesFromSpectrumTrace = 101,
        CandidatesFromPAWS4400XmlFile,
        CandidatesFromSmartImport,
        GenerateFromXmlFile,
        GenerateProgrammatically,
        GenerateFromSpectrumTrace,
        GenerateFromInternally,
        GenerateProgrammatically_SmartSet,
        GenerateFromSpectrumTraceAndXmlFile,
        GenerateFromSmartSpectrumTrace,
        GenerateFromSmartImport,

        Unknown,

        // Calculation modes of the transmitter/intermod charts
        HighVelocity,
        Sixty_CPU,
        WhiteSpaceOnly,
        SmartMOCA,
        LimitedSmartMOCA,
        ManualSmartMOCA
    }
    #endregion

    #region enum ChartingMode
    public enum ChartingMode
    {
        /// <summary>
        /// Starts at 100, not 101 as most enums here do, and ends with Unknown at 109.
        /// </summary>
        NetSurveyor = 100,
        AirSleuth,
        WifiEagle,
        WifiGauge,
        WifiProfiler,
        WifiScope,
        Scout,
        WifiPROBE24X,
        WifiSurveyor,

        Unknown,

        // Chart modes of the RaldaVan charts
        NoChange,           // InitialProperties: leave the chart's mode as it is
        Pie,
        Dots,
        Heatmap,
        MaxHold,
        Waterfall,
        Delta,
        Marker,
        Vanish,
        Percent,
        History,
        SpecialTwoD,
        OneD,
        ThreeD,
        CHANNEL_TIMECOURSE_5x,
        DEVICE_TIMECOURSE,
        eChannelHeatmap_5xOnly
    }
    #endregion

    #region enum WhichAppIsRunning
    /// <summary>
    /// Starts at 98, so the third member is 100 and Unknown ends at 136. A member inserted just
    /// before Unknown renumbers only Unknown.
    /// </summary>
    public enum WhichAppIsRunning
    {
        NetPlayer = 98,
        DataPlayer,
        InvisibleWaves,
        AirSleuthLite,
        WifiSleuth,
        AirSleuthPro,
        NetSurveyor,
        WifiExplorer,
        AirHORN,
        WifiEagle,
        WifiCopper,
        AirHornDbx,
        GetAdapterInfo,
        IMMITest,
        AirQT,
        WifiGauge,
        GenericApp,
        PacCapTransmitter,
        WifiProfiler,
        WifiScope,
        NetStress,
        Profiler24x,
        VeraLink,
        AirHORNCtrlDriver,
        PAWS4400,
        Touchstone,
        Scout,
        AirHORN24X,
        AirHORN5X,
        WifiPROBE24X,
        WifiPROBE5X,
        PolicyWizard,
        WifiViewer,
        TouchstonePro,
        ClearWaves,
        TestRFExplorer,
        WifiSurveyor,
        NetSurveyor24X,
        // test harnesses and the packet-capture receiver (RegistrationCode's list)
        EvvaVelVstests,
        CalvaTroVstests,
        FirmwareTests,
        IfxW32N55Vstests,
        PacCapReceiver,

        Unknown,

        // Spectrum-analyser and monitoring apps named by the RaldaVan spectrum charts
        Monitor,
        SPR,
        ContourRaw,
        ContourTopo,
        SignalHound,
        SignalHound_USB_SA44_SA124,
        RFExplorer_6g_combo,
        Agilent_9x0121UsbTg,
        Tinysa,
        Show360,
        RD6002_RSSI,
        OBVANIA_3G_PLUS_SERIES,
        OBVANIA_4G_PLUS_SERIES,
        OBVANIA_6G_PLUS_SERIES,
        WSUB1G_SERIES,
        RFMaryland2015,
        RFMaryland2016,
        RFMaryland2018,
        RFMaryland_IW,
        RFX_APP_005,
        RFX_APP_851_FX2,
        WSM_CONFIG_6GHZ,
        WIFI_ANALYZER_24GHZ,
        ChildAppRFEx,
        ChildAppRftxdtbase,
        ChildAppRdmpio
    }
    #endregion

    #region enum SelectedPage
    public enum SelectedPage
    {
        // from FullSpectrumTabPageControl & NetSurveyor Studio
        FullSpectrum = 0,
        HeatmapTrace = 1,
        DensityTrace = 2,
        DeltaTrace = 3,
        ThresholdTrace = 4,
        WhiteSpectrumTrace = 5,

        // from RoiSpectrumTabPageControl & NetSurveyor Studio
        ChannelHeatmap = 6,
        ChannelSpectrogram = 7,
        ChannelDensity = 8,
        ChannelTimecourse = 9,
        ChannelPiechart = 10,
        ChannelDelta = 11,

        // after VistaDB was added 
        BssidApGrid = 12,
        BssidApTimecourse = 13,
        /// <summary>
        /// From here the values are implicit: 14, up to BssidParabolas at 19, one below the fixed
        /// Unknown = 20. One more member here would share 20 with Unknown.
        /// </summary>
        BssidApDifferential,
        BssidChannelUsage,
        BssidChannelTimecourse,
        BssidChannelHeatmap,
        BssidChannelSpectrogram,
        BssidParabolas,


        Unknown = 20
    }
    #endregion

    #region enum EventHandlerCode
    public enum EventHandlerCode
    {
        /// <summary>
        /// Zero-based with no later fixed values, so inserting a member anywhere renumbers
        /// everything after it. default(EventHandlerCode) is HideSplashOnInitializationError, and
        /// Undefined ends at 13.
        /// </summary>
        HideSplashOnInitializationError = 0,    // hide splash screen to reveal error dialog box over the Windows 7 desktop
        UpdateSplash,                           // update splash screen
        FailedToInitializeDevice,               // display error box and exit app
        CloseSplash,                            // done with splash screen, close it down

        SetGlobalPaletteMode_Office2007Black,   // handle to '3x3 color grid' feature
        SetGlobalPaletteMode_Office2007Blue,    // handle to '3x3 color grid' feature
        SetGlobalPaletteMode_Office2007Silver,  // handle to '3x3 color grid' feature

        frmMain_FormClosed,                     // handle to closure of main window from CustomSplash (Eagle, AirSleuth and AirScout App's)
        RecreateCharts,                         // recreates charts when parameters are modified but the user has purposely disabled auto-updating

        // allows situations for multiple threads that need to update the same member array data, ie. 1 thread could be updating the array
        // with channel elapsed time data while another thread updates counter values for a specific Wifi channel (1-11)
        ForceAllChartsToBeRedrawn,

        // a special format of real/raw time data in full & roi spectrum modes where we know exactly the N needed points
        UpdateData_Real,

        // a progress bar for NoxBox & SpectrumTrace, which, ie. both do *MANY* scans in 1 cycle.
        ResetProgressBar,
        UpdateProgressBar,

        Undefined,

        eEventHandlerNOP                        // nothing to do (the Eagle control's last splash call)
    }
    #endregion

    #region enum WhichS3File
    /// <summary>
    /// Every member is given its value explicitly, from 101 to 117, so reordering lines changes no
    /// value.
    /// </summary>
    public enum WhichS3File
    {
        // This feature should be able to read PollOne:5. Whenever we generate License Keys, there will
        // be a flag that indicates that we need to download additional files from the Cloud. This will
        // avoid the problem of clobbering-by-copy with FTP code.
        LicenseKeyBaseCodes = 101,

        // For all products that require Activation-funcationality, in order to accomodate reading
        // contents of our DataBase of Activation Files, we use a .Zip file that contains several .txt clear
        // text files. The format of this .Zip on the cloud side is:
        //
        //          <Zip File>
        //              __Engagements__<id>__.txt <file exists only if customer does not use Internet to activate>
        //              __ValidationServer__Digits_Backwards__.txt <file exists only if customer does use Internet to activate>
        //              __SerialNumbers__Digits_Backwards__.txt

        //              Only these fields are required for Data Share And I-S Mode: SerialNumber,Digits,Dumb,Version01_Data_Share,Version02_I_S_Mode'
        //                  Each row is of the form: EncyrptedSerial
        //              Only these fields are required for NetSurveyor Studio: SerialNumber,Digits,Dumb,Version03_NetSurveyor_Studio,Version04_Plus_Scheduler
        //                  Each row is of the form: EncyrptedSerial[comma]email
        //              Only these fields are required for WirelessCarePod: SerialNumber,Digits,Dumb,Version05_Wifi_Explorer,NetPlayer,MaxUEs
        //                  Each row is of the form: EncyrptedSerial[comma]email
        ClearWavesActivations = 102,

        // See earlier notes - the same method of operation applies here.
        ClearWavesDeactivations = 103,

        ClearWavesLicenseKeys = 104,

        TouchstoneProActivations = 105,
        TouchstoneProDeactivations = 106,
        TouchstoneProLicenseKeys = 107,
        IntermodAssistActivations = 108,
        IntermodAssistDeactivations = 109,
        IntermodAssistLicenseKeys = 110,

        WifiSurveyorActivations = 111,
        WifiSurveyorDeactivations = 112,
        WifiSurveyorLicenseKeys = 113,

        TouchstoneMobileActivations = 114,
        TouchstoneMobileDeactivations = 115,
        TouchstoneMobileLicenseKeys = 116,

        Unknown = 117,
    }
    #endregion

    #region enum LicenseErrorCode
    // Sample successful return: 100 MyName MyCompany
    // 
    // Sample unsuccessful return: 101
    //      Meaning:    <101> "NoInternetConnection"
    // 
    // Sample unsuccessful return: 104
    //      Meaning:    <104> "InvalidLicenseKey"

    public enum LicenseErrorCode
    {
        /// <summary>
        /// Every value is fixed. The digits in names such as ErrorCode101 are not their values:
        /// ErrorCode101 is 122 and ErrorCode120 is 134. Success is 100, and the sample codes 101
        /// and 104 above match NoInternetConnection and InvalidLicenseKey.
        /// </summary>
        Success = 100,
        NoInternetConnection = 101,
        RemoteNameCouldNotBeResolved = 102,
        ExceededMaxActivations = 103,
        InvalidLicenseKey = 104,
        InvalidRequest = 105,
        InternalError = 106,
        CanceledByUser = 107,
        TestOnlyLicenseKey = 108,
        PoorlyFormattedLicenseKey = 109,
        InvalidProductId = 110,
        LicenseKeyTooShort = 111,
        InvalidLicenseServer = 112,
        DownloadFailedRegistrationFile = 113,
        UploadFailedRegistrationFile = 114,
        InternalException = 115,
        InvalidActivationEmail = 116,
        FailedToDownloadLicenseKeyFile = 117,
        FailedToUploadRebuiltList = 118,
        FailedToDownloadActivationFile = 119,
        FailedToUploadActivationFile = 120,
        ExceptionValidateLicenseKeyV2 = 121,
        ErrorCode101 = 122,
        ErrorCode102 = 123,
        ErrorCode103 = 124,
        ErrorCode104 = 125,
        InvalidMachineId = 126,
        ErrorCode109 = 127,
        ErrorCode114 = 128,
        ErrorCode115 = 129,
        ErrorCode116 = 130,
        ErrorCode117 = 131,
        ErrorCode118 = 132,
        ErrorCode119 = 133,
        ErrorCode120 = 134,
        RequestTimeTooSkewed = 135, // valid when our server calls them back for an extra level of verification
        Unknown = 136
    }
    #endregion

    #region enum EagleDisplayMode

    public enum EagleDisplayMode
    {
        /// <summary>
        /// Interference follows as 101.
        /// </summary>
        PercentOptimalPerformance = 100,
        Interference
    }
    #endregion

    #region enum DownConverterMode

    public enum DownConverterMode
    {
        /// <summary>
        /// The second member follows as 102.
        /// </summary>
        None = 101,
        DC3500_1800x3500
    }
    #endregion


    // Delegates
    #region delegate Delegate_FormClosed
    public delegate void Delegate_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e);
    #endregion

    #region delegate TimerDelegate_OnTimedEventHandler
    /// <summary>
    /// Same shape as EventHandler: a sender and an EventArgs.
    /// </summary>
    public delegate void TimerDelegate_OnTimedEventHandler(object source, EventArgs e);
    #endregion

    #region delegate delDataPlayerSetupSplashStatic
    /// <summary>
    /// This method should only be called for ADiff products.
    /// </summary>
    public delegate void deltype00(); // -> ConfigureDataPlayer.UpdateSplash() 
    public delegate void deltype01(Int32 iSomething);
    public delegate void deltype02(String strSomething);
    #endregion

    #region delegate delDataPlayer_AllMuxDataLoaded_EventHandler
    // Define a custom event arguments class mainly because we want a unique name for each delegate.
    // however, if we want to send data to the eventhandler and have the eventhandler access that specific data,
    // 'MyEventArgs e' should be customized.
    public class MyEventArgs : EventArgs
    {
    }
    public delegate void deltype03(object sender, MyEventArgs e);
    #endregion

    #region delegate delDataPlayer_AntMuxDataAvailableAuto_EventHandler
    // Here we create an event class that has def byte variable that we want to send
    public class MyEventArgs_AntMuxSwitchTo : EventArgs
    {
        /// <summary>
        /// Set only by the constructor; readonly keeps it fixed afterwards.
        /// </summary>
        public readonly byte AntMuxSwitchTo;  //< read only byte variable

        public MyEventArgs_AntMuxSwitchTo(byte bAntMuxSwitchToRec)
        {
            AntMuxSwitchTo = bAntMuxSwitchToRec;
        }
    }
    #endregion

    #region delegate Delegate_ControlDataSourceLoaded_EventHandler
    /// <summary>
    /// Carries no data, so handlers learn nothing from e beyond its type.
    /// </summary>
    public class MyEventArgsBssidInfos : EventArgs
    {
        public MyEventArgsBssidInfos()
            : base()
        {
        }
    }
    public delegate void deltype04(object sender, MyEventArgsBssidInfos e);
    /// <summary>
    /// Like Callback_BssidListScanCompleted2, this takes two Int64 parameters. It takes a sender
    /// and MyEventArgsBssidInfos instead of an ArrayList, though, so that callback cannot be bound
    /// to it directly.
    /// </summary>
    public delegate void deltype05(object sender, MyEventArgsBssidInfos e, Int64 lParam1, Int64 lParam2);
    #endregion

    #region delegate Delegate_UpdateSplash
    /// <summary>
    /// Despite its name it holds no int array, only two progress bar argument fields that callers
    /// fill in.
    /// </summary>
    public class MyEventArgsIntArray : EventArgs
    {
        public ProgressBarIndicatorEventArgs NdisuioProgressBar;
        public ProgressBarIndicatorEventArgs WlanapiProgressBar;
    }
    public delegate void deltype06(MyEventArgsIntArray e);
    #endregion

    #region delegate Delegate_Callback_WmCopyData
    /// <summary>
    /// These signatures match Callback_WmCopyData, Callback_WmCopyData2 and Callback_WmCopyData3 in
    /// IScannerCallbacks.
    /// </summary>
    public delegate void deltype07(InteropDataType eInteropDataType, float[] afScannedFrequencies, int[] aiSignalStrengths, int iNElems);
    public delegate void deltype08(InteropDataType eInteropDataType, int[] aiChannelValues, int iNElems);
    public delegate void deltype09(InteropDataType eInteropDataType, int iValue);
    #endregion
}
