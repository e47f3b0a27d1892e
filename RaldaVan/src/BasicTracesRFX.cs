/*
 * Wraps a ProEssentials Pesgo control as a spectrum trace chart and holds the settings that the
 * heatmap subclass also relies on. The title, subtitle and axis-label setters write the control at
 * once and also cache the text. CreateChart pushes into the control the cached text, any subset
 * labels and colors, an x frequency range chosen by spectrum type, and default data. The y range
 * in dBm is stored here and reaches the control only through TracesUseAutoScaling. Raising the
 * maximum sets a new-acquisition flag that clears DataGlobals.HasScanOfficiallyBegun. Marker and
 * vertical-trace-bar requests are handed on to Annotations and UpdateGui.
 */
using System;
using System.Collections;
using CalvaTro;

namespace RaldaVan
{
    /// <summary>
    /// Base class of the trace charts
    /// </summary>
    public class BasicTracesRFX
    {
        #region VARIABLES
        /// <summary>
        /// The constructor sets this to the instance itself, and the ThisChart property can replace
        /// it.
        /// </summary>
        protected BasicTracesRFX m_ThisChart;
        #endregion

        #region MEMBER VARIABLES
        protected bool m_bIsNewDaqSession = false;
        /// <summary>
        /// The seed truncates DateTime.Now.Ticks to an int.
        /// </summary>
        protected System.Random Rand_Num = new System.Random((int)System.DateTime.Now.Ticks);
        /// <summary>
        /// This is public and is also handed to PeCommon and to each Annotations object.
        /// </summary>
        public Gigasoft.ProEssentials.Pesgo m_pesgo = null;
        /// <summary>
        /// These cached strings are written back by CreateChart, so they override any text set
        /// directly on the control in the meantime.
        /// </summary>
        protected String m_strTitle = "";
        protected String m_strSubTitle = "";
        protected String m_strXAxisLabel = "";
        protected String m_strYAxisLabel = "";
        /// <summary>
        /// These lists are applied in CreateChart only when each holds at least as many entries as
        /// there are subsets.
        /// </summary>
        protected ArrayList m_oListSubsetColors = null;
        protected ArrayList m_oListSubsetLabels = null;
        protected SpectrumType m_eSpectrumType;
        protected PeCommon pecommon;
        
        protected int m_nSinCounter = 0;
    
         //generator variables for REALTIME
        protected int m_nRealTimeCounter = 1;
        long[] s_ai64RealTimeFrequenciesHZ = new long[14000];
        int[] s_aiRealTimeSignalStrengthsDbm = new int[14000];

        
         //durations for zooming
        public static double m_dStartTime = 0.0;
        public static double m_dZoomStart = 0.0;
        public static double m_dZoomEnd = 0.0;
        public static double m_dZoomInterval = 0.0;
        public static double m_dZoomSmallInterval = 0.0;

        public bool m_bRemoveRoiAnnotation = true;
        #endregion

        #region DELEGATES
        /// <summary>
        /// The signature matches CrossThreadMethod_UpdateVerticalTraceLine.
        /// </summary>
        public delegate void Delegate_UpdateVerticalTraceLine(int iPercent);
        #endregion

        #region PROPERTIES
        public bool RemoveRoiAnnotation { get { return m_bRemoveRoiAnnotation; } set { m_bRemoveRoiAnnotation = value; } }

        public BasicTracesRFX ThisChart { get { return m_ThisChart; } set { m_ThisChart = value; } }
        public SpectrumType TypeOfSpectrum { get { return m_eSpectrumType; } set { m_eSpectrumType = value; } }

        //------------------------------------------------
        public ArrayList SubsetColors
        { 
            get { return m_oListSubsetColors; } 
            set 
            {
                // Clears the old list before swapping in the new one. If the caller passed back
                // the same list it just read, it is kept as is. A null current list throws here.
                if (!ReferenceEquals(m_oListSubsetColors, value))
                    m_oListSubsetColors.Clear();
                m_oListSubsetColors = value; 
            } 
        }
        //------------------------------------------------
        public ArrayList SubsetLabels
        {
            get { return m_oListSubsetLabels; }
            // As with SubsetColors, the replaced list is emptied, so any other code still holding
            // it sees it cleared.
            set
            {
                if (!ReferenceEquals(m_oListSubsetLabels, value))
                    m_oListSubsetLabels.Clear();
                m_oListSubsetLabels = value;
            }
        }
        //------------------------------------------------
        public int NSubsets
        { 
            // This writes the control directly and updates no total-point count. The heatmap's
            // CountTargetRows does update one.
            get { return m_pesgo.PeData.Subsets; }
            set { m_pesgo.PeData.Subsets = value; }
        }
        //------------------------------------------------
        public int NDataPoints
        {
            get { return m_pesgo.PeData.Points; }
            set { m_pesgo.PeData.Points = value; }
        }

