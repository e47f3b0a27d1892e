using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CalvaTro
{
    /// <summary>
    /// Conversions and list helpers shared by the charts, the grids and the Wi-Fi scanner.
    /// </summary>
    public static class Helpers
    {
        #region Chart helpers

        #endregion

        #region BSSID helpers

        // Colour per BSSID (upper case), given in the order the BSSIDs are first added
        private static readonly Dictionary<string, Color> s_BssidColorTable = new Dictionary<string, Color>();
        private static readonly Color[] s_aoBssidColors =
        {
            Color.Red, Color.Lime, Color.Blue, Color.Orange, Color.Magenta, Color.Cyan, Color.Yellow, Color.DeepPink,
            Color.SpringGreen, Color.DodgerBlue, Color.Gold, Color.BlueViolet, Color.Chocolate, Color.Turquoise, Color.OliveDrab, Color.Salmon
        };

        public static void AddBssidToColorTable(BssidInfo oBssidInfo)
        {
            string strKey = oBssidInfo.Bssid.ToUpperInvariant();
            lock (s_BssidColorTable)
            {
                if (!s_BssidColorTable.ContainsKey(strKey))
                {
                    s_BssidColorTable.Add(strKey, s_aoBssidColors[s_BssidColorTable.Count % s_aoBssidColors.Length]);
                }
            }
        }

        // Gray for a BSSID not in the table
        public static Color GetColorAssociatedWithBssid(string strBssid)
        {
            Color oColor;
            lock (s_BssidColorTable)
            {
                return s_BssidColorTable.TryGetValue(strBssid.ToUpperInvariant(), out oColor) ? oColor : Color.Gray;
            }
        }

        public static Color GetColorAssociatedWithBssid(BssidInfo oBssidInfo)
        {
            return GetColorAssociatedWithBssid(oBssidInfo.Bssid);
        }

        public static void BssidInfosToSsidList(ArrayList aoBssidInfos, ref ArrayList astrSsids)
        {
            astrSsids.Clear();
            foreach (BssidInfo bi in aoBssidInfos)
            {
                astrSsids.Add(bi.Ssid);
            }
        }

        public static void BssidInfosToBssidList(ArrayList aoBssidInfos, ref ArrayList astrBssids)
        {
            astrBssids.Clear();
            foreach (BssidInfo bi in aoBssidInfos)
            {
                astrBssids.Add(bi.Bssid);
            }
        }

        // The sorts give a new list (the caller's list keeps its order); equal keys keep their order
        public static void SortBssidInfos_Ssid(ref ArrayList aoBssidInfos)
        {
            aoBssidInfos = new ArrayList(aoBssidInfos.Cast<BssidInfo>().OrderBy(bi => bi.Ssid, StringComparer.OrdinalIgnoreCase).ToArray());
        }

        public static void SortBssidInfos_Bssid(ref ArrayList aoBssidInfos)
        {
            aoBssidInfos = new ArrayList(aoBssidInfos.Cast<BssidInfo>().OrderBy(bi => bi.Bssid, StringComparer.OrdinalIgnoreCase).ToArray());
        }

        // Ascending channel number; a channel that is not a number goes last
        public static void SortBssidInfos_Channel(ref ArrayList aoBssidInfos)
        {
            aoBssidInfos = new ArrayList(aoBssidInfos.Cast<BssidInfo>().OrderBy(bi => ToInt_I(bi.Channel, int.MaxValue)).ToArray());
        }

        // Strongest signal first; a signal that is not a number goes last
        public static void SortBssidInfos_Signal(ref ArrayList aoBssidInfos)
        {
            aoBssidInfos = new ArrayList(aoBssidInfos.Cast<BssidInfo>().OrderByDescending(bi => ToInt_I(bi.Signal_dBm, int.MinValue)).ToArray());
        }

        public static void SortBssidInfos_Rssi(ref ArrayList aoBssidInfos)
        {
            SortBssidInfos_Signal(ref aoBssidInfos);
        }

        private static int ToInt_I(string strValue, int iDefault)
        {
            int i;
            return int.TryParse(strValue, out i) ? i : iDefault;
        }

        // Text worth showing: not empty and free of control characters
        public static bool IsValidString(string strValue)
        {
            return !string.IsNullOrEmpty(strValue) && !WifiBRAVATIX.Validation.IsSneakyString(strValue);
        }

        #endregion

        #region App chart helpers

        #endregion
    }
}
