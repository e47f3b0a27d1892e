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

        // Signal scales: dBm from MinimumSignalStrength (-118) up to -30 dBm
        public const int MinimumSignalStrength = DataGlobals.TOUCHSTONE_CHARTS_BASELINE_DBM;
        public const int MaximumRssi = 255;                 // top of the Sleuth raw scale
        private const int MAX_SIGNAL_DBM = -30;
        private const int MAX_TARGET_COLS = 500;            // heatmap columns suggested at most

        // Hz of a bin when iNPoints bins evenly cover dStartHz..dEndHz
        public static long BinToHz_I(int iBin, int iNPoints, double dStartHz, double dEndHz)
        {
            if (iNPoints <= 0)
            {
                return (long)dStartHz;
            }
            return (long)Math.Round(dStartHz + iBin * (dEndHz - dStartHz) / iNPoints);
        }

        // Flags (channel number, else 0) the Wi-Fi channel indexes covering a bin of the full spectrum trace; returns how many
        public static int BinToWifiChannels(int iBin, ref int[] aiChannels)
        {
            long i64Hz = (long)DataGlobals.SpectrumTrace_StartFrequency + (long)iBin *
                ((long)DataGlobals.SpectrumTrace_EndFrequency - (long)DataGlobals.SpectrumTrace_StartFrequency) / Math.Max(1, DataGlobals.FullPointsPerScan);
            int[] aiFound = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X + 2];
            int iFound = IsmBand.FreqHzToChannels(i64Hz, ref aiFound);
            int iCount = 0;
            for (int i = 0; i < iFound; i++)
            {
                int iIndex = aiFound[i] <= 14 ? aiFound[i] - 1
                    : (IsmBand.AvailableChannels5X == null ? -1 : Array.IndexOf(IsmBand.AvailableChannels5X, aiFound[i]));
                if (iIndex >= 0 && iIndex < aiChannels.Length)
                {
                    aiChannels[iIndex] = aiFound[i];
                    iCount++;
                }
            }
            return iCount;
        }

        // Bins merged per heatmap column (iBinsPerCol) so that at most MAX_TARGET_COLS columns hold a full scan; returns the columns
        public static int SuggestedCountTargetCols(ref int iBinsPerCol)
        {
            int iPoints = Math.Max(1, DataGlobals.FullPointsPerScan);
            iBinsPerCol = (iPoints + MAX_TARGET_COLS - 1) / MAX_TARGET_COLS;
            return iPoints / iBinsPerCol;
        }

        // Puts iNIn readings into iNOut buckets, each the strongest reading of its bucket (and its Hz); returns the points written
        public static int CondenseRawData(int[] aiAmps, long[] ai64Hz, int iNIn, ref int[] aiAmpsOut, ref long[] ai64HzOut, int iNOut)
        {
            int iN = Math.Min(iNIn, Math.Min(aiAmps.Length, ai64Hz.Length));
            if (iN <= iNOut)
            {
                Array.Copy(aiAmps, aiAmpsOut, iN);
                Array.Copy(ai64Hz, ai64HzOut, iN);
                return iN;
            }
            for (int iBucket = 0; iBucket < iNOut; iBucket++)
            {
                int iBest = iBucket * iN / iNOut;
                for (int i = iBest + 1; i < (iBucket + 1) * iN / iNOut; i++)
                {
                    if (aiAmps[i] > aiAmps[iBest])
                    {
                        iBest = i;
                    }
                }
                aiAmpsOut[iBucket] = aiAmps[iBest];
                ai64HzOut[iBucket] = ai64Hz[iBest];
            }
            return iNOut;
        }

        // CondenseRawData in place: iN readings become at most iNMax
        public static int CondenseRealTimeRawData(ref long[] ai64Hz, ref int[] aiAmps, int iN, int iNMax)
        {
            if (ai64Hz == null || aiAmps == null)
            {
                return 0;
            }
            int[] aiAmpsOut = new int[Math.Max(0, Math.Min(iN, iNMax))];
            long[] ai64HzOut = new long[aiAmpsOut.Length];
            int iCount = CondenseRawData(aiAmps, ai64Hz, iN, ref aiAmpsOut, ref ai64HzOut, aiAmpsOut.Length);
            Array.Copy(aiAmpsOut, aiAmps, iCount);
            Array.Copy(ai64HzOut, ai64Hz, iCount);
            return iCount;
        }

        public static int ComputeMaximum(int[] aiValues)
        {
            int iMax = int.MinValue;
            foreach (int i in aiValues)
            {
                iMax = Math.Max(iMax, i);
            }
            return aiValues.Length == 0 ? 0 : iMax;
        }

        public static int ComputeAverage(int[] aiValues)
        {
            long i64Sum = 0;
            foreach (int i in aiValues)
            {
                i64Sum += i;
            }
            return aiValues.Length == 0 ? 0 : (int)(i64Sum / aiValues.Length);
        }

        // Median of the first iN values
        public static float ComputeMedian(float[] afValues, int iN)
        {
            iN = Math.Min(iN, afValues.Length);
            if (iN <= 0)
            {
                return 0;
            }
            float[] afSorted = new float[iN];
            Array.Copy(afValues, afSorted, iN);
            Array.Sort(afSorted);
            return iN % 2 == 1 ? afSorted[iN / 2] : (afSorted[iN / 2 - 1] + afSorted[iN / 2]) / 2;
        }

        // e.g. 470.25 MHz with 1000000 gives 470250000 Hz
        public static long ConvertDecimalToLongUsingScalingFactor(decimal dValue, int iScalingFactor)
        {
            return (long)Math.Round(dValue * iScalingFactor);
        }

        // IW1800 raw: 1 per dB above -118 dBm
        public static int SignalStrength_DbmToRaw_IW1800(int iDbm)
        {
            return Math.Max(0, iDbm - MinimumSignalStrength);
        }

        public static float SignalStrength_RawToDbm_IW1800(float fRaw)
        {
            return fRaw + MinimumSignalStrength;
        }

        // Sleuth raw: -118..-30 dBm spread over 0..MaximumRssi
        public static int SignalStrength_DbmToRaw_Sleuth(int iDbm)
        {
            int iRaw = (iDbm - MinimumSignalStrength) * MaximumRssi / (MAX_SIGNAL_DBM - MinimumSignalStrength);
            return Math.Max(0, Math.Min(MaximumRssi, iRaw));
        }

        public static float SignalStrength_RawToDbm_Sleuth(float fRaw)
        {
            return MinimumSignalStrength + fRaw * (MAX_SIGNAL_DBM - MinimumSignalStrength) / MaximumRssi;
        }

        // Topographic rows: 1 per dB above the -115 dBm target baseline
        public static int SignalStrength_DbmToRaw_Sleuth_Topo(int iDbm)
        {
            return Math.Max(0, iDbm - DataGlobals.TARGET_BASELINE_DBM);
        }

        // 1 per dB above the scan's baseline (DataGlobals.ScanBaselineValue_dBm)
        public static int SignalStrength_DbmToRaw_WithBaseline(int iDbm)
        {
            return Math.Max(0, iDbm - DataGlobals.ScanBaselineValue_dBm);
        }

        // -115..-30 dBm mapped linearly onto iMin..iMax (clamped)
        public static int SignalStrength_DbmToRaw_Baseline_Generic(int iDbm, int iMin, int iMax)
        {
            double dFraction = (double)(iDbm - DataGlobals.TARGET_BASELINE_DBM) / (MAX_SIGNAL_DBM - DataGlobals.TARGET_BASELINE_DBM);
            dFraction = Math.Max(0, Math.Min(1, dFraction));
            return (int)Math.Round(iMin + dFraction * (iMax - iMin));
        }

        // Log-distance path loss: dBm = reference power + exponent * log10(raw / reference distance)
        public static double SignalStrength_RawToDbm_Generic(float fRaw, int iPathLossExponent, int iReferencePower, int iDistance)
        {
            return iReferencePower + iPathLossExponent * Math.Log10(Math.Max(1.0, fRaw) / iDistance);
        }

        #endregion

        #region BSSID helpers

        // The colour table is DataGlobals' (BSSID in upper case -> colour), filled in the order the BSSIDs are first added
        private static readonly object s_oColorTableLock = new object();

        public static void AddBssidToColorTable(BssidInfo oBssidInfo)
        {
            string strKey = oBssidInfo.Bssid.ToUpperInvariant();
            lock (s_oColorTableLock)
            {
                if (DataGlobals.m_HashTable_BssidColors == null)
                {
                    DataGlobals.m_HashTable_BssidColors = new Hashtable();
                    DataGlobals.m_aoAvailableColors = new Color[]
                    {
                        Color.Red, Color.Lime, Color.Blue, Color.Orange, Color.Magenta, Color.Cyan, Color.Yellow, Color.DeepPink,
                        Color.SpringGreen, Color.DodgerBlue, Color.Gold, Color.BlueViolet, Color.Chocolate, Color.Turquoise, Color.OliveDrab, Color.Salmon
                    };
                }
                if (!DataGlobals.m_HashTable_BssidColors.ContainsKey(strKey))
                {
                    DataGlobals.m_HashTable_BssidColors.Add(strKey,
                        DataGlobals.m_aoAvailableColors[DataGlobals.m_HashTable_BssidColors.Count % DataGlobals.m_aoAvailableColors.Length]);
                }
            }
        }

        // Gray for a BSSID not in the table
        public static Color GetColorAssociatedWithBssid(string strBssid)
        {
            lock (s_oColorTableLock)
            {
                object oColor = DataGlobals.m_HashTable_BssidColors?[strBssid.ToUpperInvariant()];
                return oColor == null ? Color.Gray : (Color)oColor;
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

        // Splits a millisecond count into whole hours, minutes and seconds
        public static void ConvertMSecs_To_HoursMinsSecs(uint uiMSecs, ref uint uiHours, ref uint uiMins, ref uint uiSecs)
        {
            uint uiTotalSecs = uiMSecs / 1000;
            uiHours = uiTotalSecs / 3600;
            uiMins = (uiTotalSecs % 3600) / 60;
            uiSecs = uiTotalSecs % 60;
        }

        // Hz of a bin of the full spectrum trace (the same scale as BinToWifiChannels)
        public static long SleuthBinToHz(int iBin)
        {
            return (long)DataGlobals.SpectrumTrace_StartFrequency + (long)iBin *
                ((long)DataGlobals.SpectrumTrace_EndFrequency - (long)DataGlobals.SpectrumTrace_StartFrequency) / Math.Max(1, DataGlobals.FullPointsPerScan);
        }

        public static int LargerInt(int i1, int i2)
        {
            return Math.Max(i1, i2);
        }

        // Gives each current BssidInfo its snapshot percent (the latest snapshot entry of its BSSID, else 0)
        // and the differential (current - snapshot); with bAddMissing, snapshot BSSIDs that are gone
        // are added to the current list at 0 %. bIsSnapshot: the snapshot was taken on this update.
        public static void PrepareSnapshotBssidInfos(ref ArrayList aoCurrent, ref ArrayList aoSnapshot, bool bAddMissing, ref bool bIsSnapshot)
        {
            Dictionary<string, BssidInfo> dictSnapshot = new Dictionary<string, BssidInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (BssidInfo bi in aoSnapshot)
            {
                dictSnapshot[bi.Bssid] = bi;
            }
            HashSet<string> setCurrent = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (BssidInfo bi in aoCurrent)
            {
                BssidInfo biSnapshot;
                bi.RssiSnapshotPercent = dictSnapshot.TryGetValue(bi.Bssid, out biSnapshot) ? biSnapshot.RssiPercent : 0;
                bi.RssiDifferentialPercent = bi.RssiPercent - bi.RssiSnapshotPercent;
                setCurrent.Add(bi.Bssid);
            }
            if (bAddMissing)
            {
                foreach (BssidInfo biSnapshot in dictSnapshot.Values)
                {
                    if (!setCurrent.Contains(biSnapshot.Bssid))
                    {
                        aoCurrent.Add(new BssidInfo { Ssid = biSnapshot.Ssid, Bssid = biSnapshot.Bssid, Channel = biSnapshot.Channel,
                            RssiSnapshotPercent = biSnapshot.RssiPercent, RssiDifferentialPercent = -biSnapshot.RssiPercent });
                    }
                }
            }
        }

        #endregion
    }
}
