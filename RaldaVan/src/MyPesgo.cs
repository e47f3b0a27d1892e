/*
 * Abstract base for Pesgo charts such as BasicAPTimecourse; it follows the same pattern as MyPepco
 * but adds axis labels, per-subset colours and X and Y coordinate limits. The constructor makes
 * the PeCommon helper, label and colour lists sized from the control's default counts, a stopped
 * timer and a CircQ buffer. It then calls CreateChart, whose CreateChartCommon_I resizes the chart
 * and buffers from the virtual BRAVATIX_ properties and sets titles and labels. Derived classes
 * fill data through the four abstract UpdateData methods. StartTest turns on the timer, each tick
 * runs UpdateData_Test and posts a fast redraw, and setting MaxYCoordinate changes the Y scaling
 * at once.
 */
using System;
using System.Collections;
using System.Linq;
using CalvaTro;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;


namespace RaldaVan
{
    public abstract class MyPesgo : Pesgo
    {
       public int     POINTS_PER_CHANNEL = 10;
        public int     NCHANNELS          = IsmBand.COUNT_WIFICHANNELS_24X_5X;
        public int     MAX_FREQUENCIES    = 100;
        /// <summary>
        /// MAX_SWEEPS is static and separate from MyPepco.MAX_SWEEPS, shared by every instance of
        /// this class and its subclasses.
        /// </summary>
        public static  int     MAX_SWEEPS         = 95;

        private ChartingMode m_eChartingMode       = ChartingMode.Pie;
        private string       m_strChartTitle       = "Chart's Title";
        private string       m_strChartSubtitle    = "Chart's Subtitle";
        /// <summary>
        /// These 10-by-30 sizes are what the constructor's CreateChart uses unless a subclass
        /// overrides BRAVATIX_NSubsets or BRAVATIX_NDataPoints; BasicAPTimecourse instead assigns
        /// new values after this constructor returns.
        /// </summary>
        private int          m_iNSubsets           = 10;
        private int          m_iNDataPoints        = 30;
        private string       m_strXAxisLabel       = "X-Axis Label";
        private string       m_strYAxisLabel       = "Y-Axis Label";

        Form                 m_frmHost;

        private PeCommon.DefaultFontSize m_eDefaultFontSize = PeCommon.DefaultFontSize.Medium;

        protected System.Collections.ArrayList m_oListSubsetLabels;
        protected System.Collections.ArrayList m_oListPointLabels;
        protected System.Collections.ArrayList m_oListSubsetColors;

        /// <summary>
        /// The limits start at 0.0, and of the four setters only MaxYCoordinate's passes a value to
        /// the chart; the others only store it.
        /// </summary>
        protected double m_dMinXCoordinate;
        protected double m_dMaxXCoordinate;
        protected double m_dMinYCoordinate;
        protected double m_dMaxYCoordinate;

        protected PeCommon pecommon;
        private System.Windows.Forms.Timer timer1;

        private CircQ m_CircQ;

        /// <summary>
        /// These buffers are replaced by ReDimension during construction with Subsets times Points
        /// values; BasicAPTimecourse indexes them as subset * Points + point.
        /// </summary>
        protected float[] MyXData = new float[100];
        protected float[] MyYData = new float[100];
        protected float[] MyZData = new float[100];
        public abstract Boolean UpdateData_Test();
        public abstract Boolean UpdateData_Zero();
        /// <summary>
        /// Subclasses must implement both overloads; BasicAPTimecourse routes the mode overload to
        /// the plain one.
        /// </summary>
        public abstract Boolean UpdateData_Zero(int iWhichMode);
        public abstract Boolean UpdateData_Real();
        // Misc Accessors Methods

        protected Form BRAVATIX_HostForm
        {
            get
            {
                return m_frmHost;
            }
            set
            {
                m_frmHost = value;
            }
        }

        protected ChartingMode ThisChartingMode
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

        protected virtual string BRAVATIX_ChartTitle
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

        protected virtual string BRAVATIX_ChartSubtitle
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

        protected virtual int    BRAVATIX_NSubsets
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

        protected virtual int    BRAVATIX_NDataPoints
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

        protected virtual string BRAVATIX_XAxisLabel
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

        protected virtual string BRAVATIX_YAxisLabel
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

