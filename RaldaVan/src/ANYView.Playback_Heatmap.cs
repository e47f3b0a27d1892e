/*
 * Draws recorded scans as a heatmap in which each chart row is one scan, each column one frequency
 * bin, and the Z value the scan's rescaled signal strength. UpdateData_Real walks
 * Playback.ListOfCurrentScansForHeatmap, keeps only the scans from FirstScanHeatMap up to
 * LastScanHeatMap, and writes them row by row into the chart arrays. A SimpleLine serves as a
 * horizontal history tracker. UpdateHistoryTracking moves it from a mouse drag, from the last
 * stored drag point or from a given row, records the chosen row, and shows the matching elapsed
 * time as a grid annotation. That line must be assigned through LineHistoryTracker before
 * IsVisible, RefreshHistoryTracker or UpdateHistoryTracking are used, since each of them
 * dereferences it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ControlsBRAVATIX;
using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using Helpers = CalvaTro.Helpers;

namespace RaldaVan
{
    public class Playback_SpectrumHeatmap2 : Sleuth_SpectrumHeatmap2
    {
        /// <summary>
        /// Property ids handed to Api.PEvset. UpdateData_Real sends MyYData under the Z id and
        /// MyZData under the Y id, so the chart's Y is the scan row and its Z the signal value.
        /// </summary>
        private const int PEP_faXDATA = 2135;
        private const int PEP_faYDATA = 2140;
        private const int PEP_faZDATA = 2900;

        /// <summary>
        /// Static, so the last accepted drag point is shared by every heatmap instance.
        /// UpdateHistoryTracking replays it when not dragging and resets it to (0, 0) when given
        /// row 1.
        /// </summary>
        private static Point m_ptLastMouseMoveWhileTracking = new Point(0, 0);
        private SimpleLine m_LineHistoryTracker;
        /// <summary>
        /// Row chosen by the last history tracking, kept at 1 or more there.
        /// GetTimeStampAssociatedWithHistoryTracking turns it into elapsed time.
        /// </summary>
        private int m_iGraphHistoryTracker;
        /// <summary>
        /// The tracker line sits 48 pixels from the left. Its width is recomputed as Width - 65 in
        /// IsVisible, in RefreshHistoryTracker and after every UpdateHistoryTracking call.
        /// </summary>
        private int m_iXOffsetLineHistoryTracker = 48;
        private int m_iXOffsetFromRightBorder = 65;
        private bool m_bShowLineHistoryTracker;
        private int m_iTotalTimeInSecs;

        public SimpleLine LineHistoryTracker
        {
            get { return m_LineHistoryTracker; }
            set { m_LineHistoryTracker = value; }
        }
        public int HistoryTracker
        {
            get { return m_iGraphHistoryTracker; }
            set { m_iGraphHistoryTracker = value; }
        }
        public bool ShowLineHistoryTracker
        {
            get { return m_bShowLineHistoryTracker; }
            set { m_bShowLineHistoryTracker = value; }
        }
        /// <summary>
        /// PointsPerScan and CountTargetCols both read the chart's point count, and setting
        /// CountTargetCols changes that count directly.
        /// </summary>
        public int PointsPerScan
        {
            get { return PeData.Points; }
        }
        public int TargetRows
        {
            get { return PeData.Subsets; }
        }
        public int CountTargetCols
        {
            get { return PeData.Points; }
            set { PeData.Points = value; }
        }

        public void RefreshHistoryTracker()
        {
            m_LineHistoryTracker.Width = Width - m_iXOffsetFromRightBorder;
            m_LineHistoryTracker.Refresh();
        }
        public int TotalTimeInSecs
        {
            get { return m_iTotalTimeInSecs; }
            set { m_iTotalTimeInSecs = value; }
        }

        public Playback_SpectrumHeatmap2(ChartingMode eChartingMode)
            : base(eChartingMode)
        {
            ThisChartingMode = eChartingMode;
            HistoryTracker = 0;
            ShowLineHistoryTracker = false;
            int scanSpeed = 0;
            // SuggestedCountTargetCols decides the column count, which is then copied into
            // BRAVATIX_NDataPoints and MAX_FREQUENCIES so all three agree.
            CountTargetCols = Helpers.SuggestedCountTargetCols(ref scanSpeed);
            PeData.Points = BRAVATIX_NDataPoints = MAX_FREQUENCIES = CountTargetCols;
            // The heatmap has 100 rows (subsets), which is also the row count each UpdateData_Real
            // call sends to the chart.
            PeData.Subsets = BRAVATIX_NSubsets = MyPesgo.MAX_SWEEPS = 100;

            // This factor is passed to RescaleScanRowForHeatmapChartF for every scan row. WavePlus
            // devices use 3 instead of 1.44.
            HeatmapSliderScalingFactor = (float)1.44;

            if (DataGlobals.TypeOfHomeRFDevice == TypeOfWirelessDevice.WavePlus)
            {
                HeatmapSliderScalingFactor = (float)3;
            }

            CreateChart();
        }

        // REF: Sleuth_SpectrumHeatmap2
        public override void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                // A new point count updates the chart, BRAVATIX_NDataPoints and MAX_FREQUENCIES
                // together. A new subset count below is stored only in BRAVATIX_NSubsets.
                PeData.Points = BRAVATIX_NDataPoints = MAX_FREQUENCIES = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }
            CreateChart();
        }
        public bool IsVisible
        {
            set
            {
                Visible = value;

                // LineHistoryTracker calculations
                m_LineHistoryTracker.Width = Width - m_iXOffsetFromRightBorder;
                // Hiding the chart disables the line and gives it zero width. When visible, the
                // line is enabled but drawn 4 wide only if ShowLineHistoryTracker is set, and zero
                // wide otherwise.
                if (false == Visible)
                {
                    m_LineHistoryTracker.LineWidth = 0;
                    m_LineHistoryTracker.Enabled = false;
                }
                else
                {
                    if (true == ShowLineHistoryTracker)
                    {
                        m_LineHistoryTracker.LineWidth = 4;
                    }
                    else
                    {
                        m_LineHistoryTracker.LineWidth = 0;
                    }

                    m_LineHistoryTracker.Enabled = true;
                }
            }
            get { return Visible; }
        }

        /// <summary>
        /// Elapsed time is taken as evenly spread over the recorded scans. With 600 s and 300 scans
        /// each line is 2 s, so a tracker row of 15 gives 30 s.
        /// </summary>
        public string GetTimeStampAssociatedWithHistoryTracking(ref string strTimeStamp)
        {
            // An empty ListOfCurrentScans makes this divide by zero. The result is then infinity
            // or NaN, and TimeSpan.FromSeconds on the cast value is not meaningful.
            double dSecsPerLine = (double)TotalTimeInSecs / Playback.ListOfCurrentScans.Count;
            // Row times seconds per line is truncated to whole seconds; for example, row 7 at 1.5
            // s per line gives 10.5, which becomes 10 s.
            TimeSpan ts = TimeSpan.FromSeconds((int)(m_iGraphHistoryTracker * dSecsPerLine));

            string strResult = "";
            // Only the largest non-zero units are spelled out. 3725 s gives "1 hrs, 2 mins, 5
            // secs", 125 s gives "2 mins, 5 secs", 30 s gives "30 secs", and 0 s gives an empty
            // string.
            if (ts.Hours > 0)
            {
                strResult = string.Format("{0:0} hrs, {1:0} mins, {2:0} secs", ts.Hours, ts.Minutes, ts.Seconds);
            }
            else if (ts.Minutes > 0)
            {
                strResult = string.Format("{0:0} mins, {1:0} secs", ts.Minutes, ts.Seconds);
            }
            else if (ts.Seconds > 0)
            {
                strResult = string.Format("{0:##} secs", ts.Seconds);
            }
            else
            {
                strResult = "";
            }
            // The same text is written into the ref argument and returned.
            strTimeStamp = strResult;
            return strTimeStamp;
        }
        public void UpdateGridCoordTimestampAnnotation()
        {
            double dMouseX = 0; // Value within combined graph to update, based on mouse location
            double dMouseY = 0; // Value within combined graph to update, based on mouse location
            // Unlike UpdateHistoryTracking, this uses the current cursor row directly and leaves
            // HistoryTracker unchanged. The row is truncated to an int before scaling by seconds
            // per line, and the same division by the scan count applies.
            PeCommon.ConvertCoordinates_PixelToGraph(this, PeUserInterface.Cursor.LastMouseMove, ref dMouseX, ref dMouseY);

            double dSecsPerLine = (double)TotalTimeInSecs / Playback.ListOfCurrentScans.Count;
            TimeSpan ts = TimeSpan.FromSeconds((int)((int)dMouseY * dSecsPerLine));

            string strResult = "";
            if (ts.Hours > 0)
            {
                strResult = string.Format("{0:0} hrs, {1:0} mins, {2:0} secs", ts.Hours, ts.Minutes, ts.Seconds);
            }
            else if (ts.Minutes > 0)
            {
                strResult = string.Format("{0:0} mins, {1:0} secs", ts.Minutes, ts.Seconds);
            }
            else if (ts.Seconds > 0)
            {
                strResult = string.Format("{0:##} secs", ts.Seconds);
            }
            else
            {
                strResult = "";
            }
            string strLine = strResult;

            // The formatted time, which may be empty, replaces the grid coordinate annotation
            // text.
            Annotations PGAnnotate = new Annotations(this);
            PGAnnotate.UpdateGridCoordinates(strLine);
        }

        ///<summary>
        /// We provide a 2nd argument of iUseThisGraphPos
        /// Value -1: Ignore this argument, use mouse coords
        /// Value 0: Programmatically update, use argument supplied
        ///</summary>
        public void UpdateHistoryTracking(bool bIsMouseDragging, int iUseThisGraphPos)
        {
            double dMouseX = 0, dMouseY = 0;
            try
            {
                // Any non-negative iUseThisGraphPos is used as the row to show, and negative
                // values use the mouse. A value of 1 also clears the stored drag point, so a later
                // non-dragging call starts from (0, 0).
                if (iUseThisGraphPos == 1)
                {
                    Playback_SpectrumHeatmap2.m_ptLastMouseMoveWhileTracking = new Point(0, 0);
                }

                if (iUseThisGraphPos >= 0)
                {
                    // Use the following as it has been provided
                    if (iUseThisGraphPos > Playback.LastScanHeatMap)
                    {
                        // Rows past the last displayed scan are ignored, though the finally block
                        // still resizes and refreshes the line.
                        return;
                    }

                    Point ptMouseCenter = new Point(0, 0); // "Center" not quite correct. It's the "Y Center" only to determine the Editbox Y placement.
                    // The graph row is converted to a pixel position, and the line is placed 2
                    // pixels below it at the fixed left offset.
                    PeCommon.ConvertCoordinates_GraphToPixel(this, ref ptMouseCenter, 0.0, iUseThisGraphPos);
                    LineHistoryTracker.Location = new Point(m_iXOffsetLineHistoryTracker, (int)(ptMouseCenter.Y + 2));

                    dMouseY = iUseThisGraphPos;
                }
                else
                {
                    // Mouse rows are accepted only between FirstScanHeatMap + 0.2 and
                    // LastScanHeatMap - 2. With First 0 and Last 100, a drag at 50.3 is accepted,
                    // while 99 or 0.1 return without moving the line.
                    const double dFirstBuffer = 2;
                    double dIntendedMaxY = Playback.LastScanHeatMap - dFirstBuffer;
                    const double dSecondBuffer = -1;
                    double dIntendedMinY = dSecondBuffer;
                    double dIntendedMinYForTimeStamp = Playback.FirstScanHeatMap + 0.2; // x Here means you have to click BELOW that number in the graph.
                    if (false == bIsMouseDragging)
                    {
                        // Not dragging means we were programmatically asked to animate the Y-History Slider

                        // At this point, ptLastMouseMoveWhileTracking contains the earliest location
                        PeCommon.ConvertCoordinates_PixelToGraph(this, Playback_SpectrumHeatmap2.m_ptLastMouseMoveWhileTracking, ref dMouseX, ref dMouseY);

                        // The replayed point goes through the same range checks as a drag. An
                        // accepted replay places the line from the stored pixel Y but does not
                        // store the point again.
                        if (dMouseY > dIntendedMaxY)
                        {
                            return;
                        }
                        else if (dMouseY < dIntendedMinY)
                        {
                            return;
                        }
                        else if (dMouseY < dIntendedMinYForTimeStamp)
                        {
                            return;
                        }
                        else
                        {
                            LineHistoryTracker.Location = new Point(m_iXOffsetLineHistoryTracker, (int)(Playback_SpectrumHeatmap2.m_ptLastMouseMoveWhileTracking.Y + 2));
                        }
                    }
                    else
                    {
                        // Dragging means we use where they are mouse dragging
                        PeCommon.ConvertCoordinates_PixelToGraph(this, PeUserInterface.Cursor.LastMouseMove, ref dMouseX, ref dMouseY);

                        // We do the "dMouseY" only, because that's what we'll display in the textbox.
                        // Figure out HistoryTracker Variable, that'll inform us where to go back to.
                        if (dMouseY > dIntendedMaxY)
                        {
                            return;
                        }
                        else if ((dMouseY <= 0) || (dMouseY <= dIntendedMinY))
                        {
                            return;
                        }
                        else if (dMouseY < dIntendedMinYForTimeStamp)
                        {
                            return;
                        }
                        else
                        {
                            // All good, let's save this value
                            Playback_SpectrumHeatmap2.m_ptLastMouseMoveWhileTracking = PeUserInterface.Cursor.LastMouseMove;
                            // The point stored just above is what a later non-dragging call
                            // replays. The line is drawn 2 pixels below the cursor.
                            LineHistoryTracker.Location = new Point(m_iXOffsetLineHistoryTracker, PeUserInterface.Cursor.LastMouseMove.Y + 2);
                        }
                    }
                }

                // The row is truncated and held at 1 or more before being turned into elapsed
                // time, so 15.7 becomes 15 and 0.5 becomes 1.
                m_iGraphHistoryTracker = Math.Max(1, (int)dMouseY);

                string strTimeStamp = "";
                GetTimeStampAssociatedWithHistoryTracking(ref strTimeStamp);

                // The elapsed-time text replaces the grid coordinate annotation, and an empty
                // string is passed through as is.
                Annotations PGAnnotate = new Annotations(this);
                string strLine = String.Format("{0}", strTimeStamp);
                PGAnnotate.UpdateGridCoordinates(strLine);
            }
            finally
            {
                // This runs on every exit, including the early returns, so the line always matches
                // the current control width and is redrawn.
                m_LineHistoryTracker.Width = Width - m_iXOffsetFromRightBorder;
                LineHistoryTracker.Refresh();
            }
        }

        public override bool UpdateData_Real()
        {
            // The buffer is sized for the whole chart, though each scan only fills its first
            // PeData.Points entries.
            float[] RowData = new float[PeData.Subsets * PeData.Points];
            try
            {
                if (IsDisposed)
                {
                    return false;
                }
                if (CircQData == null)
                {
                    return false;
                }

                pecommon.SetXScalingMode(ManualScaleControl.MinMax, (double)Playback.SpectrumTrace_StartFrequency, (double)Playback.SpectrumTrace_EndFrequency);
                // The Y range follows the selected scans, replacing the fixed 0 to 100 range that
                // CreateChart sets.
                pecommon.SetYScalingMode(ManualScaleControl.MinMax, (double)Playback.FirstScanHeatMap, (double)Playback.LastScanHeatMap);

                int ind = 0;
                
                int RawSigsInd = -1;                                // Will increment to indicate how far down the heatmap we've progressed
                int LastScanPos = 0;                                // What's the last position we've put data into the heatmap value

                // RawSigsInd is the scan's position in the list and LastScanPos the next chart row
                // to fill. With FirstScanHeatMap 10 and LastScanHeatMap 20, scans 10 to 19 fill
                // rows 0 to 9.
                foreach (int[] RawSigsScan in Playback.ListOfCurrentScansForHeatmap)
                {
                    RawSigsInd++;
                    
                    // Stop once past the last scan selected by the user.
                    if (RawSigsInd >= Playback.LastScanHeatMap)
                    {
                        break;
                    }

                    // Only scans before FirstScanHeatMap reach this continue, since later ones
                    // already left the loop above. Each scan that gets past here must hold at
                    // least PeData.Points values.
                    if ((RawSigsInd < Playback.FirstScanHeatMap) || (RawSigsInd >= Playback.LastScanHeatMap))
                    {
                        // These scans fall outside the range selected by the user
                        continue;
                    }

                    for (int i = 0; i < PeData.Points; i++)
                    {
                        RowData[i] = (float)RawSigsScan[i];
                    }

                    // The row is rescaled in place from the charting mode, the slider factor and
                    // 255 before it is copied into the chart arrays.
                    PeCommon.RescaleScanRowForHeatmapChartF(this.ThisChartingMode, HeatmapSliderScalingFactor, 255, ref RowData, PeData.Points);

                    for (int i = 0; i < PeData.Points; i++)
                    {
                        long HzValToUse = Helpers.BinToHz_I(i, PeData.Points, (double)Playback.SpectrumTrace_StartFrequency, (double)Playback.SpectrumTrace_EndFrequency);
                        // The data is row-major: bin i of chart row r sits at r × PeData.Points +
                        // i, and its X is the bin's frequency in Hz.
                        ind = LastScanPos * PeData.Points + i;
                        MyXData[ind] = (float)HzValToUse;
                        // This reduces to RawSigsInd + 1, so scan 10 is plotted at row value 11.
                        MyZData[ind] = Playback.FirstScanHeatMap + (RawSigsInd - Playback.FirstScanHeatMap) + 1;
                        MyYData[ind] = RowData[i];
                    }
                    
                    LastScanPos += 1;
                }

                // This call writes only rows 0 to LastScanPos - 1, but the full Subsets × Points
                // arrays are sent.
                Api.PEvset(PeSpecial.HObject, PEP_faXDATA, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PEP_faZDATA, MyYData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyZData, PeData.Subsets * PeData.Points);
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }

        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            CreateChartCommon_I();

            // Frequencies are held in Hz and shown in MHz with at most one decimal, so 2412500000
            // gives "Start: 2412.5 MHz". The two parts are joined with "||".
            string str1 = "Start: " + string.Format("{0:#.#} MHz", Playback.SpectrumTrace_StartFrequency/1000000.0);
            string str2 = "Stop: " + string.Format("{0:#.#} MHz", Playback.SpectrumTrace_EndFrequency/1000000.0);
            PeString.MultiBottomTitles[0] = str1 + "||" + str2;
            PeString.MultiBottomTitles[1] = " ";

            pecommon.SetXScalingMode(ManualScaleControl.MinMax, (double)Playback.SpectrumTrace_StartFrequency, (double)Playback.SpectrumTrace_EndFrequency);
            // Y starts at 0 to 100 to match the 100 rows, and UpdateData_Real later narrows it to
            // the selected scans.
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, (double)0, (double)100);
            PeGrid.WorkingAxis = 0;
            PeGrid.Option.CustomGridNumbersY = true;
            PeGrid.Option.CustomGridNumbersX = true;
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);  // No zooming
            UpdateData_Zero();
        }
    } // end class Playback_SpectrumHeatmap2
} // end namespace
