/*
 * Draws a waterfall heatmap of best-channel scores, with one row per sweep and one horizontal
 * block of points per Wi-Fi channel. The constructors store the charting mode, set the labels and
 * the NCHANNELS and MAX_FREQUENCIES sizes, then build the chart. Each UpdateData_Real call first
 * turns DataGlobals.BestChannelResults into one new row in CircQData. It then replots every stored
 * row in the order the queue returns them and writes the elapsed time into the owning form's
 * caption.
 */
namespace RaldaVan
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CalvaTro;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;

    /// <summary>
    ///  Specialized ProEssentials Pesgo class that draws horizontal colored bars that
    ///  show the qualitative score of the best Wi-Fi channel.  Bars are on the left side pixel edge.
    /// </summary>
    /// <seealso cref="MyPesgo" />
    public class Sleuth_BestChannelHeatmap2 : RaldaVan.BasicChannelHeatmap
    {
        /// <summary>
        ///  Default constructor
        /// </summary>
        public Sleuth_BestChannelHeatmap2()
            : base()
        {
            Constructor_I(CalvaTro.ChartingMode.NoChange);
        }

        /// <summary>
        ///  Construct the SQCheckData heatmap chart.
        /// </summary>
        /// <param name="eChartingMode">a.k.a. Test Type</param>
        public Sleuth_BestChannelHeatmap2(CalvaTro.ChartingMode eChartingMode)
            : base(eChartingMode)
        {
            Constructor_I(eChartingMode);
        }

        #region Private Methods

        private void Constructor_I(CalvaTro.ChartingMode eChartingMode)
        {
            this.ThisChartingMode = eChartingMode;

            switch (ThisChartingMode)
            {
                // The switch has only a default case, so every charting mode gets the same titles
                // and sizes.
                default:
                    {
                        // Each chained assignment sets the live chart string and its BRAVATIX_
                        // copy to the same text.
                        this.PeString.MainTitle = this.BRAVATIX_ChartTitle = "Best Channel Waterfall Timecourse";
                        this.PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";

                        this.PeString.XAxisLabel = this.BRAVATIX_XAxisLabel = "Channel";
                        this.PeString.YAxisLabel = this.BRAVATIX_YAxisLabel = "Sweep";

                        this.NCHANNELS          = IsmBand.COUNT_WIFICHANNELS_24X_5X;
                        // One spare block of points is added past the last channel; for example,
                        // with 3 channels and 5 points per channel this gives (3 + 1) * 5 = 20
                        // points.
                        this.MAX_FREQUENCIES    = (((this.NCHANNELS + 1) * this.POINTS_PER_CHANNEL));
                    }
                    break;
            } //switch()

            // Runs after the sizes are set, since CreateChart scales the X axis and draws
            // annotations from MAX_FREQUENCIES and NCHANNELS.
            this.CreateChart();
        }

        #endregion Private Methods





        #region CallableFromOtherClasses


        /// <summary>
        /// Change the specified form attributes.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            // "<empty>" in any letter case, PROP_NOT_SPECIFIED_INTEGER and NoChange each mean
            // "keep the current value"; every string property must be non-null because Equals is
            // called on it.
            if (props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
                this.ThisChartingMode = props.PropChartingMode;

            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartTitle = props.PropChartTitle;

            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;

            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;

            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NDataPoints = props.PropNDataPoints;

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NSubsets = props.PropNSubsets;

            this.CreateChart();
        }


        /// <summary>
        /// Builds one row of MAX_FREQUENCIES scores from the latest best-channel results and
        /// appends it to CircQData; on an exception it logs, adds nothing and returns false.
        /// </summary>
        protected bool UpdateData_CircQ_I()
        {
            // Pad the beginning and end channel bars with zeros
            int iPad = 2;

            try
            {
                // Points not written below stay 0, including the spare block after the last
                // channel and the blocks of channels with no result.
                float[] NewDataArray = new float[MAX_FREQUENCIES];

                // The chart's point count holds NCHANNELS + 1 channels; read no more results than there are.
                int NResults = this.PeData.Points;
                // For example, 110 chart points with 10 points per channel allow at most 11
                // results, or fewer if BestChannelResults is shorter.
                for (int iResult = 0; iResult < Math.Min(NResults / POINTS_PER_CHANNEL, DataGlobals.BestChannelResults.Length); iResult++)
                {
                    int nRelativeScore = DataGlobals.BestChannelResults[iResult].RelativeScore;
                    int iChannel = DataGlobals.BestChannelResults[iResult].ChannelId;


                    // Results whose ChannelId falls outside 1..NCHANNELS are skipped; channel 1
                    // maps to the block starting at index 0.
                    if ((iChannel >= 1) && (iChannel <= NCHANNELS))
                    {
                        for (int iInnerBar = 0; iInnerBar < POINTS_PER_CHANNEL; iInnerBar++)
                        {
                            NewDataArray[(((iChannel - 1) * POINTS_PER_CHANNEL) + iInnerBar)] = nRelativeScore;

                            // The first and last iPad points of each block are forced back to 0 so
                            // neighbouring bars stay apart; with 10 points per channel, only inner
                            // points 2 through 7 keep the score.
                            if ((iInnerBar <= iPad - 1) || (iInnerBar >= POINTS_PER_CHANNEL - iPad))
                                NewDataArray[(((iChannel - 1) * POINTS_PER_CHANNEL) + iInnerBar)] = 0;
                        }
                    }
                } //for ()

                this.CircQData.Add(NewDataArray);
            }
            catch (Exception exp)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exp.Message.ToString());
                return false;
            }

            return true;
        }


        /// <summary>
        /// Adds the newest row and then rebuilds the whole waterfall from every stored row; returns
        /// false if the form is disposed, the row could not be built, or an exception was logged.
        /// </summary>
        public bool UpdateData_Real(System.Windows.Forms.Form frmBestChannel)
        {
            object[] CircQWith_NullObjs = null;

            float[] m_NewDataArray = new float[MAX_FREQUENCIES];

            try
            {
                if (this.IsDisposed)
                    return false;

                if (UpdateData_CircQ_I() == false)
                    return false;


                int iX, iWaterfall_Index, iP;

                double CurrentMinX = this.PeGrid.Configure.ManualMinX;
                // Spreads the current X grid range evenly over MAX_FREQUENCIES points to get the
                // spacing for each point's X position.
                double dChannelWidth = ((this.PeGrid.Configure.ManualMaxX - CurrentMinX) / MAX_FREQUENCIES);


                // Start at the most recent scan  and continue backwards in time...
                CircQWith_NullObjs = this.CircQData.GetSamplesInOrder();
                ((float[])CircQWith_NullObjs[0]).CopyTo(m_NewDataArray, 0);  /* so that first datapoint is higher magnitude */

                iWaterfall_Index = 0;
                // Stops at the first empty queue slot, so only stored rows are plotted; buffer
                // entries past the last written row keep their earlier contents.
                for (iX = 0; iX < PeData.Subsets; iX++)
                {
                    if (CircQWith_NullObjs[iX] == null)
                        break;

                    ((float[])CircQWith_NullObjs[iX]).CopyTo(m_NewDataArray, 0);

                    // Put it into the YDualRampColor ranges: 1 to 46,  as a pretend dBm color heatmap
                    PeCommon.RescaleScanRowForHeatmapChartF(ThisChartingMode, HeatmapSliderScalingFactor, 35.0f, ref m_NewDataArray, MAX_FREQUENCIES);

                    for (iP = 0; iP < MAX_FREQUENCIES; iP++)
                    {
                        // With a minimum of 0, a range equal to MAX_FREQUENCIES and 10 points per
                        // channel, point 5 lands at 5 * 1.01 + 10 * 0.9 = 14.05.
                        MyXData[iWaterfall_Index] = (float)(CurrentMinX + (iP * (dChannelWidth * 1.01))) + (this.POINTS_PER_CHANNEL * 0.9f);
                        // Z is the row's position in queue order starting at 1, so the first row
                        // returned is sweep 1.
                        MyZData[iWaterfall_Index] = (iX + 1);

                        MyYData[iWaterfall_Index] = m_NewDataArray[iP];

                        iWaterfall_Index++;
                    } //for ()
                } //foreach

                // The counts assume each subset row holds MAX_FREQUENCIES points, matching how
                // iWaterfall_Index advances, so the buffers must be at least Subsets *
                // MAX_FREQUENCIES long.
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * MAX_FREQUENCIES);
                Api.PEvset(PeSpecial.HObject, 2900, MyYData, PeData.Subsets * MAX_FREQUENCIES);
                Api.PEvset(PeSpecial.HObject, 2140, MyZData, PeData.Subsets * MAX_FREQUENCIES);

                uint uiHours = 0;
                uint uiMinutes = 0;
                uint uiSeconds = 0;

                Helpers.ConvertMSecs_To_HoursMinsSecs(DataGlobals.BestChannelElapsedTimeMSecs, ref uiHours, ref uiMinutes, ref uiSeconds);

                // With 1 hour, 2 minutes and 5 seconds the message reads "Elapsed Time: 1 hrs, 2
                // mins, 5 secs".
                string strMsg = "Elapsed Time: " + uiHours.ToString() + " hrs, " + uiMinutes.ToString() + " mins, " + uiSeconds.ToString() + " secs";

                // A null form skips only the caption; the chart data has already been sent.
                if (frmBestChannel != null)
                    frmBestChannel.Text = "Best Wi-Fi Channel:   " + strMsg;

            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }

            return true;
        }

        #endregion CallableFromOtherClasses




        #region Chart Drawing Functions

        /// <summary>
        /// Create and draw heatmap a chart
        /// </summary>
        public void CreateChart()
        {
            if (this.IsDisposed == true)
            {
                return;
            }

            // The common setup runs first, and the X scale, colors, annotations and zero data
            // below are applied on top of it.
            CreateChartCommon_I();

            pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, MAX_FREQUENCIES);

            PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(255, 25, 26);
            PeColor.SubsetColors[1] = System.Drawing.Color.FromArgb(255, 150, 26);
            PeColor.SubsetColors[2] = System.Drawing.Color.FromArgb(250, 167, 26);
            PeColor.SubsetColors[3] = System.Drawing.Color.FromArgb(225, 255, 26);
            PeColor.SubsetColors[4] = System.Drawing.Color.FromArgb(117, 255, 26);
            PeColor.SubsetColors[5] = System.Drawing.Color.FromArgb(26, 255, 122);
            PeColor.SubsetColors[6] = System.Drawing.Color.FromArgb(26, 247, 141);
            PeColor.SubsetColors[7] = System.Drawing.Color.FromArgb(26, 223, 198);
            PeColor.SubsetColors[8] = System.Drawing.Color.FromArgb(26, 198, 254);
            PeColor.SubsetColors[9] = System.Drawing.Color.FromArgb(35, 169, 254);
            PeColor.SubsetColors[10] = System.Drawing.Color.FromArgb(83, 26, 255);

            // Blanks the first NCHANNELS annotation texts before DrawChannelAnnotations runs.
            for (int i = 0; i < NCHANNELS; i++)
            {
                PeAnnotation.Graph.Text[i] = "";
            }

            DrawChannelAnnotations(NCHANNELS);

            UpdateData_Zero();
        }

        #endregion Chart Drawing Functions
    }
}