        protected PeCommon.DefaultFontSize BRAVATIX_FontSize
        {
            get
            {
                return m_eDefaultFontSize;
            }
            set
            {
                m_eDefaultFontSize = value;
            }
        }

        public ArrayList SubsetLabels
        {
            get
            {
                return m_oListSubsetLabels;
            }
            set
            {
                // Assigning a different list first empties the old list object, visible to any
                // other holder; assigning the same list keeps its items, and null is stored as
                // given.
                if (!ReferenceEquals(m_oListSubsetLabels, value))
                    m_oListSubsetLabels.Clear();
                m_oListSubsetLabels = value;
            }
        }

        public ArrayList PointLabels
        {
            get
            {
                return m_oListPointLabels;
            }
            set
            {
                // Same rule as SubsetLabels: a different list empties the old one before replacing
                // it.
                if (!ReferenceEquals(m_oListPointLabels, value))
                    m_oListPointLabels.Clear();
                m_oListPointLabels = value;
            }
        }

        public ArrayList SubsetColors
        {
            get
            {
                return m_oListSubsetColors;
            }
            set
            {
                // Same replace-and-empty rule for the colour list.
                if (!ReferenceEquals(m_oListSubsetColors, value))
                    m_oListSubsetColors.Clear();
                m_oListSubsetColors = value;
            }
        }

        // Scalings For The X,Y-Axis

        public virtual double MinXCoordinate
        {
            get
            {
                return m_dMinXCoordinate;
            }

            set
            {
                m_dMinXCoordinate = value;
            }
        }

        public virtual double MaxXCoordinate
        {
            get
            {
                return m_dMaxXCoordinate;
            }

            set
            {
                m_dMaxXCoordinate = value;
            }
        }

        public virtual double MinYCoordinate
        {
            get
            {
                return m_dMinYCoordinate;
            }

            set
            {
                m_dMinYCoordinate = value;
            }
        }

        public virtual double MaxYCoordinate
        {
            get
            {
                return m_dMaxYCoordinate;
            }

            set
            {
                m_dMaxYCoordinate = value;

                // A positive maximum fixes both ends of the Y axis; zero or a negative value, such
                // as the -1 BasicAPTimecourse sets, fixes only the minimum. The current
                // MinYCoordinate is passed in both cases, so set the minimum first.
                if (m_dMaxYCoordinate > 0)
                {
                    this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, this.m_dMaxYCoordinate);
                }
                else
                {
                    this.pecommon.SetYScalingMode(ManualScaleControl.Min, this.MinYCoordinate, this.m_dMaxYCoordinate);
                }
            }
        }

        public CircQ CircQData
        {
            get
            {
                return m_CircQ;
            }
            set
            {
                m_CircQ = value;
            }
        }

        // constructor

        public MyPesgo()
        {
            // stop CA1806
            DataGlobals  oDataGlobals = CalvaTro.DataGlobals.Instance;

            // PeCommon is created before the lists and CreateChart, since CreateChart and the
            // MaxYCoordinate setter both call into it.
            pecommon = new PeCommon(this, this.BRAVATIX_FontSize);

            m_oListSubsetLabels = new System.Collections.ArrayList();
            this.SubsetLabels.Clear();
            // At this point PeData.Subsets still holds the chart's default. It is not yet
            // BRAVATIX_NSubsets, which ReDimension applies later in CreateChart.
            for (int i = 0; i < PeData.Subsets; i++)
            {
                this.SubsetLabels.Add("Sub" + (i + 1).ToString());
            }

            m_oListPointLabels = new System.Collections.ArrayList();
            this.PointLabels.Clear();
            for (int i = 0; i < PeData.Points; i++)
            {
                this.PointLabels.Add("Ch #" + (i + 1).ToString());
            }

            // The colour list is sized from the control's default subset count, so after
            // ReDimension it may hold more or fewer entries than there are subsets.
            m_oListSubsetColors = new System.Collections.ArrayList();
            this.SubsetColors.Clear();
            for (int i = 0; i < PeData.Subsets; i++)
            {
                // Every entry is the same colour, fully opaque, because FromArgb with three
                // arguments sets alpha to 255.
                this.SubsetColors.Add(System.Drawing.Color.FromArgb(128, 255, 128));
            }

            // The timer is only created and wired here; it stays off until StartTest.
            timer1 = new System.Windows.Forms.Timer();
            timer1.Tick += new EventHandler(timer1_Tick);

            // A buffer of MAX_SWEEPS entries is made and reset before the chart is built.
            if (null == CircQData)
            {
                CircQData = new CircQ(MAX_SWEEPS); // acts as a Buffer
            }
            CircQData.Reset();

            // The BRAVATIX_ properties are virtual, so this call already uses a subclass's
            // overrides before that subclass's constructor body has run.
            CreateChart(); // calls CreateChartCommon_I()
        }


