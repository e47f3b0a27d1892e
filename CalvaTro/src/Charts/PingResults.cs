using System;

namespace CalvaTro.Charts
{
    /// <summary>
    /// WifiGauge ping results per device (connection): received rate in bytes/s with its
    /// statistics, connection status, drop count, SSID, channel and RSSI (dBm). Index = 0-based device; an index
    /// without data reads 0 (or "").
    /// </summary>
    public class PingResults
    {
        private int m_iTotalSamples = 0;
        private int[] m_aiCurrentRaw = new int[0];
        private int[] m_aiLowestRaw = new int[0];
        private int[] m_aiHighestRaw = new int[0];
        private double[] m_adSumRaw = new double[0];
        private double[] m_adSumOfSquaresRaw = new double[0];
        private int[] m_aiConnectionStatuses = new int[0];
        private int[] m_aiConnectionDrops = new int[0];
        private string[] m_astrConnectionSsids = new string[0];
        private int[] m_aiChannelIds = new int[0];
        private int[] m_aiRssis = new int[0];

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
        /// status, the engine's drop count, the SSID, the channel and the RSSI (null: keep the last).
        /// A new device count starts afresh.
        /// </summary>
        public void AddSample(int[] aiRawBytesPerSec, int[] aiConnectionStatuses, int[] aiConnectionDrops, string[] astrConnectionSsids,
            int[] aiChannelIds = null, int[] aiRssis = null)
        {
            int iCount = aiRawBytesPerSec.Length;
            if (iCount != m_aiCurrentRaw.Length)
            {
                m_aiCurrentRaw = new int[iCount];
                m_aiLowestRaw = new int[iCount];
                m_aiHighestRaw = new int[iCount];
                m_adSumRaw = new double[iCount];
                m_adSumOfSquaresRaw = new double[iCount];
                m_aiConnectionStatuses = new int[iCount];
                m_aiConnectionDrops = new int[iCount];
                m_astrConnectionSsids = new string[iCount];
                m_aiChannelIds = new int[iCount];
                m_aiRssis = new int[iCount];
                m_iTotalSamples = 0;
            }
            for (int i = 0; i < iCount; i++)
            {
                int iRaw = aiRawBytesPerSec[i];
                m_aiCurrentRaw[i] = iRaw;
                m_aiLowestRaw[i] = (m_iTotalSamples == 0) ? iRaw : Math.Min(m_aiLowestRaw[i], iRaw);
                m_aiHighestRaw[i] = (m_iTotalSamples == 0) ? iRaw : Math.Max(m_aiHighestRaw[i], iRaw);
                m_adSumRaw[i] += iRaw;
                m_adSumOfSquaresRaw[i] += (double)iRaw * iRaw;
                // Statuses, drops and SSIDs not given keep their last values
                if (aiConnectionStatuses != null) { m_aiConnectionStatuses[i] = aiConnectionStatuses[i]; }
                if (aiConnectionDrops != null) { m_aiConnectionDrops[i] = aiConnectionDrops[i]; }
                if (astrConnectionSsids != null) { m_astrConnectionSsids[i] = astrConnectionSsids[i]; }
                if (aiChannelIds != null) { m_aiChannelIds[i] = aiChannelIds[i]; }
                if (aiRssis != null) { m_aiRssis[i] = aiRssis[i]; }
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

        // Population standard deviation of the device's rates (bytes/s)
        public double StandardDeviation_Raw(int iDevice)
        {
            if (!HasData(iDevice))
            {
                return 0.0;
            }
            double dMean = m_adSumRaw[iDevice] / m_iTotalSamples;
            return Math.Sqrt(Math.Max(0.0, (m_adSumOfSquaresRaw[iDevice] / m_iTotalSamples) - (dMean * dMean)));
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

        public int Current_ChannelId(int iDevice)
        {
            return HasData(iDevice) ? m_aiChannelIds[iDevice] : 0;
        }

        public int Current_Rssi(int iDevice)
        {
            return HasData(iDevice) ? m_aiRssis[iDevice] : 0;
        }

        public static PingResults DeepCopy(PingResults oSource)
        {
            PingResults oCopy = (PingResults)oSource.MemberwiseClone();
            oCopy.m_aiCurrentRaw = (int[])oSource.m_aiCurrentRaw.Clone();
            oCopy.m_aiLowestRaw = (int[])oSource.m_aiLowestRaw.Clone();
            oCopy.m_aiHighestRaw = (int[])oSource.m_aiHighestRaw.Clone();
            oCopy.m_adSumRaw = (double[])oSource.m_adSumRaw.Clone();
            oCopy.m_adSumOfSquaresRaw = (double[])oSource.m_adSumOfSquaresRaw.Clone();
            oCopy.m_aiConnectionStatuses = (int[])oSource.m_aiConnectionStatuses.Clone();
            oCopy.m_aiConnectionDrops = (int[])oSource.m_aiConnectionDrops.Clone();
            oCopy.m_astrConnectionSsids = (string[])oSource.m_astrConnectionSsids.Clone();
            oCopy.m_aiChannelIds = (int[])oSource.m_aiChannelIds.Clone();
            oCopy.m_aiRssis = (int[])oSource.m_aiRssis.Clone();
            return oCopy;
        }

        private bool HasData(int iDevice)
        {
            return (m_iTotalSamples > 0) && (iDevice >= 0) && (iDevice < m_aiCurrentRaw.Length);
        }
    }
}
