/*
 * Draws a channel-occupancy heatmap. On each sweep, the signal percentages of the checked access
 * points are summed per channel into one row, and that row is queued in CircQData. The queued rows
 * are then rescaled and handed to the chart as X, Y and Z arrays. The constructors and Recreate
 * set the sizes and labels and then call CreateChart, which sets up the axes, the channel
 * annotations and a 64-step color scale before zeroing the data. UpdateData_Real is the per-sweep
 * entry point: it appends the new row through UpdateData_CircQ_I and then rebuilds every plotted
 * point from the queue.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;
using PelmeTec;

namespace RaldaVan
{
    public class Scanner_ChannelHeatmap : BasicChannelHeatmap
    {
        /// <summary>
        /// These numeric property identifiers are passed to Api.PEvset in UpdateData_Real, which
        /// writes the X, Y and Z arrays directly to the chart object held by PeSpecial.HObject.
        /// </summary>
        private const int PEP_faXDATA = 2135;
        private const int PEP_faYDATA = 2140;
        private const int PEP_faZDATA = 2900;

        #region Public Methods and Constructors

        /// <summary>
        /// Default construction gives both the base class and this instance the SpecialTwoD
        /// charting mode before titles and sizes are set.
        /// </summary>
        public Scanner_ChannelHeatmap() : base(CalvaTro.ChartingMode.SpecialTwoD)
        {
            CreateScannerChannelHeatmap_I(
                CalvaTro.ChartingMode.SpecialTwoD);
        }
        public Scanner_ChannelHeatmap(CalvaTro.ChartingMode eChartingMode) : base(eChartingMode)
        {
            CreateScannerChannelHeatmap_I(eChartingMode);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Both constructors run this. It records the charting mode, writes each title and axis
        /// label to both PeString and the matching BRAVATIX_ field, and derives the row and sweep
        /// sizes. It ends with CreateChart, so the sizes must be set before that call.
        /// </summary>
        private void CreateScannerChannelHeatmap_I(CalvaTro.ChartingMode eChartingMode)
        {
            ThisChartingMode = eChartingMode;
            // Both branches assign identical titles and labels, so the instance mode does not
            // change the text set here.
            switch (eChartingMode)
            {
                case CalvaTro.ChartingMode.SpecialTwoD:
                    {
                        PeString.MainTitle = BRAVATIX_ChartTitle =
                            "Heatmap of Occupied Channels";
                        PeString.SubTitle = BRAVATIX_ChartSubtitle = "";
                        PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Channel";
                        PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Sweep";
                    }
                    break;

                case CalvaTro.ChartingMode.OneD:
                case CalvaTro.ChartingMode.ThreeD:
                case CalvaTro.ChartingMode.NoChange:
                default:
                    {
                        PeString.MainTitle = BRAVATIX_ChartTitle =
                            "Heatmap of Occupied Channels";
                        PeString.SubTitle = BRAVATIX_ChartSubtitle = "";
                        PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Channel";
                        PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Sweep";
                    }
                    break;
            }

            // The process-wide mode is checked after the instance mode. A global Waterfall setting
            // therefore replaces the heatmap title whatever mode was passed in, and any other
            // global mode keeps the text from the first switch.
            switch (DataGlobals.GlobalChartingMode)
            {
                case ChartingMode.Waterfall:
                    {
                        PeString.MainTitle = BRAVATIX_ChartTitle = 
                            "Channel Waterfall View";
                        PeString.SubTitle = BRAVATIX_ChartSubtitle = "";
                        PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Channel";
                        PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Sweep";
                    }
                    break;
                case CalvaTro.ChartingMode.SpecialTwoD:
                case CalvaTro.ChartingMode.OneD:
                case CalvaTro.ChartingMode.ThreeD:
                case CalvaTro.ChartingMode.NoChange:
                default:
                    break;
            }
            // Each row holds NCHANNELS + 1 blocks of POINTS_PER_CHANNEL points, one block per
            // channel index. For example, 14 channels at 10 points each would give 150 points per
            // row. The heatmap gets one subset per stored sweep.
            NCHANNELS = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
            BRAVATIX_NSubsets = MyPesgo.MAX_SWEEPS;
            BRAVATIX_NDataPoints = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
            CreateChart();


        }

        /// <summary>
        /// Reapplies only the properties the caller specified. A string equal to "&lt;empty&gt;"
        /// (compared case-insensitively) or an integer equal to
        /// DataGlobals.PROP_NOT_SPECIFIED_INTEGER keeps the current value, and
        /// ChartingMode.NoChange keeps the mode. Labels are written to the BRAVATIX_ fields only,
        /// and the chart is rebuilt by CreateChart at the end.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            // A new point count also changes MAX_FREQUENCIES, which sizes the row buffers in the
            // update methods, so the chart point count and the row length move together.
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = MAX_FREQUENCIES = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }

            CreateChart();
        }

        /// <summary>
        /// Builds one row for the current sweep and appends it to CircQData. The checked entries
        /// come from SurveyGridCtrl.CheckedBssidInfosToSsidList, and each entry's RssiPercent is
        /// added across its channel's block of points, so several access points on one channel add
        /// up. Any exception, such as an unparsable value or a channel index outside the row, is
        /// logged and returns false.
        /// </summary>
        protected Boolean UpdateData_CircQ_I(
             SurveyGridCtrl gl,
             ArrayList aoBssidInfos)
        {
            ComponentFactory.Krypton.Toolkit.KryptonDataGridView DataView01 = gl.OurDataView;
            DataTable DataTable01 = gl.OurDataTable;
            try
            {
                ArrayList CheckedBssIDList = new ArrayList();
                CheckedBssIDList.Clear();
                ArrayList CheckedBssidRssiPercentList = new ArrayList();
                CheckedBssidRssiPercentList.Clear();
                SurveyGridCtrl.CheckedBssidInfosToSsidList(
                    aoBssidInfos,
                    ref CheckedBssIDList, ref CheckedBssidRssiPercentList, gl);

                // CHANNEL_RADIUS points at each edge of a block are forced to zero, leaving a gap
                // between neighbouring channels. With POINTS_PER_CHANNEL of 10, points 0, 1, 8 and
                // 9 stay 0, and points 2 to 7 carry the summed percentage.
                Int32 CHANNEL_RADIUS = 2;
                float[] CurrArray = new float[MAX_FREQUENCIES];
                for (Int32 ii = 0; ii < CheckedBssidRssiPercentList.Count; ii++)
                {
                    Int32 rssiPercent = System.Convert.ToInt32(
                        ((BssidInfo)CheckedBssidRssiPercentList[ii]).RssiPercent.ToString());

                    Int32 iChannel = System.Convert.ToInt32(
                        ((BssidInfo)CheckedBssidRssiPercentList[ii]).Channel.ToString());
                    Int32 iChannelIndex = IsmBand.Instance.GetChannelIndex(iChannel);
                    for (Int32 jj = 0; jj < POINTS_PER_CHANNEL; jj++)
                    {
                        CurrArray[iChannelIndex * POINTS_PER_CHANNEL + jj] += rssiPercent;
                        // The empty branch keeps the sum for the inner points. The else branch
                        // assigns rather than adds, so edge points stay zero however many entries
                        // share the channel.
                        if ((jj > CHANNEL_RADIUS - 1)
                            && jj < (POINTS_PER_CHANNEL - CHANNEL_RADIUS))
                        {

                        }
                        else
                        {
                            CurrArray[iChannelIndex * POINTS_PER_CHANNEL + jj] = 0;
                        }
                    }
                }

                CircQData.Add(CurrArray);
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
        /// Scans the rows returned by CircQData.GetSamplesInOrder, up to PeData.Subsets rows or the
        /// first null slot, and returns the largest element found. The running maximum starts at 0,
        /// so a queue holding only zeros or negative values returns 0.
        /// </summary>
        protected float FindMaxVal_CircQ_I()
        {
            Object[] SamplesInOrder = null;
            float[] CurrentFloat = new float[MAX_FREQUENCIES];
            int ii, jj, iCount = 0;
            float fMaxVal = 0;

            SamplesInOrder = CircQData.GetSamplesInOrder();
            ((float[])SamplesInOrder[0]).CopyTo(CurrentFloat, 0);
            iCount = 0;
            for (ii = 0; ii < PeData.Subsets; ii++)
            {
                if (SamplesInOrder[ii] == null)
                {
                    break;
                }

                ((float[])SamplesInOrder[ii]).CopyTo(CurrentFloat, 0);
                for (ii = 0; ii < PeData.Subsets; ii++)
                {
                    if (SamplesInOrder[ii] == null)
                    {
                        break;
                    }
                    ((float[])SamplesInOrder[ii]).CopyTo(CurrentFloat, 0);
                    for (jj = 0; jj < MAX_FREQUENCIES; jj++)
                    {
                        if (CurrentFloat[jj] > fMaxVal)
                        {
                            fMaxVal = CurrentFloat[jj];
                        }
                        iCount++;
                    }
                }
            }

            return fMaxVal;
        }
        /// <summary>
        /// Returns the largest of the first iNElems values of afCurrRow. It returns 0 if none of
        /// them is positive or if iNElems is 0. UpdateData_Real uses it as the per-row peak for
        /// rescaling.
        /// </summary>
        protected float FindMaxVal(
    float[] afCurrRow,
    Int32 iNElems)
        {
            float fMaxVal = 0;
            for (Int32 ii = 0; ii < iNElems; ii++)
            {
                if (afCurrRow[ii] > fMaxVal)
                {
                    fMaxVal = afCurrRow[ii];
                }
            }

            return fMaxVal;
        }
        /// <summary>
        /// Runs once per sweep. Returns false if the control is disposed or the new row cannot be
        /// built; otherwise it rebuilds all plotted points from the queued rows and pushes them to
        /// the chart. Any exception is logged and reported as false.
        /// </summary>
        public Boolean UpdateData_Real(
            SurveyGridCtrl gl,
            ArrayList aoBssidInfos)
        {
            float[] afTemp = new float[MAX_FREQUENCIES];
            object[] SamplesInOrder = null;
            float[] CurrentFloat = new float[MAX_FREQUENCIES];
            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                if (!UpdateData_CircQ_I(gl, aoBssidInfos))
                {
                    return false;
                }

                Int32 ii, jj, iCount = 0;

                // The X step spreads MAX_FREQUENCIES points over the chart's manual X range. For
                // example, a range of 0 to 150 with 150 points gives a step of 1.
                double fXMin = PeGrid.Configure.ManualMinX;
                double fXInc = (PeGrid.Configure.ManualMaxX - fXMin) / MAX_FREQUENCIES;

                FindMaxVal_CircQ_I();

                SamplesInOrder = CircQData.GetSamplesInOrder();
                ((float[])SamplesInOrder[0]).CopyTo(CurrentFloat, 0);
                iCount = 0;
                for (ii = 0; ii < PeData.Subsets; ii++)
                {
                    if (SamplesInOrder[ii] == null)
                    {
                        break;
                    }
                    ((float[])SamplesInOrder[ii]).CopyTo(CurrentFloat, 0);

                    // Each row is rescaled against its own peak, computed fresh for every row,
                    // together with the slider factor and the charting mode.
                    float fRowMaxVal = FindMaxVal(CurrentFloat, MAX_FREQUENCIES);
                    PeCommon.RescaleScanRowForHeatmapChartF(
                        ThisChartingMode,
                        HeatmapSliderScalingFactor, 
                        fRowMaxVal, ref CurrentFloat, MAX_FREQUENCIES);
                    for (jj = 0; jj < MAX_FREQUENCIES; jj++)
                    {
                        // X stretches each index by 1.01 and shifts it by 0.9 of a channel width.
                        // With fXMin 0, fXInc 1 and POINTS_PER_CHANNEL 10, index 20 lands at 20.2
                        // + 9 = 29.2. Z holds the 1-based sweep number and Y the rescaled value,
                        // and the arrays are filled row by row, so iCount equals ii *
                        // MAX_FREQUENCIES + jj.
                        MyXData[iCount] = (float)(fXMin + (jj * (fXInc * 1.01))) + POINTS_PER_CHANNEL * 0.9f;
                        MyZData[iCount] = ii + 1;
                        MyYData[iCount] = CurrentFloat[jj];

                        iCount++;
                    }
                }


                // MyYData (the values) is sent as the chart's Z data, and MyZData (the sweep
                // numbers) as its Y data. As a result, sweeps run up the vertical axis labelled
                // Sweep, and each value picks its color on the 0 to 63 Z scale set in CreateChart.
                Api.PEvset(PeSpecial.HObject, PEP_faXDATA, MyXData, PeData.Subsets * MAX_FREQUENCIES);
                Api.PEvset(PeSpecial.HObject, PEP_faZDATA, MyYData, PeData.Subsets * MAX_FREQUENCIES);
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyZData, PeData.Subsets * MAX_FREQUENCIES);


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
        /// Places one text annotation per channel along the X axis. OFFSET starts the labels 10.2%
        /// into the X range, and INCREMENT spaces them by the width divided by 98% of the channel
        /// count, both truncated to integers. For X from 0 to 1000 with 20 channels, labels sit at
        /// 102, 153, 204 and so on, since (int)(1000 / 19.6) is 51.
        /// </summary>
        public override void DrawChannelAnnotations(int iNChannels)
        {
            Double fYMin = PeGrid.Configure.ManualMinY;
            Double fYMax = PeGrid.Configure.ManualMaxY;

            Double fMinX = PeGrid.Configure.ManualMinX;
            Double fMaxX = PeGrid.Configure.ManualMaxX;

            PeFont.GraphAnnotationTextSize = 90;
            int OFFSET = (int)(fMinX + (fMaxX - fMinX) * 0.102);
            int INCREMENT = (int)((fMaxX - fMinX) / ((iNChannels * 0.98)));

            // clear all of the channel annotations
            for (Int32 ii = 0; ii < IsmBand.COUNT_WIFICHANNELS_24X_5X; ii++)
            {
                // draw on the horizontal axis
                PeAnnotation.Graph.X[ii] = OFFSET + ii * INCREMENT;
                // Every slot the band can use is reset first, in black with empty text. Labels
                // from a wider earlier layout therefore do not remain when iNChannels is smaller.
                PeAnnotation.Graph.Y[ii] = -0.8 * 10;
                PeAnnotation.Graph.Type[ii] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
                PeAnnotation.Graph.Color[ii] = System.Drawing.Color.Black;
                PeAnnotation.Graph.Text[ii] = "";
            }

            // draw the channel annotations
            for (Int32 ii = 0; ii < iNChannels; ii++)
            {
                // draw on the horizontal axis
                PeAnnotation.Graph.X[ii] = OFFSET + ii * INCREMENT;
                // Every label sits at the same fixed Y coordinate of -8 and is drawn in white.
                PeAnnotation.Graph.Y[ii] = -0.8 * 10;
                PeAnnotation.Graph.Type[ii] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
                PeAnnotation.Graph.Color[ii] = Color.FromArgb(255, 255, 255);
                // The label text comes from the channel table of the current ISM mode, and any
                // other mode falls back to AvailableChannels24X. The index ii must stay within the
                // chosen table, so iNChannels cannot exceed its length.
                switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
                {
                    case CalvaTro.IsmMode.ISM_24X:
                        {
                            PeAnnotation.Graph.Text[ii] =
                                CalvaTro.IsmBand.AvailableChannels24X[ii].ToString();
                        }
                        break;
                    case CalvaTro.IsmMode.ISM_5X:
                        {
                            PeAnnotation.Graph.Text[ii] =
                                CalvaTro.IsmBand.AvailableChannels5X[ii].ToString();
                        }
                        break;
                    default:
                        {
                            PeAnnotation.Graph.Text[ii] =
                                CalvaTro.IsmBand.AvailableChannels24X[ii].ToString();
                        }
                        break;

                }

            }
        }

        /// <summary>
        /// Rebuilds the chart and ends by zeroing its data, returning at once if the control is
        /// disposed. NCHANNELS and MAX_FREQUENCIES must be set before the call, because the X
        /// scale, the annotation clearing and the annotations are all taken from them.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            int ii;

            CreateChartCommon_I();

            // Fixes the X axis to 0..MAX_FREQUENCIES, the same row length the update methods fill.
            pecommon.SetXScalingMode(ManualScaleControl.MinMax,
                0, MAX_FREQUENCIES);

            // Clear the annotation texts
            for (ii = 0; ii < NCHANNELS; ii++)
            {
                PeAnnotation.Graph.Text[ii] = "";
            }


            
            DrawChannelAnnotations(NCHANNELS);

            // Change the grid from 5 lines to 1 line
            PeGrid.Configure.ManualZAxisLine = 1;

            //Building the 64x entry rainbow color scale
            PeColor.SubsetColors[63] = Color.FromArgb(255, 0, 0);
            PeColor.SubsetColors[62] = Color.FromArgb(253, 16, 0);
            PeColor.SubsetColors[61] = Color.FromArgb(252, 32, 0);
            PeColor.SubsetColors[60] = Color.FromArgb(251, 48, 0);
            PeColor.SubsetColors[59] = Color.FromArgb(250, 64, 0);
            PeColor.SubsetColors[58] = Color.FromArgb(249, 80, 0);
            PeColor.SubsetColors[57] = Color.FromArgb(248, 96, 0);
            PeColor.SubsetColors[56] = Color.FromArgb(247, 112, 0);
            PeColor.SubsetColors[55] = Color.FromArgb(246, 127, 0);
            PeColor.SubsetColors[54] = Color.FromArgb(245, 143, 0);
            PeColor.SubsetColors[53] = Color.FromArgb(244, 158, 0);
            PeColor.SubsetColors[52] = Color.FromArgb(243, 173, 0);
            PeColor.SubsetColors[51] = Color.FromArgb(242, 188, 0);
            PeColor.SubsetColors[50] = Color.FromArgb(241, 203, 0);
            PeColor.SubsetColors[49] = Color.FromArgb(240, 217, 0);
            PeColor.SubsetColors[48] = Color.FromArgb(239, 232, 0);
            PeColor.SubsetColors[47] = Color.FromArgb(230, 238, 0);
            PeColor.SubsetColors[46] = Color.FromArgb(214, 237, 0);
            PeColor.SubsetColors[45] = Color.FromArgb(197, 236, 0);
            PeColor.SubsetColors[44] = Color.FromArgb(181, 235, 0);
            PeColor.SubsetColors[43] = Color.FromArgb(165, 234, 0);
            PeColor.SubsetColors[42] = Color.FromArgb(150, 233, 0);
            PeColor.SubsetColors[41] = Color.FromArgb(134, 232, 0);
            PeColor.SubsetColors[40] = Color.FromArgb(118, 231, 0);
            PeColor.SubsetColors[39] = Color.FromArgb(103, 230, 0);
            PeColor.SubsetColors[38] = Color.FromArgb(88, 229, 0);
            PeColor.SubsetColors[37] = Color.FromArgb(72, 228, 0);
            PeColor.SubsetColors[36] = Color.FromArgb(57, 227, 0);
            PeColor.SubsetColors[35] = Color.FromArgb(42, 226, 0);
            PeColor.SubsetColors[34] = Color.FromArgb(28, 225, 0);
            PeColor.SubsetColors[33] = Color.FromArgb(13, 224, 0);
            PeColor.SubsetColors[32] = Color.FromArgb(0, 223, 0);
            PeColor.SubsetColors[31] = Color.FromArgb(0, 222, 15);
            PeColor.SubsetColors[30] = Color.FromArgb(0, 221, 29);
            PeColor.SubsetColors[29] = Color.FromArgb(0, 220, 43);
            PeColor.SubsetColors[28] = Color.FromArgb(0, 219, 57);
            PeColor.SubsetColors[27] = Color.FromArgb(0, 218, 71);
            PeColor.SubsetColors[26] = Color.FromArgb(0, 217, 85);
            PeColor.SubsetColors[25] = Color.FromArgb(0, 216, 98);
            PeColor.SubsetColors[24] = Color.FromArgb(0, 215, 112);
            PeColor.SubsetColors[23] = Color.FromArgb(0, 214, 125);
            PeColor.SubsetColors[22] = Color.FromArgb(0, 213, 138);
            PeColor.SubsetColors[21] = Color.FromArgb(0, 212, 151);
            PeColor.SubsetColors[20] = Color.FromArgb(0, 211, 164);
            PeColor.SubsetColors[19] = Color.FromArgb(0, 210, 177);
            PeColor.SubsetColors[18] = Color.FromArgb(0, 209, 190);
            PeColor.SubsetColors[17] = Color.FromArgb(0, 208, 202);
            PeColor.SubsetColors[16] = Color.FromArgb(0, 199, 207);
            PeColor.SubsetColors[15] = Color.FromArgb(0, 184, 206);
            PeColor.SubsetColors[14] = Color.FromArgb(0, 170, 205);
            PeColor.SubsetColors[13] = Color.FromArgb(0, 156, 204);
            PeColor.SubsetColors[12] = Color.FromArgb(0, 142, 203);
            PeColor.SubsetColors[11] = Color.FromArgb(0, 128, 202);
            PeColor.SubsetColors[10] = Color.FromArgb(0, 115, 201);
            PeColor.SubsetColors[9] = Color.FromArgb(0, 101, 200);
            PeColor.SubsetColors[8] = Color.FromArgb(0, 88, 199);
            PeColor.SubsetColors[7] = Color.FromArgb(0, 75, 198);
            PeColor.SubsetColors[6] = Color.FromArgb(0, 62, 197);
            PeColor.SubsetColors[5] = Color.FromArgb(0, 49, 196);
            PeColor.SubsetColors[4] = Color.FromArgb(0, 36, 195);
            PeColor.SubsetColors[3] = Color.FromArgb(0, 23, 194);
            PeColor.SubsetColors[2] = Color.FromArgb(0, 10, 193);
            PeColor.SubsetColors[1] = Color.FromArgb(0, 0, 192);
            PeColor.SubsetColors[0] = Color.FromArgb(13, 0, 191);

            // The Z scale of 0 to 63 matches the 64 color entries just set, from dark blue at
            // index 0 through cyan and green to pure red at 63, so each Z value maps to one color
            // step.
            PeGrid.Configure.ManualScaleControlZ = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
            PeGrid.Configure.ManualMinZ = 0;
            PeGrid.Configure.ManualMaxZ = 64 - 1;

            PeLegend.ContourStyle = true;


            UpdateData_Zero();
        }
        #endregion
    }
}

// eof
