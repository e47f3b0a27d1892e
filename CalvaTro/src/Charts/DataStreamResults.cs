using System;

namespace CalvaTro.Charts
{
    /// <summary>
    /// NetStress rates per data stream (KB/s): current, lowest, highest and average over the
    /// samples added. Index = 0-based stream; an index without data reads 0.
    /// </summary>
    public class DataStreamResults
    {
        private int m_iTotalSamples = 0;
        private float[] m_afCurrent;
        private float[] m_afLowest;
        private float[] m_afHighest;
        private double[] m_adSum;

        public DataStreamResults(int iNumberOfDataStreams)
        {
            m_afCurrent = new float[iNumberOfDataStreams];
            m_afLowest = new float[iNumberOfDataStreams];
            m_afHighest = new float[iNumberOfDataStreams];
            m_adSum = new double[iNumberOfDataStreams];
        }

        public int NumberOfDataStreams
        {
            get { return m_afCurrent.Length; }
        }

        public virtual int TotalSamples
        {
            get { return m_iTotalSamples; }
        }

        // Adds one sample: afKBps[i] = rate of stream i; streams past the array keep 0
        public virtual void AddSample(float[] afKBps)
        {
            for (int i = 0; i < m_afCurrent.Length; i++)
            {
                float fValue = (i < afKBps.Length) ? afKBps[i] : 0.0f;
                m_afCurrent[i] = fValue;
                m_afLowest[i] = (m_iTotalSamples == 0) ? fValue : Math.Min(m_afLowest[i], fValue);
                m_afHighest[i] = (m_iTotalSamples == 0) ? fValue : Math.Max(m_afHighest[i], fValue);
                m_adSum[i] += fValue;
            }
            m_iTotalSamples++;
        }

        public virtual float Current(int iStream)
        {
            return HasData(iStream) ? m_afCurrent[iStream] : 0.0f;
        }

        public virtual float Lowest(int iStream)
        {
            return HasData(iStream) ? m_afLowest[iStream] : 0.0f;
        }

        public virtual float Highest(int iStream)
        {
            return HasData(iStream) ? m_afHighest[iStream] : 0.0f;
        }

        public virtual float Average(int iStream)
        {
            return HasData(iStream) ? (float)(m_adSum[iStream] / m_iTotalSamples) : 0.0f;
        }

        // A copy with its own arrays
        public static T DeepCopy<T>(T oSource) where T : DataStreamResults
        {
            DataStreamResults oCopy = (DataStreamResults)oSource.MemberwiseClone();
            oCopy.m_afCurrent = (float[])oSource.m_afCurrent.Clone();
            oCopy.m_afLowest = (float[])oSource.m_afLowest.Clone();
            oCopy.m_afHighest = (float[])oSource.m_afHighest.Clone();
            oCopy.m_adSum = (double[])oSource.m_adSum.Clone();
            return (T)oCopy;
        }

        private bool HasData(int iStream)
        {
            return (m_iTotalSamples > 0) && (iStream >= 0) && (iStream < m_afCurrent.Length);
        }
    }
}
