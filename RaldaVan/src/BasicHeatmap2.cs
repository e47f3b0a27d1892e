/*
 * Draws a heatmap as a contour-colour plot on the ProEssentials scientific-graph base class, with
 * optional channel-line and hotspot-marker annotations. Construction sets titles and labels,
 * allocates three flat float buffers of MAX_ROWS*MAX_COLS entries, and sizes the grid through
 * CountTargetRows and CountTargetCols. It then calls CreateChart, which runs CreateChart_I for
 * scaling, labels, styles, a data clear-out and a commit. After that, CreateChart installs a
 * 64-step colour ramp over a fixed Z range of 0..63. Recreate copies the supplied properties and
 * rebuilds through the same CreateChart path. The UpdateData overrides change no data and only
 * return true.
 */
using System;
using System.Drawing;
using System.Threading;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using CalvaTro;

using PECOMMON2009 = RaldaVan.PeCommon;

namespace RaldaVan
{
    public class BasicHeatmap2 : MyPesgo
    {
        /// <summary>
        /// Row capacity of the flat buffers; the CircQ is sized with it too.
        /// </summary>
        public const int MAX_ROWS = 250;
        /// <summary>
        /// Top index of the colour ramp in CreateChart and the upper bound of the fixed Z scale.
        /// </summary>
        public const int MAX_VAL_HEATMAP = 63;
        public const int MIN_VAL_HEATMAP = 0;
        public const double SCALE_VAL_HEATMAP = 4d;

        /// <summary>
        /// Every constructor call resets this to 14000 before allocating. At that width each buffer
        /// holds 250*14000 = 3,500,000 floats, so the three buffers take about 42 MB together.
        /// </summary>
        public static int MAX_COLS = 14000;

        /// <summary>
        /// Builds a 100 x 100 grid with a default title and no subtitle.
        /// </summary>
        public BasicHeatmap2()
        {
            Constructor_I("Heatmap Chart", "", 100, 100);
        }//constructor

        /// <summary>
        /// The suggested counts become PeData.Subsets and PeData.Points, so they set the grid that
        /// CreateChart clears and sizes against.
        /// </summary>
        public BasicHeatmap2(string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows)
        {
            Constructor_I(strTitle, strSubTitle, iSuggestedNCols, iSuggestedNRows);
        }//constructor

        protected static int MIN_YVALUE_ANNOTATIONS = -9;

        /// <summary>
        /// The grid sizes must be set before CreateChart. ClearoutDefaultData indexes the buffers
        /// with Subsets*Points, and a product above 3,500,000 would run past their end.
        /// </summary>
        private void Constructor_I(string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows)
        {
            BRAVATIX_ChartTitle = strTitle;
            BRAVATIX_ChartSubtitle = strSubTitle;
            BRAVATIX_NSubsets = MAX_SWEEPS;
            BRAVATIX_NDataPoints = MAX_FREQUENCIES;
            BRAVATIX_XAxisLabel = "Frequency";  
            BRAVATIX_YAxisLabel = "Sweep";
            HeatmapSliderScalingFactor = 1;

			// Any value that other code wrote into the static before this constructor ran is
			// overwritten here.
			MAX_COLS = 14000;
			MyXData = new float[MAX_ROWS*MAX_COLS];
            MyYData = new float[MAX_ROWS*MAX_COLS]; 
            MyZData = new float[MAX_ROWS * MAX_COLS]; 
            CircQData = new CircQ(MAX_ROWS);

            // These suggested sizes replace the Subsets and Points values on PeData. The
            // BRAVATIX_NSubsets and BRAVATIX_NDataPoints values above do not do that.
            CountTargetRows = iSuggestedNRows;
            CountTargetCols = iSuggestedNCols;
                            
            // Builds the chart from scratch. The same call is repeated later by Recreate.
            CreateChart();
        }

