// Stand-in for the ProEssentials charting library (Gigasoft.ProEssentials.Enums), which no registry here serves.
// The enums hold exactly the members that the project's code names.
namespace Gigasoft.ProEssentials.Enums
{
    public enum ManualScaleControl { None, Min, Max, MinMax, MinAndMax }

    public enum LineType
    {
        ThinSolid, Dot, Blank, Fill, HiddenLine, HorizonatalLine, MediumSolid, MediumThinDash, SolidLine, SolidLineShaded,
        SolidMedium, Solid4Width2, ExtraExtraThinSolid, ExtraExtraThickSolid, ExtraThickSolid, Weight3, Weight4
    }

    public enum SGraphPlottingMethods { Line, Bar, Area, LinesPlot, MultiPoint, PointsPlusLine, PointsWithSpline, Step }

    public enum SGraphPlottingMethod { Point, Bar, ContourColors, HeatMapForC, MeshFastHiddenLine, Surface }

    public enum GraphPlottingMethod { Bar, BarStacked, LineBar, Spline, SpecificPlotMode }

    public enum ThreeDGraphPlottingMethod { Two }

    public enum SpecificPlotMode { HighLowClose, HiLoClose }

    public enum PolyMode { ThreeDBar }

    public enum LegendStyle { OneLine, TwoLine, OldStyle, XYValues }

    public enum LegendLocation { Right, Floating, Blended }

    public enum LegendAnnotationType
    {
        None, Empty, Text, BoxedText, Dot, Solid, SquareSolid, MultiLines, NoLines, RightBottomPercentage,
        TransparentLegendColorBlock
    }

    public enum CursorPromptLocation
    {
        NotShown, ToolTip, Tooltips, Top, TopLeft, TopLeftGraph, UpperRight, Upper_Left, BottomLeft, LowLeft, Under,
        CenterChart, ControlBottomCenter, OnLocation, Specific, TrackBall
    }

    public enum CursorPromptStyle { XYValues }

    public enum GridLineControl { Both, YAxis, None, NoGrid, BackAndLeftFloor, XZGridLines }

    public enum GraphAnnotationType { NoSymbol, Hash }

    public enum LineAnnotationType { None, NoLine, NotVisible, ThinSolid, MediumSolid, GridTick, TopScaleTick }

    public enum TABorder { NoBorder, SingleLine, ThinLine, FlatThin, Simple, Solid, Raised, DropShadow, AsTable, widebevel }

    public enum SGraphTALocation
    {
        InsideAxis, InsideAxis0, InsideTopLeft, TopCenter, BottomCenter, CenterBottom, LowerCenter, HorzBottomOfGraph,
        AxisScaleBottom, NorthEast
    }

    public enum SGraphTAAxisLocation
    {
        Left, LeftAxis, SecondLeft, Right, Top, TopRight, BottomAxis, Both, XAxis, DataAreaRight, InGraphLimitsAuto
    }

    public enum GraphTALocation { BottomCenter }

    public enum GraphTAAxisLocation { BottomAxis }

    public enum FontSize { Small, Medium, Large }

    public enum AllowZooming { None, HorzAndVert }

    public enum AllowUserInterface { PopupMenu }

    public enum ZoomStyle { RubberBand, FramedRect, Ro2Not, XorLines, Transparent, ProDesktop }

    public enum ZoomInterfaceOnly { Mouse }

    public enum ShowAxis { Numbers, Empty, LabelOnly, BothWithTitle, SecondLeft, PartialWithOnlyBeginningAndEndingNumbers }

    public enum QuickStyle { NotQuickStyled, DarkInset, DarkNoBorder }

    public enum GradientStyle { Vertical }

    public enum TextShadows { NoShadows }

    public enum DataShadows { Shadows }

    public enum PointSize { Small, Large }

    public enum PointType { Plus }

    public enum HotSpotSize { Large }

    public enum DataPrecision { OneDecimal, TwoDecimals }

    public enum ShowPieLabels { Percentage }

    public enum RotationDetail { FullDetail }

    public enum RotationIncrement { IncBy1 }

    public enum PointsToGraphInit { Last }
}
