// Stand-in for the Bluetooth LE radio: a BLE scan that reports the advertising devices the machine's
// radio hears. There is no BLE radio here, so a scan hears none; in demo mode a few simulated devices
// advertise, each signal a bounded random walk (one step per scan), as WLANInfo_Simulator simulates
// access points for the Wi-Fi scan.
using System;
using System.Collections;

namespace CalvaTro
{
    public class BleScanner
    {
        private const int MIN_DBM = -105;
        private const int MAX_DBM = -30;

        private readonly Random m_Random = new Random();
        private string[] m_astrNames = new string[0];
        private string[] m_astrAddresses = new string[0];
        private int[] m_aiSignal_dBm = new int[0];
        private bool m_bScanning;

        /// <summary>
        /// Starts scanning; in demo mode (bSimulate) the simulated devices advertise.
        /// </summary>
        public void Start(bool bSimulate)
        {
            m_aiSignal_dBm = new int[0];
            if (bSimulate)
            {
                m_astrNames = new string[] { "Heart Rate Strap", "Fitness Band", "Temp Sensor", "Asset Tag" };
                m_astrAddresses = new string[] { "D2:4B:11:00:00:01", "D2:4B:11:00:00:02", "D2:4B:11:00:00:03", "D2:4B:11:00:00:04" };
                // The asset tag is far away, at times below the chart's floor
                m_aiSignal_dBm = new int[] { -52, -67, -81, -101 };
            }
            m_bScanning = true;
        }

        /// <summary>
        /// One scan: a BLEDeviceInfo per device heard, its signal one random step on (within MIN_DBM..MAX_DBM);
        /// empty when not scanning.
        /// </summary>
        public ArrayList ReadScan()
        {
            ArrayList aoDevices = new ArrayList();
            for (int i = 0; m_bScanning && i < m_aiSignal_dBm.Length; i++)
            {
                m_aiSignal_dBm[i] = Math.Max(MIN_DBM, Math.Min(MAX_DBM, m_aiSignal_dBm[i] + m_Random.Next(-3, 4)));
                BLEDeviceInfo oDevice = new BLEDeviceInfo();
                oDevice.Ssid = m_astrNames[i];
                oDevice.Bssid = m_astrAddresses[i];
                oDevice.Signal_dBm = m_aiSignal_dBm[i].ToString();
                oDevice.IsActive = "YES";
                oDevice.OleDateTime = DateTime.Now.ToOADate();
                aoDevices.Add(oDevice);
            }
            return aoDevices;
        }

        public void Stop()
        {
            m_bScanning = false;
        }
    }
}
