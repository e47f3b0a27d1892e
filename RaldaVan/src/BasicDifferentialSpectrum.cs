/*
 * Drives a three-subset spectrum chart that compares a stored snapshot trace with a current trace
 * and plots the difference between them. The constructor sets titles, labels, colors and legend,
 * fixes a Y range symmetric about zero, then calls CreateChart, which configures axes, plot styles
 * and the bottom table and ends by pushing zeroed traces. Every update method writes into the
 * shared flat MyXData/MyYData buffers, where point i of subset s sits at index s * PeData.Points +
 * i, and then sends the whole buffer to the chart with PEvset. UpdateData_Test fills the buffers
 * with generated data and UpdateData_Real changes nothing.
 */
namespace RaldaVan
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Gigasoft.ProEssentials.Enums;
    using CalvaTro;

    public class BasicDifferentialSpectrum : BasicTraces
    {
        bool m_bIsChannelLinesVisible = true;
        public bool IsChannelLinesVisible
        {
            get { return m_bIsChannelLinesVisible; }
            set
            {
                m_bIsChannelLinesVisible = value;
            }
        } // Public Get/Set

        /// <summary>
        /// Snapshot values for subset 0; null until the first UpdateData_Test call, which fills it
        /// once and then keeps it, so every later call subtracts the same values.
        /// </summary>
        float[] m_afSnapshot = null;

        public BasicDifferentialSpectrum()
        {
            // Graph Titles
            PeString.MainTitle = BRAVATIX_ChartTitle = "BasicDifferentialSpectrum";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "Chart's Subtitle";
            
            // 3 data subsets
            BRAVATIX_NSubsets = 3;
            BRAVATIX_NDataPoints = 14000;

            // Axis Labels
            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Frequency";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

            // Colors
            PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(50, 50, 50);
            PeColor.SubsetColors[1] = System.Drawing.Color.FromArgb(23, 255, 12);
            PeColor.SubsetColors[2] = System.Drawing.Color.FromArgb(23, 12, 255);

            // Legend
            SubsetLabels.Clear();
            SubsetLabels.Add("Snapshot");
            SubsetLabels.Add("Current");
            SubsetLabels.Add("Differential");

            EnableMarkerHotspots(true);

            // Assigning MaxYCoordinate goes through the override below, which resets the Y scaling
            // mode; CreateChart runs afterwards and applies the real Y scaling, so it has to stay
            // after these assignments.
            MaxYCoordinate = (CalvaTro.Helpers.MaximumRssi);
            // Symmetric range: for a MaximumRssi of M the Y axis spans -M to M, so negative
            // differential values stay on the chart.
            MinYCoordinate = -MaxYCoordinate;

            CreateChart();
        }

        /// <summary>
        /// Overrides the base setter so each assignment also switches Y scaling to
        /// ManualScaleControl.None; fixed limits have to be reapplied afterwards, as CreateChart
        /// does.
        /// </summary>
        public override double MaxYCoordinate
        {
            get { return m_dMaxYCoordinate; }
            set
            {
                m_dMaxYCoordinate = value;
                pecommon.SetYScalingMode(ManualScaleControl.None, -1.0, -1.0);
            }
        } // Public Get/Set

        public override void AddHotspotMarker(double dXPos, double dYPos)
        {
            // A new Annotations wrapper is built on each call and draws the marker at the given
            // chart coordinates.
            RaldaVan.Annotations Annots = new RaldaVan.Annotations(this);
            Annots.SleuthDrawHotspotMarker(dXPos, dYPos);
        }

        public override bool UpdateData_Test()
        {
            try
            {
                if (IsDisposed == true)
                    return false;

                // Clears every subset first, so the buffers start from zero before the three
                // subsets are rewritten below.
                UpdateData_Zero();

                // Generate 2 arrays of test data
                float[] afData = new float[PeData.Points];
                float[] afDifference = new float[PeData.Points];

                // Take a snapshot the first time through
                if (m_afSnapshot == null)
                {
                    m_afSnapshot = new float[PeData.Points];
                    for (int i = 0; i < PeData.Points; i++)
                        m_afSnapshot[i] = (float)(50 + Math.Sin(m_nSinCounter * .075) * 30 + Rand_Num.NextDouble() * 15);
                } // if

                for (int i = 0; i < PeData.Points; i++)
                {
                    afData[i] = (float)(50 + Math.Sin(m_nSinCounter * .075) * 30 + Rand_Num.NextDouble() * 15);
                    // If m_nSinCounter has not changed since the snapshot was taken, the sine
                    // terms cancel and only the random parts remain, so each difference lies in
                    // (-15, 15).
                    afDifference[i] = afData[i] - m_afSnapshot[i];
                } // Data loop

                // Calculate Xdata Points
                double dXStart = PeGrid.Configure.ManualMinX;
                // The range is divided by Points, not Points - 1, so the last X is one step short
                // of ManualMaxX; e.g. min 0, max 14000 and 14000 points give a step of 1 and a
                // last X of 13999.
                double dStep = (PeGrid.Configure.ManualMaxX - dXStart) / PeData.Points;
                for (int i = 0; i < PeData.Points; i++)
                {
                    // All three subsets share the same X positions; the offsets 0, 1 and 2 times
                    // Points select snapshot, current and difference.
                    MyXData[(0 * PeData.Points) + i] = (float)(dXStart + i * dStep);
                    MyYData[(0 * PeData.Points) + i] = m_afSnapshot[i];

                    MyXData[(1 * PeData.Points) + i] = (float)(dXStart + i * dStep);
                    MyYData[(1 * PeData.Points) + i] = afData[i];

                    MyXData[(2 * PeData.Points) + i] = (float)(dXStart + i * dStep);
                    MyYData[(2 * PeData.Points) + i] = afDifference[i];
                } // for i

                // Sends the complete X then Y buffers, Subsets * Points values each, so all
                // subsets are replaced together.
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
        /// Performs no update and reports success.
        /// </summary>
        public override bool UpdateData_Real()
        {
            return true;
        } // UpdateData_Real


        /// <summary>
        /// Builds the chart layout from the DataGlobals start and end frequencies as they are at
        /// call time and from the current Y limits; a positive MaxYCoordinate fixes both Y limits,
        /// otherwise only the minimum is fixed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed == true) return;

            CreateChartCommon_I();

            // X-Axis Labels
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);

            // Y-Axis Labels
            if (MaxYCoordinate > 0.0)
            {
                // Full Range
                pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
            } // if
            else
            {
                // Calculate based on actual data
                pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, MaxYCoordinate);
            } // else

            // Subset 0 (snapshot) is drawn as an area; subsets 1 and 2 use the MultiPoint method.
            PePlot.Methods[0] = SGraphPlottingMethods.Area;
            PePlot.Methods[1] = SGraphPlottingMethods.MultiPoint;
            PePlot.Methods[2] = SGraphPlottingMethods.MultiPoint;

            PeLegend.SubsetLineTypes[0] = Gigasoft.ProEssentials.Enums.LineType.SolidLineShaded;
            PeLegend.SubsetLineTypes[1] = Gigasoft.ProEssentials.Enums.LineType.SolidLineShaded;
            PeLegend.SubsetLineTypes[2] = Gigasoft.ProEssentials.Enums.LineType.SolidLineShaded;

            // Actual Text for Bottom Titles
            string sStartFrequency = "Start: " + String.Format("{0:#.#} MHz", (DataGlobals.SpectrumTrace_StartFrequency / 1000000));
            // Frequencies are divided by 1,000,000 to show MHz, and the "#.#" format gives at most
            // one decimal place.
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

            // Pushes zeroed traces so the chart holds valid X positions before any test data
            // arrives.
            UpdateData_Zero();
        } // CreateChart
    }//BasicDifferentialSpectrum
}
