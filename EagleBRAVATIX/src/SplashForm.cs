using System;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;
using ComponentFactory.Krypton.Toolkit;

namespace EagleBRAVATIX
{
    /// <summary>
    /// The splash screens' common part: one instance per splash class (T), shown while the engine
    /// initialises, with the adapter's device name, service name and address and a progress bar that
    /// each EventHandler call advances.
    /// </summary>
    public class SplashForm<T> : KryptonForm where T : SplashForm<T>, new()
    {
        private static T s_oInstance = null;
        private readonly KryptonLabel m_lblDeviceName = new KryptonLabel();
        private readonly KryptonLabel m_lblServiceName = new KryptonLabel();
        private readonly KryptonLabel m_lblMACAddress = new KryptonLabel();
        private readonly ProgressBar m_oProgress = new ProgressBar();

        protected SplashForm(string strTitle)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(420, 150);
            BackColor = Color.White;

            KryptonLabel lblTitle = new KryptonLabel();
            lblTitle.Text = strTitle;
            lblTitle.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            lblTitle.SetBounds(12, 10, 396, 30);
            m_lblDeviceName.SetBounds(12, 48, 396, 18);
            m_lblServiceName.SetBounds(12, 68, 396, 18);
            m_lblMACAddress.SetBounds(12, 88, 396, 18);
            m_oProgress.SetBounds(12, 118, 396, 16);
            Controls.AddRange(new Control[] { lblTitle, m_lblDeviceName, m_lblServiceName, m_lblMACAddress, m_oProgress });
        }

        public static T Instance
        {
            get
            {
                if (s_oInstance == null || s_oInstance.IsDisposed)
                {
                    s_oInstance = new T();
                }
                return s_oInstance;
            }
        }

        public string DeviceName
        {
            get { return m_lblDeviceName.Text; }
            set { m_lblDeviceName.Text = value; }
        }

        public string ServiceName
        {
            get { return m_lblServiceName.Text; }
            set { m_lblServiceName.Text = value; }
        }

        public string MACAddress
        {
            get { return m_lblMACAddress.Text; }
            set { m_lblMACAddress.Text = value; }
        }

        public static void ShowSplash()
        {
            Instance.Show();
            Instance.Refresh();
        }

        public static void HideSplash()
        {
            if (s_oInstance == null || s_oInstance.IsDisposed)
            {
                return;
            }
            if (s_oInstance.InvokeRequired)
            {
                s_oInstance.BeginInvoke(new MethodInvoker(HideSplash));
                return;
            }
            s_oInstance.Hide();
        }

        /// <summary>
        /// Runs on the splash's thread: CloseSplash hides it, eEventHandlerNOP does nothing, any other
        /// code advances the progress bar. Returns 0.
        /// </summary>
        public static Int32 EventHandler(EventHandlerCode eCode)
        {
            if (eCode == EventHandlerCode.CloseSplash)
            {
                HideSplash();
            }
            else if (eCode != EventHandlerCode.eEventHandlerNOP)
            {
                ProgressBar oProgress = Instance.m_oProgress;
                oProgress.Value = (oProgress.Value + 2) % (oProgress.Maximum + 1);
                Instance.Refresh();
            }
            return 0;
        }
    }
}
