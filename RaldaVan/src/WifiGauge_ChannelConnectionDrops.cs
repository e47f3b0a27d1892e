/*
 * Plots, for each Wi-Fi gauge device or 5 GHz channel, how many connection drops it has over real
 * time, adding one time-stamped column per scan. The constructor and Recreate set titles, labels
 * and subset count, then call CreateChart. CreateChart runs the shared setup, sets a default Y
 * range and zeroes the data. UpdateData_Real reads the shared ping results only when every device
 * is connected and has samples. It highlights the selected channel's line and lifts the Y maximum
 * to stay 20 above the highest value.
 */
using System;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;
using static RaldaVan.PeCommon;

namespace RaldaVan
{
    public class WifiGauge_ChannelConnectionDrops : BasicChannelTimecourse
    {
        /// <summary>
        /// 5 GHz channel numbers used as subset labels; it has 19 entries, so label lookups index
        /// it by subset.
        /// </summary>
        readonly static int[] s_aiAvailabelChannels_5x = new int[19] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };
        public WifiGauge_ChannelConnectionDrops()
        {

            PeString.MainTitle = BRAVATIX_ChartTitle = "802.11 Adapter Connection Drops";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "Connection Drops";
            // The subset count starts at one per device; Recreate can change it.
            BRAVATIX_NSubsets = DataGlobals.MAX_WIFIGAUGE_DEVICES;

            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel = "# Connection Drops";
            MaxYCoordinate = 20.0;

            this.CreateChart();
        }
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange){ ThisChartingMode = props.PropChartingMode; }
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)){ BRAVATIX_ChartTitle = props.PropChartTitle; }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) { BRAVATIX_ChartSubtitle = props.PropChartSubtitle; }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) { BRAVATIX_XAxisLabel = props.PropXAxisLabel; }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) { BRAVATIX_YAxisLabel = props.PropYAxisLabel; }
            // Overrides are skipped when they hold "<empty>" (compared without case) or
            // PROP_NOT_SPECIFIED_INTEGER.
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) BRAVATIX_NDataPoints = props.PropNDataPoints;
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                PeData.Subsets = BRAVATIX_NSubsets = props.PropNSubsets;
                // Labels are rewritten only for the device-count or channel-count layouts. Any
                // other subset count keeps its existing labels. In the channel layout subset 0 is
                // labelled "Device 36".
                if (BRAVATIX_NSubsets == DataGlobals.MAX_WIFIGAUGE_DEVICES)
                {
                    for (int i = 0; i < PeData.Subsets; i++)
                    {
                        PeString.SubsetLabels[i] = "Device " + (i + 1).ToString();
                    }
                }
                else if (BRAVATIX_NSubsets == DataGlobals.MAX_EAGLE5x_CHANNELS)
                {
                    for (int i = 0; i < PeData.Subsets; i++)
                    {
                        PeString.SubsetLabels[i] = "Device " + s_aiAvailabelChannels_5x[i].ToString();
                    }
                }                
            }

            this.CreateChart();
        }
        public override bool UpdateData_Test()
        {
            return base.UpdateData_Test();
        }
        /// <summary>
        ///    ZERO OUT THE GRAPH 
        /// </summary>
        public override bool UpdateData_Zero() { return base.UpdateData_Zero(); }
        /// <summary>
        /// Every line is reset to thin, then the given subset is drawn heavier if it is in range.
        /// An index such as -1 leaves all lines thin. The changes are committed right away.
        /// </summary>
        public void UpdateLineStyles(int iCurrentEagleSelectedChannel)
        {
            PeLegend.Style = Gigasoft.ProEssentials.Enums.LegendStyle.XYValues;
            for (int i = 0; i < PeData.Subsets; i++) { PeLegend.SubsetLineTypes[i] = Gigasoft.ProEssentials.Enums.LineType.ThinSolid; }
            if (iCurrentEagleSelectedChannel >= 0 && iCurrentEagleSelectedChannel < PeData.Subsets)
            {
                PeLegend.SubsetLineTypes[iCurrentEagleSelectedChannel] = LineType.Weight3;
            }
            this.CommitProperties();
        }
        /// <summary>
        ///     UPDATE AT EACH SCANNING INTERVAL.
        ///     JUST SEND ONE POINT AT A TIME FOR EACH SUBSET.
        /// </summary>  
        public override bool UpdateData_Real()
        {
            try
            {
                if (this.IsDisposed) { return false; }

                //  EXCLUDE UNLESS ALL DEVICES ARE AVAILABLE
                if (DataGlobals.GaugePingResults_Charts == null) { return false; }
                // Any connection count below MAX_WIFIGAUGE_DEVICES, or zero samples, returns false
                // without adding a column.
                if (DataGlobals.GaugePingResults_Charts.NumberOfConnections < DataGlobals.MAX_WIFIGAUGE_DEVICES) { return false; }
                if (DataGlobals.GaugePingResults_Charts.TotalSamples < 1) { return false; }

                //  WE CAN ONLY GET HERE IF ALL DEVICES ARE AVILABLE, AND NONZERO IN #SAMPLES
                string strRealtime = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();
                float[] currentByDevice = new float[PeData.Subsets];
                float maxValue = 0.0f;
                for (int i = 0; i < PeData.Subsets; i++)
                {
                    currentByDevice[i] = (float)DataGlobals.GaugePingResults_Charts.Current_ConnectionDrops(i);
                    // maxValue starts at 0, so negative counts never lower the computed Y maximum.
                    if (currentByDevice[i] > maxValue) { maxValue = currentByDevice[i]; }
                }

                PeLegend.Style = LegendStyle.XYValues;
                for (int i = 0; i < PeData.Subsets; i++) { PeLegend.SubsetLineTypes[i] = Gigasoft.ProEssentials.Enums.LineType.ThinSolid; }
                if (DataGlobals.CurrentEagleSelectedChannel >= 0 && DataGlobals.CurrentEagleSelectedChannel < PeData.Subsets)
                {
                    PeLegend.SubsetLineTypes[DataGlobals.CurrentEagleSelectedChannel] = LineType.Weight3;
                }
                // The line highlighting is the same as in UpdateLineStyles, but it uses the global
                // selected channel and commits nothing itself. The time label and the per-subset
                // values are then passed to the chart with a count of one.
                PeSpecial.AppendWithNoUpdate = true;

                Api.PEvset(PeSpecial.HObject, 3277, strRealtime, 1);
                Api.PEvset(PeSpecial.HObject, 3276, currentByDevice, 1);

                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                PeGrid.Configure.ManualMinY = -1.0;
                // The upper bound works out to the highest count plus 20. For example, a highest
                // count of 7 gives (7 + 20) / 10 = 2.7, times 10 = 27.
                float maxYValue = (maxValue + 20.0f) / 10.0f;
                PeGrid.Configure.ManualMaxY = 10.0 * (double)maxYValue;

            }
            catch (Exception exc)
            {
                // Errors are logged and turned into a false return.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc.Message.ToString());
                return false;
            }
            return true;
        }
        public void CreateChart()
        {
            if (this.IsDisposed) { return; }
            this.CreateChartCommon_I();
            // The initial Y mode pins only the minimum at -1, so the maximum of 20 applies once
            // UpdateData_Real switches to MinMax. The data is then zeroed so the chart starts
            // empty.
            PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
            PeGrid.Configure.ManualMinY = -1.0;
            PeGrid.Configure.ManualMaxY = 20.0;
            UpdateData_Zero();
        }
    }   //  END CLASS WifiGauge_ChannelConnectionDrops
}   //  END NAMESPACE
