using System;
using CalvaTro;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

namespace RaldaVan
{
    public class BasicHeatmapIW : BasicTracesIW
    {
        /* here we make our circular queue work in a rectangular space by making our arrays be of length rows x cols */
        /* remember to keep the number of rows a power of 2, so it stays fixed */

        /* ---- below are using most of the expected length */
 /* new count */    public static int MAX_COLS = 14000; /* an MSI limit...see File->New dialog */
                                                        /* a practical limit for virtual memory is ~3 million, anything beyond that will slow/crash */
                                                        /* the actual limit for viewing be 1420 rows = 4,138,200;  at numerically higher rows than that, the pixels won't show up */

        /* ---- below are only a few (will utilize full memory if that number columns occur) */
        public const int MAX_ROWS = 250;
                                                        /* This is an altenative to Class CircQ for recording our last MAX_ROWS of data into a circlular queue */
        /* here we have our own special arrays it supports the mixing of PVT stage and mW */
        public float[] m_afMyXData;
        public float[] m_afMyYData;
        public float[] m_afMyZData;

        public float[] MyXData { get { return m_afMyXData; } set { m_afMyXData = value; } }
        public float[] MyYData { get { return m_afMyYData; } set { m_afMyYData = value; } }
        public float[] MyZData { get { return m_afMyZData; } set { m_afMyZData = value; } }

        private CircQ m_CircQ;
        protected CircQ CircQData { get { return m_CircQ; } set { m_CircQ = value; } }
        /// <summary>
        /// Changing the row count keeps m_nTotalPoints equal to rows × columns.
        /// </summary>
        public int CountTargetRows { get { return m_pesgo.PeData.Subsets; } set { m_pesgo.PeData.Subsets = value; m_nTotalPoints = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points; } }
        /// <summary>
        /// Changing the column count keeps m_nTotalPoints equal to rows × columns.
        /// </summary>
        public int CountTargetCols { get { return m_pesgo.PeData.Points; } set { m_pesgo.PeData.Points = value; m_nTotalPoints = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points; } }
        public int m_nTotalPoints;

public const int MAX_VAL_HEATMAP = 63;
public const int MIN_VAL_HEATMAP = 0;
        public const double SCALE_VAL_HEATMAP = 4;

        public float m_fHeatmapSliderScalingFactor = 1.0F;
        public float HeatmapSliderScalingFactor { get { return m_fHeatmapSliderScalingFactor; } set { m_fHeatmapSliderScalingFactor = value; } }

        /// <summary>
        /// Allocates the full rows-by-columns buffers once. Each array holds 250 × 14000 =
        /// 3,500,000 floats, about 14 MB, so the three together take about 42 MB no matter what row
        /// and column counts are suggested.
        /// </summary>
        public BasicHeatmapIW(Pesgo pesgo, String strTitle, String strSubTitle, PeCommon.DefaultFontSize eDefaultFontSize, int iSuggestedNCols, int iSuggestedNRows)
            : base(pesgo, strTitle, strSubTitle, eDefaultFontSize)
        {
            // The slider scaling starts neutral for each new heatmap.
            m_fHeatmapSliderScalingFactor = 1.0F;

 /*x*/   MAX_COLS = 14000;
 /*x*/ m_afMyXData  = new float[MAX_ROWS * MAX_COLS];
 /*x*/ m_afMyYData  = new float[MAX_ROWS * MAX_COLS];
 /*x*/ m_afMyZData  = new float[MAX_ROWS * MAX_COLS];
/*x*/  CircQData       = new CircQ(MAX_ROWS + 0);

            // Rows are set before columns. Each setter recomputes the total, so the final
            // m_nTotalPoints reflects both values.
            CountTargetRows = iSuggestedNRows;
            CountTargetCols = iSuggestedNCols;
        }

