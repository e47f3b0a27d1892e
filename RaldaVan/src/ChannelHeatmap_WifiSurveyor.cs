/*
 * Draws a 3-D waterfall of channel signal strength, where each sweep adds one row and each channel
 * spans a fixed run of points along X. Constructor_I and Recreate size the row from the channel
 * count, and CreateChart then sets scales, channel labels and a colour ramp. On each update,
 * UpdateData_CircQ_I turns per-channel maxima from IsmBand into one row in the CircQData buffer.
 * UpdateData_Real then copies the buffered rows into the flat X, Y and Z arrays handed to the
 * chart. NCHANNELS, POINTS_PER_CHANNEL and MAX_FREQUENCIES are read by every step, so they must be
 * set before CreateChart runs.
 */
using System;
using System.Drawing;
using CalvaTro;

namespace RaldaVan
{
    public class ChannelHeatmap_WifiSurveyor : BasicChannelHeatmap
    {
        // Define accessors
        public int GetNChannels()
        {
            // The count comes from the shared IsmBand singleton, so it follows whichever band is
            // currently selected, not this chart's NCHANNELS.
            return IsmBand.Instance.GetCountSupportedChannels();
        }

        /// <summary>
        /// Every branch yields 10, so the result does not depend on the band. The switch's only
        /// other effect is that an unrecognised mode is reset to ISM_24X on the shared IsmBand
        /// instance, and every other reader of CurrentIsmMode then sees that change.
        /// </summary>
        public int GetPointsPerChannel()
        {
            int iPointsPerChannel = 0;

            switch (IsmBand.Instance.CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    iPointsPerChannel = 10;
                    break;
                case IsmMode.ISM_5X:
                    iPointsPerChannel = 10;
                    break;
                default:
                    IsmBand.Instance.CurrentIsmMode = IsmMode.ISM_24X;
                    iPointsPerChannel = 10;
                    break;
            }
            return iPointsPerChannel;
        }

        public ChannelHeatmap_WifiSurveyor()
        {
            Constructor_I();
        }

        /// <summary>
        /// Sets the chart's size before building it. Titles are written both to the library strings
        /// and to the BRAVATIX_ fields, and the row reserves NCHANNELS + 1 channel-widths of
        /// points.
        /// </summary>
        private void Constructor_I()
        {
            ThisChartingMode = ChartingMode.ThreeD;

            base.PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Waterfall View";
            base.PeString.SubTitle = BRAVATIX_ChartSubtitle = "Signal Strength";
            base.PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Channel";
            base.PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Sweep";

            NCHANNELS = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            // Uses whatever POINTS_PER_CHANNEL holds at this moment. For example, 10 points and 40
            // channels give (40 + 1) * 10 = 410 points per sweep row.
            MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;

            // One subset per sweep, so the chart holds MyPesgo.MAX_SWEEPS rows, and each subset
            // holds one full row of MAX_FREQUENCIES points.
            BRAVATIX_NSubsets = MyPesgo.MAX_SWEEPS;
            BRAVATIX_NDataPoints = (NCHANNELS + 1) * POINTS_PER_CHANNEL;

            // Must come last, because CreateChart reads NCHANNELS and MAX_FREQUENCIES.
            CreateChart();
        }

        /// <summary>
        /// Applies only the properties the caller set. A string equal to "&lt;empty&gt;" (in any
        /// case) or an integer equal to DataGlobals.PROP_NOT_SPECIFIED_INTEGER keeps the current
        /// value. Each Prop string must be non-null, because Equals is called on it. The chart is
        /// then cleared and rebuilt.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }

            if (props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }

            if (props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }

            if (props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }

            if (props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }

            // The Y axis is reset to MIN_YVALUE_ANNOTATIONS through MAX_SWEEPS on every call,
            // before the optional minimum override below.
            base.PeGrid.Configure.ManualScaleControlY = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
            base.PeGrid.Configure.ManualMinY = MIN_YVALUE_ANNOTATIONS;
            base.PeGrid.Configure.ManualMaxY = MyPesgo.MAX_SWEEPS;

