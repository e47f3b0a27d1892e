/*
 * Plots a scrolling line chart of signal strength over time, with one subset per Wi-Fi channel.
 * The constructor sets the labels, the subset count and the auto-maximum sentinel; CreateChart
 * then runs the common setup and fills zeros. Each UpdateData_Real call appends one clock-time
 * label and the values read from IsmBand.ChannelPiechartSignalStrengths, then reapplies the Y
 * scale. Recreate applies only the properties that carry a value and rebuilds the chart.
 */
namespace RaldaVan
{
    using System;
    using System.Windows.Forms;
    using CalvaTro;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;

    public class Sleuth_ChannelTimecourse2 : BasicChannelTimecourse
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Sleuth_ChannelTimecourse2()
            : base()
        {
            this.PeString.MainTitle = this.BRAVATIX_ChartTitle = "Channel Timecourse";
            this.PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";

            this.BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;

            this.PeString.XAxisLabel = this.BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            this.PeString.YAxisLabel = this.BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

            // -1 is the value UpdateData_Real tests to leave the Y maximum automatic; any other
            // value becomes a fixed top.
            this.MaxYCoordinate = -1; // auto-maximum

            this.CreateChart();
        }


        #region CallableFromOtherClasses

        /// <summary>
        /// Change the specified form attributes.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            // "<empty>" in any letter case, PROP_NOT_SPECIFIED_INTEGER and NoChange all mean "keep
            // the current value"; the string properties must be non-null since Equals is called on
            // them.
            if (props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
                this.ThisChartingMode = props.PropChartingMode;

            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartTitle = props.PropChartTitle;

            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;

            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;

            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NDataPoints = props.PropNDataPoints;

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NSubsets = props.PropNSubsets;

            this.CreateChart();
        }



        /// <summary>
        /// for test and debug
        /// </summary>
        /// <returns></returns>
        public override bool UpdateData_Test()
        {
            return base.UpdateData_Test();
        }

        public override bool UpdateData_Zero()
        {
            return base.UpdateData_Zero();
        }


        /// <summary>
        /// Update the graph.
        /// </summary>
        /// <returns></returns>
        public override bool UpdateData_Real()
        {
            try
            {
                if (this.IsDisposed == true)
                    return false;


                // The fields are not zero padded, so 9:05:03 becomes "9:5:3".
                string strXData = System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString();
                float[] NewData = new float[this.PeData.Subsets];

                for (int iSubset = 0; iSubset < this.PeData.Subsets; iSubset++)
                {
                    // Subset i reads entry i + 1, so entry 0 is not used here and the array needs
                    // at least Subsets + 1 entries.
                    NewData[iSubset] = IsmBand.ChannelPiechartSignalStrengths[(iSubset + 1)];
                }


                // Always don't update, it's more efficient
                this.PeSpecial.AppendWithNoUpdate = true;

                // The time label is appended before the value array for this step.
                Api.PEvset(PeSpecial.HObject, 3277, strXData, 1);
                Api.PEvset(PeSpecial.HObject, 3276, NewData, 1);

                // Manually adjust the y-scale.
                if (this.MaxYCoordinate != -1)
                {
                    // A fixed maximum pins the top of the Y axis to m_dMaxYCoordinate.
                    PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                    PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate;
                }
                else
                {
                    // None returns the Y axis to automatic scaling.
                    PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
                }
            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }

            return true;
        }

        #endregion CallableFromOtherClasses





        #region Ethernet TX/RX Timecourse Functions

        #endregion Ethernet TX/RX Timecourse Functions





        #region Chart Support Functions

        /// <summary>
        /// Create and display a Channel Timecourse chart
        /// </summary>
        public void CreateChart()
        {
            if (this.IsDisposed == true)
                return; // If the form is disposed, then do not create the chart, it just causes asserts...

            // The common setup must come before the zero fill so the data lands in the configured
            // chart.
            CreateChartCommon_I();

            // Fill the surface with zeros
            UpdateData_Zero();
        }

        #endregion Chart Support Functions
    }
}
