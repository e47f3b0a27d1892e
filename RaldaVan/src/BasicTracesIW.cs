/*
 * Wraps a ProEssentials Pesgo graph and keeps the settings that CreateChart pushes onto it:
 * titles, axis labels, subset colors and labels, and a fixed dBm Y range. The title and label
 * properties write to both the control and a cached field, so a later CreateChart applies the
 * latest values again. CreateChart picks the X range by spectrum type from DataGlobals, copies
 * subset labels and colors when enough are supplied, fills every point with placeholder data, then
 * applies styling through PeCommon. The NewDaqSession and MaxYCoordinate setters can reset the
 * global DataGlobals.HasScanOfficiallyBegun flag. The hotspot helpers build a new Annotations
 * object on the same control for each call.
 */
using System;
using System.Collections;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Charts;

namespace RaldaVan
{
    public class BasicTracesIW     
    {
        /// <summary>
        /// Set to this instance by the constructor, but ThisChart can replace it with any other
        /// chart.
        /// </summary>
        protected BasicTracesIW m_ThisChart = null;
        protected bool m_bIsNewDaqSession = false;
        public Pesgo m_pesgo = null;
        /// <summary>
        /// Holds boxed Color values; CreateChart casts each element to System.Drawing.Color, so any
        /// other element type throws InvalidCastException there.
        /// </summary>
        protected ArrayList m_oListSubsetColors = new ArrayList();
        /// <summary>
        /// Holds strings; CreateChart casts each element to string when it copies them into the
        /// control's subset labels.
        /// </summary>
        protected ArrayList m_oListSubsetLabels = new ArrayList();
        /// <summary>
        /// Written by every CreateChart overload through TypeOfSpectrum.
        /// </summary>
        protected SpectrumType m_eSpectrumType;
        
        /// <summary>
        /// Built in the constructor around the same Pesgo and used by CreateChart for X scaling,
        /// style, fonts, legend, cursor and zoom settings.
        /// </summary>
        protected PeCommon pecommon = null;
        protected Random Rand_Num = new Random((int)DateTime.Now.Ticks);
        protected int m_nSinCounter = 0;
        protected int m_nRealTimeCounter = 1;
        
        /// <summary>
        /// These statics are shared by every instance, so start-time and zoom values set through
        /// one chart are seen by all of them.
        /// </summary>
        public static double  m_dStartTime = 0;
        public static double  m_dZoomStart = 0;
        public static double  m_dZoomEnd = 0;
        public static double  m_dZoomInterval = 0;
        public static double  m_dZoomSmallInterval = 0;

        public bool m_bRemoveRoiAnnotation = true;

        protected string m_strTitle = "";        
        protected string m_strSubTitle ="";
        protected string m_strXAxisLabel = "";
        protected string m_strYAxisLabel = "";

        protected bool m_bUseAutoScaling = false;

        /// <summary>
        /// The default Y range runs from -118 to -30 dBm. It is used for manual Y scaling and,
        /// through the minimum, as the placeholder Y value in CreateChart.
        /// </summary>
        protected double m_dMaxYCoordinate_dBm = -30;
        protected double m_dMinYCoordinate_dBm = -118;
      
        /// <summary>
        /// The constructor only stores state and builds PeCommon; the control is not configured
        /// until CreateChart runs.
        /// </summary>
        public BasicTracesIW(Pesgo pesgo, string strTitle, string strSubTitle, PeCommon.DefaultFontSize eDefaultFontSize)
        {
            m_pesgo = pesgo;
            m_ThisChart = this;
            
            m_dMaxYCoordinate_dBm = -30;
            m_dMinYCoordinate_dBm = -118;
            m_bIsNewDaqSession = false;
            m_nRealTimeCounter = 1;
            m_bRemoveRoiAnnotation = true;
           
            m_strTitle = strTitle;
            m_strSubTitle = strSubTitle;      
            m_oListSubsetColors.Clear();      
		    m_oListSubsetLabels.Clear();
            
            // Created last, once m_pesgo has been assigned, because PeCommon is bound to that
            // control.
            pecommon = new PeCommon(m_pesgo, eDefaultFontSize);
        }

        public bool RemoveRoiAnnotation
        {
            get {return m_bRemoveRoiAnnotation;}
            set {m_bRemoveRoiAnnotation = value;}
        }

        /// <summary>
        /// True hands Y scaling to the library. False pins Y to the current min and max fields,
        /// which are read only at that moment, so a later MinYCoordinate or MaxYCoordinate change
        /// reaches the control only if this property is set again.
        /// </summary>
        public bool TracesUseAutoScaling
        {
            get {return m_bUseAutoScaling;}
            set 
            {
                m_bUseAutoScaling = value;
                if (m_bUseAutoScaling)
                {
                    m_pesgo.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
                }
                else
                {
                    m_pesgo.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                    m_pesgo.PeGrid.Configure.ManualMinY = m_dMinYCoordinate_dBm;
                    m_pesgo.PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate_dBm;                    
                }
            }
        }
       
       
        public BasicTracesIW ThisChart
        {
            get { return m_ThisChart; }
            set { m_ThisChart = value;}
        }
        
