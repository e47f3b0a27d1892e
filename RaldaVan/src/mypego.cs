/*
 * Provides an abstract 2D chart control built on the charting library's Pego class, set up like
 * the 3D control but with flatter styling and no scroll handling. The constructor builds default
 * "Sub" and "Ch #" labels from the control's current PeData counts, creates a WinForms timer and a
 * CircQ of MAX_SWEEPS entries, then calls CreateChart. CreateChart sizes the data from the
 * BRAVATIX_ counts, applies titles and labels, removes bar annotations and applies the SimpleBars
 * style with gradient shading. StartTest runs UpdateData_Test every 500 ms and posts a fast redraw
 * to the main UI context, while subclasses provide all four UpdateData_ methods.
 */
using System;
using System.Windows.Forms;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;


namespace RaldaVan
{
	/// <summary>
	/// Base class for any ProEssentials graph control.
	/// </summary>
	public abstract class MyPego : Pego 
	{
        #region  Private Data Members -------------------------------

        public int POINTS_PER_CHANNEL = 10;
        public int NCHANNELS = IsmBand.COUNT_WIFICHANNELS_24X_5X;
        public int MAX_FREQUENCIES = 100;

		private Form m_frmHost = null;
		protected System.Collections.ArrayList m_oListSubsetLabels;
		protected System.Collections.ArrayList m_oListPointLabels;

		private ChartingMode m_eChartingMode = ChartingMode.Dots;
		private string m_strChartTitle = "Chart's Title";
		private string m_strChartSubtitle = "Chart's Subtitle";
		/// <summary>
		/// Default size of 10 subsets by 30 points; every CreateChart call goes back to these
		/// because ReDimension here leaves them unchanged.
		/// </summary>
		private int m_iNSubsets = 10;
		private int m_iNDataPoints = 30;
		private string m_strXAxisLabel = "X-Axis Label";
		private string m_strYAxisLabel = "Y-Axis Label";
        private PeCommon.DefaultFontSize m_eDefaultFontSize = PeCommon.DefaultFontSize.Medium;
        /// <summary>
        /// Public and static here; the constructor reads it as the CircQ capacity.
        /// </summary>
        public static int MAX_SWEEPS = 95;

		protected double m_dMinXCoordinate;
		protected double m_dMaxXCoordinate;
        protected double m_dMinYCoordinate;
        protected double m_dMaxYCoordinate;

        /// <summary>
        /// Replaced by ReDimension with Subsets * Points entries each, 300 with the default 10 by
        /// 30.
        /// </summary>
        protected float[] MyXData = new float[100];
        protected float[] MyYData = new float[100];
        protected float[] MyZData = new float[100];


        protected PeCommon pecommon;
        private Timer timer1;
        private CircQ m_CircQ;

        #endregion Private Data Members -------------------------------

        /// <summary>
        /// Only UpdateData_Test is called in this class, once per timer tick; the second
        /// UpdateData_Real overload takes its values from the caller's array.
        /// </summary>
        public abstract bool UpdateData_Test();
        public abstract bool UpdateData_Zero();
        public abstract bool UpdateData_Real();
        public abstract bool UpdateData_Real(System.Single[] NewData);

