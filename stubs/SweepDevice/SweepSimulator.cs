// Stand-in for the RF sweep device (the spectrum receiver behind the Sleuth engine and the other spectrum
// apps). There is no sweep device here, so this is the device's simulation (DeviceType.Simulator): started
// with the span (start Hz, end Hz, points) and a period, each period every bin takes a bounded random walk in
// dBm (up to 3 dB either way, within -113..-32) and the sweep is handed, as fresh copies, to the callback on the
// UI thread through DataGlobals.OurMainUiContext as Callback_WmCopyData(DataType_FullSpectrum, afHz, aiDbm, n),
// where the device's engine sends WM_COPYDATA.
// For the Sleuth apps it also does the Sleuth engine's part: every few sweeps it scores the 13 Wi-Fi
// channels from the sweeps seen so far (BestChannelScorer) and hands the results on as
// Callback_WmCopyData3(DataType_BestChannelElapsedTime, ms since the start), then
// Callback_WmCopyData4(DataType_BestChannelResults, ...).
using System;
using System.Threading;
using CalvaTro.Charts;

namespace CalvaTro
{
    public static class SweepSimulator
    {
        public const int MIN_DBM = -113;
        public const int MAX_DBM = -32;
        private const int MAX_STEP_DB = 3;
        private const int SWEEPS_PER_SCORE = 5;
        private static readonly object s_oLock = new object();
        private static readonly Random s_oRandom = new Random();
        private static Timer s_oTimer = null;
        private static deltype07 s_fnSweep = null;
        private static float[] s_afHz = new float[0];
        private static int[] s_aiDbm = new int[0];
        private static deltype10 s_fnBestChannels = null;
        private static deltype09 s_fnElapsed = null;
        private static BestChannelScorer s_oScorer = null;
        private static int s_iSweeps = 0;
        private static DateTime s_dtStarted = DateTime.Now;

        /// <summary>
        /// Starts the sweeps over iNPoints bins evenly spread over lStartHz..lEndHz, one each iPeriodMs; with
        /// fnBestChannels, the best-channel scores and the elapsed time too.
        /// </summary>
        public static void Start(deltype07 fnSweep, long lStartHz, long lEndHz, int iNPoints, int iPeriodMs,
            deltype10 fnBestChannels = null, deltype09 fnElapsed = null)
        {
            lock (s_oLock)
            {
                Stop();
                s_fnSweep = fnSweep;
                s_fnBestChannels = fnBestChannels;
                s_fnElapsed = fnElapsed;
                s_oScorer = new BestChannelScorer();
                s_iSweeps = 0;
                s_dtStarted = DateTime.Now;
                s_afHz = new float[iNPoints];
                s_aiDbm = new int[iNPoints];
                double dStepHz = (iNPoints > 1) ? (double)(lEndHz - lStartHz) / (iNPoints - 1) : 0;
                for (int i = 0; i < iNPoints; i++)
                {
                    s_afHz[i] = (float)(lStartHz + i * dStepHz);
                    s_aiDbm[i] = s_oRandom.Next(-105, -70);
                }
                s_oTimer = new Timer(Sweep, null, 0, iPeriodMs);
            }
        }

        public static void Stop()
        {
            lock (s_oLock)
            {
                if (s_oTimer != null)
                {
                    s_oTimer.Dispose();
                    s_oTimer = null;
                }
            }
        }

        private static void Sweep(object oState)
        {
            lock (s_oLock)
            {
                if (s_oTimer == null)
                {
                    return;
                }
                for (int i = 0; i < s_aiDbm.Length; i++)
                {
                    s_aiDbm[i] = Math.Max(MIN_DBM, Math.Min(MAX_DBM, s_aiDbm[i] + s_oRandom.Next(-MAX_STEP_DB, MAX_STEP_DB + 1)));
                }
                float[] afHz = (float[])s_afHz.Clone();
                int[] aiDbm = (int[])s_aiDbm.Clone();
                deltype07 fnSweep = s_fnSweep;
                deltype10 fnBestChannels = s_fnBestChannels;
                deltype09 fnElapsed = s_fnElapsed;
                SynchronizationContext oUiContext = DataGlobals.OurMainUiContext;
                if (oUiContext == null)
                {
                    return;
                }
                if (fnSweep != null)
                {
                    oUiContext.Post(delegate { fnSweep(InteropDataType.DataType_FullSpectrum, afHz, aiDbm, aiDbm.Length); }, null);
                }
                if (fnBestChannels == null)
                {
                    return;
                }
                s_oScorer.AddSweep(afHz, aiDbm, aiDbm.Length);
                if (++s_iSweeps % SWEEPS_PER_SCORE == 0)
                {
                    BestChannelResults[] aoResults = s_oScorer.Score();
                    int iElapsedMs = (int)(DateTime.Now - s_dtStarted).TotalMilliseconds;
                    if (fnElapsed != null)
                    {
                        oUiContext.Post(delegate { fnElapsed(InteropDataType.DataType_BestChannelElapsedTime, iElapsedMs); }, null);
                    }
                    oUiContext.Post(delegate { fnBestChannels(InteropDataType.DataType_BestChannelResults, aoResults, aoResults.Length); }, null);
                }
            }
        }
    }
}

namespace CalvaTro
{
    /// <summary>
    /// The Sleuth engine's best-channel score, stood in for. Each 2.4 GHz channel (1..13) collects every bin of every
    /// sweep that falls in its 22 MHz (IsmBand.FreqHzToChannels). Its score is where the mean of those bins lies
    /// between the loudest and the quietest level: -32 dBm scores 0, -113 dBm scores 100, so a quieter channel
    /// scores higher. The results are ranked best first; a channel no bin fell in scores 0.
    /// </summary>
    public class BestChannelScorer
    {
        private const int COUNT_CHANNELS = 13;
        private readonly long[] m_alSumDbm = new long[COUNT_CHANNELS + 1];
        private readonly int[] m_aiBins = new int[COUNT_CHANNELS + 1];

        public void AddSweep(float[] afHz, int[] aiDbm, int iNElems)
        {
            int[] aiChannels = new int[100];
            for (int i = 0; i < iNElems; i++)
            {
                int iCount = IsmBand.FreqHzToChannels((long)afHz[i], ref aiChannels);
                for (int k = 0; k < iCount; k++)
                {
                    if (aiChannels[k] >= 1 && aiChannels[k] <= COUNT_CHANNELS)
                    {
                        m_alSumDbm[aiChannels[k]] += aiDbm[i];
                        m_aiBins[aiChannels[k]]++;
                    }
                }
            }
        }

        public BestChannelResults[] Score()
        {
            BestChannelResults[] aoResults = new BestChannelResults[COUNT_CHANNELS];
            for (int iChannel = 1; iChannel <= COUNT_CHANNELS; iChannel++)
            {
                int iScore = 0;
                if (m_aiBins[iChannel] > 0)
                {
                    double dMeanDbm = (double)m_alSumDbm[iChannel] / m_aiBins[iChannel];
                    iScore = (int)Math.Round((SweepSimulator.MAX_DBM - dMeanDbm) * 100 / (SweepSimulator.MAX_DBM - SweepSimulator.MIN_DBM));
                }
                aoResults[iChannel - 1] = new BestChannelResults { ChannelId = iChannel, RelativeScore = Math.Max(0, Math.Min(100, iScore)) };
            }
            Array.Sort(aoResults, (a, b) => (b.RelativeScore != a.RelativeScore) ? b.RelativeScore.CompareTo(a.RelativeScore) : a.ChannelId.CompareTo(b.ChannelId));
            return aoResults;
        }
    }
}
