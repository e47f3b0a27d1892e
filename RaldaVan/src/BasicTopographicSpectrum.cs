/*
 * Draws a ProEssentials point chart that shows a grid of hit counts as colored markers, with
 * frequency columns and numbered rows. The constructor sets titles, Y bounds and a 200-by-120
 * count grid, then calls CreateChart. CreateChart styles the chart, fills the twelve-entry color
 * table and calls UpdateData_Zero to clear the grid and the chart buffers. Each UpdateData_Test
 * call adds synthetic hits to the grid and calls UpdateColorRankings_I, which turns counts into
 * color indexes relative to the mean of the non-empty cells. It then sends X, Y and per-point
 * colors to the chart.
 */
#pragma warning disable 0108
#pragma warning disable 0169
#pragma warning disable 0414

using System;
using System.Drawing;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;


namespace RaldaVan
{
    public class BasicTopographicSpectrum : MyPesgo
    {
        protected const int MAX_YVALUES = 200;  // This is the "Height" of our surface.
        protected const int MAX_XVALUES = 120;  // this is the "Width" of our surface.

        /// <summary>
        /// Number of entries in m_aoColorTable, so rankings run from 0 (empty cell, black) to
        /// MAX_COLORS - 1; UpdateData_Test also adds this amount to a cell for each hit.
        /// </summary>
        protected const int MAX_COLORS = 12;

        private bool m_bIsChannelLinesVisible;
        private bool m_bIsAccessPointsVisible;

        protected bool m_bRemoveRoiAnnotation;

        /// <summary>
        /// Hit counts indexed [row, column]; the loops index it by PeData.Subsets and
        /// PeData.Points, so those must stay within MAX_YVALUES and MAX_XVALUES.
        /// </summary>
        protected int[,] m_aiTopoData;
        /// <summary>
        /// Color index per cell, the same shape as m_aiTopoData; UpdateColorRankings_I fills it and
        /// UpdateData_Test reads it.
        /// </summary>
        protected int[,] m_aiTopoColorRanking;
        protected Color[] m_aoColorTable;
        protected Random Rand_Num;
        /// <summary>
        /// Phase input to the sine term in UpdateData_Test; the constructor sets it to 1.
        /// </summary>
        protected int m_nSinCounter;

        public bool IsChannelLinesVisible
        {
            get { return m_bIsChannelLinesVisible; }
            set { m_bIsChannelLinesVisible = value; }
        }

        public bool IsAccessPointsVisible
        {
            get { return m_bIsAccessPointsVisible; }
            set { m_bIsAccessPointsVisible = value; }
        }

        protected bool RemoveRoiAnnotation
        {
            get { return m_bRemoveRoiAnnotation; }
            set { m_bRemoveRoiAnnotation = value; }
        }

        public BasicTopographicSpectrum()
        {
            m_bIsChannelLinesVisible = true;
            m_bIsAccessPointsVisible = true;
            m_bRemoveRoiAnnotation = true;

            System.DateTime st = System.DateTime.Now;
            // The cast keeps only the low 32 bits of the clock's Ticks, which is enough to vary
            // the seed between runs.
            Rand_Num = new Random((int) st.Ticks);
            m_nSinCounter = 1;

            // Set the Main and Sub Titles...
            //
            PeString.MainTitle = this.BRAVATIX_ChartTitle = "BasicTopographicSpectrum";
            PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "Chart's Subtitle";

            // One subset per grid row, so the chart's subset count matches the first dimension of
            // the count grid.
            this.BRAVATIX_NSubsets = MAX_YVALUES;
            this.BRAVATIX_NDataPoints = CalvaTro.DataGlobals.FullPointsPerScan;
            PeString.XAxisLabel = this.BRAVATIX_XAxisLabel = "Frequency";
            PeString.YAxisLabel = this.BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

            this.RemoveRoiAnnotation = true;

            EnableMarkerHotspots(true);

            // Size the Y Axis from -90dBm to 0dBm...
            //
            this.MinYCoordinate = CalvaTro.Helpers.SignalStrength_DbmToRaw_Sleuth(CalvaTro.Helpers.MinimumSignalStrength);
            this.MaxYCoordinate = CalvaTro.Helpers.MaximumRssi;

            // The grids must exist before CreateChart, because CreateChart ends in
            // UpdateData_Zero, which writes every cell in range.
            if (null == m_aiTopoData)
            {
                m_aiTopoData = new int[MAX_YVALUES, MAX_XVALUES];
            }
            if (null == m_aiTopoColorRanking)
            {
                m_aiTopoColorRanking = new int[MAX_YVALUES, MAX_XVALUES];
            }

            CreateChart();
        }


