/*
 * Drives a heatmap chart built on MyPesgo. The constructors pick a charting mode and default
 * titles, sizes and axis labels. CreateChart then sets up the grid, a 64-entry subset color ramp,
 * a fixed Z range and the heatmap plot method, and ends by loading an all-zero frame.
 * UpdateData_Test and UpdateData_Zero share one pipeline: they reset CircQData, push rows into it,
 * read the rows back in order, rescale each row with HeatmapSliderScalingFactor, and flatten them
 * into MyXData, MyYData and MyZData before handing all three arrays to the chart through PEvset.
 * CircQData must exist before either update method runs, and both report failure by returning
 * false rather than throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaldaVan
{
    public class BasicHeatmap : MyPesgo
    {
        /// <summary>
        /// Multiplier passed to RescaleScanRowForHeatmapChartF for every row in both update
        /// methods. Setting it redraws nothing; it takes effect on the next UpdateData_Test or
        /// UpdateData_Zero call.
        /// </summary>
        public float HeatmapSliderScalingFactor
        {
            get
            {
                return m_fHeatmapSliderScalingFactor;
            }

            set
            {
                m_fHeatmapSliderScalingFactor = value;
            }
        }

        /// <summary>
        /// Returns the chart's subset count, which is also the number of rows the update methods
        /// try to flatten into the X, Y and Z arrays.
        /// </summary>
        public int CountTargetRows {     get     {      return this.PeData.Subsets;     }     }

#region Private_Vars
        /// <summary>
        /// Default of 1.0, used until HeatmapSliderScalingFactor is assigned.
        /// </summary>
        private float m_fHeatmapSliderScalingFactor = 1.0F;
#endregion
        /// <summary>
        /// Property identifiers passed to PEvset for the X-value, plotted-value and Z-value arrays.
        /// The three PEvset calls at the end of each update method depend on these pairings.
        /// </summary>
        private const int PEVSET_XDATA = 2135;
        private const int PEVSET_PLOTDATA = 2900;
        private const int PEVSET_ZDATA = 2140;

        /// <summary>
        /// Seeded from DateTime.Now.Ticks cast to int, which keeps only the low 32 bits of the tick
        /// count, so the seed depends on the time the instance is created.
        /// </summary>
        protected System.Random Rand_Num = new System.Random((int)DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;

        /// <summary>
        /// Default constructor uses Heatmap mode. Both constructors go through Constructor_I, so
        /// the chart is built the same way.
        /// </summary>
        public BasicHeatmap()
        {
            Constructor_I(CalvaTro.ChartingMode.Heatmap);
        }

        public BasicHeatmap(CalvaTro.ChartingMode eChartingMode)
        {
            Constructor_I(eChartingMode);
        }

        /// <summary>
        /// The mode is stored before CreateChart runs because CreateChart ends in UpdateData_Zero,
        /// which passes ThisChartingMode to the row rescaler. The switch has only a default branch,
        /// so every mode receives the same titles, sizes and labels.
        /// </summary>
        private void Constructor_I(CalvaTro.ChartingMode eChartingMode)
        {
            this.ThisChartingMode = eChartingMode;
            switch (this.ThisChartingMode)
            {

                default:
                    {
                        this.BRAVATIX_ChartTitle = "BasicHeatmap -- Title";
                        this.BRAVATIX_ChartSubtitle = "BasicHeatmap -- SubTitle";
                        this.BRAVATIX_NSubsets = MyPesgo.MAX_SWEEPS;
                        this.BRAVATIX_NDataPoints = MAX_FREQUENCIES;
                        this.BRAVATIX_XAxisLabel = "Frequency";
                        this.BRAVATIX_YAxisLabel = "Sweep";
                    }
                    break;
            }
            this.CreateChart();
        }

        /// <summary>
        /// This Method Updates The Plot For Using Test Data.
        /// </summary>
        override public bool UpdateData_Test()
        {
            //If The Propertisc Has Not Been Defined Dont Even Bother
            if (this.CircQData == null) { return false; }

            //Else Keep On Going
            this.CircQData.Reset();

            // Both scratch rows are MAX_FREQUENCIES long, so PeData.Points must not exceed
            // MAX_FREQUENCIES. A larger count throws an index error inside the try, and the method
            // returns false.
            float[] fTemp_1 = new float[MAX_FREQUENCIES];
            object[] oData_Pop = null;
            float[] farrTemp = new float[MAX_FREQUENCIES];
            int m, n, iRow;
            double dStartFreq, dFreq;

            try
            {
                //Skip If Disposed
                if (this.IsDisposed == true)
                { return false; }

                // Builds a single ramp row. Because i stays below MAX_FREQUENCIES, i %
                // MAX_FREQUENCIES is just i, so with 4 points the row is 0, 1, 2, 3 and any
                // remaining slots stay 0.
                for (int i = 0; i < this.PeData.Points; i++)
                {
                    fTemp_1[i] = i % MAX_FREQUENCIES;
                }//end for
                // Only this one row is added after the reset, so the loop below writes as many
                // rows as GetSamplesInOrder returns before its first null entry.
                this.CircQData.Add(fTemp_1);

                dStartFreq = this.PeGrid.Configure.ManualMinX;
                // Step between columns. With ManualMinX 100, ManualMaxX 200 and 50 points, dFreq
                // is 2, so column n sits at 100 + 2n. The last column (n = 49) lands at 198, one
                // step short of ManualMaxX.
                dFreq = (this.PeGrid.Configure.ManualMaxX - dStartFreq) / this.PeData.Points;
                oData_Pop = this.CircQData.GetSamplesInOrder();
                Array.Copy(((float[])oData_Pop[0]), farrTemp, MAX_FREQUENCIES);
                iRow = 0;
                // Rows are read until the first null slot. Rows past it are not rewritten, so
                // MyXData, MyYData and MyZData keep whatever they held before, and the PEvset
                // calls still send Subsets * Points values.
                for (m = 0; m < this.PeData.Subsets; m++)
                {
                    if (oData_Pop[m] == null)
                    { break; }

                    //Scale The Data Array
                    Array.Copy(((float[])oData_Pop[m]), farrTemp, MAX_FREQUENCIES);

                    // Rescales the copied row in place through the ref argument, using the
                    // charting mode, the slider factor and 100. Only the first PeData.Points
                    // entries are read back below.
                    PeCommon.RescaleScanRowForHeatmapChartF(this.ThisChartingMode, m_fHeatmapSliderScalingFactor, 100, ref farrTemp, this.PeData.Points);

                    for (n = 0; n < this.PeData.Points; n++)
                    {
                        // Flattens row-major: with 50 points, row m = 2 and column n = 3 go to
                        // index 103. Z is m + 1, so rows are numbered from 1, and Y carries the
                        // rescaled value.
                        iRow = (m * this.PeData.Points) + n;
                        MyXData[iRow] = (float)(dStartFreq + (n * dFreq));
                        MyZData[iRow] = m+1;
                        MyYData[iRow] = farrTemp[n];
                    }//end for
                }

                //Save The Points To The Chart
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, PEVSET_XDATA, MyXData, this.PeData.Subsets * this.PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, PEVSET_PLOTDATA, MyYData, this.PeData.Subsets * this.PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, PEVSET_ZDATA, MyZData, this.PeData.Subsets * this.PeData.Points);
            }
            catch (Exception Ex)
            {
                // Any exception in the try, including out-of-range indexes, is logged and reported
                // as false instead of propagating to the caller.
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(Ex.Message.ToString());
                return false;
            }//end catch

            return true;
        }//end Function

        /// <summary>
        /// The parameterless form loads the all-zero frame (mode 0).
        /// </summary>
        override public bool UpdateData_Zero()
        {
            return this.UpdateData_Zero(0);
        }
        /// <summary>
        /// Unlike UpdateData_Test, this fills all PeData.Subsets rows. It first recreates CircQData
        /// with Subsets capacity when its MaxSamples is smaller, so the queue can hold a full
        /// frame.
        /// </summary>
        override public bool UpdateData_Zero(int iWhichMode)
        {
            //If The Propertisc Has Not Been Defined Dont Even Bother
            if (this.CircQData == null) { return false; }

            //If Somehow We Lost The Circular Buffer, Recreate It
            if (this.CircQData.MaxSamples < this.PeData.Subsets)
            { this.CircQData = new CalvaTro.CircQ(this.PeData.Subsets); }

            //Else Keep On Going
            this.CircQData.Reset();

            float[] fTemp_1 = new float[MAX_FREQUENCIES];
            object[] oData_Pop = null;
            float[] farrTemp = new float[MAX_FREQUENCIES];
            int m, n, iRow;
            double dStartFreq, dFreq;

            try
            {
                //Skip If Disposed
                if (this.IsDisposed == true)
                { return false; }

                //Fill In Every Row
                for (int j = 0; j < this.PeData.Subsets; j++)
                {
                    for (int i = 0; i < this.PeData.Points; i++)
                    {
                        // Mode 0 writes zeros. Any other value writes the ramp 0, 1, 2, ...,
                        // because i stays below MAX_FREQUENCIES.
                        switch (iWhichMode)
                        {
                            case 0:
                                {
                                    fTemp_1[i] = (float)(0.0f);
                                }
                                break;

                            default:
                                {
                                    fTemp_1[i] = i % MAX_FREQUENCIES;
                                }
                                break;

                        }//end switch
                    }//end for

                    // One Add per subset, so PeData.Subsets rows are added in total after the
                    // reset.
                    this.CircQData.Add(fTemp_1);
                }//end for

                dStartFreq = this.PeGrid.Configure.ManualMinX;
                // Same column spacing as in UpdateData_Test, (ManualMaxX - ManualMinX) / Points,
                // so column 0 sits at ManualMinX.
                dFreq = (this.PeGrid.Configure.ManualMaxX - dStartFreq) / this.PeData.Points;
                oData_Pop = this.CircQData.GetSamplesInOrder();
                Array.Copy(((float[])oData_Pop[0]), farrTemp, MAX_FREQUENCIES);
                iRow = 0;
                for (m = 0; m < this.PeData.Subsets; m++)
                {
                    if (oData_Pop[m] == null)
                    { break; }

                    //Scale The Data Array
                    Array.Copy(((float[])oData_Pop[m]), farrTemp, MAX_FREQUENCIES);

                    // The slider factor is applied even to the zero frame, so the chart first
                    // shows whatever the rescaler produces from a row of zeros in this mode.
                    PeCommon.RescaleScanRowForHeatmapChartF(this.ThisChartingMode, m_fHeatmapSliderScalingFactor, 100, ref farrTemp, this.PeData.Points);

                    for (n = 0; n < this.PeData.Points; n++)
                    {
                        // Same row-major layout as in UpdateData_Test: index = m * Points + n,
                        // with Z = m + 1.
                        iRow = (m * this.PeData.Points) + n;
                        MyXData[iRow] = (float)(dStartFreq + (n * dFreq));
                        MyZData[iRow] = m + 1;
                        MyYData[iRow] = farrTemp[n];
                    }//end for
                }

                //Save The Points To The Chart
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, PEVSET_XDATA, MyXData, this.PeData.Subsets * this.PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, PEVSET_PLOTDATA, MyYData, this.PeData.Subsets * this.PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, PEVSET_ZDATA, MyZData, this.PeData.Subsets * this.PeData.Points);

            }
            catch (Exception Ex)
            {
                // Logged and returned as false like the test path, which also covers a disposed
                // control or a failed PEvset call.
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(Ex.Message.ToString());
                return false;
            }//end catch

            return true;
        }//end Function

        /// <summary>
        /// Returns true without touching the chart or CircQData. Callers see a successful update
        /// while the displayed data stays as it was.
        /// </summary>
        override public bool UpdateData_Real()
        {
            return true;
        }

        /// <summary>
        /// Sets up the chart in a fixed order: common setup first, then X scaling, colors, the Z
        /// range and plot options, and finally an all-zero frame. On a disposed control it returns
        /// at once and leaves the chart unconfigured.
        /// </summary>
        public void CreateChart()
        {
            if (this.IsDisposed == true) { return; }


            this.CreateChartCommon_I();


            // The X axis uses manual min/max scaling between the global spectrum start and end
            // frequencies.
            this.pecommon.SetXScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);

            // Manual Z-axis line placed at 1.0, which is the Z value the update methods give to
            // the first row.
            this.PeGrid.Configure.ManualZAxisLine = 1.0f;


            // Subset colors 0 to 63 form a ramp: blue at index 0, cyan near 17, green at 32,
            // yellow near 48 and red at 63. Only these 64 indexes get a color here.
            this.PeColor.SubsetColors[63] = System.Drawing.Color.FromArgb(255, 0, 0);
            this.PeColor.SubsetColors[62] = System.Drawing.Color.FromArgb(253, 16, 0);
            this.PeColor.SubsetColors[61] = System.Drawing.Color.FromArgb(252, 32, 0);
            this.PeColor.SubsetColors[60] = System.Drawing.Color.FromArgb(251, 48, 0);
            this.PeColor.SubsetColors[59] = System.Drawing.Color.FromArgb(250, 64, 0);
            this.PeColor.SubsetColors[58] = System.Drawing.Color.FromArgb(249, 80, 0);
            this.PeColor.SubsetColors[57] = System.Drawing.Color.FromArgb(248, 96, 0);
            this.PeColor.SubsetColors[56] = System.Drawing.Color.FromArgb(247, 112, 0);
            this.PeColor.SubsetColors[55] = System.Drawing.Color.FromArgb(246, 127, 0);
            this.PeColor.SubsetColors[54] = System.Drawing.Color.FromArgb(245, 143, 0);
            this.PeColor.SubsetColors[53] = System.Drawing.Color.FromArgb(244, 158, 0);
            this.PeColor.SubsetColors[52] = System.Drawing.Color.FromArgb(243, 173, 0);
            this.PeColor.SubsetColors[51] = System.Drawing.Color.FromArgb(242, 188, 0);
            this.PeColor.SubsetColors[50] = System.Drawing.Color.FromArgb(241, 203, 0);
            this.PeColor.SubsetColors[49] = System.Drawing.Color.FromArgb(240, 217, 0);
            this.PeColor.SubsetColors[48] = System.Drawing.Color.FromArgb(239, 232, 0);
            this.PeColor.SubsetColors[47] = System.Drawing.Color.FromArgb(230, 238, 0);
            this.PeColor.SubsetColors[46] = System.Drawing.Color.FromArgb(214, 237, 0);
            this.PeColor.SubsetColors[45] = System.Drawing.Color.FromArgb(197, 236, 0);
            this.PeColor.SubsetColors[44] = System.Drawing.Color.FromArgb(181, 235, 0);
            this.PeColor.SubsetColors[43] = System.Drawing.Color.FromArgb(165, 234, 0);
            this.PeColor.SubsetColors[42] = System.Drawing.Color.FromArgb(150, 233, 0);
            this.PeColor.SubsetColors[41] = System.Drawing.Color.FromArgb(134, 232, 0);
            this.PeColor.SubsetColors[40] = System.Drawing.Color.FromArgb(118, 231, 0);
            this.PeColor.SubsetColors[39] = System.Drawing.Color.FromArgb(103, 230, 0);
            this.PeColor.SubsetColors[38] = System.Drawing.Color.FromArgb(88, 229, 0);
            this.PeColor.SubsetColors[37] = System.Drawing.Color.FromArgb(72, 228, 0);
            this.PeColor.SubsetColors[36] = System.Drawing.Color.FromArgb(57, 227, 0);
            this.PeColor.SubsetColors[35] = System.Drawing.Color.FromArgb(42, 226, 0);
            this.PeColor.SubsetColors[34] = System.Drawing.Color.FromArgb(28, 225, 0);
            this.PeColor.SubsetColors[33] = System.Drawing.Color.FromArgb(13, 224, 0);
            this.PeColor.SubsetColors[32] = System.Drawing.Color.FromArgb(0, 223, 0);
            this.PeColor.SubsetColors[31] = System.Drawing.Color.FromArgb(0, 222, 15);
            this.PeColor.SubsetColors[30] = System.Drawing.Color.FromArgb(0, 221, 29);
            this.PeColor.SubsetColors[29] = System.Drawing.Color.FromArgb(0, 220, 43);
            this.PeColor.SubsetColors[28] = System.Drawing.Color.FromArgb(0, 219, 57);
            this.PeColor.SubsetColors[27] = System.Drawing.Color.FromArgb(0, 218, 71);
            this.PeColor.SubsetColors[26] = System.Drawing.Color.FromArgb(0, 217, 85);
            this.PeColor.SubsetColors[25] = System.Drawing.Color.FromArgb(0, 216, 98);
            this.PeColor.SubsetColors[24] = System.Drawing.Color.FromArgb(0, 215, 112);
            this.PeColor.SubsetColors[23] = System.Drawing.Color.FromArgb(0, 214, 125);
            this.PeColor.SubsetColors[22] = System.Drawing.Color.FromArgb(0, 213, 138);
            this.PeColor.SubsetColors[21] = System.Drawing.Color.FromArgb(0, 212, 151);
            this.PeColor.SubsetColors[20] = System.Drawing.Color.FromArgb(0, 211, 164);
            this.PeColor.SubsetColors[19] = System.Drawing.Color.FromArgb(0, 210, 177);
            this.PeColor.SubsetColors[18] = System.Drawing.Color.FromArgb(0, 209, 190);
            this.PeColor.SubsetColors[17] = System.Drawing.Color.FromArgb(0, 208, 202);
            this.PeColor.SubsetColors[16] = System.Drawing.Color.FromArgb(0, 199, 207);
            this.PeColor.SubsetColors[15] = System.Drawing.Color.FromArgb(0, 184, 206);
            this.PeColor.SubsetColors[14] = System.Drawing.Color.FromArgb(0, 170, 205);
            this.PeColor.SubsetColors[13] = System.Drawing.Color.FromArgb(0, 156, 204);
            this.PeColor.SubsetColors[12] = System.Drawing.Color.FromArgb(0, 142, 203);
            this.PeColor.SubsetColors[11] = System.Drawing.Color.FromArgb(0, 128, 202);
            this.PeColor.SubsetColors[10] = System.Drawing.Color.FromArgb(0, 115, 201);
            this.PeColor.SubsetColors[9] = System.Drawing.Color.FromArgb(0, 101, 200);
            this.PeColor.SubsetColors[8] = System.Drawing.Color.FromArgb(0, 88, 199);
            this.PeColor.SubsetColors[7] = System.Drawing.Color.FromArgb(0, 75, 198);
            this.PeColor.SubsetColors[6] = System.Drawing.Color.FromArgb(0, 62, 197);
            this.PeColor.SubsetColors[5] = System.Drawing.Color.FromArgb(0, 49, 196);
            this.PeColor.SubsetColors[4] = System.Drawing.Color.FromArgb(0, 36, 195);
            this.PeColor.SubsetColors[3] = System.Drawing.Color.FromArgb(0, 23, 194);
            this.PeColor.SubsetColors[2] = System.Drawing.Color.FromArgb(0, 10, 193);
            this.PeColor.SubsetColors[1] = System.Drawing.Color.FromArgb(0, 0, 192);
            this.PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(13, 0, 191);







            // The Z axis is fixed to 0..60 instead of being autoscaled. The update methods write Z
            // as the row number m + 1, so with 60 rows the values run 1 to 60 and fill the range.
            this.PeGrid.Configure.ManualScaleControlZ = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
            this.PeGrid.Configure.ManualMinZ = 0;
            this.PeGrid.Configure.ManualMaxZ = 60;
            // Contour-style legend, data labels and contour colors and lines are enabled. The
            // first contour label is set to an empty string.
            this.PeLegend.ContourStyle = true;
            this.PePlot.Option.GraphDataLabels = true;
            this.PeConfigure.BorderTypes = Gigasoft.ProEssentials.Enums.TABorder.widebevel;
            this.PePlot.Allow.ContourColors = true;
            this.PePlot.Allow.ContourLines = true;
            // Selects the heatmap plotting method. The line, point, bar, area, spline, best-fit
            // and stick options below are all disallowed.
            this.PePlot.Method = Gigasoft.ProEssentials.Enums.SGraphPlottingMethod.HeatMapForC;
            this.PeLegend.Location = Gigasoft.ProEssentials.Enums.LegendLocation.Floating;
            this.PeString.ContourLabels[0] = "";
            this.PeGrid.InFront = true;
            // Grid lines are drawn only along X and Z, in front of the data.
            this.PeGrid.LineControl = Gigasoft.ProEssentials.Enums.GridLineControl.XZGridLines;
            this.PePlot.Allow.Line = false;
            this.PePlot.Allow.Point = false;
            this.PePlot.Allow.Bar = false;
            this.PePlot.Allow.Area = false;
            this.PePlot.Allow.Spline = false;
            this.PePlot.Allow.PointsPlusLine = false;
            this.PePlot.Allow.PointsPlusSpline = false;
            this.PePlot.Allow.BestFitCurve = false;
            this.PePlot.Allow.BestFitLine = false;
            this.PePlot.Allow.Stick = false;
            // The Y axis is drawn inverted, and AutoMinMaxPadding is zero, so no extra margin is
            // added around the data range.
            this.PeGrid.Option.InvertedYAxis = true;
            this.PeGrid.Configure.AutoMinMaxPadding = 0;

            // Scrollbar zooming is turned off in both directions, in line with the AllowNone
            // interaction mode set below.
            this.PeUserInterface.Scrollbar.ScrollingVertZoom = false;
            this.PeUserInterface.Scrollbar.ScrollingHorzZoom = false;

            // Cursor prompting is switched off; tooltips are still passed as the prompt location.
            this.pecommon.SetCursorPrompting(false, Gigasoft.ProEssentials.Enums.CursorPromptLocation.Tooltips);

            //Scrolling Disabled For Now Until Event Data Exists
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            // The quick style is applied before fonts are set and before the initial frame is
            // loaded.
            this.pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);


            this.pecommon.SetFonts();
            this.PeGrid.WorkingAxis = 0;
            // Custom X grid numbers are enabled on working axis 0. After this the initial zero
            // frame is loaded, and it returns false if CircQData has not been assigned.
            this.PeGrid.Option.CustomGridNumbersX = true;

            //For Normal Plotting
            this.UpdateData_Zero(0);
        }//end Function
    }//end Class
}//end Namespace
