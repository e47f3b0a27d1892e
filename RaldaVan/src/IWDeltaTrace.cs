/*
 * Draws the difference between the latest spectrum sweep and a stored baseline snapshot as a
 * ProEssentials scientific graph. Recreate applies caller overrides and rebuilds the chart, and
 * CreateChart sets scaling, plot styles, subtitle and annotation table for the given spectrum
 * type. UpdateTraces runs on each sweep. It resizes the chart if the bucket count changed and
 * seeds the X and Y arrays once per data-acquisition session. It then subtracts the matching app's
 * snapshot from the current values and pushes frequencies and differences to the chart.
 * m_aiDeltaSnapshot holds the latest differences between calls and is cleared at the start of each
 * session.
 */
using System;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;
using static RaldaVan.PeCommon;

namespace RaldaVan
{
    public class IWDeltaTrace : BasicTracesIW
    {
        /// <summary>
        /// Per-bucket difference of current minus snapshot, kept across calls; its fixed size of
        /// 14000 caps how many points UpdateTraces can index.
        /// </summary>
        private int[] m_aiDeltaSnapshot;

        public IWDeltaTrace(Pesgo pesgo, string strTitle, string strSubTitle) : base(pesgo, strTitle, strSubTitle, DefaultFontSize.Medium)
        {
            // A new int array already holds zeros, so the explicit zeroing below leaves the values
            // unchanged.
            m_aiDeltaSnapshot = new int[14000];
            m_aiDeltaSnapshot.Initialize();
            for(int i=0;i<14000;i++)
            {
                m_aiDeltaSnapshot[i] = 0;
            }
        }

