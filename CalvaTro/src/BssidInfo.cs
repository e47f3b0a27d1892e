using System;
using System.Collections;
using System.Drawing;

namespace CalvaTro
{
    /// <summary>
    /// One access point (BSSID) as the Wi-Fi scan reports it; the scanner, the grids and the charts
    /// share it. Values are text as shown in the grid; "YES"/"NO" for the flags.
    /// </summary>
    public class BssidInfo
    {
        #region Scan mode (set by WifiInfo)

        public static bool UseNativeWlanApiMode { get; set; }
        public static bool UseNdisMode { get; set; }
        public static bool IsDetect80211Adapter { get; set; }
        public static int TimeIntervalPerScan { get; set; } = 5000;

        #endregion

        #region Reading

        public string Ssid { get; set; } = "";
        public string Bssid { get; set; } = "";
        public string Channel { get; set; } = "";
        public string Signal_dBm { get; set; } = "";
        public string Signal_milliWatts { get; set; } = "";
        public string PercentQuality { get; set; } = "";
        public string FriendlyQuality { get; set; } = "";
        public string EncryptionStatus { get; set; } = "";
        public string NetworkType { get; set; } = "";
        public string InfrastructureMode { get; set; } = "";
        public string SupportedRates { get; set; } = "";
        public string Stas { get; set; } = "";
        public string Utilisation { get; set; } = "";
        public string CurrentTime { get; set; } = "";
        public string IsActive { get; set; } = "";
        public string IsChecked { get; set; } = "NO";
        public string IsSelected { get; set; } = "NO";
        public double OleDateTime { get; set; }
        public Color Color { get; set; }

        // Signal as percent (0 when Signal_dBm is not a number)
        public int RssiPercent
        {
            get
            {
                int idBm;
                return int.TryParse(Signal_dBm, out idBm) ? Convert_dBm_To_Percent(idBm) : 0;
            }
        }

        // Previous and snapshot percent, for the differential chart
        public int RssiDifferentialPercent { get; set; }
        public int RssiSnapshotPercent { get; set; }

        #endregion

        #region Conversions

        // -100 dBm and below = 0 %, -50 dBm and above = 100 %, linear between
        public static int Convert_dBm_To_Percent(int idBm)
        {
            return Math.Max(0, Math.Min(100, 2 * (idBm + 100)));
        }

        public static string Convert_dBm_To_SignalQualityString(int idBm)
        {
            if (idBm > -57)
                return "Excellent";
            else if (idBm > -67)
                return "Very Good";
            else if (idBm > -71)
                return "Good";
            else if (idBm > -81)
                return "Low";
            else if (idBm > -90)
                return "Very Low";
            return "Poor";
        }

        #endregion

        #region Lists

        // Index of the entry with this BSSID (case ignored), or -1
        public static int FindBssidIndex(ArrayList aoBssidInfos, string strBssid)
        {
            for (int i = 0; i < aoBssidInfos.Count; i++)
            {
                if (string.Equals(((BssidInfo)aoBssidInfos[i]).Bssid, strBssid, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        public static int FindBssidIndex(ArrayList aoBssidInfos, BssidInfo oBssidInfo)
        {
            return FindBssidIndex(aoBssidInfos, oBssidInfo.Bssid);
        }

        public static int FindIndex(ArrayList aoBssidInfos, BssidInfo oBssidInfo)
        {
            return FindBssidIndex(aoBssidInfos, oBssidInfo.Bssid);
        }

        // True when the list holds this BSSID with IsChecked "YES"
        public static bool IsCurrentlyChecked(ArrayList aoBssidInfos, BssidInfo oBssidInfo)
        {
            int i = FindBssidIndex(aoBssidInfos, oBssidInfo.Bssid);
            return (i >= 0) && ((BssidInfo)aoBssidInfos[i]).IsChecked.Equals("YES", StringComparison.OrdinalIgnoreCase);
        }

        // Appends a copy of each entry to aoCopy
        public static void DeepCopy(ArrayList aoBssidInfos, ref ArrayList aoCopy)
        {
            foreach (BssidInfo bi in aoBssidInfos)
            {
                aoCopy.Add(bi.MemberwiseClone());
            }
        }

        #endregion

        #region Colour table (kept in Helpers)

        public static void AddBssidToColorTable(BssidInfo oBssidInfo)
        {
            Helpers.AddBssidToColorTable(oBssidInfo);
        }

        public static Color GetColorAssociatedWithBssid(BssidInfo oBssidInfo)
        {
            return Helpers.GetColorAssociatedWithBssid(oBssidInfo);
        }

        #endregion
    }
}
