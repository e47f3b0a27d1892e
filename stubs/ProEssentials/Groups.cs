// Stand-in for the ProEssentials charting library (Gigasoft.ProEssentials), which no registry here serves.
// Property groups of the chart controls: each keeps every value set and gives it back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Gigasoft.ProEssentials.Enums;

namespace Gigasoft.ProEssentials
{
    #region Indexed stores

    // A 1-D indexed property: grows on write, reads default past the end.
    public class PeList<T>
    {
        private T[] m_aValues = new T[0];

        public T this[int i]
        {
            get { return i < m_aValues.Length ? m_aValues[i] : default(T); }
            set
            {
                if (i >= m_aValues.Length) Array.Resize(ref m_aValues, Math.Max(i + 1, 2 * m_aValues.Length));
                m_aValues[i] = value;
            }
        }

        public void Clear()
        {
            m_aValues = new T[0];
        }
    }

    // A 2-D indexed property [row, column]: one growable row per first index.
    public class PeArray2<T>
    {
        private PeList<T>[] m_aoRows = new PeList<T>[0];

        public T this[int r, int c]
        {
            get { return r < m_aoRows.Length && m_aoRows[r] != null ? m_aoRows[r][c] : default(T); }
            set
            {
                if (r >= m_aoRows.Length) Array.Resize(ref m_aoRows, Math.Max(r + 1, 2 * m_aoRows.Length));
                if (m_aoRows[r] == null) m_aoRows[r] = new PeList<T>();
                m_aoRows[r][c] = value;
            }
        }
    }

    // Single-precision view of a data array [subset, point].
    public class PeFloatArray
    {
        private readonly PeArray2<double> m_adValues;

        internal PeFloatArray(PeArray2<double> adValues)
        {
            m_adValues = adValues;
        }

        public float this[int s, int p]
        {
            get { return (float)m_adValues[s, p]; }
            set { m_adValues[s, p] = value; }
        }
    }

    #endregion

    #region PeData

    // Subsets x Points data. X and Xii share one store (Xii is its double-precision view).
    public class PeDataGroup
    {
        internal readonly PeArray2<double> m_adX = new PeArray2<double>();
        internal readonly PeArray2<double> m_adY = new PeArray2<double>();
        internal readonly PeArray2<double> m_adZ = new PeArray2<double>();
        private readonly PeStringGroup m_oStrings;

        internal PeDataGroup(PeStringGroup oStrings)
        {
            m_oStrings = oStrings;
            X = new PeFloatArray(m_adX);
            Y = new PeFloatArray(m_adY);
            Z = new PeFloatArray(m_adZ);
        }

        public int Subsets { get; set; }
        public int Points { get; set; }
        public PeFloatArray X { get; private set; }
        public PeFloatArray Y { get; private set; }
        public PeFloatArray Z { get; private set; }
        public PeArray2<double> Xii { get { return m_adX; } }
        public DataPrecision Precision { get; set; }
        public bool DateTimeMode { get; set; }
        public bool UsingXDataii { get; set; }

        // Writes iCount values at flat index iStart + k (subset = index / Points, point = index % Points).
        internal void SetFlat(PeArray2<double> adData, int iStart, double[] adValues, int iCount)
        {
            int iWidth = Points > 0 ? Points : Math.Max(iCount, 1);
            for (int k = 0; k < iCount && k < adValues.Length; k++)
            {
                int i = iStart + k;
                adData[i / iWidth, i % iWidth] = adValues[k];
            }
        }

        // Scrolls every subset left by iCount points and writes subset s's new values
        // (adValues[s * iCount + k]) at the end.
        internal void Append(PeArray2<double> adData, double[] adValues, int iCount)
        {
            int iPoints = Points;
            if (iCount <= 0 || iPoints <= 0) return;
            for (int s = 0; s < Subsets; s++)
            {
                for (int p = 0; p < iPoints - iCount; p++)
                {
                    adData[s, p] = adData[s, p + iCount];
                }
                for (int k = 0; k < iCount; k++)
                {
                    int i = s * iCount + k;
                    int p = iPoints - iCount + k;
                    if (p >= 0) adData[s, p] = i < adValues.Length ? adValues[i] : 0;
                }
            }
        }

