/*
 * Draws stacked bars of signal percentage per Wi-Fi channel, with one subset per BSSID and one
 * point per channel of the current ISM band. CreateChart sets the channel point labels and zeroes
 * the data. UpdateData_Real then resizes the subsets to the BSSIDs it gets back and places each
 * one's percentage in its channel's column. It also sets the labels, subtitle and colors from
 * those BSSIDs. The constructor starts with two placeholder subsets, and Recreate reapplies
 * changed properties before rebuilding through CreateChart.
 */
using System;
using CalvaTro;
using System.Collections;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using DBG = System.Diagnostics;
using PelmeTec;

namespace RaldaVan
{
    public class Scanner_ChannelUsage : BasicStackedBars
    {
        public Scanner_ChannelUsage() : base()
        {
            // Chart Title
            PeString.MainTitle =
                BRAVATIX_ChartTitle = "Usage of 802.11 Channels";
            PeString.SubTitle =
                BRAVATIX_ChartSubtitle = ""; 
            PeString.XAxisLabel =
                BRAVATIX_XAxisLabel = "Channel";
            PeString.YAxisLabel =
                BRAVATIX_YAxisLabel = "Sum of Beacon Quality Percentages";

            // Two placeholder subsets, labeled SSID_1 and SSID_2 below, until UpdateData_Real
            // resizes them to the BSSID count.
            BRAVATIX_NSubsets = 2;

            // instantiate the list of Subset Labels
            m_oListSubsetLabels = new ArrayList();

            // create subset labels
            SubsetLabels.Clear();
            for (int ii = 0; ii < PeData.Subsets; ii++)
            {
                SubsetLabels.Add("SSID_" + (ii + 1));
            }
            CreateChart();
        }