        public SpectrumType TypeOfSpectrum
        {
            get { return m_eSpectrumType; }
            set { m_eSpectrumType = value;}
        }

        /// <summary>
        /// When a different list is assigned, the old list is cleared before the reference is
        /// replaced, so any outside holder of the old list sees it empty. Assigning the same list
        /// leaves it intact.
        /// </summary>
        public ArrayList SubsetColors
        {
            get { return m_oListSubsetColors; }
            set
            {
                if (!ReferenceEquals(m_oListSubsetColors, value))
                    m_oListSubsetColors.Clear();
                m_oListSubsetColors = value;
            }
        }

        public ArrayList SubsetLabels
        {
            get { return m_oListSubsetLabels; }
            set
            {
                if (!ReferenceEquals(m_oListSubsetLabels, value))
                    m_oListSubsetLabels.Clear();
                m_oListSubsetLabels = value;
            }
        }
		
        /// <summary>
        /// Passes straight through to the control; together with NDataPoints it sizes the arrays in
        /// ClearoutDefaultData.
        /// </summary>
        public int NSubsets
        {
            get {return m_pesgo.PeData.Subsets;}
            set { m_pesgo.PeData.Subsets = value;}
        }

        public int NDataPoints
        {
            get { return m_pesgo.PeData.Points; }
            set { m_pesgo.PeData.Points = value;}
        }

        public string Title
        {
            get { return  m_pesgo.PeString.MainTitle; }
            // Writes the cached field and the control in one chained assignment, so CreateChart
            // applies the same title again.
            set { m_pesgo.PeString.MainTitle = m_strTitle = value; ; }
        }

        public string SubTitle
        {
            get { return m_pesgo.PeString.SubTitle; }
            set { m_pesgo.PeString.SubTitle = m_strSubTitle = value; }
        }

        public string XAxisLabel
        {
            get { return m_pesgo.PeString.XAxisLabel; }
            set { m_pesgo.PeString.XAxisLabel = m_strXAxisLabel = value; }
        }

        public string YAxisLabel
        {
            get { return m_pesgo.PeString.YAxisLabel; }
            set { m_pesgo.PeString.YAxisLabel = m_strYAxisLabel = value; }
        }       

        /// <summary>
        /// Setting true also resets the global HasScanOfficiallyBegun to false; setting false
        /// leaves the global untouched.
        /// </summary>
        public bool NewDaqSession
        {
            get { return m_bIsNewDaqSession; }
            set 
            { 
                m_bIsNewDaqSession = value; 
                if (m_bIsNewDaqSession)
                {
                    CalvaTro.DataGlobals.HasScanOfficiallyBegun = false;
                }
            }
        }

        /// <summary>
        /// NewDaqSession is cleared first and becomes true only when the value actually changes.
        /// For example, -30 to -20 sets it true and resets the global scan flag, while -30 to -30
        /// leaves it false. The control's Y range is not updated here.
        /// </summary>
        public virtual double MaxYCoordinate
        {
            get { return m_dMaxYCoordinate_dBm; } 
            set 
            { 
                this.NewDaqSession = false; 
                if (m_dMaxYCoordinate_dBm != value)
                {
                    m_dMaxYCoordinate_dBm = value; 
                    this.NewDaqSession = true;
                }                
            }
        }

        /// <summary>
        /// Stores the value only: unlike MaxYCoordinate it does not touch NewDaqSession or the
        /// control.
        /// </summary>
        public virtual double MinYCoordinate
        {
            get { return m_dMinYCoordinate_dBm; }
            set 
            {
                m_dMinYCoordinate_dBm = value;  
            }
        }

        public virtual void AddHotspotMarker(double dXPos, double dYPos)
        {
            // A new Annotations wrapper is made per call; nothing is kept between calls.
            Annotations tempGraph = new Annotations(m_pesgo);
            tempGraph.DrawHotspotMarker(dXPos, dYPos);                       
        }

        public void RemoveAllHotspotMarkers()
        {
            // Delete all hotspot markers
            Annotations tempGraph = new Annotations(m_pesgo);
            tempGraph.RemoveAllHotspotMarkers();                       
        }
        

        /// <summary>
        /// Controls only whether the graph area reports hotspots; the size is set only on enable.
        /// </summary>
        public void EnableMarkerHotspots(bool bEnable)
        {            
            // Enable hotspot markers
            if (bEnable)
            {
                m_pesgo.PeUserInterface.HotSpot.Graph = true;
                m_pesgo.PeUserInterface.HotSpot.Size = HotSpotSize.Large;
            }            
            else // Disable hotspot markers
            {                
                m_pesgo.PeUserInterface.HotSpot.Graph = false;                            
            }            
        }