        /// <summary>
        /// A string override is applied unless it equals "&lt;empty&gt;", compared without case; an
        /// integer override is applied unless it equals PROP_NOT_SPECIFIED_INTEGER. The chart is
        /// rebuilt afterwards so the new values take effect.
        /// </summary>
        public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
        { 
            if(!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            { 
                m_strTitle = props.PropChartTitle; 
            }
            if(!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            { 
                m_strSubTitle = props.PropChartSubtitle; 
            }
            if(!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            { 
                XAxisLabel = props.PropXAxisLabel; 
            }
            if(!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) NDataPoints = props.PropNDataPoints;
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) NSubsets = props.PropNSubsets;
            CreateChart(eSpectrumType);
        }

        /// <summary>
        /// Returns false when the chart is disposed, the running app has no snapshot source, or any
        /// step throws; returns true after both arrays are pushed. aiCurrentVals and
        /// adCurrentFreqsHz must have at least Points entries.
        /// </summary>
        public bool UpdateTraces(int iNBuckets, double[] adCurrentFreqsHz, int[] aiCurrentVals)
        {
            // Scratch buffer for the snapshot copy, sized to match m_aiDeltaSnapshot.
            int[] aiBaselineVals = new int[14000];
            try
            {
                if (m_pesgo.IsDisposed) { return false; }

                // A change in bucket count resizes the point count and rebuilds the chart before
                // the arrays below are sized from it.
                if (iNBuckets != m_pesgo.PeData.Points) { m_pesgo.PeData.Points = iNBuckets;  CreateChart(TypeOfSpectrum); }

                int i = 0, j = 0;

                // The arrays are sized for every subset, but after the seeding block only the
                // first Points entries are refilled on each call.
                float[] afXValues = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];
                float[] afYValues = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];

                // Runs once per session: it clears the stored differences, rebuilds the chart, and
                // fills every subset with the sweep frequencies on X and -118 on Y.
                if (NewDaqSession)
                {
                    CreateChart_I(TypeOfSpectrum, true);
                    //  SET THE X VALUES OURSELVES - BY HAND, ONLY AT THE VERY BEGINNING
                    for (i = 0; i < m_pesgo.PeData.Subsets; i++)
                    {
                        for (j = 0; j < m_pesgo.PeData.Points; j++)
                        {
                            afXValues[i * m_pesgo.PeData.Points + j] = (float)adCurrentFreqsHz[j];
                            //  INIT DELTA Y
                            afYValues[i * m_pesgo.PeData.Points + j] = -118f;
                        }
                    }
                    // Both arrays are passed with the full subset-times-points count, so every
                    // subset's slots are written.
                    Api.PEvset(m_pesgo.PeSpecial.HObject, 2135, afXValues, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);
                    Api.PEvset(m_pesgo.PeSpecial.HObject, 2140, afYValues, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);
                    // Clearing the flag limits the seeding to the first sweep of the session.
                    NewDaqSession = false;
                }

                //  INIT Y VALUES BASELINE
                for(i = 0; i < m_pesgo.PeData.Points; i++) 
                {
                    // These values are overwritten by the final loop before the push, unless the
                    // switch returns first.
                    afXValues[i] = 0f;
                    afYValues[i] = -118f;
                }

                //
                //FOR THIS SPECIFIC FEATURE:  WE CAN NEVER BE SURE THAT THE "COMPARISON SNAPSHOT" 
                //  IS PERFECTLY MATCHED TO THE CURRENT CHART.  IF THE USER OPENS THE IWDELTATRACE FROM TOOLBOX
                //  WHILE THE CHART IS ALREADY RUNNING IN WHITESPECTRUM, OR FULLSPECTRUM, OR ROISPECTRUM, THEN
                //  WE WILL ALWAYS KEEP UPDATING THE SAME COMPARISON SNAPSHOT, UNTIL THE USER CLOSES THE DELTA
                //  CHART - FOR THAT SESSION.
                //  WE DO NOT ALSO REMEMBER IF THE COMPARISON SNAPSHOT WAS "FULLSPECTRUM" OR "ROISPECTRUM"

                switch (DataGlobals.ThisApp)
                {
                    // A snapshot counts as present only when it has samples; with none, every
                    // difference is set to zero instead of subtracting an empty baseline.
                    case WhichAppIsRunning.SignalHound:
                        {
                            //  Snapshot is empty initially:  all Bucket Results below will default to 0 counts
                            if (DataGlobals.SignalHoundBucketResults_Snapshot.TotalSamples > 0)
                            {
                                DataGlobals.SignalHoundBucketResults_Snapshot.BucketValues_dBm.CopyTo(aiBaselineVals, 0);
                                for (i = 0; i < m_pesgo.PeData.Points; i++)
                                {
                                    // Example: a current value of -60 against a baseline of -75
                                    // stores 15.
                                    this.m_aiDeltaSnapshot[i] = aiCurrentVals[i] - aiBaselineVals[i];
                                }
                            }
                            else {
                                for (i = 0; i < m_pesgo.PeData.Points; i++)
                                {
                                    this.m_aiDeltaSnapshot[i] = 0;
                                }
                            }
                        }
                        break;
                    // These four apps share the same snapshot source, and Counter_Update above
                    // zero marks it as filled.
                    case WhichAppIsRunning.TestRFExplorer:
                    case WhichAppIsRunning.RFExplorer_6g_combo:
                    case WhichAppIsRunning.Agilent_9x0121UsbTg:
                    case WhichAppIsRunning.Tinysa:
                        {
                            if (DataGlobals.RFExplorerBucketResults_Snapshot.Counter_Update > 0u)
                            {
                                DataGlobals.RFExplorerBucketResults_Snapshot.SignalStrengths_dBm.CopyTo(aiBaselineVals, 0);
                                for (i = 0; i < m_pesgo.PeData.Points; i++)
                                {
                                    this.m_aiDeltaSnapshot[i] = aiCurrentVals[i] - aiBaselineVals[i];
                                }
                            }
                            else {
                                for (i = 0; i < m_pesgo.PeData.Points; i++)
                                {
                                    this.m_aiDeltaSnapshot[i] = 0;
                                }
                            }
                        }
                        break;
                    // Any other app returns false before anything is sent to the chart.
                    default:
                        return false;
                }

                // Only the first subset's slots get the current frequencies and differences. Slots
                // of later subsets keep this call's array contents: the seeded values on a
                // session's first sweep, zeros otherwise.
                for (i = 0; i < m_pesgo.PeData.Points; i++)
                {
                    afXValues[i] = (float)adCurrentFreqsHz[i];
                    afYValues[i] = this.m_aiDeltaSnapshot[i];
                }

                Api.PEvset(m_pesgo.PeSpecial.HObject, 2135, afXValues, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);
                Api.PEvset(m_pesgo.PeSpecial.HObject, 2140, afYValues, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);
            }
            catch (Exception exc)
            {
                // Failures are logged and reported through the false return rather than propagated
                // to the caller.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Used only at session start, so the differences are wiped before the rebuild. Calling
        /// CreateChart directly keeps them.
        /// </summary>
        private void CreateChart_I(SpectrumType eSpectrumType, bool bIsNewDaqSession)
        {
            if (bIsNewDaqSession) { for (int i = 0; i < 14000; i++) { this.m_aiDeltaSnapshot[i] = 0; } }
            this.CreateChart(eSpectrumType);
        }

        /// <summary>
        /// NDataPoints is set before the base call so the shared setup runs with the full
        /// points-per-scan count. The spectrum-specific settings that follow then override or
        /// extend that setup.
        /// </summary>
        public override void CreateChart(SpectrumType eSpectrumType)
        {
            ThisChart = this;
            NDataPoints = DataGlobals.FullPointsPerScan;

            //  SOME COMMON INITIALIZATIONS
            base.CreateChart(eSpectrumType);

            // Only the full and ROI spectra get a fixed X range; other types keep whatever range
            // the base setup left.
            switch(eSpectrumType)
            {
                case SpectrumType.FullSpectrum:                    
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);  
                    break;
                case SpectrumType.RoiSpectrum:
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_RoiStartFrequency, DataGlobals.SpectrumTrace_RoiEndFrequency);  
                    break;
            }

            // With auto-scaling the Y bounds are still passed but the control mode is None;
            // otherwise the chart is pinned to MinYCoordinate..MaxYCoordinate.
            if (TracesUseAutoScaling) { pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate); }
            else { pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate); }
            //  PLOTTING
            if (eSpectrumType == SpectrumType.FullSpectrum || eSpectrumType == SpectrumType.RoiSpectrum)
            {
                // Full and ROI spectra draw all three subsets as lines; every other type keeps
                // subset 0 as a line and draws subsets 1 and 2 as bars.
                m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line; 
                m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Line; 
                m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
            }
            else
            {
                m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Bar;
                m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Bar;
            }

