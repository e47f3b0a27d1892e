/*
 * Two charting types live here: InitialProperties, a plain settings bag whose fields start at
 * placeholder text or DataGlobals.PROP_NOT_SPECIFIED_INTEGER, and BasicAPTimecourse, a scrolling
 * time-course chart built on MyPesgo. InitialProperties' Clear puts most of its fields back to
 * those starting values. BasicAPTimecourse is sized and titled in its constructor. CreateChart
 * then dimensions the chart, switches X to date-time values with a three-minute visible window,
 * and loads the initial buffers through UpdateData_Zero. Each later UpdateData_Test call, driven
 * by the base timer after StartTest, writes one sample column stamped with the current OLE date.
 * It also slides the zoom window forward and steps the write index back by appending points when
 * the index nears MAX_DATA_POINTS.
 */
using System;
using System.Collections;
using CalvaTro;
using System.Windows;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Windows.Forms;

namespace RaldaVan
{
    // Interface and Concrete Implementation Parents

    // =============================--===============================
    // The initial properties we want to set for a typical charting engine

    public class InitialProperties
    {
        // what chart do we want to create
        private ChartingMode m_eChartingMode = ChartingMode.NoChange;

        // chart's title and subtitle
        private string m_strChartTitle = "<empty>";
        private string m_strChartSubtitle = "<empty>";

        // the X-Axis Label
        private string m_strXAxisLabel = "<empty>";

        // the Y_Axis Label
        private string m_strYAxisLabel = "<empty>";

        // the Z_Axis Label
        private string m_strZAxisLabel = "<empty>";

        // how many samples (i.e. data points)
        private int m_iNDataPoints = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

        // how many subsets (e.g. lines or bars)
        private int m_iNSubsets = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

        // how many channels
        private int m_iNChannels = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

        // the maximum value for Y-Axis
        private int m_iMaxYCoordinate = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

        // the minimum value for Y-Axis
        private int m_iMinYCoordinate = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

        // the maximum value for the X-Axis
        private int m_iMaxXCoordinate = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

        // the minimum value for X-Axis
        private int m_iMinXCoordinate = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

        // in case of frequency charting
        private Int64 m_i64StartFrequency = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;
        /// <summary>
        /// Both frequency bounds are 64-bit but start from the same int sentinel as the counts,
        /// widened on assignment; Clear never resets them.
        /// </summary>
        private Int64 m_i64EndFrequency = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

        /// <summary>
        /// There is no initializer, so SubsetLabels returns null until a caller assigns a list;
        /// Clear never touches it.
        /// </summary>
        private System.Collections.ArrayList m_arrSubsetLabels;

        public ChartingMode PropChartingMode
        {
            get
            {
                return m_eChartingMode;
            }
            set
            {
                m_eChartingMode = value;
            }
        }

        public string PropChartTitle
        {
            get
            {
                return m_strChartTitle;
            }
            set
            {
                m_strChartTitle = value;
            }
        }

        public string PropChartSubtitle
        {
            get
            {
                return m_strChartSubtitle;
            }
            set
            {
                m_strChartSubtitle = value;
            }
        }

        public string PropXAxisLabel
        {
            get
            {
                return m_strXAxisLabel;
            }
            set
            {
                m_strXAxisLabel = value;
            }
        }

        public string PropYAxisLabel
        {
            get
            {
                return m_strYAxisLabel;
            }
            set
            {
                m_strYAxisLabel = value;
            }
        }

        public string PropZAxisLabel
        {
            get
            {
                return m_strZAxisLabel;
            }
            set
            {
                m_strZAxisLabel = value;
            }
        }

        public int PropNDataPoints
        {
            get
            {
                return m_iNDataPoints;
            }
            set
            {
                m_iNDataPoints = value;
            }
        }

        public int PropNSubsets
        {
            get
            {
                return m_iNSubsets;
            }
            set
            {
                m_iNSubsets = value;
            }
        }

        public int PropNChannels
        {
            get
            {
                return m_iNChannels;
            }
            set
            {
                m_iNChannels = value;
            }
        }

        public int PropMaxYCoordinate
        {
            get
            {
                return m_iMaxYCoordinate;
            }
            set
            {
                m_iMaxYCoordinate = value;
            }
        }

        public int PropMinYCoordinate
        {
            get
            {
                return m_iMinYCoordinate;
            }
            set
            {
                m_iMinYCoordinate = value;
            }
        }