        public float m_fHeatmapSliderScalingFactor = 1.0f;
        public float HeatmapSliderScalingFactor {
            get {return m_fHeatmapSliderScalingFactor;}
            set {m_fHeatmapSliderScalingFactor = value;}
        }
        /// <summary>
        /// ShowChannelLines passes this flag to DrawChannelLines as its visibility argument.
        /// </summary>
        private bool m_bIsChannelLinesVisible = true;
	    public bool IsChannelLinesVisible {
		    get {return m_bIsChannelLinesVisible;}
		    set {m_bIsChannelLinesVisible = value;}
	    }




        /// <summary>
        /// Kept equal to Subsets*Points by both size setters and by CreateChart. Setting rows first
        /// uses the old column count until the columns setter runs. With the default constructor
        /// the value ends at 100*100 = 10,000.
        /// </summary>
        public int m_nTotalPoints;

        /// <summary>
        /// Holds no value of its own and reads and writes PeData.Subsets directly; CountTargetCols
        /// does the same with PeData.Points.
        /// </summary>
        public int CountTargetRows
        {
            get
            {
                return this.PeData.Subsets;
            }
            set
            {
                this.PeData.Subsets = value;
                m_nTotalPoints = this.PeData.Subsets * this.PeData.Points;
            }
        }
        public int CountTargetCols
        {
            get
            {
                return this.PeData.Points;
            }
            set
            {
                this.PeData.Points = value;
                m_nTotalPoints = this.PeData.Subsets * this.PeData.Points;
            }
        }

        /// <summary>
        /// Only fields that differ from their sentinel are copied over: ChartingMode.NoChange, the
        /// text "&lt;empty&gt;" compared case-insensitively, and -99 for the counts. The chart is
        /// then rebuilt from scratch. A null title or label string throws here.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
                ThisChartingMode = props.PropChartingMode;

