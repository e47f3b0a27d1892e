// Stand-in for DaqServer, the server that takes the data the diagnostic access point sends. No access point is
// here, so the instance receives nothing. Reading Instance starts it (as the connect path does); in demo mode
// (OpenwrtGlobals.RunInDemoMode) its own thread simulates the access point once a second: a bounded random walk of
// Tx bits/s per 2.4 GHz channel, written to OpenwrtGlobals' per-channel arrays and posted, as percentages by
// channel index (DataType_GetChannelBlastData), to the main window through DataGlobals.OurMainUiContext and
// DataGlobals.UpdateGui_FromWorkerThread. It stops when the main window closes.
using System;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;

namespace MiriLor
{
    public class DaqServer
    {
        private static DaqServer s_oInstance = null;
        private static readonly object s_oLock = new object();
        private static readonly Random s_oRandom = new Random();

        private readonly Thread m_thdDaq;
        private readonly Form m_frmMain;

        // A server whose main window has closed is done; the next read starts a new one.
        public static DaqServer Instance
        {
            get
            {
                lock (s_oLock)
                {
                    if (s_oInstance == null || !s_oInstance.m_thdDaq.IsAlive)
                    {
                        s_oInstance = new DaqServer();
                    }
                    return s_oInstance;
                }
            }
        }

        private DaqServer()
        {
            m_frmMain = DataGlobals.MainForm;
            m_thdDaq = new Thread(ThreadProc_Daq) { IsBackground = true, Name = "DaqServer" };
            m_thdDaq.Start();
        }

        private void ThreadProc_Daq()
        {
            int[] aiChannels = IsmBand.AvailableChannels24X;
            int iNChannels = DataGlobals.MAX_PROFILER24X_CHANNELS;
            int[] aiTxBitsPerSec = new int[iNChannels];
            for (int i = 0; i < iNChannels; i++)
            {
                aiTxBitsPerSec[i] = s_oRandom.Next(OpenwrtGlobals.BELRIDEX_100PERCENT_TX_BITS_PER_SEC / 5, OpenwrtGlobals.BELRIDEX_100PERCENT_TX_BITS_PER_SEC * 4 / 5);
            }
            int iTick = 0;
            while (m_frmMain != null && !m_frmMain.IsDisposed && !m_frmMain.Disposing)
            {
                if (OpenwrtGlobals.RunInDemoMode)
                {
                    // Each channel moves up to 5 % of full scale either way, kept within 0..100 %
                    int[] aiPercents = new int[iNChannels];
                    for (int i = 0; i < iNChannels; i++)
                    {
                        int iStep = OpenwrtGlobals.BELRIDEX_100PERCENT_TX_BITS_PER_SEC / 20;
                        aiTxBitsPerSec[i] = Math.Max(0, Math.Min(OpenwrtGlobals.BELRIDEX_100PERCENT_TX_BITS_PER_SEC, aiTxBitsPerSec[i] + s_oRandom.Next(-iStep, iStep + 1)));
                        int iChannel = aiChannels[i];
                        OpenwrtGlobals.BelridexChannelTxBitsPerSec[iChannel] = aiTxBitsPerSec[i];
                        OpenwrtGlobals.BelridexChannelPercentages[iChannel] = Math.Min(100, (int)((long)aiTxBitsPerSec[i] * 100 / 1000000));
                        aiPercents[i] = OpenwrtGlobals.BelridexChannelPercentages[iChannel];
                    }
                    // The radio visits the channels in turn, one a second
                    OpenwrtGlobals.CurrentChannel = aiChannels[iTick % iNChannels];
                    OpenwrtGlobals.Counter_NantxWatchdog = 0;
                    iTick++;

                    SynchronizationContext oUiContext = DataGlobals.OurMainUiContext;
                    SendOrPostCallback oUpdateGui = DataGlobals.UpdateGui_FromWorkerThread;
                    if (oUiContext != null && oUpdateGui != null)
                    {
                        oUiContext.Post(oUpdateGui, new object[] { InteropDataType.DataType_GetChannelBlastData, aiPercents });
                    }
                }
                Thread.Sleep(1000);
            }
        }
    }
}