        public void ClearoutDefaultData( int iXVal, int iYVal )
        {
            //
            // Set the XData and YData..
            // ONLY NEEDED because PEProEssentials library does have access to the data inside .Net's dataset.
            // Therefore, we need to pass null XData to get rid of a crazy warning message:
            // e.g., "PE8035: For 'line' types, NULL X Data Ignored, 
            //        May indicate error in your application, Check all PEnset #2600".
            // At any rate, this allows us to put the legend in the right order even though
            // we don't have data available for all traces
            //
            float[] afXData = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points]; 
            // Both arrays are subset-major, index = subset * Points + point. With 2 subsets and 3
            // points there are 6 entries, and subset 1, point 2 sits at index 5.
            float[] afYData = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];
            
            // Create new points..if they are not already there..
            for (int ij=0; ij<m_pesgo.PeData.Subsets; ++ij)
            {
                for (int jk=0; jk<m_pesgo.PeData.Points; ++jk)
                {
                   afXData[(ij * m_pesgo.PeData.Points) + jk] = iXVal;
                   afYData[(ij * m_pesgo.PeData.Points) + jk] = iYVal;
                }
            }
            
            // Sends the whole X array with its element count, then the Y array in the same layout,
            // so every point of every subset gets the same (iXVal, iYVal).
            Api.PEvset(m_pesgo.PeSpecial.HObject, (int) Api.EnumSetDataOption.XDataEvery, afXData, 
                m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);

            Api.PEvset(m_pesgo.PeSpecial.HObject, (int) Api.EnumSetDataOption.YDataEvery, afYData, 
                m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);
        }

        /// <summary>
        /// eTypeOfData is not used; the call reduces to the one-argument overload.
        /// </summary>
        public virtual void CreateChart(SpectrumType eSpectrumType, ContourData eTypeOfData)
        {
            TypeOfSpectrum = eSpectrumType;
            CreateChart(eSpectrumType);
        }

        public virtual void CreateChart(SpectrumType eSpectrumType)
        {            
            TypeOfSpectrum = eSpectrumType;
            // Full, realtime heatmap and history heatmap all use the full start and end
            // frequencies; only RoiSpectrum uses the ROI bounds. Other values leave X scaling as
            // it was.
            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                    {
                        pecommon.SetXScalingMode(
                        ManualScaleControl.MinMax, 
                        DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    }
                    break;

                case SpectrumType.RoiSpectrum:
                    {
                        pecommon.SetXScalingMode(
                        ManualScaleControl.MinMax, 
                        DataGlobals.SpectrumTrace_RoiStartFrequency, DataGlobals.SpectrumTrace_RoiEndFrequency);
                    }
                    break;
                
                case SpectrumType.Heatmap_Realtime:
                    {
                        pecommon.SetXScalingMode(
                        ManualScaleControl.MinMax,
                        DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    }
                    break;

                case SpectrumType.Heatmap_History:
                    {
                        pecommon.SetXScalingMode(
                        ManualScaleControl.MinMax,
                        DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    }
                    break;

                default:
                    break;
            }
            
            // Labels are copied only when the list has at least as many entries as subsets; a
            // shorter list skips every label, and extra entries are ignored.
            if (m_oListSubsetLabels.Count >= m_pesgo.PeData.Subsets)
            {
                for (int ii=0; ii<m_pesgo.PeData.Subsets; ++ii)
                {	
					m_pesgo.PeString.SubsetLabels[ii] = (string)m_oListSubsetLabels[ii];
                }
            }            
            
            // Same all-or-nothing rule as the labels: colors apply only if every subset has one.
            if (m_oListSubsetColors.Count>=m_pesgo.PeData.Subsets)
            {
                for (int ii=0; ii<m_pesgo.PeData.Subsets; ++ii)
                {					
					m_pesgo.PeColor.SubsetColors[ii] = (System.Drawing.Color)m_oListSubsetColors[ii];
                }
            }

            // Placeholder points sit at X = 0 and Y = minimum cast to int, which truncates toward
            // zero, so -118.5 becomes -118.
            ClearoutDefaultData(0, (int) m_dMinYCoordinate_dBm);

            // General parameters
            m_pesgo.PeString.MainTitle = m_strTitle;
            m_pesgo.PeString.SubTitle = m_strSubTitle;
            // The cached label fields start empty and are filled only by the XAxisLabel and
            // YAxisLabel setters, so the axes show no labels unless those were set first.
            m_pesgo.PeString.YAxisLabel = m_strYAxisLabel;
            m_pesgo.PeString.XAxisLabel = m_strXAxisLabel;
           
            // Basic appearance
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.Chart112);
            pecommon.PlotOptions(false);
            pecommon.SetFonts();                      
            pecommon.SetLegendStyle(LegendStyle.OneLine);
            pecommon.SetCursorPrompting(true, CursorPromptLocation.ToolTip);
            // Styling runs after the data and labels are in place, and zooming is restricted to
            // the ROI mode defined by PeCommon.
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowROI);
            
            // This adds blank space -- a visual space -- in the two graphs
            m_pesgo.PeString.MultiBottomTitles[0] = "" + " " + " " ;                           
        }
    }
}