            if (props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
                BRAVATIX_ChartTitle = props.PropChartTitle;

            if (props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;

            if (props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;

            if (props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NDataPoints = props.PropNDataPoints;

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NSubsets = props.PropNSubsets;

            // Rebuilds with the current PeData sizes and applies any new titles, labels and
            // counts.
            CreateChart();
        }

        /// <summary>
        /// Draws white channel lines through an Annotations wrapper bound to this chart, passing 38
        /// and the visibility flag. CommitProperties then makes the annotation settings take
        /// effect.
        /// </summary>
        public void ShowChannelLines()
        {
            Annotations oAnnotations = new Annotations(this);

            oAnnotations.DrawChannelLines(AnnotationId.WifiChannelLines_Base, Color.FromArgb(255, 255, 255),
                38,
                IsChannelLinesVisible, 1.0f);

            CommitProperties();
        }

        /// <summary>
        /// These overrides leave the buffers and the chart untouched, so each call simply returns
        /// true.
        /// </summary>
        public override bool UpdateData_Test()
        {
            return true;
        }
        public override bool UpdateData_Zero()
        {
            // Forwards to the mode overload with mode 0.
            return UpdateData_Zero(0);
        }
        public override bool UpdateData_Zero(int iWhichMode)
        {
            return true;
        }
        public override bool UpdateData_Real()
        {
            return true;
        }//end function UpdateData_Real 

        /// <summary>
        /// Each call creates a new Annotations wrapper for this chart and hands it the position.
        /// </summary>
        public virtual void AddHotspotMarker(double dXPos, double dYPos)
        {
            Annotations oAnnotations = new Annotations(this);
            oAnnotations.DrawHotspotMarker(dXPos, dYPos);
        }

        public void RemoveAllHotspotMarkers()
        {
            Annotations oAnnotations = new Annotations(this);
            oAnnotations.RemoveAllHotspotMarkers();
        }

        /// <summary>
        /// Turning hotspots off only clears Graph and leaves Size as it was.
        /// </summary>
        public void EnableMarkerHotspots(bool bEnable)
        {
            if (bEnable == true)
            {
                this.PeUserInterface.HotSpot.Graph = true; //we want it
                this.PeUserInterface.HotSpot.Size = HotSpotSize.Large; //bigger is better
            }
            else
            {
                this.PeUserInterface.HotSpot.Graph = false; //we don't want it
            }

            CommitProperties();

            // Posting queues FastRedrawEx_Pesgo on the main UI context with this chart as its
            // state. The redraw therefore happens later on that context, not inside this call.
            DataGlobals.OurMainUiContext.Post(new
                SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), this);
        }

        /// <summary>
        /// Fills the first Subsets*Points entries row by row at index i*Points+j; with 100 points,
        /// row 2 column 5 is entry 205. MyXData goes to the chart as X data and MyYData as Z data,
        /// while MyZData is not touched.
        /// </summary>
        public void ClearoutDefaultData(int iXVal, int iYVal)
        {
            #region pesgo code
            int i, j;

            for (i = 0; i < this.PeData.Subsets; i++)
                for (j = 0; j < this.PeData.Points; j++)
                {
                    this.MyXData[i * this.PeData.Points + j] = iXVal;
                    this.MyYData[i * this.PeData.Points + j] = iYVal;
                }//end looop

            Api.PEvset(this.PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, this.MyXData, this.PeData.Subsets * this.PeData.Points);
            Api.PEvset(this.PeSpecial.HObject, (int)Api.EnumSetDataOption.ZDataEvery, this.MyYData, this.PeData.Subsets * this.PeData.Points);
            #endregion
        }

        private void CreateChart_I()
        {
            // X scale is pinned to the spectrum start and end frequency globals, not fitted to the
            // data.
            this.pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);

            // Labels are copied only when the list has at least one entry per subset. A shorter
            // list copies none.
            if (m_oListSubsetLabels.Count >= PeData.Subsets)
                for (int i = 0; i < PeData.Subsets; i++)
                    PeString.SubsetLabels[i] = (string)m_oListSubsetLabels[i];

            // Same all-or-nothing rule for colours. CreateChart later overwrites indices 0 through
            // 63 with its ramp.
            if (m_oListSubsetColors.Count >= PeData.Subsets)
                for (int i = 0; i < PeData.Subsets; i++)
                    PeColor.SubsetColors[i] = (Color)m_oListSubsetColors[i];

            // With the arguments given here, every X becomes 0 and every Z becomes -118 until real
            // data arrives.
            ClearoutDefaultData(0, -118);

            //prepare chart
            PeString.MainTitle = BRAVATIX_ChartTitle;
            PeString.SubTitle = BRAVATIX_ChartSubtitle;
            PeString.YAxisLabel = BRAVATIX_YAxisLabel;
            PeString.XAxisLabel = BRAVATIX_XAxisLabel;

            pecommon.SetQuickStyle(PECOMMON2009.BackgroundStyle.Chart112);
            pecommon.PlotOptions(false);
            pecommon.SetFonts();
            pecommon.SetLegendStyle(LegendStyle.OneLine);
            pecommon.SetCursorPrompting(true, CursorPromptLocation.ToolTip);
            pecommon.SetUserInterfaceAllow(PECOMMON2009.ZoomMode.AllowROI);



            PeString.MultiBottomTitles[0] = "  ";//hack required



            // CreateChart keeps changing properties after this commit. Settings made after it,
            // such as the ramp and the plot method, are not covered by it.
            CommitProperties();
        }

        public void CreateChart()
        {
            // A disposed control is left alone and nothing is rebuilt.
            if (this.IsDisposed)
                return;

            // Recomputes the total, because Recreate can reach this point without going through
            // the size setters.
            m_nTotalPoints = this.PeData.Subsets * this.PeData.Points;

            CreateChart_I();

            this.PeGrid.Configure.ManualZAxisLine = 1;
            // The ramp fills 64 entries, one for each integer in the 0..63 Z range set below.
            // Indices 0 and 1 are black, then it runs through blue and cyan to pure green at 32,
            // yellow around 47 to 48 and red at 63.
            PeColor.SubsetColors[MAX_VAL_HEATMAP] = Color.FromArgb(255, 0, 0); // Color.Red;
            PeColor.SubsetColors[62] = Color.FromArgb(253, 16, 0);
            PeColor.SubsetColors[61] = Color.FromArgb(252, 32, 0);
            PeColor.SubsetColors[60] = Color.FromArgb(251, 48, 0);
            PeColor.SubsetColors[59] = Color.FromArgb(250, 64, 0);
            PeColor.SubsetColors[58] = Color.FromArgb(249, 80, 0);
            PeColor.SubsetColors[57] = Color.FromArgb(248, 96, 0);
            PeColor.SubsetColors[56] = Color.FromArgb(247, 112, 0);
            PeColor.SubsetColors[55] = Color.FromArgb(246, 127, 0);
            PeColor.SubsetColors[54] = Color.FromArgb(245, 143, 0);
            PeColor.SubsetColors[53] = Color.FromArgb(244, 158, 0);
            PeColor.SubsetColors[52] = Color.FromArgb(243, 173, 0);
            PeColor.SubsetColors[51] = Color.FromArgb(242, 188, 0);
            PeColor.SubsetColors[50] = Color.FromArgb(241, 203, 0);
            PeColor.SubsetColors[49] = Color.FromArgb(240, 217, 0);
            PeColor.SubsetColors[48] = Color.FromArgb(239, 232, 0);
            PeColor.SubsetColors[47] = Color.FromArgb(230, 238, 0);
            PeColor.SubsetColors[46] = Color.FromArgb(214, 237, 0);
            PeColor.SubsetColors[45] = Color.FromArgb(197, 236, 0);
            PeColor.SubsetColors[44] = Color.FromArgb(181, 235, 0);
            PeColor.SubsetColors[43] = Color.FromArgb(165, 234, 0);
            PeColor.SubsetColors[42] = Color.FromArgb(150, 233, 0);
            PeColor.SubsetColors[41] = Color.FromArgb(134, 232, 0);
            PeColor.SubsetColors[40] = Color.FromArgb(118, 231, 0);
            PeColor.SubsetColors[39] = Color.FromArgb(103, 230, 0);
            PeColor.SubsetColors[38] = Color.FromArgb(88, 229, 0);
            PeColor.SubsetColors[37] = Color.FromArgb(72, 228, 0);
            PeColor.SubsetColors[36] = Color.FromArgb(57, 227, 0);
            PeColor.SubsetColors[35] = Color.FromArgb(42, 226, 0);
            PeColor.SubsetColors[34] = Color.FromArgb(28, 225, 0);
            PeColor.SubsetColors[33] = Color.FromArgb(13, 224, 0);
            PeColor.SubsetColors[32] = Color.FromArgb(0, 223, 0);
            PeColor.SubsetColors[31] = Color.FromArgb(0, 222, 15);
            PeColor.SubsetColors[30] = Color.FromArgb(0, 221, 29);
            PeColor.SubsetColors[29] = Color.FromArgb(0, 220, 43);
            PeColor.SubsetColors[28] = Color.FromArgb(0, 219, 57);
            PeColor.SubsetColors[27] = Color.FromArgb(0, 218, 71);
            PeColor.SubsetColors[26] = Color.FromArgb(0, 217, 85);
            PeColor.SubsetColors[25] = Color.FromArgb(0, 216, 98);
            PeColor.SubsetColors[24] = Color.FromArgb(0, 215, 112);
            PeColor.SubsetColors[23] = Color.FromArgb(0, 214, 125);

            PeColor.SubsetColors[22] = Color.FromArgb(0, 213, 138);
            PeColor.SubsetColors[21] = Color.FromArgb(0, 212, 151);
            PeColor.SubsetColors[20] = Color.FromArgb(0, 211, 164);
            PeColor.SubsetColors[19] = Color.FromArgb(0, 210, 177);
            PeColor.SubsetColors[18] = Color.FromArgb(0, 209, 190);
            PeColor.SubsetColors[17] = Color.FromArgb(0, 208, 202);
            PeColor.SubsetColors[16] = Color.FromArgb(0, 199, 207);
            PeColor.SubsetColors[15] = Color.FromArgb(0, 184, 206);
            PeColor.SubsetColors[14] = Color.FromArgb(0, 170, 205);
            PeColor.SubsetColors[13] = Color.FromArgb(0, 156, 204);
            PeColor.SubsetColors[12] = Color.FromArgb(0, 142, 203);
            PeColor.SubsetColors[11] = Color.FromArgb(0, 128, 202);
            PeColor.SubsetColors[10] = Color.FromArgb(0, 115, 201);
            PeColor.SubsetColors[9] = Color.FromArgb(0, 101, 200);
            PeColor.SubsetColors[8] = Color.FromArgb(0, 88, 199);
            PeColor.SubsetColors[7] = Color.FromArgb(0, 75, 170);
            PeColor.SubsetColors[6] = Color.FromArgb(0, 60, 140);
            PeColor.SubsetColors[5] = Color.FromArgb(0, 45, 110);
            PeColor.SubsetColors[4] = Color.FromArgb(0, 30, 80);
            PeColor.SubsetColors[3] = Color.FromArgb(0, 15, 50);
            PeColor.SubsetColors[2] = Color.FromArgb(0, 0, 20);
            PeColor.SubsetColors[1] = Color.FromArgb(0, 0, 0);
            PeColor.SubsetColors[0] = Color.FromArgb(0, 0, 0); // Color.Black;

            // Z is fixed to MIN_VAL_HEATMAP..MAX_VAL_HEATMAP instead of following the data, so the
            // same value keeps the same colour from one update to the next.
            PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.MinMax;
            PeGrid.Configure.ManualMinZ = MIN_VAL_HEATMAP;
            PeGrid.Configure.ManualMaxZ = MAX_VAL_HEATMAP;

            PeLegend.ContourStyle = true;
            PePlot.Option.GraphDataLabels = true; //append the value to the label
            this.PeConfigure.BorderTypes = TABorder.NoBorder;

            PePlot.Allow.ContourColors = true;
            PePlot.Allow.ContourLines = true;
            // Contour colouring is the plot method, and the line, bar, spline and best-fit styles
            // below are switched off.
            PePlot.Method = SGraphPlottingMethod.ContourColors;
            
            this.PeLegend.Location = LegendLocation.Right;
            PeString.ContourLabels[0] = ""; //show nothing at the top of the legend

            this.PeGrid.InFront = true;
            this.PeGrid.LineControl = GridLineControl.None;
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
            this.PeGrid.Option.InvertedYAxis = true; //important that we KEEP this parameter
            // Zero padding keeps the axis ends at the exact min and max.
            this.PeGrid.Configure.AutoMinMaxPadding = 0;

            //prepare chart
            this.PeUserInterface.Scrollbar.ScrollingVertZoom = false;
		    this.PeUserInterface.Scrollbar.ScrollingHorzZoom = false;
		    // These settings run after CreateChart_I and override its choices. Cursor prompting
		    // ends up off and user zooming is set to none instead of region-of-interest.
		    pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);
		    pecommon.SetUserInterfaceAllow(PECOMMON2009.ZoomMode.AllowNone);
            pecommon.SetQuickStyle(PECOMMON2009.BackgroundStyle.Chart112);
            pecommon.SetFonts();

            // The grid options that follow apply to axis 0.
            PeGrid.WorkingAxis = 0;

            //allow y axis to be labeled
            this.PeGrid.Option.CustomGridNumbersY = true;
            // X grid numbers are custom as well as Y.
            this.PeGrid.Option.CustomGridNumbersX = true;

        }//end function
    }
}