        /// <summary>
        /// Allows us to redefine the chart's titles, labels and dimensions
        /// Needs to be actively called by an instanced user
        /// </summary>
        /// <param name="props">InitialProperties holding the values to apply</param>
        public virtual void Recreate( InitialProperties props )
        {
            // Copies only properties that differ from their unchanged markers. CreateChart then
            // sets BRAVATIX_NDataPoints to the channel count after its common setup, which
            // overrides a PropNDataPoints given here.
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
        /// Returns true once the chart holds the current BSSIDs. Returns false when disposed or
        /// when a step throws, for example on a non-numeric channel or percentage, or on a channel
        /// index outside the point range.
        /// </summary>
        public bool UpdateData_Real( SurveyGridCtrl gl, ArrayList aoBssidInfos )
        {
            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                // Zero values
                UpdateData_Zero();

                ArrayList aoSsidList = new ArrayList();
                aoSsidList.Clear();

                ArrayList aoBssidInfoList = new ArrayList();
                aoBssidInfoList.Clear();

                // The list filled here fixes the subset count: one stacked layer per BSSID in
                // aoBssidInfoList, and none when it comes back empty.
                SurveyGridCtrl.CheckedBssidInfosToSsidList( aoBssidInfos, ref aoSsidList, ref aoBssidInfoList, gl );

                // actual number of SSIDs
                PeData.Subsets = aoBssidInfoList.Count;

                //update PeData object
                PeData.Points = IsmBand.COUNT_WIFICHANNELS_24X_5X;


                // With no BSSIDs only row 0 is cleared; otherwise every row is cleared across all
                // channel columns before values are placed.
                if (aoBssidInfoList.Count == 0)
                {
                    for (int indBssidInfo = 0; indBssidInfo < IsmBand.COUNT_WIFICHANNELS_24X_5X; indBssidInfo++)
                    {
                        PeData.Y[0, indBssidInfo] = 0;
                    }
                }
                else
                {
                    for (int indBssidInfo = 0; indBssidInfo < aoBssidInfoList.Count; indBssidInfo++)
                    {
                        for (int indChannelNumber = 0; indChannelNumber < IsmBand.COUNT_WIFICHANNELS_24X_5X; indChannelNumber++)
                        {
                            PeData.Y[indBssidInfo, indChannelNumber] = 0;
                        }
                    }
                }

                    // Each row gets its BSSID's percentage in the single column its channel maps
                    // to, and the inner loop writes that same cell on every pass. For example, a
                    // BSSID on channel 6 at 70 percent sets Y[row, GetChannelIndex(6)] to 70, and
                    // its other columns stay at 0.
                    for (int indBssidInfo = 0; indBssidInfo < aoBssidInfoList.Count; indBssidInfo++)
                        {
                            for (int indChannelNumber = 0; indChannelNumber < IsmBand.COUNT_WIFICHANNELS_24X_5X; indChannelNumber++)
                            {
                                int pct = System.Convert.ToInt32(((BssidInfo)aoBssidInfoList[indBssidInfo]).RssiPercent.ToString());
                                int channelNumber = System.Convert.ToInt32(((BssidInfo)aoBssidInfoList[indBssidInfo]).Channel.ToString());
                                int arrayIndex = IsmBand.Instance.GetChannelIndex(channelNumber);
                                PeData.Y[indBssidInfo, arrayIndex] = (float)pct;
                            }
                        }

                // A single BSSID shows its SSID in brackets as the subtitle, in non-bold Courier
                // New. With several, the subset labels take the SSIDs in list order. With none,
                // the existing labels stay.
                if (aoBssidInfoList.Count == 1)
                {
                    PeString.SubTitle = "[" + ((BssidInfo)aoBssidInfoList[0]).Ssid.ToString() + "]";
                    PeFont.SubTitle.Font = "Courier New";
                    PeFont.SubTitle.Bold = false;
                }
                else
                {
                    int tmpCnt = 0;
                    for (int ii = 0; ii < aoBssidInfoList.Count; ii++)
                    {
                        PeString.SubsetLabels[tmpCnt++] = ((BssidInfo)aoBssidInfoList[ii]).Ssid;
                    }
                }

                // An empty list gets a fixed color and a solid line for subset 0. Otherwise each
                // subset takes the color Helpers associates with its BSSID, in the same order as
                // the data rows.
                if (aoBssidInfoList.Count == 0)
                {
                    PeColor.SubsetColors[0] = Color.FromArgb( 127, 114, 98);
                    PeLegend.SubsetLineTypes[0] = LineType.MediumSolid;
                }
                else
                {
                    for (int ii = 0; ii < PeData.Subsets; ii++)
                    {
                        PeColor.SubsetColors[ii] = Helpers.GetColorAssociatedWithBssid(((BssidInfo)aoBssidInfoList[ii]));
                        PeLegend.SubsetLineTypes[ii] = LineType.MediumSolid;
                    }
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
        /// Applies the common setup and fixes the point count to the channel count. It then labels
        /// each point with a channel number of the current ISM mode; other modes return without
        /// labels or zeroing.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            CreateChartCommon_I();

            // update number of datapoints
            BRAVATIX_NDataPoints = IsmBand.COUNT_WIFICHANNELS_24X_5X;

            PointLabels.Clear();

            IsmMode mode = IsmBand.Instance.CurrentIsmMode;
            switch (mode)
            {
                case IsmMode.ISM_24X:
                    for (int ii = 0; ii < IsmBand.COUNT_WIFICHANNELS_24X_5X; ii++)
                    {
                        int channel = IsmBand.AvailableChannels24X[ii];
                        PointLabels.Add(channel.ToString());
                    }
                    break;
                case IsmMode.ISM_5X:
                    for (int ii = 0; ii < IsmBand.COUNT_WIFICHANNELS_24X_5X; ii++)
                    {
                        int channel = IsmBand.AvailableChannels5X[ii];
                        PointLabels.Add(channel.ToString());
                    }
                    break;
                default:
                    return;
            }

            UpdateData_Zero();
        }

    }
}
