/*
 * Draws three bar subsets over 14 points: a snapshot, a current reading and the difference between
 * them. The constructor sets colours and labels and calls CreateChart, which configures a bar plot
 * with ribbons and zooming and then zeroes the data. UpdateData_Test zeroes the data again, then
 * writes random snapshot and current values and stores current minus snapshot as the third subset.
 * Data goes straight into PeData.X and PeData.Y rather than into flat arrays.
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
    public class BasicDifferentialBars : MyPego
    {
        protected System.Random Rand_Num = new System.Random((int)DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;

        public BasicDifferentialBars()
        {
            BRAVATIX_ChartTitle = "BasicDifferentialBars -- Title";
            BRAVATIX_ChartSubtitle = "BasicDifferentialBars -- SubTitle";
           
            BRAVATIX_NSubsets = 3;
            BRAVATIX_NDataPoints = 14;
            BRAVATIX_XAxisLabel = "BasicDifferentialBars -- XAxisLabel";
            BRAVATIX_YAxisLabel = "BasicDifferentialBars -- YAxisLabel";

            // Colour indices match the labels added below: dark grey for the snapshot, green for
            // the current reading and blue for the differential.
            this.PeColor.SubsetColors[0] = Color.FromArgb(50, 50, 50);
            this.PeColor.SubsetColors[1] = Color.FromArgb(23, 255, 12);
            this.PeColor.SubsetColors[2] = Color.FromArgb(23, 12, 255);

            m_oListSubsetLabels = new System.Collections.ArrayList();
            SubsetLabels.Clear();

            SubsetLabels.Add("Snapshot");
            SubsetLabels.Add("Current");
            SubsetLabels.Add("Differential");

            m_oListPointLabels = new System.Collections.ArrayList();
            PointLabels.Clear();

            // Reads PeData.Points, the chart's own point count, which may be set before
            // CreateChart and so differ from BRAVATIX_NDataPoints.
            for (int i = 0; i < PeData.Points; ++i)
            {
                PointLabels.Add(((i + 1).ToString()));
            }

            CreateChart();
        }

        #region PEGo3D Interface
        public override double MaxYCoordinate
        {
            get
            {
                return m_dMaxYCoordinate;
            }
            set
            {
                // The value is only stored: the scaling call always receives
                // ManualScaleControl.None with -1 for both bounds, whatever value was set.
                m_dMaxYCoordinate = value;
                pecommon.SetYScalingMode(ManualScaleControl.None, -1, -1);
            }
        }
        #endregion

        #region UpdateData
        // UpdateData_Test
        public override bool UpdateData_Test()
        {
            try
            {
                if (IsDisposed == true)
                {
                    return false;
                }

                // All three subsets are zeroed first; the loop below then overwrites every point.
                UpdateData_Zero();

                // My variables
                float jND, jWD, diffD;

                for (int nPointDex = 0; nPointDex < PeData.Points; ++nPointDex)
                {
                    // Both readings share the same sine term and differ only in their 15*noise
                    // parts, so the differential always falls strictly between -15 and 15.
                    jND = (float)(50 + Math.Sin(m_nSinCounter * 0.075) * 30 + Rand_Num.NextDouble() * 15);
                    jWD = (float)(50 + Math.Sin(m_nSinCounter * 0.075) * 30 + Rand_Num.NextDouble() * 15);

                    diffD = jWD - jND;

                    // Subset 0 is the snapshot, 1 the current reading and 2 their difference; X is
                    // the 1-based point number.
                    PeData.X[0, nPointDex] = (nPointDex + 1);
                    PeData.Y[0, nPointDex] = jND;

                    PeData.X[1, nPointDex] = (nPointDex + 1);
                    PeData.Y[1, nPointDex] = jWD;

                    PeData.X[2, nPointDex] = (nPointDex + 1);
                    PeData.Y[2, nPointDex] = diffD;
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

        // UpdateData_Zero
        public override bool UpdateData_Zero()
        {
            try
            {
                if (IsDisposed == true)
                {
                    return false;
                }

                // Writes subsets 0, 1 and 2 by fixed index, so the chart needs at least three
                // subsets.
                for (int i = 0; i < PeData.Points; ++i)
                {
                    PeData.X[0, i] = (i + 1);
                    PeData.Y[0, i] = 0;

                    PeData.X[1, i] = (i + 1);
                    PeData.Y[1, i] = 0;

                    PeData.X[2, i] = (i + 1);
                    PeData.Y[2, i] = 0;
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

        // UpdateData_Real
        public override bool UpdateData_Real(float[] NewData)
        {
            // This chart takes no external data array, so the call always returns false.
            return false;
        }

        // UpdateData_Real
        public override bool UpdateData_Real()
        {
            // There is nothing to fetch, so the call reports success without changing the data.
            return true;
        }
        #endregion

        #region Chart Creation
        // CreateChart
        public void CreateChart()
        {
            if (IsDisposed == true)
            {
                return;
            }

            // Common Code in Base Class
            CreateChartCommon_I();

            // ################################
            // Specific Stuff
            // #

            // Remove Previous Annotations
            Annotations obj = new Annotations(this);
            // Removes any bar annotations already on the control before the plot is configured.
            obj.RemoveAllBarAnnotations();

            // Behavior
            this.PeUserInterface.Allow.FocalRect = false;

            // Style
            this.PePlot.Method = GraphPlottingMethod.Bar;

            // Grid
            this.PeGrid.LineControl = GridLineControl.None;

            this.PePlot.Allow.Ribbon = true;
            this.PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;
            this.PeUserInterface.Allow.ZoomStyle = ZoomStyle.Transparent;

            // Custom Batch Stuff
            pecommon.PlotOptions(false);

            // Update
            UpdateData_Zero();
        }
        #endregion
    }
}
