using System;

namespace CalvaTro.Charts
{
    /// <summary>
    /// Latest sweep of a simple analyser (RF Explorer), one dBm value per bucket, and how many
    /// sweeps have been given.
    /// </summary>
    public class SimpleBucketResults
    {
        private uint m_uiCounter_Update = 0;
        private int[] m_aiSignalStrengths_dBm = new int[0];

        public uint Counter_Update
        {
            get { return m_uiCounter_Update; }
        }

        public int[] SignalStrengths_dBm
        {
            get { return m_aiSignalStrengths_dBm; }
        }

        public void Update(int[] aiSignalStrengths_dBm, int iNElems)
        {
            int[] aiCopy = new int[iNElems];
            Array.Copy(aiSignalStrengths_dBm, aiCopy, iNElems);
            m_aiSignalStrengths_dBm = aiCopy;
            m_uiCounter_Update++;
        }
    }
}
