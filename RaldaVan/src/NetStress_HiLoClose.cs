/*
 * Shows per-stream statistics as a high-low-close chart: each point is a data stream, and three
 * subsets hold its lowest, highest and average values. Recreate changes titles, counts and point
 * labels, then rebuilds through CreateChart, which switches the plot to HighLowClose with a 0
 * floor and loads zeros. UpdateData_Real copies the statistics from a DataStreamResults into the
 * shared MyXData and MyYData buffers, sets the Y axis top to twice the largest high, and pushes
 * both buffers in full. UpdateData_Test fills the same layout with a noisy sine curve. Every data
 * method logs failures and returns false.
 */
using System;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using static RaldaVan.PeCommon;

using CalvaTro;

namespace RaldaVan
{
    [CLSCompliant(false)]
    public class NetStress_HiLoClose : MyPego
    {
        /// <summary>
        /// Seeded from the current tick count cast to int; supplies the noise in UpdateData_Test.
        /// </summary>
        protected System.Random Rand_Num = new System.Random((int)DateTime.Now.Ticks);
        /// <summary>
        /// Sine phase input read by UpdateData_Test.
        /// </summary>
        protected int m_nSinCounter = 1;

        //---------------------------------------------------------------------
        public NetStress_HiLoClose()
        {
            BRAVATIX_ChartTitle = "Data Streams Statistical View -- Average, Std Deviation";
            BRAVATIX_ChartSubtitle = "KBytes per Second";
            // Three subsets for the three statistics and one point per data stream, the reverse of
            // the time-course chart's layout.
            BRAVATIX_NSubsets = 3;
            BRAVATIX_NDataPoints = DataGlobals.MAX_DATA_STREAMS;
            BRAVATIX_XAxisLabel = "";
            BRAVATIX_YAxisLabel = "KBytes per Second";

            {
                // this bar chart should have a 1-1 correspondence between Subsets and Colors, e.g., Blue Color is for Subset[0], Green Color is for Subset[1], and Red Color is for Subset[2]
                // thus we need to ensure that these colors are applied

                PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(100, 150, 200);
                PeColor.SubsetColors[1] = System.Drawing.Color.FromArgb(000, 198, 198);
                PeColor.SubsetColors[2] = System.Drawing.Color.FromArgb(198, 000, 000);
            }

            CreateChart();
        }