        public int PropMaxXCoordinate
        {
            get
            {
                return m_iMaxXCoordinate;
            }
            set
            {
                m_iMaxXCoordinate = value;
            }
        }

        public int PropMinXCoordinate
        {
            get
            {
                return m_iMinXCoordinate;
            }
            set
            {
                m_iMinXCoordinate = value;
            }
        }


        public Int64 PropStartFrequency
        {
            get
            {
                return m_i64StartFrequency;
            }
            set
            {
                m_i64StartFrequency = value;
            }
        }

        public Int64 PropEndFrequency
        {
            get
            {
                return m_i64EndFrequency;
            }
            set
            {
                m_i64EndFrequency = value;
            }
        }

        public System.Collections.ArrayList SubsetLabels
        {
            get
            {
                return m_arrSubsetLabels;
            }
            set
            {
                // The caller's list is stored by reference, so later changes made through either
                // reference show in both.
                m_arrSubsetLabels = value;
            }
        }

        /// <summary>
        /// Construction ends in Clear, which writes again the same defaults the field initializers
        /// already set.
        /// </summary>
        public InitialProperties()
        {
            Clear();
        }

        /// <summary>
        /// Restores chart mode, titles, axis labels, the three counts and the Y limits; the X
        /// limits, both frequencies and the subset-label list keep whatever was last assigned.
        /// </summary>
        public void Clear()
        {
            m_eChartingMode = ChartingMode.NoChange;

            m_strChartTitle = "<empty>";
            m_strChartSubtitle = "<empty>";

            m_strXAxisLabel = "<empty>";
            m_strYAxisLabel = "<empty>";
            m_strZAxisLabel = "<empty>";

            m_iNDataPoints = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;
            m_iNSubsets = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;
            m_iNChannels = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;

            m_iMaxYCoordinate = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;
            m_iMinYCoordinate = DataGlobals.PROP_NOT_SPECIFIED_INTEGER;
        }
    } // end of InitialProperties


    // =============================--===============================

    public class BasicAPTimecourse : MyPesgo
    {
        /// <summary>
        /// This is the per-subset point count given to the chart through BRAVATIX_NDataPoints, and
        /// UpdateData_Test keeps its write index below it.
        /// </summary>
        protected const int MAX_DATA_POINTS = 2000;
        /// <summary>
        /// This is how far the write index steps back, and how many points per subset are appended,
        /// each time the index reaches MAX_DATA_POINTS - 1.
        /// </summary>
        protected const int SHIFT_DATA_POINTS = 250;

        // property ids used with Api.PEvset
        private const int ARRAY_APPEND_YDATA = 3276;
        private const int ARRAY_APPEND_XDATA = 3659;
        /// <summary>
        /// The plain X and Y ids are used by UpdateData_Zero to load every point at once; the
        /// append ids are used only in the wrap step of UpdateData_Test.
        /// </summary>
        private const int ARRAY_XDATA = 2135;
        private const int ARRAY_YDATA = 2140;

        // auto-saw-toothed, we have seen no need to expose them yet via accessors
        protected System.Random Rand_Num = new System.Random((int)System.DateTime.Now.Ticks);
        /// <summary>
        /// Column index where UpdateData_Test writes its next sample; starting at 1 leaves column 0
        /// untouched by that method.
        /// </summary>
        protected int m_nRealTimeCounter = 1;

        // internal data member access by ourselves
        public double m_dStartOleDateTime = 0;
        /// <summary>
        /// All four are OLE automation dates in days; CreateChart sets the interval to 3/1440
        /// (about 0.00208, three minutes) and the small interval to 1/2880 (about 0.000347, thirty
        /// seconds).
        /// </summary>
        public double m_dZoomStart = 0, m_dZoomEnd = 0, m_dZoomInterval = 0, m_dZoomSmallInterval = 0;

