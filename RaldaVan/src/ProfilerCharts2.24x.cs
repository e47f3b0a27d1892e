/*
 * Three chart controls show per-channel bandwidth readings taken from
 * DataGlobals.BrizoBucketResults_Charts, each on its own ProEssentials-based chart. The timecourse
 * chart appends one time-labelled row per update. The differential chart redraws three bar subsets
 * per channel: a snapshot, the current reading and their difference. The topographic chart adds
 * hits into a grid that persists across updates and paints them as coloured bars. Each constructor
 * sets the BRAVATIX_ fields and then calls CreateChart. Recreate overrides those fields from
 * InitialProperties before rebuilding, and UpdateData_Real returns false when data is missing or
 * an exception is caught.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using CalvaTro;
using ControlsBRAVATIX;


namespace RaldaVan
    {
    public class Profiler24x_ChannelTimecourse2 : BasicChannelTimecourse
        {
        /// <summary>
        /// Property identifiers handed to Api.PEvset in UpdateData_Real: 3277 is sent with the
        /// time-label string and 3276 with the per-subset float array.
        /// </summary>
        private const int PEVSET_APPEND_POINTLABEL = 3277;
        private const int PEVSET_APPEND_YDATA      = 3276;

        static private int[] s_aiAvailabelChannels_5x = new int[] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };

        /// <summary>
        /// Each chained assignment sets both the live PeString value and the matching BRAVATIX_
        /// field, which CreateChart later rebuilds from. The Y coordinate ceiling is 100, matching
        /// the percentage scale.
        /// </summary>
        public Profiler24x_ChannelTimecourse2()
            : base()
            {
            PeString.MainTitle         = BRAVATIX_ChartTitle    = "Channel Timecourse View";
            PeString.SubTitle          = BRAVATIX_ChartSubtitle = "% Maximal Bandwidth";
            BRAVATIX_NSubsets               = IsmBand.COUNT_WIFICHANNELS_24X_5X;

            PeString.XAxisLabel        = BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            PeString.YAxisLabel        = BRAVATIX_YAxisLabel = "% Maximal Bandwidth";

            MaxYCoordinate             = 100.0;

            CreateChart();
            }


        /// <summary>
        /// Each property is applied only when it differs from its "not specified" marker. For
        /// strings the marker is "&lt;empty&gt;", compared case-insensitively; for integers it is
        /// DataGlobals.PROP_NOT_SPECIFIED_INTEGER. Equals is called on each Prop string, so these
        /// strings must be non-null.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
            {
            if (props.PropChartingMode != ChartingMode.NoChange)
                ThisChartingMode = props.PropChartingMode;

            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NDataPoints         = props.PropNDataPoints;

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                {
                // Unlike the other properties, the subset count goes straight into PeData.Subsets
                // as well as the BRAVATIX_ field, so the label loop below can index the new
                // subsets.
                PeData.Subsets          = BRAVATIX_NSubsets = props.PropNSubsets;

                // Default labels are written only when the count equals the full channel count;
                // with i = 0 the first label is "Ch 1". Any other count keeps its existing labels.
                if (BRAVATIX_NSubsets == IsmBand.COUNT_WIFICHANNELS_24X_5X)
                    {
                    for (int i = 0; i < PeData.Subsets; i++)
                        PeString.SubsetLabels[i] = "Ch " + (i + 1).ToString();                    
                    }
                }

            // CreateChart rebuilds the chart from the BRAVATIX_ fields set above, so those fields must
            // be assigned before this call.
            CreateChart();            
            }


        // Timecourse
        public override bool UpdateData_Test()
            {
            return base.UpdateData_Test();
            }


        public override bool UpdateData_Zero()
            {
            return base.UpdateData_Zero();            
            }


        /// <summary>
        /// Every subset's line is reset to ThinSolid first, so a previously highlighted channel
        /// does not stay highlighted. An in-range index then gets ExtraExtraThinSolid, and an
        /// out-of-range index such as -1 leaves all lines alike. CommitProperties applies the
        /// change.
        /// </summary>
        public void UpdateLineStyles(int iCurrentEagleSelectedChannel)
            {
            PeLegend.Style = LegendStyle.OneLine;

            for (int j = 0; j < PeData.Subsets; j++)
                PeLegend.SubsetLineTypes[j] = LineType.ThinSolid;

            if (iCurrentEagleSelectedChannel < 0 || iCurrentEagleSelectedChannel >= PeData.Subsets)
                { }
            else
                PeLegend.SubsetLineTypes[iCurrentEagleSelectedChannel] = LineType.ExtraExtraThinSolid;

            CommitProperties();
            }


        /// <summary>
        /// Each successful call appends one new column: a wall-clock label and one value per
        /// subset. It returns false if the control is disposed, if there is no result set, if the
        /// result set has fewer channels than COUNT_WIFICHANNELS_24X_5X, or if there are no samples
        /// yet.
        /// </summary>
        public override bool UpdateData_Real()
            {
            try
                {
                if (this.IsDisposed)
                    return false;

                if (DataGlobals.BrizoBucketResults_Charts == null ||        DataGlobals.BrizoBucketResults_Charts.NumberOfChannels < IsmBand.COUNT_WIFICHANNELS_24X_5X || 
                    DataGlobals.BrizoBucketResults_Charts.TotalSamples < 1)
                    return false;
                  
                String     sCurrentTime;

                // The label has no zero padding, so 9 h 5 min 7 s becomes "9:5:7".
                sCurrentTime = System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString();
                


                float[]    faCurrentData ;
                faCurrentData  = new float[PeData.Subsets];

                // One float is read per subset index through Current(i), so the row passed to
                // PEvset below has exactly PeData.Subsets entries.
                for (int i = 0; i < PeData.Subsets; i++)
                    faCurrentData[i] = DataGlobals.BrizoBucketResults_Charts.Current(i);


                    {
                    // This is the same highlight logic as UpdateLineStyles, but it reads
                    // DataGlobals.CurrentEagleSelectedChannel and does not call CommitProperties,
                    // so the styles take effect with the refresh that follows the appends.
                    PeLegend.Style = LegendStyle.OneLine;

                    for (int j = 0; j < PeData.Subsets; j++)
                        PeLegend.SubsetLineTypes[j] = LineType.ThinSolid;

                    if (DataGlobals.CurrentEagleSelectedChannel < 0 || DataGlobals.CurrentEagleSelectedChannel >= PeData.Subsets)
                        { }
                    else
                        PeLegend.SubsetLineTypes[DataGlobals.CurrentEagleSelectedChannel] = LineType.ExtraExtraThinSolid;
                    }



                // Ensure no RefreshGraph() until after these Special Data commands are all finished                
                PeSpecial.AppendWithNoUpdate = true;


                // The label goes in before the Y row while AppendWithNoUpdate is set; each call
                // passes a count argument of 1.
                Api.PEvset(PeSpecial.HObject, PEVSET_APPEND_POINTLABEL, sCurrentTime, 1);
                Api.PEvset(PeSpecial.HObject, PEVSET_APPEND_YDATA     , faCurrentData, 1);  


                // Ensure that the Y-Axis never shows Auto scaling up/down too high or too low
                this.PeGrid.Configure.ManualScaleControlY   = ManualScaleControl.MinMax;
                // The fixed 0–100 Y range is reapplied on every update, not only in CreateChart.
                this.PeGrid.Configure.ManualMinY            = 0.0;
                this.PeGrid.Configure.ManualMaxY            = 100.0;
                }

            catch (Exception e)
                {
                // Any exception is logged through the DbgView helpers and reported as a false
                // return instead of being rethrown.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString()); 

                return false;
                }

            return true;
            }

        /// <summary>
        /// Does nothing on a disposed control. Otherwise it runs the common base setup, sets the
        /// fixed Y range afterwards so it holds after that setup, and then loads zero data through
        /// UpdateData_Zero.
        /// </summary>
        public void CreateChart()
            {
            if (this.IsDisposed)
                return;

            CreateChartCommon_I();

            // Ensure that the Y-Axis never shows Auto scaling up/down too high or too low
            this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            this.PeGrid.Configure.ManualMinY = 0.0;
            this.PeGrid.Configure.ManualMaxY = 100.0;

            UpdateData_Zero();
            }        
        }





    public class Profiler24x_DifferentialChannels2 : BasicDifferentialBars
        {
        static private int[] s_aiAvailabelChannels_5x = new int[] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };

        /// <summary>
        /// Three subsets hold the snapshot, current and difference values, and there is one data
        /// point per channel.
        /// </summary>
        public Profiler24x_DifferentialChannels2()
            : base()
            {  
            PeString.MainTitle         = BRAVATIX_ChartTitle    = "Channel Differentials View"; 
            PeString.SubTitle          = BRAVATIX_ChartSubtitle = "% Maximal Bandwidth";  
            BRAVATIX_XAxisLabel             = "Channel";
            BRAVATIX_YAxisLabel             = "% Maximal Bandwidth";
            BRAVATIX_NSubsets               = 3;
            BRAVATIX_NDataPoints            = IsmBand.COUNT_WIFICHANNELS_24X_5X;

            double dMinYCoordinate     = 0.0;
            double dMaxYCoordinate     = 100.0;

            MinYCoordinate        = dMinYCoordinate;
            MaxYCoordinate        = dMaxYCoordinate;


            // This replaces the 100.0 assigned above, so MaxYCoordinate ends up as -1.0 while
            // MinYCoordinate stays 0.0.
            MaxYCoordinate = -1.0;

            // Labels are rebuilt from scratch as "1", "2", … up to PeData.Points, so the point at
            // index 0 is labelled "1".
            PointLabels.Clear();
            for (int i = 0; i < PeData.Points; i++)
                PointLabels.Add( (i + 1).ToString() ?? "" );

            CreateChart();
            }


        /// <summary>
        /// Same sentinel rules as the other Recreate methods. Here the data-point count is written
        /// into PeData.Points directly, while the subset count is stored only in BRAVATIX_NSubsets.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
            {
            if (props.PropChartingMode != ChartingMode.NoChange)
                ThisChartingMode = props.PropChartingMode;

            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;


            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                {
                PeData.Points = BRAVATIX_NDataPoints = props.PropNDataPoints;

                // Default point labels "1".."N" are written only when the point count equals the
                // full channel count; any other count keeps its existing labels.
                if (BRAVATIX_NDataPoints == IsmBand.COUNT_WIFICHANNELS_24X_5X)
                    {
                    for (int i = 0; i < BRAVATIX_NDataPoints; i++)
                        PeString.PointLabels[i] = (i + 1).ToString();
                    }
                }


            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NSubsets = props.PropNSubsets;

            CreateChart();
            }


        /// <summary>
        /// Besides the live result checks, this also needs DataGlobals.BrizoBucketResults_Snapshot,
        /// because every bar is compared against that snapshot. A missing snapshot returns false
        /// without touching the chart.
        /// </summary>
        public override bool UpdateData_Real()
            {
            try
                {
                if (this.IsDisposed)
                    return false;

                if (DataGlobals.BrizoBucketResults_Charts == null || 
                    DataGlobals.BrizoBucketResults_Charts.NumberOfChannels < IsmBand.COUNT_WIFICHANNELS_24X_5X || 
                    DataGlobals.BrizoBucketResults_Charts.TotalSamples < 1)
                    return false;

                if (DataGlobals.BrizoBucketResults_Snapshot == null)
                    return false;


                // The chart is cleared to zero first, so values from the previous call do not
                // remain if the fill below is cut short by an exception.
                UpdateData_Zero();


                float[]     faCurrent_probe = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                float[]     faCurrent       = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                float[]     faSnapshot      = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                int[]       iaPrinted       = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];

                Array.Clear(faCurrent_probe, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(faCurrent      , 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(faSnapshot     , 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(iaPrinted      , 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);

                // Current and snapshot readings are copied per channel into arrays sized by the
                // channel-count constant.
                for (int i = 0; i < DataGlobals.BrizoBucketResults_Charts.NumberOfChannels; i++)
                    {
                    faCurrent_probe[i]    = DataGlobals.BrizoBucketResults_Charts.Current(i);
                    faCurrent[i]          = DataGlobals.BrizoBucketResults_Snapshot.Current(i) - DataGlobals.BrizoBucketResults_Charts.Current(i);
                    faSnapshot[i]         = DataGlobals.BrizoBucketResults_Snapshot.Current(i);
                    }


                // For each channel j, subset 0 holds the snapshot value, subset 1 the current
                // value and subset 2 their difference. All three share X = j + 1, so the bars line
                // up under 1-based channel numbers. For example, a snapshot of 40 and a current
                // reading of 55 give fDiff = 15; a drop to 30 gives -10.
                float fDiff = 0.0f;
                for (int j = 0; j < PeData.Points; j++)
                    {
                    fDiff = faCurrent_probe[j] - faSnapshot[j];                    

                    PeData.X[0, j] = j + 1;
                    PeData.Y[0, j] = faSnapshot[j];

                    PeData.X[1, j] = j + 1;
                    PeData.Y[1, j] = faCurrent_probe[j];

                    PeData.X[2, j] = j + 1;
                    PeData.Y[2, j] = fDiff;
                    }                   
                }

            catch (Exception e)
                {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString()); 

                return false;
                }

            return true;
            }


        /// <summary>
        /// Does nothing on a disposed control. Otherwise it runs the common base setup and then
        /// loads zero data through UpdateData_Zero.
        /// </summary>
        public void CreateChart()
            {
            if (this.IsDisposed)
                return;

            CreateChartCommon_I();
            UpdateData_Zero();
            }        
        }






    public class Profiler24x_TopographicChannels2: BasicTopographicChannels
        {
        /// <summary>
        /// Property identifier used with Api.PEvset to push the whole flattened MyYData array,
        /// Subsets × Points values, in one call.
        /// </summary>
        private const int PEVSET_YDATA = 2140;

        /// <summary>
        /// Annotation labels used in Radio5x mode, where annotation h shows entry h.
        /// DrawChannelAnnotations indexes this with h &lt; iNChannels, so in that mode iNChannels
        /// may be at most 19.
        /// </summary>
        static private int[] s_aiAvailabelChannels_5x = new int[] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };


        /// <summary>
        /// The point count comes from DataGlobals.FullPointsPerScan, and NCHANNELS, the number of
        /// channel bars, starts at the full channel count.
        /// </summary>
        public Profiler24x_TopographicChannels2()
            : base()
            {  
            PeString.MainTitle         = BRAVATIX_ChartTitle    = "Channel Topographic View"; 
            PeString.SubTitle          = BRAVATIX_ChartSubtitle = "% Maximal Bandwidth";  
            BRAVATIX_XAxisLabel             = "Channel";
            BRAVATIX_YAxisLabel             = "% Maximal Bandwidth";
            BRAVATIX_NDataPoints            = DataGlobals.FullPointsPerScan;
            NCHANNELS                  = IsmBand.COUNT_WIFICHANNELS_24X_5X;

            CreateChart();
            }


        /// <summary>
        /// Same sentinel rules as the other Recreate methods, with the addition of a channel count,
        /// NCHANNELS. CreateChart uses that count to size the bars and the X axis.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
            {
            if (props.PropChartingMode != ChartingMode.NoChange)
                ThisChartingMode = props.PropChartingMode;

            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
               BRAVATIX_YAxisLabel = props.PropYAxisLabel;

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NDataPoints = props.PropNDataPoints;

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NSubsets = props.PropNSubsets;

            if (props.PropNChannels != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                NCHANNELS = props.PropNChannels;

            CreateChart();            
            }



        /// <summary>
        /// Together the two guards below accept only a result set whose NumberOfChannels exactly
        /// equals NCHANNELS and that has at least one sample. Every nested branch of the second
        /// guard also returns false.
        /// </summary>
        public override bool UpdateData_Real()
            {
            try
                {
                if (this.IsDisposed)
                    return false;


                if (DataGlobals.BrizoBucketResults_Charts == null ||
                    DataGlobals.BrizoBucketResults_Charts.NumberOfChannels < NCHANNELS || 
                    DataGlobals.BrizoBucketResults_Charts.TotalSamples < 1)
                    return false;


                if (DataGlobals.BrizoBucketResults_Charts.NumberOfChannels != NCHANNELS)
                    {
                    if (DataGlobals.BrizoBucketResults_Charts.NumberOfChannels == 0)
                        return false;

                    if (DataGlobals.BrizoBucketResults_Charts.NumberOfChannels == IsmBand.COUNT_WIFICHANNELS_24X_5X)
                        {
                        return false;
                        }

                    return false;
                    }





                // The readings are added into zeroed slots, so dData[i] equals Current(i) for each
                // channel.
                float[] dData        = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                int[] iaPrinted      = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];

                Array.Clear(dData, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(iaPrinted, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);




                int iNChannels      = DataGlobals.BrizoBucketResults_Charts.NumberOfChannels;
                if (iNChannels == NCHANNELS)
                    {
                    for (int i = 0; i < iNChannels; i++)
                        {
                        dData[i] += DataGlobals.BrizoBucketResults_Charts.Current(i);
                        }
                    }
                else
                    {
                    return false;
                    }



                // Each reading is truncated and used as the row of m_aiTopoData, with the channel
                // as the column, and that cell gains 12. For example, a reading of 37.8 on channel
                // 3 adds 12 at [37, 3]. Readings of 200 or more are skipped. The grid is not reset
                // here, so hits build up across calls.
                for (int i = 0; i < iNChannels; i++)
                    {
                    int iChannelNumber = (int) dData[i];
                    if (iChannelNumber < 200)
                        m_aiTopoData[iChannelNumber, i] += 12;
                    }

                // Runs after this update's hits are added and before the loop below reads
                // m_aiTopoColorRanking.
                UpdateColorRankings_I();

                // Bar geometry. With 400 points and 19 channels, iBinsPerChannel = 21 and
                // iBarWidth = 20; iPointsPerChannel then becomes min(4, 400 − 19·21 + 1) = 2.
                int iBarSpacing             = 1;
                int iBinsPerChannel         = PeData.Points / iNChannels;

                int iBarWidth               = iBinsPerChannel - iBarSpacing;


                int iPointsPerChannel       = 4;
                // With 11 channels the bar is one point narrower. With 400 points, iBinsPerChannel
                // = 36, iBarWidth = 34 and iPointsPerChannel = min(4, 400 − 11·35 + 1) = 4.
                if (iNChannels == 11)
                    {
                    iBarSpacing             = 1;
                    iBinsPerChannel         = PeData.Points / iNChannels;

                    iBarWidth               = iBinsPerChannel - (iBarSpacing + 1);

                    iPointsPerChannel       = 4;
                    }
                iPointsPerChannel           = Math.Min(iPointsPerChannel, PeData.Points - iNChannels * (iBarWidth + iBarSpacing) + 1);



                // Every grid cell with at least one hit is drawn as a horizontal run of iBarWidth
                // points. MyYData is row-major, one row of PeData.Points per subset, and each
                // written value is the row number i, so the run sits at height i.
                for (int i = 0; i < PeData.Subsets; i++)
                    {
                    for (int j = 0; j < PeData.Points; j++)
                        {
                        if (m_aiTopoData[i, j] >= 1)
                            {
                            for (int k = 0; k < iBarWidth; k++)
                                {
                                // Each lit cell is written across iBarWidth consecutive X
                                // positions, then shifted right by iPointsPerChannel, so the first
                                // iPointsPerChannel X positions of every subset row stay empty.
                                int        iModifiedIndex           = (j * (iBarWidth + iBarSpacing)) + k;                            

                                MyYData[(i * PeData.Points) + (iModifiedIndex + iPointsPerChannel)] = (float) i;

                                int         iColorIndex;
                                iColorIndex = m_aiTopoColorRanking[i, j];
                                // Rankings above 11 fall back to colour 0, so m_aoColorTable needs
                                // at least 12 entries.
                                if (iColorIndex > 11)
                                    iColorIndex = 0;

                                PeColor.PointColors[i, iModifiedIndex + iPointsPerChannel] = m_aoColorTable[iColorIndex];
                                }
                            }
                        }
                    }

                // The whole Y buffer is pushed in one call after the loops finish.
                Api.PEvset(PeSpecial.HObject, PEVSET_YDATA, MyYData, PeData.Subsets * PeData.Points);                
                }

            catch(Exception e)
                {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString()); 
                return false;
                }

            return true;
            }


        /// <summary>
        /// Label positions are worked out from the manual X range, not from data positions. The
        /// left edge sits 7.137% across the range, and the spacing is the width divided by
        /// iNChannels × 1.0475. For example, a range of 0–418 with 19 channels gives a left edge of
        /// 29 and a spacing of 21; Radio5x mode pulls the left edge in to 23.
        /// </summary>
        public override void DrawChannelAnnotations(int iNChannels)
            {
            double          dManualMinX,    dManualMaxX;

            dManualMinX = this.PeGrid.Configure.ManualMinX;
            dManualMaxX = this.PeGrid.Configure.ManualMaxX;

            PeFont.GraphAnnotationTextSize        = 100;
            int iLeftPosition           = (int) (dManualMinX + ( dManualMaxX - dManualMinX )  * 0.07137 );
            int iSpacing                = (int) ( (dManualMaxX - dManualMinX) / (iNChannels * 1.0475) );
            if (DataGlobals.CurrentRadioMode == RadioMode.Radio5x)
                iLeftPosition           = (int) (iLeftPosition * 0.80);

            // With 11 channels both values are recomputed from the range, which also replaces the
            // Radio5x adjustment above.
            if (iNChannels == 11)
                {
                iLeftPosition           = (int) (dManualMinX + ( dManualMaxX - dManualMinX )  * 0.07237 );
                iSpacing                = (int) ( (dManualMaxX - dManualMinX) / (iNChannels * 1.0909) );
                }


            // All annotation slots are first reset to blank black text, so labels from a wider
            // previous layout disappear.
            for (int h = 0; h < IsmBand.COUNT_WIFICHANNELS_24X_5X; h++)
               {
               PeAnnotation.Graph.X[h]       = iLeftPosition + (h * iSpacing);
               PeAnnotation.Graph.Y[h]       = (-8);
               PeAnnotation.Graph.Type[h]    = Convert.ToInt32(GraphAnnotationType.NoSymbol);
               PeAnnotation.Graph.Color[h]   = Color.Black;
               PeAnnotation.Graph.Text[h]    = "";
               }

            // The first iNChannels slots then get white labels at Y = -8, which falls inside the
            // -12 lower bound set in CreateChart. Labels are channel numbers from the table in
            // Radio5x mode and 1-based indexes otherwise.
            for (int h = 0; h < iNChannels; h++)
               {
               PeAnnotation.Graph.X[h]       = iLeftPosition + (  h    * iSpacing);
               PeAnnotation.Graph.Y[h]       = (-8);
               PeAnnotation.Graph.Type[h]    = Convert.ToInt32(GraphAnnotationType.NoSymbol);
               PeAnnotation.Graph.Color[h]   = Color.FromArgb(255, 255, 255);
               if (DataGlobals.CurrentRadioMode == RadioMode.Radio5x)
                   PeAnnotation.Graph.Text[h]    = Profiler24x_TopographicChannels2.s_aiAvailabelChannels_5x[h].ToString();
               else
                   PeAnnotation.Graph.Text[h]    = ( h + 1 ).ToString();
               }
            }




        /// <summary>
        /// Does nothing on a disposed control. It sizes the X axis from the bar geometry, places
        /// the channel labels, fixes the Y range and then loads zero data.
        /// </summary>
        public void CreateChart()
            {
            if (this.IsDisposed)
                return;

            CreateChartCommon_I();
            
            int     iBarSpacing         = 1;
            int     iBinsPerChannel     = PeData.Points / NCHANNELS;
            int     iBarWidth           = iBinsPerChannel - iBarSpacing;

            // One extra bar width is added beyond the channels. With 400 points and 19 channels,
            // iBarWidth = 20 and the axis runs from 0 to 400.
            int     iModifiedHorizonalAxisWidth = ((NCHANNELS + 1) * iBarWidth);

            pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, iModifiedHorizonalAxisWidth);            


            for (int h = 0; h < IsmBand.COUNT_WIFICHANNELS_24X_5X; h++)
                PeAnnotation.Graph.Text[h]    = "";

            // DrawChannelAnnotations reads PeGrid.Configure.ManualMinX and ManualMaxX, so it is
            // called after the X scaling call above.
            DrawChannelAnnotations(NCHANNELS);




            // Ensure that the Y-Axis never shows Auto scaling up/down too high or too low
            this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            this.PeGrid.Configure.ManualMinY = -12.0;   // Small negative offset to ensure the Hexagons are always visible at the bottom
            this.PeGrid.Configure.ManualMaxY = 103.0;

            UpdateData_Zero();
            }        
        }
    }
