/*
 * Wraps a ProEssentials Pego bar chart. The constructors store the titles, create empty lists for
 * subset colors, subset labels and point labels, and build a PeCommon helper bound to the same
 * control. Callers set the subset and point counts and fill the lists through the properties, then
 * call CreateChart. CreateChart copies each list onto the control when it is long enough, zeroes
 * the data, applies the titles and styling, and ends with CommitProperties to reinitialize the
 * control. The title and axis-label setters write both the control and the cached fields that
 * CreateChart applies again.
 */
using System;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Collections;
using CalvaTro;

namespace RaldaVan
{
    public class BasicBarsIW
    {
        protected Random Rand_Num = new Random((int)DateTime.Now.Ticks);
        /// <summary>
        /// Changed through NewDaqSession and starts false in the shared constructor.
        /// </summary>
        protected bool m_bIsNewDaqSession;
        public Pego m_pego;
        protected String m_strTitle = "";
        protected String m_strSubTitle = "";
        /// <summary>
        /// Expected to hold System.Drawing.Color values, since CreateChart casts each entry to
        /// Color.
        /// </summary>
        protected ArrayList m_oListSubsetColors;
        /// <summary>
        /// Expected to hold strings, since CreateChart casts each entry it copies to String.
        /// </summary>
        protected ArrayList m_oListSubsetLabels;
        protected ArrayList m_oListPointLabels;
        protected String m_strXAxisLabel = "";
        protected String m_strYAxisLabel = "";
        protected PeCommon pecommon;

        /// <summary>
        /// Both constructors run this so the fields are set the same way. PeCommon is built after
        /// m_pego is assigned because it is handed that control.
        /// </summary>
        private void CommonConstructor_I(Pego pego, String strTitle, String strSubTitle, PeCommon.DefaultFontSize eDefaultFontSize)
        {
            m_pego                  = pego;
            m_bIsNewDaqSession      = false;
            m_strTitle              = strTitle;
            m_strSubTitle           = strSubTitle;

            m_oListSubsetColors = new ArrayList();
            m_oListSubsetColors.Clear();

            m_oListSubsetLabels = new ArrayList();
            m_oListSubsetLabels.Clear();

            m_oListPointLabels = new ArrayList();
            m_oListPointLabels.Clear();

            pecommon = new PeCommon(m_pego, eDefaultFontSize);
        }
        public BasicBarsIW(Pego pego, String strTitle, String strSubTitle, PeCommon.DefaultFontSize eDefaultFontSize)
        {
            CommonConstructor_I(pego, strTitle, strSubTitle, eDefaultFontSize);
        }
        public BasicBarsIW(Pego pego, String strTitle, String strSubTitle)
        {
            // Without an explicit font size, Medium is used.
            PeCommon.DefaultFontSize e_DefaultFontSize = PeCommon.DefaultFontSize.Medium;
            CommonConstructor_I(pego, strTitle, strSubTitle, e_DefaultFontSize);
        }

        public ArrayList SubsetColors
        {
            get                { return m_oListSubsetColors; }
            // Assigning a different list first clears the old one, so any other holder of the old
            // list sees it emptied. Assigning the same instance keeps its contents.
            set { if (!ReferenceEquals(m_oListSubsetColors, value)) m_oListSubsetColors.Clear(); m_oListSubsetColors = value; }
        }

        public ArrayList SubsetLabels
        {
            get                { return m_oListSubsetLabels; }
            set { if (!ReferenceEquals(m_oListSubsetLabels, value)) m_oListSubsetLabels.Clear(); m_oListSubsetLabels = value; }
        }

        public ArrayList PointLabels
        {
            get                { return m_oListPointLabels; }
            set { if (!ReferenceEquals(m_oListPointLabels, value)) m_oListPointLabels.Clear(); m_oListPointLabels = value; }
        }

        public int NSubsets
        {
            // Reads the control's subset count directly. CreateChart and ClearoutDefaultData size
            // their loops and arrays from it, so set it before calling them.
            get             { return m_pego.PeData.Subsets; }
            set            { m_pego.PeData.Subsets = value; }
        }

        public int NDataPoints
        {
            get            { return m_pego.PeData.Points; }
            set            { m_pego.PeData.Points = value; }
        }

        public String Title
        {
            get                { return m_pego.PeString.MainTitle; }
            // The chained assignment also stores the value in m_strTitle, which CreateChart writes
            // back to the control.
            set            { m_pego.PeString.MainTitle = m_strTitle = value; }
        }

        public String SubTitle
        {
            get                { return m_pego.PeString.SubTitle; }
            set                { m_pego.PeString.SubTitle = m_strSubTitle = value; }
        }

        public String XAxisLabel
        {
            get                { return m_pego.PeString.XAxisLabel; }
            set            { m_pego.PeString.XAxisLabel = m_strXAxisLabel = value; }
        }

        public String YAxisLabel
        {
            get                { return m_pego.PeString.YAxisLabel; }
            set            { m_pego.PeString.YAxisLabel = m_strYAxisLabel = value; }
        }

