/*
 * Compares signal percentages per SSID as three bar series: a stored snapshot, the current reading
 * and the differential value carried on each BSSID record. A snapshot is captured on the first
 * UpdateData_Real call after UpdateSnapshotBssidInfos is set true, as the constructor does, and is
 * kept in m_aoSnapshot_BssidInfos until the next request. Each update passes the current list and
 * the snapshot to Helpers.PrepareSnapshotBssidInfos and narrows the result with
 * SurveyGridCtrl.CheckedBssidInfosToSsidList. It then sizes the points to the SSID count and fills
 * rows 0, 1 and 2.
 */
using CalvaTro;
using System;
using System.Collections;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using DBG = System.Diagnostics;
using PelmeTec;

namespace RaldaVan
{
    public class Scanner_DifferentialBssids : BasicDifferentialBars
    {
        /// <summary>
        /// Lower bound on the size of the per-BSSID percentage arrays, which UpdateData_Real sizes
        /// with Helpers.LargerInt of this and the SSID count.
        /// </summary>
        public const int MAX_BSSIDS = 200;

        /// <summary>
        /// Setting this true makes the next UpdateData_Real replace the snapshot with that call's
        /// input, and that call resets it to false.
        /// </summary>
        public bool UpdateSnapshotBssidInfos
        {
            get { return m_bUpdateSnapshotBssidInfos; }
            set { m_bUpdateSnapshotBssidInfos = value; }
        }

        /// <summary>
        /// Stored snapshot list; it is public and also passed by ref to
        /// Helpers.PrepareSnapshotBssidInfos, so that call can replace it.
        /// </summary>
        public ArrayList m_aoSnapshot_BssidInfos;
        protected bool m_bUpdateSnapshotBssidInfos = true;

        public Scanner_DifferentialBssids() : base()
        {
            // Chart Title
            PeString.MainTitle =
                BRAVATIX_ChartTitle = "Differential Beacon Qualities by SSID";
            PeString.SubTitle =
                BRAVATIX_ChartSubtitle = "";
            PeString.XAxisLabel =
                BRAVATIX_XAxisLabel = "";
            PeString.YAxisLabel =
                BRAVATIX_YAxisLabel = "Beacon Quality (%)";

            // force refresh of snapshotted_bssidinfos collection
            UpdateSnapshotBssidInfos = true;

            m_aoSnapshot_BssidInfos = new ArrayList();
            m_aoSnapshot_BssidInfos.Clear();

            // Three subsets (row 0 snapshot, row 1 current, row 2 differential) and a single point
            // until an update sizes the points to the SSID count.
            BRAVATIX_NSubsets = 3;
            BRAVATIX_NDataPoints = 1;
            PointLabels.Clear();
            MaxYCoordinate = -1;
            CreateChart();
        }

        /// <summary>
        /// Allows us to redefine the chart's titles, labels and dimensions
        /// Needs to be actively called by an instanced user
        /// </summary>
        /// <param name="props">InitialProperties holding the values to apply</param>
        
        public virtual void Recreate( InitialProperties props )
        {
            // Copies only changed properties, then rebuilds. A PropNSubsets here changes how many
            // rows ReDimension creates in UpdateData_Real, while that method still writes rows 0
            // to 2.
            if (   props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }
            CreateChart();
        }

