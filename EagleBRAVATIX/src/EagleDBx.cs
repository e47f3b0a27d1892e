/*
 * Hosts the start-up, data-acquisition control and shutdown logic for the scanning engine, inside
 * a small Windows Forms user control whose shared state lives in static fields. SimpleOpen (or
 * Open_ThreadSafe from any thread) creates the DataFiles folder, builds the global and engine
 * objects, reads the per-application INI file, runs a security check or engine initializer, shows
 * the matching splash form, starts the message-polling thread and calls InitEagleEngine. For most
 * applications InitEagleEngine hands the long wait for engine readiness to a BackgroundWorker, and
 * OnCompleted turns a failed or cancelled run into HandleResult_InitEagleEngine. StartDaq and
 * StopDaq toggle acquisition through the shared Globals.PauseAnalyzerScanning flag, SoftReset
 * repeats initialization synchronously, and Close stops the engine and the polling thread. Exit
 * requests always go back through NotifyClient_ExitApp to the stored ClientForm.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Threading;
using System.IO;
using System.ComponentModel;

using ComponentFactory.Krypton.Toolkit;

using CalvaTro;
using EvvaVel;
using WifiBRAVATIX;
using ControlsBRAVATIX;

using System.Net.NetworkInformation;

using System.Threading;
using System.Drawing;

using MyEncryption;

namespace EagleBRAVATIX
{
    public partial class EagleDBx : UserControl
    {
        /// <summary>
        /// Re-entry guard for timerMaster_Tick; while it is true a new tick returns at once.
        /// </summary>
        private static bool s_bCurrentlyInside_timerMaster = false;

        /// <summary>
        /// Backing field for Supports80211a; it stays false until OnDoWork asks the engine after a
        /// successful initialization and stores the answer.
        /// </summary>
        protected static bool m_bSupports80211a = false;
        public static bool Supports80211a
        {
            set { m_bSupports80211a = value; }
            get { return m_bSupports80211a; }
        }

        /// <summary>
        /// Backing field for CurrentEagleMode; StartDaq reads it to choose between the 24x and 5x
        /// acquisition calls and defaults to the 24x mode.
        /// </summary>
        protected static EagleMode m_bCurrentEagleMode = EagleMode.Eagle24xMode;
        public static EagleMode CurrentEagleMode
        {
            set { m_bCurrentEagleMode = value; }
            get { return m_bCurrentEagleMode; }
        }

        public static bool m_bIsFormClosing = false;
        /// <summary>
        /// Writing through this property keeps the local flag and
        /// CalvaTro.DataGlobals.IsFormClosing in step; assigning the public field m_bIsFormClosing
        /// directly updates only the local copy.
        /// </summary>
        public static bool IsFormClosing
        {
            set 
            { 
                m_bIsFormClosing = value;
                CalvaTro.DataGlobals.IsFormClosing = value;
            }
            get { return m_bIsFormClosing; }
        }
        
        /// <summary>
        /// Form that receives exit requests from NotifyClient_ExitApp; while it is null those
        /// requests are dropped.
        /// </summary>
        static private CalvaTro.ScannerForm m_formClient = null;
        public static CalvaTro.ScannerForm ClientForm
        {
            set { m_formClient = value; }
            get { return m_formClient; }
        }

        /// <summary>
        /// Status callback stored by SimpleOpen and passed on to the registration security check.
        /// </summary>
        static private deltype01 m_callbackInitializationStatus = null;
        public static deltype01 Callback_InitializationStatus
        {
            set { m_callbackInitializationStatus = value; }
            get { return m_callbackInitializationStatus; }
        }

        /// <summary>
        /// Static, so it holds whichever EagleDBx instance was constructed last.
        /// </summary>
        static private EagleDBx m_controlParent = null;
        public static EagleDBx ParentControl
        {
            set { m_controlParent = value; }
            get { return m_controlParent; }
        }

        static private WifiInfo m_OurWifiInfo = null;
        public static WifiInfo OurWifiInfo
        {
            set { m_OurWifiInfo = value; }
            get { return m_OurWifiInfo; }
        }

        /// <summary>
        /// Non-null once the message-polling thread has been started; SimpleOpen starts a thread
        /// only while this is null, and TerminatePollForMessagesThread clears it so a later open
        /// can start a new one.
        /// </summary>
        static private ThreadProcWrapper_PollForMessages m_threadWrapper = null;

        public static System.Threading.Thread m_thdPollForMessages = null;

        /// <summary>
        /// These engine and global references are shared by every instance and replaced each time
        /// InitGlobals runs, so InitGlobals must run before InitEagleEngine or SoftResetEagleEngine
        /// use m_oEagleEngine.
        /// </summary>
        public static Globals m_oGlobals = null;
        public static DataGlobals m_oDataGlobals = null;
        public static IfxEagleEngine m_oEagleEngine = null;
        public static IfxW32N55 m_oW32N55IfxEngine = null;
        static Authorizor m_oAuthorizor = null;

        /// <summary>
        /// Upper bound for the readiness wait loops: 150 * 1000 = 150000 ms, that is 150 seconds.
        /// It is public and not readonly, so other code can change the timeout.
        /// </summary>
        public static int MAX_ELAPSED_MSEC_INITEAGLEENGINE_BEFORE_FAIL = 150 * 1000;  //milliseconds

        /// <summary>
        /// Delegates bound to the static EventHandler of each splash form; the wait loops pass them
        /// to Control.Invoke so the handler runs on the thread that owns that splash window.
        /// </summary>
        private FormEventHandlerDelegate Splash2EventHandler = new FormEventHandlerDelegate(frmSplash2.EventHandler);
        private FormEventHandlerDelegate Splash3EventHandler = new FormEventHandlerDelegate(frmSplash3.EventHandler);
        private FormEventHandlerDelegate Splash4EventHandler = new FormEventHandlerDelegate(frmSplash4.EventHandler);
        private FormEventHandlerDelegate SplashMinimalEventHandler = new FormEventHandlerDelegate(frmSplashMinimal.EventHandler);

        // Constructor 
        public EagleDBx()
        {
            // If ThisAssembly.Instance is null the constructor returns before InitializeComponent
            // and handler registration, yet the finally block still writes the end-of-constructor
            // log line.
            try
            {
                if (ThisAssembly.Instance == null)
                {
                    return;
                }

                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Begin: EagleDBx contructor");

                InitializeComponent();

                MyTimer mt = MyTimer.Instance;
                // Registers timerMaster_Tick with the shared CalvaTro timer, so every constructed
                // instance adds its own handler.
                CalvaTro.MyTimer.AddHandler(new TimerDelegate_OnTimedEventHandler(this.timerMaster_Tick));

                OurWifiInfo = WifiInfo.Instance;

                // Checks the raw Ethernet layer; the exit request only takes effect if ClientForm
                // was already set by an earlier open, because NotifyClient_ExitApp ignores a null
                // form.
                if (!CalvaTro.MyRawEther.IsAllOkay)
                    NotifyClient_ExitApp();

                ParentControl = this;
            }
            catch (System.Exception )
            {
            }
            finally
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "End: EagleDBx contructor");
            }
        }

        /// <summary>
        /// Same start-up as the parameterless constructor, except that the Wi-Fi info singleton and
        /// the raw Ethernet check are used only when bUseWLANInfo is true.
        /// </summary>
        public EagleDBx(Boolean bUseWLANInfo)
        {
            try
            {
                if (ThisAssembly.Instance == null)
                {
                    return;
                }

                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Begin: EagleDBx contructor");

                InitializeComponent();

                MyTimer mt = MyTimer.Instance;
                CalvaTro.MyTimer.AddHandler(new TimerDelegate_OnTimedEventHandler(this.timerMaster_Tick));

                // When false, OurWifiInfo keeps whatever value an earlier construction stored, or
                // null.
                if (bUseWLANInfo)
                {
                    OurWifiInfo = WifiInfo.Instance;

                    if (!CalvaTro.MyRawEther.IsAllOkay)
                        NotifyClient_ExitApp();
                }
                
                ParentControl = this;
            }
            catch (System.Exception )
            {
            }
            finally
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "End: EagleDBx contructor");
            }
        }

        /// <summary>
        /// Signature of the splash forms' static EventHandler methods, used by the
        /// Splash*EventHandler fields.
        /// </summary>
        private delegate Int32 FormEventHandlerDelegate(CalvaTro.EventHandlerCode eCode);

        /// <summary>
        /// Entry point for callers on any thread: it returns false when formClient is null or
        /// disposed, otherwise runs SimpleOpen on the form's UI thread.
        /// </summary>
        public Boolean Open_ThreadSafe(WhichAppIsRunning eWhichAppIsRunning, Boolean bAppSupportsDemoMode, ScannerForm formClient)
        {
            Boolean bResult = false;

            if (formClient == null || formClient.IsDisposed)
                return false;

            // Called from a worker thread, the call is re-queued with BeginInvoke and returns
            // false at once; the real result of the queued SimpleOpen is not passed back to this
            // caller.
            if (formClient.InvokeRequired)
            {
                formClient.BeginInvoke(new deltypeEagleOpen(this.Open_ThreadSafe), new object[] { eWhichAppIsRunning, bAppSupportsDemoMode, formClient });
                return false;
            }

            try
            {
                // SimpleOpen clears ClientForm; the client form is kept for the later exit requests.
                bResult = SimpleOpen(eWhichAppIsRunning, bAppSupportsDemoMode, Callback_InitializationStatus);
                ClientForm = formClient;
            }
            catch (System.Exception)
            {
            }

            return bResult;
        }

        /// <summary>
        /// Runs the whole open sequence on the calling thread and returns true once all steps ran;
        /// a failed engine start is reported through HandleResult_InitEagleEngine, not through the
        /// return value, and false comes only from a failed security check or an exception.
        /// </summary>
        public Boolean SimpleOpen(WhichAppIsRunning eWhichAppIsRunning, Boolean bAppSupportsDemoMode, deltype01 callbackInitializationStatus)
        {
            try
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Begin: EagleDBx::Open");

                ClientForm = null;
                Callback_InitializationStatus = callbackInitializationStatus;

                // Creates the DataFiles folder under the start-up path; CreateDirectory does
                // nothing when the folder already exists.
                Directory.CreateDirectory(Application.StartupPath + "\\DataFiles");

                // InitGlobals must come before InitINI and InitEagleEngine, which rely on the
                // engine objects and on Authorizor.TheRunningApp that InitINI sets.
                InitGlobals();

                InitINI(eWhichAppIsRunning);

                RegistrationCode rc = new RegistrationCode();

                // Read after InitINI, because InitINI is what assigns Authorizor.TheRunningApp.
                DataGlobals.ThisApp = Authorizor.TheRunningApp;

                // When debug logging is on, the previous default log file is deleted and both
                // native modules are pointed at the base log name.
                if (DataGlobals.DebugLogFile)
                {
                    String sDirBaseDebugLogFile = DebugLogger.GetBaseLogFileName();
                    String sDirDebugLogFile = DebugLogger.GetDefaultLogFileName();

                    if (File.Exists(sDirDebugLogFile))
                        File.Delete(sDirDebugLogFile);

                    DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Initialize DebugLogger for EagleEngine module");
                    IfxEagleEngine.eagle_EnableDebugLogFile(1, sDirBaseDebugLogFile);

                    DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Initialize DebugLogger for W32N55ifx module");
                    IfxW32N55.w32n55ifx_EnableDebugLogFile(1, sDirBaseDebugLogFile);
                }

                // This switch uses the caller's eWhichAppIsRunning, while the splash switch below
                // uses Authorizor.TheRunningApp as set by InitINI.
                switch (eWhichAppIsRunning)
                {
                    case WhichAppIsRunning.WifiGauge:
                        IfxEagleEngine.ThisInstance.ExecInitializer();
                        IfxW32N55.ThisInstance.EnumInfo_Dump();

                        // Connection names are set on the adapter enumerator first, then the names
                        // and their count are handed to the engine.
                        IfxW32N55.ThisInstance.EnumInfo_SetConnectionNamesOf80211Adapters();
                        IfxEagleEngine.SetConnectionNames(DataGlobals.ConnectionNamesOf80211Adapters, (int)DataGlobals.Count_80211Adapters);

                        break;

                    case WhichAppIsRunning.GenericApp:
                        IfxEagleEngine.ThisInstance.ExecInitializer();
                        IfxW32N55.ThisInstance.EnumInfo_Dump();

                        break;

                    // Every application other than WifiGauge and GenericApp must pass the
                    // registration security check; a failure returns false before any splash or
                    // thread is started.
                    default:
                        DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Begin: Perform Security Check");

                        if (!rc.PerformSecurityCheck(Callback_InitializationStatus, null))
                        {
                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "*** ERROR: Perform Security Check failed");

                            return false;
                        }

                        DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "End: Perform Security Check");

                        break;
                }

                // Example: an application value that InitINI does not list passes the security
                // check above, InitINI maps it to WifiEagle, and this switch shows frmSplash3;
                // AirQT keeps its own value and falls to the default frmSplash2 branch.
                switch (Authorizor.TheRunningApp)
                {
                    case WhichAppIsRunning.WifiEagle:
                        {
                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Show splash screen");

                            DataGlobals.CurrentSplashForm = frmSplash3.Instance;

                            IfxEagleEngine.CurrentSplashScreen((UInt32)frmSplash3.Instance.Handle);

                            // In demo mode the splash shows fixed simulation text instead of the
                            // registered adapter's name, service and MAC address.
                            if (ScannerControl.UserWishesToUseDemoMode == true)
                            {
                                frmSplash3.Instance.DeviceName = "Device Name:  Simulation Mode";
                                frmSplash3.Instance.ServiceName = "Service Name: \\DEVICE\\Simulator";
                                frmSplash3.Instance.MACAddress = "MAC Address:  00-00-00-00-00-00";
                            }
                            else
                            {
                                frmSplash3.Instance.DeviceName = "Device Name:  " + RegistrationCode.ActiveDeviceName;
                                frmSplash3.Instance.ServiceName = "Service Name: \\DEVICE\\" + RegistrationCode.ActiveServiceName;
                                frmSplash3.Instance.MACAddress = "MAC Address:  " + RegistrationCode.ActiveMACAddress;
                            }

                            frmSplash3.ShowSplash();

                            break;
                        }

                    case WhichAppIsRunning.WifiGauge:
                        {
                            DataGlobals.CurrentSplashForm = frmSplash4.Instance;

                            IfxEagleEngine.CurrentSplashScreen((UInt32)frmSplash4.Instance.Handle);

                            frmSplash4.ShowSplash();

                            break;
                        }

                    case WhichAppIsRunning.VeraLink:
                    case WhichAppIsRunning.AirHORNCtrlDriver:
                        {
                            DataGlobals.CurrentSplashForm = frmSplashMinimal.Instance;

                            IfxEagleEngine.CurrentSplashScreen((UInt32)frmSplashMinimal.Instance.Handle);

                            frmSplashMinimal.Instance.DeviceName = "Device Name:  " + RegistrationCode.ActiveDeviceName;
                            frmSplashMinimal.Instance.ServiceName = "Service Name: \\DEVICE\\" + RegistrationCode.ActiveServiceName;
                            frmSplashMinimal.Instance.MACAddress = "MAC Address:  " + RegistrationCode.ActiveMACAddress;

                            frmSplashMinimal.ShowSplash();

                            break;
                        }

                    // These applications show no splash, so DataGlobals.CurrentSplashForm keeps
                    // its previous value.
                    case WhichAppIsRunning.IMMITest:
                    case WhichAppIsRunning.GenericApp:
                    case WhichAppIsRunning.PacCapTransmitter:
                        {
                            break;
                        }

                    default:
                        {
                            DataGlobals.CurrentSplashForm = frmSplash2.Instance;

                            IfxEagleEngine.CurrentSplashScreen((UInt32)frmSplash2.Instance.Handle);

                            if (ScannerControl.UserWishesToUseDemoMode == true)
                            {
                                frmSplash2.Instance.DeviceName = "Device Name:  Simulation Mode";
                                frmSplash2.Instance.ServiceName = "Service Name: \\DEVICE\\Simulator";
                                frmSplash2.Instance.MACAddress = "MAC Address:  00-00-00-00-00-00";
                            }
                            else
                            {
                                frmSplash2.Instance.DeviceName = "Device Name:  " + RegistrationCode.ActiveDeviceName;
                                frmSplash2.Instance.ServiceName = "Service Name: \\DEVICE\\" + RegistrationCode.ActiveServiceName;
                                frmSplash2.Instance.MACAddress = "MAC Address:  " + RegistrationCode.ActiveMACAddress;
                            }

                            frmSplash2.ShowSplash();

                            break;
                        }
                }

                try
                {
                    // The polling thread is started only once; a second open reuses the running
                    // thread, and start errors are swallowed.
                    if (m_threadWrapper == null)
                    {
                        m_threadWrapper = new ThreadProcWrapper_PollForMessages(new object[] { "none" });
                        m_thdPollForMessages = new Thread(new ThreadStart(m_threadWrapper.ThreadProc));
                        m_thdPollForMessages.Start();
                    }
                }
                catch (System.Exception)
                {
                }

                // A failed engine start shows the per-application failure handling; for most
                // applications InitEagleEngine returns true after starting the background wait, so
                // later failures arrive through OnCompleted instead.
                if (!InitEagleEngine())
                    HandleResult_InitEagleEngine(false);
                else
                {
                    DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "EagleDBx::Open: InitEagleEngine succeeded");
                }

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "End: EagleDBx::Open");
            }
        }

        /// <summary>
        /// Re-initializes the engine synchronously; on failure it hides the splash, may show the
        /// failure dialog and may request application exit, and returns false.
        /// </summary>
        public Boolean SoftReset()
        {
            try
            {
                // Acquisition is paused before the engine is reset.
                IfxEagleEngine.PauseEagleEngineDAQ(0);

                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Begin: EagleDBx::SoftReset");

                if (!SoftResetEagleEngine())
                {
                    // frmSplash2 is hidden for every application except IMMITest,
                    // PacCapTransmitter and GenericApp; the failure dialog is shown for all except
                    // WifiGauge.
                    if (Authorizor.TheRunningApp != WhichAppIsRunning.IMMITest &&
                        Authorizor.TheRunningApp != WhichAppIsRunning.PacCapTransmitter &&
                        Authorizor.TheRunningApp != WhichAppIsRunning.GenericApp)
                    {
                        frmSplash2.HideSplash();
                    }

                    if (Authorizor.TheRunningApp != WhichAppIsRunning.WifiGauge)
                    {
                        frmFailedToInitializeDevice fi = new frmFailedToInitializeDevice();
                        fi.ShowDialog();
                    }

                    // WifiEagle and WifiGauge stay open after a failed reset; every other
                    // application also asks the client form to exit.
                    switch (Authorizor.TheRunningApp)
                    {
                        case WhichAppIsRunning.WifiEagle:
                        case WhichAppIsRunning.WifiGauge:
                            return false;

                        default:
                            NotifyClient_ExitApp();
                            return false;
                    }
                }
                
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "EagleDBx::Open: InitEagleEngine succeeded");

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "End: EagleDBx::Open");
            }
        }


        /// <summary>
        /// Shutdown order: flag the engine as closing, pause acquisition, terminate the engine,
        /// then stop the polling thread.
        /// </summary>
        public Boolean Close()
        {
            IfxEagleEngine.SetIsAppClosing(1);
            IfxEagleEngine.PauseEagleEngineDAQ(0);

            IfxEagleEngine IfxEngine = IfxEagleEngine.ThisInstance;
            IfxEngine.ExecTerminate();

            TerminatePollForMessagesThread();

            // Blocks the calling thread for one second before returning; always returns true.
            Thread.Sleep(1000);

            return true;
        }

        /// <summary>
        /// Starts acquisition only for WifiEagle and WifiGauge; for any other running application
        /// the call does nothing.
        /// </summary>
        public void StartDaq()
        {
            switch (Authorizor.TheRunningApp)
            {
                case WhichAppIsRunning.WifiEagle:
                    // A zero result from CompareHashes ends the WifiEagle path with a message box
                    // and an exit request, and no acquisition is started.
                    if (0 == IfxEagleEngine.CompareHashes())
                    {
                        System.Windows.Forms.MessageBox.Show("Invalid Registration Code -- could not start transmission.\n\nThe application will now exit...\n",
                            "Invalid Registration Code", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                        NotifyClient_ExitApp();

                        break;
                    }

                    Globals.SelectedChannel = -1;

                    // StartDaq and StopDaq share this flag: acquisition starts only when scanning
                    // is paused, so calling StartDaq twice starts it once, and StopDaq pauses only
                    // when scanning is running.
                    if (Globals.PauseAnalyzerScanning)
                    {
                        Globals.PauseAnalyzerScanning = false;

                        if (CurrentEagleMode == EagleMode.Eagle24xMode)
                        {
                            if (ScannerControl.UserWishesToUseDemoMode == true)
                            {
                                IfxEagleEngine.RunDataAcquisitionSimulatorMode_24x(1);
                                break;
                            }
                            IfxEagleEngine.RunDataAcquisition24xMode(1);
                            break;
                        }

                        if (CurrentEagleMode == EagleMode.Eagle5xMode)
                        {
                            if (ScannerControl.UserWishesToUseDemoMode == true)
                            {
                                IfxEagleEngine.RunDataAcquisitionSimulatorMode_5x(36);
                                break;
                            }
                            IfxEagleEngine.RunDataAcquisition5xMode(36);
                            break;
                        }
                    }

                    break;

                // WifiGauge starts its own mode with no hash check and no pause-flag test.
                case WhichAppIsRunning.WifiGauge:
                    {
                        IfxEagleEngine.RunWifiGaugeMode();

                        break;
                    }
            }
        }

        /// <summary>
        /// Clears the channel selection and pauses acquisition only if it is not already paused.
        /// </summary>
        public void StopDaq()
        {
            Globals.SelectedChannel = -1;

            if (!Globals.PauseAnalyzerScanning)
            {
                Globals.PauseAnalyzerScanning = true;
                IfxEagleEngine.PauseEagleEngineDAQ(0);
            }
        }

        /// <summary>
        /// Sets the closing flag through IsFormClosing so the CalvaTro copy is updated too, before
        /// the designer components are released.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            IsFormClosing = true;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EagleDBx));
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.worker_WaitForTransmissions = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // worker
            // 
            this.worker_WaitForTransmissions.WorkerReportsProgress = true;
            this.worker_WaitForTransmissions.WorkerSupportsCancellation = true;
            // 
            // colorDialog1
            // 
            // 
            // EagleDBx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.DoubleBuffered = true;
            this.Name = "EagleDBx";
            this.Size = new System.Drawing.Size(111, 84);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.ComponentModel.BackgroundWorker worker_WaitForTransmissions;


        #region Background Thread Code

        /// <summary>
        /// Wires the work, completion and progress handlers onto the worker and enables progress
        /// and cancellation; InitEagleEngine calls it right before RunWorkerAsync.
        /// </summary>
        private void InitializeBackgroundWorker_WaitForTransmissionsToBeginWorking(BackgroundWorker bkgWorker)
        {
            bkgWorker.DoWork += new DoWorkEventHandler(OnDoWork);
            bkgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnCompleted);
            bkgWorker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);

            bkgWorker.WorkerReportsProgress = true;
            bkgWorker.WorkerSupportsCancellation = true;
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs when OnDoWork ends; an error shows its message, while a cancellation or a false
        /// result goes to HandleResult_InitEagleEngine.
        /// </summary>
        private void OnCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Error and Cancelled are tested before Result, because BackgroundWorker throws
                // when Result is read after an error or a cancellation.
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message.ToString());
                }
                else if (e.Cancelled)
                {
                    HandleResult_InitEagleEngine(false);
                }
                else
                {
                    if ((bool)e.Result == false)
                    {
                        HandleResult_InitEagleEngine(false);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Failure handling per application when bResult is false; a true result does nothing.
        /// </summary>
        private void HandleResult_InitEagleEngine(Boolean bResult)
        {
            frmFailedToInitializeDevice fi = new frmFailedToInitializeDevice();

            if (!bResult)
            {
                switch (Authorizor.TheRunningApp)
                {
                    case WhichAppIsRunning.IMMITest:
                    case WhichAppIsRunning.GenericApp:
                    case WhichAppIsRunning.PacCapTransmitter:
                        {
                            fi.ShowDialog();

                            NotifyClient_ExitApp();

                            break;
                        }

                    case WhichAppIsRunning.AirHORN:
                    case WhichAppIsRunning.WifiCopper:
                    case WhichAppIsRunning.AirHornDbx:
                        {
                            frmSplash2.HideSplash();

                            fi.ShowDialog();

                            NotifyClient_ExitApp();
                            break;
                        }

                    case WhichAppIsRunning.VeraLink:
                    case WhichAppIsRunning.AirHORNCtrlDriver:
                        {
                            frmSplashMinimal.HideSplash();

                            fi.ShowDialog();

                            NotifyClient_ExitApp();

                            break;
                        }

                    // WifiEagle hides both splash forms and shows the failure dialog but does not
                    // request exit.
                    case WhichAppIsRunning.WifiEagle:
                        {
                            frmSplash2.HideSplash();
                            frmSplash3.HideSplash();

                            fi.ShowDialog();

                            break;
                        }

                    // WifiGauge only hides its splash forms: no dialog and no exit request.
                    case WhichAppIsRunning.WifiGauge:
                        {
                            frmSplash2.HideSplash();
                            frmSplash4.HideSplash();

                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }
        }

       
        /// <summary>
        /// Worker body: starts the engine's init mode for the running application and, for most
        /// applications, polls Globals.IsAirhornInitCompleted until it turns true or the timeout
        /// runs out; Result is true only on success.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs doWorkArgs)
        {
            DateTime dtMasterMaxStartTime = System.DateTime.Now;
            // Starts near zero and is recomputed from dtMasterMaxStartTime after each poll, which
            // drives the loop's exit test.
            TimeSpan tsDeltaMaster = System.DateTime.Now - System.DateTime.Now;

            BackgroundWorker bw = sender as BackgroundWorker;

            try
            {
                switch (Authorizor.TheRunningApp)
                {
                    // IMMITest and PacCapTransmitter only start their test mode; they do not wait
                    // for the completion flag.
                    case WhichAppIsRunning.IMMITest:
                        {
                            IfxEagleEngine.SetIsIMMIApplication(1);
                            
                            if (!m_oEagleEngine.RunIMMITestMode(101))
                            {
                                doWorkArgs.Cancel = true;
                                doWorkArgs.Result = false;

                                return;
                            }

                            break;
                        }

                    case WhichAppIsRunning.PacCapTransmitter:
                        {
                            IfxEagleEngine.SetIsIMMIApplication(1);

                            if (!m_oEagleEngine.RunPacCapTestMode(101))
                            {
                                doWorkArgs.Cancel = true;
                                doWorkArgs.Result = false;

                                return;
                            }

                            break;
                        }

                    // These applications start the init mode and then wait for the engine to
                    // report completion through Globals.IsAirhornInitCompleted.
                    case WhichAppIsRunning.AirHORN:
                    case WhichAppIsRunning.WifiEagle:
                    case WhichAppIsRunning.WifiCopper:
                    case WhichAppIsRunning.AirHornDbx:
                    case WhichAppIsRunning.VeraLink:
                    case WhichAppIsRunning.AirHORNCtrlDriver:
                        {
                            Boolean bInitCompleted = false;

                            IfxEagleEngine.SetIsIMMIApplication(1);

                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "InitEagleEngine: Begin RunInitMode");

                            if (!m_oEagleEngine.RunInitMode())
                            {
                                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "InitEagleEngine: *** ERROR: RunInitMode failed");
                                
                                doWorkArgs.Cancel = true;
                                doWorkArgs.Result = false;

                                return;
                            }

                            // Each pass checks for cancellation, then the completion flag, then
                            // sleeps 100 ms and pings the splash; with the 150000 ms limit that is
                            // roughly 1500 passes before a timeout.
                            do
                            {
                                if (bw.CancellationPending == true)
                                {
                                    doWorkArgs.Cancel = true;
                                    doWorkArgs.Result = false;
                                    
                                    return;
                                }

                                if (Globals.IsAirhornInitCompleted == true)
                                {
                                    bInitCompleted = true;
                                    break;
                                }

                                Thread.Sleep(100);

                                switch (Authorizor.TheRunningApp)
                                {
                                    case WhichAppIsRunning.AirHORN:
                                    case WhichAppIsRunning.WifiCopper:
                                    case WhichAppIsRunning.AirHornDbx:
                                        {
                                            // Control.Invoke is synchronous, so the worker waits
                                            // until the splash form's UI thread has run the
                                            // handler.
                                            frmSplash2.Instance.Invoke(Splash2EventHandler, new Object[] { 0 });

                                            break;
                                        }

                                    case WhichAppIsRunning.VeraLink:
                                    case WhichAppIsRunning.AirHORNCtrlDriver:
                                        {
                                            frmSplashMinimal.Instance.Invoke(SplashMinimalEventHandler, new Object[] { 0 });

                                            break;
                                        }

                                    case WhichAppIsRunning.WifiEagle:
                                        {
                                            frmSplash3.Instance.Invoke(Splash3EventHandler, new Object[] { 0 });

                                            break;
                                        }

                                    default:
                                        {
                                            doWorkArgs.Cancel = true;
                                            doWorkArgs.Result = false;

                                            return;
                                        }
                                }

                                tsDeltaMaster = System.DateTime.Now - dtMasterMaxStartTime;

                            } while (tsDeltaMaster.TotalMilliseconds < MAX_ELAPSED_MSEC_INITEAGLEENGINE_BEFORE_FAIL);

                            // On timeout the engine is flagged as closing, the splash is sent a
                            // no-op event, a message box is shown from the worker thread, and the
                            // run ends as cancelled.
                            if (!bInitCompleted)
                            {
                                IfxEagleEngine.SetIsAppClosing(1);

                                switch (Authorizor.TheRunningApp)
                                {
                                    case WhichAppIsRunning.AirHORN:
                                    case WhichAppIsRunning.WifiCopper:
                                    case WhichAppIsRunning.AirHornDbx:
                                        {
                                            frmSplash2.Instance.Invoke(Splash2EventHandler, new Object[] { EventHandlerCode.eEventHandlerNOP });

                                            break;
                                        }

                                    case WhichAppIsRunning.VeraLink:
                                    case WhichAppIsRunning.AirHORNCtrlDriver:
                                        {
                                            frmSplashMinimal.Instance.Invoke(SplashMinimalEventHandler, new Object[] { EventHandlerCode.eEventHandlerNOP });

                                            break;
                                        }

                                    case WhichAppIsRunning.WifiEagle:
                                        {
                                            frmSplash3.Instance.Invoke(Splash3EventHandler, new Object[] { EventHandlerCode.eEventHandlerNOP });

                                            break;
                                        }

                                    default:
                                        {
                                            doWorkArgs.Cancel = true;
                                            doWorkArgs.Result = false;

                                            return;
                                        }
                                }

                                System.Windows.Forms.MessageBox.Show("\nSorry -- the application failed to initialize (ErrCode=0x80000501).  For assistance in resolving this problem, please contact us at support@vendor.example.\n\nThe application will now exit...\n\n",
                                        "ERROR -- Failed to initialize", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                                doWorkArgs.Cancel = true;
                                doWorkArgs.Result = false;

                                return;
                            }

                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "InitEagleEngine: End RunInitMode");

                            // After success the splash is sent a no-op event before the 802.11a
                            // support query and the timer's completion flag are set.
                            switch (Authorizor.TheRunningApp)
                            {
                                case WhichAppIsRunning.AirHORN:
                                case WhichAppIsRunning.WifiCopper:
                                case WhichAppIsRunning.AirHornDbx:
                                    {
                                        frmSplash2.Instance.Invoke(Splash2EventHandler, new Object[] { EventHandlerCode.eEventHandlerNOP });

                                        break;
                                    }

                                case WhichAppIsRunning.VeraLink:
                                case WhichAppIsRunning.AirHORNCtrlDriver:
                                    {
                                        frmSplashMinimal.Instance.Invoke(SplashMinimalEventHandler, new Object[] { EventHandlerCode.eEventHandlerNOP });

                                        break;
                                    }

                                case WhichAppIsRunning.WifiEagle:
                                    {
                                        frmSplash3.Instance.Invoke(Splash3EventHandler, new Object[] { EventHandlerCode.eEventHandlerNOP });

                                        break;
                                    }

                                default:
                                    {
                                        doWorkArgs.Cancel = true;
                                        doWorkArgs.Result = false;

                                        return;
                                    }
                            }

                            // Any nonzero answer from the engine counts as 802.11a support.
                            if (IfxEagleEngine.Supports80211A() == 0)
                                Supports80211a = false;
                            else
                                Supports80211a = true;

                            CalvaTro.MyTimer.IsIMMIInitializationCompleted = true;

                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "InitEagleEngine: Initialization completed");

                            break;
                        }

                    // WifiGauge uses the minimal init mode and polls once per second, so about 150
                    // checks fit in the 150-second limit, and no splash is updated.
                    case WhichAppIsRunning.WifiGauge:
                        {
                            Boolean bInitCompleted = false;

                            IfxEagleEngine.RunMinimalInitMode();
                            
                            do
                            {
                                if (bw.CancellationPending == true)
                                {
                                    doWorkArgs.Cancel = true;
                                    doWorkArgs.Result = false;

                                    return;
                                }

                                if (Globals.IsAirhornInitCompleted == true)
                                {
                                    bInitCompleted = true;
                                    break;
                                }

                                Thread.Sleep(1000);

                                tsDeltaMaster = System.DateTime.Now - dtMasterMaxStartTime;

                            } while (tsDeltaMaster.TotalMilliseconds < MAX_ELAPSED_MSEC_INITEAGLEENGINE_BEFORE_FAIL);

                            if (!bInitCompleted)
                            {
                                System.Windows.Forms.MessageBox.Show("\nSorry -- the application failed to initialize (ErrCode=0x80000501).  For assistance in resolving this problem, please contact us at support@vendor.example.\n\nThe application will now exit...\n\n",
                                        "ERROR -- Failed to initialize", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                                doWorkArgs.Cancel = true;
                                doWorkArgs.Result = false;

                                return;
                            }

                            CalvaTro.MyTimer.IsGaugeInitializationCompleted = true;

                            break;
                        }

                    // Applications not listed above, for example AirQT, run the init mode once
                    // without waiting for the completion flag.
                    default:
                        {
                            if (!m_oEagleEngine.RunInitMode())
                            {
                                doWorkArgs.Cancel = true;
                                doWorkArgs.Result = false;

                                return;
                            }

                            break;
                        }
                }

                // Reached only when no branch returned early; OnCompleted then sees Cancelled
                // false and Result true.
                doWorkArgs.Cancel = false;
                doWorkArgs.Result = true;
            }
            catch (System.Exception)
            {
                doWorkArgs.Cancel = true;
                doWorkArgs.Result = false;
            }
        }

        #endregion Background Thread Code

        /// <summary>
        /// Handler registered on the shared CalvaTro timer; the guard flag keeps a tick from
        /// running again while one is in progress.
        /// </summary>
        private void timerMaster_Tick(Object sender, EventArgs e)
        {
            if (s_bCurrentlyInside_timerMaster)
                return;

            s_bCurrentlyInside_timerMaster = true;

            s_bCurrentlyInside_timerMaster = false;
        }

        /// <summary>
        /// Aborts the polling thread through its wrapper and clears both references so that
        /// SimpleOpen can start a new thread later; exceptions are swallowed.
        /// </summary>
        public void TerminatePollForMessagesThread()
        {
            try
            {
                if (m_threadWrapper != null)
                    m_threadWrapper.Abort();

                m_threadWrapper = null;
                m_thdPollForMessages = null;
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// Fetches the global singletons and creates fresh engine wrapper objects, replacing any
        /// from an earlier call.
        /// </summary>
        public void InitGlobals()
        {
            m_oGlobals = Globals.Instance;

            m_oDataGlobals = DataGlobals.Instance;
            m_oEagleEngine = new IfxEagleEngine();
            m_oW32N55IfxEngine = new IfxW32N55();

            m_oAuthorizor = Authorizor.Instance;
        }

        /// <summary>
        /// Prepares the engine, then for GenericApp finishes synchronously; for other applications
        /// it may stop WZC, restarts the adapter and starts the BackgroundWorker, returning true
        /// before initialization has finished.
        /// </summary>
        public Boolean InitEagleEngine()
        {
            try
            {
                 DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Begin: InitEagleEngine");

                DateTime dtMasterMaxStartTime = System.DateTime.Now;
                TimeSpan tsDeltaMaster = System.DateTime.Now - System.DateTime.Now;

                m_oEagleEngine.ExecInitializer();
                // The engine receives this control's window handle, so the control must have a
                // handle by this point.
                m_oEagleEngine.ExecWinMain(this.Handle);

                switch (Authorizor.TheRunningApp)
                {
                    // GenericApp skips the adapter restart and the background wait; its result
                    // comes straight from InitNONImmi.
                    case WhichAppIsRunning.GenericApp:
                        {
                            if (!IfxEagleEngine.InitNONImmi())
                                return false;

                            break;
                        }

                    default:
                        {
                            // The WZC service is unchecked only outside demo mode, for
                            // applications other than WifiGauge, and when the INI value equals
                            // "stop" ignoring case; failing to uncheck it ends initialization with
                            // false.
                            if ((!ScannerControl.UserWishesToUseDemoMode) &&
                                (DataGlobals.WhatToDoWithWZCService.Equals("stop", System.StringComparison.OrdinalIgnoreCase) == true) &&
                                Authorizor.TheRunningApp != WhichAppIsRunning.WifiGauge)
                            {
                                if (!ToggleWZCService.UncheckWZCService())
                                {
                                    DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "*** ERROR: InitEagleEngine: Failed to uncheck WZC service");

                                    return false;
                                }
                            }
                            
                            if (!ScannerControl.UserWishesToUseDemoMode &&
                                Authorizor.TheRunningApp != WhichAppIsRunning.WifiGauge)
                            {
                                String sAdapter;
                                Boolean bResult = false;

                                // A registered device name selects the restart by name for
                                // IMMITest and the IMMI restart for the others; an empty name
                                // falls to the per-application restart below.
                                sAdapter = RegistrationCode.ActiveDeviceName;
                                if (sAdapter.Length > 0)
                                {
                                    switch (Authorizor.TheRunningApp)
                                    {
                                        case WhichAppIsRunning.IMMITest:
                                            {
                                                bResult = DevMgr.Generic80211_DisableEnableDevice(sAdapter);
                                                break;
                                            }

                                        case WhichAppIsRunning.PacCapTransmitter:
                                            {
                                                bResult = DevMgr.IMMI_DisableEnableDevice();
                                                break;
                                            }

                                        default:
                                            {
                                                bResult = DevMgr.IMMI_DisableEnableDevice();
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    // With an empty device name, only WifiEagle, WifiCopper,
                                    // AirHornDbx and AirHORN have a restart call; for example
                                    // VeraLink leaves bResult false, which shows the failure
                                    // dialog and returns false.
                                    switch (Authorizor.TheRunningApp)
                                    {
                                        case WhichAppIsRunning.WifiEagle:
                                            {
                                                bResult = DevMgr.WifiEagle_DisableEnableDevice();
                                                break;
                                            }

                                        case WhichAppIsRunning.WifiCopper:
                                            {
                                                // WifiCopper tries its own restart first and falls
                                                // back to the Zydas1211_DisableEnableDevice call
                                                // when that fails.
                                                bResult = DevMgr.WifiCopper_DisableEnableDevice();
                                                if (!bResult)
                                                {
                                                    bResult = DevMgr.Zydas1211_DisableEnableDevice();
                                                }
                                                break;
                                            }

                                        case WhichAppIsRunning.AirHornDbx:
                                            {
                                                bResult = DevMgr.WifiEagle_DisableEnableDevice();
                                                break;
                                            }

                                        case WhichAppIsRunning.AirHORN:
                                            {
                                                bResult = DevMgr.Zydas1211_DisableEnableDevice();
                                                break;
                                            }
                                    }
                                }

                                if (!bResult)
                                {
                                    if (!bResult)
                                    {
                                        DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "*** ERROR: InitEagleEngine: Failed to jump-start device");
                                    }

                                    frmFailedToDisableEnableDevice fi = new frmFailedToDisableEnableDevice();
                                    fi.ShowDialog();

                                    return false;
                                }
                            }

                            // Scanning is marked paused before the worker starts, so the first
                            // StartDaq after initialization starts acquisition.
                            Globals.PauseAnalyzerScanning = true;

                            this.InitializeBackgroundWorker_WaitForTransmissionsToBeginWorking(worker_WaitForTransmissions);
                            worker_WaitForTransmissions.RunWorkerAsync("Some object");

                            break;
                        }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "End: InitEagleEngine");
            }

            return true;
        }

        /// <summary>
        /// Repeats engine initialization on the calling thread, blocking it while it waits for
        /// completion; false means an init call failed or the 150-second wait ran out.
        /// </summary>
        public Boolean SoftResetEagleEngine()
        {
            try
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "Begin: SoftResetEagleEngine");

                DateTime dtMasterMaxStartTime = System.DateTime.Now;
                TimeSpan tsDeltaMaster = System.DateTime.Now - System.DateTime.Now;

                // Engine 802.11 state is cleaned up before the adapter is restarted and init mode
                // runs again.
                IfxEagleEngine.Cleanup80211();

                switch (Authorizor.TheRunningApp)
                {
                    case WhichAppIsRunning.GenericApp:
                        {
                            if (!IfxEagleEngine.InitNONImmi())
                                return false;

                            break;
                        }

                    default:
                        {
                            if ((!ScannerControl.UserWishesToUseDemoMode) &&
                                (Authorizor.TheRunningApp != WhichAppIsRunning.WifiGauge))
                            {
                                String sAdapter = RegistrationCode.ActiveDeviceName;
                                Boolean bResult = false;

                                if (sAdapter.Length > 0)
                                {
                                    switch (Authorizor.TheRunningApp)
                                    {
                                        case WhichAppIsRunning.IMMITest:
                                            {
                                                bResult = DevMgr.Generic80211_DisableEnableDevice(sAdapter);
                                                break;
                                            }

                                        case WhichAppIsRunning.PacCapTransmitter:
                                            {
                                                bResult = DevMgr.IMMI_DisableEnableDevice();
                                                break;
                                            }

                                        default:
                                            {
                                                bResult = DevMgr.IMMI_DisableEnableDevice();
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    switch (Authorizor.TheRunningApp)
                                    {
                                        case WhichAppIsRunning.WifiEagle:
                                            {
                                                bResult = DevMgr.WifiEagle_DisableEnableDevice();
                                                break;
                                            }

                                        case WhichAppIsRunning.WifiCopper:
                                            {
                                                bResult = DevMgr.WifiCopper_DisableEnableDevice();
                                                if (!bResult)
                                                {
                                                    bResult = DevMgr.Zydas1211_DisableEnableDevice();
                                                }
                                                break;
                                            }

                                        case WhichAppIsRunning.AirHornDbx:
                                            {
                                                bResult = DevMgr.WifiEagle_DisableEnableDevice();
                                                break;
                                            }

                                        case WhichAppIsRunning.AirHORN:
                                            {
                                                bResult = DevMgr.Zydas1211_DisableEnableDevice();
                                                break;
                                            }
                                    }
                                }
                            }

                            // The completion flag is cleared first so the wait loops below only
                            // see a completion reported by this reset.
                            Globals.IsAirhornInitCompleted = false;

                            switch (Authorizor.TheRunningApp)
                            {
                                case WhichAppIsRunning.PacCapTransmitter:
                                    {
                                        if (!m_oEagleEngine.RunPacCapTestMode(101))
                                            return false;

                                        break;
                                    }

                                case WhichAppIsRunning.IMMITest:
                                    {
                                        if (!m_oEagleEngine.RunIMMITestMode(101))
                                            return false;

                                        break;
                                    }

                                case WhichAppIsRunning.WifiEagle:
                                case WhichAppIsRunning.AirHornDbx:
                                case WhichAppIsRunning.WifiCopper:
                                case WhichAppIsRunning.AirHORN:
                                    {
                                        Boolean bInitCompleted = false;

                                        DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "SoftResetEagleEngine: Begin RunInitMode");

                                        if (!m_oEagleEngine.RunInitMode())
                                        {
                                            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "SoftResetEagleEngine: *** ERROR: RunInitMode failed");

                                            return false;
                                        }

                                        // Polls every 100 ms and pings the splash form through
                                        // Control.Invoke, as OnDoWork does, until the completion
                                        // flag is set or 150000 ms have passed.
                                        do
                                        {
                                            if (Globals.IsAirhornInitCompleted == true)
                                            {
                                                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "SoftResetEagleEngine: End RunInitMode");

                                                CalvaTro.MyTimer.IsIMMIInitializationCompleted = true;

                                                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "SoftResetEagleEngine: Initialization completed");

                                                bInitCompleted = true;
                                                break;
                                            }
                                            else
                                            {
                                                Thread.Sleep(100);

                                                switch (Authorizor.TheRunningApp)
                                                {
                                                    case WhichAppIsRunning.AirHORN:
                                                    case WhichAppIsRunning.WifiCopper:
                                                    case WhichAppIsRunning.AirHornDbx:
                                                        {
                                                            frmSplash2.Instance.Invoke(Splash2EventHandler, new Object[] { 0 });

                                                            break;
                                                        }

                                                    case WhichAppIsRunning.VeraLink:
                                                    case WhichAppIsRunning.AirHORNCtrlDriver:
                                                        {
                                                            frmSplashMinimal.Instance.Invoke(SplashMinimalEventHandler, new Object[] { 0 });

                                                            break;
                                                        }

                                                    case WhichAppIsRunning.WifiEagle:
                                                        {
                                                            frmSplash3.Instance.Invoke(Splash3EventHandler, new Object[] { 0 });

                                                            break;
                                                        }

                                                    default:
                                                        {
                                                            return false;
                                                        }
                                                }
                                            }

                                            tsDeltaMaster = System.DateTime.Now - dtMasterMaxStartTime;
                                        } while (tsDeltaMaster.TotalMilliseconds < MAX_ELAPSED_MSEC_INITEAGLEENGINE_BEFORE_FAIL);

                                        if (!bInitCompleted)
                                        {
                                            // The current splash is taken off top-most and hidden
                                            // so it does not stay on top of the error box.
                                            if (DataGlobals.CurrentSplashForm != null)
                                            {
                                                ((Form)DataGlobals.CurrentSplashForm).TopMost = false;
                                                ((Form)DataGlobals.CurrentSplashForm).Visible = false;
                                            }

                                            System.Windows.Forms.MessageBox.Show("\nSorry -- the application failed to re-initialize (ErrCode=0x80000501).  For assistance in resolving this problem, please contact us at support@vendor.example.\n\nThe application will now exit...\n\n",
                                                    "ERROR -- Failed to initialize", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                                            return false;
                                        }

                                        break;
                                    }

                                // WifiGauge reset uses the minimal init mode with one-second
                                // polling and no splash updates.
                                case WhichAppIsRunning.WifiGauge:
                                    {
                                        Boolean bInitCompleted = false;

                                        IfxEagleEngine.RunMinimalInitMode();

                                        do
                                        {
                                            if (Globals.IsAirhornInitCompleted == true)
                                            {
                                                CalvaTro.MyTimer.IsGaugeInitializationCompleted = true;

                                                bInitCompleted = true;
                                                break;
                                            }

                                            Thread.Sleep(1000);

                                            tsDeltaMaster = System.DateTime.Now - dtMasterMaxStartTime;

                                        } while (tsDeltaMaster.TotalMilliseconds < MAX_ELAPSED_MSEC_INITEAGLEENGINE_BEFORE_FAIL);

                                        if (!bInitCompleted)
                                        {
                                            System.Windows.Forms.MessageBox.Show("\nSorry -- the application failed to re-initialize (ErrCode=0x80000501).  For assistance in resolving this problem, please contact us at support@vendor.example.\n\nThe application will now exit...\n\n",
                                                    "ERROR -- Failed to initialize", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                                            return false;
                                        }

                                        break;
                                    }

                                // VeraLink, AirHORNCtrlDriver and other applications not listed
                                // here run the init mode once with no wait.
                                default:
                                    {
                                        if (!m_oEagleEngine.RunInitMode())
                                            return false;

                                        break;
                                    }
                            }

                            // A successful reset leaves scanning paused, so StartDaq must be
                            // called again to resume acquisition.
                            Globals.PauseAnalyzerScanning = true;

                            break;
                        }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "End: SoftResetEagleEngine");
            }

            return true;
        }

        /// <summary>
        /// Maps the application to its INI file name, records it in Authorizor.TheRunningApp, and
        /// loads version and tuning values into DataGlobals and the engine; it returns true on
        /// every path, reporting problems only through message boxes.
        /// </summary>
        public Boolean InitINI(WhichAppIsRunning eWhichAppIsRunning)
        {
            String sFilename = "";
            String sDir;

            switch (eWhichAppIsRunning)
            {
                case WhichAppIsRunning.AirHORN:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "AIRHORN.INI";
                        break;
                    }

                case WhichAppIsRunning.AirHornDbx:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "AIRHORN-DUALBAND.INI";
                        break;
                    }

                case WhichAppIsRunning.WifiCopper:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "WIFICOPPER.INI";
                        break;
                    }
                
                case WhichAppIsRunning.WifiEagle:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "WIFIEAGLE.INI";
                        break;
                    }

                case WhichAppIsRunning.IMMITest:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "IMMITEST.INI";
                        break;
                    }

                case WhichAppIsRunning.PacCapTransmitter:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "PACCAPTRANSMITTER.INI";
                        break;
                    }
                                
                case WhichAppIsRunning.GenericApp:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "GENERICAPP.INI";
                        break;
                    }

                case WhichAppIsRunning.AirQT:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "AIRQT.INI";
                        break;
                    }

                case WhichAppIsRunning.WifiGauge:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "NETSURVEYORPRO.INI";
                        break;
                    }

                case WhichAppIsRunning.AirHORNCtrlDriver:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "AIRHORNCTRL-DRIVER.INI";
                        break;
                    }

                case WhichAppIsRunning.VeraLink:
                    {
                        Authorizor.TheRunningApp = eWhichAppIsRunning;

                        sFilename = "VERALINK.INI";
                        break;
                    }

                // Any value not listed above is recorded as WifiEagle and uses WIFIEAGLE.INI.
                default:
                    {
                        Authorizor.TheRunningApp = WhichAppIsRunning.WifiEagle;

                        sFilename = "WIFIEAGLE.INI";
                        break;
                    }
            }
            
            // The INI file is looked up in the executable's folder; when it is absent a message
            // box is shown and every DataGlobals value keeps its default.
            sDir = Path.GetDirectoryName(Application.ExecutablePath);
            sDir = sDir + "\\" + sFilename;
            if (File.Exists(sDir))
            {
                try
                {
                    IniFile myIni = new IniFile(sFilename);
                    String sMajor, sMinor, sBuild;
                    String sAppVersionString = "1.0.8000";
                    String sWZCServiceCheckbox;

                    sMajor = myIni.IniReadValue("Version", "Major");
                    sMinor = myIni.IniReadValue("Version", "Minor");
                    sBuild = myIni.IniReadValue("Version", "Build");

                    // The version string is built only when all three parts are present, for
                    // example 2, 1 and 45 give "2.1.45"; otherwise "1.0.8000" is used.
                    if ((sMajor.Length > 0) && (sMinor.Length > 0) && (sBuild.Length > 0))
                    {
                        sAppVersionString = String.Format("{0}.{1}.{2}", sMajor, sMinor, sBuild);
                    }

                    DataGlobals.AppVersionString = sAppVersionString.ToString();

                    // Stored only when non-empty; InitEagleEngine compares it with "stop" to
                    // decide whether to uncheck the WZC service.
                    sWZCServiceCheckbox = myIni.IniReadValue("Initialization", "WZCService");
                    if (sWZCServiceCheckbox.Length > 0)
                    {
                        DataGlobals.WhatToDoWithWZCService = sWZCServiceCheckbox;
                    }

                    String sReferenceBytesPerSec24x;

                    sReferenceBytesPerSec24x = myIni.IniReadValue("24x_Mode", "ReferenceBytesPerSec");
                    if (sReferenceBytesPerSec24x.Length > 0)
                    {
                        // Convert.ToUInt32 throws on non-numeric or negative text; the catch below
                        // then shows the error box and no later key in the file is read.
                        UInt32 u32ReferenceBytesPerSec24x = Convert.ToUInt32(sReferenceBytesPerSec24x.ToString());
                        // Accepted only strictly between 100000 and 160000: 150000 is stored,
                        // while 160000 leaves the existing baseline unchanged.
                        if ((u32ReferenceBytesPerSec24x > 100000) && (u32ReferenceBytesPerSec24x < 160000))
                            CalvaTro.DataGlobals.BaselineTransmissionRate_24X = (uint)u32ReferenceBytesPerSec24x;
                    }

                    String sReferenceBytesPerSec5x;

                    sReferenceBytesPerSec5x = myIni.IniReadValue("5x_Mode", "ReferenceBytesPerSec");
                    if (sReferenceBytesPerSec5x.Length > 0)
                    {
                        UInt32 u32ReferenceBytesPerSec5x = Convert.ToUInt32(sReferenceBytesPerSec5x.ToString());
                        // Accepted only strictly between 650000 and 800000; values at either bound
                        // are ignored.
                        if ((u32ReferenceBytesPerSec5x > 650000) && (u32ReferenceBytesPerSec5x < 800000))
                            CalvaTro.DataGlobals.BaselineTransmissionRate_5X = (uint)u32ReferenceBytesPerSec5x;
                    }

                    String sOptimalRateBytesPerSec;
                    sOptimalRateBytesPerSec = myIni.IniReadValue("Performance", "OptimalRateBytesPerSec");
                    if (sOptimalRateBytesPerSec.Length > 0)
                    {
                        UInt32 u32OptimalRateBytesPerSec = Convert.ToUInt32(sOptimalRateBytesPerSec.ToString());
                        // Bounds are inclusive here: 250000 and 37500000 are both accepted.
                        if ((u32OptimalRateBytesPerSec >= 250000) && (u32OptimalRateBytesPerSec <= 37500000))
                            CalvaTro.DataGlobals.OptimalPingRateBytesPerSec = u32OptimalRateBytesPerSec;
                    }

                    String sPacketSizePerIteration;
                    sPacketSizePerIteration = myIni.IniReadValue("Performance", "PacketSizePerIteration");
                    if (sPacketSizePerIteration.Length > 0)
                    {
                        UInt32 u32PacketSizePerIteration = Convert.ToUInt32(sPacketSizePerIteration.ToString());
                        // Sizes 1 to 65536 are stored; the engine is then given the current
                        // DataGlobals value even when the INI value was out of range, so 70000
                        // sends the earlier size.
                        if ((u32PacketSizePerIteration > 0) && (u32PacketSizePerIteration < 65537))
                            CalvaTro.DataGlobals.PacketSizePerIteration = u32PacketSizePerIteration;

                        IfxEagleEngine.SetPacketSizePerIteration((int)(CalvaTro.DataGlobals.PacketSizePerIteration));
                    }

                    String sLoopsPerIteration;
                    sLoopsPerIteration = myIni.IniReadValue("Performance", "LoopsPerIteration");
                    if (sLoopsPerIteration.Length > 0)
                    {
                        UInt32 u32LoopsPerIteration = Convert.ToUInt32(sLoopsPerIteration.ToString());
                        // Values 1 to 999 are stored; as with the packet size, the engine receives
                        // the current value whether or not the INI value was accepted.
                        if ((u32LoopsPerIteration > 0) && (u32LoopsPerIteration < 1000))
                            CalvaTro.DataGlobals.LoopsPerIteration = u32LoopsPerIteration;

                        IfxEagleEngine.SetLoopsPerIteration((int)(CalvaTro.DataGlobals.LoopsPerIteration));
                    }

                    String sMaxPingDelayMsec;
                    sMaxPingDelayMsec = myIni.IniReadValue("Performance", "MaxPingDelayMsec");
                    if (sMaxPingDelayMsec.Length > 0)
                    {
                        UInt32 u32MaxPingDelayMsec = Convert.ToUInt32(sMaxPingDelayMsec.ToString());
                        // Delays 1 to 9999 ms are stored, and the engine then receives the current
                        // value.
                        if ((u32MaxPingDelayMsec > 0) && (u32MaxPingDelayMsec < 10000))
                            CalvaTro.DataGlobals.MaxPingDelayMsec = u32MaxPingDelayMsec;

                        IfxEagleEngine.SetMaxPingDelayMsec((int)(CalvaTro.DataGlobals.MaxPingDelayMsec));
                    }
                }
                catch (System.Exception)
                {
                    // Any exception while reading or converting the INI values ends up here, so
                    // the values read before the failure stay applied.
                    System.Windows.Forms.MessageBox.Show("Error accessing " + sFilename + " file...", "INI File Error", 
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Could not find " + sFilename + " file...", "Missing INI File", 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }

            return true;
        }


        /// <summary>
        /// Asks the client form to shut the application down; it returns silently when ClientForm
        /// is null or disposed, and exceptions from the client callback are swallowed.
        /// </summary>
        public void NotifyClient_ExitApp()
        {
            if ((ClientForm == null) ||
                (ClientForm.IsDisposed))
                return;

            // From a non-UI thread the request is queued with BeginInvoke and this call returns
            // before the client handles it.
            if (ClientForm.InvokeRequired)
            {
                ClientForm.BeginInvoke(new deltype00(this.NotifyClient_ExitApp));
                return;
            }

            try
            {
                ClientForm.Callback_ExitApp();
            }
            catch (System.Exception)
            {
            }
        }
    }
}