        public bool NewDaqSession
        {
            get            { return m_bIsNewDaqSession; }
            set 
            {
                // Only a true value resets DataGlobals.HasScanOfficiallyBegun; setting false
                // leaves that flag untouched.
                m_bIsNewDaqSession = value;
                if (m_bIsNewDaqSession)
                    DataGlobals.HasScanOfficiallyBegun = false;
            }
        }


        public void ResetPointLabels()
        {
            // Labels are copied only when the list covers every point. With 5 labels and 4 points,
            // the first 4 are copied. With 3 labels and 4 points, nothing changes.
            if (m_oListPointLabels.Count >= m_pego.PeData.Points)
            {
                for (int i = 0; i < m_pego.PeData.Points; ++i)
                    m_pego.PeString.PointLabels[i] = (String)m_oListPointLabels[i];
            }
        }

        public void ClearoutDefaultData()
        {
            /* Fill zero values for every subset and point */
            float[] pointData = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];
            // The arrays are flat, with subsets times points entries. A point is stored at nSubset
            // * Points + nPoint, so with 4 points, subset 2 and point 1 land at index 9.
            float[] pointValues = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];

            for (int nSubset = 0; nSubset < m_pego.PeData.Subsets; ++nSubset)
                for (int nPoint = 0; nPoint < m_pego.PeData.Points; ++nPoint)
                {
                    pointData[nSubset * m_pego.PeData.Points + nPoint] = 0.0F;
                    pointValues[nSubset * m_pego.PeData.Points + nPoint] = 0.0F;
                }

            // Each call sends the whole zeroed array to the control as Y data for every subset and
            // point.
            Api.PEvset(m_pego.PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery, pointData, m_pego.PeData.Subsets * m_pego.PeData.Points);
            Api.PEvset(m_pego.PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery, pointValues, m_pego.PeData.Subsets * m_pego.PeData.Points);
        }

        public void CommitProperties()
        {
            // A disposed control is left alone and nothing is reinitialized.
            if (m_pego.IsDisposed)
                return;

            try
            {
                // Reinitialize applies all properties set before it. An exception here is logged
                // through DataGlobals and not rethrown, so callers carry on.
                m_pego.PeFunction.Reinitialize();
            }
            catch (Exception e)
            {
                /*
                 * NOTE: If the form is disposed we will get errors here.  
                 * In Actual programing we will use DateTime.Now to Time stamp
                 * such occurrences
                 */
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
            }
        }

        public virtual void CreateChart()
        {
            /* Set the legend labels */
            if (m_oListSubsetLabels.Count >= m_pego.PeData.Subsets)
            {
                for (int i = 0; i < m_pego.PeData.Subsets; ++i)
                    m_pego.PeString.SubsetLabels[i] = (String)m_oListSubsetLabels[i];
            }

            /* Set the legend colors */
            if (m_oListSubsetColors.Count >= m_pego.PeData.Subsets)
            {
                for (int i = 0; i < m_pego.PeData.Subsets; ++i)
                    m_pego.PeColor.SubsetColors[i] = (System.Drawing.Color)m_oListSubsetColors[i];
            }

            // Under the same length check, every point in a subset's row takes that subset's
            // color. With 2 subsets and 3 points, 6 point colors are set.
            if (m_oListSubsetColors.Count >= m_pego.PeData.Subsets)
            {
                for (int nSubset = 0; nSubset < m_pego.PeData.Subsets; ++nSubset)
                    for (int nPoint = 0; nPoint < m_pego.PeData.Points; ++nPoint)
                        m_pego.PeColor.PointColors[nSubset, nPoint] = (System.Drawing.Color)m_oListSubsetColors[nSubset];
            }

            // ResetPointLabels relies on the point count already set on the control.
            ResetPointLabels();

            // Zero data is loaded before styling, so the chart starts blank rather than showing
            // leftover values.
            ClearoutDefaultData();

            /* Annotations */
            Annotations annotations = new Annotations(m_pego);
            // Bar annotations from earlier use of the same control are removed.
            annotations.RemoveAllBarAnnotations();

            /* Titles */
            m_pego.PeString.MainTitle = m_strTitle;
            m_pego.PeString.SubTitle = m_strSubTitle;
            m_pego.PeString.YAxisLabel = m_strYAxisLabel;
            m_pego.PeString.XAxisLabel = m_strXAxisLabel;

            // The quick style is applied first, and the fonts, legend, cursor and zoom settings
            // that follow are set on top of it.
            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);

            pecommon.PlotOptions(true);

            /* Font Sizes */
            pecommon.SetFonts();

            /* Legend Style */
            pecommon.SetLegendStyle(LegendStyle.OneLine);

            /* Cursor Prompting */
            pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);

            /* User Interface Configuration */
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            m_pego.PeString.MultiBottomTitles[0] = "  ";    // This fixes an occassional error on blank starts

            /* Committ our properties to PEgo */
            CommitProperties();
        }
    }
}
