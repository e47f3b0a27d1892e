    /*
     * Renders a three-series high/low/close chart of per-channel throughput percentages on a
     * ProEssentials control, with one position per channel. The constructor and Recreate set
     * titles, axis labels and counts, then call CreateChart, which configures the plot and ends by
     * zeroing the data. Three update paths fill the shared MyXData and MyYData arrays and hand
     * them to the chart with PEvset. UpdateData_Zero clears them, UpdateData_Test fills them with
     * a synthetic sine-plus-noise curve, and UpdateData_Real copies the lowest, highest and
     * average values from DataGlobals.EagleScanResults_Charts. Each returns false when the control
     * is disposed or an exception is caught.
     */
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;

    using CalvaTro;

    namespace RaldaVan
    {
        /// <summary>
        /// Both data arrays are flat: subset s, point p sits at s * PeData.Points + p. Subset 0 is
        /// the low row, 1 the high row and 2 the average row.
        /// </summary>
        public class Eagle24x_HiLoClose : MyPego
        {
        #region Constructor

            public Eagle24x_HiLoClose()
            {
                this.BRAVATIX_ChartTitle = "Channel Statistical View (High,Low,Average)";
                this.BRAVATIX_ChartSubtitle = "% Maximal Throughput";
                this.BRAVATIX_NSubsets = 3; // low, high, average
                // One data point per channel. Recreate compares against this same count to decide
                // whether to rebuild the 1-based channel labels.
                BRAVATIX_NDataPoints = IsmBand.COUNT_WIFICHANNELS_24X_5X;

                this.BRAVATIX_XAxisLabel = "Channel";
                this.BRAVATIX_YAxisLabel = "% Maximal Throughput";

                // Colors are indexed by subset, so index 0 colors the low series, 1 the high
                // series and 2 the average series.
                PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(100, 150, 200);
                PeColor.SubsetColors[1] = System.Drawing.Color.FromArgb(0, 198, 198);
                PeColor.SubsetColors[2] = System.Drawing.Color.FromArgb(198, 0, 0);

                // Runs after all fields are set and ends with UpdateData_Zero, so a new chart
                // starts at zero.
                CreateChart();
            }

        #endregion // Constructor

        #region Fields

            /// <summary>
            /// Seeded from the clock's tick count, truncated to int; UpdateData_Test draws its
            /// noise from it.
            /// </summary>
            protected Random Rand_Num = new Random((int)DateTime.Now.Ticks);

            /// <summary>
            /// Phase input of the sine in UpdateData_Test; the argument is m_nSinCounter * 0.075
            /// radians.
            /// </summary>
            protected int m_nSinCounter = 1;

        #endregion // Fields

        #region Methods

            /// <summary>
            /// Applies only the properties that carry a real value. Strings equal to
            /// "&lt;empty&gt;" in any letter case, integers equal to
            /// DataGlobals.PROP_NOT_SPECIFIED_INTEGER and ChartingMode.NoChange leave the current
            /// setting unchanged. The chart is then rebuilt with CreateChart.
            /// </summary>
            public virtual void Recreate(InitialProperties props) // one or more of the following vars may be uninitialized (=-99)
            {
                if (props.PropChartingMode != ChartingMode.NoChange)
                    this.ThisChartingMode = props.PropChartingMode;

                if (!props.PropChartTitle.Equals("<empty>",
                    StringComparison.OrdinalIgnoreCase))
                    this.BRAVATIX_ChartTitle = props.PropChartTitle;

                if (!props.PropChartSubtitle.Equals("<empty>",
                    StringComparison.OrdinalIgnoreCase))
                    this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;

                if (!props.PropXAxisLabel.Equals("<empty>",
                    StringComparison.OrdinalIgnoreCase))
                    this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;

                if (!props.PropYAxisLabel.Equals("<empty>",
                    StringComparison.OrdinalIgnoreCase))
                    this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;

                if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                {
                    // The new count goes to both the stored field and the live chart, because the
                    // label loop below and every update method read PeData.Points.
                    BRAVATIX_NDataPoints = PeData.Points = props.PropNDataPoints;

                    // Labels are rebuilt as "1" to "N" only when the count equals the channel
                    // count; any other count keeps the existing labels.
                    if (BRAVATIX_NDataPoints == IsmBand.COUNT_WIFICHANNELS_24X_5X)
                    {
                        this.PointLabels.Clear();

                        for (int i = 0; i < PeData.Points; i++)
                            this.PointLabels.Add((i + 1).ToString());
                    }
                }

                if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                    this.BRAVATIX_NSubsets = props.PropNSubsets;

                CreateChart();
            }


            /// <summary>
            /// Builds test data without a scan. Average = 50 + sin(m_nSinCounter * 0.075) * 30 +
            /// noise in [0, 15), so it lies in [20, 95). Low is 90% and high is 110% of it, so an
            /// average of 60 gives low 54 and high 66. Each outer pass rewrites all three Y rows
            /// with fresh noise, so the values from the last pass remain.
            /// </summary>
            public override bool UpdateData_Test()
            {
                // IsDisposed check is needed because sometimes this User Control
                // throws an 'CannotAccessDisposedObject' exception...
                if (this.IsDisposed) return false;

                try
                {
                    for (int i = 0; i < this.PeData.Subsets; ++i)
                    {
                        for (int j = 0; j < this.PeData.Points; ++j)
                        {
                            // X is the 0-based point index in every subset, so the three series
                            // share the same positions.
                            this.MyXData[i * this.PeData.Points + j] = j;

                            this.MyYData[2 * this.PeData.Points + j] =
                                (float)(50 + Math.Sin(m_nSinCounter * (double)0.075) * 30 + Rand_Num.NextDouble() * 15);

                            // Low and high are derived from the average written just above, so the
                            // average must be computed first in each iteration.
                            this.MyYData[0 + j] = this.MyYData[2 * this.PeData.Points + j] * (float)0.9; // low
                            this.MyYData[this.PeData.Points + j] = this.MyYData[2 * this.PeData.Points + j] * (float)1.1; // high
                        }
                    }

                    // The count Subsets * Points covers every row of the flat arrays.
                    Api.PEvset(PeSpecial.HObject, Api.EnumSetDataOption.XDataEvery,
                               this.MyXData, this.PeData.Subsets * this.PeData.Points);

                    Api.PEvset(PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery,
                               this.MyYData, this.PeData.Subsets * this.PeData.Points);
                }
                catch (Exception err)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(err.Message.ToString());
                    return false;
                }
                return true;
            }


            /// <summary>
            /// Sets every X and Y value to 0 and pushes both arrays. CreateChart calls this last,
            /// so a freshly built chart holds no data.
            /// </summary>
            public override bool UpdateData_Zero()
            {
                // IsDisposed check is needed because sometimes this User Control
                // throws an 'CannotAccessDisposedObject' exception...
                if (this.IsDisposed) return false;

                try
                {
                    for (int i = 0; i < this.PeData.Subsets; ++i)
                    {
                        for (int j = 0; j < this.PeData.Points; ++j)
                        {
                            this.MyXData[i * this.PeData.Points + j] = 0;
                            this.MyYData[i * this.PeData.Points + j] = 0;
                        }
                    }

                    Api.PEvset(PeSpecial.HObject, Api.EnumSetDataOption.XDataEvery,
                        this.MyXData, this.PeData.Subsets * this.PeData.Points);

                    Api.PEvset(PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery,
                        this.MyYData, this.PeData.Subsets * this.PeData.Points);
                }
                catch (Exception err)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(err.Message.ToString());
                    return false;
                }
                return true;
            }


            /// <summary>
            /// NewData is ignored; the values always come from DataGlobals.EagleScanResults_Charts.
            /// </summary>
            public override bool UpdateData_Real(float[] NewData)
            {
                return UpdateData_Real();
            }


            /// <summary>
            /// Copies per-channel statistics from the shared scan results into the three rows and
            /// clamps each value to [1, 100]. This matches the fixed 0 to 100 Y scale set in
            /// CreateChart. For example, a Highest(j) of 130 is drawn as 100 and a Lowest(j) of 0
            /// as 1.
            /// </summary>
            public override bool UpdateData_Real()
            {
                // IsDisposed check is needed because sometimes this User Control
                // throws an 'CannotAccessDisposedObject' exception...
                if (this.IsDisposed) return false;

                try
                {
                    // Nothing is updated until a scan exists with at least the full channel count
                    // and at least one sample; until then the arrays keep their previous contents.
                    if (DataGlobals.EagleScanResults_Charts == null ||
                        DataGlobals.EagleScanResults_Charts.NumberOfChannels < IsmBand.COUNT_WIFICHANNELS_24X_5X ||
                        DataGlobals.EagleScanResults_Charts.TotalSamples < 1)
                    {
                        return false;
                    }

                    for (int i = 0; i < this.PeData.Subsets; ++i)
                    {
                        for (int j = 0; j < this.PeData.Points; ++j)
                        {
                            float lowest = 0.0f;
                            float highest = 0.0f;
                            float average = 0.0f;

                            // The subset index selects the statistic: 0 low, 1 high, 2 average.
                            // Any further subset hits default and its values are left untouched.
                            switch (i)
                            {
                                case 0:
                                {
                                    this.MyXData[i * this.PeData.Points + j] = j;
                                    // Channels are queried by the 0-based point index j.
                                    lowest = DataGlobals.EagleScanResults_Charts.Lowest(j); // current mininum throughput
                                    lowest = Math.Max(lowest, 1);
                                    lowest = Math.Min(lowest, 100);
                                    this.MyYData[i * this.PeData.Points + j] = lowest;
                                    break;
                                }

                                case 1:
                                {
                                    this.MyXData[i * this.PeData.Points + j] = j;
                                    highest = DataGlobals.EagleScanResults_Charts.Highest(j); // current maximum throughput
                                    highest = Math.Max(highest, 1);
                                    highest = Math.Min(highest, 100);
                                    this.MyYData[i * this.PeData.Points + j] = highest;
                                    break;
                                }

                                case 2:
                                {
                                    this.MyXData[i * this.PeData.Points + j] = j;
                                    average = DataGlobals.EagleScanResults_Charts.Average(j);
                                    average = Math.Max(average, 1);
                                    average = Math.Min(average, 100);
                                    this.MyYData[i * this.PeData.Points + j] = average;
                                    break;
                                }

                                default:
                                    break;
                            }
                        }
                    }

                    Api.PEvset(PeSpecial.HObject, Api.EnumSetDataOption.XDataEvery,
                               this.MyXData, this.PeData.Subsets * this.PeData.Points);

                    Api.PEvset(PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery,
                               this.MyYData, this.PeData.Subsets * this.PeData.Points);
                }
                catch (Exception err)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(err.Message.ToString());
                    return false;
                }
                return true;
            }


            /// <summary>
            /// Configures the look and scale of the chart, then zeroes the data. The IsDisposed
            /// guard also covers calls from Recreate.
            /// </summary>
            public void CreateChart()
            {
                // IsDisposed check is needed because sometimes this User Control
                // throws an 'CannotAccessDisposedObject' exception...
                if (this.IsDisposed) return;

                CreateChartCommon_I();

                Annotations ann = new Annotations(this);
                ann.RemoveAllBarAnnotations();

                this.PeUserInterface.Allow.FocalRect = false;

                // Bar is replaced further down by SpecificPlotMode; the later assignment is the
                // one left in place.
                this.PePlot.Method = GraphPlottingMethod.Bar;
                
                this.PeGrid.LineControl = GridLineControl.None;

                this.PePlot.Allow.Ribbon = true;

                this.PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;
                this.PeUserInterface.Allow.ZoomStyle = ZoomStyle.FramedRect;

                this.pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);

                this.pecommon.PlotOptions(true);
                this.pecommon.SetFonts();
                this.pecommon.SetLegendStyle(LegendStyle.TwoLine);
                this.pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);
                this.pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

                this.PeLegend.SimplePoint = true;
                this.PeLegend.SimpleLine = true;
                this.PeLegend.Style = LegendStyle.TwoLine;

                this.PePlot.Allow.StackedData = true;
                // Switches to the high-low-close mode, which reads the three subsets per point.
                this.PePlot.Method = GraphPlottingMethod.SpecificPlotMode;
                this.PePlot.SpecificPlotMode = SpecificPlotMode.HighLowClose;
                this.PePlot.Option.SpecificPlotModeColor = true;
                // The Y axis is fixed at 0 to 100, the same range UpdateData_Real clamps to.
                this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinAndMax;
                this.PeGrid.Configure.ManualMinY = 0;
                this.PeGrid.Configure.ManualMaxY = 100;

                // Ending with zeroed data means every rebuild, including one from Recreate,
                // discards earlier values.
                UpdateData_Zero();
            }

        #endregion // Methods
        }
    }