        //------------------------------------------------
        public String Title
        {
            // The getter reads from the control. The setter writes the control and the cached
            // field in one chained assignment.
            get { return m_pesgo.PeString.MainTitle; }
            set { m_pesgo.PeString.MainTitle = m_strTitle = value; }
        }
        //------------------------------------------------
        public String SubTitle
        {
            get { return m_pesgo.PeString.SubTitle; }
            set { m_pesgo.PeString.SubTitle = m_strSubTitle = value; }
        }
        //------------------------------------------------
        public String XAxisLabel
        {
            get { return m_pesgo.PeString.XAxisLabel; }
            set { m_pesgo.PeString.XAxisLabel = m_strXAxisLabel = value; }
        }
        //------------------------------------------------
        public String YAxisLabel
        {
            get { return m_pesgo.PeString.YAxisLabel; }
            set { m_pesgo.PeString.YAxisLabel = m_strYAxisLabel = value; }
        }

        //------------------------------------------------
        public bool NewDaqSession
        {
            get { return m_bIsNewDaqSession; }
            // Only a true value clears HasScanOfficiallyBegun. Setting false leaves that global
            // unchanged.
            set 
            { 
                m_bIsNewDaqSession = value;
                if (m_bIsNewDaqSession == true)
                {
                    DataGlobals.HasScanOfficiallyBegun = false;
                }
            }
        }

        /// <summary>
        /// These are the default y bounds in dBm, and the constructor assigns them again.
        /// </summary>
        protected double m_dMaxYCoordinate_dBm = -30.0;
        protected double m_dMinYCoordinate_dBm = -118.0;

        protected bool m_bUseAutoScaling = false;

        public bool TracesUseAutoScaling
        {
            set
            {
                // True lets the control auto-scale Y. False pins Y to the stored min and max at
                // this moment. Later changes to MinYCoordinate or MaxYCoordinate reach the control
                // only when this setter runs again.
                m_bUseAutoScaling = value;
                if (m_bUseAutoScaling == true)
                {
                    m_pesgo.PeGrid.Configure.ManualScaleControlY =
                                               Gigasoft.ProEssentials.Enums.ManualScaleControl.None;
                }
                else
                {
                    m_pesgo.PeGrid.Configure.ManualScaleControlY =
                                               Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
                    m_pesgo.PeGrid.Configure.ManualMinY =
                                               m_dMinYCoordinate_dBm;
                    m_pesgo.PeGrid.Configure.ManualMaxY =
                                               m_dMaxYCoordinate_dBm;
                }
            }
            get
            {
                return m_bUseAutoScaling;
            }
        }
        //------------------------------------------------
        public virtual double MaxYCoordinate
        {
            get { return m_dMaxYCoordinate_dBm; }
            set 
            {
                // The flag is first cleared and then raised only on a real change. For example, if
                // the max is -30, setting -30 leaves the flag false. Setting -25 stores the new
                // value and sets the flag true, which clears HasScanOfficiallyBegun.
                // MinYCoordinate has no such effect.
                NewDaqSession = false;
                if (m_dMaxYCoordinate_dBm != value)
                {
                    m_dMaxYCoordinate_dBm = value;
                    NewDaqSession = true;
                }
            }
        }
        //------------------------------------------------
        public virtual double MinYCoordinate
        {
            get { return m_dMinYCoordinate_dBm; }
            set { m_dMinYCoordinate_dBm = value; }
        }
        #endregion PROPERTIES

        #region CONSTRUCTORS
        //------------------------------------------------
        public BasicTracesRFX
            (Gigasoft.ProEssentials.Pesgo pesgo, String strTitle, String strSubTitle,
            PeCommon.DefaultFontSize eDefaultFontSize)
        {
            // m_pesgo must be set before PeCommon is built on it at the end. The lists are new, so
            // their Clear calls change nothing. Titles are only cached here and reach the control
            // in CreateChart.
            m_pesgo = pesgo;
            m_ThisChart = this;
            m_dMaxYCoordinate_dBm = -30.0;
            m_dMinYCoordinate_dBm = -118.0;
            m_bIsNewDaqSession = false;
            m_nRealTimeCounter = 1;
            m_bRemoveRoiAnnotation = true;
            m_strTitle = strTitle;
            m_strSubTitle = strSubTitle;
            m_oListSubsetColors = new ArrayList();
            m_oListSubsetColors.Clear();
            m_oListSubsetLabels = new ArrayList();
            m_oListSubsetLabels.Clear();
            pecommon = new PeCommon(m_pesgo, eDefaultFontSize);
        }
        #endregion CONSTRUCTORS

        #region METHODS
        //-------------------------------------------
        public virtual void AddHotspotMarker(double dXPos, double dYPos)
        {
            // A new Annotations object is built over the same control on every call, so this class
            // keeps no marker state.
            Annotations an = new Annotations(m_pesgo);
            an.DrawHotspotMarker(dXPos, dYPos);
        }
        //-------------------------------------------
        public void RemoveAllHotspotMarkers()
        {
            Annotations an = new Annotations(m_pesgo);
            an.RemoveAllHotspotMarkers();
        }
        //-------------------------------------------
        public void EnableMarkerHotspots(bool bEnable)
        {
            if (bEnable)
            {
                // Disabling clears only the Graph flag and leaves the hotspot size at Large.
                m_pesgo.PeUserInterface.HotSpot.Graph = true;
                m_pesgo.PeUserInterface.HotSpot.Size =
                    Gigasoft.ProEssentials.Enums.HotSpotSize.Large;
            }
            else
            {
                m_pesgo.PeUserInterface.HotSpot.Graph = false;
            }
        }
        //-------------------------------------------
        public void ClearoutDefaultData(int iXVal, int iYVal)
        {
            // The arrays are sized from the control's current counts and filled subset-major at
            // index i * Points + j. For example, with 2 subsets of 3 points, subset 1 point 2
            // lands at index 5. With zero subsets or points, the arrays are empty.
            float[] af_XData =
            new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];

