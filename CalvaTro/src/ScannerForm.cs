using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalvaTro.Charts;
using ComponentFactory.Krypton.Toolkit;
using ControlsBRAVATIX;
using EagleBRAVATIX;
using EvvaVel;
using MiriLor;
using Gigasoft.ProEssentials;
using GridCtrl;
using OtherForms;
using PelmeTec;
using RaldaVan;
using WifiBRAVATIX;
using WifiGauge;

namespace CalvaTro
{
    /// <summary>
    /// The main window: hosts the running app's grid and charts (one tab page per chart) and routes the
    /// device callbacks into the DataGlobals holders.
    /// </summary>
    public class ScannerForm : KryptonForm, IScannerCallbacks
    {
        // Each app's grid (first) and charts (one tab page each).
        private static readonly Dictionary<WhichAppIsRunning, Func<Control[]>> s_PageSets = new Dictionary<WhichAppIsRunning, Func<Control[]>>
        {
            { WhichAppIsRunning.NetSurveyor, () => new Control[] { new SurveyGridCtrl(), new Scanner_ChannelHeatmap(), new Scanner_ChannelSpectrogram(),
                new Scanner_ChannelTimecourse(), new Scanner_ChannelUsage(), new Scanner_DifferentialBssids(), new Scanner_BssidParabolas(), new Scanner_BssidTimecourses(),
                new Scanner_BleDevicesTimecourses() } },
            { WhichAppIsRunning.WifiEagle, () => new Control[] { new EaglePlaybackGridCtrl(), new Eagle24x_ChannelHeatmap(ChartingMode.WifiEagle), new Eagle24x_ChannelSpectrogram2(),
                new Eagle24x_ChannelTimecourse2(), new Eagle24x_DifferentialChannels2(), new Eagle24x_HiLoClose(), new Eagle24x_TopographicChannels2() } },
            { WhichAppIsRunning.WifiGauge, () => new Control[] { new GaugeGridCtrl(), new WifiGauge_ChannelHeatmap(ChartingMode.WifiGauge), new WifiGauge_ChannelSpectrogram2(),
                new WifiGauge_ChannelTimecourse2(), new WifiGauge_DifferentialChannels2(), new WifiGauge_HiLoClose(), new WifiGauge_ChannelConnectionDrops() } },
            { WhichAppIsRunning.NetStress, () => new Control[] { new NetStressGridCtrl(), new NetStress_DataStreamTimecourse2(), new NetStress_HiLoClose(),
                new NetStress_DataStreamTimecourse2(), new NetStress_HiLoClose() } },
            { WhichAppIsRunning.NetPlayer, () => new Control[] { new EaglePlaybackGridCtrl(), new Playback_ChannelHeatmap(ChartingMode.SpecialTwoD), new Playback_ChannelTimecourse() } },
            { WhichAppIsRunning.DataPlayer, () => new Control[] { new Playback_FullSpectrum2(), new Playback_SpectrumHeatmap2(ChartingMode.Heatmap) } },
            { WhichAppIsRunning.WifiProfiler, () => new Control[] { null, new ChannelProfiler_Bars(), new ChannelProfiler_ChannelHeatmap(), new ChannelProfiler_ChannelSpectrogram2(),
                new ChannelProfiler_ChannelTimecourse2(), new ChannelProfiler_DifferentialChannels2(), new ChannelProfiler_HiLoClose(), new ChannelProfiler_TopographicChannels2() } },
            { WhichAppIsRunning.Profiler24x, () => new Control[] { null, new Profiler24x_ChannelHeatmap(), new Profiler24x_ChannelSpectrogram2(), new Profiler24x_HiLoClose(),
                new Profiler24x_ChannelTimecourse2(), new Profiler24x_DifferentialChannels2(), new Profiler24x_TopographicChannels2() } },
            { WhichAppIsRunning.AirSleuthLite, () => SleuthPages_I() },
            { WhichAppIsRunning.AirSleuthPro, () => SleuthPages_I() },
            { WhichAppIsRunning.WifiSleuth, () => SleuthPages_I().Concat(new Control[] { new TopoSpectrum(), new TopoChannels() }).ToArray() },
            { WhichAppIsRunning.WifiSurveyor, () => new Control[] { null, new ChannelHeatmap_WifiSurveyor(), new ChannelSpectrogram_WifiSurveyor(), new ChannelTimecourse_WifiSurveyor(),
                new DifferentialChannels_WifiSurveyor(), new Piechart_WifiSurveyor(), new TopographicChannels_WifiSurveyor() } },
            // The spectrum analyser apps, and the device apps that their delta traces' and ContourMap's checks name
            { WhichAppIsRunning.TouchstonePro, RfxPages_I }, { WhichAppIsRunning.Touchstone, RfxPages_I }, { WhichAppIsRunning.ClearWaves, RfxPages_I },
            { WhichAppIsRunning.SignalHound_USB_SA44_SA124, RfxPages_I }, { WhichAppIsRunning.WSUB1G_SERIES, RfxPages_I },
            { WhichAppIsRunning.OBVANIA_3G_PLUS_SERIES, RfxPages_I }, { WhichAppIsRunning.OBVANIA_4G_PLUS_SERIES, RfxPages_I }, { WhichAppIsRunning.OBVANIA_6G_PLUS_SERIES, RfxPages_I },
            { WhichAppIsRunning.TestRFExplorer, IwPages_I }, { WhichAppIsRunning.InvisibleWaves, IwPages_I }, { WhichAppIsRunning.RFExplorer_6g_combo, IwPages_I },
            { WhichAppIsRunning.Agilent_9x0121UsbTg, IwPages_I }, { WhichAppIsRunning.Tinysa, IwPages_I }, { WhichAppIsRunning.SignalHound, IwPages_I },
            { WhichAppIsRunning.ContourRaw, ContourPages_I }, { WhichAppIsRunning.ContourTopo, ContourPages_I },
        };

        private readonly WhichAppIsRunning m_eApp;
        private MenuStrip m_MenuStrip;
        private TabControl m_TabControl;
        private ToolStripProgressBar m_ProgressBar;
        private Control m_Grid;

        public ScannerForm(WhichAppIsRunning eApp, string strRecording = null)
        {
            m_eApp = eApp;
            DataGlobals.ThisApp = eApp;
            DataGlobals.MainForm = this;
            // The Wi-Fi apps chart the 2.4 GHz channels; the charts read the band when they are built.
            IsmBand.Instance.CurrentIsmMode = IsmMode.ISM_24X;
            // The charts post redraws to the UI context while they are built.
            DataGlobals.OurMainUiContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext
                ?? new WindowsFormsSynchronizationContext();

            m_MenuStrip = new MenuStrip();
            ToolStripMenuItem oHelpMenu = new ToolStripMenuItem("Help");
            oHelpMenu.DropDownItems.Add("Check for New Version", null, menuCheckForNewVersion_Click);
            m_MenuStrip.Items.Add(oHelpMenu);
            m_TabControl = new TabControl();
            m_TabControl.Dock = DockStyle.Fill;
            StatusStrip oStatusStrip = new StatusStrip();
            m_ProgressBar = new ToolStripProgressBar();
            oStatusStrip.Items.Add(m_ProgressBar);
            LoadRecording_I(strRecording);
            InitSweepApp_I();
            InitSpectrumSweep_I();
            Func<Control[]> fnPages;
            Control[] aoPages = s_PageSets.TryGetValue(eApp, out fnPages) ? fnPages() : new Control[1];
            if (aoPages[0] != null)
            {
                m_Grid = aoPages[0];
                m_Grid.Dock = DockStyle.Fill;
                SplitContainer oSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel1 };
                oSplit.Panel1.Controls.Add(m_Grid);
                oSplit.Panel2.Controls.Add(m_TabControl);
                Controls.Add(oSplit);
                Load += delegate { oSplit.SplitterDistance = 200; };
            }
            else
            {
                // A page set without a grid: the tabs fill the window.
                Controls.Add(m_TabControl);
            }
            foreach (Control oChart in aoPages.Skip(1))
            {
                TabPage oPage = new TabPage(oChart.GetType().Name);
                oChart.Dock = DockStyle.Fill;
                oPage.Controls.Add(oChart);
                m_TabControl.TabPages.Add(oPage);
            }
            Controls.Add(oStatusStrip);
            Controls.Add(m_MenuStrip);
            MainMenuStrip = m_MenuStrip;
            InitEagleApp_I();
            InitNetStressApp_I();
            InitBleApp_I();
            InitPlaybackApp_I(aoPages);
            InitProfilerApp_I();
            InitSpectrumApp_I();

