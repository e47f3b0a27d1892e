using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CalvaTro.Charts;
using ComponentFactory.Krypton.Toolkit;

namespace CalvaTro
{
    /// <summary>
    /// The main window: hosts the running app's grid and charts (one tab page per chart) and routes the
    /// device callbacks into the DataGlobals holders.
    /// </summary>
    public class ScannerForm : KryptonForm, IScannerCallbacks
    {
        private readonly WhichAppIsRunning m_eApp;
        private MenuStrip m_MenuStrip;
        private TabControl m_TabControl;

        public ScannerForm(WhichAppIsRunning eApp)
        {
            m_eApp = eApp;
            DataGlobals.ThisApp = eApp;
            DataGlobals.MainForm = this;

            m_MenuStrip = new MenuStrip();
            ToolStripMenuItem oHelpMenu = new ToolStripMenuItem("Help");
            oHelpMenu.DropDownItems.Add("Check for New Version", null, menuCheckForNewVersion_Click);
            m_MenuStrip.Items.Add(oHelpMenu);
            m_TabControl = new TabControl();
            m_TabControl.Dock = DockStyle.Fill;
            Controls.Add(m_TabControl);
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

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            DataGlobals.OurMainUiContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext
                ?? new WindowsFormsSynchronizationContext();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            DataGlobals.IsFormClosing = true;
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
