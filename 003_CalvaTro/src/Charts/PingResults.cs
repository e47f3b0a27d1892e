using System;

namespace CalvaTro.Charts
{
    /// <summary>
    /// WifiGauge ping results per device (connection): received rate in bytes/s with its
    /// statistics, connection status, drop count and SSID. Index = 0-based device; an index
    /// without data reads 0 (or "").
    /// </summary>
    public class PingResults
    {
        private int m_iTotalSamples = 0;
        private int[] m_aiCurrentRaw = new int[0];
        private int[] m_aiLowestRaw = new int[0];
        private int[] m_aiHighestRaw = new int[0];
        private double[] m_adSumRaw = new double[0];
        private int[] m_aiConnectionStatuses = new int[0];
        private int[] m_aiConnectionDrops = new int[0];
        private string[] m_astrConnectionSsids = new string[0];

        public int NumberOfConnections
        {
            get { return m_aiCurrentRaw.Length; }
        }

        public int TotalSamples
        {
            get { return m_iTotalSamples; }
        }

        /// <summary>
        /// Adds one ping round: per device the rate (bytes/s), and, where given, the connection
        /// status, the engine's drop count and the SSID (null: keep the last). A new device count
        /// starts afresh.
        /// </summary>
        public void AddSample(int[] aiRawBytesPerSec, int[] aiConnectionStatuses, int[] aiConnectionDrops, string[] astrConnectionSsids)
        {
            int iCount = aiRawBytesPerSec.Length;
            if (iCount != m_aiCurrentRaw.Length)
            {
                m_aiCurrentRaw = new int[iCount];
                m_aiLowestRaw = new int[iCount];
                m_aiHighestRaw = new int[iCount];
                m_adSumRaw = new double[iCount];
                m_aiConnectionStatuses = new int[iCount];
                m_aiConnectionDrops = new int[iCount];
                m_astrConnectionSsids = new string[iCount];
                m_iTotalSamples = 0;
            }
            for (int i = 0; i < iCount; i++)
            {
                int iRaw = aiRawBytesPerSec[i];
                m_aiCurrentRaw[i] = iRaw;
                m_aiLowestRaw[i] = (m_iTotalSamples == 0) ? iRaw : Math.Min(m_aiLowestRaw[i], iRaw);
                m_aiHighestRaw[i] = (m_iTotalSamples == 0) ? iRaw : Math.Max(m_aiHighestRaw[i], iRaw);
                m_adSumRaw[i] += iRaw;
                // Statuses, drops and SSIDs not given keep their last values
                if (aiConnectionStatuses != null) { m_aiConnectionStatuses[i] = aiConnectionStatuses[i]; }
                if (aiConnectionDrops != null) { m_aiConnectionDrops[i] = aiConnectionDrops[i]; }
                if (astrConnectionSsids != null) { m_astrConnectionSsids[i] = astrConnectionSsids[i]; }
            }
            m_iTotalSamples++;
        }

        public int Current_Raw(int iDevice)
        {
            return HasData(iDevice) ? m_aiCurrentRaw[iDevice] : 0;
        }

        public int Lowest_Raw(int iDevice)
        {
            return HasData(iDevice) ? m_aiLowestRaw[iDevice] : 0;
        }

        public int Highest_Raw(int iDevice)
        {
            return HasData(iDevice) ? m_aiHighestRaw[iDevice] : 0;
        }

        public float Average_Raw(int iDevice)
        {
            return HasData(iDevice) ? (float)(m_adSumRaw[iDevice] / m_iTotalSamples) : 0.0f;
        }

        // Current rate as a percentage (0..100) of the optimal ping rate
        public int Current_Percent(int iDevice)
        {
            uint uiOptimal = DataGlobals.OptimalPingRateBytesPerSec;
            if (uiOptimal == 0)
            {
                return 0;
            }
            int iPercent = (int)Math.Round(Current_Raw(iDevice) * 100.0 / uiOptimal);
            return Math.Max(0, Math.Min(100, iPercent));
        }

        public int Current_ConnectionStatuses(int iDevice)
        {
            return HasData(iDevice) ? m_aiConnectionStatuses[iDevice] : 0;
        }

        public int Current_ConnectionDrops(int iDevice)
        {
            return HasData(iDevice) ? m_aiConnectionDrops[iDevice] : 0;
        }

        public string Current_ConnectionSsids(int iDevice)
        {
            return (HasData(iDevice) && (m_astrConnectionSsids[iDevice] != null)) ? m_astrConnectionSsids[iDevice] : "";
        }

        private bool HasData(int iDevice)
        {
            return (m_iTotalSamples > 0) && (iDevice >= 0) && (iDevice < m_aiCurrentRaw.Length);
        }
    }
}