            if (props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                base.PeGrid.Configure.ManualMinY = MinYCoordinate = props.PropMinYCoordinate;
                // The field is static, so the new minimum also becomes the reset value used by
                // later Recreate calls on every instance of this class.
                ChannelHeatmap_WifiSurveyor.MIN_YVALUE_ANNOTATIONS = props.PropMinYCoordinate;
            }

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = MAX_FREQUENCIES = props.PropNDataPoints;
            }

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }

            // Runs after the NDataPoints branch and overwrites its result whenever both are given.
            // For example, PropNChannels 13 with 10 points per channel gives (13 + 1) * 10 = 140
            // points and an X maximum of 140.
            if (props.PropNChannels != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                POINTS_PER_CHANNEL = GetPointsPerChannel();
                NCHANNELS = props.PropNChannels;
                BRAVATIX_NDataPoints = MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
                base.PeGrid.Configure.ManualMaxX = BRAVATIX_NDataPoints;
            }

            // Clearing comes before CreateChart, which reapplies scales, labels and colours from
            // the values set above.
            ClearoutDefaultData(0, 0);
            CreateChart();
        }


        /// <summary>
        /// Builds one sweep row and appends it to CircQData. The row starts at -115 everywhere. For
        /// each supported channel in the current band, that channel's maximum from
        /// IsmBand.ChannelMaxima (looked up by channel number and truncated to int) fills its block
        /// of POINTS_PER_CHANNEL entries. Any exception is logged and returns false, and no row is
        /// added.
        /// </summary>
        protected bool UpdateData_CircQ_I()
        {
            try
            {
                // Number of edge points on each side of a block that are set back to -115. With 10
                // points per channel, entries 0–1 and 8–9 stay at the floor and 2–7 carry the
                // channel value, so neighbouring blocks are separated by floor values.
                const int ZERO_OUT_ME = 2;

                float[] newData = new float[MAX_FREQUENCIES];

                for (int ii = 0; ii < MAX_FREQUENCIES; ii++)
                {
                    newData[ii] = (float)-115.0;
                }

                int numberOfChannels = IsmBand.Instance.GetCountSupportedChannels();
                int fftMaxVal = -115;

                for (int ii = 0; ii < numberOfChannels; ii++)
                {
                    switch (IsmBand.Instance.CurrentIsmMode)
                    {
                        case IsmMode.ISM_24X:
                            fftMaxVal = (int)IsmBand.ChannelMaxima[IsmBand.AvailableChannels24X[ii]];
                            break;

                        case IsmMode.ISM_5X:
                            fftMaxVal = (int)IsmBand.ChannelMaxima[IsmBand.AvailableChannels5X[ii]];
                            break;
                    }

                    // Blocks are one-based: channel index ii goes to block jj = ii + 1, which
                    // starts at entry (jj - 1) * POINTS_PER_CHANNEL. For example, ii = 3 with 10
                    // points fills entries 30–39. Channels past NCHANNELS are skipped, so writes
                    // stay inside the row.
                    int jj = ii + 1;

                    if (jj >= 1 && jj <= NCHANNELS)
                    {
                        for (int kk = 0; kk < POINTS_PER_CHANNEL; kk++)
                        {
                            int idx = ((jj - 1) * POINTS_PER_CHANNEL) + kk;

                            newData[idx] = fftMaxVal;

                            if (kk <= ZERO_OUT_ME - 1 || kk >= POINTS_PER_CHANNEL - ZERO_OUT_ME)
                            {
                                newData[idx] = -115;
                            }
                        }
                    }
                }
                CircQData.Add(newData);

            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends a fresh row, then redraws the buffered sweeps. Subset mseq fills MAX_FREQUENCIES
        /// consecutive entries of the flat arrays, starting at mseq * MAX_FREQUENCIES. Returns
        /// false if the control is disposed, the row cannot be built, or anything throws; a throw
        /// is also logged.
        /// </summary>
        public override bool UpdateData_Real()
        {
            float[] iData = new float[MAX_FREQUENCIES];
            object[] dequeData = null;

            try
            {
                if (base.IsDisposed) return false;

                if (UpdateData_CircQ_I() == false) return false;

                int idx;
                int mseq;

                double xmin = PeGrid.Configure.ManualMinX;
                // Spreads MAX_FREQUENCIES points over the current X range. For example, a range of
                // 0 to 410 with 410 points gives a step of 1.0.
                double xstep = (PeGrid.Configure.ManualMaxX - xmin) / MAX_FREQUENCIES;

                dequeData = CircQData.GetSamplesInOrder();

                //Grab first row to copy into series sOne
                ((float[])dequeData[0]).CopyTo(iData, 0);
                idx = 0;

                for (mseq = 0; mseq < PeData.Subsets; mseq++)
                {
                    // Slots not yet filled come back null. The loop stops at the first one, so
                    // later subsets keep whatever the arrays already held.
                    if (dequeData[mseq] == null) { break; }

                    ((float[])dequeData[mseq]).CopyTo(iData, 0);

                    // Each row is rescaled in place for the charting mode and the slider factor
                    // before it is plotted.
                    PeCommon.RescaleScanRowForHeatmapChartF(ThisChartingMode, HeatmapSliderScalingFactor, 100, ref iData, MAX_FREQUENCIES);

                    for (int nn = 0; nn < MAX_FREQUENCIES; nn++)
                    {
                        // With xmin 0, xstep 1 and 10 points per channel, nn = 5 lands at 5 * 1.01
                        // + 9 = 14.05, so every point in the row is shifted right by 9.
                        MyXData[idx] = (float)(xmin + ((float)nn * (xstep * 1.01))) + (float)POINTS_PER_CHANNEL * 0.90f;  // do a slight widening and broaden the left edge, so the points touch

                        // Z is the one-based sweep number, and Y is the rescaled signal value for
                        // that point.
                        MyZData[idx] = mseq + 1;
                        MyYData[idx] = iData[nn];

                        idx++;
                    }
                }

                // All three arrays are passed with the same count, Subsets * MAX_FREQUENCIES,
                // which matches the indexing above.
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * MAX_FREQUENCIES);
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2900, MyYData, PeData.Subsets * MAX_FREQUENCIES);
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2140, MyZData, PeData.Subsets * MAX_FREQUENCIES);

            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Places one text label per channel at a fixed Y of -8. The first label sits 10.2% into
        /// the X range, and labels are spaced by range / (n * 0.98), both truncated to int. For
        /// example, a range of 0 to 410 with 40 channels gives x1 = 41 and xstep = (int)10.46 = 10.
        /// </summary>
        public override void DrawChannelAnnotations(int iNChannels)
        {
            var chartXmin = PeGrid.Configure.ManualMinX;
            var chartXmax = PeGrid.Configure.ManualMaxX;

            base.PeFont.GraphAnnotationTextSize = 90;

            int x1 = (int)((chartXmin + (chartXmax - chartXmin) * 0.102));
            int xstep = (int)((chartXmax - chartXmin) / (iNChannels * 0.98));

            // The reset slots get black, empty text; the loop below then overwrites only the first
            // iNChannels of them.
            for (int ii = 0; ii < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; ii++)  // have to clear out annotations, since previous counts could have been larger
            {
                base.PeAnnotation.Graph.X[ii] = x1 + ii * xstep;
                base.PeAnnotation.Graph.Y[ii] = -8;
                base.PeAnnotation.Graph.Type[ii] = Convert.ToInt32(Gigasoft.ProEssentials.Enums.GraphAnnotationType.NoSymbol);
                base.PeAnnotation.Graph.Color[ii] = Color.Black;
                base.PeAnnotation.Graph.Text[ii] = "";
            }

            for (int ii = 0; ii < iNChannels; ii++)
            {
                base.PeAnnotation.Graph.X[ii] = x1 + ii * xstep;
                base.PeAnnotation.Graph.Y[ii] = -8;
                base.PeAnnotation.Graph.Type[ii] = Convert.ToInt32(Gigasoft.ProEssentials.Enums.GraphAnnotationType.NoSymbol);

                // Labels are drawn in white and take their text from the current band's channel
                // list. Any other mode falls back to the ISM_24X list, without changing the mode
                // itself.
                base.PeAnnotation.Graph.Color[ii] = Color.FromArgb(255, 255, 255);

                switch (IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        base.PeAnnotation.Graph.Text[ii] = IsmBand.AvailableChannels24X[ii].ToString();
                        break;
                    case IsmMode.ISM_5X:
                        base.PeAnnotation.Graph.Text[ii] = IsmBand.AvailableChannels5X[ii].ToString();
                        break;
                    default:
                        base.PeAnnotation.Graph.Text[ii] = IsmBand.AvailableChannels24X[ii].ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the chart from NCHANNELS and MAX_FREQUENCIES: common setup, an X scale of 0 to
        /// MAX_FREQUENCIES, channel labels, a colour ramp and the Z scale, then zeroed data. Does
        /// nothing once the control is disposed.
        /// </summary>
        public void CreateChart()
        {
            if (base.IsDisposed) return;

            CreateChartCommon_I();

            pecommon.SetXScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, 0, MAX_FREQUENCIES);

            // Blanks the labels for the current count before DrawChannelAnnotations rewrites them.
            for (int ii = 0; ii < NCHANNELS; ii++)
            {
                base.PeAnnotation.Graph.Text[ii] = "";
            }

            DrawChannelAnnotations(NCHANNELS);

            base.PeGrid.Configure.ManualZAxisLine = 1;

            // A 64-entry ramp runs from blue at index 0 through cyan and green to yellow and red
            // at index 63. It pairs with the fixed Z range of 0 to 63 set below.
            base.PeColor.SubsetColors[63] = Color.FromArgb(255, 0, 0);
            base.PeColor.SubsetColors[62] = Color.FromArgb(253, 16, 0);
            base.PeColor.SubsetColors[61] = Color.FromArgb(252, 32, 0);
            base.PeColor.SubsetColors[60] = Color.FromArgb(251, 48, 0);
            base.PeColor.SubsetColors[59] = Color.FromArgb(250, 64, 0);
            base.PeColor.SubsetColors[58] = Color.FromArgb(249, 80, 0);
            base.PeColor.SubsetColors[57] = Color.FromArgb(248, 96, 0);
            base.PeColor.SubsetColors[56] = Color.FromArgb(247, 112, 0);
            base.PeColor.SubsetColors[55] = Color.FromArgb(246, 127, 0);
            base.PeColor.SubsetColors[54] = Color.FromArgb(245, 143, 0);
            base.PeColor.SubsetColors[53] = Color.FromArgb(244, 158, 0);
            base.PeColor.SubsetColors[52] = Color.FromArgb(243, 173, 0);
            base.PeColor.SubsetColors[51] = Color.FromArgb(242, 188, 0);
            base.PeColor.SubsetColors[50] = Color.FromArgb(241, 203, 0);
            base.PeColor.SubsetColors[49] = Color.FromArgb(240, 217, 0);
            base.PeColor.SubsetColors[48] = Color.FromArgb(239, 232, 0);
            base.PeColor.SubsetColors[47] = Color.FromArgb(230, 238, 0);
            base.PeColor.SubsetColors[46] = Color.FromArgb(214, 237, 0);
            base.PeColor.SubsetColors[45] = Color.FromArgb(197, 236, 0);
            base.PeColor.SubsetColors[44] = Color.FromArgb(181, 235, 0);
            base.PeColor.SubsetColors[43] = Color.FromArgb(165, 234, 0);
            base.PeColor.SubsetColors[42] = Color.FromArgb(150, 233, 0);
            base.PeColor.SubsetColors[41] = Color.FromArgb(134, 232, 0);
            base.PeColor.SubsetColors[40] = Color.FromArgb(118, 231, 0);
            base.PeColor.SubsetColors[39] = Color.FromArgb(103, 230, 0);
            base.PeColor.SubsetColors[38] = Color.FromArgb(88, 229, 0);
            base.PeColor.SubsetColors[37] = Color.FromArgb(72, 228, 0);
            base.PeColor.SubsetColors[36] = Color.FromArgb(57, 227, 0);
            base.PeColor.SubsetColors[35] = Color.FromArgb(42, 226, 0);
            base.PeColor.SubsetColors[34] = Color.FromArgb(28, 225, 0);
            base.PeColor.SubsetColors[33] = Color.FromArgb(13, 224, 0);
            base.PeColor.SubsetColors[32] = Color.FromArgb(0, 223, 0);
            base.PeColor.SubsetColors[31] = Color.FromArgb(0, 222, 15);
            base.PeColor.SubsetColors[30] = Color.FromArgb(0, 221, 29);
            base.PeColor.SubsetColors[29] = Color.FromArgb(0, 220, 43);
            base.PeColor.SubsetColors[28] = Color.FromArgb(0, 219, 57);
            base.PeColor.SubsetColors[27] = Color.FromArgb(0, 218, 71);
            base.PeColor.SubsetColors[26] = Color.FromArgb(0, 217, 85);
            base.PeColor.SubsetColors[25] = Color.FromArgb(0, 216, 98);
            base.PeColor.SubsetColors[24] = Color.FromArgb(0, 215, 112);
            base.PeColor.SubsetColors[23] = Color.FromArgb(0, 214, 125);
            base.PeColor.SubsetColors[22] = Color.FromArgb(0, 213, 138);
            base.PeColor.SubsetColors[21] = Color.FromArgb(0, 212, 151);
            base.PeColor.SubsetColors[20] = Color.FromArgb(0, 211, 164);
            base.PeColor.SubsetColors[19] = Color.FromArgb(0, 210, 177);
            base.PeColor.SubsetColors[18] = Color.FromArgb(0, 209, 190);
            base.PeColor.SubsetColors[17] = Color.FromArgb(0, 208, 202);
            base.PeColor.SubsetColors[16] = Color.FromArgb(0, 199, 207);
            base.PeColor.SubsetColors[15] = Color.FromArgb(0, 184, 206);
            base.PeColor.SubsetColors[14] = Color.FromArgb(0, 170, 205);
            base.PeColor.SubsetColors[13] = Color.FromArgb(0, 156, 204);
            base.PeColor.SubsetColors[12] = Color.FromArgb(0, 142, 203);
            base.PeColor.SubsetColors[11] = Color.FromArgb(0, 128, 202);
            base.PeColor.SubsetColors[10] = Color.FromArgb(0, 115, 201);
            base.PeColor.SubsetColors[9] = Color.FromArgb(0, 101, 200);
            base.PeColor.SubsetColors[8] = Color.FromArgb(0, 88, 199);
            base.PeColor.SubsetColors[7] = Color.FromArgb(0, 75, 198);
            base.PeColor.SubsetColors[6] = Color.FromArgb(0, 62, 197);
            base.PeColor.SubsetColors[5] = Color.FromArgb(0, 49, 196);
            base.PeColor.SubsetColors[4] = Color.FromArgb(0, 36, 195);
            base.PeColor.SubsetColors[3] = Color.FromArgb(0, 23, 194);
            base.PeColor.SubsetColors[2] = Color.FromArgb(0, 10, 193);
            base.PeColor.SubsetColors[1] = Color.FromArgb(0, 0, 192);
            base.PeColor.SubsetColors[0] = Color.FromArgb(13, 0, 191);

            // Fixing Z to 0 through 63 keeps the colour mapping the same whatever the data range
            // is.
            base.PeGrid.Configure.ManualScaleControlZ = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
            base.PeGrid.Configure.ManualMinZ = 0;
            base.PeGrid.Configure.ManualMaxZ = 63;
            base.PeLegend.ContourStyle = true;

            UpdateData_Zero();
        }

    }
}
