/*
 * Abstract base for Pepco charts (pie labels are set in CreateChart). The constructor creates the
 * PeCommon helper, default subset and point labels, a stopped timer and a CircQ buffer, then calls
 * CreateChart to dimension, title and style the chart. Derived classes supply the three UpdateData
 * methods and may override the virtual BRAVATIX_ title and size properties, which
 * CreateChartCommon_I reads when it calls ReDimension. Once StartTest enables the timer, each tick
 * calls UpdateData_Test and posts a fast redraw to the main UI context. ReDimension reallocates
 * the X, Y and Z buffers and discards their contents.
 */
using System;
using System.Collections;
using CalvaTro;
using System.Windows;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

namespace RaldaVan
{
    public abstract class MyPepco : Pepco
    {
        public int     POINTS_PER_CHANNEL = 10;
        public int     NCHANNELS          = IsmBand.COUNT_WIFICHANNELS_24X_5X;
        public int     MAX_FREQUENCIES    = 100;
        /// <summary>
        /// MAX_SWEEPS is static, so one value is shared by every instance, and only charts
        /// constructed after a change get a buffer of the new size.
        /// </summary>
        public static  int     MAX_SWEEPS         = 95;

        private ChartingMode m_eChartingMode     = ChartingMode.Pie;
        private string       m_strChartTitle     = "Chart's Title";
        private string       m_strChartSubtitle  = "Chart's Subtitle";
        private int          m_iNSubsets         = 1;
        /// <summary>
        /// The default point count is the IsmBand channel count, and the default subset count is 1.
        /// </summary>
        private int          m_iNDataPoints      = IsmBand.COUNT_WIFICHANNELS_24X_5X;

        Form                 m_frmHost;

        private PeCommon.DefaultFontSize m_eDefaultFontSize = PeCommon.DefaultFontSize.Medium;

        protected System.Collections.ArrayList m_oListSubsetLabels;
        protected System.Collections.ArrayList m_oListPointLabels;

        protected PeCommon pecommon;
        private System.Windows.Forms.Timer timer1;

        private CircQ m_CircQ;

        /// <summary>
        /// These 100-element buffers are replaced by ReDimension inside the constructor's
        /// CreateChart, so after construction each holds Subsets times Points values.
        /// </summary>
        protected float[] MyXData = new float[100];
        protected float[] MyYData = new float[100];
        protected float[] MyZData = new float[100];
        public abstract Boolean UpdateData_Test();
        public abstract Boolean UpdateData_Zero();
        public abstract Boolean UpdateData_Real();

        // Misc Accessors Methods

        protected Form           BRAVATIX_HostForm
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

        protected ArrayList SubsetLabels
        {
            get
            {
                return m_oListSubsetLabels;
            }
            set
            {
                // Assigning a different list first empties the old list object, so other code
                // still holding it sees it emptied; assigning the same list keeps its items, and
                // null is stored as given.
                if (!ReferenceEquals(m_oListSubsetLabels, value))
                    m_oListSubsetLabels.Clear();
                m_oListSubsetLabels = value;
            }
        }

        protected ArrayList PointLabels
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

        protected CircQ CircQData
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

        public MyPepco()
        {
            // stop CA1806
            DataGlobals  oDataGlobals = CalvaTro.DataGlobals.Instance;

            // Field initializers have already run, so the font size passed is the Medium default;
            // PeCommon is created before any chart setup because CreateChart calls into it.
            pecommon = new PeCommon(this, this.BRAVATIX_FontSize);

            m_oListSubsetLabels = new System.Collections.ArrayList();
            this.SubsetLabels.Clear();
            // PeData.Subsets and PeData.Points are still the control's own counts here, not the
            // BRAVATIX_ sizes that ReDimension applies later.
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

            // The timer is only created and wired here; it stays off until StartTest.
            timer1 = new System.Windows.Forms.Timer();
            timer1.Tick += new EventHandler(timer1_Tick);

            // A buffer of MAX_SWEEPS entries is made and reset before the chart is built.
            if (null == CircQData)
            {
                CircQData = new CircQ(MAX_SWEEPS); // acts as a Buffer
            }
            CircQData.Reset();

            // The BRAVATIX_ properties are virtual, so this call already uses a derived class's
            // overrides while that class's constructor body has not yet run; only its field
            // initializers have.
            CreateChart(); // calls CreateChartCommon_I()
        }

        // Helper Methods

        protected void ResetPointLabels()
        {
            // Labels are copied only when the list has at least one per point; e.g. 10 labels with
            // 30 points copies none and leaves the chart's labels as they were.
            if (m_oListPointLabels.Count >= PeData.Points)
            {
                for (int i = 0; i < PeData.Points; i++)
                {
                    this.PeString.PointLabels[i] = (string)m_oListPointLabels[i];
                }
            }
        }

        protected void ResetSubsetLabels()
        {
            // Same rule per subset: a list shorter than PeData.Subsets copies nothing.
            if (m_oListSubsetLabels.Count >= PeData.Subsets)
            {
                for (int i = 0; i < PeData.Subsets; i++)
                {
                    this.PeString.SubsetLabels[i] = (string)m_oListSubsetLabels[i];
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
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pepco, this);
        }

        public virtual void ReDimension(int iNSubsets, int iNDataPoints)
        {
            PeData.Subsets = iNSubsets;
            PeData.Points = iNDataPoints;
            // Sizes are read back from PeData, so with 25 subsets and 2000 points each buffer is
            // 50000 floats; earlier contents are lost.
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
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);

            // plot option toolbox -->  using loaded color schme so re-assert somethings here
            pecommon.PlotOptions(true);

            // specific font size
            pecommon.SetFonts();

            // specific legend style
            pecommon.SetLegendStyle(LegendStyle.OneLine);

            // specific cursor prompts
            pecommon.SetCursorPrompting(false, CursorPromptLocation.Top);

            // user interface options
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            #region CustomProperties

            // Pie slices are labelled with their percentage of the whole.
            PePlot.ShowPieLabels = ShowPieLabels.Percentage;

            #endregion // end of CustomProperties
        }
    } // class
} // namespace
