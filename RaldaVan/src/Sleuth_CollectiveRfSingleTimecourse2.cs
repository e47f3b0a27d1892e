/*
 * Plots one scrolling line of collective signal strength over time. The constructor sets the
 * labels, a single green subset with 200 points and the auto-maximum sentinel. CreateChart then
 * runs the common setup, selects the working axis and fills zeros. The int overload of
 * UpdateData_Real appends one clock-time label and one value per call and reapplies the Y scale.
 * The float[] overload and the test and zero methods defer to the base class, and Recreate applies
 * only the properties that carry a value before rebuilding the chart.
 */
namespace RaldaVan
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CalvaTro;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;

    public class Sleuth_CollectiveRfSingleTimecourse2 : BasicChannelTimecourse
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Sleuth_CollectiveRfSingleTimecourse2()
            : base()
        {
            this.PeString.MainTitle = this.BRAVATIX_ChartTitle = "Collective RF Timecourse";
            this.PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";

            this.PeString.XAxisLabel = this.BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            this.PeString.YAxisLabel = this.BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

            this.BRAVATIX_NSubsets = 1;
            this.BRAVATIX_NDataPoints = 200;

            // Subset 0, the only one, is drawn in pure green.
            this.PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(0, 255, 0);

            // -1 is the sentinel UpdateData_Real tests to keep the Y maximum automatic.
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
        /// The array overload is handled by the base class unchanged; the int overload below builds
        /// its own one-element array instead.
        /// </summary>
        public override bool UpdateData_Real(float[] NewData)
        {
            return base.UpdateData_Real(NewData);
        }


        public bool UpdateData_Real(int iNextValue)
        {
            try
            {
                if (this.IsDisposed == true)
                    return false;


                // The fields are not zero padded, so 14:07:09 becomes "14:7:9".
                string strXData = System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString();
                float[] NewData = new float[1];

                // The int is widened to float for subset 0, so -72 is stored as -72.0.
                NewData[0] = iNextValue;

                // Always don't update, it's more efficient
                this.PeSpecial.AppendWithNoUpdate = true;

                Api.PEvset(PeSpecial.HObject, 3277, strXData, 1);
                Api.PEvset(PeSpecial.HObject, 3276, NewData, 1);

                // Manually adjust the y-scale.
                if (this.MaxYCoordinate != -1)
                {
                    // A fixed maximum pins the top of the Y axis to m_dMaxYCoordinate, while the
                    // None branch below returns it to automatic scaling.
                    PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                    PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate;
                }
                else
                {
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


        #endregion Chart Support Functions




        #region Chart Drawing Function


        /// <summary>
        /// Create and display a Channel Timecourse chart
        /// </summary>
        public void CreateChart()
        {
            if (this.IsDisposed == true)
                return; // If the form is disposed, then do not create the chart, it just causes asserts...

            // The common setup comes first; the working axis and custom grid numbers are set on
            // its result, and the zero fill comes last.
            CreateChartCommon_I();

            //  WorkingAxis 0 = left y-axis
            //  WorkingAxis 1 = right y-axis
            PeGrid.WorkingAxis = 0;  /* Required if we use the Plotting/rescaling UI custom graph numbers feature */

            // Must do this else the graph will go off scale
            PeGrid.Option.CustomGridNumbersY = true;

            // Fill the surface with zeros
            UpdateData_Zero();
        }

        #endregion Chart Drawing Function
    }
}