        /// <summary>
        /// Each call builds a fresh Annotations wrapper on this chart and has it draw the marker at
        /// the given data coordinates.
        /// </summary>
        public virtual void AddHotspotMarker(double dXPos, double dYPos)
        {
            Annotations anno = new Annotations(this);
            anno.SleuthDrawHotspotMarker(dXPos, dYPos);

        }

        public void RemoveAllHotspotMarkers()
        {
            Annotations anno = new Annotations(this);
            anno.RemoveAllHotspotMarkers();
        }

        /// <summary>
        /// Disabling clears only the Graph flag and leaves the hotspot size as it was;
        /// CommitProperties pushes either change to the chart.
        /// </summary>
        public void EnableMarkerHotspots(bool bEnable)
        {
            if (bEnable)
            {
                PeUserInterface.HotSpot.Graph = true;
                PeUserInterface.HotSpot.Size = Gigasoft.ProEssentials.Enums.HotSpotSize.Large;
            }
            else
            {
                PeUserInterface.HotSpot.Graph = false;
            }

            this.CommitProperties();
        }

       
        /// <summary>
        /// Maps each nonzero count to count / mean * 11, where the mean covers only positive cells,
        /// clamped to 1..11 so any hit stays distinct from the black index 0. Example: with a mean
        /// of 24, a count of 12 gives 5.5, stored as 5; 48 gives 22, clamped to 11; 1 gives 0.46,
        /// raised to 1.
        /// </summary>
        public void UpdateColorRankings_I()
        {
            int nSubsets, nPoints;
            int nMax = 0;
            int nPointsCounted = 0;
            double dMean = 0;

            for (nSubsets = 0; nSubsets < PeData.Subsets; nSubsets++)
            {
                for (nPoints = 0; nPoints < PeData.Points; nPoints++)
                {
                    if (m_aiTopoData[nSubsets, nPoints] > nMax)
                    {
                        nMax = m_aiTopoData[nSubsets, nPoints];
                    }

                    // Zero cells get rank 0 here because the second pass skips them.
                    if (0 == m_aiTopoData[nSubsets, nPoints])
                    {
                        m_aiTopoColorRanking[nSubsets, nPoints] = 0;
                    }

                    if (m_aiTopoData[nSubsets, nPoints] > 0)
                    {
                        nPointsCounted++;
                        dMean += m_aiTopoData[nSubsets, nPoints];
                    }
                }
            }

            // If every cell is zero, nPointsCounted is 0 and dMean becomes NaN. This does not
            // throw, because the second pass then touches no cells.
            dMean /= nPointsCounted;

            for (nSubsets = 0; nSubsets < PeData.Subsets; nSubsets++)
            {
                for (nPoints = 0; nPoints < PeData.Points; nPoints++)
                {
                    if (m_aiTopoData[nSubsets, nPoints] != 0)
                    {
                        // The mean is narrowed to float before the divide, and the int cast
                        // truncates toward zero.
                        int nTemp = (int)((m_aiTopoData[nSubsets, nPoints] /(float) dMean) * (MAX_COLORS - 1));
                        if (nTemp > (MAX_COLORS - 1))
                        {
                            nTemp = (MAX_COLORS - 1);
                        }
                        if (0 == nTemp)
                        {
                            nTemp = 1;
                        }
                        
                        if (nTemp < MAX_COLORS)
                        {
                            m_aiTopoColorRanking[nSubsets, nPoints] = nTemp;
                        }
                        else
                        {
                            m_aiTopoColorRanking[nSubsets, nPoints] = 0;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Test feed: adds one synthetic hit per column, rebuilds the rankings, then writes marker
        /// positions and colors for every cell that holds a count.
        /// </summary>
        public override bool UpdateData_Test()
        {
            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                double dMinX = PeGrid.Configure.ManualMinX;
                double dXWidth = (PeGrid.Configure.ManualMaxX - dMinX) / PeData.Points;

                // Generate some sort of pattern over time...
                //
                for (int nPoints = 0; nPoints < PeData.Points; nPoints++)
                {
                    // The row is 50 plus a sine offset plus up to 15 of noise, which limits it to
                    // 20..94. With m_nSinCounter at 1, sin(0.075) * 30 is about 2.25, so nLoc
                    // falls in 52..67.
                    int nLoc = (int) ((50) + Math.Sin((double) m_nSinCounter * 0.075) * 30.0 + ((double) Rand_Num.NextDouble() * 15.0));
                    if (nLoc < MAX_YVALUES)
                    {
                        // Each hit adds MAX_COLORS, so counts rise in steps of 12 and accumulate
                        // across calls until UpdateData_Zero clears them.
                        m_aiTopoData[nLoc, nPoints] += MAX_COLORS;
                    }
                }

                UpdateColorRankings_I();

                for (int nSubsets = 0; nSubsets < PeData.Subsets; nSubsets++)
                {
                    for (int nPoints = 0; nPoints < PeData.Points; nPoints++)
                    {
                        // Empty cells are skipped, so their slots in MyXData and MyYData keep
                        // earlier values.
                        if (m_aiTopoData[nSubsets, nPoints] >= 1)
                        {
                            // The buffers are flattened row by row, so cell [s, p] lives at s *
                            // Points + p. X is the column's evenly spaced frequency and Y is the
                            // row number.
                            MyXData[(nSubsets * PeData.Points) + nPoints] = (float) (dMinX + (nPoints * dXWidth));
                            MyYData[(nSubsets * PeData.Points) + nPoints] = (float) nSubsets;

                            int nRanking = m_aiTopoColorRanking[nSubsets, nPoints];
                            // Keeps the index inside the color table; rankings from
                            // UpdateColorRankings_I already stop at 11.
                            if (nRanking > (MAX_COLORS - 1))
                            {
                                nRanking = 0;
                            }

                            PeColor.PointColors[nSubsets, nPoints] = m_aoColorTable[nRanking];
                        }
                    }
                }

                // Let's commit our values to our Gigawave X and Y data holders...
                //
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
                // Both flattened buffers go to the chart through the raw property API with the
                // full Subsets * Points length.
                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (Exception ex)
            {                
                // Any failure is logged to the debug output and reported as false instead of being
                // thrown.
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber();
                CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }


        /// <summary>
        /// The mode argument is ignored, so every mode gets the same reset.
        /// </summary>
        public override bool UpdateData_Zero(int iWhichMode)
        {
            return UpdateData_Zero();
        }

        /// <summary>
        /// Resets the grid: places each column's X evenly between ManualMinX and ManualMaxX, zeroes
        /// counts, rankings and MyYData, and sends the zeroed Y buffer to the chart. Example: MinX
        /// 0, MaxX 120 and 120 points give a column spacing of 1.
        /// </summary>
        public override bool UpdateData_Zero()
        {
            // Allocating on demand lets this run whatever order it is called in relative to the
            // constructor and CreateChart.
            if (null == m_aoColorTable)
            {
                m_aoColorTable = new Color[MAX_COLORS];
            }
            if (null == m_aiTopoData)
            {
                m_aiTopoData = new int[MAX_YVALUES, MAX_XVALUES];
            }
            if (null == m_aiTopoColorRanking)
            {
                m_aiTopoColorRanking = new int[MAX_YVALUES, MAX_XVALUES];
            }

            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                double dMinX = PeGrid.Configure.ManualMinX;
                double dXWidth = (PeGrid.Configure.ManualMaxX - dMinX) / PeData.Points;

                for (int nSubsets = 0; nSubsets < PeData.Subsets; nSubsets++)
                {
                    for (int nPoints = 0; nPoints < PeData.Points; nPoints++)
                    {
                        // Column positions go straight into PeData.X here, while UpdateData_Test
                        // writes its positions through MyXData.
                        PeData.X[nSubsets, nPoints] = (float) (dMinX + (nPoints * dXWidth));
                        m_aiTopoData[nSubsets, nPoints] = 0;
                        m_aiTopoColorRanking[nSubsets, nPoints] = 0;
                    }
                }

                for (int nSubsets = 0; nSubsets < PeData.Subsets; nSubsets++)
                {
                    for (int nPoints = 0; nPoints < PeData.Points; nPoints++)
                    {
                        MyYData[(nSubsets * PeData.Points) + nPoints] = 0.0f;
                    }
                }

                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (Exception ex)
            {                
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber();
                CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }


        public override bool UpdateData_Real()
        {            
            return true;
        }

        
        /// <summary>
        /// Styles the chart: axis scaling, a point plot with plus markers, black starting colors,
        /// the color table, a start/stop bottom title and a one-row table annotation, then clears
        /// the data through UpdateData_Zero. Returns at once if the control is disposed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            CreateChartCommon_I();

            // Setup the scaling mode and range for the X axis...
            //
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);

            // Setup the scaling mode and range for the Y axis...
            //
            if (this.MaxYCoordinate > 0.0)
            {
                // A positive maximum selects MinMax scaling over both bounds; a zero or negative
                // maximum selects the Min mode instead.
                pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, this.MaxYCoordinate);
            }
            else
            {
                pecommon.SetYScalingMode(ManualScaleControl.Min, this.MinYCoordinate, this.MaxYCoordinate);
            }

            // Set the plot type to points only...
            //
            PePlot.Method = SGraphPlottingMethod.Point;
            PePlot.PointSize = PointSize.Large;

            for (int nSubsets = 0; nSubsets < PeData.Subsets; nSubsets++)
            {
                PeLegend.SubsetPointTypes[nSubsets] = PointType.Plus;
                for (int nPoints = 0; nPoints < PeData.Points; nPoints++)
                {
                    // Every point starts black, the same as color table index 0, which marks empty
                    // cells.
                    PeColor.PointColors[nSubsets, nPoints] = Color.FromArgb(0, 0, 0);
                }
            }

            if (null == m_aoColorTable)
            {
                m_aoColorTable = new Color[MAX_COLORS];
            }

            // Index 11, the highest ranking, is red; the colors step through orange, yellow, green
            // and cyan down to blue-violet at 1, and 0 is black.
            m_aoColorTable[11] = Color.FromArgb(255, 25, 26);
            m_aoColorTable[10] = Color.FromArgb(255, 150, 26);
            m_aoColorTable[9] = Color.FromArgb(250, 167, 26);
            m_aoColorTable[8] = Color.FromArgb(225, 255, 26);
            m_aoColorTable[7] = Color.FromArgb(117, 255, 26);
            m_aoColorTable[6] = Color.FromArgb(26, 255, 122);
            m_aoColorTable[5] = Color.FromArgb(26, 247, 141);
            m_aoColorTable[4] = Color.FromArgb(26, 223, 198);
            m_aoColorTable[3] = Color.FromArgb(26, 198, 254);
            m_aoColorTable[2] = Color.FromArgb(35, 169, 254);
            m_aoColorTable[1] = Color.FromArgb(83, 26, 255);
            m_aoColorTable[0] = Color.FromArgb(0, 0, 0);

            String sStart;
            String sStop;

            // Hertz divided by 1,000,000 gives MHz; for example 2,400,000,000 formats as "2400
            // MHz".
            sStart = "Start: " + string.Format("{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_StartFrequency / 1000000);
            sStop = "Stop: " + string.Format("{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_EndFrequency / 1000000);

            PeString.MultiBottomTitles[0] = sStart + "||" + sStop;
            PeString.MultiBottomTitles[1] = " ";

            PeGrid.WorkingAxis = 0;
            PeGrid.Option.CustomGridNumbersY = true;
            PeGrid.Option.CustomGridNumbersX = true;

            // Prompting is off while the table is configured and is switched back on at the end,
            // so tooltip prompting ends up enabled.
            pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);

            // Setup the Table...
            //
            PeAnnotation.Table.Working = 0;
            PeAnnotation.Table.Rows = 1;
            PeAnnotation.Table.Columns = 6;

            PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.SquareSolid;
            // The swatch in cell [0,0] uses the table's own background color, and column 0 is
            // given zero width.
            PeAnnotation.Table.Color[0, 0] = Color.FromArgb(73, 88, 108);
            PeAnnotation.Table.Text[0, 1] = "";
            PeAnnotation.Table.ColumnWidth[0] = 0;
            PeAnnotation.Table.ColumnWidth[1] = 25;

            PeAnnotation.Table.Show = true;
            PeAnnotation.Table.Location = SGraphTALocation.InsideAxis0;
            PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.Right;
            PeAnnotation.Table.BackColor = Color.FromArgb(73, 88, 108);
            PeAnnotation.Table.Border = TABorder.DropShadow;

            pecommon.SetCursorPrompting(true, CursorPromptLocation.ToolTip);

            // Clears the grid and the chart buffers so the first draw shows no points.
            UpdateData_Zero();
        }



    }
}
