using System;
using System.Collections;
using CalvaTro;

namespace WifiBRAVATIX
{
    /// <summary>
    /// The simulated Wi-Fi scan of WifiInfo's simulation mode: a fixed set of access points on
    /// several 2.4 GHz channels whose signals take a bounded random walk, one step per scan.
    /// </summary>
    public sealed class WLANInfo_Simulator
    {
        private static readonly WLANInfo_Simulator s_Instance = new WLANInfo_Simulator();
        private static readonly ArrayList s_aoSimulatedAPs = new ArrayList();

        private WLANInfo_Simulator()
        {
        }

        public static WLANInfo_Simulator Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Creates the access points on the first call; on each later call moves their signals.
        /// </summary>
        public void RepopulateSimulatorList()
        {
            lock (s_aoSimulatedAPs)
            {
                if (s_aoSimulatedAPs.Count == 0)
                {
                    s_aoSimulatedAPs.Add(new BssidInfo_Simulator("Lab-Main", "02:1A:11:00:00:01", "-42", "802.11n", "YES", "1"));
                    s_aoSimulatedAPs.Add(new BssidInfo_Simulator("Lab-Guest", "02:1A:11:00:00:02", "-58", "802.11g", "None", "1"));
                    s_aoSimulatedAPs.Add(new BssidInfo_Simulator("Office", "02:1A:11:00:00:06", "-63", "802.11n", "YES", "6"));
                    s_aoSimulatedAPs.Add(new BssidInfo_Simulator("Printer", "02:1A:11:00:00:07", "-77", "802.11g", "YES", "6"));
                    s_aoSimulatedAPs.Add(new BssidInfo_Simulator("Warehouse", "02:1A:11:00:00:09", "-69", "802.11n", "YES", "9"));
                    s_aoSimulatedAPs.Add(new BssidInfo_Simulator("Neighbour", "02:1A:11:00:00:0B", "-84", "802.11g", "YES", "11"));
                    s_aoSimulatedAPs.Add(new BssidInfo_Simulator("Cafe", "02:1A:11:00:00:0C", "-88", "802.11b", "None", "11"));
                    s_aoSimulatedAPs.Add(new BssidInfo_Simulator("Roof", "02:1A:11:00:00:0D", "-91", "802.11n", "YES", "13"));
                }
                else
                {
                    foreach (BssidInfo_Simulator ap in s_aoSimulatedAPs)
                    {
                        ap.UpdateSignal_dBm();
                    }
                }
            }
        }

        /// <summary>
        /// Puts the current readings into aoBssidInfos as BssidInfo entries: a known BSSID is
        /// replaced in place, a new one appended (as the native fill does).
        /// </summary>
        public static void RetrieveBssidScan(ref ArrayList aoBssidInfos)
        {
            lock (s_aoSimulatedAPs)
            {
                foreach (BssidInfo_Simulator ap in s_aoSimulatedAPs)
                {
                    int idBm = Convert.ToInt32(ap.m_strSignal_dBm);
                    BssidInfo bi = new BssidInfo();
                    bi.IsActive = "YES";
                    bi.Ssid = ap.m_strSsid;
                    bi.Bssid = ap.m_strBssid;
                    bi.Channel = ap.m_strChannel;
                    bi.Signal_dBm = ap.m_strSignal_dBm;
                    bi.PercentQuality = BssidInfo.Convert_dBm_To_Percent(idBm).ToString();
                    bi.FriendlyQuality = ap.FriendlyQuality;
                    bi.NetworkType = ap.m_strNetworkType;
                    bi.EncryptionStatus = ap.m_strEncryptionStatus;
                    bi.InfrastructureMode = "Infrastructure";
                    bi.OleDateTime = DateTime.Now.ToOADate();
                    bi.CurrentTime = DateTime.Now.ToString("H:m:s");
                    BssidInfo.AddBssidToColorTable(bi);
                    bi.Color = BssidInfo.GetColorAssociatedWithBssid(bi);

                    int iFound = BssidInfo.FindIndex(aoBssidInfos, bi);
                    if (iFound >= 0)
                    {
                        aoBssidInfos[iFound] = bi;
                    }
                    else
                    {
                        aoBssidInfos.Add(bi);
                    }
                }
            }
        }
    }
}