        /// <summary>
        /// Returns true after filling the chart or when the SSID list comes back empty. Returns
        /// false when disposed or when a step outside the inner conversion throws. bIsSnapshot
        /// tells PrepareSnapshotBssidInfos whether this call just captured the snapshot.
        /// </summary>
        public bool UpdateData_Real( SurveyGridCtrl gl, ArrayList aoBssidInfos )
        {
            bool bIsSnapshot = false;

            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                // Zero values
                UpdateData_Zero();

                ArrayList aoBssidInfosToCheck = new ArrayList();
                aoBssidInfosToCheck.Clear();
                // The helpers below receive this new list rather than aoBssidInfos, so the
                // caller's ArrayList is left as passed, though the BssidInfo objects in it are
                // shared.
                aoBssidInfosToCheck.AddRange(aoBssidInfos);

                // handle flag update when new snapshot requested
                if (UpdateSnapshotBssidInfos)
                {
                    UpdateSnapshotBssidInfos = false;
                    bIsSnapshot = true;
                    // The snapshot list is cleared first, so each new request replaces the
                    // earlier snapshot.
                    m_aoSnapshot_BssidInfos.Clear();
                    m_aoSnapshot_BssidInfos.AddRange(aoBssidInfos);
                }

                // Prepare the 3 data series we are going to display ...

                // Set bssid info values to zero if no matching bssid found in list
                // - reconstruct "full" list of bssidinfo objects (zero out values if necessary)
                Helpers.PrepareSnapshotBssidInfos(ref aoBssidInfosToCheck, ref m_aoSnapshot_BssidInfos, true, ref bIsSnapshot);

                ArrayList aoSsidList = new ArrayList();
                aoSsidList.Clear();

                ArrayList aoBssidInfoList = new ArrayList();
                aoBssidInfoList.Clear();

                SurveyGridCtrl.CheckedBssidInfosToSsidList(aoBssidInfosToCheck, ref aoSsidList, ref aoBssidInfoList, gl);

                // if condition thrown until something is checked
                if (aoSsidList.Count < 1)
                {
                    // The chart stays at the zeros written by UpdateData_Zero above.
                    return true;
                }

                //
                // Adapt number of bars to datapoints
                //
                PeData.Points = BRAVATIX_NDataPoints = aoSsidList.Count;
                // Three subsets by one point per SSID, so four SSIDs give a 3 by 4 grid.
                ReDimension(BRAVATIX_NSubsets, BRAVATIX_NDataPoints);

                //
                //update PeData object
                //
                for (int ii = 0; ii < PeData.Points; ii++)
                {
                    // Each point is labeled with the SSID at the same position in aoSsidList.
                    PeString.PointLabels[ii] = "";
                    if (PeData.Points > ii)
                    {
                        PeString.PointLabels[ii] = aoSsidList[ii].ToString();
                    }
                }

                int indBssidInfo = 0;

                // These arrays are filled by position in aoBssidInfoList but read by point index,
                // so the BSSID list and the SSID list pair up by position.
                float[] arrPctBssidN = new float[Helpers.LargerInt(MAX_BSSIDS, aoSsidList.Count)];
                float[] arrPctBssidNPrev = new float[Helpers.LargerInt(MAX_BSSIDS, aoSsidList.Count)];
                float[] arrPctBssidNSnapshot = new float[Helpers.LargerInt(MAX_BSSIDS, aoSsidList.Count)];
                for (int ii = 0; ii < Helpers.LargerInt(MAX_BSSIDS, aoSsidList.Count); ii++)
                {
                    arrPctBssidN[ii] = 0;
                    arrPctBssidNPrev[ii] = 0;
                    arrPctBssidNSnapshot[ii] = 0;
                }

                indBssidInfo = 0;
                foreach (BssidInfo bssidInfo in aoBssidInfoList)
                {
                    arrPctBssidN[indBssidInfo] = System.Convert.ToInt32(bssidInfo.RssiPercent.ToString());
                    try
                    {
                        // If either the differential or the snapshot value fails to convert, both
                        // fall back to the current value, so a BSSID at 55 percent shows 55 in all
                        // three series.
                        arrPctBssidNPrev[indBssidInfo] = System.Convert.ToInt32(bssidInfo.RssiDifferentialPercent.ToString());
                        arrPctBssidNSnapshot[indBssidInfo] = System.Convert.ToInt32(bssidInfo.RssiSnapshotPercent.ToString());
                    }
                    catch (Exception)
                    {
                        arrPctBssidNPrev[indBssidInfo] = arrPctBssidN[indBssidInfo];
                        arrPctBssidNSnapshot[indBssidInfo] = arrPctBssidN[indBssidInfo];
                    }
                    indBssidInfo++;
                }

                PeData.X[0, 0] = 1;
                PeData.X[1, 0] = 1;
                PeData.X[2, 0] = 1;

                PeData.Y[0, 0] = 0;
                PeData.Y[1, 0] = 0;
                PeData.Y[2, 0] = 0;

                float tempVal = 0;
                for (int ii = 0; ii < PeData.Points; ii++)
                {
                    // X runs from 1 to N across the points and is shared by all three series.
                    tempVal = ii + 1;
                    PeData.X[0, ii] = tempVal;
                    PeData.X[1, ii] = tempVal;
                    PeData.X[2, ii] = tempVal;
                    tempVal = arrPctBssidNSnapshot[ii];
                    PeData.Y[0, ii] = tempVal;
                    tempVal = arrPctBssidN[ii];
                    PeData.Y[1, ii] = tempVal;
                    tempVal = arrPctBssidNPrev[ii];
                    PeData.Y[2, ii] = tempVal;
                }
            }
            catch (Exception e)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Only the common setup and zeroing; the labels and point count come from UpdateData_Real.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            CreateChartCommon_I();

            UpdateData_Zero();
        }

    }
}
