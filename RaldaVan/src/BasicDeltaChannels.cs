/*
 * Sets up a single-subset bar chart on the MyPego base and fills it with either random test values
 * or zeros. The constructor sets titles, colour and labels, then calls CreateChart, which applies
 * the shared setup, switches to plain bars with ribbon and zooming, and ends by zeroing the data.
 * UpdateData_Test later turns the same control into 12 floating stacked bars on a fixed 0 to 100 Y
 * scale, while the two real-data overloads leave the chart as it is.
 */
using System;
using System.Collections;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Drawing;
using System.Windows.Forms;

using CalvaTro;

namespace RaldaVan
{
    public class BasicDeltaChannels : MyPego
    {
        /// <summary>
        /// Seeded from the clock's tick count truncated to int, so each instance draws a different
        /// test sequence.
        /// </summary>
        protected Random Rand_Num = new Random((int)DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;

        // ----------------------------------
        public BasicDeltaChannels()
            : base()
        {
            // Setup all the MyPego global variables
            BRAVATIX_ChartTitle = "BasicDeltaBars -- Title";
            BRAVATIX_ChartSubtitle = "BasicDeltaBars -- SubTitle";

            BRAVATIX_NSubsets = 1;
            BRAVATIX_NDataPoints = 14;

            BRAVATIX_XAxisLabel = "BasicDifferentialBars -- XAxisLabel";
            BRAVATIX_YAxisLabel = "BasicDifferentialBars -- YAxisLabel";

            PeColor.SubsetColors[0] = Color.FromArgb(50, 50, 50);

            // Set up the labels for the data
            m_oListSubsetLabels = new ArrayList();
            SubsetLabels.Clear();
            SubsetLabels.Add("Delta");

            m_oListPointLabels = new ArrayList();
            PointLabels.Clear();
            // One label per point the control reports at this moment, numbered from 1, so the
            // label count follows whatever PeData.Points holds before CreateChart runs.
            for (int i = 0; i < PeData.Points; i++)
            {
                PointLabels.Add((i + 1).ToString());
            }

            // Create the chart
            CreateChart();
        }


        /// <summary>
        /// Initializes the data in the control (subsets and points) to test
        /// values. This is only done once (for initialization).
        /// </summary>
        public override bool UpdateData_Test()
        {
            try
            {
                if (IsDisposed) return false;

                // Fixes the Y axis to 0..100 instead of autoscaling, so the test bars keep a
                // steady frame between calls.
                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                PeGrid.Configure.ManualMinY = 0.0;
                PeGrid.Configure.ManualMaxY = 100.0;

                PeData.Subsets = 1;
                PeData.Points = 12;

                for (int s = 0; s < 1; s++)
                {
                    for (int p = 0; p < 12; p++)
                    {
                        // Height rises with the point index plus up to 250 of random noise before
                        // the division by 20 below: for p = 0 the raw value lies in 52..302 and
                        // ends at 2.6..15.1, for p = 11 it lies in 602..852 and ends at
                        // 30.1..42.6, all inside the 0..100 scale.
                        PeData.Y[s, p] = ((p + 1) * 50) + (((float)Rand_Num.NextDouble()) * 250) + 2;
                        PeData.Y[s, p] = PeData.Y[s, p] / 20.0F;
                    }
                }

                PePlot.Allow.StackedData = true;
                PePlot.Allow.StackedData = true;
                PePlot.Allow.HorzBarStacked = true;
                PePlot.Method = GraphPlottingMethod.BarStacked;
                for (int p = 0; p <= 11; p++)
                {
                    // Z gets 0, 3, 6 up to 33 for the twelve points, set together with the
                    // floating stacked bar option that follows.
                    PeData.Z[0, p] = (float)(p * 3);
                }

                PePlot.Option.FloatingStackedBars = true;


                // Rebuilds the image so the plot method, scale and data changed above take effect
                // together.
                PeFunction.ReinitializeResetImage();
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false instead of reaching the caller.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initializes the data in the control (subsets and points) to zero
        /// values.
        /// </summary>
        public override bool UpdateData_Zero()
        {
            try
            {
                if (IsDisposed) return false;

                // Only subset 0 is touched: X becomes the 1-based point position while Y and Z are
                // cleared, over however many points the control has at this moment.
                for (int p = 0; p < PeData.Points; p++)
                {
                    PeData.X[0, p] = p + 1;
                    PeData.Y[0, p] = 0.0F;
                    PeData.Z[0, p] = 0.0F;
                }
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }

        public override bool UpdateData_Real(float[] NewData)
        {
            // Returns false for any array, null included, without reading it.
            return false;
        }
        public override bool UpdateData_Real()
        {
            // Reports success without changing any data.
            return true;
        }

        public void CreateChart()
        {
            if (IsDisposed) return;

            CreateChartCommon_I();

            // Clears bar annotations left on the control before the plot style below is applied.
            Annotations ourAnnotations = new Annotations(this);
            ourAnnotations.RemoveAllBarAnnotations();
            PeUserInterface.Allow.FocalRect = false;
            // Plain bars here; UpdateData_Test later switches the same control to stacked bars.
            PePlot.Method = GraphPlottingMethod.Bar;
            PeGrid.LineControl = GridLineControl.None;
            PePlot.Allow.Ribbon = true;
            PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;
            PeUserInterface.Allow.ZoomStyle = ZoomStyle.FramedRect;

            pecommon.PlotOptions(false);

            // Ends by zeroing the data so the chart starts empty; the bool result is not checked.
            UpdateData_Zero();
        }
    }	// end BasicDeltaChannels.cs
}
