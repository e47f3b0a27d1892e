/*
 * Declares the numeric identifiers shared by the charts: fixed annotation slots and id bases,
 * display units, spectrum view kinds and heat-map data actions. Only integer values are defined
 * here, and other code decides how they are used as annotation indices.
 */
using System.Windows.Forms;



using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using CalvaTro;
using System.Windows.Forms.VisualStyles;
using System.Runtime.CompilerServices;
using ComponentFactory.Krypton.Toolkit;
using ControlsBRAVATIX;


namespace RaldaVan
{
    //----------------------------------------------
    public enum AnnotationId
    {
        Baseline_Threshold_A = 0,
        Baseline_Threshold_B = 1,
        Baseline_Threshold_C = 2,
        Whitespace_Threshold_A = 3,
        Whitespace_Threshold_B = 4,
        Whitespace_Threshold_C = 5,
        Realtime_Tracking_Line = 6,
        Roi_Line_A = 11,
        Roi_Line_B = 12,
        Roi_Line_C = 13,
        Peak_Dot_A = 21,
        Peak_Dot_B = 22,
        Peak_Dot_C = 23,
	/// <summary>
	/// These three share 21, 22 and 23 with Peak_Dot_A to Peak_Dot_C, so a cast from one of those
	/// integers cannot tell the two names apart.
	/// </summary>
	Alert_Threshold_MonitoredFrequencies_A = 21,
	Alert_Threshold_MonitoredFrequencies_B = 22,
	Alert_Threshold_MonitoredFrequencies_C = 23,
        /// <summary>
        /// Twenty consecutive slots, 80 through 99, ending just below Whitespace_Spans_Base.
        /// </summary>
        Top_Label_01 = 80,
        Top_Label_02 = 81,
        Top_Label_03 = 82,
        Top_Label_04 = 83,
        Top_Label_05 = 84,
        Top_Label_06 = 85,
        Top_Label_07 = 86,
        Top_Label_08 = 87,
        Top_Label_09 = 88,
        Top_Label_10 = 89,
        Top_Label_11 = 90,
        Top_Label_12 = 91,
        Top_Label_13 = 92,
        Top_Label_14 = 93,
        Top_Label_15 = 94,
        Top_Label_16 = 95,
        Top_Label_17 = 96,
        Top_Label_18 = 97,
        Top_Label_19 = 98,
        Top_Label_20 = 99,

        /// <summary>
        /// The gap between bases is 200 up to 700, then 300, 100 and 100 up to
        /// NEXT_ANNOTATION_BASE, and 700 more to SpectrumDensity_Base; BarAnnotations_Base and
        /// TransmitterFrequencies_Base both equal 700.
        /// </summary>
        Whitespace_Spans_Base                   =  100,
        Transmitter_Hotspot_Base                =  300,
        Hotspot_Marker_Base                     =  500,
        BarAnnotations_Base                     =  700,
        TransmitterFrequencies_Base             =  700,
        LockoutRanges_Base                      = 1000,
        DTVLockoutChannels_Base                 = 1100,
        WifiChannelLines_Base                   = 1200,
        NEXT_ANNOTATION_BASE                    = 1300,
        SpectrumDensity_Base                    = 2000,
    };
    //----------------------------------------------
    public enum DisplayUnits
    {
        /// <summary>
        /// Values here and in the enums below start at 101 rather than 0, so a default-initialised
        /// field of any of these types holds no named member.
        /// </summary>
        KBps = 101,
        Kbps = 102,
        MBps = 103,
        Mbps = 104,
        Pps = 105,
    };
    //----------------------------------------------
    public enum SpectrumType
    {
        FullSpectrum = 101,
        RoiSpectrum = 102,
        MonitoredFrequencies = 103,
        WhitespaceSpans = 104,
        WhiteSpectrum = 105,
        Heatmap_Realtime = 106,
        Heatmap_History = 107,
        IntermodTransmitters = 108,
        Histogram = 109,
        CompareTraces = 110,
        MonitoredBands = 111,
        Unknown = 112,
    };
    //----------------------------------------------
    public enum ContourData
    {
        InitialHeatMap = 101,
        ResetHeatMap = 102,
        DataFile = 103,
        RescaleDataFile = 104,
        AddNextSweep = 105,
    };
    //----------------------------------------------
}
