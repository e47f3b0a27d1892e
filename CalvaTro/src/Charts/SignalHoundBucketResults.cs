using System;

namespace CalvaTro.Charts
{
    /// <summary>
    /// Spectrum-analyser sweeps, one dBm value per bucket (frequency point). BucketValues_dBm is
    /// the per-bucket mean of the sweeps added (one sweep: that sweep).
    /// </summary>
    public class SignalHoundBucketResults
    {
        private int m_iTotalSamples = 0;
        private double[] m_adSum_dBm = new double[0];

        public int TotalSamples
        {
            get { return m_iTotalSamples; }
        }

        public int[] BucketValues_dBm
        {
            get
            {
                int[] aiValues = new int[m_adSum_dBm.Length];
                for (int i = 0; (m_iTotalSamples > 0) && (i < aiValues.Length); i++)
                {
                    aiValues[i] = (int)Math.Round(m_adSum_dBm[i] / m_iTotalSamples);
                }
                return aiValues;
            }
        }

        // Adds one sweep; a new bucket count starts afresh
        public void AddScan(int[] aiBucketValues_dBm, int iNBuckets)
        {
            if (iNBuckets != m_adSum_dBm.Length)
            {
                m_adSum_dBm = new double[iNBuckets];
                m_iTotalSamples = 0;
            }
            for (int i = 0; i < iNBuckets; i++)
            {
                m_adSum_dBm[i] += aiBucketValues_dBm[i];
            }
            m_iTotalSamples++;
        }
    }
}