            float[] af_YData =
                new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];

            for (int i = 0; i < m_pesgo.PeData.Subsets; i++)
            {
                for (int j = 0; j < m_pesgo.PeData.Points; j++)
                {
                    //Realtime does not have x data, so this is okay
                    af_XData[i * m_pesgo.PeData.Points + j] = iXVal;

                    //Realtime has y, so this is okay
                    af_YData[i * m_pesgo.PeData.Points + j] = iYVal;
                }
            }

            try
            {
                // A failure in either call is logged through DataGlobals and swallowed, so the
                // caller carries on. If the first call fails, the second is skipped.
                Gigasoft.ProEssentials.Api.PEvset(m_pesgo.PeSpecial.HObject, 
                    2135, // x data
                    af_XData, 
                    m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);

                Gigasoft.ProEssentials.Api.PEvset(m_pesgo.PeSpecial.HObject,
                    2140, // y data
                    af_YData, 
                    m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);
            }
            catch (Exception exc1)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc1.Message.ToString());
            }
        }
        
        //------------------------------------------------
        public void CrossThreadMethod_UpdateVerticalTraceLine(int iPercent)
        {
            // Exit if Context is null 
            if (DataGlobals.OurMainUiContext == null)
                return;

            // Update the vertical trace bar
            VerticalTraceBar CallBack =
                new VerticalTraceBar();
            // The VerticalTraceBar carries this chart and the percent to UpdateGui. The percent is
            // passed on without a range check.
            CallBack.m_Trace = this;
            CallBack.m_iPercent = iPercent;
            UpdateGui.UpdateVerticalTraceBar(CallBack);
        }
        //-------------------------------------------
        public virtual void CreateChart(SpectrumType eSpectrumType, ContourData eTypeOfData)
        {
            // eTypeOfData is not used here, and the one-argument overload sets TypeOfSpectrum
            // again.
            TypeOfSpectrum = eSpectrumType;
            CreateChart(eSpectrumType);            
        }
        //-------------------------------------------
        public virtual void CreateChart(SpectrumType eSpectrumType)
        {
            TypeOfSpectrum = eSpectrumType;
            // Spectrum types not listed in this switch leave the x-axis scaling as it was.
            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.Heatmap_Realtime:
                case SpectrumType.Heatmap_History:
                    pecommon.SetXScalingMode
                        (Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    break;
                case SpectrumType.RoiSpectrum:
                    pecommon.SetXScalingMode
                        (Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_RoiStartFrequency, DataGlobals.SpectrumTrace_RoiEndFrequency);
                    break;
            }


            // Labels and colors are all or nothing. With 3 subsets and only 2 entries, nothing is
            // copied. Entries beyond the subset count are ignored.
            if (m_oListSubsetLabels.Count >= m_pesgo.PeData.Subsets)
            {
                for (int i = 0; i < m_pesgo.PeData.Subsets; i++)
                {
                    m_pesgo.PeString.SubsetLabels[i] = (String)m_oListSubsetLabels[i];
                }
            }
            if (m_oListSubsetColors.Count >= m_pesgo.PeData.Subsets)
            {
                for (int i = 0; i < m_pesgo.PeData.Subsets; i++)
                {
                    m_pesgo.PeColor.SubsetColors[i] =
                    (System.Drawing.Color)m_oListSubsetColors[i];
                }
            }
            // Every point gets x = 0 and y = (int)-118 = -118. A minimum such as -118.7 would
            // truncate toward zero to -118.
            ClearoutDefaultData(0, (int)m_dMinYCoordinate_dBm);

            // The cached strings overwrite whatever the control currently shows.
            m_pesgo.PeString.MainTitle = m_strTitle;
            m_pesgo.PeString.SubTitle = m_strSubTitle;
            m_pesgo.PeString.YAxisLabel = m_strYAxisLabel;
            m_pesgo.PeString.XAxisLabel = m_strXAxisLabel;
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);
            
            pecommon.PlotOptions(false);
            pecommon.SetFonts();
            pecommon.SetLegendStyle(Gigasoft.ProEssentials.Enums.LegendStyle.TwoLine);
            m_pesgo.PeLegend.Show = false;
            pecommon.SetCursorPrompting(false,
                Gigasoft.ProEssentials.Enums.CursorPromptLocation.ToolTip);
            // The heatmap subclass replaces this with AllowNone after calling this method.
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowROI);

            m_pesgo.PeString.MultiBottomTitles[0] = "  ";

        }

        #endregion METHODS
    }//.END class BasicTracesRFX
}//END RaldaVan
