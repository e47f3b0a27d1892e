/*
 * Draws, on a ProEssentials Pesgo chart, the per-bucket change between the current scan and the
 * running device's stored scan snapshot. UpdateTraces resizes the chart when the bucket count
 * changes, and at the start of a new acquisition session it resets every subset to -118. It then
 * computes the delta into m_aiDeltaSnapshot from the device-specific global snapshot and pushes it
 * as the first row of X/Y data. CreateChart_I clears the stored delta before rebuilding.
 * CreateChart sets point count, scaling, plot styles and titles, and adds a header table for two
 * spectrum types.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Gigasoft.ProEssentials;

using CalvaTro;


namespace RaldaVan
{
    /// <summary>
    /// Trace chart whose first subset carries the delta; NewDaqSession, TypeOfSpectrum and the
    /// scaling fields come from the base.
    /// </summary>
    public class RFXDeltaTrace : BasicTracesRFX
    {
        /// <summary>
        /// Last computed delta per bucket, in the inputs' units, with a fixed 14000 entries. A
        /// point count above that throws inside UpdateTraces, and its catch returns false.
        /// </summary>
        int[] m_aiDeltaSnapshot;

        /// <summary>
        /// Font is fixed at Medium, and the delta starts at zero for every bucket.
        /// </summary>
        public RFXDeltaTrace ( Pesgo pesgo, string strTitle, string strSubTitle ) : base( pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium )
        {
            m_aiDeltaSnapshot = new int[14000];
            m_aiDeltaSnapshot.Initialize ( );

            for ( int i = 0; i < 14000; ++i )
            {
                m_aiDeltaSnapshot[i] = 0;
            }
        }

        /// <summary>
        /// Same override rules as the heatmap chart: "&lt;empty&gt;" strings and
        /// PROP_NOT_SPECIFIED_INTEGER keep current values. No default data is cleared before
        /// CreateChart here.
        /// </summary>
        public virtual void Recreate ( SpectrumType eSpectrumType, InitialProperties props )
        {
            if ( false == props.PropChartTitle.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase ) )
            {
                m_strTitle = props.PropChartTitle;
            }

            if ( false == props.PropChartSubtitle.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase ) )
            {
                m_strSubTitle = props.PropChartSubtitle;
            }            

            if ( false == props.PropXAxisLabel.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase ) )
            {
                XAxisLabel = props.PropXAxisLabel;
            }

            if ( false == props.PropYAxisLabel.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase ) )
            {
                YAxisLabel = props.PropYAxisLabel;
            }

            if ( props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
            {
                NDataPoints = props.PropNDataPoints;
            }

            if ( props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
            {
                NSubsets = props.PropNSubsets;
            }

            CreateChart ( eSpectrumType );
        }
        
        /// <summary>
        /// Returns true only when the chart is alive, the running app is one of the listed device
        /// types and no exception occurs. adCurrentFreqsHz and aiCurrentVals must cover the current
        /// point count.
        /// </summary>
        public bool UpdateTraces ( int iNBuckets, double[] adCurrentFreqsHz, int[] aiCurrentVals )
        {
            int[] aiCurrentScanAmpsSnapshot = null;

            try
            {
                if ( m_pesgo.IsDisposed )
                {
                    return false;
                }

                // Scratch copy of the device snapshot, sized at 14000 so CopyTo has room for the
                // stored array.
                aiCurrentScanAmpsSnapshot = new int[14000];

                //---if number of plotted points has changed, reset chart to recalculate scaling---
                if ( iNBuckets != m_pesgo.PeData.Points )
                {
                    // Recreating the chart on this path uses TypeOfSpectrum and leaves
                    // m_aiDeltaSnapshot as it was, unlike the new-session path.
                    m_pesgo.PeData.Points = iNBuckets;

                    CreateChart ( TypeOfSpectrum );
                }

                //---initialize x and y data arrays---
                float[] afX = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];
                // Both arrays span every subset, and any entry not written below stays at 0.
                float[] afY = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];

                //---if new DAQ session, reset the chart and fill all subsets with the current frequencies and the floor amplitude---
                if ( NewDaqSession )
                {
                    // On a new session the stored delta is zeroed, the chart is rebuilt and every
                    // subset is set to the current frequencies at -118, so older traces disappear.
                    // Clearing the flag makes this happen once per session.
                    CreateChart_I ( TypeOfSpectrum, true );

                    //---apply new x and y data throughout all the points---
                    for ( int s = 0; s < m_pesgo.PeData.Subsets; ++s )
                    {
                        for ( int p = 0; p < m_pesgo.PeData.Points; ++p )
                        {
                            afX[( s * m_pesgo.PeData.Points ) + p] = ( float )adCurrentFreqsHz[p];
                            afY[(s * m_pesgo.PeData.Points) + p] = -118f;
                        }
                    }

                    Api.PEvset ( m_pesgo.PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, afX, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points );
                    Api.PEvset ( m_pesgo.PeSpecial.HObject, (int)Api.EnumSetDataOption.YDataEvery, afY, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points );

                    NewDaqSession = false;
                }

                // The first row gets a placeholder of X 0, Y -118, which is overwritten below for
                // every supported device. On calls outside a new session the other rows still hold
                // 0 when they are sent with the full subset count.
                for ( int n = 0; n < m_pesgo.PeData.Points; ++n )
                {
                    afX[n] = 0f;
                    afY[n] = -118f;
                }

                //---for current device session, enact various conditions---
                switch ( DataGlobals.ThisApp )
                {
                    case WhichAppIsRunning.SignalHound_USB_SA44_SA124:

                        // A sample total above zero means a prior scan exists. The delta is the
                        // current value minus that snapshot; for example, -70 now against -85
                        // before gives 15.
                        if ( DataGlobals.SignalHoundBucketResults_Snapshot.TotalSamples > 0 )
                        {
                            //---keep previous SignalHoundBucketResults_Snapshot in a separate aiCurrentScanAmpsSnapshot, fill first row with the delta by subtracting aiCurrentScanAmpsSnapshot from the currentVals---
                            DataGlobals.SignalHoundBucketResults_Snapshot.BucketValues_dBm.CopyTo ( aiCurrentScanAmpsSnapshot, 0 );

                            for ( int i = 0; i < m_pesgo.PeData.Points; ++i )
                            {
                                m_aiDeltaSnapshot[i] = aiCurrentVals[i] - aiCurrentScanAmpsSnapshot[i];
                            }
                        }
                        else
                        {
                            //---blank out any residual delta---
                            for ( int i = 0; i < m_pesgo.PeData.Points; ++i )
                            {
                                // With no snapshot, the delta is cleared so that an old difference
                                // is not shown.
                                m_aiDeltaSnapshot[i] = 0;
                            }
                        }

                        break;
                    case WhichAppIsRunning.OBVANIA_4G_PLUS_SERIES:
                    case WhichAppIsRunning.WSUB1G_SERIES:
                    case WhichAppIsRunning.OBVANIA_3G_PLUS_SERIES:
                    case WhichAppIsRunning.OBVANIA_6G_PLUS_SERIES:

                        // The four other device types follow the same logic, using their
                        // snapshot's update counter and strength array.
                        if ( DataGlobals.RFExplorerBucketResults_Snapshot.Counter_Update > 0 )
                        {
                            //---keep previous ObvaNiaBucketResults_Snapshot in a separate aiCurrentScanAmpsSnapshot, fill first row with the delta by subtracting aiCurrentScanAmpsSnapshot from the currentVals---
                            DataGlobals.RFExplorerBucketResults_Snapshot.SignalStrengths_dBm.CopyTo ( aiCurrentScanAmpsSnapshot, 0 );

                            for ( int i = 0; i < m_pesgo.PeData.Points; ++i )
                            {
                                m_aiDeltaSnapshot[i] = aiCurrentVals[i] - aiCurrentScanAmpsSnapshot[i];
                            }
                        }
                        else
                        {
                            //---blank out any residual delta---
                            for ( int i = 0; i < m_pesgo.PeData.Points; ++i )
                            {
                                m_aiDeltaSnapshot[i] = 0;
                            }
                        }
                        break;
                    default:
                        // Any other app type leaves the chart untouched and reports false.
                        return false;
                }

                //---apply the current frequencies and the delta values---
                for ( int i = 0; i < m_pesgo.PeData.Points; ++i )
                {
                    // X takes the current frequencies and Y the delta, both as float; only the
                    // first Points entries, the first subset, are set.
                    afX[i] = ( float )adCurrentFreqsHz[i];
                    afY[i] = ( float )m_aiDeltaSnapshot[i];
                }

                Api.PEvset ( m_pesgo.PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, afX, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points );
                Api.PEvset ( m_pesgo.PeSpecial.HObject, (int)Api.EnumSetDataOption.YDataEvery, afY, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points );

                return true;
            }
            catch ( Exception Ex )
            {
                // Failures are written to the debug output and turned into a false return.
                DataGlobals.DbgView_PrintFileAndLineNumber ( "" );
                DataGlobals.DbgView_Exception ( Ex.Message.ToString ( ) );

                return false;
            }
        }

        /// <summary>
        /// Clears the stored delta only when a new session begins, then hands off to CreateChart.
        /// </summary>
        private void CreateChart_I ( SpectrumType eSpectrumType, bool bIsNewDaqSession )
        {            
            if ( bIsNewDaqSession )
            {                
                for ( int i = 0; i < 14000; ++i )
                {
                    m_aiDeltaSnapshot[i] = 0;
                }
            }

            CreateChart ( eSpectrumType );
        }

        public override void CreateChart ( SpectrumType eSpectrumType )
        {
            ThisChart = this;

            // The full scan width overrides any NDataPoints that Recreate just applied, since
            // Recreate calls this method afterwards.
            NDataPoints = DataGlobals.FullPointsPerScan;

            base.CreateChart ( eSpectrumType );

            // Only the full and ROI views get manual X limits; other types keep the base scaling.
            switch ( eSpectrumType )
            {
                case SpectrumType.FullSpectrum:
                    pecommon.SetXScalingMode ( Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency );
                    break;
                case SpectrumType.RoiSpectrum:
                    pecommon.SetXScalingMode ( Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_RoiStartFrequency, DataGlobals.SpectrumTrace_RoiEndFrequency );
                    break;
            }

            if ( TracesUseAutoScaling )
            {
                // With auto-scaling, manual Y control is set to None. Otherwise MinMax pins Y to
                // MinYCoordinate..MaxYCoordinate.
                pecommon.SetYScalingMode ( Gigasoft.ProEssentials.Enums.ManualScaleControl.None, MinYCoordinate, MaxYCoordinate );
            }
            else
            {
                pecommon.SetYScalingMode ( Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate );
            }

            //---set the plotting methods of the subsets---
            switch ( eSpectrumType )
            {
                // Subset 0, the delta, is always a line. Subsets 1 and 2 become filled areas
                // except in the WhiteSpectrum and IntermodTransmitters views, where all three are
                // lines.
                case SpectrumType.WhiteSpectrum:
                case SpectrumType.IntermodTransmitters:
                    m_pesgo.PePlot.Methods[0] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.LinesPlot;
                    m_pesgo.PePlot.Methods[1] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.LinesPlot;
                    m_pesgo.PePlot.Methods[2] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.LinesPlot;
                    break;
                default:
                    m_pesgo.PePlot.Methods[0] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.LinesPlot;
                    m_pesgo.PePlot.Methods[1] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.Area;
                    m_pesgo.PePlot.Methods[2] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.Area;
                    break;
            }        

            //---blank out the subset legend line types---
            m_pesgo.PeLegend.SubsetLineTypes[0] = Gigasoft.ProEssentials.Enums.LineType.Blank;
            m_pesgo.PeLegend.SubsetLineTypes[1] = Gigasoft.ProEssentials.Enums.LineType.Blank;
            m_pesgo.PeLegend.SubsetLineTypes[2] = Gigasoft.ProEssentials.Enums.LineType.Blank;
            m_pesgo.PeLegend.SubsetLineTypes[3] = Gigasoft.ProEssentials.Enums.LineType.Blank;

            string strStart = "";
            string strStop = "";

            // Titles follow the active range; for other spectrum types both strings stay empty and
            // the title is just "||". For example, an ROI start of 2,400,000,000 Hz shows "Start:
            // 2400 MHz", since "#.#" drops a zero fraction.
            switch ( eSpectrumType )
            {
                case SpectrumType.FullSpectrum:
                    strStart = "Start: " + string.Format ( "{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_StartFrequency / 1.0e6 );
                    strStop = "Stop: " + string.Format ( "{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_EndFrequency / 1.0e6 );
                    break;
                case SpectrumType.RoiSpectrum:
                    strStart = "Start: " + string.Format ( "{0:#.#} MHz", DataGlobals.SpectrumTrace_RoiStartFrequency / 1.0e6 );
                    strStop = "Stop: " + string.Format ( "{0:#.#} MHz", DataGlobals.SpectrumTrace_RoiEndFrequency / 1.0e6 );
                    break;
            }

            m_pesgo.PeString.MultiBottomTitles[0] = strStart + "||" + strStop;

            //---add secondary timestamp as bottom title---
            m_pesgo.PeString.MultiBottomTitles[1] = " ";
            
            // Custom grid numbers are turned on for both axes, with axis 0 selected, and cursor
            // prompting is switched off.
            m_pesgo.PeGrid.WorkingAxis = 0;
            m_pesgo.PeGrid.Option.CustomGridNumbersY = true;
            m_pesgo.PeGrid.Option.CustomGridNumbersX = true;            

            pecommon.SetCursorPrompting ( false, Gigasoft.ProEssentials.Enums.CursorPromptLocation.TopLeftGraph );

            // Zooming is disabled only for the WhiteSpectrum and IntermodTransmitters views, the
            // same two that get the header table below.
            if ( eSpectrumType == SpectrumType.WhiteSpectrum || eSpectrumType == SpectrumType.IntermodTransmitters )
            {
                pecommon.SetUserInterfaceAllow ( PeCommon.ZoomMode.AllowNone );
            }

            if ( eSpectrumType == SpectrumType.WhiteSpectrum || eSpectrumType == SpectrumType.IntermodTransmitters )
            {
                //---infuse table and row with desired background color, hide column 0 as color blocks, set title as column 1 ---
                m_pesgo.PeAnnotation.Table.Working = 0;
                // Same header table as the heatmap's full-spectrum view: a hidden colour column 0
                // and an empty 25-wide column 1 on a matching background.
                m_pesgo.PeAnnotation.Table.Rows = 1;
                m_pesgo.PeAnnotation.Table.Columns = 6;
                m_pesgo.PeAnnotation.Table.Type[0, 0] = Gigasoft.ProEssentials.Enums.LegendAnnotationType.TransparentLegendColorBlock;
                m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb ( 73, 88, 108 );
                m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
                m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
                m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;

                //---display and center table, and size and adjust its color properties---
                m_pesgo.PeAnnotation.Table.Show = true;
                m_pesgo.PeAnnotation.Table.Location = Gigasoft.ProEssentials.Enums.SGraphTALocation.TopCenter;
                m_pesgo.PeAnnotation.Table.AxisLocation = Gigasoft.ProEssentials.Enums.SGraphTAAxisLocation.InGraphLimitsAuto;
                m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb ( 73, 88, 108 );
                m_pesgo.PeAnnotation.Table.Border = Gigasoft.ProEssentials.Enums.TABorder.AsTable;
            }
        }
    }
}