            Text = eApp.ToString();
            Size = new Size(1024, 720);
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void menuCheckForNewVersion_Click(object sender, EventArgs e)
        {
            Version oInstalled = DataGlobals.CurrentApplicationVersion ?? new Version(DataGlobals.AppVersionString);
            using (frmCheckForNewVersion frm = new frmCheckForNewVersion(m_eApp.ToString(), oInstalled))
            {
                frm.ShowDialog(this);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_eApp == WhichAppIsRunning.NetSurveyor)
            {
                StartWifiScan();
            }
            OpenEagleEngine_I();
            StartNetStress_I();
            ConnectAccessPoint_I();
            OpenSweepDevice_I();
        }

        /// <summary>
        /// Starts WifiInfo's scan thread; with no wlan interface here, offers demo mode (the simulated scan).
        /// </summary>
        private void StartWifiScan()
        {
            DataGlobals.UpdateGui_WifiScanCompleted = delegate { OnWifiScanCompleted(); };
            DataGlobals.UpdateGui_WifiScanProgressBar = delegate (object oPercent) { m_ProgressBar.Value = (int)oPercent; };
            if (!WifiInfo.Instance.InitWifi())
            {
                if (new frmDemoMode().ShowDialog(this) != DialogResult.Yes)
                {
                    Close();
                    return;
                }
                WifiInfo.UseSimulationMode = true;
                WifiInfo.Instance.InitWifi();
            }
            m_BleScanner.Start(WifiInfo.UseSimulationMode);
        }

        /// <summary>
        /// A scan completed: the grid shows WifiInfo.BssidInfos, then each chart draws them.
        /// </summary>
        public void OnWifiScanCompleted()
        {
            ArrayList aoBssidInfos = WifiInfo.BssidInfos;
            UpdatePages(aoBssidInfos, m_Grid);
            UpdateBle_I();
        }

        /// <summary>
        /// Calls the grid's UpdateDataView and each chart's UpdateData_Real, handing each parameter the argument of
        /// its type (a double is the current OLE date); where a chart has overloads, the one with most arguments met.
        /// </summary>
        public void UpdatePages(params object[] aoArgs)
        {
            if (IsDisposed)
            {
                return;
            }
            Call_I(m_Grid, "UpdateDataView", aoArgs);
            foreach (Control oChart in Charts_I())
            {
                Call_I(oChart, "UpdateData_Real", aoArgs);
            }
        }

        // The control on each tab page
        private IEnumerable<Control> Charts_I()
        {
            return m_TabControl.TabPages.Cast<TabPage>().Select(p => p.Controls[0]);
        }

        private static void Call_I(Control oTarget, string strMethod, object[] aoArgs)
        {
            if (oTarget == null)
            {
                return;
            }
            double dOleDate = DateTime.Now.ToOADate();
            MethodInfo oBest = null;
            object[] aoBest = null;
            int iBestMet = -1;
            foreach (MethodInfo mi in oTarget.GetType().GetMethods().Where(m => m.Name == strMethod))
            {
                ParameterInfo[] aoParams = mi.GetParameters();
                object[] aoCallArgs = aoParams.Select(p => p.ParameterType == typeof(double) ? dOleDate
                    : aoArgs.FirstOrDefault(a => a != null && p.ParameterType.IsInstanceOfType(a))).ToArray();
                bool bCallable = aoParams.Zip(aoCallArgs, (p, a) => a != null || !p.ParameterType.IsValueType).All(b => b);
                int iMet = aoCallArgs.Count(a => a != null);
                if (bCallable && iMet > iBestMet)
                {
                    oBest = mi;
                    aoBest = aoCallArgs;
                    iBestMet = iMet;
                }
            }
            oBest?.Invoke(oTarget, aoBest);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            DataGlobals.IsFormClosing = true;
            if (WifiInfo.m_thdGetBssidInformation != null)
            {
                WifiInfo.IsScanningEnabled = false;
                WifiInfo.Instance.TerminateBssidThread();
            }
            CloseEagleEngine_I();
            StopNetStress_I();
            m_BleScanner.Stop();
            m_PlayTimer?.Stop();
            CloseSweepDevice_I();
            base.OnFormClosing(e);
        }

        #region Eagle engine apps

        private EagleDBx m_Eagle;
        private volatile bool m_bDaqStarting;
        private readonly Dictionary<InteropDataType, int[]> m_aoGaugeRound = new Dictionary<InteropDataType, int[]>();

        /// <summary>
        /// WifiEagle and WifiGauge host the Eagle engine's control; the gauge gets its four settings dialogs.
        /// </summary>
        private void InitEagleApp_I()
        {
            if (m_eApp != WhichAppIsRunning.WifiEagle && m_eApp != WhichAppIsRunning.WifiGauge)
            {
                return;
            }
            m_Eagle = new EagleDBx { Visible = false };
            Controls.Add(m_Eagle);
            EagleDBx.Callback_InitializationStatus = delegate (int iStatus) { if (iStatus == 0) { Callback_ExitApp(); } };
            DataGlobals.UpdateGui_FromWorkerThread = OnEngineMessage_I;
            MyTimer.AddHandler(timerEagle_Tick);
            ((CommonGrid)m_Grid).Callback_CellClick = (sender, e) => SelectChannel_I(e.RowIndex);
            if (m_eApp == WhichAppIsRunning.WifiGauge)
            {
                ToolStripMenuItem oSettingsMenu = new ToolStripMenuItem("Settings");
                oSettingsMenu.DropDownItems.Add("Optimal Rate (Mbps)", null, delegate { ShowDialog_I(new frmOptimalRateMbps()); });
                oSettingsMenu.DropDownItems.Add("Packet Size", null, delegate { ShowDialog_I(new frmPingPacketSize()); });
                oSettingsMenu.DropDownItems.Add("Max Ping Delay (Msec)", null, delegate { ShowDialog_I(new frmMaxPingDelay()); });
                oSettingsMenu.DropDownItems.Add("Gateway IP Addresses", null, delegate { ShowDialog_I(new frmGatewayIPAddresses()); });
                m_MenuStrip.Items.Insert(0, oSettingsMenu);
            }
        }

