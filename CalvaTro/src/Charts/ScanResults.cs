using System;

namespace CalvaTro.Charts
{
    /// <summary>
    /// Per-channel statistics of the scans a channel scanner reports (Eagle: one value per channel,
    /// in percent). Index = 0-based channel index; an index without data reads 0.
    /// </summary>
    public class ScanResults
    {
        private int m_iTotalSamples = 0;
        private int[] m_aiCurrent = new int[0];
        private int[] m_aiLowest = new int[0];
        private int[] m_aiHighest = new int[0];
        private double[] m_adSum = new double[0];
        private double[] m_adSumOfSquares = new double[0];

        public int NumberOfChannels
        {
            get { return m_aiCurrent.Length; }
        }

        public int TotalSamples
        {
            get { return m_iTotalSamples; }
        }

        /// <summary>
        /// Adds one scan, aiChannelValues[i] = value of channel index i. A new channel count
        /// (band change) starts the statistics afresh.
        /// </summary>
        public void AddScan(int[] aiChannelValues, int iNElems)
        {
            if (iNElems != m_aiCurrent.Length)
            {
                m_aiCurrent = new int[iNElems];
                m_aiLowest = new int[iNElems];
                m_aiHighest = new int[iNElems];
                m_adSum = new double[iNElems];
                m_adSumOfSquares = new double[iNElems];
                m_iTotalSamples = 0;
            }
            for (int i = 0; i < iNElems; i++)
            {
                int iValue = aiChannelValues[i];
                m_aiCurrent[i] = iValue;
                m_aiLowest[i] = (m_iTotalSamples == 0) ? iValue : Math.Min(m_aiLowest[i], iValue);
                m_aiHighest[i] = (m_iTotalSamples == 0) ? iValue : Math.Max(m_aiHighest[i], iValue);
                m_adSum[i] += iValue;
                m_adSumOfSquares[i] += (double)iValue * iValue;
            }
            m_iTotalSamples++;
        }

        public int Current(int iChannel)
        {
            return HasData(iChannel) ? m_aiCurrent[iChannel] : 0;
        }

        public int Lowest(int iChannel)
        {
            return HasData(iChannel) ? m_aiLowest[iChannel] : 0;
        }

        public int Highest(int iChannel)
        {
            return HasData(iChannel) ? m_aiHighest[iChannel] : 0;
        }

        public int Average(int iChannel)
        {
            return HasData(iChannel) ? (int)Math.Round(m_adSum[iChannel] / m_iTotalSamples) : 0;
        }

        // Population standard deviation of the channel's samples
        public double StandardDeviation(int iChannel)
        {
            if (!HasData(iChannel))
            {
                return 0.0;
            }
            double dMean = m_adSum[iChannel] / m_iTotalSamples;
            double dVariance = (m_adSumOfSquares[iChannel] / m_iTotalSamples) - (dMean * dMean);
            return Math.Sqrt(Math.Max(0.0, dVariance));
        }

        public static T DeepCopy<T>(T oSource) where T : ScanResults
        {
            ScanResults oCopy = (ScanResults)((ScanResults)oSource).MemberwiseClone();
            oCopy.m_aiCurrent = (int[])oSource.m_aiCurrent.Clone();
            oCopy.m_aiLowest = (int[])oSource.m_aiLowest.Clone();
            oCopy.m_aiHighest = (int[])oSource.m_aiHighest.Clone();
            oCopy.m_adSum = (double[])oSource.m_adSum.Clone();
            oCopy.m_adSumOfSquares = (double[])oSource.m_adSumOfSquares.Clone();
            return (T)oCopy;
        }

        private bool HasData(int iChannel)
        {
            return (m_iTotalSamples > 0) && (iChannel >= 0) && (iChannel < m_aiCurrent.Length);
        }
    }
}
