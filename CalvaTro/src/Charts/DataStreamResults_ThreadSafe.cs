namespace CalvaTro.Charts
{
    /// <summary>
    /// DataStreamResults shared between the stream threads and the charts: every access locks.
    /// </summary>
    public class DataStreamResults_ThreadSafe : DataStreamResults
    {
        private readonly object m_oLock = new object();

        public DataStreamResults_ThreadSafe(int iNumberOfDataStreams) : base(iNumberOfDataStreams)
        {
        }

        // A copy taken under the lock (the copy shares the lock object)
        public static DataStreamResults_ThreadSafe DeepCopy(DataStreamResults_ThreadSafe oSource)
        {
            lock (oSource.m_oLock) { return DeepCopy<DataStreamResults_ThreadSafe>(oSource); }
        }

        public override int TotalSamples
        {
            get { lock (m_oLock) { return base.TotalSamples; } }
        }

        public override void AddSample(float[] afKBps)
        {
            lock (m_oLock) { base.AddSample(afKBps); }
        }

        public override float Current(int iStream)
        {
            lock (m_oLock) { return base.Current(iStream); }
        }

        public override float Lowest(int iStream)
        {
            lock (m_oLock) { return base.Lowest(iStream); }
        }

        public override float Highest(int iStream)
        {
            lock (m_oLock) { return base.Highest(iStream); }
        }

        public override float Average(int iStream)
        {
            lock (m_oLock) { return base.Average(iStream); }
        }
    }
}
