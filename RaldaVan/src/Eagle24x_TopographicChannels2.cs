    /*
     * Draws a topographic map of per-channel throughput. Rows are percent levels and columns are
     * channels, and each cell that has been hit is painted as a short horizontal run of colored
     * points. UpdateData_Real reads the current value per channel from
     * DataGlobals.EagleScanResults_Charts and adds 12 to the matching cell of m_aiTopoData. It
     * then refreshes the color rankings and rewrites MyYData and the point colors. CreateChart
     * sets the X range from the point and channel counts, draws channel labels below the plot
     * through DrawChannelAnnotations and fixes the Y range.
     */
    using System;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;

    using CalvaTro;

    namespace RaldaVan
    {
        public class Eagle24x_TopographicChannels2 : BasicTopographicChannels
        {
            public Eagle24x_TopographicChannels2()
            {
                // Title and subtitle are written both to the chart and to the BRAVATIX_ fields, so
                // Recreate can override them later.
                this.PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Topographic View";
                this.PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Throughput";
                BRAVATIX_XAxisLabel = "Channel";
                BRAVATIX_YAxisLabel = "% Maximal Throughput";
                BRAVATIX_NDataPoints = DataGlobals.FullPointsPerScan;
                // NCHANNELS must be set before CreateChart, which divides PeData.Points by it to
                // space the columns.
                this.NCHANNELS = IsmBand.COUNT_WIFICHANNELS_24X_5X;
                this.CreateChart();
            }

            /// <summary>
            /// Strings equal to "&lt;empty&gt;" in any case, integers equal to
            /// PROP_NOT_SPECIFIED_INTEGER and ChartingMode.NoChange keep the current value. Unlike
            /// the constructor, titles go only to the BRAVATIX_ fields here.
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
                    this.BRAVATIX_NDataPoints = props.PropNDataPoints;

                if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                    this.BRAVATIX_NSubsets = props.PropNSubsets;

                // A new channel count changes both the column spacing in CreateChart and which
                // scans UpdateData_Real accepts.
                if (props.PropNChannels != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                    this.NCHANNELS = props.PropNChannels;

                this.CreateChart();
            }


            public override bool UpdateData_Real()
            {
                try
                {
                    // IsDisposed check is needed because sometimes this User Control
                    // throws an 'CannotAccessDisposedObject' exception...
                    if (this.IsDisposed) return false;

                    // Does nothing until a scan exists that covers the chart's channels and holds
                    // at least one sample.
                    if (DataGlobals.EagleScanResults_Charts == null ||
                        DataGlobals.EagleScanResults_Charts.NumberOfChannels < this.NCHANNELS ||
                        DataGlobals.EagleScanResults_Charts.TotalSamples < 1)
                    {
                        return false;
                    }

                    // Beyond the check above, the scan must match exactly; a scan with more
                    // channels than the chart is rejected as well.
                    if (DataGlobals.EagleScanResults_Charts.NumberOfChannels != this.NCHANNELS)
                    {
                        return false;
                    }

                    // Sized by the fixed channel count, not by NCHANNELS.
                    float[] data = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];

                    Array.Clear(data, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);

                    int totalchannels =  DataGlobals.EagleScanResults_Charts.NumberOfChannels;
                    int i, j, k;

                    // fill Y axis by data

                    if (totalchannels == this.NCHANNELS)
                    {
                        for (k = 0; k < totalchannels; k++)
                            data[k] += DataGlobals.EagleScanResults_Charts.Current(k); // current maximum throughput
                    }
                    else return false;

                    // The value truncated to int picks the row and the channel picks the column,
                    // and each hit adds 12. For example, Current(3) = 57.8 gives m_aiTopoData[57,
                    // 3] += 12. Values of 200 or more are dropped.
                    for (k = 0; k < totalchannels; k++)
                    {
                        int value = (int)data[k];
                        if (value < 200) m_aiTopoData[value, k] += 12;
                    }

                    UpdateColorRankings_I(); // update color rankings based on the subset and point values

                    // draw new points based on the subsets and points
                    int lengthx = 1;
                    // Each channel takes interlengthx painted points plus lengthx gap points. With
                    // 140 points and 14 channels, interlengthx = 140 / 14 - 1 = 9, so a column
                    // spans 10 positions.
                    int interlengthx = this.PeData.Points / totalchannels - lengthx;
                    int Start = 4;

                    // With 11 channels, one more point is taken from each run: 140 points give 140
                    // / 11 - 2 = 10.
                    if (totalchannels == 11)
                    {
                        lengthx = 1;
                        interlengthx = this.PeData.Points / totalchannels - (lengthx + 1);
                    }
                    // Start is capped so the last run still fits. For 14 channels and 140 points,
                    // 140 - 14 * 10 + 1 = 1, so Start becomes 1. For 11 channels, 140 - 11 * 11 +
                    // 1 = 20, so it stays 4.
                    Start = Math.Min(Start, this.PeData.Points - totalchannels * (interlengthx + lengthx) + lengthx);

                    // Subsets are rows (percent levels), and j is used as the channel column of
                    // m_aiTopoData. Any cell with a count of at least 1 is painted.
                    for (i = 0; i < this.PeData.Subsets; ++i)
                    {
                        for (j = 0; j < this.PeData.Points; ++j)
                        {
                            if (m_aiTopoData[i,j] >= 1)
                            {
                                // establish a temporary fixed existence of one timeframe upon the graph

                                for (k = 0; k < interlengthx; k++)
                                {
                                    // locate timeframes in their appropriate columns
                                    int index = j * (interlengthx + lengthx) + k;
                                    // The y value is the row index itself, so every painted point
                                    // lies on its own percent line. Start moves every column up to 4
                                    // points to the right.
                                    this.MyYData[i * this.PeData.Points + (index + Start)] = i;
                                    // Rankings above 11 fall back to 0, so only entries 0 to 11 of
                                    // m_aoColorTable are read.
                                    int iColorRanking = m_aiTopoColorRanking[i, j];
                                    if (iColorRanking > 11) iColorRanking = 0;
                                    this.PeColor.PointColors[i, index + Start] = m_aoColorTable[iColorRanking];
                                }
                            }
                        }
                    }

                    // Only Y values are pushed; point colors were set directly on PeColor above,
                    // and X data is not touched here.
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

            // DRAWS ANNOTATION CHANNELS ON X AXIS
            public override void DrawChannelAnnotations(int iNChannels)
            {
                double minx = this.PeGrid.Configure.ManualMinX;
                double maxx = this.PeGrid.Configure.ManualMaxX;

                this.PeFont.GraphAnnotationTextSize = 100;

                int start = (int)(minx + (maxx - minx) * 0.07137);

                int interval = (int)((maxx - minx) / (iNChannels * 1.0475));

                // In 5x mode the first label moves left to 80% of its position.
                if (DataGlobals.CurrentRadioMode == RadioMode.Radio5x)
                    start = (int)(start*0.8);

                // This branch runs after the 5x adjustment and replaces both start and interval.
                if (iNChannels == 11)
                {
                    start = (int)(minx + (maxx - minx) * 0.07237);
                    interval = (int)((maxx - minx) / (iNChannels * 1.0909));
                }

                // Every slot up to the fixed channel count is reset first, so labels left from a
                // larger channel count are blanked.
                for (int i = 0; i < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
                {
                    this.PeAnnotation.Graph.X[i] = start + i * interval;
                    this.PeAnnotation.Graph.Y[i] = -8.0f;
                    this.PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
                    this.PeAnnotation.Graph.Color[i] = System.Drawing.Color.Black;
                    this.PeAnnotation.Graph.Text[i] = "";
                }

                // In 5x mode, labels show real channel numbers from s_aiAvailabelChannels_5x,
                // which has 19 entries, so iNChannels must not exceed 19 there. Other modes use
                // 1-based numbers.
                for (int i = 0; i < iNChannels; i++)
                {
                    this.PeAnnotation.Graph.X[i] = start + i * interval;
                    this.PeAnnotation.Graph.Y[i] = -8.0f;
                    this.PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
                    this.PeAnnotation.Graph.Color[i] = System.Drawing.Color.FromArgb(255, 255, 255);
                    if (DataGlobals.CurrentRadioMode == RadioMode.Radio5x)
                        this.PeAnnotation.Graph.Text[i] = s_aiAvailabelChannels_5x[i].ToString();
                    else
                        this.PeAnnotation.Graph.Text[i] = (i + 1).ToString();
                }
            }

            #region Static Fields

            /// <summary>
            /// Label i in 5x mode shows entry i of this table.
            /// </summary>
            static private int[] s_aiAvailabelChannels_5x = new int[]
            {
                36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140
            };

            #endregion // Static Fields

            #region Methods

            public void CreateChart()
            {
                // IsDisposed check is needed because sometimes this User Control
                // throws an 'CannotAccessDisposedObject' exception...
                if (this.IsDisposed) return;

                CreateChartCommon_I();

                // The X range is (NCHANNELS + 1) * interlengthx. With 140 points and 14 channels
                // that gives 0 to 135. The plain spacing is used here even for 11 channels.
                int lengthx = 1;
                int interlengthx = this.PeData.Points / this.NCHANNELS - lengthx;
                int total_channels_points_x = (this.NCHANNELS + 1) * interlengthx;

                // Must run before DrawChannelAnnotations, which reads ManualMinX and ManualMaxX to
                // place the labels.
                this.pecommon.SetXScalingMode(ManualScaleControl.MinAndMax, 0, total_channels_points_x);

                for (int i = 0; i < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
                    this.PeAnnotation.Graph.Text[i] = "";

                DrawChannelAnnotations(this.NCHANNELS);

                // Y runs from -12 to 103: the space below 0 holds the labels drawn at -8, and
                // percent rows up to 100 fit under the top.
                this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinAndMax;
                this.PeGrid.Configure.ManualMinY = -12;
                this.PeGrid.Configure.ManualMaxY = 103;

                UpdateData_Zero();
            }

            #endregion // Methods
        }
    }
