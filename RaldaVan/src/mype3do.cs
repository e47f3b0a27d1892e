/*
 * Provides an abstract 3D bar chart control built on the charting library's Pe3do class, whose
 * data comes from subclasses through the UpdateData_ methods. The constructor builds default
 * subset and point labels, a CircQ of MAX_SWEEPS entries, a WinForms timer and the starting view
 * angles, then calls CreateChart. CreateChart sizes the data with ReDimension, applies titles,
 * labels, style and scrollbar settings, saves the chart into m_MemoryStream, zero-fills it and
 * redraws. StartTest drives a 500 ms loop that calls UpdateData_Test and posts a fast redraw to
 * the main UI context. WndProc turns horizontal and vertical scroll messages into clamped rotation
 * and viewing-height changes and stores them in DegreeOfRotation and ViewingHeight, which
 * CreateChart applies again on its next run.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.IO;

using CalvaTro;

namespace RaldaVan
{
	/// <summary>
	/// Subclasses supply the data through UpdateData_Test, UpdateData_Zero and UpdateData_Real,
	/// while this class owns chart setup, the test timer and the scroll handling.
	/// </summary>
	public abstract class MyPe3do : Pe3do
	{

        #region  Private Data Members -------------------------------

        public int POINTS_PER_CHANNEL = 10;
        public int NCHANNELS = IsmBand.COUNT_WIFICHANNELS_24X_5X;
        public int MAX_FREQUENCIES = 100;


        private Form m_frmHost = null;
		protected ArrayList m_oListSubsetLabels;
		protected ArrayList m_oListPointLabels;
        /// <summary>
        /// Read at construction as the default point count and as the CircQ capacity, so changing
        /// it later does not resize a chart or queue that already exists.
        /// </summary>
        protected static int MAX_SWEEPS = 95;

		private ChartingMode m_eChartingMode = ChartingMode.Dots;
		/// <summary>
		/// These defaults are what CreateChartCommon_I writes to the chart. CreateChart runs inside
		/// this class's constructor, before any subclass constructor body, so only overrides of the
		/// virtual BRAVATIX_ properties can change the first chart.
		/// </summary>
		private string m_strChartTitle = "BasicChannelSpectrogramXYZ";
		private string m_strChartSubtitle = "Chart's Subtitle";
		private int m_iNSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
		private int m_iNDataPoints = MAX_SWEEPS;
		private string m_strXAxisLabel = "X-Axis Label";
		private string m_strYAxisLabel = "Y-Axis Label";
        private string m_strZAxisLabel = "Z-Axis Label";
        private PeCommon.DefaultFontSize m_eDefaultFontSize = PeCommon.DefaultFontSize.Medium;

		/// <summary>
		/// Bounds kept for subclasses; of these, only the MaxYCoordinate setter pushes its value on
		/// to the chart.
		/// </summary>
		protected double m_dMinXCoordinate;
		protected double m_dMaxXCoordinate;
		protected double m_dMinYCoordinate;
		protected double m_dMaxYCoordinate;

        /// <summary>
        /// Sized 100 here, but ReDimension replaces all three with Subsets * Points entries each
        /// time the chart is built.
        /// </summary>
        protected float[] MyXData = new float[100];
        protected float[] MyYData = new float[100];
        protected float[] MyZData = new float[100];

		/// <summary>
		/// Created first in the constructor because the MaxYCoordinate setter and CreateChart both
		/// call into it.
		/// </summary>
		protected PeCommon pecommon;
		private Timer timer1;
        private CircQ m_CircQ;

		/// <summary>
		/// Holds the chart saved by CreateChart after styling and before UpdateData_Zero fills in
		/// values; each CreateChart run disposes the previous stream first.
		/// </summary>
		public System.IO.MemoryStream m_MemoryStream ;

        #endregion Private Data Members -------------------------------

		/// <summary>
		/// CreateChart calls UpdateData_Zero(0) to fill the grid with zeros, and each timer tick
		/// calls UpdateData_Test; their bool results are not read here.
		/// </summary>
		public abstract bool UpdateData_Test();
        public abstract bool UpdateData_Zero(int iWhichMode);
        public abstract bool UpdateData_Real();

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
		protected virtual string BRAVATIX_ZAxisLabel
		{
			set { m_strZAxisLabel = value; }
			get { return m_strZAxisLabel; }
		}
        
        
        protected PeCommon.DefaultFontSize BRAVATIX_FontSize
		{
			set { m_eDefaultFontSize = value; }
			get { return m_eDefaultFontSize; }
		}
        protected ArrayList SubsetLabels
		{
			// The old list is cleared before another list is stored; a null current list would
			// throw here.
			set { if (!ReferenceEquals(m_oListSubsetLabels, value)) m_oListSubsetLabels.Clear(); m_oListSubsetLabels = value; }
			get { return m_oListSubsetLabels; }
		}
        /// <summary>
        /// Same replace rule as SubsetLabels: the list being replaced is emptied, so any other
        /// holder of it sees it empty afterwards.
        /// </summary>
        protected ArrayList PointLabels
		{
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
        /// A positive maximum sets manual min-and-max Y scaling, while zero or a negative value
        /// sets only the minimum manually. For example, the constructor's -1 takes the Min branch.
        /// Needs pecommon to exist before it is set.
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
        public CircQ CircQData
        {
            set { m_CircQ = value;}
			get { return m_CircQ; }
		}

		/// <summary>
		/// Fixed at the channel count from IsmBand, the same value used as the default subset
		/// count.
		/// </summary>
		protected int MaxSupportedChannels
		{
			get { return IsmBand.COUNT_WIFICHANNELS_24X_5X;}
		}


        #endregion Properties ---------------------------------------------

		#region  Constructor and Initialize ---
		/// <summary>
		/// Order matters here: pecommon must exist before MaxYCoordinate is set, and the labels,
		/// CircQ and view angles must be in place before CreateChart reads them.
		/// </summary>
		public MyPe3do()
		{
			DataGlobals oRef = DataGlobals.Instance;

			pecommon = new PeCommon(this, BRAVATIX_FontSize);

			// Create SubsetLabels Arraylist
			m_oListSubsetLabels = new ArrayList();
			SubsetLabels.Clear();
			// These loops use the control's current PeData counts, not BRAVATIX_NSubsets, so the label
			// count may not match until ReDimension runs.
			for (int a = 0; a < PeData.Subsets; a++)
				SubsetLabels.Add("Ch #"+(a+1).ToString());

			// Create PointLabels Arraylist
			m_oListPointLabels = new ArrayList();
			PointLabels.Clear();
			// Point labels read "Sweep #1", "Sweep #2" and so on; ResetPointLabels copies them
			// only if there are at least as many as PeData.Points.
			for (int a = 0; a < PeData.Points; a++)
                PointLabels.Add("Sweep #" + (a + 1).ToString());


            // Create CircQData
            if( null == CircQData )
                CircQData = new CircQ(MAX_SWEEPS);
            // The queue gets MAX_SWEEPS slots, the same number as the default data-point count,
            // and is reset before CreateChart first draws.
            CircQData.Reset();




			m_MemoryStream = null;
            // Goes through the property setter, so pecommon is told to fix only the Y minimum,
            // because -1 is not positive.
            MaxYCoordinate = -1;

            timer1 = new System.Windows.Forms.Timer();
            timer1.Tick += new System.EventHandler(timer1_Tick);
            // Starting view of height 15 and rotation 314 degrees; CreateChart copies both to the
            // scrollbar, and WndProc later keeps them within -50..50 and 0..359.
            ViewingHeight = 15;
            DegreeOfRotation = 314;

			CreateChart();

		}
        // ============================================================================
        protected void ResetPointLabels() 
        {
            // Copies stored labels into the chart only when the list has at least PeData.Points
            // entries. With 95 points and 30 labels nothing changes; a non-string entry would
            // throw on the cast.
            int i;

            if (m_oListPointLabels.Count < PeData.Points)
                return;
            for (i = 0; i < PeData.Points; i++)
            {
                PeString.PointLabels[i]   = (String)m_oListPointLabels[i];
            }
        }
        // ============================================================================
        protected void ResetSubsetLabels() 
        {
            // Same rule for subsets: too few stored labels leaves the chart's subset labels as
            // they are.
            int i;
            if (m_oListSubsetLabels.Count < PeData.Subsets)
                return;
            for (i = 0; i < PeData.Subsets; i++)
            {
                PeString.SubsetLabels[i]   = (String)m_oListSubsetLabels[i];  
            }
        }
        // ============================================================================
        public void StartTest()
        {
            // Each tick calls UpdateData_Test and then posts a redraw, so the chart refreshes
            // about twice a second; calling this again only sets the same interval once more.
            timer1.Interval = 500;    // 500 ms
            timer1.Enabled = true;
        }
        // ============================================================================
        private void timer1_Tick(System.Object sender, System.EventArgs e)
        {
            // A WinForms timer ticks on the UI thread, so the data update runs there, while the
            // redraw is handed to OurMainUiContext.Post with this control as its argument.
            UpdateData_Test();
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pe3do, this);
        }
		#endregion  Constructor ---

		#region Resize Data
        // ============================================================================
        public virtual void ReDimension(int iNSubsets, int iNDataPoints) 
        {
			// The BRAVATIX_ values are updated along with PeData, so a later CreateChart keeps this
			// size.
			PeData.Subsets		= BRAVATIX_NSubsets		= iNSubsets; 
			PeData.Points		= BRAVATIX_NDataPoints	= iNDataPoints;

            // Resize arrays
            MyXData = new System.Single[ PeData.Subsets * PeData.Points ];
            // All three arrays hold PeData.Subsets * PeData.Points floats, for example 3 subsets
            // by 95 points gives 285, and any earlier contents are dropped.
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
            // Sizing comes first because ResetSubsetLabels and ResetPointLabels compare their list
            // lengths against the new PeData counts.
            ReDimension(BRAVATIX_NSubsets, BRAVATIX_NDataPoints);

            PeString.MainTitle = BRAVATIX_ChartTitle;
            PeString.SubTitle = BRAVATIX_ChartSubtitle;
            PeString.XAxisLabel = BRAVATIX_XAxisLabel;
            PeString.YAxisLabel = BRAVATIX_YAxisLabel;
            PeString.ZAxisLabel = BRAVATIX_ZAxisLabel;
            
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


            PePlot.PolyMode = PolyMode.ThreeDBar;		// Important - Polymode

            PeUserInterface.Scrollbar.HorzScrollBar = true;
			PeUserInterface.Scrollbar.VertScrollBar = true;
			// Restores the angles WndProc last stored, so a rebuilt chart keeps the user's
			// rotation and viewing height.
			PeUserInterface.Scrollbar.ViewingHeight = ViewingHeight;
			PeUserInterface.Scrollbar.DegreeOfRotation = DegreeOfRotation;

			PePlot.Method = ThreeDGraphPlottingMethod.Two;

			PeUserInterface.RotationDetail = RotationDetail.FullDetail;
			PeUserInterface.RotationIncrement = RotationIncrement.IncBy1;


            #region Common settings
            PeConfigure.ImageAdjustLeft = 0;   // (pixels) Adjust the start of the Horizontal Axis
			PeConfigure.ImageAdjustRight = 0;  // (pixels) Adjust the end of the Horizontal Axis
			PeConfigure.ImageAdjustBottom = 0;  // (pixels) Adjust the end of the Vertical Axis

            // The grid starts with a manual Y range of 0 to 100.
            PeGrid.Configure.ManualMinY = 0;
            PeGrid.Configure.ManualMaxY = 100;

            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);
			pecommon.PlotOptions(false);   // false = no gradient shading
			pecommon.SetFonts();
			pecommon.SetLegendStyle(LegendStyle.OldStyle);
			pecommon.SetCursorPrompting(false, CursorPromptLocation.Specific);
			pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

			// adjust fonts  
			PeFont.FontSize			= FontSize.Small;
            PeFont.SizeAxisLabelCntl = 1.5F;
			PeFont.SizeGridNumberCntl = 1.5F;
			PeFont.SizeLegendCntl = 1.5F;
			
			PeGrid.Option.CustomGridNumbersY = true;
			PeGrid.Option.CustomGridNumbersX = true;
			PeGrid.Option.CustomGridNumbersZ = true;

            #endregion

            // delete any pre-existing empty image
            if (m_MemoryStream != null)
            {
                m_MemoryStream.Flush();
                m_MemoryStream.Close();
                m_MemoryStream.Dispose();
                m_MemoryStream = null;
            }

            m_MemoryStream = new System.IO.MemoryStream();
            // The saved stream takes the configured chart before UpdateData_Zero writes any values
            // into it.
            m_MemoryStream = PeFunction.SaveObjectToStream();

            // fill grid with zero data
            UpdateData_Zero(0);

            // FastRedraw
            try
            {
                PeFunction.ReinitializeResetImage();// causes implicit call to .Draw()

            }
            catch (System.Exception ce)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ce.Message.ToString());
            }
		}
        // ============================================================================
        private static int HiWord(int number)
        {
            // The arithmetic shift keeps the sign for negative input, so -65536 (0xFFFF0000) gives
            // -1; otherwise the result is the upper 16 bits as 0..65535, e.g. 0x00050004 gives 5.
            if ((number & 0x80000000) == 0x80000000)
                return (number >> 16);
            else
                return (number >> 16) & 0xffff;
        }
        private static int LoWord(int number)
        {
            // Keeps the low 16 bits as 0..65535; for scroll messages this is the request code,
            // e.g. 0x00050004 gives 4, SB_THUMBPOSITION.
            return number & 0xffff;
        }
		#endregion Public Functions


        #region Message Processing ------------------ 

        /// <summary>
        /// Static, so one flag is shared by every instance of every subclass; WndProc sets it on
        /// any scroll message and clears it on SB_ENDSCROLL.
        /// </summary>
        static bool m_bIsLeftButtonDown = false;
        public static bool IsLeftButtonDown
        {
            get { return m_bIsLeftButtonDown; }
            set { m_bIsLeftButtonDown = value; }
        }

        /// <summary>
        /// Last viewing height, kept within -50..50 by WndProc and applied to the scrollbar by
        /// CreateChart.
        /// </summary>
        private int m_iViewingHeight;
        protected int ViewingHeight
        {
            get { return m_iViewingHeight; }
            set { m_iViewingHeight = value; }
        }

        /// <summary>
        /// Last rotation in degrees, kept within 0..359 by WndProc and applied to the scrollbar by
        /// CreateChart.
        /// </summary>
        private int m_iDegreeOfRotation;
        protected int DegreeOfRotation
        {
            get { return m_iDegreeOfRotation; }
            set { m_iDegreeOfRotation = value; }
        }


        #region WM Scroll, Get/Set ------------------ 
        /// <summary>
        /// Bar identifiers for the user32 scroll functions; WndProc passes 1, the SBS_VERT value,
        /// to SetScrollPos.
        /// </summary>
        public  const int SBS_HORZ = 0x0;
		public  const int SBS_VERT = 0x1;
		public  const int SBS_CTL = 0x2;
		public  const int SBS_BOTH = 0x3;

		/// <summary>
		/// Request codes carried in the low word of WParam for both scroll messages.
		/// </summary>
		public const int SB_LINEUP = 0;
		public const int SB_LINEDOWN = 1;
		public const int SB_PAGEUP = 2;
		public const int SB_PAGEDOWN = 3;
		public const int SB_THUMBPOSITION = 4;
		public const int SB_THUMBTRACK = 5;
		public const int SB_TOP = 6;
		public const int SB_BOTTOM = 7;
		public const int SB_ENDSCROLL  = 8;



		/// <summary>
		/// Window message ids; WndProc acts on WM_HSCROLL and WM_VSCROLL.
		/// </summary>
		private const int WM_VSCROLL = 0x0115;
		private const int WM_HSCROLL = 0x0114;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_MOUSEWHEEL = 0x020A;
		private const int WM_RBUTTONDOWN = 0x0204;  // Right mouse button events
		private const int WM_RBUTTONUP = 0x0205;

        /// <summary>
        /// Packs two 16-bit halves into one int, low word first in the arguments: MakeLong(4, 5)
        /// gives 0x00050004.
        /// </summary>
        private static int MakeLong(int LoWord, int HiWord)
        {

            return (HiWord << 16) | (LoWord & 0xFFFF);

        }
        /// <summary>
        /// Same packing as MakeLong, returned as an IntPtr for use as a message parameter.
        /// </summary>
        private static IntPtr MakeLParam(int LoWord, int HiWord)
        {

            return ((IntPtr)((HiWord << 16) | (LoWord & 0xFFFF)));

        }



        /// <summary>
        /// Win32 scroll-bar functions from user32; WndProc calls SetScrollPos with bRedraw 0, so
        /// the bar position changes without a repaint.
        /// </summary>
        [DllImport("user32")]
        public static extern int SetScrollRange(IntPtr hwnd, int nBar, int nMinPos, int nMaxPos, int bRedraw);

        [DllImport("user32")]
        public static extern int GetScrollPos(IntPtr hwnd, int nBar);

        [DllImport("user32")]
        public static extern int SetScrollPos(IntPtr hwnd, int nBar, int nPos, int bRedraw);
        #endregion
        // ===============================
        protected override void WndProc(ref Message msg)
        {
            // Horizontal scrolls drive rotation and vertical scrolls drive viewing height, each
            // clamped; then the vertical bar is synced and the message always goes on to the base
            // handler.
            MyPe3do oPe3do = this;

			if (WM_HSCROLL == msg.Msg)
			{
				if (oPe3do != null)
				{
					int iWParamLo = LoWord((int) msg.WParam);
					int iWParamHi = HiWord((int)msg.WParam);
					string str1 = iWParamLo.ToString();

                    // Marks a drag as in progress for any horizontal scroll code; only
                    // SB_ENDSCROLL below clears it.
                    IsLeftButtonDown = true;
					// Steps are 1, 5 or 100 degrees, clamped to 0..359; e.g. at 2 a page-up gives
					// -3, stored as 0. Thumb codes match no case and leave rotation unchanged
					// here.
					switch (iWParamLo)
					{
						case SB_LINEUP:
							oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation -= 1;
							if( oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation <  0 )
								oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation = 0;
							break;
						case SB_LINEDOWN:
							oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation += 1;
							if( oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation >  359 )
								oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation = 359;
							break;
						case SB_PAGEUP:
							oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation -= 5;
							if( oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation <  0 )
								oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation = 0;
							break;
						case SB_PAGEDOWN:
							oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation += 5;
							if( oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation >  359 )
								oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation = 359;
							break;
						case SB_TOP: // normally used for going to begin - we'll use for 100 jump
							oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation -= 100;
							if( oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation <  0 )
								oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation = 0;
							break;
						case SB_BOTTOM: // normally used for going to end - we'll use for 100 jump
							oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation += 100;
							if( oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation >  359 )
								oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation = 359;
							break;
						case SB_ENDSCROLL: // user released mouse, we're Finally finished
							IsLeftButtonDown = false;
							if( oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation <  0 )
								oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation = 0;
							if( oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation >  359 )
								oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation = 359;
							break;
					}
                    // Stores the clamped rotation so the next CreateChart applies it again.
                    DegreeOfRotation = oPe3do.PeUserInterface.Scrollbar.DegreeOfRotation;
				}

			}

			if (WM_VSCROLL == msg.Msg)
			{
				if (oPe3do != null)
				{
					int iWParamLo = LoWord((int)msg.WParam);
					int iWParamHi = HiWord((int)msg.WParam);
					string str1 = iWParamLo.ToString();

                    IsLeftButtonDown = true;
					// Same steps for viewing height, clamped to -50..50; e.g. at 48 a page-down
					// gives 53, stored as 50.
					switch (iWParamLo)
					{
                        case SB_LINEUP:
                            oPe3do.PeUserInterface.Scrollbar.ViewingHeight -= 1;
                            if (oPe3do.PeUserInterface.Scrollbar.ViewingHeight < -50)
                                oPe3do.PeUserInterface.Scrollbar.ViewingHeight = -50;
                            break;
                        case SB_LINEDOWN:
                            oPe3do.PeUserInterface.Scrollbar.ViewingHeight += 1;
                            if (oPe3do.PeUserInterface.Scrollbar.ViewingHeight > 50)
                                oPe3do.PeUserInterface.Scrollbar.ViewingHeight = 50;
                            break;
                        case SB_PAGEUP:
                            oPe3do.PeUserInterface.Scrollbar.ViewingHeight -= 5;
                            if (oPe3do.PeUserInterface.Scrollbar.ViewingHeight < -50)
                                oPe3do.PeUserInterface.Scrollbar.ViewingHeight = -50;
                            break;
                        case SB_PAGEDOWN:
                            oPe3do.PeUserInterface.Scrollbar.ViewingHeight += 5;
                            if (oPe3do.PeUserInterface.Scrollbar.ViewingHeight > 50)
                                oPe3do.PeUserInterface.Scrollbar.ViewingHeight = 50;
                            break;
                        case SB_TOP: // normally used for going to begin - we'll use for 100 jump
                            oPe3do.PeUserInterface.Scrollbar.ViewingHeight -= 100;
                            if (oPe3do.PeUserInterface.Scrollbar.ViewingHeight < -50)
                                oPe3do.PeUserInterface.Scrollbar.ViewingHeight = -50;
                            break;
                        case SB_BOTTOM: // normally used for going to end - we'll use for 100 jump
                            oPe3do.PeUserInterface.Scrollbar.ViewingHeight += 100;
                            if (oPe3do.PeUserInterface.Scrollbar.ViewingHeight > 50)
                                oPe3do.PeUserInterface.Scrollbar.ViewingHeight = 50;
                            break;
                        case SB_ENDSCROLL: // user released mouse, we're Finally finished
                            IsLeftButtonDown = false;
                            if (oPe3do.PeUserInterface.Scrollbar.ViewingHeight < -50)
                                oPe3do.PeUserInterface.Scrollbar.ViewingHeight = -50;
                            if (oPe3do.PeUserInterface.Scrollbar.ViewingHeight > 50)
                                oPe3do.PeUserInterface.Scrollbar.ViewingHeight = 50;
                            break;
					}
					// Stores the clamped height, which the SetScrollPos call below and the next
					// CreateChart both use.
					ViewingHeight =	oPe3do.PeUserInterface.Scrollbar.ViewingHeight;
				}
			}
            // keep control oriented when we Redraw
            try { SetScrollPos(msg.HWnd, 1, ViewingHeight, 0); } catch (EntryPointNotFoundException) { }

			// Finally, call appropriate base function
            try
            {
                // Runs for every message, including the scrolls handled above; its exceptions are
                // logged and not rethrown.
                base.WndProc(ref msg);
            }
            catch (System.Exception ce)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ce.Message.ToString());
            }
        }
        #endregion message processing ------------------ 

	}
}