        /// <summary>
        /// The MyPesgo constructor has already run and built a chart from the base defaults of 10
        /// subsets by 30 points; the values set here replace them and CreateChart below rebuilds
        /// with them.
        /// </summary>
        public BasicAPTimecourse()
        {
            BRAVATIX_ChartTitle = "BasicAPTimecourse -- Title";
            BRAVATIX_ChartSubtitle = "BasicAPTimecourse -- SubTitle";
            // With 25 subsets by 2000 points, ReDimension allocates X, Y and Z buffers of 50000
            // floats each.
            BRAVATIX_NSubsets = 25;
            BRAVATIX_NDataPoints = MAX_DATA_POINTS;
            BRAVATIX_XAxisLabel = "Current-Time (Hour:Min:Sec)";
            BRAVATIX_YAxisLabel = "Beacon Quality (%)";

            // MinYCoordinate must be set before MaxYCoordinate, because the Max setter passes the
            // current minimum to SetYScalingMode; -1 is not positive, so that call uses
            // ManualScaleControl.Min.
            MinYCoordinate = 0;
            MaxYCoordinate = -1;

            m_dStartOleDateTime = 0;
            m_dZoomStart = m_dZoomEnd = m_dZoomInterval = m_dZoomSmallInterval = 0;

            // This public CreateChart hides the base's non-virtual one; it runs the common setup
            // again with the new sizes, and its fixed 0 to 100 Y range is written after the
            // scaling chosen above.
            CreateChart();
        }