        // Scrolls the point labels left by iCount and writes strLabel at the end.
        internal void AppendPointLabel(string strLabel, int iCount)
        {
            int iPoints = Points;
            if (iCount <= 0 || iPoints <= 0) return;
            for (int p = 0; p < iPoints - iCount; p++)
            {
                m_oStrings.PointLabels[p] = m_oStrings.PointLabels[p + iCount];
            }
            for (int p = Math.Max(iPoints - iCount, 0); p < iPoints; p++)
            {
                m_oStrings.PointLabels[p] = strLabel;
            }
        }

        // Binary form: Subsets, Points, then X, Y, Z as Subsets*Points doubles each.
        internal MemoryStream Save()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(Subsets);
            bw.Write(Points);
            foreach (PeArray2<double> adData in new[] { m_adX, m_adY, m_adZ })
            {
                for (int s = 0; s < Subsets; s++)
                {
                    for (int p = 0; p < Points; p++) bw.Write(adData[s, p]);
                }
            }
            bw.Flush();
            ms.Position = 0;
            return ms;
        }

        internal void Load(Stream stream)
        {
            stream.Position = 0;
            BinaryReader br = new BinaryReader(stream);
            Subsets = br.ReadInt32();
            Points = br.ReadInt32();
            foreach (PeArray2<double> adData in new[] { m_adX, m_adY, m_adZ })
            {
                for (int s = 0; s < Subsets; s++)
                {
                    for (int p = 0; p < Points; p++) adData[s, p] = br.ReadDouble();
                }
            }
        }
    }

    #endregion

    #region PeString, PeColor, PeLegend, PeSpecial, PeConfigure

    public class PeStringGroup
    {
        public string MainTitle { get; set; }
        public string SubTitle { get; set; }
        public string XAxisLabel { get; set; }
        public string YAxisLabel { get; set; }
        public string ZAxisLabel { get; set; }
        public PeList<string> MultiBottomTitles { get; } = new PeList<string>();
        public PeList<string> SubsetLabels { get; } = new PeList<string>();
        public PeList<string> PointLabels { get; } = new PeList<string>();
        public PeList<string> ContourLabels { get; } = new PeList<string>();
    }

    public class PeColorGroup
    {
        public PeList<Color> SubsetColors { get; } = new PeList<Color>();
        public PeArray2<Color> PointColors { get; } = new PeArray2<Color>();
        public QuickStyle QuickStyle { get; set; }
        public bool BitmapGradientMode { get; set; }
        public Color Desk { get; set; }
        public Color DeskGradientStart { get; set; }
        public Color DeskGradientEnd { get; set; }
        public GradientStyle DeskGradientStyle { get; set; }
        public Color XAxis { get; set; }
        public Color YAxis { get; set; }
    }

    public class PeLegendGroup
    {
        public PeList<LineType> SubsetLineTypes { get; } = new PeList<LineType>();
        public PeList<PointType> SubsetPointTypes { get; } = new PeList<PointType>();
        public LegendStyle Style { get; set; }
        public LegendLocation Location { get; set; }
        public bool SimplePoint { get; set; }
        public bool SimpleLine { get; set; }
        public bool ContourStyle { get; set; }
        public bool Show { get; set; }
    }

    public class PeSpecialGroup
    {
        internal PeSpecialGroup(int hObject)
        {
            HObject = hObject;
        }

        // Identifies the control for Api.PEvset/PEvsetEx.
        public int HObject { get; private set; }
        public bool AppendWithNoUpdate { get; set; }
        public bool AutoImageReset { get; set; }
    }

    public class PeConfigureGroup
    {
        public TABorder BorderTypes { get; set; }
        public bool PrepareImages { get; set; }
        public bool CacheBmp { get; set; }
        public TextShadows TextShadows { get; set; }
        public int ImageAdjustLeft { get; set; }
        public int ImageAdjustRight { get; set; }
        public int ImageAdjustBottom { get; set; }
    }

    #endregion

    #region PeGrid

    public class PeGridGroup
    {
        public PeGridGroup()
        {
            Configure = new ConfigureGridItems(this);
        }

        public ConfigureGridItems Configure { get; private set; }
        public OptionGridItems Option { get; } = new OptionGridItems();
        public PeGridZoom Zoom { get; } = new PeGridZoom();
        public int WorkingAxis { get; set; }
        public GridLineControl LineControl { get; set; }
        public PeList<int> MultiAxesSubsets { get; } = new PeList<int>();
        public PeList<int> OverlapMultiAxes { get; } = new PeList<int>();
        public bool InFront { get; set; }
    }

    // The Y scale is kept per PeGrid.WorkingAxis.
    public class ConfigureGridItems
    {
        private readonly PeGridGroup m_oGrid;
        private readonly PeList<double> m_adMinY = new PeList<double>();
        private readonly PeList<double> m_adMaxY = new PeList<double>();
        private readonly PeList<ManualScaleControl> m_aeScaleY = new PeList<ManualScaleControl>();

        internal ConfigureGridItems(PeGridGroup oGrid)
        {
            m_oGrid = oGrid;
        }

        public double ManualMinY
        {
            get { return m_adMinY[m_oGrid.WorkingAxis]; }
            set { m_adMinY[m_oGrid.WorkingAxis] = value; }
        }

        public double ManualMaxY
        {
            get { return m_adMaxY[m_oGrid.WorkingAxis]; }
            set { m_adMaxY[m_oGrid.WorkingAxis] = value; }
        }

        public ManualScaleControl ManualScaleControlY
        {
            get { return m_aeScaleY[m_oGrid.WorkingAxis]; }
            set { m_aeScaleY[m_oGrid.WorkingAxis] = value; }
        }

        public double ManualMinX { get; set; }
        public double ManualMaxX { get; set; }
        public double ManualMinZ { get; set; }
        public double ManualMaxZ { get; set; }
        public ManualScaleControl ManualScaleControlX { get; set; }
        public ManualScaleControl ManualScaleControlZ { get; set; }
        public double ManualZAxisLine { get; set; }
        public double ManualXAxisLine { get; set; }
        public double ManualXAxisTick { get; set; }
        public bool ManualXAxisTicknLine { get; set; }
        public int AutoMinMaxPadding { get; set; }
        public string ManualMaxDataString { get; set; }
        public string ManualMaxPointLabel { get; set; }
    }

    public class OptionGridItems
    {
        public bool CustomGridNumbersX { get; set; }
        public bool CustomGridNumbersY { get; set; }
        public bool CustomGridNumbersZ { get; set; }
        public bool YAxisLongTicks { get; set; }
        public ShowAxis ShowXAxis { get; set; }
        public ShowAxis ShowYAxis { get; set; }
        public bool InvertedYAxis { get; set; }
    }

    public class PeGridZoom
    {
        public double MinX { get; set; }
        public double MaxX { get; set; }
        public double MinY { get; set; }
        public double MaxY { get; set; }
        public bool Mode { get; set; }
    }

    #endregion

    #region PePlot

    // TMethod is the plotting-method enum of the control (Pego, Pesgo, Pe3do).
    public class PePlotGroup<TMethod>
    {
        public PePlotAllow Allow { get; } = new PePlotAllow();
        public PePlotOption Option { get; } = new PePlotOption();
        public TMethod Method { get; set; }
        public PeList<SGraphPlottingMethods> Methods { get; } = new PeList<SGraphPlottingMethods>();
        public SpecificPlotMode SpecificPlotMode { get; set; }
        public PointSize PointSize { get; set; }
        public DataShadows DataShadows { get; set; }
        public PolyMode PolyMode { get; set; }
        public ShowPieLabels ShowPieLabels { get; set; }
    }

    public class PePlotAllow
    {
        public bool Bar { get; set; }
        public bool StackedData { get; set; }
        public bool Ribbon { get; set; }
        public bool Line { get; set; }
        public bool Point { get; set; }
        public bool Area { get; set; }
        public bool Spline { get; set; }
        public bool PointsPlusLine { get; set; }
        public bool PointsPlusSpline { get; set; }
        public bool BestFitCurve { get; set; }
        public bool BestFitLine { get; set; }
        public bool Stick { get; set; }
        public bool ContourColors { get; set; }
        public bool ContourLines { get; set; }
        public bool HorzBarStacked { get; set; }
        public bool Histogram { get; set; }
    }

    public class PePlotOption
    {
        public bool GraphDataLabels { get; set; }
        public bool SpecificPlotModeColor { get; set; }
        public int GradientBars { get; set; }
        public bool FloatingStackedBars { get; set; }
        public bool LineShadows { get; set; }
    }

    #endregion

    #region PeUserInterface

    public class PeUserInterfaceGroup
    {
        public PeScrollbar Scrollbar { get; } = new PeScrollbar();
        public PeUiAllow Allow { get; } = new PeUiAllow();
        public PeCursor Cursor { get; } = new PeCursor();
        public PeHotSpot HotSpot { get; } = new PeHotSpot();
        public PeDialog Dialog { get; } = new PeDialog();
        public PeMenu Menu { get; } = new PeMenu();
        public RotationDetail RotationDetail { get; set; }
        public RotationIncrement RotationIncrement { get; set; }
    }

    public class PeScrollbar
    {
        public int ViewingHeight { get; set; }
        public int DegreeOfRotation { get; set; }
        public bool HorzScrollBar { get; set; }
        public bool VertScrollBar { get; set; }
        public bool ScrollingHorzZoom { get; set; }
        public bool ScrollingVertZoom { get; set; }
        public int HorzScrollPos { get; set; }
        public int PointsToGraph { get; set; }
        public PointsToGraphInit PointsToGraphInit { get; set; }
    }

    public class PeUiAllow
    {
        public AllowZooming Zooming { get; set; }
        public ZoomStyle ZoomStyle { get; set; }
        public ZoomInterfaceOnly ZoomInterfaceOnly { get; set; }
        public AllowUserInterface UserInterface { get; set; }
        public bool FocalRect { get; set; }
        public bool Maximization { get; set; }
        public bool Exporting { get; set; }
        public bool Popup { get; set; }
        public bool Customization { get; set; }
        public bool CoordinatePrompting { get; set; }
    }

    public class PeCursor
    {
        // Last mouse position over the control, set by the control.
        public Point LastMouseMove { get; internal set; }
        public int HourGlassThreshold { get; set; }
        public bool PromptTracking { get; set; }
        public CursorPromptStyle PromptStyle { get; set; }
        public CursorPromptLocation PromptLocation { get; set; }
    }

    public class PeHotSpot
    {
        public bool Graph { get; set; }
        public bool Data { get; set; }
        public HotSpotSize Size { get; set; }
    }

    public class PeDialog
    {
        public bool Style { get; set; }
        public bool Axis { get; set; }
        public bool Subsets { get; set; }
        public bool PointsToGraph { get; set; }
        public bool RandomPointsToExport { get; set; }
    }

    public class PeMenu
    {
        public bool AnnotationControl { get; set; }
    }

    #endregion

    #region PeFont

    public class PeFontGroup
    {
        public PeTitleFont MainTitle { get; } = new PeTitleFont();
        public PeTitleFont SubTitle { get; } = new PeTitleFont();
        public PeTitleFont Label { get; } = new PeTitleFont();
        public FontSize FontSize { get; set; }
        public bool Fixed { get; set; }
        public int GraphAnnotationTextSize { get; set; }
        public int LineAnnotationTextSize { get; set; }
        public float SizeGlobalCntl { get; set; }
        public float SizeTitleCntl { get; set; }
        public float SizeMultiSubTitleCntl { get; set; }
        public float SizeMultiBottomTitleCntl { get; set; }
        public float SizeAxisLabelCntl { get; set; }
        public float SizeGridNumberCntl { get; set; }
        public float SizeLegendCntl { get; set; }
    }

    public class PeTitleFont
    {
        public string Font { get; set; }
        public bool Bold { get; set; }
    }

    #endregion

    #region PeAnnotation

    // TLoc/TAxisLoc are the table-annotation location enums of the control (Pego or Pesgo).
    public class PeAnnotationGroup<TLoc, TAxisLoc>
    {
        public bool Show { get; set; }
        public PeGraphAnnotation Graph { get; } = new PeGraphAnnotation();
        public PeLineAnnotation Line { get; } = new PeLineAnnotation();
        public PeTableAnnotation<TLoc, TAxisLoc> Table { get; } = new PeTableAnnotation<TLoc, TAxisLoc>();
    }

    public class PeGraphAnnotation
    {
        public PeList<double> X { get; } = new PeList<double>();
        public PeList<double> Y { get; } = new PeList<double>();
        public PeList<int> Type { get; } = new PeList<int>();
        public PeList<Color> Color { get; } = new PeList<Color>();
        public PeList<string> Text { get; } = new PeList<string>();
        public int TextSize { get; set; }
    }

    public class PeLineAnnotation
    {
        public PeList<double> YAxis { get; } = new PeList<double>();
        public PeList<LineAnnotationType> YAxisType { get; } = new PeList<LineAnnotationType>();
        public PeList<Color> YAxisColor { get; } = new PeList<Color>();
        public PeList<string> YAxisText { get; } = new PeList<string>();
        public PeList<int> YAxisAxis { get; } = new PeList<int>();
        public PeList<double> XAxis { get; } = new PeList<double>();
        public PeList<LineAnnotationType> XAxisType { get; } = new PeList<LineAnnotationType>();
        public PeList<Color> XAxisColor { get; } = new PeList<Color>();
        public bool XAxisShow { get; set; }
        public int TextSize { get; set; }
    }

    // Each table (chosen by Working) keeps its own settings and cells.
    public class PeTableAnnotation<TLoc, TAxisLoc>
    {
        private class Table
        {
            public int iRows, iColumns;
            public bool bShow;
            public TLoc eLocation;
            public TAxisLoc eAxisLocation;
            public Color clrBack;
            public TABorder eBorder;
            public readonly PeList<int> aiColumnWidth = new PeList<int>();
            public readonly PeArray2<string> astrText = new PeArray2<string>();
            public readonly PeArray2<Color> aclrColor = new PeArray2<Color>();
            public readonly PeArray2<LegendAnnotationType> aeType = new PeArray2<LegendAnnotationType>();
        }

        private readonly Dictionary<int, Table> m_oTables = new Dictionary<int, Table>();

        private Table Cur
        {
            get
            {
                Table t;
                if (!m_oTables.TryGetValue(Working, out t)) m_oTables[Working] = t = new Table();
                return t;
            }
        }

        public int Working { get; set; }
        public int Rows { get { return Cur.iRows; } set { Cur.iRows = value; } }
        public int Columns { get { return Cur.iColumns; } set { Cur.iColumns = value; } }
        public bool Show { get { return Cur.bShow; } set { Cur.bShow = value; } }
        public TLoc Location { get { return Cur.eLocation; } set { Cur.eLocation = value; } }
        public TAxisLoc AxisLocation { get { return Cur.eAxisLocation; } set { Cur.eAxisLocation = value; } }
        public Color BackColor { get { return Cur.clrBack; } set { Cur.clrBack = value; } }
        public TABorder Border { get { return Cur.eBorder; } set { Cur.eBorder = value; } }
        public PeList<int> ColumnWidth { get { return Cur.aiColumnWidth; } }
        public PeArray2<string> Text { get { return Cur.astrText; } }
        public PeArray2<Color> Color { get { return Cur.aclrColor; } }
        public PeArray2<LegendAnnotationType> Type { get { return Cur.aeType; } }
    }

    #endregion
}