        public override void CreateChart(SpectrumType eSpectrumType, ContourData eTypeOfData)
        {
            // The total is recomputed here in case Subsets or Points were changed on the control
            // directly rather than through the properties.
            m_nTotalPoints = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points;

            // The base chart is built first, so every heatmap setting below overrides it rather
            // than being overwritten by it.
            base.CreateChart(eSpectrumType);

            //** new features for Ver7 **/
            m_pesgo.PeGrid.Configure.ManualZAxisLine = 1.0;                                                             // creates visibility of grid bottom

            /* Remove Subsets Legend Box (at right)  and substitute with a Contour Color Box */
            m_pesgo.PeColor.SubsetColors[63] = Color.FromArgb(255,   0,   0);
            m_pesgo.PeColor.SubsetColors[62] = Color.FromArgb(253,  16,   0);
            m_pesgo.PeColor.SubsetColors[61] = Color.FromArgb(252,  32,   0);
            m_pesgo.PeColor.SubsetColors[60] = Color.FromArgb(251,  48,   0);
            m_pesgo.PeColor.SubsetColors[59] = Color.FromArgb(250,  64,   0);
            m_pesgo.PeColor.SubsetColors[58] = Color.FromArgb(249,  80,   0);
            m_pesgo.PeColor.SubsetColors[57] = Color.FromArgb(248,  96,   0);
            m_pesgo.PeColor.SubsetColors[56] = Color.FromArgb(247, 112,   0);
            m_pesgo.PeColor.SubsetColors[55] = Color.FromArgb(246, 127,   0);
            m_pesgo.PeColor.SubsetColors[54] = Color.FromArgb(245, 143,   0);
            m_pesgo.PeColor.SubsetColors[53] = Color.FromArgb(244, 158,   0);
            m_pesgo.PeColor.SubsetColors[52] = Color.FromArgb(243, 173,   0);
            m_pesgo.PeColor.SubsetColors[51] = Color.FromArgb(242, 188,   0);
            m_pesgo.PeColor.SubsetColors[50] = Color.FromArgb(241, 203,   0);
            m_pesgo.PeColor.SubsetColors[49] = Color.FromArgb(240, 217,   0);
            m_pesgo.PeColor.SubsetColors[48] = Color.FromArgb(239, 232,   0);
            m_pesgo.PeColor.SubsetColors[47] = Color.FromArgb(230, 238,   0);
            m_pesgo.PeColor.SubsetColors[46] = Color.FromArgb(214, 237,   0);
            m_pesgo.PeColor.SubsetColors[45] = Color.FromArgb(197, 236,   0);
            m_pesgo.PeColor.SubsetColors[44] = Color.FromArgb(181, 235,   0);
            m_pesgo.PeColor.SubsetColors[43] = Color.FromArgb(165, 234,   0);
            m_pesgo.PeColor.SubsetColors[42] = Color.FromArgb(150, 233,   0);
            m_pesgo.PeColor.SubsetColors[41] = Color.FromArgb(134, 232,   0);
            m_pesgo.PeColor.SubsetColors[40] = Color.FromArgb(118, 231,   0);
            m_pesgo.PeColor.SubsetColors[39] = Color.FromArgb(103, 230,   0);
            m_pesgo.PeColor.SubsetColors[38] = Color.FromArgb( 88, 229,   0);
            m_pesgo.PeColor.SubsetColors[37] = Color.FromArgb( 72, 228,   0);
            m_pesgo.PeColor.SubsetColors[36] = Color.FromArgb( 57, 227,   0);
            m_pesgo.PeColor.SubsetColors[35] = Color.FromArgb( 42, 226,   0);
            m_pesgo.PeColor.SubsetColors[34] = Color.FromArgb( 28, 225,   0);
            m_pesgo.PeColor.SubsetColors[33] = Color.FromArgb( 13, 224,   0);
            m_pesgo.PeColor.SubsetColors[32] = Color.FromArgb(  0, 223,   0);
            m_pesgo.PeColor.SubsetColors[31] = Color.FromArgb(  0, 222,  15);
            m_pesgo.PeColor.SubsetColors[30] = Color.FromArgb(  0, 221,  29);
            m_pesgo.PeColor.SubsetColors[29] = Color.FromArgb(  0, 220,  43);
            m_pesgo.PeColor.SubsetColors[28] = Color.FromArgb(  0, 219,  57);
            m_pesgo.PeColor.SubsetColors[27] = Color.FromArgb(  0, 218,  71);
            m_pesgo.PeColor.SubsetColors[26] = Color.FromArgb(  0, 217,  85);
            m_pesgo.PeColor.SubsetColors[25] = Color.FromArgb(  0, 216,  98);
            m_pesgo.PeColor.SubsetColors[24] = Color.FromArgb(  0, 215, 112);
            m_pesgo.PeColor.SubsetColors[23] = Color.FromArgb(  0, 214, 125);
            m_pesgo.PeColor.SubsetColors[22] = Color.FromArgb(  0, 213, 138);
            m_pesgo.PeColor.SubsetColors[21] = Color.FromArgb(  0, 212, 151);
            m_pesgo.PeColor.SubsetColors[20] = Color.FromArgb(  0, 211, 164);
            m_pesgo.PeColor.SubsetColors[19] = Color.FromArgb(  0, 210, 177);
            m_pesgo.PeColor.SubsetColors[18] = Color.FromArgb(  0, 209, 190);
            m_pesgo.PeColor.SubsetColors[17] = Color.FromArgb(  0, 208, 202);
            m_pesgo.PeColor.SubsetColors[16] = Color.FromArgb(  0, 199, 207);
            m_pesgo.PeColor.SubsetColors[15] = Color.FromArgb(  0, 184, 206);
            m_pesgo.PeColor.SubsetColors[14] = Color.FromArgb(  0, 170, 205);
            m_pesgo.PeColor.SubsetColors[13] = Color.FromArgb(  0, 156, 204);
            m_pesgo.PeColor.SubsetColors[12] = Color.FromArgb(  0, 142, 203);
            m_pesgo.PeColor.SubsetColors[11] = Color.FromArgb(  0, 128, 202);
            m_pesgo.PeColor.SubsetColors[10] = Color.FromArgb(  0, 115, 201);
            m_pesgo.PeColor.SubsetColors[9] = Color.FromArgb(0, 101, 200);
            m_pesgo.PeColor.SubsetColors[8] = Color.FromArgb(0, 88, 199);
            m_pesgo.PeColor.SubsetColors[7] = Color.FromArgb(0, 75, 198);
            m_pesgo.PeColor.SubsetColors[6] = Color.FromArgb(0, 62, 197);
            m_pesgo.PeColor.SubsetColors[5] = Color.FromArgb(0, 49, 196);
            m_pesgo.PeColor.SubsetColors[4] = Color.FromArgb(0, 36, 195);
            m_pesgo.PeColor.SubsetColors[3] = Color.FromArgb(0, 23, 194);
            m_pesgo.PeColor.SubsetColors[2] = Color.FromArgb(0, 10, 193);
            m_pesgo.PeColor.SubsetColors[1] = Color.FromArgb(0, 0, 192);
            m_pesgo.PeColor.SubsetColors[0] = Color.FromArgb(13, 0, 191);

/*x*/   m_pesgo.PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.MinMax;
/*x*/   m_pesgo.PeGrid.Configure.ManualMinZ = MIN_VAL_HEATMAP;
/*x*/   m_pesgo.PeGrid.Configure.ManualMaxZ = MAX_VAL_HEATMAP;
/*x*/   m_pesgo.PeLegend.ContourStyle = true;
/*x*/   m_pesgo.PePlot.Option.GraphDataLabels = true;
        
            m_pesgo.PeConfigure.BorderTypes = TABorder.SingleLine;                 // border around entire graph
            m_pesgo.PePlot.Allow.ContourColors     = true;                                                              /* Colour the Contour Regions                */
            m_pesgo.PePlot.Allow.ContourLines      = true;                                                              /* Draw lines to show contour boundaries    */
            // Contour colours and lines are enabled and contour plotting is selected, so rows of
            // data appear as filled regions with boundary lines.
            m_pesgo.PePlot.Method                  = SGraphPlottingMethod.ContourColors;
            m_pesgo.PeLegend.Location              = LegendLocation.Right;

            /* label for mark above Contour color key on Legend */
            m_pesgo.PeString.ContourLabels[0] = "";
            
            m_pesgo.PeGrid.InFront = true;

/*x*/           m_pesgo.PeGrid.LineControl = GridLineControl.None;

            /*--- Common Formating in this Chapter ---*/
 /*x*/   m_pesgo.PePlot.Allow.Line = false;
 /*x*/   m_pesgo.PePlot.Allow.Point = false;
 /*x*/   m_pesgo.PePlot.Allow.Bar = false;
 /*x*/   m_pesgo.PePlot.Allow.Area = false;
 /*x*/   m_pesgo.PePlot.Allow.Spline = false;
 /*x*/   m_pesgo.PePlot.Allow.PointsPlusLine = false;
 /*x*/   m_pesgo.PePlot.Allow.PointsPlusSpline = false;
 /*x*/   m_pesgo.PePlot.Allow.BestFitCurve = false;
 /*x*/   m_pesgo.PePlot.Allow.BestFitLine = false;
 /*x*/   m_pesgo.PePlot.Allow.Stick = false;
 /*x*/   m_pesgo.PeGrid.Option.InvertedYAxis = true;
 /*x*/   m_pesgo.PeGrid.Configure.AutoMinMaxPadding = 0;
 /*x*/   m_pesgo.PeUserInterface.Scrollbar.ScrollingVertZoom   = false;
/*x*/   m_pesgo.PeUserInterface.Scrollbar.ScrollingHorzZoom   = false;

            /* Cursor Prompting */
/*xx*/    pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);

            /* User Interface Configuration */
/*xx*/    pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            /* Common Formatting */
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);

            /* Font Sizes */
            pecommon.SetFonts();

/*xx*/   m_pesgo.PeGrid.WorkingAxis = 0;                                                                       // working with bottom wall X
/*xx*/   m_pesgo.PeGrid.Option.CustomGridNumbersY = true;
/*xx*/   m_pesgo.PeGrid.Option.CustomGridNumbersX = true;
        }
    }
}