		#region  Properties ---------------------------------------------
		protected Form BRAVATIX_HostForm
		{
			get { return m_frmHost; }
			set { m_frmHost = value; }
		}
		protected ChartingMode ThisChartingMode
		{
			set { m_eChartingMode = value; }
			get { return m_eChartingMode; }
		}
		protected virtual string BRAVATIX_ChartTitle
		{
			set { m_strChartTitle = value; }
			get { return m_strChartTitle; }
		}
		protected virtual string BRAVATIX_ChartSubtitle
		{
			set { m_strChartSubtitle = value; }
			get { return m_strChartSubtitle; }
		}
		protected virtual int BRAVATIX_NSubsets
		{
			set { m_iNSubsets = value; }
			get { return m_iNSubsets; }
		}
		protected virtual int BRAVATIX_NDataPoints
		{
			set { m_iNDataPoints = value; }
			get { return m_iNDataPoints; }
		}
		protected virtual string BRAVATIX_XAxisLabel
		{
			set { m_strXAxisLabel = value; }
			get { return m_strXAxisLabel; }
		}
		protected virtual string BRAVATIX_YAxisLabel
		{
			set { m_strYAxisLabel = value; }
			get { return m_strYAxisLabel; }
		}
        protected PeCommon.DefaultFontSize BRAVATIX_FontSize
		{
			set { m_eDefaultFontSize = value; }
			get { return m_eDefaultFontSize; }
		}
        protected System.Collections.ArrayList SubsetLabels
		{
			// The current list is cleared before another list replaces it; passing that same
			// list in keeps it.
			set { if (!ReferenceEquals(m_oListSubsetLabels, value)) m_oListSubsetLabels.Clear(); m_oListSubsetLabels = value; }
			get { return m_oListSubsetLabels; }
		}
        protected System.Collections.ArrayList PointLabels
		{
			// As with SubsetLabels, the list being replaced is emptied, so any other holder of it
			// sees it empty afterwards.
			set { if (!ReferenceEquals(m_oListPointLabels, value)) m_oListPointLabels.Clear(); m_oListPointLabels = value; }
			get { return m_oListPointLabels; }
		}
		public virtual double MinXCoordinate
		{
			set { m_dMinXCoordinate = value; }
			get { return m_dMinXCoordinate; }
		}
		public virtual double MaxXCoordinate
		{
			set { m_dMaxXCoordinate = value; }
			get { return m_dMaxXCoordinate; }
		}
		protected virtual double MinYCoordinate
		{
			set { m_dMinYCoordinate = value; }
			get { return m_dMinYCoordinate; }
		}
        /// <summary>
        /// A positive maximum sets manual min-and-max Y scaling, while zero or less fixes only the
        /// minimum; pecommon must already exist.
        /// </summary>
        public virtual double MaxYCoordinate
        {
            set 
            { 
                m_dMaxYCoordinate = value;
                if (m_dMaxYCoordinate > 0)
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate);
                else
                    pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate);
            }
			get { return m_dMaxYCoordinate; }
		}
        protected CircQ CircQData
        {
            set { m_CircQ = value;}
			get { return m_CircQ; }
		}
		#endregion  Properties ---------------------------------------------

		#region  Constructor and Initialize ---
		/// <summary>
		/// pecommon is created first because CreateChart styles the chart through it; the labels
		/// use the control's current PeData counts, before ReDimension changes them.
		/// </summary>
		public MyPego()
		{
			DataGlobals oRef = DataGlobals.Instance;

			pecommon = new PeCommon(this, BRAVATIX_FontSize);

			// Create SubsetLabels Arraylist
			m_oListSubsetLabels = new System.Collections.ArrayList();
			SubsetLabels.Clear();
			for (int a = 0; a < PeData.Subsets; a++)
				SubsetLabels.Add("Sub"+(a+1).ToString());

			// Create PointLabels Arraylist
			m_oListPointLabels = new System.Collections.ArrayList();
			PointLabels.Clear();
			// Here the points carry the "Ch #" labels and the subsets "Sub" labels, the reverse of
			// the 3D control's channel subsets and sweep points.
			for (int a = 0; a < PeData.Points; a++)
                PointLabels.Add("Ch #" + (a + 1).ToString());


            timer1 = new System.Windows.Forms.Timer();
            timer1.Tick += new System.EventHandler(timer1_Tick);

            if (null == CircQData)
                CircQData = new CircQ(MAX_SWEEPS);
            CircQData.Reset();
			CreateChart();

		}
        // ============================================================================
        protected void ResetPointLabels() 
        {
            int i;

            // Copies stored labels only when the list has at least PeData.Points entries; with
            // fewer, the chart's point labels stay as they are.
            if (m_oListPointLabels.Count < PeData.Points)
                return;
            for (i = 0; i < PeData.Points; i++)
            {
                PeString.PointLabels[i] = (String)m_oListPointLabels[i];
            }
        }
        // ============================================================================
        protected void ResetSubsetLabels() 
        {
            int i;
            if (m_oListSubsetLabels.Count < PeData.Subsets)
                return;
            for (i = 0; i < PeData.Subsets; i++)
            {
                PeString.SubsetLabels[i] = (String)m_oListSubsetLabels[i];
            }
        }
        // ============================================================================
        public void StartTest()
        {
            // Each tick calls UpdateData_Test and posts a redraw, about twice a second once
            // started.
            timer1.Interval = 500;    // 500 ms
            timer1.Enabled = true;

        }
        // ============================================================================
        private void timer1_Tick(System.Object sender, System.EventArgs e)
        {
            UpdateData_Test();
            // The data update runs on the UI thread where WinForms timers tick; the redraw is
            // handed to OurMainUiContext.Post with this control as its argument.
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pego, this);
        }
		#endregion  Constructor ---

		#region Resize Data
        // ============================================================================
        public virtual void ReDimension(int iNSubsets, int iNDataPoints) 
        {
			// Unlike the 3D version, the BRAVATIX_ counts are not updated, so a later CreateChart goes
			// back to the stored sizes.
			PeData.Subsets		= iNSubsets; 
			PeData.Points		= iNDataPoints;

            // Resize arrays
            MyXData = new System.Single[ PeData.Subsets * PeData.Points ];
            // All three arrays hold PeData.Subsets * PeData.Points floats, and any earlier
            // contents are dropped.
            MyYData = new System.Single[ PeData.Subsets * PeData.Points ];
            MyZData = new System.Single[ PeData.Subsets * PeData.Points ];
        } 
        #endregion

        #region Various
        // ============================================================================
        public void CommitProperties()
		{
			// Does nothing on a disposed control; otherwise Reinitialize applies pending settings,
			// and any exception is caught and logged, not rethrown.
			if (this.IsDisposed)
				return;

			try
			{
				PeFunction.Reinitialize();
			}
            catch (System.Exception ce)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ce.Message.ToString());
			}
		}
        // ============================================================================
        protected void CreateChartCommon_I()
        {
            // Sizing comes first because the label copies below compare their list lengths against
            // the new PeData counts.
            ReDimension(BRAVATIX_NSubsets, BRAVATIX_NDataPoints);

            PeString.MainTitle = BRAVATIX_ChartTitle;
            PeString.SubTitle = BRAVATIX_ChartSubtitle;
            PeString.XAxisLabel = BRAVATIX_XAxisLabel;
            PeString.YAxisLabel = BRAVATIX_YAxisLabel;
            ResetSubsetLabels();
            ResetPointLabels();

            // clear all bottom titles
            PeString.MultiBottomTitles[0] = "  ";


        }
        // ============================================================================
        protected void CreateChart()
        {
            // A disposed control is left alone, since every step below touches the chart.
            if (this.IsDisposed)
                return;

            CreateChartCommon_I();

            //==========================================================================
            // Remove bar annotation arrow/line pairs
            Annotations annotations = new Annotations(this);
            // A new Annotations helper wrapped around this control clears any bar annotations
            // before the style is applied.
            annotations.RemoveAllBarAnnotations();

            // apply this style over existing customizations to finish setup
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);
            pecommon.PlotOptions(true);   // true = gradient shading
            pecommon.SetFonts();
            pecommon.SetLegendStyle(LegendStyle.OldStyle);
            pecommon.SetCursorPrompting(false, CursorPromptLocation.Specific);
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            // Selects axis 0 as the working axis for the grid setting that follows.
            PeGrid.WorkingAxis = 0;

            PeGrid.Option.CustomGridNumbersY = true;
        }
        #endregion
        }
}
