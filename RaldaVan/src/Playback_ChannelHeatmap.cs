/*
 * Renders recorded playback scans as a channel heatmap and moves a horizontal history-tracker line
 * over it. The constructor and Recreate set the channel count and the point and subset sizes, then
 * CreateChart sets up the grid, the channel labels and the tracker offsets. UpdateData_Real asks
 * UpdateCircQHeatMap_I to expand each scan row between Playback.FirstScanHeatMap and
 * Playback.LastScanHeatMap into per-point values in CircQData. It then rescales those rows, fills
 * the X, Y and Z arrays, pushes them to the chart and redraws the labels. UpdateHistoryTracking
 * places the tracker from a given row or from the mouse, stores the chosen row, and shows the
 * elapsed time that row maps to.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Linq;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

using ControlsBRAVATIX;

namespace RaldaVan
{
    /// <summary>
    /// Playback version of the scanner heatmap: the data comes from Playback.ListOfCurrentScans
    /// rather than from live scans, and there is a tracker line for picking a scan row.
    /// </summary>
    public class Playback_ChannelHeatmap : Scanner_ChannelHeatmap
    {

        /// <summary>
        /// Static, so one last-tracked mouse point is shared by every instance.
        /// UpdateHistoryTracking reuses it when the mouse is not dragging and resets it to (0,0)
        /// when row 1 is requested.
        /// </summary>
        static Point m_ptLastMouseMoveWhileTracking = new Point(0,0);
        //-----------------------------
        const int PEP_faXDATA = 2135;
        const int PEP_faYDATA = 2900;
        const int PEP_faZDATA = 2140;
        //-----------------------------
        SimpleLine m_LineHistoryTracker;
        /// <summary>
        /// Scan row currently selected by the tracker, at least 1 whenever UpdateHistoryTracking
        /// reaches its assignment. GetTimeStampAssociatedWithHistoryTracking turns it into elapsed
        /// time.
        /// </summary>
        int m_iGraphHistoryTracker;
        bool m_bShowLineHistoryTracker;
        /// <summary>
        /// Length of the recording in seconds. It is divided by the scan count to get the seconds
        /// per scan row.
        /// </summary>
        int m_iTotalTimeInSecs;
        //-----------------------------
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
        //-----------------------------
        int m_iXOffsetLineHistoryTracker = 90;
        int m_iXOffsetFromRightBorder = 170;
        //-----------------------------
        public int PointsPerScan
        {
            // Read straight from the chart, so the value reflects whatever size the last
            // CreateChart set up.
            get { return base.PeData.Points; }
        }
        public int CountTargetRows
        {
            get { return base.PeData.Subsets; }
        }
        //-----------------------------
        public Playback_ChannelHeatmap(CalvaTro.ChartingMode eChartingMode)
            : base(eChartingMode)
        {
            // These fields must be set before CreateChart at the end of the constructor, because
            // CreateChart and the scaling it calls read NCHANNELS and MAX_FREQUENCIES.
            this.ThisChartingMode = eChartingMode;
            this.BRAVATIX_YAxisLabel = "Sweep";
            this.BRAVATIX_XAxisLabel = "Channel";
            this.NCHANNELS = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;
            //-----------------------------
            if (CalvaTro.DataGlobals.ThisApp == CalvaTro.WhichAppIsRunning.WifiGauge)
            {
                this.BRAVATIX_ChartTitle = "802.11 Adapter Heatmap View";
                this.BRAVATIX_ChartSubtitle = "% Optimal Throughput";
                this.BRAVATIX_XAxisLabel = "Wireless Device";
                this.BRAVATIX_YAxisLabel = "Scan";
                this.NCHANNELS = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;
            }
            //-----------------------------
            //-----------------------------
            MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
            BRAVATIX_NSubsets = 100;
            BRAVATIX_NDataPoints = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
            //-----------------------------
            CreateChart();
        }

        /// <summary>
        /// Applies only the properties that were given. Strings equal to "&lt;empty&gt;" in any
        /// letter case, and integers equal to PROP_NOT_SPECIFIED_INTEGER, keep the current values.
        /// The chart is rebuilt at the end.
        /// </summary>
        public override void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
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
                BRAVATIX_NDataPoints = MAX_FREQUENCIES = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }
            // Checked after PropNDataPoints and PropNSubsets, so a channel count overrides both.
            // The point count is recomputed from the channels, and the subsets are set to
            // MyPesgo.MAX_SWEEPS.
            if (props.PropNChannels != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NCHANNELS = props.PropNChannels;
                MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
                BRAVATIX_NSubsets = MyPesgo.MAX_SWEEPS;
                BRAVATIX_NDataPoints = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
            }
            CreateChart();
        }

        /// <summary>
        /// Hiding the chart also zeroes and disables the tracker line. Showing it re-enables the
        /// line, which is only drawn 4 wide when ShowLineHistoryTracker is set; otherwise it stays
        /// enabled at width 0.
        /// </summary>
        public bool IsVisible
        {
            get { return this.Visible; }
            set
            {
                this.Visible = value;
                LineHistoryTracker.Width = Width- m_iXOffsetFromRightBorder;

                if (this.Visible == false)
                {
                    LineHistoryTracker.LineWidth = 0.0f;
                    LineHistoryTracker.Enabled = false;
                    return;
                }
                
                if (ShowLineHistoryTracker == true)
                {
                    LineHistoryTracker.LineWidth = 4.0f;
                }
                else
                {
                    LineHistoryTracker.LineWidth = 0.0f;
                }

                LineHistoryTracker.Enabled = true;
            }
        }

        /// <summary>
        /// Elapsed time = tracker row × (TotalTimeInSecs / scan count), cut to whole seconds. For
        /// example, 600 s over 200 scans gives 3 s per row, so row 50 gives 150 s and "2 mins, 30
        /// secs". The result is written to the ref argument and also returned.
        /// </summary>
        public string GetTimeStampAssociatedWithHistoryTracking(ref string strTimeStamp)
        {
            double dInterval = ((double)TotalTimeInSecs) / ((double)Playback.ListOfCurrentScans.Count);
            TimeSpan t = TimeSpan.FromSeconds((int)(m_iGraphHistoryTracker * dInterval));
            string strReturnFunction = "";
            //...............
            if (t.Hours > 0)
            {
                strReturnFunction = string.Format("{0:##} hrs, {1:##} mins, {2:##} secs", t.Hours, t.Minutes, t.Seconds);
            }
            else if (t.Minutes > 0)
            {
                strReturnFunction = string.Format("{0:##} mins, {1:##} secs", t.Minutes, t.Seconds);
            }
            else if (t.Seconds > 0)
            {
                strReturnFunction = string.Format("{0:##} secs", t.Seconds);
            }
            else
            {
                strReturnFunction = "";
            }
            //...............
            strTimeStamp = strReturnFunction;
            //...............
            return strTimeStamp;
        }

        /// <summary>
        /// A value of iUseThisGraphPos of zero or more places the line at that graph row. A
        /// negative value uses the mouse: the live cursor when dragging, otherwise the last stored
        /// point. Early returns skip the row and timestamp update, but the finally block still
        /// resizes and refreshes the line.
        /// </summary>
        public void UpdateHistoryTracking(bool bIsMouseDragging,int iUseThisGraphPos)
        {
            double dMouseX = 0.0;
            double dMouseY = 0.0;

            try
            {
                // Row 1 is treated as a restart, so a later non-drag call does not jump back to a
                // stale mouse point.
                if (iUseThisGraphPos == 1)
                {
                    m_ptLastMouseMoveWhileTracking = new Point(0,0);
                }

                if (iUseThisGraphPos >= 0)
                {
                    // Rows past the last displayed scan are ignored, and the tracker keeps its
                    // previous row.
                    if (iUseThisGraphPos > Playback.LastScanHeatMap)
                    {
                        return;
                    }

                    Point ptCalculated = new Point(0, 0);
                    // Converts graph point (0, row) to pixels. Only the Y coordinate is used; the
                    // X position is the fixed left offset. The +2 pixel nudge is applied the same
                    // way in all three placement paths.
                    PeCommon.ConvertCoordinates_GraphToPixel(this, ref ptCalculated, 0, iUseThisGraphPos);

                    m_LineHistoryTracker.Location = new Point(m_iXOffsetLineHistoryTracker, ptCalculated.Y + 2);

                    dMouseY = iUseThisGraphPos;
                }
                else
                {
                    // Valid band for mouse rows: below LastScanHeatMap - 0.3 and not below
                    // FirstScanHeatMap + 0.2. The margins keep the line off the top and bottom
                    // edges of the plotted rows.
                    double iTopMax = Playback.LastScanHeatMap - 0.3;
                    double iTopMin = -1.0;
                    double iBottomMax = Playback.FirstScanHeatMap + 0.2;

                    if (bIsMouseDragging == false)
                    {
                        PeCommon.ConvertCoordinates_PixelToGraph(this, m_ptLastMouseMoveWhileTracking, ref dMouseX, ref dMouseY);
                        if (dMouseY > iTopMax)
                        {
                            return;
                        }
                        if (dMouseY < iTopMin)
                        {
                            return;
                        }
                        if (dMouseY < iBottomMax)
                        {
                            return;
                        }

                        m_LineHistoryTracker.Location = new Point(m_iXOffsetLineHistoryTracker, m_ptLastMouseMoveWhileTracking.Y + 2);

                    }
                    else
                    {
                        // While dragging, rows at or below 0 are also rejected. Only a point that
                        // passes every check is stored for later non-drag calls.
                        PeCommon.ConvertCoordinates_PixelToGraph(this, this.PeUserInterface.Cursor.LastMouseMove, ref dMouseX, ref dMouseY);
                        if (dMouseY > iTopMax)
                        {
                            return;
                        }
                        if (dMouseY > 0)
                        {
                            if (dMouseY <= iTopMin)
                            {
                                return;
                            }
                            if (dMouseY < iBottomMax)
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }

                        m_ptLastMouseMoveWhileTracking = PeUserInterface.Cursor.LastMouseMove;

                        m_LineHistoryTracker.Location = new Point(m_iXOffsetLineHistoryTracker, PeUserInterface.Cursor.LastMouseMove.Y + 2);
                    }
                }

                // The graph Y value is cut to a whole row, with 1 as the floor. For example, 37.8
                // becomes 37, and an explicit row 0 becomes 1.
                m_iGraphHistoryTracker = (int)Math.Max(1.0, dMouseY);

                {
                    string sTimeStamp = "";
                    GetTimeStampAssociatedWithHistoryTracking(ref sTimeStamp);

                    // Shows the elapsed time for the chosen row through the chart's annotation
                    // grid coordinates.
                    Annotations ann = new Annotations(this);
                    string sTemp = string.Format("{0}", sTimeStamp);
                    ann.UpdateGridCoordinates(sTemp);
                }
            }
            finally
            {
                LineHistoryTracker.Width = Width - m_iXOffsetFromRightBorder;
                LineHistoryTracker.Refresh();
            }

            return;
        }

        //==============================================================================================
        protected void UpdateCircQHeatMap_I(int iFirstScanLine, int iLastScanLine)
        {
            try
            {
                int iTotalScans = 0;

                CircQData.Reset();

                // SENDS INDIVIDUAL SCAN ROWS TO CiclilcalDataBuffer
                foreach (int[] scanline in Playback.ListOfCurrentScans)
                {
                    if (iTotalScans >= iFirstScanLine)
                    {
                        float[] fDataY = new float[PeData.Points];
                        for (int col = 0; col < PeData.Points; col++)
                        {
                            fDataY[col] = 0.0f;
                        }

                        // Each channel's power fills its POINTS_PER_CHANNEL slots, but the first
                        // slot is forced to 0 as a gap between channels. For example, with 4
                        // points per channel, channel 2 occupies slots 8 to 11, slot 8 is 0 and
                        // slots 9 to 11 hold the power.
                        for (int iChannel = 0; iChannel < NCHANNELS; iChannel++)
                        {
                            {
                                float fChannelPower = Convert.ToSingle(scanline[iChannel]);

                                for (int iPointsPerChannel = 0; iPointsPerChannel < POINTS_PER_CHANNEL; iPointsPerChannel++)
                                {
                                    fDataY[(iChannel * POINTS_PER_CHANNEL) + (iPointsPerChannel)] = fChannelPower;

                                    if (iPointsPerChannel == 0)
                                    {
                                        fDataY[(iChannel * POINTS_PER_CHANNEL) + (iPointsPerChannel)] = 0.0f;
                                    }
                                }
                            }
                        }

                        CircQData.Add(fDataY);
                    }

                    // Checked after the row is added, so the row at iLastScanLine is included
                    // before the loop stops.
                    if (iTotalScans >= iLastScanLine)
                    {
                        break;
                    }
                    iTotalScans++;
                }
            }
            catch (Exception ex)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                return;
            }
            return;
        }

        public override bool UpdateData_Real()
        {
            // Returns false if the control is disposed or if anything throws, after logging;
            // returns true once the data arrays have been pushed and the labels redrawn.
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, Playback.FirstScanHeatMap + MIN_YVALUE_ANNOTATIONS, Playback.LastScanHeatMap);

            Object[] myDataObjectArray = null;
            float[] MyScanRowData = new float[MAX_FREQUENCIES];

            try
            {
                if (IsDisposed == true)
                {
                    return false;
                }

                int iScanRow;
                int iPointsOnGraph;
                int iTotalScans;

                double OurXMin = base.PeGrid.Configure.ManualMinX;
                double OurXMax = base.PeGrid.Configure.ManualMaxX;
                // Width of one data point in X units. For example, an X range of 0 to 300 with 60
                // points gives 5 per point.
                double RangeOfX = (double)(OurXMax - OurXMin) / (double)PeData.Points;

                // Shift that centres the cells under the channel labels. The counts listed use
                // 6.3% of the X range, except 19 channels, which use 2%. Other counts keep the
                // 6.3% starting value. For example, a 0 to 300 range gives (int)18.9 = 18.
                int iXOffsetToCenterChannel=(int)(OurXMin + ((OurXMax - OurXMin) * 0.063));
                switch (NCHANNELS)
                {
                    case 5:
                        {
                            iXOffsetToCenterChannel = (int)(OurXMin + ((OurXMax - OurXMin) * 0.063));
                        }
                        break;
                    case 11:
                        {
                            iXOffsetToCenterChannel = (int)(OurXMin + ((OurXMax - OurXMin) * 0.063));
                        }
                        break;
                    case 13:
                        {
                            iXOffsetToCenterChannel = (int)(OurXMin + ((OurXMax - OurXMin) * 0.063));
                        }
                        break;
                    case 14:
                        {
                            iXOffsetToCenterChannel = (int)(OurXMin + ((OurXMax - OurXMin) * 0.063));
                        }
                        break;
                    case 19:
                        {
                            iXOffsetToCenterChannel = (int)(OurXMin + ((OurXMax - OurXMin) * 0.02));
                        }
                        break;
                    case 12:
                        break;
                    default:
                        break;
                }

                // The bottom is set 9 rows below the first scan, which leaves space for the
                // channel labels that DrawChannelAnnotations places 8 rows below it.
                base.PeGrid.Configure.ManualMinY = Playback.FirstScanHeatMap - 9;
                base.PeGrid.Configure.ManualMaxY = Playback.LastScanHeatMap;

                UpdateCircQHeatMap_I(Playback.FirstScanHeatMap, Playback.LastScanHeatMap);
                myDataObjectArray = CircQData.GetSamples();
                MyScanRowData = (float[])myDataObjectArray[0];

                //----------------
                
                iPointsOnGraph = Playback.FirstScanHeatMap;
                int j = 0;
                iTotalScans = 0;

                // The upper bound is exclusive, so the buffer's row for LastScanHeatMap is not
                // plotted. The loop also stops at the first missing sample.
                for (iScanRow = Playback.FirstScanHeatMap; iScanRow < Playback.LastScanHeatMap; iScanRow++)
                {
                    iPointsOnGraph++;

                    if (myDataObjectArray[iScanRow - Playback.FirstScanHeatMap] == null)
                    {
                        break;
                    }

                    ((float[])myDataObjectArray[iScanRow - Playback.FirstScanHeatMap]).CopyTo(MyScanRowData, 0);

                    // Rescaling works on a clone, so the buffered row keeps its raw values.
                    // WifiGauge scales to a ceiling of 100 (percent throughput); the other apps
                    // use 255.
                    float[] testScanRow = (float[])MyScanRowData.Clone();
                    if (CalvaTro.DataGlobals.ThisApp ==  WhichAppIsRunning.WifiGauge)
                    {
                        PeCommon.RescaleScanRowForHeatmapChartF((ChartingMode)ThisChartingMode,
                            HeatmapSliderScalingFactor,
                            100.0f,
                            ref testScanRow,
                            (NCHANNELS + 1) * POINTS_PER_CHANNEL);
                    }
                    else
                    {
                        PeCommon.RescaleScanRowForHeatmapChartF((ChartingMode)ThisChartingMode,
                            HeatmapSliderScalingFactor,
                            255.0f,
                            ref testScanRow,
                            (NCHANNELS + 1) * POINTS_PER_CHANNEL);
                    }


                    // Each plotted row writes PeData.Points consecutive entries starting at
                    // iTotalScans × Points. X holds the shifted point position, Y the rescaled
                    // value, and Z the 1-based scan row number. For example, point 10 with 5 units
                    // per point and an offset of 18 gets X = 68.
                    for (int iPoint = 0; iPoint < PeData.Points; iPoint++)
                    {
                        j = (iTotalScans * PeData.Points) + iPoint;
                        MyXData[j] = (float)(OurXMin + (iPoint * RangeOfX)) + iXOffsetToCenterChannel;
                        MyYData[j] = testScanRow[iPoint];
                        MyZData[j] = iScanRow + 1f;
                        j++;
                    }
                    iTotalScans++;
                }
                // The whole Subsets × Points arrays are sent, so entries beyond the plotted rows
                // keep whatever they held before.
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, PEP_faXDATA, MyXData, PeData.Subsets * PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyYData, PeData.Subsets * PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, PEP_faZDATA, MyZData, PeData.Subsets * PeData.Points);
                DrawChannelAnnotations(NCHANNELS);
            }
            catch (Exception ex)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Puts one white text label per channel, with no symbol, at 8 rows below the first scan.
        /// The X positions are a start value plus a fixed spacing, both scaled from the current X
        /// range.
        /// </summary>
        public override void DrawChannelAnnotations(int iNChannels)
        {           
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, Playback.FirstScanHeatMap + MIN_YVALUE_ANNOTATIONS, Playback.LastScanHeatMap);
            
            double OurXMin = base.PeGrid.Configure.ManualMinX;
            double OurXMax = base.PeGrid.Configure.ManualMaxX;

            PeFont.GraphAnnotationTextSize = 100;

            int iOurAnnotationX = 0;
            int iXOffset = 0;

            // For example, 11 channels on an X range of 0 to 1000 start at 99 with a spacing of
            // (int)(1000 / 11.50853) = 86, so the third channel sits at 271. For 12 channels or
            // other counts both values stay 0, and every label lands at X = 0.
            switch (iNChannels)
            {
                case 5:
                    {
                        iOurAnnotationX = (int)(OurXMin + ((OurXMax - OurXMin) * 0.099));
                        iXOffset = (int)((OurXMax - OurXMin) / ((iNChannels) * 1.04623));
                    }
                    break;
                case 11:
                    {
                        iOurAnnotationX = (int)(OurXMin + ((OurXMax - OurXMin) * 0.099));
                        iXOffset = (int)((OurXMax - OurXMin) / ((iNChannels) * 1.04623));
                    }
                    break;
                case 13:
                    {
                        iOurAnnotationX = (int)(OurXMin + ((OurXMax - OurXMin) * 0.099));
                        iXOffset = (int)((OurXMax - OurXMin) / ((iNChannels) * 1.04623));
                    }
                    break;
                case 14:
                    {
                        iOurAnnotationX = (int)(OurXMin + ((OurXMax - OurXMin) * 0.099));
                        iXOffset = (int)((OurXMax - OurXMin) / ((iNChannels) * 0.9748));
                    }
                    break;
                case 19:
                    {
                        iOurAnnotationX = (int)(OurXMin + ((OurXMax - OurXMin) * 0.045));
                        iXOffset = (int)((OurXMax - OurXMin) / ((iNChannels) * 0.98));
                    }
                    break;
                case 12:
                    break;
                default:
                    break;
            }
            for (int iChannel = 0; iChannel < iNChannels; iChannel++)
            {
                base.PeAnnotation.Graph.X[iChannel] = iOurAnnotationX + (iChannel * iXOffset);
                base.PeAnnotation.Graph.Y[iChannel] = Playback.FirstScanHeatMap - 8;
                base.PeAnnotation.Graph.Type[iChannel] = System.Convert.ToInt32(GraphAnnotationType.NoSymbol);
                base.PeAnnotation.Graph.Color[iChannel] = Color.FromArgb(255, 255, 255);

                // In 5 GHz-only mode with more than 14 channels, each label is taken from the 5
                // GHz channel table by index. All other cases show 1-based channel numbers.
                if (ThisChartingMode == ChartingMode.eChannelHeatmap_5xOnly)
                {
                    if (iNChannels > 14)
                    {
                        base.PeAnnotation.Graph.Text[iChannel] = Scanner_ChannelHeatmap.s_aiAvailabelChannels_5x[iChannel].ToString();
                    }
                    else
                    {
                        base.PeAnnotation.Graph.Text[iChannel] = (iChannel + 1).ToString();
                    }
                }
                else if (ThisChartingMode == ChartingMode.eChannelHeatmap_5xOnly)
                {
                    base.PeAnnotation.Graph.Text[iChannel] = (iChannel + 1).ToString();
                }
                else
                {
                    base.PeAnnotation.Graph.Text[iChannel] = (iChannel + 1).ToString();
                }
            }
        }


        /// <summary>
        /// Does nothing once the control is disposed. Otherwise it builds the common chart and sets
        /// the X range to 0 to MAX_FREQUENCIES. It clears the old label texts before redrawing
        /// them, so labels from an earlier channel count do not remain.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed == true)
            {
                return;
            }

            CreateChartCommon_I();
            
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, MAX_FREQUENCIES);
            for (int iChannel = 0; iChannel < NCHANNELS; iChannel++)
            {
                base.PeAnnotation.Graph.Text[iChannel] = "";
            }
            DrawChannelAnnotations(NCHANNELS);

            // Pixel offsets of the tracker line for each known channel count. For 12 channels or
            // other counts, the current values are kept.
            switch (NCHANNELS)
            {
                case 5:
                    {
                        m_iXOffsetLineHistoryTracker = 115;
                        m_iXOffsetFromRightBorder = 170;
                    }
                    break;
                case 11:
                    {
                        m_iXOffsetLineHistoryTracker = 115;
                        m_iXOffsetFromRightBorder = 170;
                    }
                    break;
                case 13:
                    {
                        m_iXOffsetLineHistoryTracker = 115;
                        m_iXOffsetFromRightBorder = 170;
                    }
                    break;
                case 14:
                    {
                        m_iXOffsetLineHistoryTracker = 90;
                        m_iXOffsetFromRightBorder = 170;
                    }
                    break;
                case 19:
                    {
                        m_iXOffsetLineHistoryTracker = 80;
                        m_iXOffsetFromRightBorder = 165;
                    }
                    break;
                case 12:
                    break;
                default:
                    break;
            }

            base.PeGrid.WorkingAxis = 0;
            base.PeGrid.Option.CustomGridNumbersY = true;
            base.PeGrid.Option.CustomGridNumbersX = true;

            // The chart starts with zeroed data. Real rows appear only after UpdateData_Real runs.
            UpdateData_Zero();
        }

    }
}
