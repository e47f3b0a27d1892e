/*
 * Drives a three-subset full-spectrum chart: subset 0 is a shadow of the previous scan drawn
 * shifted left of the live trace, subset 1 holds maxima and subset 2 holds the current scan. Scan
 * results arrive through UpdateData_BestVals, which redraws the current and shadow traces, and
 * UpdateData_Maxima, which redraws the maxima and the channel-line and access-point overlays. All
 * update methods write into the shared flat MyXData/MyYData buffers, indexed as subset *
 * PeData.Points + point, and then push the whole buffer with PEvset. The constructor sets labels,
 * colors and Y limits and calls CreateChart, which also derives TraceOffset from the frequency
 * span and finishes by zeroing every trace.
 */
namespace RaldaVan
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Gigasoft.ProEssentials.Enums;
    using System.Collections;
    using CalvaTro;

    public class BasicFullSpectrum : BasicTraces
    {
        /// <summary>
        /// Maxima trace starts hidden; while false, UpdateData_Maxima writes zero for every maxima
        /// Y value.
        /// </summary>
        bool m_bIsMaximaTraceVisible = false;
        /// <summary>
        /// While true, UpdateData_BestVals draws the previous scan as subset 0; while false it
        /// zeroes that subset's Y values.
        /// </summary>
        bool m_bIsShadowTraceVisible = true;
        bool m_bIsChannelLinesVisible = true;
        bool m_bIsAccessPointsVisible = true;
        /// <summary>
        /// Leftward shift applied to the shadow trace's X values; the initial 20000 is replaced in
        /// CreateChart by the frequency span divided by 400.
        /// </summary>
        Int64 m_iTraceOffset = 20000;
        /// <summary>
        /// Values from the last UpdateData_BestVals call, shown as the shadow on the next call; the
        /// constructor allocates 14000 entries.
        /// </summary>
        int[] m_aiShadowValues = null;

        public bool IsMaximaTraceVisible
        {
            get { return m_bIsMaximaTraceVisible; }
            set 
            {
                m_bIsMaximaTraceVisible = value;
            }
        } // Public Get/Set

        public bool IsShadowTraceVisible
        {
            get { return m_bIsShadowTraceVisible; }
            set
            {
                m_bIsShadowTraceVisible = value;
            }
        } // Public Get/Set

        public bool IsChannelLinesVisible
        {
            get { return m_bIsChannelLinesVisible; }
            set
            {
                m_bIsChannelLinesVisible = value;
            }
        } // Public Get/Set

        public bool IsAccessPointsVisible
        {
            get { return m_bIsAccessPointsVisible; }
            set
            {
                m_bIsAccessPointsVisible = value;
            }
        } // Public Get/Set

        public Int64 TraceOffset
        {
            get { return m_iTraceOffset; }
            set
            {
                m_iTraceOffset = value;
            }
        } // Public Get/Set

        /// <summary>
        /// Replacing the array replaces the shadow history directly; it needs at least
        /// DataGlobals.FullPointsPerScan entries, otherwise UpdateData_BestVals throws internally
        /// and returns false.
        /// </summary>
        public int[] ShadowValues
        {
            get { return m_aiShadowValues; }
            set
            {
                m_aiShadowValues = value;
            }
        } // Public Get/Set

        public BasicFullSpectrum()
        {
            // Graph Titles
            BRAVATIX_ChartTitle = "BasicFullSpectrum -- Title";
            BRAVATIX_ChartSubtitle = "BasicFullSpectrum -- SubTitle";

            // 3 data subsets
            BRAVATIX_NSubsets = 3;
            BRAVATIX_NDataPoints = 14000;

            // Axis Labels
            BRAVATIX_YAxisLabel = "Signal Strength (dBm)";
            BRAVATIX_XAxisLabel = "Frequency";

            // Background shadow trace
            m_aiShadowValues = new int[14000];
            // Shadow starts at zero for every point, so the first UpdateData_BestVals call draws a
            // flat shadow at Y = 0.
            m_aiShadowValues.Initialize();

            for (int i = 0; i < 14000; i++)
                m_aiShadowValues[i] = 0;

            // Legend
            SubsetLabels.Clear();
            SubsetLabels.Add("Shadow");
            SubsetLabels.Add("Maxima");
            SubsetLabels.Add("Current");

            // Colors
            PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(128, 128, 128);
            PeColor.SubsetColors[1] = System.Drawing.Color.FromArgb(198, 0, 0);
            PeColor.SubsetColors[2] = System.Drawing.Color.FromArgb(23, 255, 12);

            EnableMarkerHotspots(true);

            // The lower Y limit is MinimumSignalStrength passed through
            // SignalStrength_DbmToRaw_Sleuth; the upper limit is MaximumRssi.
            MinYCoordinate = CalvaTro.Helpers.SignalStrength_DbmToRaw_Sleuth(CalvaTro.Helpers.MinimumSignalStrength);
            MaxYCoordinate = CalvaTro.Helpers.MaximumRssi;

            // Runs after the Y limits are assigned, since CreateChart reads them to choose the Y
            // scaling mode.
            CreateChart();
        }

        public override void AddHotspotMarker(double dXPos, double dYPos)
        {
            RaldaVan.Annotations Annots = new RaldaVan.Annotations(this);
            Annots.SleuthDrawHotspotMarker(dXPos, dYPos);
        }

        /// <summary>
        /// Hides one subset by setting all its X and Y values to zero and pushing both buffers; the
        /// points then sit at X = 0, outside the manual X range whenever the start frequency is
        /// above zero.
        /// </summary>
        public bool UpdateData_HideTrace(int iWhichSubset)
        {
            try
            {
                if (IsDisposed == true)
                    return false;

                // Hide 1 trace
                for (int i = 0; i < PeData.Points; i++)
                {
                    MyXData[(iWhichSubset * PeData.Points) + i] = 0.0f;
                    MyYData[(iWhichSubset * PeData.Points) + i] = 0.0f;
                }

                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.XDataEvery, MyXData, ((PeData.Subsets * PeData.Points)));
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.YDataEvery, MyYData, ((PeData.Subsets * PeData.Points)));
            } // try
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            } // catch

            return true;
        } // UpdateData_HideTrace

        /// <summary>
        /// Loads one scan into the current trace and rotates the shadow: the stored previous scan
        /// becomes subset 0 and this scan is saved for the next call. Both arrays need at least
        /// DataGlobals.FullPointsPerScan entries, or the exception is caught and false returned.
        /// </summary>
        public bool UpdateData_BestVals(float[] afScannedFrequencies, int[] aiBestVals)
        {
            try
            {
                if (IsDisposed == true)
                    return false;

                // Clears subset 2 first so points past FullPointsPerScan stay at zero instead of
                // keeping values from an earlier scan; this also pushes the buffers once.
                UpdateData_HideTrace(2);

                // Last subset is the current trace
                for (int i = 0; i < DataGlobals.FullPointsPerScan; i++)
                {
                    MyXData[(2 * PeData.Points) + i] = afScannedFrequencies[i];
                    MyYData[(2 * PeData.Points) + i] = aiBestVals[i];
                
                    // Create Shadow surround for current trace
                    if (IsShadowTraceVisible == true)
                    {
                        // Shadow X is the scanned frequency minus TraceOffset, so the old scan
                        // appears shifted left of the live one.
                        MyXData[(0*PeData.Points) + i] = (float)(afScannedFrequencies[i]) - TraceOffset;
                        // Reads the stored value before the line below overwrites it, so the
                        // shadow shows the previous call's scan.
                        MyYData[(0 * PeData.Points) + i] = m_aiShadowValues[i];
                    } // if
                    else
                    {
                        // With the shadow hidden only Y is zeroed; X keeps whatever was last
                        // written for subset 0.
                        MyYData[(0 * PeData.Points) + i] = 0.0f;
                    } // else

                    // Saves this scan's value so the next call can draw it as the shadow.
                    m_aiShadowValues[i] = (int)MyYData[(2 * PeData.Points) + i];
                } // for i

                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.XDataEvery, MyXData, ((PeData.Subsets * PeData.Points)));
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.YDataEvery, MyYData, ((PeData.Subsets * PeData.Points)));
            } // try
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            } // catch

            return true;
        } // UpdateData_BestVals

        /// <summary>
        /// Fills the maxima subset for all PeData.Points points, so both arrays need at least that
        /// many entries, then redraws the overlays.
        /// </summary>
        public bool UpdateData_Maxima(float[] afScannedFrequencies, int[] aiMaximaVals, System.Collections.ArrayList aoBssidInfos)
        {
            try
            {
                if (IsDisposed == true)
                    return false;

                for (int i = 0; i < PeData.Points; i++)
                {
                    // X is written even when the maxima trace is hidden; only Y is zeroed below.
                    MyXData[(1 * PeData.Points) + (int)i] = afScannedFrequencies[i] + 0.0f;
                    MyYData[(1 * PeData.Points) + (int)i] = aiMaximaVals[i];

                    if (IsMaximaTraceVisible == false)
                    {
                        MyYData[(1 * PeData.Points) + (int)i] = 0.0f;
                    } // if
                }

                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.XDataEvery, MyXData, ((PeData.Subsets * PeData.Points)));
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.YDataEvery, MyYData, ((PeData.Subsets * PeData.Points)));

                // After the data push, a new Annotations wrapper redraws the channel lines and the
                // access points from aoBssidInfos, each call given its visibility flag.
                RaldaVan.Annotations Annots = new RaldaVan.Annotations(this);
                Annots.DrawChannelLines(AnnotationId.WifiChannelLines_Base, System.Drawing.Color.FromArgb(255, 255, 255), 38, IsChannelLinesVisible, 1);
                Annots.DrawChannelAccessPoints(100, System.Drawing.Color.FromArgb(255, 255, 0), 38, aoBssidInfos, IsAccessPointsVisible);
            } // try
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            } // catch
            
            return true;
        } // UpdateData_Maxima

        public override bool UpdateData_Test()
        {
            try
            {
                if (IsDisposed == true)
                    return false;

                // Start from zeroed buffers so every subset is rewritten from a clean state.
                UpdateData_Zero();

                // Generate 3 arrays of test data
                float[] afShadow = new float[PeData.Points];
                float[] afMaxima = new float[PeData.Points];
                float[] afCurrent = new float[PeData.Points];
                for (int i = 0; i < PeData.Points; i++)
                {
                    // Each test value is 50 plus 30 times sin(m_nSinCounter * 0.075) plus a random
                    // 0 to 150; with the sine term at 0 that is [50, 200).
                    afShadow[i] = (float)(50 + Math.Sin(m_nSinCounter * .075) * 30 + Rand_Num.NextDouble() * 150);
                    afMaxima[i] = (float)(50 + Math.Sin(m_nSinCounter * .075) * 30 + Rand_Num.NextDouble() * 150);
                    afCurrent[i] = (float)(50 + Math.Sin(m_nSinCounter * .075) * 30 + Rand_Num.NextDouble() * 150);
                } // Data loop

                // Calculate Xdata Points
                double dXStart = PeGrid.Configure.ManualMinX;
                // The step is range / Points, so the last X lands one step below ManualMaxX, the
                // same spacing UpdateData_Zero uses.
                double dStep = (PeGrid.Configure.ManualMaxX - dXStart) / PeData.Points;
                for (int i = 0; i < PeData.Points; i++)
                {
                    MyXData[(0 * PeData.Points) + i] = (float)(dXStart + i * dStep);
                    MyYData[(0 * PeData.Points) + i] = afShadow[i];

                    MyXData[(1 * PeData.Points) + i] = (float)(dXStart + i * dStep);
                    MyYData[(1 * PeData.Points) + i] = afMaxima[i];

                    MyXData[(2 * PeData.Points) + i] = (float)(dXStart + i * dStep);
                    MyYData[(2 * PeData.Points) + i] = afCurrent[i];
                } // for i

                // Sends the complete X then Y buffers, Subsets * Points values each, replacing all
                // three traces together.
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.XDataEvery, MyXData, ((PeData.Subsets * PeData.Points)));
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.YDataEvery, MyYData, ((PeData.Subsets * PeData.Points)));
            } // try
            catch (Exception e)
            {
                // Any exception is logged and reported as false instead of reaching the caller.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            } // catch

            return true;
        } // UpdateData_Test

        /// <summary>
        /// Puts every subset at Y = 0 on evenly spaced X positions across the manual X range and
        /// pushes both buffers; returns false when disposed or on error.
        /// </summary>
        public override bool UpdateData_Zero()
        {
            try
            {
                if (IsDisposed == true)
                    return false;

                // Fill Yvals with zero
                double dXStart = PeGrid.Configure.ManualMinX;
                double dStep = (PeGrid.Configure.ManualMaxX - dXStart) / PeData.Points;
                for (int iSubset = 0; iSubset < PeData.Subsets; iSubset++)
                {
                    for (int i = 0; i < PeData.Points; i++)
                    {
                        MyXData[(iSubset * PeData.Points) + i] = (float)(dXStart + i * dStep);
                        MyYData[(iSubset * PeData.Points) + i] = 0.0f;
                    }
                } // for iSubset

                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.XDataEvery, MyXData, ((PeData.Subsets * PeData.Points)));
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, Gigasoft.ProEssentials.Api.EnumSetDataOption.YDataEvery, MyYData, ((PeData.Subsets * PeData.Points)));

            } // try
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            } // catch

            return true;
        } // UpdateData_Zero

        /// <summary>
        /// Performs no update and reports success; scan data in this class goes in through
        /// UpdateData_BestVals and UpdateData_Maxima.
        /// </summary>
        public override bool UpdateData_Real()
        {
            return true;
        } // UpdateData_Real


        /// <summary>
        /// Builds the chart layout from the DataGlobals start and end frequencies as they are at
        /// call time; a positive m_dMaxYCoordinate fixes both Y limits, otherwise only the minimum
        /// is fixed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed == true) return;

            CreateChartCommon_I();

            // X-Axis Labels
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
            // The cast applies to the span before dividing, so this is integer division; e.g. a
            // start of 2,400,000,000 and an end of 2,500,000,000 give 100,000,000 / 400 = 250,000.
            m_iTraceOffset = (Int64)(DataGlobals.SpectrumTrace_EndFrequency - DataGlobals.SpectrumTrace_StartFrequency) / 400;

            // Y-Axis Labels
            if (m_dMaxYCoordinate > 0.0)
            {
                // Full Range
                pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
            } // if
            else
            {
                // Calculate based on actual data
                pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, MaxYCoordinate);
            } // else


            // All three subsets use the MultiPoint method.
            PePlot.Methods[0] = SGraphPlottingMethods.MultiPoint;
            PePlot.Methods[1] = SGraphPlottingMethods.MultiPoint;
            PePlot.Methods[2] = SGraphPlottingMethods.MultiPoint;

            PeLegend.SubsetLineTypes[0] = Gigasoft.ProEssentials.Enums.LineType.SolidLineShaded;
            PeLegend.SubsetLineTypes[1] = Gigasoft.ProEssentials.Enums.LineType.SolidLineShaded;
            PeLegend.SubsetLineTypes[2] = Gigasoft.ProEssentials.Enums.LineType.SolidLineShaded;

            // Actual Text for Bottom Titles
            string sStartFrequency = "Start: " + String.Format("{0:#.#} MHz", (DataGlobals.SpectrumTrace_StartFrequency / 1000000));
            string sEndFrequency = "Stop: " + String.Format("{0:#.#} MHz", (DataGlobals.SpectrumTrace_EndFrequency / 1000000));
            // The bar separators split the title into left, center and right parts, so start sits
            // at the left, the center is empty and stop sits at the right.
            PeString.MultiBottomTitles[0] = sStartFrequency + "||" + sEndFrequency;
            PeString.MultiBottomTitles[1] = " ";

            // Turn On/Off Axis
            PeGrid.WorkingAxis = 0; // X Axis Number
            PeGrid.Option.CustomGridNumbersX = true;      // Custom Grid numbers
            PeGrid.Option.CustomGridNumbersY = true;      // Custom Grid numbers
            pecommon.SetCursorPrompting(false, CursorPromptLocation.UpperRight); // false = no cursor prompts; true = cursor prompts

            // Set allowable zoom
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            // Add the table to the graph
            PeAnnotation.Table.Columns = 6;         // Table 6 Columns by 1 Row
            // One-row table placed lower center on the X axis; column 0 gets zero width and column
            // 1 a width of 25.
            PeAnnotation.Table.Rows = 1;
            PeAnnotation.Table.Working = 0;
            PeAnnotation.Table.Text[0, 1] = "";
            PeAnnotation.Table.Type[0, 0] = Gigasoft.ProEssentials.Enums.LegendAnnotationType.MultiLines ; // Legend(0) = MultiLines
            PeAnnotation.Table.Color[0, 0] = System.Drawing.Color.FromArgb(73, 88, 108);
            PeAnnotation.Table.ColumnWidth[0] = 0; // Set column widths
            PeAnnotation.Table.ColumnWidth[1] = 25;
            PeAnnotation.Table.Show = true;  // True = Show table now
            PeAnnotation.Table.Location = Gigasoft.ProEssentials.Enums.SGraphTALocation.LowerCenter;
            PeAnnotation.Table.AxisLocation = Gigasoft.ProEssentials.Enums.SGraphTAAxisLocation.XAxis;
            PeAnnotation.Table.BackColor = System.Drawing.Color.FromArgb(73, 88, 108);
            PeAnnotation.Table.Border = Gigasoft.ProEssentials.Enums.TABorder.Raised;

            // Pushes zeroed traces so the chart holds valid X positions before the first scan
            // arrives.
            UpdateData_Zero();
        } // CreateChart
    }//class
}