        /// <summary>
        /// a data population method using test values
        /// </summary>
        /// <returns></returns>
        public override Boolean UpdateData_Test()
        {
            double d64_oledatetime;
            int iSubsets;

            // One timestamp is taken per call and stamped on every subset's sample, so all subsets
            // share the same X value in a column.
            DateTime NowDateTime = System.DateTime.Now;
            d64_oledatetime = NowDateTime.ToOADate();


            iSubsets = PeData.Subsets;

            try
            {
                // leave now
                if (true == this.IsDisposed)
                {
                    return false;
                }

                //
                // load some data

                //
                // a sine wave with some random noise per channel
                float[] fNewValues = new float[iSubsets];

                for (int nIndex = 0; nIndex < iSubsets; nIndex++)
                {
                    // Each value is 50 plus a sine of amplitude 30 plus up to 15 of noise, so it
                    // stays roughly within 20 to 95; with the counter at 20, sin(1.5) is about
                    // 0.997, giving about 79.9 plus noise.
                    fNewValues[nIndex] = (float)(50.0 + System.Math.Sin(this.m_nRealTimeCounter * .075) * 30.0 + Rand_Num.NextDouble() * 15.0);
                }

                // With MAX_DATA_POINTS at 2000 this fires when the counter reaches 1999: it drops
                // to 1749, 250 zeroed points per subset go to the append arrays, the write below
                // lands at 1749, and the next wrap comes about 250 calls later.
                if (this.m_nRealTimeCounter >= MAX_DATA_POINTS - 1)
                {
                    this.m_nRealTimeCounter = this.m_nRealTimeCounter - SHIFT_DATA_POINTS;

                    // Each buffer holds Subsets times SHIFT_DATA_POINTS values, 25 x 250 = 6250
                    // with the constructor's sizes, all left at zero.
                    int count = PeData.Subsets * SHIFT_DATA_POINTS;
                    double[] dataxii = new double[count];
                    double[] datayii = new double[count];

                    Api.PEvset(PeSpecial.HObject, ARRAY_APPEND_YDATA, datayii, SHIFT_DATA_POINTS);
                    Api.PEvset(PeSpecial.HObject, ARRAY_APPEND_XDATA, dataxii, SHIFT_DATA_POINTS);
                }

                // Writes one column, at the current counter, across all subsets: X gets the
                // timestamp and Y the value made above.
                for (int nIndex = 0; nIndex < PeData.Subsets; nIndex++)
                {
                    this.PeData.Xii[nIndex, m_nRealTimeCounter] = d64_oledatetime;
                    this.PeData.Y[nIndex, m_nRealTimeCounter] = fNewValues[nIndex];
                }
                this.m_nRealTimeCounter++;

                // Once the clock passes the window end, the window moves forward by one small
                // interval and keeps its three-minute width; a lag larger than thirty seconds is
                // closed over several calls, not at once.
                if (d64_oledatetime > m_dZoomEnd)
                {
                    m_dZoomEnd = m_dZoomEnd + m_dZoomSmallInterval;
                    m_dZoomStart = m_dZoomEnd - m_dZoomInterval;
                    PeGrid.Zoom.MinX = m_dZoomStart;
                    PeGrid.Zoom.MaxX = m_dZoomEnd;

                    // The manual X minimum is read from column 1 of subset 0, the first slot this
                    // method writes, while the maximum follows the window end.
                    PeGrid.Configure.ManualMinX = this.PeData.Xii[0, 1];
                    PeGrid.Configure.ManualMaxX = m_dZoomEnd;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged through DataGlobals and reported as false; counter or zoom
                // changes made before the throw are kept.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }

        //
        public override Boolean UpdateData_Zero(int iWhichMode)
        {
            // The mode argument is ignored, so every mode resets the same way.
            return UpdateData_Zero();
        }
        //
        public override Boolean UpdateData_Zero()
        {
            try
            {
                // leave now
                if (true == this.IsDisposed)
                {
                    return false;
                }

                // load some data
                for (int nSubsetIndex = 0; nSubsetIndex < PeData.Subsets; nSubsetIndex++)
                {
                    for (int nPointsIndex = 0; nPointsIndex < PeData.Points; nPointsIndex++)
                    {
                        // Buffers are laid out subset by subset: point p of subset s sits at s *
                        // Points + p, e.g. subset 1, point 5 at index 2005 with 2000 points; X
                        // gets the point index, Y gets zero.
                        MyXData[nSubsetIndex * PeData.Points + nPointsIndex] = (float)nPointsIndex;
                        MyYData[nSubsetIndex * PeData.Points + nPointsIndex] = 0.0f;
                    }
                }

                // load it
                Api.PEvset(PeSpecial.HObject, ARRAY_XDATA, MyXData, PeData.Subsets * PeData.Points);
                // Both calls pass Subsets * Points as the count, which matches the buffers only
                // when ReDimension last sized them for the current dimensions.
                Api.PEvset(PeSpecial.HObject, ARRAY_YDATA, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing and reports success.
        /// </summary>
        public override Boolean UpdateData_Real()
        {
            return true;
        }

        //
        public void CreateChart()
        {
            // A disposed control gets no configuration at all, including the data load at the end.
            if (this.IsDisposed)
            {
                return;
            }

            // Resizes to BRAVATIX_NSubsets by BRAVATIX_NDataPoints and sets titles and labels; it
            // has to run before the subset loop below, which uses PeData.Subsets.
            CreateChartCommon_I();

            // time relative to OLEDATE
            m_dStartOleDateTime = DateTime.Now.ToOADate();
            // The chart's start time is the moment of this call, and the X limits and zoom window
            // below are measured from it.
            PeData.DateTimeMode = true;

            PeData.UsingXDataii = true;

            m_dZoomInterval = (3) * (1 / 24.0) / 60.0; // 3 Minutes
            m_dZoomSmallInterval = (1) * (1 / 24.0) / 60.0 / 2.0; // 30 Seconds
            m_dZoomStart = m_dStartOleDateTime;
            // The first window runs from the start time to three minutes later; UpdateData_Test
            // slides it once samples pass its end.
            m_dZoomEnd = m_dZoomStart + m_dZoomInterval;

            // Need to define X-coordinate only if PeData.UsingXData is TRUE
            PeGrid.Configure.ManualScaleControlX = ManualScaleControl.MinMax;
            PeGrid.Configure.ManualMinX = m_dStartOleDateTime;
            PeGrid.Configure.ManualMaxX = PeGrid.Configure.ManualMinX + m_dZoomInterval;

            // Need to define Y-coordinate
            PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            PeGrid.Configure.ManualMinY = 0;
            PeGrid.Configure.ManualMaxY = 100;

            // The zoom box starts equal to the manual scale: the three-minute window in X and 0 to
            // 100 in Y.
            PeGrid.Zoom.MinX = m_dZoomStart;
            PeGrid.Zoom.MaxX = m_dZoomEnd;
            PeGrid.Zoom.MinY = 0;
            PeGrid.Zoom.MaxY = 100;
            PeGrid.Zoom.Mode = true;

            // set Scroll bar update mode   
            PeUserInterface.Scrollbar.ScrollingHorzZoom = true;

            // the type of line per subset
            for (int nIndex = 0; nIndex < PeData.Subsets; nIndex++)
            {
                // Every subset is drawn with the Fill line type, and the loop covers the resized
                // subset count.
                PeLegend.SubsetLineTypes[nIndex] = LineType.Fill;
            }

            // values post charting creation
            UpdateData_Zero();
        }
    } // end of BasicAPTimecourse

} // namespace
