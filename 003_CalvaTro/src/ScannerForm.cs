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
using OtherForms;
using PelmeTec;
using RaldaVan;
using WifiBRAVATIX;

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
                new Scanner_ChannelTimecourse(), new Scanner_ChannelUsage(), new Scanner_DifferentialBssids(), new Scanner_BssidParabolas(), new Scanner_BssidTimecourses() } },
        };

        private readonly WhichAppIsRunning m_eApp;
        private MenuStrip m_MenuStrip;
        private TabControl m_TabControl;
        private ToolStripProgressBar m_ProgressBar;
        private Control m_Grid;

        public ScannerForm(WhichAppIsRunning eApp)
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
            Func<Control[]> fnPages;
            if (s_PageSets.TryGetValue(eApp, out fnPages))
            {
                Control[] aoPages = fnPages();
                m_Grid = aoPages[0];
                m_Grid.Dock = DockStyle.Fill;
                SplitContainer oSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel1 };
                oSplit.Panel1.Controls.Add(m_Grid);
                oSplit.Panel2.Controls.Add(m_TabControl);
                Controls.Add(oSplit);
                Load += delegate { oSplit.SplitterDistance = 200; };
                foreach (Control oChart in aoPages.Skip(1))
                {
                    TabPage oPage = new TabPage(oChart.GetType().Name);
                    oChart.Dock = DockStyle.Fill;
                    oPage.Controls.Add(oChart);
                    m_TabControl.TabPages.Add(oPage);
                }
            }
            else
            {
                Controls.Add(m_TabControl);
            }
            Controls.Add(oStatusStrip);
            Controls.Add(m_MenuStrip);
            MainMenuStrip = m_MenuStrip;

            Text = eApp.ToString();
            Size = new Size(1024, 720);
            StartPosition = FormStartPosition.CenterScreen;
        }

        public WhichAppIsRunning App
        {
            get { return m_eApp; }
        }

        public TabControl Pages
        {
            get { return m_TabControl; }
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
        }

        /// <summary>
        /// Starts WifiInfo's scan thread; with no wlan interface here, offers demo mode (the simulated scan).
        /// </summary>
        private void StartWifiScan()
        {
            DataGlobals.UpdateGui_WifiScanCompleted = delegate { OnWifiScanCompleted(); };
            DataGlobals.UpdateGui_WifiScanProgressBar = delegate (object oPercent) { m_ProgressBar.Value = (int)oPercent; };
            if (WifiInfo.Instance.InitWifi())
            {
                return;
            }
            if (new frmDemoMode().ShowDialog(this) == DialogResult.Yes)
            {
                WifiInfo.UseSimulationMode = true;
                WifiInfo.Instance.InitWifi();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// A scan completed: the grid shows WifiInfo.BssidInfos, then each chart draws them.
        /// </summary>
        public void OnWifiScanCompleted()
        {
            ArrayList aoBssidInfos = WifiInfo.BssidInfos;
            UpdatePages(aoBssidInfos, m_Grid);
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
            foreach (TabPage oPage in m_TabControl.TabPages)
            {
                Call_I(oPage.Controls[0], "UpdateData_Real", aoArgs);
            }
        }

        private static void Call_I(Control oTarget, string strMethod, object[] aoArgs)
        {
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
            base.OnFormClosing(e);
        }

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
        }

        public void Callback_WmCopyData2(InteropDataType eInteropDataType, int[] aiChannelValues, int iNElems)
        {
        }

        public void Callback_WmCopyData3(InteropDataType eInteropDataType, int iValue)
        {
        }

        public void Callback_WmCopyData4(InteropDataType eInteropDataType, BestChannelResults[] aoBestChannelResults, int iNElems)
        {
            DataGlobals.BestChannelResults = aoBestChannelResults;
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
