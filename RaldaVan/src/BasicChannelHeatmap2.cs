/*
 * Builds and feeds a ProEssentials 3D mesh chart of per-channel sweep rows, with one subset per
 * sweep and a colour ramp over 64 subset slots. The constructor sizes the data from the channel
 * count and then calls CreateChart, which configures the chart and ends by calling
 * UpdateData_Zero, so the chart starts filled and labelled. Each update builds a row of values and
 * adds it to the inherited CircQData queue. It then walks the queued rows, rescales each one and
 * flattens them into MyXData, MyYData and MyZData before passing those arrays to the chart.
 * DrawChannelAnnotations places channel-number labels along the X axis and runs at the end of
 * UpdateData_Zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;

#pragma warning disable 1591
namespace RaldaVan {
	public class BasicChannelHeatmap2 : MyPesgo {
		///////////////////////////////////////////////////////////////////////////
		public	float HeatmapSliderScalingFactor { get { return m_fHeatmapSliderScalingFactor; } set { m_fHeatmapSliderScalingFactor = value; } }
		/// <summary>
		/// Passed to RescaleScanRowForHeatmapChartF for every queued row in both update methods, so
		/// changing it affects the next update only; 1.0 is the starting value.
		/// </summary>
		private float m_fHeatmapSliderScalingFactor = 1.0f;

		/// <summary>
		/// Nineteen channel numbers used as label text in Radio5x mode, where label i shows entry
		/// i, so a Radio5x label count must not exceed 19.
		/// </summary>
		public static int[] s_aiAvailabelChannels_5x = { 36, 40, 44,	48,
															52,	56, 60,	64,
															100, 104, 108, 112,
															116, 120, 124, 128,
															132, 136, 140};

		/// <summary>
		/// Seeded from the clock's tick count cast to int, so instances created at different
		/// moments get differing sequences.
		/// </summary>
		protected Random Rand_Num = new Random((int)DateTime.Now.Ticks);
		protected int m_nSinCounter = 1;

		/// <summary>
		/// Copied into MinYCoordinate by the constructor and used by CreateChart as the Y-axis
		/// minimum; DrawChannelAnnotations places its labels at -8, one unit inside this minimum.
		/// </summary>
		protected static int MIN_YVALUE_ANNOTATIONS = -9;

		/////////////////////////////////////////////////////////////////////////////
		public BasicChannelHeatmap2(CalvaTro.ChartingMode eChartingMode)
		{
			// Stored before CreateChart runs because the update methods pass it to the row
			// rescaling call.
			ThisChartingMode = eChartingMode;

			BRAVATIX_ChartTitle		= "BasicChannelHeatmap -- Title";
			BRAVATIX_ChartSubtitle	= "BasicChannelHeatmap -- SubTitle";

			NCHANNELS = DataGlobals.MAX_WIFIGAUGE_DEVICES;
			// One more block than there are channels: with, for example, 8 channels and 10 points
			// per channel this gives (8 + 1) * 10 = 90 points per row.
			MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;

			BRAVATIX_NSubsets = MAX_SWEEPS;
			BRAVATIX_NDataPoints	= MAX_FREQUENCIES;

			BRAVATIX_XAxisLabel	= "Channel";
			BRAVATIX_YAxisLabel	= "Sweep";

			// Must be set before CreateChart, which reads MinYCoordinate when it sets ManualMinY.
			MinYCoordinate = MIN_YVALUE_ANNOTATIONS;
			// Create The 3D Y versus Z Line Graph
			CreateChart();
		} // constructor

		/////////////////////////////////////////////////////////////////////////////
		public override bool UpdateData_Test( )
		{
			// Sized by MAX_FREQUENCIES, while the loop below fills PeData.Points entries. The two
			// must agree, which the constructor sets up through BRAVATIX_NDataPoints.
			float [] aPoints = new float [MAX_FREQUENCIES];
			object [] OrderArray = null;
			float []  a_fAllDataCirc = new float [MAX_FREQUENCIES];
			int nSubset;
			double RGraphFreq;
			double GraphIncrement;
			int nDataPointsCounter;

			int k, i, j;
			int RippleAmplitude = 2;

			// Without a queue there is nowhere to store the row, so the update is refused before
			// any chart access.
			if (this.CircQData == null) {
				return (false);
			}
			
			try {
				if ( this.IsDisposed ) {
					return(false);
				}

				// NOTE -- Instead of zero, the algorithm I use is x 7...
				for ( k  = 0; k < (this.PeData.Points / POINTS_PER_CHANNEL); k++) {
					for ( i  = 0; i < POINTS_PER_CHANNEL; i++) {
						j = k + 1;
						// Each channel block k becomes a flat step of height k * 7; with 10 points
						// per channel, block 3 covers indices 30 to 39 at value 21.
						aPoints[((j-1) * POINTS_PER_CHANNEL) + i] = k * 7;
						// Clears the first and last RippleAmplitude points of each block, so with
						// 10 points per channel indices 30, 31, 38 and 39 drop to 0, leaving a gap
						// between neighbouring steps.
						if (i <= (RippleAmplitude - 1) || i >= (POINTS_PER_CHANNEL - RippleAmplitude) ) {
							aPoints[((j-1) * POINTS_PER_CHANNEL) + i] = 0;
						}
					}
				}

				CircQData.Add(aPoints);

				RGraphFreq = this.PeGrid.Configure.ManualMinX;
				// The span is divided by the point count, so X runs from ManualMinX up to one step
				// short of ManualMaxX; with 0 to 1000 and 100 points the step is 10 and the last X
				// is 990.
				GraphIncrement = (this.PeGrid.Configure.ManualMaxX - RGraphFreq) / MAX_FREQUENCIES;

				OrderArray = CircQData.GetSamplesInOrder();

				((float [])OrderArray[0]).CopyTo(a_fAllDataCirc, 0);
				nDataPointsCounter = 0;

				// Each queued row becomes one subset; its values land at offset nSubset *
				// MAX_FREQUENCIES in the three flat arrays, and its Z value is the 1-based sweep
				// number.
				for (nSubset = 0; nSubset < this.PeData.Subsets; nSubset++)
				{
					// Stops at the first empty slot, so with fewer queued rows than subsets the
					// later entries of the flat arrays keep whatever they held before.
					if (OrderArray[nSubset] == null)
						break;

					((float [])OrderArray[nSubset]).CopyTo(a_fAllDataCirc, 0);
					// Rescales the copied row in place, so the queued row itself is left unscaled
					// and can be rescaled again with a different slider factor on a later update.
					PeCommon.RescaleScanRowForHeatmapChartF(this.ThisChartingMode, this.HeatmapSliderScalingFactor, 100, ref a_fAllDataCirc, this.MAX_FREQUENCIES);
					for (i=0; i < MAX_FREQUENCIES; i++)
					{
						this.MyXData[nDataPointsCounter]= (float) (RGraphFreq + (i * GraphIncrement));
						this.MyZData[nDataPointsCounter] = (float) nSubset + 1;
						this.MyYData[nDataPointsCounter] = a_fAllDataCirc[i];
						nDataPointsCounter++;
					}
				}

				// The count passed covers every subset, including any not rewritten because the
				// loop stopped early.
				Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.YDataEvery, this.MyYData,	this.PeData.Subsets * MAX_FREQUENCIES);
				Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.ZDataEvery, this.MyZData,	this.PeData.Subsets * MAX_FREQUENCIES);
			}	// try
			catch (Exception  exception) {
				// Any failure during the update is logged with its message and reported as false
				// rather than thrown to the caller.
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(exception.Message.ToString());
				return(false);
			}

			return(true);
		}	// UpdateData_Test

		/////////////////////////////////////////////////////////////////////////////
		public override bool UpdateData_Zero( )
		{
			// Mode 0 fills every row with zeros; any other mode fills the same stepped test
			// pattern as UpdateData_Test.
			return(UpdateData_Zero(0));
		}	// UpdateData_Zero

		/////////////////////////////////////////////////////////////////////////////
		public override bool UpdateData_Zero(int iWhichMode)
		{
			float [] aPoints = new float [this.PeData.Points];
			object [] OrderArray = null;
			float []  a_fAllDataCirc = new float [this.PeData.Points];
			int nSubset;
			double RGraphFreq;
			double GraphIncrement;
			int nDataPointsCounter;

			int k, i, j;
			int RippleAmplitude = 2;

			if (this.CircQData == null)
				return(false);
			
			// Runs before the try block, so every call discards the queued history even if the
			// update later fails.
			this.CircQData.Reset();

			try {
				if ( this.IsDisposed ) {
					return(false);
				}

				for (nSubset = 0; nSubset < this.PeData.Subsets; nSubset++)
				{
					for ( k  = 0; k < (this.PeData.Points / POINTS_PER_CHANNEL); k++)
					{
						for ( i  = 0; i < POINTS_PER_CHANNEL; i++)
						{
							j = k + 1;
							// Mode 0 gives an all-zero row; other modes give the k * 7 step per
							// channel block, and in both cases the block edges are cleared by the
							// check below.
							if (iWhichMode == 0)
							{
								aPoints[((j - 1) * POINTS_PER_CHANNEL) + i] = 0;
							}
							else
							{
								aPoints[((j - 1) * POINTS_PER_CHANNEL) + i] = k * 7;
							}
							if (i <= (RippleAmplitude - 1) || i >= (POINTS_PER_CHANNEL - RippleAmplitude) )
							{
								aPoints[((j-1) * POINTS_PER_CHANNEL) + i] = 0;
							}
						}
					}
					// One row is queued per subset, so after this loop the queue holds as many
					// rows as the chart has subsets.
					CircQData.Add(aPoints);
				}

				RGraphFreq = this.PeGrid.Configure.ManualMinX;
				// Unlike UpdateData_Test, this method sizes everything from PeData.Points rather
				// than MAX_FREQUENCIES.
				GraphIncrement = (this.PeGrid.Configure.ManualMaxX - RGraphFreq) / this.PeData.Points;

				OrderArray = CircQData.GetSamplesInOrder();

				((float [])OrderArray[0]).CopyTo(a_fAllDataCirc, 0);
				nDataPointsCounter = 0;

				for (nSubset = 0; nSubset		< this.PeData.Subsets; nSubset++)
				{
					if (OrderArray[nSubset] == null)
						break;

					((float [])OrderArray[nSubset]).CopyTo(a_fAllDataCirc, 0);
					PeCommon.RescaleScanRowForHeatmapChartF(this.ThisChartingMode, this.HeatmapSliderScalingFactor, 100, ref a_fAllDataCirc, this.PeData.Points);
					for (i=0; i < this.PeData.Points; i++)
					{
						this.MyXData[nDataPointsCounter]= (float) (RGraphFreq + (i * GraphIncrement));
						this.MyZData[nDataPointsCounter] = (float) nSubset + 1;
						this.MyYData[nDataPointsCounter] = a_fAllDataCirc[i];
						nDataPointsCounter++;
					}
				}

				 // Sends X, Y and Z together, each covering Subsets * Points values in
				 // subset-major order.
				 Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.XDataEvery, this.MyXData,	this.PeData.Subsets * this.PeData.Points);
				 Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.YDataEvery, this.MyYData,	this.PeData.Subsets * this.PeData.Points);
				 Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.ZDataEvery, this.MyZData,	this.PeData.Subsets * this.PeData.Points);

				// Draw Annotations Last ...
				DrawChannelAnnotations(NCHANNELS);
			}
			catch (Exception  exception)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(exception.Message.ToString());
				return(false);
			}

			return(true);
		}	// UpdateData_Zero

		/////////////////////////////////////////////////////////////////////////////
		public override bool UpdateData_Real()
		{
			return(true);
		}	// UpdateData_Real

		/////////////////////////////////////////////////////////////////////////////
		public virtual void DrawChannelAnnotations(int iNChannels)
		{
			float fScaleMinimumY = (float)this.PeGrid.Configure.ManualMinY;
			float fScaleMaximumY = (float)this.PeGrid.Configure.ManualMaxY;

			double fScaleMinimumX;
			double fScaleMaximumX;

			fScaleMinimumX = this.PeGrid.Configure.ManualMinX;
			fScaleMaximumX = this.PeGrid.Configure.ManualMaxX;

			this.PeFont.GraphAnnotationTextSize = 90;

			// Labels start about 10.2 percent into the X range and are spaced by range / (n *
			// 0.98); with 0 to 1000 and 10 channels this gives a start of 102 and a spacing of
			// (int)(1000 / 9.8) = 102, so labels sit at 102, 204, 306 and so on.
			int iBeginningX = (int)(fScaleMinimumX + (fScaleMaximumX - fScaleMinimumX) * 0.102);
			int iSpacing = (int)((fScaleMaximumX - fScaleMinimumX) / (iNChannels * 0.98));

			if (DataGlobals.CurrentRadioMode == RadioMode.Radio5x)
				iBeginningX = (int)(iBeginningX * 0.8);
			int nYValueForChannelLabels = -8;

			// Resets every slot up to MAX_EAGLE5x_CHANNELS to black empty text first, so labels
			// left over from an earlier call with more channels do not stay on screen.
			for (int i = 0; i < DataGlobals.MAX_EAGLE5x_CHANNELS; i++)
			{
				PeAnnotation.Graph.X[i] = iBeginningX + (i * iSpacing);
				PeAnnotation.Graph.Y[i] = nYValueForChannelLabels;
				PeAnnotation.Graph.Type[i] = Convert.ToInt32(Gigasoft.ProEssentials.Enums.GraphAnnotationType.NoSymbol);
				PeAnnotation.Graph.Color[i] = Color.Black;
				PeAnnotation.Graph.Text[i] = "";
			}

			// Overwrites the first iNChannels slots with white labels, which must fit within the
			// annotation arrays.
			for(int i=0; i < iNChannels; i++)
			{
				PeAnnotation.Graph.X[i] = iBeginningX + (i * iSpacing);
				PeAnnotation.Graph.Y[i] = nYValueForChannelLabels;
				PeAnnotation.Graph.Type[i] = Convert.ToInt32(Gigasoft.ProEssentials.Enums.GraphAnnotationType.NoSymbol);
				PeAnnotation.Graph.Color[i] = Color.FromArgb(255, 255, 255);
				if (DataGlobals.CurrentRadioMode == RadioMode.Radio5x)
				{
					// In Radio5x mode the label text is the channel number from the table; in
					// other modes it is the 1-based index.
					PeAnnotation.Graph.Text[i] = String.Format("{0}", s_aiAvailabelChannels_5x[i]);
				}
				else
				{
					PeAnnotation.Graph.Text[i] = String.Format("{0}", i + 1);
				}
			}
		}	// DrawChannelAnnotations

		/////////////////////////////////////////////////////////////////////////////
		public void CreateChart()
		{
			if ( this.IsDisposed ) {
				return;
			}

			// Applies the shared base settings first so the specific settings below take
			// precedence over them.
			CreateChartCommon_I();

			// Blank out all named Annotations ...
			for (int i = 0; i < NCHANNELS; i++)
			{
				PeAnnotation.Graph.Text[i] = "";
			}

			// Make 3D Grid Lines Visible
			PeGrid.Configure.ManualZAxisLine = 1;

			// Subset colours form a 64-step ramp from black at 0 through blue, cyan and green to
			// yellow and red at 63.
			PeColor.SubsetColors[63] = System.Drawing.Color.FromArgb(255, 0, 0);
			PeColor.SubsetColors[62] = System.Drawing.Color.FromArgb(253, 16, 0);
			PeColor.SubsetColors[61] = System.Drawing.Color.FromArgb(252, 32, 0);
			PeColor.SubsetColors[60] = System.Drawing.Color.FromArgb(251, 48, 0);
			PeColor.SubsetColors[59] = System.Drawing.Color.FromArgb(250, 64, 0);
			PeColor.SubsetColors[58] = System.Drawing.Color.FromArgb(249, 80, 0);
			PeColor.SubsetColors[57] = System.Drawing.Color.FromArgb(248, 96, 0);
			PeColor.SubsetColors[56] = System.Drawing.Color.FromArgb(247, 112, 0);
			PeColor.SubsetColors[55] = System.Drawing.Color.FromArgb(246, 127, 0);
			PeColor.SubsetColors[54] = System.Drawing.Color.FromArgb(245, 143, 0);
			PeColor.SubsetColors[53] = System.Drawing.Color.FromArgb(244, 158, 0);
			PeColor.SubsetColors[52] = System.Drawing.Color.FromArgb(243, 173, 0);
			PeColor.SubsetColors[51] = System.Drawing.Color.FromArgb(242, 188, 0);
			PeColor.SubsetColors[50] = System.Drawing.Color.FromArgb(241, 203, 0);
			PeColor.SubsetColors[49] = System.Drawing.Color.FromArgb(240, 217, 0);
			PeColor.SubsetColors[48] = System.Drawing.Color.FromArgb(239, 232, 0);
			PeColor.SubsetColors[47] = System.Drawing.Color.FromArgb(230, 238, 0);
			PeColor.SubsetColors[46] = System.Drawing.Color.FromArgb(214, 237, 0);
			PeColor.SubsetColors[45] = System.Drawing.Color.FromArgb(197, 236, 0);
			PeColor.SubsetColors[44] = System.Drawing.Color.FromArgb(181, 235, 0);
			PeColor.SubsetColors[43] = System.Drawing.Color.FromArgb(165, 234, 0);
			PeColor.SubsetColors[42] = System.Drawing.Color.FromArgb(150, 233, 0);
			PeColor.SubsetColors[41] = System.Drawing.Color.FromArgb(134, 232, 0);
			PeColor.SubsetColors[40] = System.Drawing.Color.FromArgb(118, 231, 0);
			PeColor.SubsetColors[39] = System.Drawing.Color.FromArgb(103, 230, 0);
			PeColor.SubsetColors[38] = System.Drawing.Color.FromArgb(88, 229, 0);
			PeColor.SubsetColors[37] = System.Drawing.Color.FromArgb(72, 228, 0);
			PeColor.SubsetColors[36] = System.Drawing.Color.FromArgb(57, 227, 0);
			PeColor.SubsetColors[35] = System.Drawing.Color.FromArgb(42, 226, 0);
			PeColor.SubsetColors[34] = System.Drawing.Color.FromArgb(28, 225, 0);
			PeColor.SubsetColors[33] = System.Drawing.Color.FromArgb(13, 224, 0);
			PeColor.SubsetColors[32] = System.Drawing.Color.FromArgb(0, 223, 0);
			PeColor.SubsetColors[31] = System.Drawing.Color.FromArgb(0, 222, 15);
			PeColor.SubsetColors[30] = System.Drawing.Color.FromArgb(0, 221, 29);
			PeColor.SubsetColors[29] = System.Drawing.Color.FromArgb(0, 220, 43);
			PeColor.SubsetColors[28] = System.Drawing.Color.FromArgb(0, 219, 57);
			PeColor.SubsetColors[27] = System.Drawing.Color.FromArgb(0, 218, 71);
			PeColor.SubsetColors[26] = System.Drawing.Color.FromArgb(0, 217, 85);
			PeColor.SubsetColors[25] = System.Drawing.Color.FromArgb(0, 216, 98);
			PeColor.SubsetColors[24] = System.Drawing.Color.FromArgb(0, 215, 112);
			PeColor.SubsetColors[23] = System.Drawing.Color.FromArgb(0, 214, 125);
			PeColor.SubsetColors[22] = System.Drawing.Color.FromArgb(0, 213, 138);
			PeColor.SubsetColors[21] = System.Drawing.Color.FromArgb(0, 212, 151);
			PeColor.SubsetColors[20] = System.Drawing.Color.FromArgb(0, 211, 164);
			PeColor.SubsetColors[19] = System.Drawing.Color.FromArgb(0, 210, 177);
			PeColor.SubsetColors[18] = System.Drawing.Color.FromArgb(0, 209, 190);
			PeColor.SubsetColors[17] = System.Drawing.Color.FromArgb(0, 208, 202);
			PeColor.SubsetColors[16] = System.Drawing.Color.FromArgb(0, 199, 207);
			PeColor.SubsetColors[15] = System.Drawing.Color.FromArgb(0, 184, 206);
			PeColor.SubsetColors[14] = System.Drawing.Color.FromArgb(0, 170, 205);
			PeColor.SubsetColors[13] = System.Drawing.Color.FromArgb(0, 156, 204);
			PeColor.SubsetColors[12] = System.Drawing.Color.FromArgb(0, 142, 203);
			PeColor.SubsetColors[11] = System.Drawing.Color.FromArgb(0, 128, 202);
			PeColor.SubsetColors[10] = System.Drawing.Color.FromArgb(0, 115, 201);
			PeColor.SubsetColors[9] = System.Drawing.Color.FromArgb(0, 101, 200);
			PeColor.SubsetColors[8] = System.Drawing.Color.FromArgb(0, 88, 199);
			PeColor.SubsetColors[7] = System.Drawing.Color.FromArgb(0, 75, 198);
			PeColor.SubsetColors[6] = System.Drawing.Color.FromArgb(0, 62, 197);
			PeColor.SubsetColors[5] = System.Drawing.Color.FromArgb(0, 49, 196);
			PeColor.SubsetColors[4] = System.Drawing.Color.FromArgb(0, 36, 195);
			PeColor.SubsetColors[3] = System.Drawing.Color.FromArgb(0, 23, 194);
			PeColor.SubsetColors[2] = System.Drawing.Color.FromArgb(0, 10, 193);
			PeColor.SubsetColors[1] = System.Drawing.Color.FromArgb(0, 0, 192);
			PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(0, 0, 0);

			// Fixes the Z scale at 0 to 60 instead of letting it follow the data.
			PeGrid.Configure.ManualScaleControlZ = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
			PeGrid.Configure.ManualMinZ = 0;
			PeGrid.Configure.ManualMaxZ = 60;

			PeLegend.ContourStyle = true;
			PePlot.Option.GraphDataLabels = true;

			PeConfigure.BorderTypes = Gigasoft.ProEssentials.Enums.TABorder.DropShadow;
			PePlot.Allow.ContourColors = true;
			PePlot.Allow.ContourLines = true;

			// Draws the data as a 3D mesh with hidden lines, and the plot-type switches below are
			// turned off after this.
			PePlot.Method = Gigasoft.ProEssentials.Enums.SGraphPlottingMethod.MeshFastHiddenLine;
			PeLegend.Location = Gigasoft.ProEssentials.Enums.LegendLocation.Blended;
			PeString.ContourLabels[0] = "";
			PeGrid.InFront = true;
			PeGrid.LineControl = Gigasoft.ProEssentials.Enums.GridLineControl.BackAndLeftFloor;

			//
			///very important that this comes after the chart type is chosen:
			//
			// Turn things off ...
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

			// Inverts the Y axis; ManualMinY further down uses Min-only scale control, so the
			// upper Y limit still follows the data.
			PeGrid.Option.InvertedYAxis = true;
			PeGrid.Configure.AutoMinMaxPadding = 0;

			// Zooming is turned off both here and through SetUserInterfaceAllow below.
			PeUserInterface.Scrollbar.ScrollingVertZoom = false;
			PeUserInterface.Scrollbar.ScrollingHorzZoom = false;

			pecommon.SetCursorPrompting(false, Gigasoft.ProEssentials.Enums.CursorPromptLocation.Under);
			pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
			pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);
			pecommon.SetFonts();

			PeGrid.WorkingAxis = 0;
			// X-axis numbers are custom, with only the first and last shown and grid lines and
			// ticks every 1000 units.
			PeGrid.Option.CustomGridNumbersX = true;
			PeGrid.LineControl = Gigasoft.ProEssentials.Enums.GridLineControl.BackAndLeftFloor;
			PeGrid.Option.ShowXAxis = Gigasoft.ProEssentials.Enums.ShowAxis.PartialWithOnlyBeginningAndEndingNumbers;
			PeGrid.Configure.ManualXAxisTicknLine = true;
			PeGrid.Configure.ManualXAxisLine = 1000;
			PeGrid.Configure.ManualXAxisTick = 1000;

			PeGrid.Option.YAxisLongTicks = false;
			PeGrid.Configure.ManualScaleControlY = Gigasoft.ProEssentials.Enums.ManualScaleControl.Min;
			PeGrid.Configure.ManualMinY = MinYCoordinate;

			// Sets the X scale to 0 through MAX_FREQUENCIES, which the update methods and
			// DrawChannelAnnotations read back as ManualMinX and ManualMaxX.
			pecommon.SetXScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, 0, MAX_FREQUENCIES);

			PeAnnotation.Line.XAxisShow = true;
			PeAnnotation.Line.TextSize = 120;
			// Comes last so the first fill and the channel labels use the scale settings made
			// above; a disposed control returns before reaching this.
			UpdateData_Zero(0);
		}	// CreateChart

	}	// BasicChannelHeatmap class
}	// RaldaVan namespace
#pragma warning restore 1591
