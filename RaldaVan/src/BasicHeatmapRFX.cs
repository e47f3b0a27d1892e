/*
 * Sets up a ProEssentials Pesgo chart control as a 64-level contour-color heatmap on top of the
 * trace chart base class. Heatmap rows are the control's subsets and columns are its points. The
 * two count properties write straight into the control and keep m_nTotalPoints equal to their
 * product. The constructor allocates three flat float buffers sized for the largest grid, plus a
 * history queue, and then applies the suggested grid size. CreateChart runs the shared trace setup
 * in the base class first. It then overrides the palette, z range, plot method and interaction
 * settings for the heatmap.
 */
using System;
using System.Drawing;
using CalvaTro;


namespace RaldaVan
{
    public class BasicHeatmapRFX : BasicTracesRFX
    {
        #region VARIABLES
        /// <summary>
        /// This is static, not const, and every constructor writes 14000 back into it. A change
        /// made through any instance is therefore shared by all of them and is undone as soon as
        /// another heatmap is built. The buffers read its value at construction time.
        /// </summary>
        public static int MAX_COLS = 14000;
        /// <summary>
        /// Each buffer holds MAX_ROWS * MAX_COLS = 250 * 14000 = 3,500,000 floats, which is about
        /// 14 MB per array and about 42 MB for all three.
        /// </summary>
        public const int MAX_ROWS = 250;

        /// <summary>
        /// The buffers are sized for the maximum grid, not for the current row and column counts.
        /// Changing CountTargetRows or CountTargetCols does not reallocate them.
        /// </summary>
        public float[] m_afMyXData;
        public float[] m_afMyYData;
        public float[] m_afMyZData;

        CalvaTro.CircQ m_CircQ; //to store the history

        /// <summary>
        /// CreateChart fills SubsetColors from index MIN_VAL_HEATMAP to index MAX_VAL_HEATMAP,
        /// which is 64 palette entries. It also fixes the z axis to that same 0..63 range.
        /// </summary>
        public const int MAX_VAL_HEATMAP     =    63;
        public const int MIN_VAL_HEATMAP     =    0;
        public const double SCALE_VAL_HEATMAP =    4;

        /// <summary>
        /// The two count setters and CreateChart keep this equal to Subsets * Points. For example,
        /// 120 rows by 2000 columns gives 240,000.
        /// </summary>
        public int     m_nTotalPoints;

        public float m_fHeatmapSliderScalingFactor = 1.0f; //This is to have different behaviour in the heatmap dependant on the horizontal scaling etc
        #endregion


        #region PROPERTIES
        /// <summary>
        /// The getter hands out the live array, not a copy. The setter swaps in the caller's array
        /// as the buffer this chart holds.
        /// </summary>
        public float[] MyXData
        {
            get { return m_afMyXData; }
            set { m_afMyXData = value; }
        }
        public float[] MyYData
        {
            get { return m_afMyYData; }
            set { m_afMyYData = value; }
        }
        public float[] MyZData
        {
            get { return m_afMyZData; }
            set { m_afMyZData = value; }
        }
        /// <summary>
        /// This is protected, so only this class and its subclasses can reach the history queue.
        /// </summary>
        protected CalvaTro.CircQ CircQData
        {
            get { return m_CircQ; }
            set { m_CircQ = value; }
        }

        //-------------------------------------
        public int CountTargetRows
        {
            get { return m_pesgo.PeData.Subsets; }
            // Rows map to the control's subsets. The total is recomputed from the control's
            // current Points value.
            set
            {
                m_pesgo.PeData.Subsets = value;
                m_nTotalPoints = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points;
            }
        }

        public int CountTargetCols
        {
            get { return m_pesgo.PeData.Points; }
            set
            {
                // Columns map to the control's points. The total is recomputed with the current
                // Subsets value.
                m_pesgo.PeData.Points = value;
                m_nTotalPoints = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points;
            }
        }

        public float HeatmapSliderScalingFactor
        {
            get { return m_fHeatmapSliderScalingFactor; }
            set { m_fHeatmapSliderScalingFactor = value; }
        }
        #endregion


        //-------------------------------------------
        public BasicHeatmapRFX
            (Gigasoft.ProEssentials.Pesgo pesgo, String strTitle, String strSubTitle, PeCommon.DefaultFontSize eDefaultFontSize,
            int iSuggestedNCols, int iSuggestedNRows)
            : base(pesgo, strTitle, strSubTitle, eDefaultFontSize)
        {
            m_fHeatmapSliderScalingFactor = 1.0f;
            MAX_COLS = 14000;
            // The base constructor has already run at this point. m_pesgo and pecommon therefore
            // exist before the count setters below write into the control.
            m_afMyXData = new float[MAX_ROWS * MAX_COLS];
            m_afMyYData = new float[MAX_ROWS * MAX_COLS];
            m_afMyZData = new float[MAX_ROWS * MAX_COLS];
            CircQData = new CircQ(MAX_ROWS); //our first allocation of memory
            // Rows are set before columns, so the first setter computes m_nTotalPoints with the
            // control's previous Points value. The second setter finishes with the correct
            // product. For example, 100 rows and 1500 columns end at 150,000. Neither value is
            // checked against MAX_ROWS or MAX_COLS.
            CountTargetRows = iSuggestedNRows;
            CountTargetCols = iSuggestedNCols;
        }