        //---------------------------------------------------------------------
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }


            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                this.BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }

            if (props.PropNDataPoints != (int)-99) // Test for Null
            {
                // A new point count also goes into PeData.Points, because the label loop below
                // iterates over it. Point labels are rebuilt only for MAX_DATA_STREAMS points,
                // numbered from 1, or for 3 points with protocol names. Any other count keeps the
                // old labels and X label.
                this.PeData.Points = this.BRAVATIX_NDataPoints = props.PropNDataPoints;

                if (BRAVATIX_NDataPoints == DataGlobals.MAX_DATA_STREAMS)
                {
                    this.BRAVATIX_XAxisLabel = "Data Streams";

                    this.PointLabels.Clear();
                    for (int i = 0; i < this.PeData.Points; i++)
                    {
                        this.PointLabels.Add((i + 1).ToString());
                    }
                }
                else if (BRAVATIX_NDataPoints == 3)
                {
                    this.BRAVATIX_XAxisLabel = "Data Streams";

                    this.PointLabels.Clear();
                    this.PointLabels.Add("Total (TCP+UDP)");
                    this.PointLabels.Add("TCP-only");
                    this.PointLabels.Add("UDP-only");
                }
            }

            if (props.PropNSubsets != (int)-99) // Test for Null
            {
                // Only the stored count changes here; this method does not touch PeData.Subsets.
                this.BRAVATIX_NSubsets = props.PropNSubsets;
            }

            this.CreateChart();
        }

        //---------------------------------------------------------------------
        public override bool UpdateData_Test()
        {
            try
            {
                if (this.IsDisposed) { return false; }

                // The X of every point is its stream index j. Subset 2 gets 50 + 30 * sin(counter
                // * 0.075) plus noise in [0, 15), and subsets 0 and 1 get 90% and 110% of that.
                // With counter 1 and zero noise: 50 + 30 * 0.0749 ≈ 52.25, giving 47.02 and 57.47.
                for (Int32 i = 0; i < this.PeData.Subsets; i++)
                {
                    for (Int32 j = 0; j < this.PeData.Points; j++)
                    {
                        this.MyXData[(i * this.PeData.Points) + j] = j;

                        // Subsets 0 to 2 are written on every pass of i, so MyYData must hold at
                        // least 3 * Points values. Each pass draws fresh noise, and the values
                        // from the last pass are the ones sent.
                        this.MyYData[(2 * this.PeData.Points) + j] = (float)(50 + (Math.Sin((double)m_nSinCounter * 0.075) * 30) + (this.Rand_Num.NextDouble() * 15));
                        this.MyYData[(0 * this.PeData.Points) + j] = this.MyYData[(2 * this.PeData.Points) + j] * 0.90f;
                        this.MyYData[(1 * this.PeData.Points) + j] = this.MyYData[(2 * this.PeData.Points) + j] * 1.10f;
                    }
                }

                // Both buffers are sent whole, with a count of Subsets * Points that matches their
                // subset-major layout.
                Api.PEvset(this.PeSpecial.HObject, Api.EnumSetDataOption.XDataEvery, this.MyXData, this.PeData.Subsets * this.PeData.Points);
                Api.PEvset(this.PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery, this.MyYData, this.PeData.Subsets * this.PeData.Points);
            } // try               
            catch (Exception oException)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(oException.Message.ToString());

                return false;
            } // catch

            return true;
        } // updateData_Test()


        //---------------------------------------------------------------------
        public override bool UpdateData_Zero()
        {
            try
            {
                if (this.IsDisposed) { return false; }

                // Zeroes only the first Subsets * Points entries of each buffer before sending
                // them.
                for (Int32 i = 0; i < this.PeData.Subsets; i++)
                {
                    for (Int32 j = 0; j < this.PeData.Points; j++)
                    {
                        this.MyXData[(i * this.PeData.Points) + j] = 0;
                        this.MyYData[(i * this.PeData.Points) + j] = 0;
                    }
                }

                Api.PEvset(this.PeSpecial.HObject, Api.EnumSetDataOption.XDataEvery, this.MyXData, this.PeData.Subsets * this.PeData.Points);
                Api.PEvset(this.PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery, this.MyYData, this.PeData.Subsets * this.PeData.Points);
            } // try               
            catch (Exception oException)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(oException.Message.ToString());

                return false;
            } // catch

            return true;
        } // updateData_Zero()

        //---------------------------------------------------------------------
        public override bool UpdateData_Real(float[] NewData)
        {
            // NewData is ignored; this always ends in the parameterless overload, which returns
            // false.
            return this.UpdateData_Real();
        } // updateData_Real(float[] NewData)

        //---------------------------------------------------------------------
        public override bool UpdateData_Real()
        {
            return false;
        } // updateData_Real()

        //---------------------------------------------------------------------
        public bool UpdateData_Real(CalvaTro.Charts.DataStreamResults oDataStreamResults)
        {
            // Starts at 0 and is raised only by highest values, so if every high is 0 or less the
            // axis top ends up 0.
            float fMaxObservedYValue = 0;
            
            try
            {
                if (this.IsDisposed)
                {
                    return false;
                }

                if (null == oDataStreamResults) { return false; }
                if (oDataStreamResults.NumberOfDataStreams < DataGlobals.MAX_DATA_STREAMS) { return false; }
                // A results object with no samples is rejected before any buffer is touched, so
                // the chart keeps its previous data.
                if (oDataStreamResults.TotalSamples < 1) { return false; }

                // Subset i selects the statistic (lowest, highest, average, as the ctor's subset
                // colors) and point j is the stream index.
                if (3 == this.PeData.Subsets)
                {
                    for (int i = 0; i < this.PeData.Subsets; i++)
                    {
                        for (int j = 0; j < this.PeData.Points; j++)
                        {
                            switch (i)
                            {
                                case 0:
                                    this.MyXData[(i * this.PeData.Points) + j] = j;
                                    // Point j reads stream j, so the results object must serve
                                    // indexes 0 to Points - 1.
                                    this.MyYData[(i * this.PeData.Points) + j] = oDataStreamResults.Lowest(j);
                                    break;

                                case 1:
                                    this.MyXData[(i * this.PeData.Points) + j] = j;
                                    this.MyYData[(i * this.PeData.Points) + j] = oDataStreamResults.Highest(j);

                                    // The highest values set the top of the Y axis below.
                                    if (MyYData[(i * this.PeData.Points) + j] > fMaxObservedYValue)
                                    {
                                        fMaxObservedYValue = MyYData[(i * this.PeData.Points) + j];
                                    }
                                    break;

                                case 2:
                                    this.MyXData[(i * this.PeData.Points) + j] = j;
                                    this.MyYData[(i * this.PeData.Points) + j] = oDataStreamResults.Average(j);
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // This branch uses the same mapping for any subset count. Subsets past 2 match
                    // no case and keep their old buffer contents, and with fewer than 3 subsets
                    // the missing statistics are skipped.
                    for (int i = 0; i < this.PeData.Subsets; i++)
                    {
                        for (int j = 0; j < this.PeData.Points; j++)
                        {
                            float fLow = (float)0;
                            float fHigh = (float)0;
                            float fAve = (float)0;

                            switch (i)
                            {
                                case 0:
                                    this.MyXData[(i * this.PeData.Points) + j] = j;
                                    fLow = oDataStreamResults.Lowest (j);
                                    this.MyYData[(i * this.PeData.Points) + j] = fLow;
                                    break;

                                case 1:
                                    this.MyXData[(i * this.PeData.Points) + j] = j;
                                    fHigh = oDataStreamResults.Highest (j);
                                    this.MyYData[(i * this.PeData.Points) + j] = fHigh;
                                    if (fHigh > fMaxObservedYValue)
                                    {
                                        fMaxObservedYValue = fHigh;
                                    }
                                    break;

                                case 2:
                                    this.MyXData[(i * this.PeData.Points) + j] = j;
                                    fAve = oDataStreamResults.Average (j);
                                    this.MyYData[(i * this.PeData.Points) + j] = fAve;
                                    break;
                            }
                        }
                    }
                }

                // IMPORTANT: The max Y value is needed for scaling
                this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                this.PeGrid.Configure.ManualMinY = 0;
                // The top is twice the largest high; for example, a highest value of 40 gives a 0
                // to 80 axis, leaving room above the tallest bar.
                this.PeGrid.Configure.ManualMaxY = (double)(fMaxObservedYValue + fMaxObservedYValue);

                // X and Y are sent whole after scaling is set, each with Subsets * Points values
                // in subset-major order.
                Api.PEvset(this.PeSpecial.HObject, Api.EnumSetDataOption.XDataEvery, this.MyXData, this.PeData.Subsets * this.PeData.Points);
                Api.PEvset(this.PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery, this.MyYData, this.PeData.Subsets * this.PeData.Points);
            } // try               
            catch (Exception oException)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(oException.Message.ToString());

                return false;
            } // catch

            return true;
        } // updateData_Real()

        //---------------------------------------------------------------------
        public void CreateChart()
        {
            if (this.IsDisposed) { return; }

            CreateChartCommon_I();

            // Removes bar annotations left over from an earlier build on each rebuild.
            Annotations oAnnotation = new Annotations(this);
            oAnnotation.RemoveAllBarAnnotations ();

            this.PeUserInterface.Allow.FocalRect = false;

            // This Bar method is later replaced by the assignment to SpecificPlotMode, which is
            // the value left when CreateChart returns.
            this.PePlot.Method = GraphPlottingMethod.Bar;

            this.PeGrid.LineControl = GridLineControl.None;
            this.PePlot.Allow.Ribbon = true;
            this.PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;
            this.PeUserInterface.Allow.ZoomStyle = ZoomStyle.FramedRect;
            pecommon.SetQuickStyle(BackgroundStyle.SimpleBars);

            // Calling PlotOptions (true) should be done after QuickStyle
            pecommon.PlotOptions(true);

            pecommon.SetFonts();
            pecommon.SetLegendStyle(LegendStyle.OneLine);
            pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);            
            pecommon.SetUserInterfaceAllow(ZoomMode.AllowNone);

            this.PeLegend.SimplePoint = true;
            this.PeLegend.SimpleLine = true;

            this.PeLegend.Style = LegendStyle.OneLine;

            // The final plot setup allows stacked data and uses HighLowClose, drawn from the three
            // statistic subsets for each stream.
            this.PePlot.Allow.StackedData = true;
            this.PePlot.Method = GraphPlottingMethod.SpecificPlotMode;
            this.PePlot.SpecificPlotMode = SpecificPlotMode.HighLowClose;

            // Sets the area between two subsets to use the color of the high low subset.
            this.PePlot.Option.SpecificPlotModeColor = true;

            // IMPORTANT: inject the max Y value (0) before making the first chart in order to have a 0 min (floor) for y axis
            this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
            this.PeGrid.Configure.ManualMinY = (double)0;

            // Zeroed buffers give the new chart data of the right size until UpdateData_Real or
            // UpdateData_Test replaces it.
            UpdateData_Zero();

        } // createChart()
    } // class NetStress_HiLoClose
} // namespace RaldaVan
