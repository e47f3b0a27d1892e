/*
 * Shows signal strength per Wi-Fi channel as a scrolling 2D spline chart, with one subset per
 * channel and one point per timestamp. The constructor sets 200 points and calls CreateChart,
 * which configures the chart and zeroes its data through UpdateData_Zero. Each call to
 * UpdateData_Test or UpdateData_Real(float[]) appends one point labelled with the current time,
 * carrying one value for every channel. UpdateData_Zero overwrites all points with zeros, and
 * after each append the Y maximum is reapplied.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Gigasoft.ProEssentials;

using Gigasoft.ProEssentials.Enums;

using CalvaTro;

namespace RaldaVan
{
    public class BasicChannelTimecourse : MyPego {

        // Chart property identifiers for the data arrays
        private const int PROP_XDATA = 2135;
        /// <summary>
        /// Raw property ids for Api.PEvset: the first two replace whole X or Y arrays, and the
        /// append ids are used with a count of 1 to add one time label and one value per subset.
        /// </summary>
        private const int PROP_YDATA = 2140;
        private const int PROP_APPEND_YDATA = 3276;
        private const int PROP_APPEND_POINT_LABEL = 3277;

        /// <summary>
        /// The seed keeps the low 32 bits of the tick count; it drives the synthetic noise in
        /// UpdateData_Test.
        /// </summary>
        protected System.Random Rand_Num = new System.Random((int)DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;

        public BasicChannelTimecourse() {
            BRAVATIX_ChartTitle = "BasicChannelTimecourse -- Title";
            BRAVATIX_ChartSubtitle = "BasicChannelTimecourse -- SubTitle";

            BRAVATIX_NSubsets = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;
            // CreateChart clears point label 199, so this count must stay at 200 or more.
            BRAVATIX_NDataPoints = 200;
            BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

            // -1 means no manual Y maximum; the append methods then leave the top of the Y axis
            // automatic.
            MaxYCoordinate = -1;

            CreateChart();
        }

		public override bool UpdateData_Test()
		{
            // Get Info
            string xValue;
            // Appends one synthetic point to every channel. The label is Hour:Minute:Second
            // without zero padding, so 9:05:07 reads 9:5:7. Values follow the same 50 + 30*sin +
            // 15*noise formula and stay between 20 and 95.
            int numSubsets = PeData.Subsets;

            try
            {
                if (IsDisposed == true)
                {
                    return false;
                }

                xValue = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();

                float[] yValues = new float[numSubsets];

               for (int i = 0; i < numSubsets; ++i)
               {
                 yValues[i] = (float)(50 + Math.Sin(m_nSinCounter * 0.075) * 30 + Rand_Num.NextDouble() * 15);
               }

            // If we are busy updating the screen when this is invoked, let this update
            // be skipped and wait for an update that happens when we are not busy

            PeSpecial.AppendWithNoUpdate = true;
            // The flag is set again on every call, so a control that becomes visible redraws on
            // its next append.
            if (this.Visible == true) PeSpecial.AppendWithNoUpdate = false;

            // Go Append 1 Point
            Api.PEvset(PeSpecial.HObject, PROP_APPEND_POINT_LABEL, (object)xValue, 1);
            // Here a count of 1 means one point; yValues holds one entry per subset, sized from
            // PeData.Subsets.
            Api.PEvset(PeSpecial.HObject, PROP_APPEND_YDATA, yValues, 1);

            // Notify Chart About Max Value
            if (MaxYCoordinate != -1)
            {
                this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                this.PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate;
            }
            else
            {
                this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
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

        public override bool UpdateData_Zero()
		{
            // Zeroes every point of every channel. The arrays are grown through ReDimension first
            // if they are shorter than Subsets * Points, because the loop writes that many
            // entries.
            int numPoints = PeData.Points;
            int numSubsets = PeData.Subsets;

            if (MyXData.Length < (PeData.Subsets * PeData.Points) || 
                MyYData.Length < (PeData.Subsets * PeData.Points))
            {
                ReDimension(PeData.Subsets, PeData.Points);
            }

            try
            {
                if (IsDisposed == true)
                {
                    return false;
                }

                for (int i = 0; i < numSubsets; ++i)
                {
                    for (int j = 0; j < numPoints; ++j)
                    {
                        // The layout is subset-major: channel i, point j sits at i * numPoints +
                        // j. X is the 0-based point index, so with 200 points channel 1 fills
                        // entries 200 to 399.
                        MyXData[i * numPoints + j] = j;
                        MyYData[i * numPoints + j] = 0;
                    }
                }

                // Update Display
                Api.PEvset(PeSpecial.HObject, PROP_XDATA, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PROP_YDATA, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            return true;
		}

        public override bool UpdateData_Real()
        {
            // There is no parameterless data source, so this returns false and nothing is
            // appended.
            return false;
        }

        public override bool UpdateData_Real(float[] NewData)
		{
            // Appends one point of real measurements. NewData needs at least PeData.Subsets
            // entries, one per channel, or the call returns false. A null array throws inside the
            // try and is also reported as false.
            int numSubsets = PeData.Subsets;

            try
            {
                if (IsDisposed == true)
                {
                    return false;
                }

                if (NewData.Length < PeData.Subsets)
                {
                    return false;
                }

                // Collect Info
                string xValue = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();

                // If we are busy updating the screen when this is invoked, let this update
                // be skipped and wait for an update that happens when we are not busy

                PeSpecial.AppendWithNoUpdate = true;
                if (this.Visible == true) PeSpecial.AppendWithNoUpdate = false;

                // Go Append 1 Point
                Api.PEvset(PeSpecial.HObject, PROP_APPEND_POINT_LABEL, (object)xValue, 1);
                Api.PEvset(PeSpecial.HObject, PROP_APPEND_YDATA, NewData, 1);

                // Notify Chart About Max Value
                if (MaxYCoordinate != -1)
                {
                    this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                    this.PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate;
                }
                else
                {
                    this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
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

        public void CreateChart()
        {
            if (IsDisposed == true)
            {
                return;
            }

            // Common Code in Base Class
            CreateChartCommon_I();

            // Specific Behavior
            PeUserInterface.Scrollbar.PointsToGraph = 60;
            // The view starts its 60-point window at the end of the data, so it shows the latest
            // 60 of the 200 points.
            PeUserInterface.Scrollbar.PointsToGraphInit = PointsToGraphInit.Last;

            PePlot.Method = Gigasoft.ProEssentials.Enums.GraphPlottingMethod.Spline;
            this.PeGrid.Configure.ManualMinY = 0;
            // This scaling, with the minimum at 0, holds until an append call sets
            // ManualScaleControlY to Max or None.
            this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            this.PeGrid.Configure.ManualMaxDataString = "000.000";
            // Template strings as wide as the largest expected Y value and time label.
            this.PeGrid.Configure.ManualMaxPointLabel = "00:00:00xx";

            PePlot.Allow.StackedData = false;
            PeUserInterface.Dialog.PointsToGraph = false;
            PePlot.Allow.Histogram = false;

            this.PeUserInterface.Allow.FocalRect = false;
            this.PeGrid.LineControl = GridLineControl.None;
            this.PeData.Precision = DataPrecision.OneDecimal;
            this.PePlot.PointSize = PointSize.Small;
            // Index 199 is the last of the 200 points set in the constructor. Changing
            // BRAVATIX_NDataPoints to a smaller value would put this index out of range.
            this.PeString.PointLabels[199] = "";

            for (int i = 0; i < PeData.Subsets; ++i)
            {
                this.PeString.SubsetLabels[i] = "Ch " + (i + 1).ToString();

                this.PeLegend.SubsetLineTypes[i] = LineType.ExtraExtraThickSolid;
            }

            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);
            pecommon.PlotOptions(false);
            pecommon.SetFonts();
            pecommon.SetLegendStyle(LegendStyle.OneLine);
            pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);
            // Turn Off Features We Do Not to anable in this Chart
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            // 1st Axis we need to manipulate
            PeGrid.WorkingAxis = 0;

            // Axis 0 is selected first so that the custom Y grid-number option applies to the
            // first axis.
            PeGrid.Option.CustomGridNumbersY = true;

            // Setup ends with an all-zero data set, so X and Y hold a full set of values before
            // the first append.
            this.UpdateData_Zero();

        }

    }
}