        // Helper Methods

        protected void ResetPointLabels()
        {
            // Nothing is copied if the list is shorter than PeData.Points; with the base's 30
            // points, fewer than 30 labels leaves the chart labels unchanged.
            if (m_oListPointLabels.Count >= PeData.Points)
            {
                for (int i = 0; i < PeData.Points; i++)
                {
                    this.PeString.PointLabels[i] = (string) m_oListPointLabels[i];
                }
            }
        }

        protected void ResetSubsetLabels()
        {
            // Subset labels follow the same rule; BasicAPTimecourse's 25 subsets need at least 25
            // entries or none are copied.
            if (m_oListSubsetLabels.Count >= PeData.Subsets)
            {
                for (int i = 0; i < PeData.Subsets; i++)
                {
                    this.PeString.SubsetLabels[i] = (string) m_oListSubsetLabels[i];
                }
            }
        }

        public void StartTest()
        {
            // The interval is 500 ms, and a Windows Forms timer raises Tick on the thread running
            // the form's message loop.
            timer1.Interval = 500;
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The result of UpdateData_Test is not checked, so the redraw is posted even when the
            // update reports failure.
            this.UpdateData_Test();
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, this);
        }

        public virtual void ReDimension(int iNSubsets, int iNDataPoints)
        {
            PeData.Subsets = iNSubsets;
            PeData.Points = iNDataPoints;
            // Sizes are read back from PeData, so 10 subsets by 30 points gives 300 floats per
            // buffer; earlier contents are lost.
            MyXData = new float[PeData.Subsets * PeData.Points];
            MyYData = new float[PeData.Subsets * PeData.Points];
            MyZData = new float[PeData.Subsets * PeData.Points];
        }

        // Helper Methods

        public void CommitProperties()
        {
            if (this.IsDisposed)
            {
                return;
            }

            try
            {
                // Any exception from Reinitialize is logged and swallowed, so the caller gets no
                // sign of failure.
                this.PeFunction.Reinitialize();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }
        }

        protected void CreateChartCommon_I()
        {
            // ReDimension runs first so the label copies below compare against the new counts.
            ReDimension(this.BRAVATIX_NSubsets, this.BRAVATIX_NDataPoints);

            PeString.MainTitle      = this.BRAVATIX_ChartTitle;
            PeString.SubTitle       = this.BRAVATIX_ChartSubtitle;
            // Unlike MyPepco, this base also writes the X and Y axis labels from the virtual
            // BRAVATIX_ properties.
            PeString.XAxisLabel     = this.BRAVATIX_XAxisLabel;
            PeString.YAxisLabel     = this.BRAVATIX_YAxisLabel;

            ResetSubsetLabels();
            ResetPointLabels();

            PeString.MultiBottomTitles[0] = "  "; // lets do this to keep the lables "flying" aka real-time
        }

        protected void CreateChart()
        {
            if (this.IsDisposed)
            {
                return;
            }

            CreateChartCommon_I(); // things common to all of these things

            //
            // now set the custom things

            // quickStyle toolbox
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);

            // plot option toolbox --> loaded color scheme so do nt change things
            pecommon.PlotOptions(false);

            // specific font size
            pecommon.SetFonts();

            // specific legend style
            pecommon.SetLegendStyle(LegendStyle.OneLine);

            // specific cursor prompts
            pecommon.SetCursorPrompting(false, CursorPromptLocation.Top);

            // user interface options
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            #region CustomProperties

            // Axis 0 is selected as the working axis before the grid options are set, and custom
            // grid numbering is then turned on for both Y and X.
            base.PeGrid.WorkingAxis = 0;
            base.PeGrid.Option.CustomGridNumbersY = true;
            base.PeGrid.Option.CustomGridNumbersX = true;

            #endregion // end of CustomProperties
        }
    } // class
} // namespace