        private void ShowDialog_I(Form frm)
        {
            using (frm)
            {
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the engine (licence check, demo mode allowed, splash, initialisation); the timer starts the DAQ.
        /// </summary>
        private void OpenEagleEngine_I()
        {
            if (m_Eagle == null)
            {
                return;
            }
            MyTimer.IsIMMIInitializationCompleted = false;
            MyTimer.IsGaugeInitializationCompleted = false;
            Globals.IsAirhornInitCompleted = false;
            m_Eagle.Open_ThreadSafe(m_eApp, true, this);
        }

        private void timerEagle_Tick(object source, EventArgs e)
        {
            bool bInitCompleted = (m_eApp == WhichAppIsRunning.WifiEagle) ? MyTimer.IsIMMIInitializationCompleted : MyTimer.IsGaugeInitializationCompleted;
            if (bInitCompleted && !m_bDaqStarting && IsHandleCreated && !IsDisposed)
            {
                m_bDaqStarting = true;
                BeginInvoke(new MethodInvoker(StartDaq_I));
            }
        }

        /// <summary>
        /// Initialisation completed: the splash goes and the DAQ starts; the gauge, finding no 802.11 adapter,
        /// first offers demo mode.
        /// </summary>
        private void StartDaq_I()
        {
            if (IsDisposed)
            {
                return;
            }
            if (m_eApp == WhichAppIsRunning.WifiEagle)
            {
                frmSplash3.HideSplash();
            }
            else
            {
                frmSplash4.HideSplash();
                if (DataGlobals.Count_80211Adapters == 0)
                {
                    if (new frmDemoMode().ShowDialog(this) != DialogResult.Yes)
                    {
                        Close();
                        return;
                    }
                    IfxEagleEngine.EnableDemoMode(1);
                }
            }
            m_Eagle.StartDaq();
        }

        private void CloseEagleEngine_I()
        {
            if (m_Eagle != null)
            {
                m_Eagle.StopDaq();
                m_Eagle.Close();
            }
        }

        /// <summary>
        /// The engine's message, object[] { InteropDataType, int[] or int }, to the WM_COPYDATA callbacks.
        /// </summary>
        private void OnEngineMessage_I(object oMessage)
        {
            object[] aoMessage = (object[])oMessage;
            int[] aiValues = aoMessage[1] as int[];
            if (aiValues != null)
            {
                Callback_WmCopyData2((InteropDataType)aoMessage[0], aiValues, aiValues.Length);
            }
            else
            {
                Callback_WmCopyData3((InteropDataType)aoMessage[0], (int)aoMessage[1]);
            }
        }

        private void OnEagleScan_I(int[] aiChannelValues, int iNElems)
        {
            if (IsDisposed)
            {
                return;
            }
            DataGlobals.EagleScanResults.AddScan(aiChannelValues, iNElems);
            DataGlobals.EagleScanResults_Charts = ScanResults.DeepCopy<ScanResults>(DataGlobals.EagleScanResults);
            if (DataGlobals.EagleScanResults_Snapshot == null)
            {
                DataGlobals.EagleScanResults_Snapshot = ScanResults.DeepCopy<ScanResults>(DataGlobals.EagleScanResults);
            }
            AddSpectrogramRow_I(aiChannelValues.Take(iNElems).Select(i => (float)i).ToArray());
            UpdatePages(DataGlobals.EagleScanResults_Charts, this);
        }

        private void OnGaugeRound_I()
        {
            Func<InteropDataType, int[]> fnRound = eType => m_aoGaugeRound.ContainsKey(eType) ? m_aoGaugeRound[eType] : null;
            int[] aiRaw = fnRound(InteropDataType.DataType_GetAdapterPingData);
            if (IsDisposed || aiRaw == null)
            {
                return;
            }
            PingResults oResults = DataGlobals.GaugePingResults;
            oResults.AddSample(aiRaw, fnRound(InteropDataType.DataType_GetAdapterConnectionStatusData), fnRound(InteropDataType.DataType_GetAdapterConnectionDropData),
                null, fnRound(InteropDataType.DataType_GetAdapterConnectionChannelIdData), fnRound(InteropDataType.DataType_GetAdapterConnectionRssiData));
            DataGlobals.GaugePingResults_Charts = PingResults.DeepCopy(oResults);
            if (DataGlobals.GaugePingResults_Snapshot == null)
            {
                DataGlobals.GaugePingResults_Snapshot = PingResults.DeepCopy(oResults);
            }
            AddSpectrogramRow_I(aiRaw.Select(i => (float)i).ToArray());
            UpdatePages(DataGlobals.GaugePingResults_Charts);
        }

        // The spectrogram plots the rows of its CircQData, which only its caller adds.
        private void AddSpectrogramRow_I(float[] afRow)
        {
            foreach (BasicChannelSpectrogram oChart in Charts_I().OfType<BasicChannelSpectrogram>())
            {
                oChart.CircQData.Add(afRow);
            }
        }

        /// <summary>
        /// A grid row click selects that channel (device) and the timecourses highlight it.
        /// </summary>
        private void SelectChannel_I(int iRow)
        {
            if (iRow < 0)
            {
                return;
            }
            DataGlobals.CurrentEagleSelectedChannel = iRow;
            foreach (Control oChart in Charts_I())
            {
                Call_I(oChart, "UpdateLineStyles", new object[] { iRow });
            }
        }

        #endregion

        #region NetStress app

        private NetStress_Globals_BRAVATIX.DataStreams m_NetStress;
        private System.Windows.Forms.Timer m_NetStressTimer;

        /// <summary>
        /// NetStress: the grid lists this machine's network adapters; the pages chart the client's total (sent) and
        /// the server's total (received) rates per data stream.
        /// </summary>
        private void InitNetStressApp_I()
        {
            if (m_eApp != WhichAppIsRunning.NetStress)
            {
                return;
            }
            ArrayList aoAdapters = new ArrayList();
            new MiriLor.AdapterMgr().GetListOfLocalAdapters_Version2(aoAdapters);
            NetStressGridCtrl oGrid = (NetStressGridCtrl)m_Grid;
            oGrid.ClearTable();
            foreach (MiriLor.AdapterInfo info in aoAdapters)
            {
                oGrid.OurDataTable.Rows.Add(info.FriendlyName, info.Description, info.PhysicalAddress, info.IPAddress);
            }
            for (int i = 0; i < m_TabControl.TabPages.Count; i++)
            {
                m_TabControl.TabPages[i].Text = (i < 2 ? "Client " : "Server ") + m_TabControl.TabPages[i].Text;
            }
        }

        // The streams run while the window is open (server address and ports: NETSTRESS.INI beside the exe).
        private void StartNetStress_I()
        {
            if (m_eApp != WhichAppIsRunning.NetStress)
            {
                return;
            }
            m_NetStress = new NetStress_Globals_BRAVATIX.DataStreams();
            m_NetStress.Start("NETSTRESS.INI");
            m_NetStressTimer = new System.Windows.Forms.Timer { Interval = 1000 };
            m_NetStressTimer.Tick += timerNetStress_Tick;
            m_NetStressTimer.Start();
        }

        // Each second: each holder to its _Charts copy, then the charts draw the client's and the server's totals.
        private void timerNetStress_Tick(object sender, EventArgs e)
        {
            DataGlobals.ClientTotalDataStreamResults_Charts = DataStreamResults_ThreadSafe.DeepCopy(DataGlobals.ClientTotalDataStreamResults);
            DataGlobals.ClientTCPDataStreamResults_Charts = DataStreamResults_ThreadSafe.DeepCopy(DataGlobals.ClientTCPDataStreamResults);
            DataGlobals.ClientUDPDataStreamResults_Charts = DataStreamResults_ThreadSafe.DeepCopy(DataGlobals.ClientUDPDataStreamResults);
            DataGlobals.ServerTotalDataStreamResults_Charts = DataStreamResults_ThreadSafe.DeepCopy(DataGlobals.ServerTotalDataStreamResults);
            DataGlobals.ServerTCPDataStreamResults_Charts = DataStreamResults_ThreadSafe.DeepCopy(DataGlobals.ServerTCPDataStreamResults);
            DataGlobals.ServerUDPDataStreamResults_Charts = DataStreamResults_ThreadSafe.DeepCopy(DataGlobals.ServerUDPDataStreamResults);
            for (int i = 0; i < m_TabControl.TabPages.Count; i++)
            {
                object oTotals = (i < 2) ? DataGlobals.ClientTotalDataStreamResults_Charts : DataGlobals.ServerTotalDataStreamResults_Charts;
                Call_I(m_TabControl.TabPages[i].Controls[0], "UpdateData_Real", new object[] { oTotals });
            }
        }

        private void StopNetStress_I()
        {
            if (m_NetStress != null)
            {
                m_NetStressTimer.Dispose();
                m_NetStress.Stop();
                m_NetStress = null;
            }
        }

        #endregion

        #region Player apps

        private System.Windows.Forms.Timer m_PlayTimer;
        private readonly List<dynamic> m_aoTrackerViews = new List<dynamic>();
        private int m_iPlayScan;
        private int m_iTotalTimeInSecs;
        private ScanResults m_oPlayResults;

        /// <summary>
        /// NetPlayer (channel recordings) and DataPlayer (spectrum recordings) read the recording into the Playback
        /// store before their views are built: the path given, else one picked in the data files folder. A file that
        /// can't be read gives a message and empty pages.
        /// </summary>
        private void LoadRecording_I(string strRecording)
        {
            if (m_eApp != WhichAppIsRunning.NetPlayer && m_eApp != WhichAppIsRunning.DataPlayer)
            {
                return;
            }
            if (strRecording == null)
            {
                using (OpenFileDialog dlg = new OpenFileDialog { InitialDirectory = DataGlobals.OurDatafilesPath })
                {
                    strRecording = (dlg.ShowDialog() == DialogResult.OK) ? dlg.FileName : null;
                }
            }
            bool bLoaded = Playback.LoadRecording(strRecording, ref m_iTotalTimeInSecs)
                && (m_eApp == WhichAppIsRunning.DataPlayer || Playback.PointsPerScan == IsmBand.COUNT_WIFICHANNELS_24X_5X);
            if (!bLoaded)
            {
                Playback.ListOfCurrentScans.Clear();
                if (strRecording != null)
                {
                    MessageBox.Show("Can't play " + strRecording + ": not a " + ((m_eApp == WhichAppIsRunning.NetPlayer) ? "channel" : "spectrum")
                        + " recording.", m_eApp.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // The channel heatmap's rows go through a CircQ of MAX_SWEEPS rows
            Playback.FirstScanHeatMap = 0;
            Playback.LastScanHeatMap = Math.Min(Playback.ListOfCurrentScans.Count, MyPesgo.MAX_SWEEPS - 1);
            DataGlobals.FullPointsPerScan = Playback.PointsPerScan;
            if (m_eApp == WhichAppIsRunning.DataPlayer)
            {
                Playback.ComputeScannedFrequencies();
                Playback.ComputeMaxHoldSignalStrengths();
            }
        }

        /// <summary>
        /// Gives each tracker view its line, draws the recording once, and starts playing it; without one the pages stay empty.
        /// </summary>
        private void InitPlaybackApp_I(Control[] aoPages)
        {
            if ((m_eApp != WhichAppIsRunning.NetPlayer && m_eApp != WhichAppIsRunning.DataPlayer) || Playback.ListOfCurrentScans.Count == 0)
            {
                return;
            }
            foreach (Control oView in aoPages.Where(c => c is Playback_ChannelHeatmap || c is Playback_ChannelTimecourse || c is Playback_SpectrumHeatmap2))
            {
                dynamic oTracker = oView;
                SimpleLine oLine = (oView is Playback_ChannelTimecourse) ? new SimpleLine { Width = 4 } : new SimpleLine { Height = 4 };
                oView.Controls.Add(oLine);
                oTracker.LineHistoryTracker = oLine;
                oTracker.ShowLineHistoryTracker = true;
                oTracker.TotalTimeInSecs = m_iTotalTimeInSecs;
                // IsVisible reads Visible back, which is false until the view is shown
                oView.VisibleChanged += delegate { if (oView.Visible) oTracker.IsVisible = true; };
                oView.MouseMove += (sender, e) => { if (e.Button == MouseButtons.Left) DragTracker_I(oTracker); };
                oView.Resize += delegate { oTracker.RefreshHistoryTracker(); };
                m_aoTrackerViews.Add(oTracker);
            }
            if (m_eApp == WhichAppIsRunning.NetPlayer)
            {
                Playback_ChannelTimecourse oTimecourse = aoPages.OfType<Playback_ChannelTimecourse>().Single();
                aoPages.OfType<Playback_ChannelHeatmap>().Single().UpdateData_Real();
                oTimecourse.UpdateData_Real(-1);
                ((CommonGrid)m_Grid).Callback_CellClick = (sender, e) => { if (e.RowIndex >= 0) oTimecourse.UpdateData_Real(e.RowIndex); };
            }
            else
            {
                Playback_SpectrumHeatmap2 oHeatmap = aoPages.OfType<Playback_SpectrumHeatmap2>().Single();
                Playback.CreateCurrentScansForHeatmap(oHeatmap);
                oHeatmap.UpdateData_Real();
            }
            m_PlayTimer = new System.Windows.Forms.Timer { Interval = Math.Max(100, (int)(1000.0 * m_iTotalTimeInSecs / Playback.ListOfCurrentScans.Count)) };
            m_PlayTimer.Tick += timerPlay_Tick;
            m_PlayTimer.Start();
        }

        // Animates the history trackers through the scans, one a tick
        private void timerPlay_Tick(object sender, EventArgs e)
        {
            if (IsDisposed || m_iPlayScan >= Playback.ListOfCurrentScans.Count)
            {
                m_PlayTimer.Stop();
                return;
            }
            ShowScan_I(++m_iPlayScan);
        }

        // The line dragged with the left button: play goes on from the scan it marks
        private void DragTracker_I(dynamic oTracker)
        {
            oTracker.HistoryTracker = m_iPlayScan;
            oTracker.UpdateHistoryTracking(true, -1);
            m_iPlayScan = oTracker.HistoryTracker;
            m_PlayTimer.Start();
        }

        /// <summary>
        /// Scan iScan (1-based) of the recording: the trackers mark it; NetPlayer's grid shows the scans so far with
        /// their elapsed time, DataPlayer's full spectrum shows that scan with the max hold.
        /// </summary>
        private void ShowScan_I(int iScan)
        {
            foreach (dynamic oTracker in m_aoTrackerViews)
            {
                oTracker.UpdateHistoryTracking(false, iScan);
            }
            int iScans = Playback.ListOfCurrentScans.Count;
            if (m_eApp == WhichAppIsRunning.NetPlayer)
            {
                if (m_oPlayResults == null || m_oPlayResults.TotalSamples > iScan)
                {
                    m_oPlayResults = new ScanResults();
                }
                while (m_oPlayResults.TotalSamples < iScan)
                {
                    m_oPlayResults.AddScan((int[])Playback.ListOfCurrentScans[m_oPlayResults.TotalSamples], IsmBand.COUNT_WIFICHANNELS_24X_5X);
                }
                EaglePlaybackGridCtrl.ElapsedTimeInSecs = (int)(iScan * ((double)m_iTotalTimeInSecs / iScans));
                ((EaglePlaybackGridCtrl)m_Grid).UpdateDataView(m_oPlayResults);
            }
            else
            {
                Playback.ComputeRawSignalStrengths(iScan - 1);
                ((Playback_FullSpectrum2)m_Grid).UpdateData_Real();
            }
        }

        #endregion

        #region Bluetooth LE

        private readonly BleScanner m_BleScanner = new BleScanner();
        private Scanner_BleDevicesTimecourses m_BleChart;
        private BluetoothGridCtrl m_BleGrid;

        /// <summary>
        /// NetSurveyor's BLE page holds the device grid above the chart. UpdatePages reaches the page's split
        /// container, which has no UpdateData_Real; UpdateBle_I feeds the chart.
        /// </summary>
        private void InitBleApp_I()
        {
            m_BleChart = Charts_I().OfType<Scanner_BleDevicesTimecourses>().FirstOrDefault();
            if (m_BleChart == null)
            {
                return;
            }
            TabPage oPage = (TabPage)m_BleChart.Parent;
            m_BleGrid = new BluetoothGridCtrl { Dock = DockStyle.Fill };
            SplitContainer oSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel1 };
            oSplit.Panel1.Controls.Add(m_BleGrid);
            oSplit.Panel2.Controls.Add(m_BleChart);
            oPage.Controls.Add(oSplit);
            Load += delegate { oSplit.SplitterDistance = 150; };
        }

        /// <summary>
        /// With each Wi-Fi scan: one BLE scan to the grid, then to the chart with the current OLE date and the grid.
        /// </summary>
        private void UpdateBle_I()
        {
            if (m_BleChart == null || IsDisposed)
            {
                return;
            }
            ArrayList aoDevices = m_BleScanner.ReadScan();
            m_BleGrid.UpdateDataView(aoDevices);
            m_BleChart.UpdateData_Real(aoDevices, DateTime.Now.ToOADate(), m_BleGrid);
        }

        #endregion

        #region Channel profiler apps

        private ChannelDensityMatrix m_DensityMatrix;
        private bool m_bExitRequested;

        /// <summary>
        /// WifiProfiler and Profiler24x read the access point's per-channel Tx rates: the window does what the
        /// access-point link's main form would (close callback, OpenwrtGlobals on the app's INI).
        /// </summary>
        private void InitProfilerApp_I()
        {
            if (m_eApp != WhichAppIsRunning.WifiProfiler && m_eApp != WhichAppIsRunning.Profiler24x)
            {
                return;
            }
            // Called from inside the connect dialog: the window closes once the dialog has returned (under Mono, an
            // owner closed while its modal dialog runs leaves the message loop running).
            OpenwrtGlobals.Callback_frmMain_FormClosed = delegate { m_bExitRequested = true; };
            new OpenwrtGlobals(Handle, m_eApp.ToString().ToUpperInvariant() + ".INI");
            m_DensityMatrix = new ChannelDensityMatrix();
            DataGlobals.UpdateGui_FromWorkerThread = OnEngineMessage_I;
        }

        /// <summary>
        /// The connect dialog, its addresses from the INI's [AccessPoint] (LocalInterface, Address) where set:
        /// OK = connected, Ignore = demo mode (the DAQ server simulates), Cancel = close.
        /// </summary>
        private void ConnectAccessPoint_I()
        {
            if (m_DensityMatrix == null)
            {
                return;
            }
            IniFile oIni = OpenwrtGlobals.OurIniFile;
            string strLocal = (oIni != null) ? oIni.IniReadValue("AccessPoint", "LocalInterface") : "";
            string strAddress = (oIni != null) ? oIni.IniReadValue("AccessPoint", "Address") : "";
            if (strLocal != "")
            {
                frmSelectLocalInterface.OurStaticIPAddrForLocalInterface = strLocal;
            }
            if (strAddress != "")
            {
                frmSelectLocalInterface.DefaultIpAddrWifiBuilder = strAddress;
            }
            DialogResult eResult;
            using (frmSelectLocalInterface frm = new frmSelectLocalInterface(true))
            {
                eResult = frm.ShowDialog(this);
            }
            if (m_bExitRequested || (eResult != DialogResult.OK && eResult != DialogResult.Ignore))
            {
                Close();
            }
            else if (eResult == DialogResult.Ignore)
            {
                OpenwrtGlobals.RunInDemoMode = true;
                DaqServer oDaqServer = DaqServer.Instance;
            }
        }

        /// <summary>
        /// One reading of the access point, aiPercents[i] = percent of channel index i: density centres, the
        /// Brizo holders and their chart copies, the spectrogram row, the pages.
        /// </summary>
        private void OnChannelBlast_I(int[] aiPercents, int iNElems)
        {
            if (IsDisposed || m_DensityMatrix == null)
            {
                return;
            }
            for (int i = 0; i < iNElems; i++)
            {
                m_DensityMatrix.UpdateDataMatrix(IsmBand.Instance.GetChannel(i), aiPercents[i]);
            }
            m_DensityMatrix.ComputeDensityCenters();
            DataGlobals.BrizoBucketResults_Current.AddScan(aiPercents, iNElems);
            DataGlobals.BrizoBucketResults_Charts = ScanResults.DeepCopy<BrizoBucketResults>(DataGlobals.BrizoBucketResults_Current);
            if (DataGlobals.BrizoBucketResults_Snapshot == null)
            {
                DataGlobals.BrizoBucketResults_Snapshot = ScanResults.DeepCopy<BrizoBucketResults>(DataGlobals.BrizoBucketResults_Current);
            }
            AddSpectrogramRow_I(aiPercents.Take(iNElems).Select(i => (float)i).ToArray());
            foreach (ChannelProfiler_TopographicChannels2 oChart in Charts_I().OfType<ChannelProfiler_TopographicChannels2>())
            {
                oChart.UpdateData(aiPercents, iNElems);
            }
            UpdatePages(DataGlobals.BrizoBucketResults_Charts);
        }

        #endregion

        #region Sweep apps

        private const int SWEEP_PERIOD_MSECS = 500;
        private bool m_bSweepApp;           // the app charts the sweep device's sweeps
        private bool m_bSweepRaw;           // the holders keep Sleuth raw units, else dBm
        private bool m_bWifiSweep;          // the 2.4 GHz Wi-Fi apps: IsmBand's channel data from each sweep
        private Form m_frmBestChannel;
        private Sleuth_BestChannelHeatmap2 m_BestChannel;
        private long m_lSweepStartHz, m_lSweepEndHz;
        private bool m_bSnapshotTaken;
        private int[] m_aiSweepDbm = new int[0];   // the last sweep in dBm, its n bins

        /// <summary>
        /// Before the charts are built (their constructors size from the span): the sweep apps' span.
        /// </summary>
        private void InitSweepApp_I()
        {
            switch (m_eApp)
            {
                case WhichAppIsRunning.AirSleuthLite:
                case WhichAppIsRunning.AirSleuthPro:
                case WhichAppIsRunning.WifiSleuth:
                    InitSweep_I(DataGlobals.CalibStartFreq, DataGlobals.CalibEndFreq, 100, true).DropDownItems.Add("Best Wi-Fi Channel", null, delegate { ShowBestChannel_I(); });
                    m_bWifiSweep = true;
                    break;
                case WhichAppIsRunning.WifiSurveyor:
                    InitSweep_I(DataGlobals.CalibStartFreq, DataGlobals.CalibEndFreq, 100, false);
                    m_bWifiSweep = true;
                    break;
            }
        }

        /// <summary>
        /// Sets the span and resets the peak hold (DataGlobals' constructor, run first, would reset the span), and
        /// adds the snapshot and max-hold menu items.
        /// </summary>
        private ToolStripMenuItem InitSweep_I(long lStartHz, long lEndHz, int iNPoints, bool bRaw)
        {
            DataGlobals oGlobals = DataGlobals.Instance;
            m_bSweepApp = true;
            m_bSweepRaw = bRaw;
            m_lSweepStartHz = lStartHz;
            m_lSweepEndHz = lEndHz;
            DataGlobals.SpectrumTrace_StartFrequency = lStartHz;
            DataGlobals.SpectrumTrace_EndFrequency = lEndHz;
            DataGlobals.FullPointsPerScan = iNPoints;
            DataGlobals.ResetPeakHoldSignalStrengths();
            ToolStripMenuItem oSpectrumMenu = new ToolStripMenuItem("Spectrum");
            oSpectrumMenu.DropDownItems.Add("Take Snapshot", null, delegate { TakeSnapshot_I(); });
            oSpectrumMenu.DropDownItems.Add("Reset Max Hold", null, delegate { DataGlobals.ResetPeakHoldSignalStrengths(); });
            m_MenuStrip.Items.Insert(0, oSpectrumMenu);
            return oSpectrumMenu;
        }

        // The Sleuth apps: no grid, the eleven Sleuth charts (the spectrum traces with their max-hold trace).
        private static Control[] SleuthPages_I()
        {
            return new Control[] { null, new Sleuth_FullSpectrum2 { IsMaximaTraceVisible = true }, new Sleuth_SelectSpectrum2 { IsMaximaTraceVisible = true }, new Sleuth_SpectrumHeatmap2(), new Sleuth_TopographicSpectrum2(),
                new Sleuth_DifferentialSpectrum2(), new Sleuth_ChannelSpectrogram2(), new Sleuth_TopographicChannels2(), new Sleuth_ChannelTimecourse2(),
                new Sleuth_Piechart2(), new Sleuth_DifferentialChannels2(), new Sleuth_CollectiveRfSingleTimecourse2() };
        }

        private bool IsSleuthApp_I()
        {
            return m_eApp == WhichAppIsRunning.AirSleuthLite || m_eApp == WhichAppIsRunning.AirSleuthPro || m_eApp == WhichAppIsRunning.WifiSleuth;
        }

        /// <summary>
        /// With no sweep device here, demo mode: the Sleuth apps through their licence check (which asks), the others
        /// asked as WifiGauge is; Yes = the device's simulation sweeps, No = the app closes.
        /// </summary>
        private void OpenSweepDevice_I()
        {
            if (!m_bSweepApp)
            {
                return;
            }
            bool bDemo = IsSleuthApp_I() ? new RegistrationCode().PerformSecurityCheck(delegate { }, null)
                : new frmDemoMode().ShowDialog(this) == DialogResult.Yes;
            if (!bDemo)
            {
                Close();
                return;
            }
            DataGlobals.OurDeviceType = DeviceType.Simulator;
            DataGlobals.RunInSimulationMode = true;
            // The Sleuth engine's part, the best-channel scores, for the Sleuth apps only
            bool bSleuth = IsSleuthApp_I();
            SweepSimulator.Start(Callback_WmCopyData, m_lSweepStartHz, m_lSweepEndHz, DataGlobals.FullPointsPerScan, SWEEP_PERIOD_MSECS,
                bSleuth ? Callback_WmCopyData4 : (deltype10)null, bSleuth ? Callback_WmCopyData3 : (deltype09)null);
        }

        private void CloseSweepDevice_I()
        {
            if (m_bSweepApp)
            {
                SweepSimulator.Stop();
            }
        }

        /// <summary>
        /// A sweep: into the holders, then every page's update.
        /// </summary>
        private void OnSweep_I(InteropDataType eType, float[] afHz, int[] aiDbm, int iNElems)
        {
            if (IsDisposed || !m_bSweepApp || eType != InteropDataType.DataType_FullSpectrum)
            {
                return;
            }
            StoreSweep_I(afHz, aiDbm, Math.Min(iNElems, DataGlobals.MAX_RADIO_BUCKETS));
            if (m_bWifiSweep)
            {
                OnWifiSweep_I();
            }
            UpdateSweepPages_I();
        }

        /// <summary>
        /// The sweep's n bins into ScannedFrequencies and RawSignalStrengths (raw units or dBm), the peak hold (running
        /// maximum), the snapshot (the first sweep, else the menu's) and the delta (raw - snapshot).
        /// </summary>
        private void StoreSweep_I(float[] afHz, int[] aiDbm, int iNElems)
        {
            int[] aiRaw = DataGlobals.RawSignalStrengths;
            m_aiSweepDbm = aiDbm.Take(iNElems).ToArray();
            for (int i = 0; i < iNElems; i++)
            {
                DataGlobals.SpectrumTrace_ScannedFrequencies[i] = afHz[i];
                aiRaw[i] = m_bSweepRaw ? Helpers.SignalStrength_DbmToRaw_Sleuth(aiDbm[i]) : aiDbm[i];
                DataGlobals.PeakHoldSignalStrengths[i] = Math.Max(DataGlobals.PeakHoldSignalStrengths[i], aiRaw[i]);
            }
            if (!m_bSnapshotTaken)
            {
                TakeSnapshot_I();
            }
            for (int i = 0; i < iNElems; i++)
            {
                DataGlobals.DeltaSignalStrengths[i] = aiRaw[i] - DataGlobals.SnapshotSignalStrengths[i];
            }
        }

        /// <summary>
        /// The Wi-Fi sweep apps: IsmBand's per-channel data (it clamps its argument, so a copy) and the rows that only
        /// their caller adds: the spectrum heatmap's raw row and the Sleuth channel spectrogram's 13 channel maxima.
        /// </summary>
        private void OnWifiSweep_I()
        {
            int iNElems = m_aiSweepDbm.Length;
            long[] alHz = DataGlobals.SpectrumTrace_ScannedFrequencies.Take(iNElems).Select(f => (long)f).ToArray();
            IsmBand.Instance.UpdateChannelData(alHz, (int[])m_aiSweepDbm.Clone(), iNElems);
            foreach (Control oChart in Charts_I())
            {
                if (oChart is Sleuth_SpectrumHeatmap2)
                {
                    ((Sleuth_SpectrumHeatmap2)oChart).CircQData.Add(DataGlobals.RawSignalStrengths.Take(iNElems).Select(i => (float)i).ToArray());
                }
                else if (oChart is Sleuth_ChannelSpectrogram2)
                {
                    ((Sleuth_ChannelSpectrogram2)oChart).CircQData.Add(IsmBand.AvailableChannels24X.Take(IsmBand.COUNT_WIFICHANNELS_24X_5X)
                        .Select(iChannel => (float)Helpers.SignalStrength_DbmToRaw_Sleuth(IsmBand.ChannelMaxima[iChannel])).ToArray());
                }
            }
        }

        // The sweep's total power: the power sum of its bins, in dBm.
        private static int TotalPowerDbm_I(int[] aiDbm)
        {
            return (int)Math.Round(10 * Math.Log10(aiDbm.Sum(i => Math.Pow(10, i / 10.0))));
        }

        /// <summary>
        /// "Best Wi-Fi Channel": a window with the best-channel heatmap, updated with each set of results.
        /// </summary>
        private void ShowBestChannel_I()
        {
            if (m_frmBestChannel == null || m_frmBestChannel.IsDisposed)
            {
                m_frmBestChannel = new Form { Text = "Best Wi-Fi Channel", Size = new Size(800, 500), StartPosition = FormStartPosition.CenterParent };
                m_BestChannel = new Sleuth_BestChannelHeatmap2 { Dock = DockStyle.Fill };
                m_frmBestChannel.Controls.Add(m_BestChannel);
                m_frmBestChannel.Show(this);
            }
            m_frmBestChannel.Activate();
        }

        private void UpdateBestChannel_I()
        {
            if (m_frmBestChannel != null && !m_frmBestChannel.IsDisposed)
            {
                m_BestChannel.UpdateData_Real(m_frmBestChannel);
            }
        }

        private void TakeSnapshot_I()
        {
            Array.Copy(DataGlobals.RawSignalStrengths, DataGlobals.SnapshotSignalStrengths, DataGlobals.SnapshotSignalStrengths.Length);
            IsmBand.IsFirstScan = true;
            m_bSnapshotTaken = true;
            DataGlobals.RFExplorerBucketResults_Snapshot?.Update(m_aiSweepDbm, m_aiSweepDbm.Length);
        }

        /// <summary>
        /// Each page's update: the charts that take the sweep in their own form, the others UpdateData_Real().
        /// </summary>
        private void UpdateSweepPages_I()
        {
            float[] afHz = DataGlobals.SpectrumTrace_ScannedFrequencies;
            foreach (Control oChart in Charts_I())
            {
                if (oChart is Sleuth_SelectSpectrum2)
                {
                    ((Sleuth_SelectSpectrum2)oChart).UpdateData_BestVals(afHz, DataGlobals.RawSignalStrengths);
                    ((Sleuth_SelectSpectrum2)oChart).UpdateData_Maxima(afHz, DataGlobals.PeakHoldSignalStrengths);
                }
                else if (oChart is BasicFullSpectrum)
                {
                    ((BasicFullSpectrum)oChart).UpdateData_BestVals(afHz, DataGlobals.RawSignalStrengths);
                    ((BasicFullSpectrum)oChart).UpdateData_Maxima(afHz, DataGlobals.PeakHoldSignalStrengths, null);
                }
                else if (oChart is Sleuth_CollectiveRfSingleTimecourse2)
                {
                    if (m_aiSweepDbm.Length > 0)
                    {
                        ((Sleuth_CollectiveRfSingleTimecourse2)oChart).UpdateData_Real(TotalPowerDbm_I(m_aiSweepDbm));
                    }
                }
                else if (oChart is TopoSpectrum)
                {
                    ((TopoSpectrum)oChart).UpdateData(m_aiSweepDbm.Select(i => (float)-i).ToArray(), m_aiSweepDbm.Length);
                }
                else if (oChart is TopoChannels)
                {
                    // It rebuilds its row of channel bars from RawSignalStrengths.
                    ((TopoChannels)oChart).UpdateData(new float[DataGlobals.FullPointsPerScan], DataGlobals.FullPointsPerScan);
                }
                else
                {
                    oChart.GetType().GetMethod("UpdateData_Real", Type.EmptyTypes)?.Invoke(oChart, null);
                }
            }
        }

        #endregion

        #region Spectrum analyser apps

        // A page hosting a chart wrapper: the host makes the chart control, the wrapper draws on it and is kept in its Tag.
        private static Pesgo WrapperPage_I(Func<Pesgo, object> fnNewWrapper)
        {
            Pesgo oPesgo = new Pesgo();
            oPesgo.Tag = fnNewWrapper(oPesgo);
            return oPesgo;
        }

        // The stand-in chart starts with no subsets: the traces are recreated with theirs over the span's points.
        private static InitialProperties Props_I(int iNSubsets)
        {
            return new InitialProperties { PropNSubsets = iNSubsets, PropNDataPoints = DataGlobals.FullPointsPerScan };
        }

        private static Control[] RfxPages_I()
        {
            return new Control[] { new GlacialList(),
                WrapperPage_I(p => { RFXSpectrumTrace o = new RFXSpectrumTrace(p, "Spectrum Trace", ""); o.Recreate(SpectrumType.FullSpectrum, Props_I(3)); return o; }),
                WrapperPage_I(p => { RFXContourMap o = new RFXContourMap(p, "Contour Map", "", RFXContourMap.RFX_HEATMAP_NCOLS, BasicHeatmapRFX.MAX_ROWS); o.Recreate(SpectrumType.FullSpectrum, new InitialProperties()); return o; }),
                WrapperPage_I(p => { RFXTopographicMap o = new RFXTopographicMap(p, "Topographic Map", "", DataGlobals.FullPointsPerScan, 100); o.Recreate(SpectrumType.FullSpectrum, new InitialProperties()); return o; }),
                WrapperPage_I(p => { RFXDeltaTrace o = new RFXDeltaTrace(p, "Delta Trace", ""); o.Recreate(SpectrumType.FullSpectrum, Props_I(1)); return o; }),
                WrapperPage_I(p => { RFXThresholdTrace o = new RFXThresholdTrace(p, "Threshold Trace", ""); o.Recreate(SpectrumType.WhiteSpectrum, Props_I(2)); return o; }),
                WrapperPage_I(p => { IWIntermodTrace o = new IWIntermodTrace(p, "White Spectrum", ""); o.Recreate(SpectrumType.WhiteSpectrum, Props_I(1)); return o; }) };
        }

        private static Control[] IwPages_I()
        {
            return new Control[] { new GlacialList(),
                WrapperPage_I(p => { IWSpectrumTrace o = new IWSpectrumTrace(p, "Spectrum Trace", ""); o.Recreate(SpectrumType.FullSpectrum, Props_I(2)); return o; }),
                WrapperPage_I(p => { IWContourMap o = new IWContourMap(p, "Contour Map", "", DataGlobals.FullPointsPerScan, BasicHeatmapIW.MAX_ROWS); o.Recreate(SpectrumType.FullSpectrum, new InitialProperties()); return o; }),
                WrapperPage_I(p => { IWTopographicMap o = new IWTopographicMap(p, "Topographic Map", "", DataGlobals.FullPointsPerScan, 100); o.Recreate(SpectrumType.FullSpectrum, new InitialProperties()); return o; }),
                WrapperPage_I(p => { IWDeltaTrace o = new IWDeltaTrace(p, "Delta Trace", ""); o.Recreate(SpectrumType.FullSpectrum, Props_I(1)); return o; }),
                WrapperPage_I(p => { IWIntermodTrace o = new IWIntermodTrace(p, "White Spectrum", ""); o.Recreate(SpectrumType.WhiteSpectrum, Props_I(1)); return o; }) };
        }

        private static Control[] ContourPages_I()
        {
            ContourMap oContour = new ContourMap("Contour Map", "", DataGlobals.FullPointsPerScan, BasicHeatmap2.MAX_ROWS);
            oContour.Recreate(new InitialProperties());
            return new Control[] { null, oContour };
        }

        // Before the charts are built: the span of the DataGlobals constructor over FreqSpectrumSteps points, in dBm.
        private void InitSpectrumSweep_I()
        {
            if (IsSpectrumApp_I())
            {
                InitSweep_I(DataGlobals.SpectrumTrace_InitialStartFreq, DataGlobals.SpectrumTrace_InitialEndFreq, DataGlobals.FreqSpectrumSteps, false);
            }
        }

        private bool IsSpectrumApp_I()
        {
            Func<Control[]> fnPages;
            return s_PageSets.TryGetValue(m_eApp, out fnPages) && new Func<Control[]>[] { RfxPages_I, IwPages_I, ContourPages_I }.Contains(fnPages);
        }

        private IEnumerable<object> Wrappers_I()
        {
            return Charts_I().Select(c => c.Tag).Where(o => o != null);
        }

        /// <summary>
        /// The white-space grid lists the free spans; the pages are named after their wrappers; the RF Explorer
        /// results (the delta traces compare with the snapshot, taken with the other holders' snapshot).
        /// </summary>
        private void InitSpectrumApp_I()
        {
            if (!IsSpectrumApp_I())
            {
                return;
            }
            GlacialList oGrid = m_Grid as GlacialList;
            if (oGrid != null)
            {
                oGrid.Columns.Add("Start", 120);
                oGrid.Columns.Add("End", 120);
                oGrid.Columns.Add("Bandwidth", 120);
                WhitespaceGrid.Init(ref oGrid);
            }
            foreach (TabPage oPage in m_TabControl.TabPages.Cast<TabPage>().Where(p => p.Controls[0].Tag != null))
            {
                oPage.Text = oPage.Controls[0].Tag.GetType().Name;
            }
            DataGlobals.RFExplorerBucketResults_Current = new SimpleBucketResults();
            DataGlobals.RFExplorerBucketResults_Snapshot = new SimpleBucketResults();
        }

        /// <summary>
        /// The white spaces of a sweep: each run of bins below WhiteSpaceThreshold (the bins RFXThresholdTrace
        /// leaves low), from its first to its last bin's frequency, at most MAX_WHITESPACE_SPANS.
        /// </summary>
        private static ArrayList FindWhiteSpaces_I(float[] afHz, int[] aiDbm, int iNElems)
        {
            ArrayList aoRegions = new ArrayList();
            int iRunStart = -1;
            for (int i = 0; i <= iNElems && aoRegions.Count < DataGlobals.MAX_WHITESPACE_SPANS; i++)
            {
                bool bWhite = (i < iNElems) && (aiDbm[i] < DataGlobals.WhiteSpaceThreshold);
                if (bWhite && iRunStart < 0)
                {
                    iRunStart = i;
                }
                else if (!bWhite && iRunStart >= 0)
                {
                    aoRegions.Add(new WhiteSpaceRegion { StartFreqHz = (long)afHz[iRunStart], EndFreqHz = (long)afHz[i - 1] });
                    iRunStart = -1;
                }
            }
            return aoRegions;
        }

        /// <summary>
        /// A sweep (dBm) of the spectrum analyser apps: the RF Explorer results, the white spaces, each wrapper's
        /// update call and the contour rows.
        /// </summary>
        private void OnSpectrumSweep_I(InteropDataType eType, float[] afHz, int[] aiDbm, int iNElems)
        {
            if (IsDisposed || !IsSpectrumApp_I() || eType != InteropDataType.DataType_FullSpectrum)
            {
                return;
            }
            DataGlobals.RFExplorerBucketResults_Current.Update(aiDbm, iNElems);
            double[] adHz = afHz.Take(iNElems).Select(f => (double)f).ToArray();
            long[] ai64Hz = afHz.Take(iNElems).Select(f => (long)f).ToArray();
            float[] afDbm = aiDbm.Take(iNElems).Select(i => (float)i).ToArray();
            long lStartHz = (long)DataGlobals.SpectrumTrace_StartFrequency, lEndHz = (long)DataGlobals.SpectrumTrace_EndFrequency;
            ArrayList aoWhiteSpaces = FindWhiteSpaces_I(afHz, aiDbm, iNElems);
            foreach (object oWrapper in Wrappers_I())
            {
                if (oWrapper is RFXSpectrumTrace)
                {
                    RFXSpectrumTrace oTrace = (RFXSpectrumTrace)oWrapper;
                    oTrace.UpdateTraces_WithReference(iNElems, adHz, aiDbm, DataGlobals.PeakHoldSignalStrengths, RFXSpectrumTrace.ReferenceTraceFrequenciesHz,
                        RFXSpectrumTrace.ReferenceTraceAmplitudes_dBm, RFXSpectrumTrace.ReferenceCount_DataPoints_Trace);
                    oTrace.UpdateWhiteSpaceSpans(aoWhiteSpaces);
                }
                else if (oWrapper is RFXThresholdTrace)
                {
                    ((RFXThresholdTrace)oWrapper).UpdateTraces(iNElems, adHz, aiDbm);
                    ((RFXThresholdTrace)oWrapper).UpdateWhiteSpaceSpans(aoWhiteSpaces);
                }
                else if (oWrapper is RFXDeltaTrace)
                {
                    ((RFXDeltaTrace)oWrapper).UpdateTraces(iNElems, adHz, aiDbm);
                }
                else if (oWrapper is RFXContourMap)
                {
                    // Its rows are RFX_HEATMAP_NCOLS wide: the sweep condensed to that many buckets
                    int iNCols = RFXContourMap.RFX_HEATMAP_NCOLS;
                    int[] aiCols = new int[iNCols];
                    long[] ai64Cols = new long[iNCols];
                    Helpers.CondenseRawData(aiDbm, ai64Hz, iNElems, ref aiCols, ref ai64Cols, iNCols);
                    RFXContourMap oContour = (RFXContourMap)oWrapper;
                    oContour.UpdateData(oContour.m_pesgo, aiCols.Select(i => (float)i).ToArray(), iNCols, lStartHz, lEndHz);
                }
                else if (oWrapper is RFXTopographicMap)
                {
                    ((RFXTopographicMap)oWrapper).UpdateData(((RFXTopographicMap)oWrapper).m_pesgo, afDbm, iNElems, lStartHz, lEndHz);
                }
                else if (oWrapper is IWSpectrumTrace)
                {
                    ((IWSpectrumTrace)oWrapper).UpdateTraces(iNElems, adHz, aiDbm);
                    ((IWSpectrumTrace)oWrapper).UpdateWhiteSpaceSpans(aoWhiteSpaces);
                }
                else if (oWrapper is IWContourMap)
                {
                    // Its rows are the sweep's -dBm (ScaleYDataF negates them back)
                    IWContourMap oContour = (IWContourMap)oWrapper;
                    oContour.GetCircQData().Add(afDbm.Select(f => -f).ToArray());
                    oContour.UpdateData(oContour.m_pesgo, iNElems, ContourData.AddNextSweep);
                }
                else if (oWrapper is IWTopographicMap)
                {
                    ((IWTopographicMap)oWrapper).UpdateData(((IWTopographicMap)oWrapper).m_pesgo, afDbm, iNElems);
                }
                else if (oWrapper is IWDeltaTrace)
                {
                    ((IWDeltaTrace)oWrapper).UpdateTraces(iNElems, adHz, aiDbm);
                }
                else if (oWrapper is IWIntermodTrace)
                {
                    ((IWIntermodTrace)oWrapper).UpdateChart_SpectrumTrace(ai64Hz, aiDbm, DataGlobals.WhiteSpaceThreshold);
                }
            }
            foreach (ContourMap oContour in Charts_I().OfType<ContourMap>())
            {
                oContour.CircQData.Add(afDbm.Select(f => -f).ToArray());
                oContour.UpdateData(iNElems, ContourData.AddNextSweep);
            }
            if (m_Grid is GlacialList)
            {
                WhitespaceGrid.UpdateGridWhiteSpaces((GlacialList)m_Grid, aoWhiteSpaces);
            }
        }

        #endregion

        #region IScannerCallbacks

        public void Callback_BssidListScanCompleted(ArrayList aoBssidInfos)
        {
        }

        public void Callback_BssidListScanCompleted2(ArrayList aoBssidInfos, Int64 lParam1, Int64 lParam2)
        {
            Callback_BssidListScanCompleted(aoBssidInfos);
        }

        public void Callback_WmCopyData(InteropDataType eInteropDataType, float[] afScannedFrequencies, int[] aiSignalStrengths, int iNElems)
        {
            OnSweep_I(eInteropDataType, afScannedFrequencies, aiSignalStrengths, iNElems);
            OnSpectrumSweep_I(eInteropDataType, afScannedFrequencies, aiSignalStrengths, iNElems);
        }

        public void Callback_WmCopyData2(InteropDataType eInteropDataType, int[] aiChannelValues, int iNElems)
        {
            if (eInteropDataType == InteropDataType.DataType_GetChannelBlastData)
            {
                OnChannelBlast_I(aiChannelValues, iNElems);
            }
            else if (eInteropDataType == InteropDataType.DataType_BestChannelResults)
            {
                OnEagleScan_I(aiChannelValues, iNElems);
            }
            else
            {
                m_aoGaugeRound[eInteropDataType] = aiChannelValues.Take(iNElems).ToArray();
            }
        }

        public void Callback_WmCopyData3(InteropDataType eInteropDataType, int iValue)
        {
            if (eInteropDataType == InteropDataType.DataType_BestChannelElapsedTime)
            {
                DataGlobals.BestChannelElapsedTimeMSecs = (uint)iValue;
                EaglePlaybackGridCtrl.ElapsedTimeInSecs = iValue / 1000;
            }
            else if (eInteropDataType == InteropDataType.DataType_NEW_PING_DATA_IS_READY)
            {
                OnGaugeRound_I();
            }
        }

        public void Callback_WmCopyData4(InteropDataType eInteropDataType, BestChannelResults[] aoBestChannelResults, int iNElems)
        {
            DataGlobals.BestChannelResults = aoBestChannelResults;
            UpdateBestChannel_I();
        }

        public void Callback_SleuthScanCompleted()
        {
        }

        public void Callback_ExitApp()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Close));
            }
            else
            {
                Close();
            }
        }

        public void Callback_StopLogging()
        {
        }

        #endregion
    }
}