            //  LEGEND
            m_pesgo.PeLegend.SubsetLineTypes[0] = Gigasoft.ProEssentials.Enums.LineType.Weight4;
            m_pesgo.PeLegend.SubsetLineTypes[1] = LineType.Weight4;
            m_pesgo.PeLegend.SubsetLineTypes[2] = LineType.Weight4;
            m_pesgo.PeLegend.SubsetLineTypes[3] = LineType.Weight4;

            //  SUBTITLE
            string output_1 = "", output_2 = "";
            // Frequencies are in Hz and shown in MHz with at most one decimal. For example,
            // 2412000000 gives "2412 MHz" and 88500000 gives "88.5 MHz". A zero frequency prints
            // no digits, and other spectrum types leave both parts empty.
            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                    output_1 = "Start: " + string.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_StartFrequency / 1000000.0);
                    output_2 = "Stop: " + string.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_EndFrequency / 1000000.0);
                    break;
                case SpectrumType.RoiSpectrum:
                    output_1 = "Start: " + string.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_RoiStartFrequency/1000000.0);
                    output_2 = "Stop: " + string.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_RoiEndFrequency / 1000000.0);
                    break;
            }
            m_pesgo.PeString.MultiBottomTitles[0] = output_1 + "||" + output_2;
            m_pesgo.PeString.MultiBottomTitles[1] = " ";

            m_pesgo.PeGrid.WorkingAxis = 0;
            m_pesgo.PeGrid.Option.CustomGridNumbersY = true;
            m_pesgo.PeGrid.Option.CustomGridNumbersX = true;
            pecommon.SetCursorPrompting(false, CursorPromptLocation.LowLeft);
            // White and intermod views turn off all zooming; other types keep the base setting.
            if(eSpectrumType == SpectrumType.WhiteSpectrum || eSpectrumType == SpectrumType.IntermodTransmitters)
            {
                pecommon.SetUserInterfaceAllow(ZoomMode.AllowNone);
            }

            // Full and ROI spectra get a one-row, six-column table under the graph. Its first cell
            // is a solid swatch in the same colour as the table background, and the first column
            // has zero width.
            if ((eSpectrumType == SpectrumType.FullSpectrum || eSpectrumType == SpectrumType.RoiSpectrum))
            {
                m_pesgo.PeAnnotation.Table.Working = 0;
                m_pesgo.PeAnnotation.Table.Rows = 1;
                m_pesgo.PeAnnotation.Table.Columns = 6;               
                m_pesgo.PeAnnotation.Table.Type[0, 0] = Gigasoft.ProEssentials.Enums.LegendAnnotationType.Solid;
                m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(73, 88, 108);
                m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
                m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
                m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;
                m_pesgo.PeAnnotation.Table.Show = true;
                m_pesgo.PeAnnotation.Table.Location = SGraphTALocation.HorzBottomOfGraph;
                m_pesgo.PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.Both;
                m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb(73, 88, 108); 
                m_pesgo.PeAnnotation.Table.Border = TABorder.Simple;                

            }

            return;
        }

    }   //  END CLASS DEFINITION IWDeltaTrace
}   
