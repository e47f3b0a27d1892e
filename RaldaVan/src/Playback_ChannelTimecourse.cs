/*
 * Draws a playback chart of per-channel (or per-device) values, one point per recorded scan in
 * Playback.ListOfCurrentScans, with a draggable vertical tracker line that marks a scan and shows
 * its elapsed time. The constructor and Recreate set titles, subset count and subset labels and
 * then call CreateChart, which rebuilds the base chart and zeroes its data. UpdateData_Real then
 * loads the scan list into flat X/Y arrays. UpdateHistoryTracking moves LineHistoryTracker from a
 * given graph position or from the mouse, stores the scan index in m_iGraphHistoryTracker, and
 * writes the matching time string as an annotation.
 */
namespace RaldaVan
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;

    using CalvaTro;
    using PelmeTec;
    using ControlsBRAVATIX;

    ///////////////
    // Playback
    ///////////////
    public class Playback_ChannelTimecourse : Scanner_ChannelTimecourse
    {
        /// <summary>
        /// Property ids handed to Api.PEvset in UpdateData_Real with the X and Y arrays.
        /// </summary>
        private const int PEP_faXDATA = 2135;
        private const int PEP_faYDATA = 2140;

        /// <summary>
        /// Vertical line laid over the chart; its Location.X marks the tracked scan and its Height
        /// is reset to the control height minus the scrollbar height after each move.
        /// </summary>
        private SimpleLine m_LineHistoryTracker;
        /// <summary>
        /// 1-based scan position under the tracker, never below 1 once UpdateHistoryTracking has
        /// run; used with TotalTimeInSecs to derive the time stamp.
        /// </summary>
        private int m_iGraphHistoryTracker;
        private bool m_bShowLineHistoryTracker;
        /// <summary>
        /// Length of the whole recording in seconds, spread evenly over the scans to turn a scan
        /// position into elapsed time.
        /// </summary>
        private int m_iTotalTimeInSecs;
        /// <summary>
        /// Real 5 GHz channel numbers used as subset labels when Recreate gets more than 14 subsets
        /// in CHANNEL_TIMECOURSE_5x mode; subset i is labelled with entry i.
        /// </summary>
        private static int[] s_aiAvailabelChannels_5x = new int[] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };

        /// <summary>
        /// Static, so every instance shares the last mouse point recorded while dragging; a
        /// non-drag update reuses it to put the tracker back in place.
        /// </summary>
        private static Point m_ptLastMouseMoveWhileTracking = new Point(0, 0);

        ///////////////////////////////////////////////////////////////////////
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
        ///////////////////////////////////////////////////////////////////////
        public void RefreshHistoryTracker()
        {
            LineHistoryTracker.Height =
                this.Height - SystemInformation.HorizontalScrollBarHeight;
            LineHistoryTracker.Refresh();
        }
        ///////////////////////////////////////////////////////////////////////
        public int TotalTimeInSecs
        {
            get { return m_iTotalTimeInSecs; }
            set { m_iTotalTimeInSecs = value; }
        }
        ///////////////////////////////////////////////////////////////////////
        public Playback_ChannelTimecourse() : base()
        {
            HistoryTracker = 0;
            ShowLineHistoryTracker = false;

            BRAVATIX_YAxisLabel = "Sum of Beacon Quality Percentages";
            BRAVATIX_XAxisLabel = "Scan #";
            BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            BRAVATIX_NDataPoints = 200;
            this.SubsetLabels.Clear();
            if (DataGlobals.ThisApp == WhichAppIsRunning.WifiGauge)
            {
                BRAVATIX_ChartTitle = "802.11 Adapter Timecourse View";
                BRAVATIX_ChartSubtitle = "% Optimal Throughput";
                BRAVATIX_XAxisLabel = "Scan #";
                BRAVATIX_YAxisLabel = "% Optimal Throughput";
                BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
                for (int i = 0; i < BRAVATIX_NSubsets; i++)
                {
                    this.SubsetLabels.Add("Device" + (i + 1).ToString());
                }
            }
            else if (DataGlobals.ThisApp == WhichAppIsRunning.DataPlayer)
            {
                BRAVATIX_ChartTitle = "Channel Timecourse View";
                BRAVATIX_ChartSubtitle = " Maximal Bandwidth";
                BRAVATIX_XAxisLabel = "Scan #";
                BRAVATIX_YAxisLabel = " Maximal Bandwidth";
                BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
                for (int i = 0; i < BRAVATIX_NSubsets; i++)
                {
                    this.SubsetLabels.Add("Ch" + (i + 1).ToString());
                }
            }
            else if (DataGlobals.ThisApp == WhichAppIsRunning.NetPlayer)
            {
                BRAVATIX_ChartTitle = "Channel Timecourse View";
                BRAVATIX_ChartSubtitle = " Maximal Bandwidth";
                BRAVATIX_XAxisLabel = "Scan #";
                BRAVATIX_YAxisLabel = " Maximal Bandwidth";
                BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
                for (int i = 0; i < BRAVATIX_NSubsets; i++)
                {
                    this.SubsetLabels.Add("Ch" + (i + 1).ToString());
                }
            }
            else
            {
                for (int i = 0; i < BRAVATIX_NSubsets; i++)
                {
                    this.SubsetLabels.Add("Ch" + (i + 1).ToString());
                }
            }

            CreateChart();
        }

        /// <summary>
        /// Applies only the properties the caller filled in: strings equal to "&lt;empty&gt;" (any
        /// case) and integers equal to PROP_NOT_SPECIFIED_INTEGER leave the current setting. It
        /// then rebuilds the chart, so every change takes effect only through the closing
        /// CreateChart.
        /// </summary>
        public override void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
                ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            // Labels are rebuilt only when a subset count is given. In 5x mode a count above 14
            // takes names from the channel table, for example subset 0 becomes "Ch 36". A count of
            // 14 or less gives "Ch 1".."Ch N".
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
                this.SubsetLabels.Clear();
                if (ThisChartingMode == ChartingMode.CHANNEL_TIMECOURSE_5x)
                {
                    if (BRAVATIX_NSubsets > 14)
                    {
                        for (int i = 0; i < BRAVATIX_NSubsets; i++)
                        {
                            this.SubsetLabels.Add("Ch " + s_aiAvailabelChannels_5x[i].ToString());
                        }
                    }
                    else
                    {
                        for (int i = 0; i < BRAVATIX_NSubsets; i++)
                        {
                            this.SubsetLabels.Add("Ch " + (i + 1).ToString());
                        }
                    }
                }
                else if (ThisChartingMode == ChartingMode.DEVICE_TIMECOURSE)
                {
                    for (int i = 0; i < BRAVATIX_NSubsets; i++)
                    {
                        this.SubsetLabels.Add("Device " + (i + 1).ToString());
                    }
                }
                else
                {
                    for (int i = 0; i < BRAVATIX_NSubsets; i++)
                    {
                        this.SubsetLabels.Add("Ch" + (i + 1).ToString());
                    }
                }
            }
            // Both bounds give a MinMax manual scale, max alone gives Max, and min alone gives
            // Min. MaxYCoordinate changes only when a max is given. This matters because
            // UpdateData_Real auto-scales ManualMaxY only while MaxYCoordinate is -1. With neither
            // bound given, the scale mode is left as it was.
            if (props.PropMaxYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER && props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                // whats the point of a MANUAL scale if its not differencet
                // from the computed one?
                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                PeGrid.Configure.ManualMinY = props.PropMinYCoordinate;
                PeGrid.Configure.ManualMaxY = props.PropMaxYCoordinate;
                MaxYCoordinate = props.PropMaxYCoordinate;
            }
            else if (props.PropMaxYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                PeGrid.Configure.ManualMaxY = props.PropMaxYCoordinate;
                MaxYCoordinate = props.PropMaxYCoordinate;
            }
            else if (props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
                PeGrid.Configure.ManualMinY = props.PropMinYCoordinate;
            }
            CreateChart();
        }
        ///////////////////////////////////////////////////////////////////////
        public bool IsVisible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
                LineHistoryTracker.Height =
                    this.Height - SystemInformation.HorizontalScrollBarHeight;      
                if (!Visible)
                {
                    LineHistoryTracker.LineWidth = (float)0;
                    LineHistoryTracker.Enabled = false;
                }
                else
                {
                    if (ShowLineHistoryTracker)
                        LineHistoryTracker.LineWidth = (float)4;
                    else
                        LineHistoryTracker.LineWidth = (float)0;
                    LineHistoryTracker.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Scales the tracker position by the seconds per scan and truncates to whole seconds. For
        /// example, 600 s over 200 scans gives 3 s per scan, so position 50 gives 150 s, "2 mins,
        /// 30 secs". Under one second yields "". The result is both stored in the ref argument and
        /// returned.
        /// </summary>
        public string GetTimeStampAssociatedWithHistoryTracking(ref string strTimeStamp)
        {
            double dSecsPerPos = (double)TotalTimeInSecs / (double)Playback.ListOfCurrentScans.Count;

            TimeSpan ts = TimeSpan.FromSeconds((int)(this.m_iGraphHistoryTracker * dSecsPerPos));
            String strVeryNiceOne = "";
            if (ts.Hours > 0)
                strVeryNiceOne = String.Format("{0:##} hrs, {1:##} mins, {2:##} secs", ts.Hours, ts.Minutes, ts.Seconds);
            else if (ts.Minutes > 0)
                strVeryNiceOne = String.Format("{0:##} mins, {1:##} secs", ts.Minutes, ts.Seconds);
            else if (ts.Seconds > 0)
                strVeryNiceOne = String.Format("{0:##} secs", ts.Seconds);
            else
                strVeryNiceOne = "";

            strTimeStamp = strVeryNiceOne;
            return strTimeStamp;
        }
        /// <summary>
        /// A non-negative iUseThisGraphPos places the tracker at that scan and skips all mouse
        /// logic; a value of 1 also resets the shared mouse point to the origin. A negative value
        /// takes the position from the mouse, either the live cursor while dragging or the last
        /// remembered drag point otherwise. The finally block resizes and redraws the tracker even
        /// on the early returns.
        /// </summary>
        public void UpdateHistoryTracking(bool bIsMouseDragging, int iUseThisGraphPos)
        {
            double dGraphPos = 0, dummy = 0;
            try
            {
                if (iUseThisGraphPos == 1)
                    m_ptLastMouseMoveWhileTracking = new Point(0, 0);

                if (iUseThisGraphPos >= 0)
                {
                    // A position past the last point is ignored and leaves the tracker where it
                    // was.
                    if (iUseThisGraphPos > PeData.Points)
                        return;
                    Point ptAttempted = new Point(0, 0);
                    PeCommon.ConvertCoordinates_GraphToPixel(this, ref ptAttempted, (double)iUseThisGraphPos, 0);
                    this.LineHistoryTracker.Location = new Point(ptAttempted.X, 0);

                    dGraphPos = iUseThisGraphPos;
                }
                else
                {
                    // Mouse positions must fall between 0.7 and Points+0.3 and not before one
                    // point left of the scroll position. For example, with 200 points and scroll
                    // position 50, the accepted range is 49 to 200.3. Anything outside leaves the
                    // tracker unmoved.
                    double dMaxAllowablePos = (double)PeData.Points + 0.3;
                    double dMinAllowablePos = 0.7;
                    double dMinAllowablePosThanksToScrollBar = (double)PeUserInterface.Scrollbar.HorzScrollPos - 1;
                    if (!bIsMouseDragging)
                    {
                        PeCommon.ConvertCoordinates_PixelToGraph(this, m_ptLastMouseMoveWhileTracking, ref dGraphPos, ref dummy);

                        if (dGraphPos > dMaxAllowablePos)
                            return;
                        if (dGraphPos < dMinAllowablePos)
                            return;
                        if (dGraphPos < dMinAllowablePosThanksToScrollBar)
                            return;
                        // Without a drag the remembered pixel is reused, so the line is redrawn
                        // where the last drag left it.
                        LineHistoryTracker.Location = new Point(m_ptLastMouseMoveWhileTracking.X, 0);
                    }
                    else
                    {
                        PeCommon.ConvertCoordinates_PixelToGraph(this, PeUserInterface.Cursor.LastMouseMove, ref dGraphPos, ref dummy);

                        if (dGraphPos > dMaxAllowablePos)
                            return;
                        if (dGraphPos < dMinAllowablePos)
                            return;
                        if (dGraphPos < dMinAllowablePosThanksToScrollBar)
                            return;
                        // Only an accepted drag position is remembered, so a rejected drag never
                        // replaces the stored point.
                        m_ptLastMouseMoveWhileTracking = PeUserInterface.Cursor.LastMouseMove;
                        LineHistoryTracker.Location = new Point(PeUserInterface.Cursor.LastMouseMove.X, 0);
                    }
                }

                // Truncates toward zero with a floor of 1. For example, 0.8 becomes 1 and 37.6
                // becomes 37.
                m_iGraphHistoryTracker = (int)Math.Max(1, dGraphPos);

                String strTimeStamp = "";
                GetTimeStampAssociatedWithHistoryTracking(ref strTimeStamp);
                Annotations annot = new Annotations(this);
                String str = String.Format("{0}", strTimeStamp);
                annot.UpdateGridCoordinates(str);
            }
            finally
            {
                LineHistoryTracker.Height =
                    this.Height - SystemInformation.HorizontalScrollBarHeight;
                LineHistoryTracker.Refresh();
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public virtual bool UpdateData_Real(int iSelectedChannel)
        {
            try
            {

                if (IsDisposed)
                    return false;

                int ChannelCount = PeData.Subsets;
                PeData.Points = Playback.ListOfCurrentScans.Count;

                int ChannelX = ChannelCount, ScanCount = Playback.ListOfCurrentScans.Count;
                // Flat subset-major layout: the value for channel i in scan j sits at
                // i*ScanCount+j. For example, with 3 scans, channel 1 in scan 2 (j=1) lands at
                // index 4.
                float[] fChannelCount = new float[ChannelX * ScanCount];
                float[] fChannelBeaconQuality = new float[ChannelX * ScanCount];
                int j = 0;
                foreach (int[] aa in Playback.ListOfCurrentScans)
                {
                    float[] aiNumAPsInPixel = new float[ChannelCount];
                    for (int xx = 0; xx < ChannelCount; xx++)
                    {
                        aiNumAPsInPixel[xx] = 0;
                    }

                    for (int i = 0; i < ChannelCount; i++)
                    {
                        int Val = aa[i];
                        aiNumAPsInPixel[i] += (int)Val;
                        // scale checking

                        if (aiNumAPsInPixel[i] > m_fMaxValChannelTimecourse)
                            m_fMaxValChannelTimecourse = aiNumAPsInPixel[i];
                    }
                    // A maximum still below 5 is lifted to 180 so an empty or near-empty recording
                    // gets a usable Y range.
                    if (m_fMaxValChannelTimecourse < 5)
                        m_fMaxValChannelTimecourse = 180;

                    for (int i = 0; i < ChannelCount; i++)
                    {
                        // X values are 1-based scan numbers, matching the point labels set below.
                        fChannelCount[i * ScanCount + j] = (float)(j + 1);
                        fChannelBeaconQuality[i * ScanCount + j] = (float)(aiNumAPsInPixel[i]);
                    }
                    PeString.PointLabels[j] = Convert.ToString(j + 1);

                    // Only when no fixed maximum was given does the top follow the data, with 10%
                    // headroom. For example, a maximum of 200 gives 220.
                    if (-1 == MaxYCoordinate)
                        PeGrid.Configure.ManualMaxY = (double)(m_fMaxValChannelTimecourse * 1.1f);
                    j++;
                }


                // A valid selected channel gets a line type distinct from the ThinSolid used for
                // every other subset. Out-of-range values, including negative ones, leave line
                // types untouched.
                if (iSelectedChannel >= 0 && iSelectedChannel < ChannelCount)
                {
                    for (int i = 0; i < ChannelCount; i++)
                    {
                        this.PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
                    }
                    this.PeLegend.SubsetLineTypes[iSelectedChannel] = LineType.ExtraExtraThinSolid;
                    PeLegend.Style = LegendStyle.OneLine;
                }


                Api.PEvset(PeSpecial.HObject, PEP_faXDATA,
                    fChannelCount, ChannelX * ScanCount);
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA,
                    fChannelBeaconQuality, ChannelX * ScanCount);

                LineHistoryTracker.Height =
                    this.Height - SystemInformation.HorizontalScrollBarHeight;
                // Scrolls back to the start after every reload.
                this.PeUserInterface.Scrollbar.HorzScrollPos = 0;
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            return true;
        }
        ///////////////////////////////////////////////////////////////////////
        public void CreateChart()
        {
            if (IsDisposed)
                return;
            CreateChartCommon_I();

            PeData.DateTimeMode = false;
            UpdateData_Zero();
        }
    }
}
