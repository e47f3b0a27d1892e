// Stand-in for the RF sweep device (the spectrum receiver behind the Sleuth engine and the other spectrum
// apps). There is no sweep device here, so this is the device's simulation (DeviceType.Simulator): started
// with the span (start Hz, end Hz, points) and a period, each period every bin takes a bounded random walk in
// dBm (up to 3 dB either way, within -113..-32) and the sweep is handed, as fresh copies, to the callback on the
// UI thread through DataGlobals.OurMainUiContext as Callback_WmCopyData(DataType_FullSpectrum, afHz, aiDbm, n),
// where the device's engine sends WM_COPYDATA.
using System;
using System.Threading;

namespace CalvaTro
{
    public static class SweepSimulator
    {
        public const int MIN_DBM = -113;
        public const int MAX_DBM = -32;
        private const int MAX_STEP_DB = 3;
        private static readonly object s_oLock = new object();
        private static readonly Random s_oRandom = new Random();
        private static Timer s_oTimer = null;
        private static deltype07 s_fnSweep = null;
        private static float[] s_afHz = new float[0];
        private static int[] s_aiDbm = new int[0];

        /// <summary>
        /// Starts the sweeps over iNPoints bins evenly spread over lStartHz..lEndHz, one each iPeriodMs.
        /// </summary>
        public static void Start(deltype07 fnSweep, long lStartHz, long lEndHz, int iNPoints, int iPeriodMs)
        {
            lock (s_oLock)
            {
                Stop();
                s_fnSweep = fnSweep;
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
                SynchronizationContext oUiContext = DataGlobals.OurMainUiContext;
                if (oUiContext != null && fnSweep != null)
                {
                    oUiContext.Post(delegate { fnSweep(InteropDataType.DataType_FullSpectrum, afHz, aiDbm, aiDbm.Length); }, null);
                }
            }
        }
    }
}
