/*
 * Plots the summed signal percentage on each Wi-Fi channel as a scrolling time series. Each
 * UpdateData_Real call folds the BSSIDs it gets back into one value per channel. It appends those
 * values as the newest column, labeled with the wall-clock time. CreateChart labels one subset per
 * channel of the current ISM band and zeroes the data. The constructor and Recreate set the
 * BRAVATIX_ properties before calling CreateChart, and m_fMaxValChannelTimecourse carries the
 * Y-axis top from one update to the next.
 */
using System;
using CalvaTro;
using System.Collections;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using DBG = System.Diagnostics;
using PelmeTec;

namespace RaldaVan
{
    public class Scanner_ChannelTimecourse : BasicChannelTimecourse
    {
        /// <summary>
        /// Property identifiers handed to Api.PEvset in UpdateData_Real: one for the appended point
        /// label, one for the appended Y values.
        /// </summary>
        private const int PEP_APPEND_POINT_LABEL_DATA = 3277;
        private const int PEP_APPEND_Y_DATA = 3276;

        /// <summary>
        /// Largest per-channel sum seen so far. UpdateData_Real only raises it, or sets it to 180
        /// while it is below 5, so it never shrinks between updates.
        /// </summary>
        protected float m_fMaxValChannelTimecourse;

        public Scanner_ChannelTimecourse() : base()
        {
            // Chart Title
            PeString.MainTitle =
                BRAVATIX_ChartTitle = "Timecourse of Occupied Channels";
            PeString.SubTitle =
                BRAVATIX_ChartSubtitle = "";
            PeString.XAxisLabel =
                BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            PeString.YAxisLabel =
                BRAVATIX_YAxisLabel = "Sum of Beacon Quality Percentages";

            // One subset per channel, matching the labels CreateChart adds and the indexes
            // GetChannelIndex gives for yData.
            BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;

            // Must follow the property setup above, since CreateChart builds the chart from these
            // values.
            CreateChart();
        }



        /// <summary>
        /// Allows us to redefine the chart's titles, labels and dimensions
        /// Needs to be actively called by an instanced user
        /// </summary>
        /// <param name="props">InitialProperties holding the values to apply</param>
        
        public virtual void Recreate( InitialProperties props )
        {
            // Each value is copied only when it differs from its unchanged marker. The string
            // checks call Equals on the property itself, so a null title or label throws out of
            // this method. '<EMPTY>' in any letter case also counts as unchanged.
            if (   props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }
            if( ! props.PropChartTitle.Equals( "<empty>", StringComparison.OrdinalIgnoreCase))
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
        /// Returns false when disposed or when any step throws and is logged through DataGlobals.
        /// Examples are a channel or percentage that does not parse as an integer, or a channel
        /// index beyond yData.
        /// </summary>
        public bool UpdateData_Real( SurveyGridCtrl gl, ArrayList aoBssidInfos )
        {
            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                ArrayList aoSsidList = new ArrayList();
                aoSsidList.Clear();

                ArrayList aoBssidInfoList = new ArrayList();
                aoBssidInfoList.Clear();

                SurveyGridCtrl.CheckedBssidInfosToSsidList( aoBssidInfos, ref aoSsidList, ref aoBssidInfoList, gl );

                // The parts are not zero-padded, so 09:05:07 becomes the label 9:5:7.
                string xTime = 
                       DateTime.Now.Hour.ToString() + ":" 
                     + DateTime.Now.Minute.ToString() + ":" 
                     + DateTime.Now.Second.ToString();

                // Sized by the current subset count. A GetChannelIndex result at or beyond this
                // length throws and ends the update with false.
                float[] yData = new float[PeData.Subsets];

                for (int ii = 0; ii < aoBssidInfoList.Count; ii++)
                {
                    int channelNumber = System.Convert.ToInt32(((BssidInfo)aoBssidInfoList[ii]).Channel.ToString());
                    int arrayIndex = IsmBand.Instance.GetChannelIndex(channelNumber);

                    // Percentages of BSSIDs on the same channel add up: two BSSIDs at 40 and 60 on
                    // one channel give that subset 100.
                    yData[arrayIndex] += System.Convert.ToInt32(((BssidInfo)aoBssidInfoList[ii]).RssiPercent.ToString());
                }

                for (int ii = 0; ii < PeData.Subsets; ii++)
                {
                    PeLegend.SubsetLineTypes[ii] = LineType.MediumThinDash;
                }


                // Get the max value
                for (int ii = 0; ii < PeData.Subsets; ii++)
                {
                    if (yData[ii] > m_fMaxValChannelTimecourse)
                    {
                        m_fMaxValChannelTimecourse = yData[ii];
                    }
                }

                //
                // Set to 180 if no found Ssids
                //
                if (m_fMaxValChannelTimecourse < 5)
                {
                    // With this floor the computed Y top is 180 * 1.1 = 198, while a maximum of
                    // 100 gives 110.
                    m_fMaxValChannelTimecourse = 180;
                }


                //
                // Now update a row in all columns
                //
                this.PeSpecial.AppendWithNoUpdate = true;
                // With AppendWithNoUpdate set just before, the two calls add one column: first the
                // time label, then yData with one value per subset.
                Api.PEvset(PeSpecial.HObject, PEP_APPEND_POINT_LABEL_DATA, xTime, 1);
                Api.PEvset(PeSpecial.HObject, PEP_APPEND_Y_DATA, yData, 1);

                //
                // Resize the Y-Scale Max Y dynamically
                //
                PeGrid.Configure.ManualMaxY = (m_fMaxValChannelTimecourse * 1.1f);

                //
                // Manual Y-Scale (need this because of Null values we assign to scroll off the Y-axis)
                //
                if (MaxYCoordinate != -1)
                {
                    // A MaxYCoordinate other than -1 replaces the computed top with
                    // m_dMaxYCoordinate. At -1, manual Y scaling is switched off.
                    PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                    PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate;
                }
                else
                {
                    PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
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
        /// Rebuilds the base chart, labels one subset per channel of the current ISM mode, and
        /// zeroes the data. Any other mode returns after the common setup, with labels empty and
        /// the data not zeroed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            CreateChartCommon_I();

            //
            // Create Subset Labels
            //
            SubsetLabels.Clear();

            IsmMode mode = IsmBand.Instance.CurrentIsmMode;
            switch (mode)
            {
                case IsmMode.ISM_24X:
                    for (int ii = 0; ii < IsmBand.COUNT_WIFICHANNELS_24X_5X; ii++)
                    {
                        int channel = IsmBand.AvailableChannels24X[ii];
                        SubsetLabels.Add(channel.ToString());
                    }
                    break;
                case IsmMode.ISM_5X:
                    for (int ii = 0; ii < IsmBand.COUNT_WIFICHANNELS_24X_5X; ii++)
                    {
                        int channel = IsmBand.AvailableChannels5X[ii];
                        SubsetLabels.Add(channel.ToString());
                    }
                    break;
                default:
                    return;
            }

            UpdateData_Zero();
        }
    }
}