        //-------------------------------------------
        public override void CreateChart(SpectrumType eSpectrumType, ContourData eTypeOfData)
        {
            // This is recomputed because the base NSubsets and NDataPoints setters change the
            // control without updating this field.
            m_nTotalPoints = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points;

            // This calls the one-argument base overload. It sets TypeOfSpectrum, the x frequency
            // range, list-supplied subset labels and colors, and default data at the minimum dBm.
            // It also sets titles and style and allows ROI zooming. Everything below overrides
            // parts of that setup, so the order matters. The palette overwrites any list colors at
            // indices 0..63, and AllowNone replaces AllowROI.
            base.CreateChart(eSpectrumType);

            m_pesgo.PeGrid.Configure.ManualZAxisLine = 1.0;

            //Assign colors for the values in the z-axis.
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP] = System.Drawing.Color.FromArgb(255, 0, 0);
            // The palette runs from red at index 63 through orange and yellow to pure green at
            // index 32, then through cyan tones to (0,0,192) at index 1 and (13,0,191) at index 0.
            // For example, MAX_VAL_HEATMAP - 31 = 32 receives (0,223,0).
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 1] = System.Drawing.Color.FromArgb(253, 16, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 2] = System.Drawing.Color.FromArgb(252, 32, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 3] = System.Drawing.Color.FromArgb(251, 48, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 4] = System.Drawing.Color.FromArgb(250, 64, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 5] = System.Drawing.Color.FromArgb(249, 80, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 6] = System.Drawing.Color.FromArgb(248, 96, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 7] = System.Drawing.Color.FromArgb(247, 112, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 8] = System.Drawing.Color.FromArgb(246, 127, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 9] = System.Drawing.Color.FromArgb(245, 143, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 10] = System.Drawing.Color.FromArgb(244, 158, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 11] = System.Drawing.Color.FromArgb(243, 173, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 12] = System.Drawing.Color.FromArgb(242, 188, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 13] = System.Drawing.Color.FromArgb(241, 203, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 14] = System.Drawing.Color.FromArgb(240, 217, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 15] = System.Drawing.Color.FromArgb(239, 232, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 16] = System.Drawing.Color.FromArgb(230, 238, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 17] = System.Drawing.Color.FromArgb(214, 237, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 18] = System.Drawing.Color.FromArgb(197, 236, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 19] = System.Drawing.Color.FromArgb(181, 235, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 20] = System.Drawing.Color.FromArgb(165, 234, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 21] = System.Drawing.Color.FromArgb(150, 233, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 22] = System.Drawing.Color.FromArgb(134, 232, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 23] = System.Drawing.Color.FromArgb(118, 231, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 24] = System.Drawing.Color.FromArgb(103, 230, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 25] = System.Drawing.Color.FromArgb(88, 229, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 26] = System.Drawing.Color.FromArgb(72, 228, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 27] = System.Drawing.Color.FromArgb(57, 227, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 28] = System.Drawing.Color.FromArgb(42, 226, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 29] = System.Drawing.Color.FromArgb(28, 225, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 30] = System.Drawing.Color.FromArgb(13, 224, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 31] = System.Drawing.Color.FromArgb(0, 223, 0);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 32] = System.Drawing.Color.FromArgb(0, 222, 15);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 33] = System.Drawing.Color.FromArgb(0, 221, 29);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 34] = System.Drawing.Color.FromArgb(0, 220, 43);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 35] = System.Drawing.Color.FromArgb(0, 219, 57);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 36] = System.Drawing.Color.FromArgb(0, 218, 71);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 37] = System.Drawing.Color.FromArgb(0, 217, 85);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 38] = System.Drawing.Color.FromArgb(0, 216, 98);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 39] = System.Drawing.Color.FromArgb(0, 215, 112);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 40] = System.Drawing.Color.FromArgb(0, 214, 125);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 41] = System.Drawing.Color.FromArgb(0, 213, 138);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 42] = System.Drawing.Color.FromArgb(0, 212, 151);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 43] = System.Drawing.Color.FromArgb(0, 211, 164);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 44] = System.Drawing.Color.FromArgb(0, 210, 177);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 45] = System.Drawing.Color.FromArgb(0, 209, 190);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 46] = System.Drawing.Color.FromArgb(0, 208, 202);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 47] = System.Drawing.Color.FromArgb(0, 199, 207);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 48] = System.Drawing.Color.FromArgb(0, 184, 206);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 49] = System.Drawing.Color.FromArgb(0, 170, 205);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 50] = System.Drawing.Color.FromArgb(0, 156, 204);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 51] = System.Drawing.Color.FromArgb(0, 142, 203);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 52] = System.Drawing.Color.FromArgb(0, 128, 202);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 53] = System.Drawing.Color.FromArgb(0, 115, 201);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 54] = System.Drawing.Color.FromArgb(0, 101, 200);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 55] = System.Drawing.Color.FromArgb(0, 88, 199);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 56] = System.Drawing.Color.FromArgb(0, 75, 198);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 57] = System.Drawing.Color.FromArgb(0, 62, 197);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 58] = System.Drawing.Color.FromArgb(0, 49, 196);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 59] = System.Drawing.Color.FromArgb(0, 36, 195);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 60] = System.Drawing.Color.FromArgb(0, 23, 194);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 61] = System.Drawing.Color.FromArgb(0, 10, 193);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 62] = System.Drawing.Color.FromArgb(0, 0, 192);
            m_pesgo.PeColor.SubsetColors[MAX_VAL_HEATMAP - 63] = System.Drawing.Color.FromArgb(13, 0, 191);

            //For the legend - full scale range
            m_pesgo.PeGrid.Configure.ManualScaleControlZ = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
            // With a fixed 0..63 range, the legend and the colors do not rescale with the data.
            // The range matches the palette indices one for one.
            m_pesgo.PeGrid.Configure.ManualMinZ = MIN_VAL_HEATMAP;
            m_pesgo.PeGrid.Configure.ManualMaxZ = MAX_VAL_HEATMAP;


            m_pesgo.PeLegend.ContourStyle = true;
            m_pesgo.PePlot.Option.GraphDataLabels = true;

            m_pesgo.PeConfigure.BorderTypes = Gigasoft.ProEssentials.Enums.TABorder.SingleLine;
            m_pesgo.PePlot.Allow.ContourColors = true;
            m_pesgo.PePlot.Allow.ContourLines = true;
            // This selects the contour-color method that the two Allow flags above permit.
            m_pesgo.PePlot.Method = Gigasoft.ProEssentials.Enums.SGraphPlottingMethod.ContourColors;

            m_pesgo.PeLegend.Location = Gigasoft.ProEssentials.Enums.LegendLocation.Right;
            m_pesgo.PeString.ContourLabels[0] = ""; // Hack to get rid of a legend label with a color but no text next to it.
            m_pesgo.PeGrid.InFront = true;
            m_pesgo.PeGrid.LineControl = Gigasoft.ProEssentials.Enums.GridLineControl.NoGrid;

            // These turn off every other plot style, so only the contour methods enabled above
            // stay allowed.
            m_pesgo.PePlot.Allow.Line = false;
            m_pesgo.PePlot.Allow.Point = false;
            m_pesgo.PePlot.Allow.Bar = false;
            m_pesgo.PePlot.Allow.Area = false;
            m_pesgo.PePlot.Allow.Spline = false;
            m_pesgo.PePlot.Allow.PointsPlusLine = false;
            m_pesgo.PePlot.Allow.PointsPlusSpline = false;
            m_pesgo.PePlot.Allow.BestFitCurve = false;
            m_pesgo.PePlot.Allow.BestFitLine = false;
            m_pesgo.PePlot.Allow.Stick = false;
            m_pesgo.PeGrid.Option.InvertedYAxis = true;
            m_pesgo.PeGrid.Configure.AutoMinMaxPadding = 0; //pad max max
            // Scrollbar zooming is turned off to match the AllowNone interaction mode set below.
            m_pesgo.PeUserInterface.Scrollbar.ScrollingVertZoom = false;
            m_pesgo.PeUserInterface.Scrollbar.ScrollingHorzZoom = false;


            // These settings are reapplied after the base setup. AllowNone replaces the base
            // class's AllowROI. Quick style and fonts are set again after the palette and legend
            // changes.
            pecommon.SetCursorPrompting(false, Gigasoft.ProEssentials.Enums.CursorPromptLocation.ToolTip);
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);
            pecommon.SetFonts();

            // Axis 0 is selected as the working axis before custom grid numbers are turned on for
            // Y and X.
            m_pesgo.PeGrid.WorkingAxis = 0;
            m_pesgo.PeGrid.Option.CustomGridNumbersY = true;
            m_pesgo.PeGrid.Option.CustomGridNumbersX = true;
        }
    }
}
