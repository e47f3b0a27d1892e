/*
 * Draws a heatmap of spectrum sweeps on a ProEssentials chart, with frequency points along X and
 * sweep rows along the other axis. The constructors size the chart from the channel count, and
 * CreateChart configures it as a surface plot with contour colours. CreateChart ends by calling
 * UpdateData_Zero, which fills every row with placeholder values, sends the arrays to the chart
 * and draws the channel labels. UpdateData_Zero and UpdateData_Test both build rows of
 * POINTS_PER_CHANNEL points per channel and pass them through CircQData. Each row is rescaled with
 * HeatmapSliderScalingFactor before it is flattened into MyXData, MyYData and MyZData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


using CalvaTro;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using RaldaVan;
using System.Windows.Forms;

namespace RaldaVan
{
    public class BasicChannelHeatmap : MyPesgo
	{
		#region BASIC HEATMAP CONSTANTS
		public const int MAX_VAL_HEATMAP = 63;
		public const int MIN_VAL_HEATMAP = 0;
		public const double SCALE_VAL_HEATMAP = 4;
		#endregion



		#region MY PROPERTIES
		/// <summary>
		/// Multiplier passed to PeCommon.RescaleScanRowForHeatmapChartF for every row that
		/// UpdateData_Test or UpdateData_Zero sends to the chart.
		/// </summary>
		public float HeatmapSliderScalingFactor
		{
			get { return m_fHeatmapSliderScalingFactor; }
			set	{ m_fHeatmapSliderScalingFactor = value; }
		}
		private float m_fHeatmapSliderScalingFactor = 1.0f;
        #endregion


        #region MY FIELDS
        /// <summary>
        /// The seed is the current tick count cast to int, so each instance gets a time-dependent
        /// sequence.
        /// </summary>
        protected System.Random Rand_Num = new System.Random((int)DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;
		/// <summary>
		/// Holds 19 channel numbers. DrawChannelAnnotations reads entries 0 to iNChannels-1 in 5x
		/// radio mode, so the table must hold at least as many entries as the channel count passed
		/// in.
		/// </summary>
		public static int[] s_aiAvailabelChannels_5x = new int[]{36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };
        /// <summary>
        /// Becomes ManualMinY. This puts the channel labels, which are drawn at Y -8, inside the
        /// plotted Y range.
        /// </summary>
        protected static int MIN_YVALUE_ANNOTATIONS = -9;
        #endregion


        #region CONSTRUCTORS
        public BasicChannelHeatmap() : base()
		{
			Constructor_I(ChartingMode.Heatmap);
		}
        public BasicChannelHeatmap(ChartingMode eChartingMode) : base()
        {
            Constructor_I(eChartingMode);
        }
		/// <summary>
		/// The sizes must be set before CreateChart runs, because CreateChart uses MAX_FREQUENCIES
		/// for the X scaling and its closing UpdateData_Zero call loops over PeData.Points and
		/// PeData.Subsets.
		/// </summary>
		void Constructor_I(ChartingMode eChartingMode)
		{
			ThisChartingMode = eChartingMode;

			BRAVATIX_ChartTitle		    = "BasicChannelHeatmap -- Title";
			BRAVATIX_ChartSubtitle     = "BasicChannelHeatmap -- SubTitle";

			NCHANNELS             =            IsmBand.COUNT_WIFICHANNELS_24X_5X;
			// Reserves one channel's width more than NCHANNELS, so the fill loops, which run
			// PeData.Points / POINTS_PER_CHANNEL times, cover NCHANNELS+1 channel blocks.
			MAX_FREQUENCIES       =		  (NCHANNELS+1) * POINTS_PER_CHANNEL;
			BRAVATIX_NSubsets		  =		   MyPesgo.MAX_SWEEPS;
			BRAVATIX_NDataPoints       =		   MAX_FREQUENCIES;
			

			BRAVATIX_XAxisLabel		  =	   "Channel";
			BRAVATIX_YAxisLabel		  =		 "Sweep";

			MinYCoordinate =            MIN_YVALUE_ANNOTATIONS;
			
			CreateChart();
		}
		#endregion

		#region BASIC FUNCTIONS






		/// <summary>
		/// Appends one synthetic sweep to CircQData, then redraws every queued sweep. Returns false
		/// if the queue is missing, the control is disposed, or any step throws.
		/// </summary>
		public override bool UpdateData_Test()
		{
            if (CircQData == null) {return false;}
            float[] fDummySamp = new float[MAX_FREQUENCIES];
            object[] objRetArr = null;
            float[] fSweepToScale = new float[MAX_FREQUENCIES];            

            try
            {
                if (IsDisposed){return false;}

                // Number of points at each edge of a channel block that are forced to 0, which
                // leaves a gap between channels.
                int nInnerBandSteps = 2;

                for (int iChannel = 0; iChannel < PeData.Points / POINTS_PER_CHANNEL; iChannel++)
                {
                    for (int iPoint = 0; iPoint < POINTS_PER_CHANNEL; iPoint++)
                    {
                        int iChannelInternal = iChannel + 1;
                        // Each channel block gets a flat value of 7 times its index. For example,
                        // channel 3 gets 21, except at points 0, 1, POINTS_PER_CHANNEL-2 and
                        // POINTS_PER_CHANNEL-1.
                        fDummySamp[(iChannelInternal-1) * POINTS_PER_CHANNEL + iPoint] = iChannel * 7;

                        if ((iPoint <= (nInnerBandSteps - 1)) || (iPoint >= (POINTS_PER_CHANNEL - nInnerBandSteps)))
                        {
                            fDummySamp[(iChannelInternal-1) * POINTS_PER_CHANNEL + iPoint] = 0;
                        }
                    }
                }

                CircQData.Add(fDummySamp);

                double dMinX = PeGrid.Configure.ManualMinX;
                // Spreads the X range evenly over the points. For example, a range of 0 to 1000
                // over 500 points gives a step of 2, so point 10 sits at X 20.
                double dStepX = (PeGrid.Configure.ManualMaxX - dMinX) / MAX_FREQUENCIES;
 
                int iDataPointIndex = 0;
                // Rows come back in the queue's own order. Row indices above the last filled
                // sample are null, and the loop stops at the first one, so those rows keep
                // whatever the arrays held before.
                objRetArr = CircQData.GetSamplesInOrder();
                ((float[])objRetArr[0]).CopyTo(fSweepToScale, 0);

                for (int yIndx = 0; yIndx < PeData.Subsets; yIndx++)
                {
                    if (objRetArr[yIndx] == null) { break; }
                    ((float[])objRetArr[yIndx]).CopyTo(fSweepToScale, 0);
                    PeCommon.RescaleScanRowForHeatmapChartF(ThisChartingMode, HeatmapSliderScalingFactor, 100f, ref fSweepToScale, MAX_FREQUENCIES);

                    for (int xIndx = 0; xIndx < MAX_FREQUENCIES; xIndx++)
                    {
                        MyXData[iDataPointIndex] = (float)(dMinX + xIndx * dStepX);
                        // Rows are numbered from 1, so the first sample in queue order lands on
                        // row 1.
                        MyZData[iDataPointIndex] = yIndx + 1;
                        MyYData[iDataPointIndex] = fSweepToScale[xIndx];
                        iDataPointIndex++;
                    }
                }

                // The arrays are crossed on purpose. MyYData holds the heat values and goes to the
                // chart's Z data, while MyZData holds the row number and goes to Y data.
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.ZDataEvery, MyYData, PeData.Subsets * MAX_FREQUENCIES);
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.YDataEvery, MyZData, PeData.Subsets * MAX_FREQUENCIES);
            }
            catch (Exception exp)
            {
              DataGlobals.DbgView_PrintFileAndLineNumber(""); DataGlobals.DbgView_Exception(exp.Message.ToString());
              return false;
            }
            return true;
		}

		public override bool UpdateData_Zero ()
		{
            // Mode 0 fills every point with zero, except in the BRAVATIX_WINUI app, where every
            // point is -115.
            return UpdateData_Zero(0); //Default to all zeros
		}

        /// <summary>
        /// Both arguments are ignored, and the chart is always reset to mode 0.
        /// </summary>
        public void ClearoutDefaultData (int iXVal, int iYVal)
		{
			UpdateData_Zero(0);
        }

		/// <summary>
		/// Clears CircQData and queues one row per subset, so every sweep row is redrawn with the
		/// same placeholder values. Mode 0 gives zeros. Mode 2 gives
		/// DataGlobals.ScanBaselineValue_dBm everywhere, including the channel edges. Any other
		/// mode gives the 7-per-channel test pattern with zeroed edges.
		/// </summary>
		public override bool UpdateData_Zero(int iWhichMode)
		{
            if (CircQData == null) { return false;}
            CircQData.Reset();
            float[] fDummySamp = new float[PeData.Points];
            object[] objRetArr = null;
            float[] fSweepToScale = new float[PeData.Points];  
            
            try
            {
                if (IsDisposed){return false;}

                int nInnerBandSteps = 2;

                for (int yIndx = 0; yIndx < PeData.Subsets ; yIndx++)
                {
                    for (int iChannel = 0; iChannel < PeData.Points / POINTS_PER_CHANNEL; iChannel++)
                    {
                        for (int iPoint = 0; iPoint < POINTS_PER_CHANNEL; iPoint++)
                        {
                            int iChannelInternal = iChannel + 1;
                            // In the BRAVATIX_WINUI app every point becomes -115, whatever the
                            // mode, and the edge rule below is not applied.
                            if ((int)DataGlobals.ThisApp == (int)(SpecificApp.BRAVATIX_WINUI))
                            {
                                fDummySamp[(iChannelInternal-1) * POINTS_PER_CHANNEL + iPoint] = -115.0f;
                            }
                            else
                            {
                                switch (iWhichMode)
                                {
                                    case 0:
                                        fDummySamp[(iChannelInternal-1) * POINTS_PER_CHANNEL + iPoint] = 0.0f; 
                                        break;
                                    case 2:
                                        fDummySamp[(iChannelInternal-1) * POINTS_PER_CHANNEL + iPoint] = (float)DataGlobals.ScanBaselineValue_dBm;
                                        break;
                                    default:
                                        fDummySamp[(iChannelInternal-1) * POINTS_PER_CHANNEL + iPoint] = iChannel * 7;
                                        break;
                                }
                                

                                if ((iPoint <= (nInnerBandSteps - 1)) || (iPoint >= ((POINTS_PER_CHANNEL - nInnerBandSteps))))
                                {
                                    if (iWhichMode == 2)
                                    {
                                        fDummySamp[(iChannelInternal-1) * POINTS_PER_CHANNEL + iPoint] = (float)DataGlobals.ScanBaselineValue_dBm;
                                    }
                                    else
                                    {
                                        fDummySamp[(iChannelInternal-1) * POINTS_PER_CHANNEL + iPoint] = 0;
                                    }                                    
                                }
                            }
                        }
                    }

                    CircQData.Add(fDummySamp);
                
                }

                double dMinX = PeGrid.Configure.ManualMinX;
                // Unlike UpdateData_Test, this divides by PeData.Points, which the constructor
                // sets equal to MAX_FREQUENCIES.
                double dStepX = (PeGrid.Configure.ManualMaxX - dMinX) / PeData.Points;

                int iDataPointIndex = 0;
                objRetArr = CircQData.GetSamplesInOrder();
                ((float[])objRetArr[0]).CopyTo(fSweepToScale, 0);
                for (int yIndx = 0; yIndx < PeData.Subsets; yIndx++)
                {
                    if (objRetArr[yIndx] == null) { break; }
                    ((float[])objRetArr[yIndx]).CopyTo(fSweepToScale, 0);
                    PeCommon.RescaleScanRowForHeatmapChartF(ThisChartingMode, HeatmapSliderScalingFactor, 100f, ref fSweepToScale, PeData.Points);

                    for (int xIndx = 0; xIndx < PeData.Points; xIndx++)
                    {
                        MyXData[iDataPointIndex] = (float)(dMinX + xIndx * dStepX);
                        MyZData[iDataPointIndex] = yIndx + 1;
                        MyYData[iDataPointIndex] = fSweepToScale[xIndx];
                        iDataPointIndex++;
                    }
                }

                // X positions, heat values and row numbers are all pushed here, each with length
                // Subsets × Points, using the same crossed Y/Z mapping as UpdateData_Test.
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.ZDataEvery, MyYData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.YDataEvery, MyZData, PeData.Subsets * PeData.Points);

                // Labels are redrawn after the data, using the current grid limits.
                DrawChannelAnnotations(NCHANNELS);
            }
            catch (Exception exp)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exp.Message.ToString());
                return false;
            }
            return true;
        }

		/// <summary>
		/// Always reports success and changes nothing.
		/// </summary>
		public override bool UpdateData_Real()
		{
            return true; //not used for this child class
		}




        /// <summary>
        /// Places one text label per channel along Y -8. The first label starts 10.2% into the X
        /// range, and labels are spaced by the range divided by 0.98 × iNChannels. For example,
        /// with X from 0 to 1000 and 14 channels, the offset is 102 and the interval is (int)(1000
        /// / 13.72) = 72, giving labels at 102, 174, 246 and so on.
        /// </summary>
        public virtual void DrawChannelAnnotations(int iNChannels)
        {
            double dMinY = PeGrid.Configure.ManualMinY;
            double dMaxY = PeGrid.Configure.ManualMaxY;
            double dMinX = PeGrid.Configure.ManualMinX;
            double dMaxX = PeGrid.Configure.ManualMaxX;
            PeFont.GraphAnnotationTextSize = 90;
            int iOffsetX = (int)(dMinX + ((dMaxX - dMinX) * 0.102));
            int iIntervalX = (int)((dMaxX - dMinX) / ((double)iNChannels * 0.98));

            if ((int)DataGlobals.CurrentRadioMode == (int)RadioMode.Radio5x) { 
                // In 5x mode the start moves left to 80% of the offset. In the example above, 102
                // becomes 81.
                iOffsetX = (int)((double)iOffsetX * 0.8); 
            }
                
            // Resets every annotation slot for the full 2.4/5 GHz channel count to black with
            // empty text, so labels left over from a larger channel set disappear.
            for (int i = 0; i < IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
            {
                PeAnnotation.Graph.X[i] = iOffsetX + (i * iIntervalX);
                PeAnnotation.Graph.Y[i] = -8.0;

                PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
                PeAnnotation.Graph.Color[i] = Color.Black;
                PeAnnotation.Graph.Text[i] = "";
            }

            // Overwrites only the first iNChannels slots with white labels.
            for (int i = 0; i < iNChannels; i++)
            {
                PeAnnotation.Graph.X[i] = iOffsetX + (i * iIntervalX);
                PeAnnotation.Graph.Y[i] = -8.0;

                PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
                PeAnnotation.Graph.Color[i] = Color.FromArgb(255, 255, 255);
                if ((int)DataGlobals.CurrentRadioMode == (int)RadioMode.Radio5x)
                {
                    //Draw these with the channel numbers
                    PeAnnotation.Graph.Text[i] = s_aiAvailabelChannels_5x[i].ToString();
                }
                else
                {
                    // Outside 5x mode, labels are simply numbered from 1.
                    PeAnnotation.Graph.Text[i] = (i + 1).ToString();
                }

            }
        }




        /// <summary>
        /// Configures the chart once and then fills it through UpdateData_Zero(0). It does nothing
        /// if the control is already disposed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed) { return; }
			
			// The shared base setup runs first, so the settings below override it.
			CreateChartCommon_I();

            for (int i = 0; i < NCHANNELS; i++)
            {
                PeAnnotation.Graph.Text[i] = "";
            }

            PeGrid.Configure.ManualZAxisLine = (double)8;

            // This second assignment replaces the 8 set just above, so the Z axis line ends up at
            // 3.
            PeGrid.Configure.ManualZAxisLine = (double)3;

            // Sets eleven subset colours, running from violet at index 0 through green to red at
            // index 10.
            PeColor.SubsetColors[10] = Color.FromArgb(255, 25, 26);
            PeColor.SubsetColors[9]  = Color.FromArgb(255, 150, 26);
            PeColor.SubsetColors[8]  = Color.FromArgb(250, 167, 26);
            PeColor.SubsetColors[7]  = Color.FromArgb(225, 255, 26);
            PeColor.SubsetColors[6]  = Color.FromArgb(117, 255, 26);
            PeColor.SubsetColors[5]  = Color.FromArgb(26, 255, 122);
            PeColor.SubsetColors[4]  = Color.FromArgb(26, 247, 141);
            PeColor.SubsetColors[3]  = Color.FromArgb(26, 223, 198);
            PeColor.SubsetColors[2]  = Color.FromArgb(26, 198, 254);
            PeColor.SubsetColors[1]  = Color.FromArgb(35, 169, 254);
            PeColor.SubsetColors[0]  = Color.FromArgb(83, 26, 255);


            PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.MinMax;
            PeGrid.Configure.ManualMinZ = 0;
            // The Z scale is fixed at 0 to 60, so rescaled values outside that range fall beyond
            // the colour scale.
            PeGrid.Configure.ManualMaxZ = 60;

            PeLegend.ContourStyle = true;
            PePlot.Option.GraphDataLabels = true;

            PeConfigure.BorderTypes = TABorder.NoBorder;

            //--------Custom contour colors--------------------------
            PePlot.Allow.ContourColors = true;
            PePlot.Allow.ContourLines = true;
            // Draws the data as a contour surface. The plotting modes switched off below keep the
            // user from changing to a line, bar or similar view.
            PePlot.Method = SGraphPlottingMethod.Surface;

            PeLegend.Location = LegendLocation.Right;
            PeString.ContourLabels[0] = "";

            PeGrid.InFront = true;
            PeGrid.LineControl = GridLineControl.None;


            PePlot.Allow.Line = false;
            PePlot.Allow.Point = false;
            PePlot.Allow.Bar = false;
            PePlot.Allow.Area = false;
            PePlot.Allow.Spline = false;
            PePlot.Allow.PointsPlusLine = false;
            PePlot.Allow.PointsPlusSpline = false;
            PePlot.Allow.BestFitCurve = false;
            PePlot.Allow.BestFitLine = false;
            PePlot.Allow.Stick = false;


            // With the Y axis inverted, lower row numbers and the label row at Y -8 appear nearer
            // the top.
            PeGrid.Option.InvertedYAxis = true;
            PeGrid.Configure.AutoMinMaxPadding = 0;

            PeUserInterface.Scrollbar.ScrollingVertZoom = false;

            PeUserInterface.Scrollbar.ScrollingHorzZoom = false;

            pecommon.SetCursorPrompting(false, CursorPromptLocation.Under);
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);
            pecommon.SetFonts();

            // WorkingAxis must be 0 before CustomGridNumbersX is set, so that the option applies
            // to the X axis.
            PeGrid.WorkingAxis = 0; //REQUIRED: To addressed x axis for custom grid numbers
            PeGrid.Option.CustomGridNumbersX = true;
            
            PeGrid.LineControl = GridLineControl.None;

            PeGrid.Option.ShowXAxis = ShowAxis.Empty;

            PeGrid.Configure.ManualXAxisTicknLine = true;
            PeGrid.Configure.ManualXAxisLine = 1000;
            PeGrid.Configure.ManualXAxisTick = 1000;


            PeGrid.Option.YAxisLongTicks = false;

            // Only the Y minimum is fixed, at MinYCoordinate, which leaves room for the label row.
            PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
            PeGrid.Configure.ManualMinY = MinYCoordinate;

            // The X scale spans 0 to MAX_FREQUENCIES. UpdateData_Zero reads this range back
            // through ManualMinX and ManualMaxX to place each point.
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, MAX_FREQUENCIES);

            PeAnnotation.Line.XAxisShow = true; 
            PeAnnotation.Line.TextSize = 120;

            // Runs last because it needs the grid limits and Z scale set above, both for placing
            // points and for the channel labels.
            UpdateData_Zero(0);
            
		}
		#endregion
    }
}
