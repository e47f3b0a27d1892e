/*
 * Draws a time-course line chart with one line per channel and appends one point per update,
 * labelled with the local clock time. The constructor and Recreate set titles, labels and counts
 * and then call CreateChart. CreateChart builds the control, sets the Y axis to 0..100 and loads
 * zero data. UpdateData_Real reads each channel's current value from
 * DataGlobals.EagleScanResults_Charts, draws the selected channel thicker and appends the values
 * as a new point. Errors are logged and reported as a false return.
 */
using System;
using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

namespace RaldaVan
{
    public class Eagle24x_ChannelTimecourse2 : BasicChannelTimecourse
    {
        /// <summary>
        /// Property ids handed to Api.PEvset to append one point label and one Y value per subset.
        /// </summary>
        private const int PEP_szaAPPENDPOINTLABELDATA = 3277;
        private const int PEP_faAPPENDYDATA = 3276;

        public Eagle24x_ChannelTimecourse2()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Timecourse View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Throughput";
            BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel = "% Maximal Throughput";

            // Stored before CreateChart. The control's Y axis is still set to 0..100 directly in
            // CreateChart and again in each update.
            MaxYCoordinate = 100; 

            CreateChart();
        }  // Eagle24x_ChannelTimecourse2

        /// <summary>
        /// Properties equal to "&lt;empty&gt;", NoChange or PROP_NOT_SPECIFIED_INTEGER are left
        /// unchanged. A new subset count is written to both the field and the control before any
        /// labels are set, so the label loops cover the new count.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }
            if (!(props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!(props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!(props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!(props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                PeData.Subsets = BRAVATIX_NSubsets = props.PropNSubsets;
                // Labels become "Ch 1".."Ch N" outside Radio5x mode, and "Ch 36", "Ch 40" and so
                // on from the 5x table in Radio5x mode. Any other subset count keeps the old
                // labels.
                if (BRAVATIX_NSubsets == IsmBand.COUNT_WIFICHANNELS_24X_5X && DataGlobals.CurrentRadioMode != RadioMode.Radio5x)
                {
                    for (int i = 0; i < PeData.Subsets; ++i)
                    {
                        PeString.SubsetLabels[i] = "Ch " + (i + 1).ToString();
                    }
                }
                else if (BRAVATIX_NSubsets == IsmBand.COUNT_WIFICHANNELS_24X_5X)
                {
                    for (int i = 0; i < PeData.Subsets; ++i)
                    {
                        PeString.SubsetLabels[i] = "Ch " + s_aiAvailabelChannels_5x[i].ToString();
                    }
                }
            }

            CreateChart();
        }  // Recreate

        public override bool UpdateData_Test()
        {
            return base.UpdateData_Test();
        }  // UpdateData_Test

        public override bool UpdateData_Zero()
        {
            return base.UpdateData_Zero();
        }  // UpdateData_Zero

        /// <summary>
        /// Draws every line thin and the selected channel extra thick. An index outside
        /// 0..Subsets-1, such as -1, leaves all lines thin. The call commits, so the change shows
        /// at once.
        /// </summary>
        public void UpdateLineStyles(Int32 iCurrentEagleSelectedChannel)
        {
            LegendStyle LegendType = LegendStyle.OneLine;
            PeLegend.Style = LegendType;

            for (int i = 0; i < PeData.Subsets; ++i)
            {
                PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
            }

            if (iCurrentEagleSelectedChannel >= 0
                && iCurrentEagleSelectedChannel < (PeData.Subsets))
            {
                PeLegend.SubsetLineTypes[iCurrentEagleSelectedChannel] = LineType.ExtraThickSolid;
            }

            CommitProperties();
        }

        override public bool UpdateData_Real()
        {
            try
            {
                if (IsDisposed) return false;

                // Nothing is appended until the scan results exist, cover at least the full
                // channel count, and hold at least one sample.
                if ((DataGlobals.EagleScanResults_Charts == null)
                    || (DataGlobals.EagleScanResults_Charts.NumberOfChannels < IsmBand.COUNT_WIFICHANNELS_24X_5X)
                    || (DataGlobals.EagleScanResults_Charts.TotalSamples < 1)
                   )
                {
                    // We don't have any real data yet to be able to create this chart.
                    return false;
                }

                // The label is hour, minute and second without zero padding, so 9:05:07 is written
                // as "9:5:7".
                string sTimeNow = Convert.ToDateTime(DateTime.Now).Hour.ToString() + ":" + Convert.ToDateTime(DateTime.Now).Minute.ToString() + ":" + Convert.ToDateTime(DateTime.Now).Second.ToString();
                Single[] SamplesToPlot = new Single[PeData.Subsets];

                // One value per subset, read as channel i of the current scan.
                for (Int16 i = 0; i < PeData.Subsets; ++i)
                {
                    SamplesToPlot[i] = DataGlobals.EagleScanResults_Charts.Current(i);
                }

                PeLegend.Style = LegendStyle.OneLine;

                // Uses the same line-style rule as UpdateLineStyles, but takes the channel from
                // DataGlobals.CurrentEagleSelectedChannel and does not commit explicitly.
                for (int i = 0; i < PeData.Subsets; ++i)
                {
                    PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
                }

                if (DataGlobals.CurrentEagleSelectedChannel >= 0
                    && DataGlobals.CurrentEagleSelectedChannel < PeData.Subsets)
                {
                    PeLegend.SubsetLineTypes[DataGlobals.CurrentEagleSelectedChannel] = LineType.ExtraThickSolid;
                }

                // Set before the two appends. Each append passes a count of 1, giving a single new
                // point that carries one label and one value per subset.
                PeSpecial.AppendWithNoUpdate = true;

                // Send New Data to control 
                Api.PEvset(PeSpecial.HObject, PEP_szaAPPENDPOINTLABELDATA, sTimeNow, 1);
                Api.PEvset(PeSpecial.HObject, PEP_faAPPENDYDATA, SamplesToPlot, 1);

                // Specify Y-Axis manual from 0 to 100
                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                PeGrid.Configure.ManualMinY = 0;
                PeGrid.Configure.ManualMaxY = 100;
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }

            return true;
        }  // UpdateData_Real

        /// <summary>
        /// Builds the shared chart setup, sets the Y axis to 0..100, and starts from zero data so
        /// that later appends extend a blank chart.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed) return;

            CreateChartCommon_I();

            // Specify Y-Axis manual from 0 to 100
            PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            PeGrid.Configure.ManualMinY = 0;
            PeGrid.Configure.ManualMaxY = 100;

            UpdateData_Zero();
        }

        /// <summary>
        /// Channel numbers used as "Ch" labels in Radio5x mode, indexed by subset position.
        /// </summary>
        private static int[] s_aiAvailabelChannels_5x = new int[] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };

    }  // Eagle24x_ChannelTimecourse2
}  // namespace RaldaVan
