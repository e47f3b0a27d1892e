/*
 * Draws Wi-Fi channels on a ProEssentials chart, with each network shown as a three-point spline
 * arch over its channel and an optional text label above it. The constructor sets the titles,
 * channel count and X extent, then calls CreateChart, which styles every subset as a dotted
 * spline, fixes the Y scale at -9 to 100 and zeroes all data. ChannelXCoordinate turns a channel
 * index into an X position. DrawParabola, DrawSsidAnnotation and DrawChannelAnnotations all place
 * points and annotations through it, reading the manual axis bounds back from PeGrid.Configure,
 * and IsmBand's current mode chooses ISM_24X or ISM_5X channel numbering. GetRoot and GetVertex
 * give the matching parabola formula, and the _Test methods fill the chart with random points.
 */
using System;
using System.Drawing;
using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

namespace RaldaVan
{
    public class BasicParabolas : MyPesgo
    {
        /// <summary>
        /// Serves as the lower Y bound for both MinYCoordinate and ManualMinY. The strip from -9 up
        /// to 0 holds the hash marks that DrawChannelAnnotations places at Y -8, below the base of
        /// Y 1 that DrawParabola uses. The field is static and not readonly, so a change affects
        /// every instance constructed afterward.
        /// </summary>
        static protected int MIN_YVALUE_ANNOTATIONS = -9;	// Move away from the axis

        /// <summary>
        /// Assigned to BRAVATIX_NDataPoints in the constructor. DrawParabola writes only indices 0
        /// to 2 of each subset.
        /// </summary>
        protected const int MAX_DATA_POINTS = 10;

        /// <summary>
        /// The int cast keeps the low 32 bits of the tick count in the default unchecked context,
        /// so instances built within the same tick share a sequence. Only the _Test fill methods
        /// draw from it.
        /// </summary>
        protected Random Rand_Num = new Random((int)DateTime.Now.Ticks);

        public BasicParabolas()
            : base()
        {
            this.BRAVATIX_ChartTitle = "BasicParabolas -- Title";
            this.BRAVATIX_ChartSubtitle = "BasicParabolas -- SubTitle";
            this.BRAVATIX_NSubsets = 100;
            this.BRAVATIX_NDataPoints = MAX_DATA_POINTS;
            this.BRAVATIX_XAxisLabel = "Channel";
            this.BRAVATIX_YAxisLabel = "Beacon Quality (%)";
            this.MinYCoordinate = 0;
            this.MaxYCoordinate = -1;
            // NCHANNELS must be set before MAX_FREQUENCIES, which adds room for one extra channel,
            // and both must be set before CreateChart, which scales X from 0 to MAX_FREQUENCIES.
            // ChannelXCoordinate later divides the X range by NCHANNELS.
            NCHANNELS = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            MAX_FREQUENCIES = ((NCHANNELS + 1) * POINTS_PER_CHANNEL);
            // This overrides the 0 assigned above, so the effective minimum is -9.
            this.MinYCoordinate = MIN_YVALUE_ANNOTATIONS;

            CreateChart();
        }

        /// <summary>
        /// Replaces the data with 6 subsets of 3 random points, giving each subset an equal slice
        /// of the X range. With ManualMinX 0 and ManualMaxX 600, each slice is 100 wide and the
        /// points sit 33.3 apart, so subset 2, point 1 lands at X 233.3. Y is (point + 1) plus a
        /// random fraction of ManualMaxY, so with a maximum of 100 it falls in [1, 103).
        /// </summary>
        public override bool UpdateData_Test()
        {
            PeData.Subsets = 6;
            PeData.Points = 3;

            double dMinY = this.PeGrid.Configure.ManualMinY;
            double dMaxY = this.PeGrid.Configure.ManualMaxY;
            double dMinX = this.PeGrid.Configure.ManualMinX;
            double dMaxX = this.PeGrid.Configure.ManualMaxX;
            double dXSpacing = (dMaxX - dMinX) / this.PeData.Subsets;
            double dXPointSpacing = (dXSpacing / this.PeData.Points);
            for (int iWhichSubset = 0; iWhichSubset < PeData.Subsets; iWhichSubset++)
            {
                for (int iPoint = 0; iPoint < PeData.Points; iPoint++)
                {
                    // X starts from 0, not from ManualMinX, so the range test below only trips
                    // when the minimum is above 0 or a slice overruns the maximum.
                    double dCurX = (iWhichSubset * dXSpacing + (iPoint * dXPointSpacing));
                    double dCurY = (iPoint + 1) + Rand_Num.NextDouble() * dMaxY;
                    // Either out-of-range case leaves this subset's loop before the point is
                    // stored, so that point and the remaining ones keep their previous values.
                    if ((dCurX < dMinX) || (dCurX > dMaxX))
                    {
                        break;
                    }
                    else if ((dCurY < dMinY) || (dCurY > dMaxY))
                    {
                        if (dCurY < dMinY)
                        {
                            dCurY = dMinY;
                            break;
                        }
                        else if (dCurY > dMaxY)
                        {
                            dCurY = dMaxY;
                            break;
                        }
                    }

                    this.PeData.X[iWhichSubset, iPoint] = (float)dCurX;
                    this.PeData.Y[iWhichSubset, iPoint] = (float)dCurY;
                }
            }
            return true;
        }

        /// <summary>
        /// The mode argument is ignored; both overloads zero the same data.
        /// </summary>
        public override bool UpdateData_Zero(int iWhichMode)
        {
            return this.UpdateData_Zero();
        }

        /// <summary>
        /// Zeroes every X and Y of every current subset and point. It returns false if the control
        /// is disposed or a write throws, in which case the exception message goes to DataGlobals'
        /// debug output instead of propagating. CreateChart calls it to start from an empty chart.
        /// </summary>
        public override bool UpdateData_Zero()
        {
            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                for (int iWhichSubset = 0; iWhichSubset < PeData.Subsets; iWhichSubset++)
                {
                    for (int iPoint = 0; iPoint < PeData.Points; iPoint++)
                    {
                        this.PeData.X[iWhichSubset, iPoint] = (float)(0.0f);
                        this.PeData.Y[iWhichSubset, iPoint] = (float)(0.0f);
                    }
                }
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
        /// Leaves the data unchanged and reports success.
        /// </summary>
        public override bool UpdateData_Real()
        {
            return true;
        }

        /// <summary>
        /// Evaluates a downward parabola whose roots come from GetRoot, scaled so the peak equals
        /// iRssi when the roots are 4 apart, as they are for channels 1 to 13. For example, channel
        /// 1 has roots -1 and 3, so with iRssi 40 the factor is 10. At x = 1 the result is -10 * 2
        /// * -2 = 40, and at either root it is 0.
        /// </summary>
        public double GetVertex(int iChannel, int iRssi, double x)
        {
            double dABC = 1.0;
            int iX1 = GetRoot(iChannel, 1);
            int iX2 = GetRoot(iChannel, 2);
            dABC = ((double)(iRssi) / ((double)(iX2 - iX1)));
            return (-1.0 * dABC * (x - iX1) * (x - iX2));
        }

        /// <summary>
        /// It is used to draw the parabolas
        /// </summary>
        /// <param name="iWhichChannel"></param>
        /// <param name="iWhichRoot"></param>
        public int GetRoot(int iWhichChannel, int iWhichRoot)
        {

            // Channel n from 1 to 13 gets roots n-2 and n+2. Any other channel matches no case and
            // leaves both roots at 0.
            int iX1 = 0;
            int iX2 = 0;

            switch ((int)iWhichChannel)
            {
                case 1:
                    iX1 = -1;
                    iX2 = 3;
                    break;
                case 2:
                    iX1 = 0;
                    iX2 = 4;
                    break;
                case 3:
                    iX1 = 1;
                    iX2 = 5;
                    break;
                case 4:
                    iX1 = 2;
                    iX2 = 6;
                    break;
                case 5:
                    iX1 = 3;
                    iX2 = 7;
                    break;
                case 6:
                    iX1 = 4;
                    iX2 = 8;
                    break;
                case 7:
                    iX1 = 5;
                    iX2 = 9;
                    break;
                case 8:
                    iX1 = 6;
                    iX2 = 10;
                    break;
                case 9:
                    iX1 = 7;
                    iX2 = 11;
                    break;
                case 10:
                    iX1 = 8;
                    iX2 = 12;
                    break;
                case 11:
                    iX1 = 9;
                    iX2 = 13;
                    break;
                case 12:
                    iX1 = 10;
                    iX2 = 14;
                    break;
                case 13:
                    iX1 = 11;
                    iX2 = 15;
                    break;
            }

            // Root 1 is the lower root; every other value of iWhichRoot returns the upper one.
            if (1 == iWhichRoot)
            {
                return (iX1);
            }
            else
            {
                return (iX2);
            }
        }

        /// <summary>
        /// Puts a yellow text annotation in slot iAnnotId above the channel at height iHeight, or
        /// blanks its text when bShow is false. It returns without writing when the channel is
        /// invalid for the current mode or the mode is neither ISM_24X nor ISM_5X, and it swallows
        /// any exception. DrawChannelAnnotations rewrites slots 0 to COUNT_WIFICHANNELS_24X_5X-1,
        /// so an id in that range replaces a hash mark. The annotation type is not set here, so the
        /// slot keeps its earlier type.
        /// </summary>
        public void DrawSsidAnnotation(int iAnnotId,
                                       string strSsid,
                                       int iWhichChannel,
                                       int iHeight,
                                       bool bShow)
        {
            int iChannelIndex = 0;
            int iX = 0;

            double dMinY = PeGrid.Configure.ManualMinY;
            double dMaxY = PeGrid.Configure.ManualMaxY;
            double dMinX = PeGrid.Configure.ManualMinX;
            double dMaxX = PeGrid.Configure.ManualMaxX;

            try
            {
                // These two settings run before the channel check, so they take effect even when
                // the method returns early.
                this.PeAnnotation.Show = true;
                this.PeAnnotation.Graph.TextSize = 100;

                switch (IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        if (!(IsmBand.Instance.Is24xChannel(iWhichChannel)))
                        {
                            return;
                        }
                        // ISM_24X channels are numbered from 1, so channel 6 maps to index 5.
                        iChannelIndex = (iWhichChannel - 1);
                        iX = ChannelXCoordinate(iChannelIndex);
                        // Keeps the label at least one unit right of the X minimum and five units
                        // above the Y minimum. With the -9 set in CreateChart, any height below -4
                        // becomes -4.
                        iX = (int)Math.Max(dMinX + 1, iX);
                        iHeight = (int)Math.Max(dMinY + 5, iHeight);
                        break;
                    case IsmMode.ISM_5X:
                        if (!(IsmBand.Instance.Is5xChannel(iWhichChannel)))
                        {
                            return;
                        }
                        // ISM_5X channel numbers are not contiguous, so IsmBand supplies the
                        // index.
                        iChannelIndex = (IsmBand.Instance.GetChannelIndex(iWhichChannel));
                        iX = ChannelXCoordinate(iChannelIndex);
                        iX = (int)Math.Max(dMinX + 1, iX);
                        iHeight = (int)Math.Max(dMinY + 5, iHeight);
                        break;
                    default:
                        return;
                }

                this.PeAnnotation.Graph.X[iAnnotId] = iX;
                this.PeAnnotation.Graph.Y[iAnnotId] = iHeight;
                PeAnnotation.Graph.Color[iAnnotId] = Color.FromArgb(255, 255, 0);
                PeAnnotation.Graph.Text[iAnnotId] = ((bShow) ? strSsid : "");
            }
            catch (Exception)
            {
                return;
            }
            return;
        }

        /// <param name="iWhichSubset"></param>
        /// <param name="iWhichChannel"></param>
        /// <param name="iHeight"></param>
        public bool DrawParabola(int iWhichSubset, int iWhichChannel, int iHeight)
        {
            // Writes a three-point arch into points 0 to 2 of iWhichSubset: the base is at Y 1 on
            // both sides, and the peak sits at iHeight over the channel. The PointsWithSpline
            // method set in CreateChart draws the curve through these points. For an invalid
            // channel or an unknown mode it returns false without writing, and points above index
            // 2 are never touched.
            bool bResult = true;

            int iChannelIndex = 0;
            int iX1 = 0;
            int iX2 = 0;
            int iX = 0;

            double dMinY = PeGrid.Configure.ManualMinY;
            double dMaxY = PeGrid.Configure.ManualMaxY;
            double dMinX = PeGrid.Configure.ManualMinX;
            double dMaxX = PeGrid.Configure.ManualMaxX;

            switch (IsmBand.Instance.CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    if (!(IsmBand.Instance.Is24xChannel(iWhichChannel)))
                    {
                        return false;
                    }
                    // Under ISM_24X the base spans two channels either side, matching GetRoot's
                    // roots. For channel 1 the left index is -2, which falls left of the grid
                    // start until the Math.Max below clamps it.
                    iChannelIndex = (iWhichChannel - 2 - 1);
                    iX1 = ChannelXCoordinate(iChannelIndex);
                    iChannelIndex = (iWhichChannel + 2 - 1);
                    iX2 = ChannelXCoordinate(iChannelIndex);
                    iChannelIndex = (iWhichChannel - 1);
                    iX = ChannelXCoordinate(iChannelIndex);
                    break;
                case IsmMode.ISM_5X:
                    if (!(IsmBand.Instance.Is5xChannel(iWhichChannel)))
                    {
                        return false;
                    }
                    iChannelIndex = (IsmBand.Instance.GetChannelIndex(iWhichChannel));
                    // Under ISM_5X the base spans only half a channel index either side.
                    // ChannelXCoordinate takes a float, so the half steps survive until its final
                    // int cast.
                    iX1 = ChannelXCoordinate(iChannelIndex - 0.5f);
                    iChannelIndex = IsmBand.Instance.GetChannelIndex(iWhichChannel);
                    iX2 = ChannelXCoordinate(iChannelIndex + 0.5f);
                    iChannelIndex = (IsmBand.Instance.GetChannelIndex(iWhichChannel));
                    iX = ChannelXCoordinate(iChannelIndex);
                    break;
                default:
                    return false;
            }

            // Applies the same one-unit and five-unit floors as DrawSsidAnnotation, so arches and
            // labels stay aligned.
            iX1 = (int)Math.Max(dMinX + 1, iX1);
            iX2 = (int)Math.Max(dMinX + 1, iX2);
            iX = (int)Math.Max(dMinX + 1, iX);
            iHeight = (int)Math.Max(dMinY + 5, iHeight);

            this.PeData.X[iWhichSubset, 0] = iX1;
            this.PeData.Y[iWhichSubset, 0] = 1;
            //
            this.PeData.X[iWhichSubset, 1] = iX;
            this.PeData.Y[iWhichSubset, 1] = iHeight;
            //
            this.PeData.X[iWhichSubset, 2] = iX2;
            this.PeData.Y[iWhichSubset, 2] = 1;

            return bResult;
        }

        /// <param name="iWhichSubset"></param>
        /// <param name="iWhichChannel"></param>
        /// <param name="iHeight"></param>
        /// <returns></returns>
        public bool DrawParabola_Test(int iWhichSubset, int iWhichChannel, int iHeight)
        {
            // Fills one subset with random points the same way UpdateData_Test does, using the
            // current Subsets and Points counts to size the slices. Here X is clamped into range
            // instead of ending the loop, but a Y outside the range still ends the loop before
            // that point is stored. The result is always true.
            bool bResult = true;

            double dMinY = PeGrid.Configure.ManualMinY;
            double dMaxY = PeGrid.Configure.ManualMaxY;
            double dMinX = PeGrid.Configure.ManualMinX;
            double dMaxX = PeGrid.Configure.ManualMaxX;
            double dXSpacing = (dMaxX - dMinX) / this.PeData.Subsets;
            double dXPointSpacing = (dXSpacing / this.PeData.Points);

            for (int iPoint = 0; iPoint < PeData.Points; iPoint++)
            {
                double dCurX = (iWhichSubset * dXSpacing + (iPoint * dXPointSpacing));
                double dCurY = (iPoint + 1) + Rand_Num.NextDouble() * dMaxY;

                if ((dCurX < dMinX))
                {
                    dCurX = (dMinX);
                }
                if ((dCurX > dMaxX))
                {
                    dCurX = (dMaxX);
                }
                if ((dCurY < dMinY) || (dCurY > dMaxY))
                {
                    if (dCurY < dMinY)
                    {
                        dCurY = dMinY;
                        break;
                    }
                    else if (dCurY > dMaxY)
                    {
                        dCurY = dMaxY;
                        break;
                    }
                }

                this.PeData.X[iWhichSubset, iPoint] = (float)dCurX;
                this.PeData.Y[iWhichSubset, iPoint] = (float)dCurY;
            }
            return bResult;
        }

        /// <summary>
        /// Maps a channel index, which may be fractional or negative, to an X position. The grid
        /// starts 10.2% into the X range, and channels are spaced by the range divided by 0.98 *
        /// NCHANNELS, truncated to an int. For a range of 0 to 1000 with NCHANNELS 20, the start is
        /// 102 and the spacing 51. Index 2.5 then gives 102 + 127 = 229, and index -0.5 gives 102 -
        /// 25 = 77, because the cast truncates toward zero.
        /// </summary>
        public int ChannelXCoordinate(float fChIndex)
        {

            int iNChannels = NCHANNELS;

            double dMinY = PeGrid.Configure.ManualMinY;
            double dMaxY = PeGrid.Configure.ManualMaxY;
            double dMinX = PeGrid.Configure.ManualMinX;
            double dMaxX = PeGrid.Configure.ManualMaxX;
            int iAnnotGridMin = (int)(dMinX + ((dMaxX - dMinX) * 0.102));
            int iChannelSpacing = (int)((dMaxX - dMinX) / (iNChannels * 0.98));
            int iChannelCoord = 0 + (int)(fChIndex * iChannelSpacing);

            return iAnnotGridMin + iChannelCoord;
        }

        /// <summary>
        /// First resets every slot below COUNT_WIFICHANNELS_24X_5X to an unlabelled black hash mark
        /// at Y -8. Then it turns the first iNChannels slots into white, labelled marks placed by
        /// ChannelXCoordinate. ISM_24X labels count up from 1, while ISM_5X labels come from
        /// s_aiAvailabelChannels_5x, so in that mode iNChannels must not exceed its 13 entries. An
        /// unknown mode returns on the first pass of the second loop, leaving slot 0 white and
        /// unlabelled.
        /// </summary>
        public virtual void DrawChannelAnnotations(int iNChannels)
        {
            int[] aiAvailVect = s_aiAvailabelChannels_5x;

            double dMinY = PeGrid.Configure.ManualMinY;
            double dMaxY = PeGrid.Configure.ManualMaxY;
            double dMinX = PeGrid.Configure.ManualMinX;
            double dMaxX = PeGrid.Configure.ManualMaxX;
            int iAnnotGridMin = (int)(dMinX + ((dMaxX - dMinX) * 0.102));
            // This spacing uses the iNChannels argument, but the second loop positions marks
            // through ChannelXCoordinate, which uses the NCHANNELS field. The two placements match
            // only when the values are equal.
            int iChannelSpacing = (int)((dMaxX - dMinX) / (iNChannels * 0.98));
            int iChannelCoord = 0;

            PeFont.GraphAnnotationTextSize = (90);
            for (int iIndex = 0; iIndex < IsmBand.COUNT_WIFICHANNELS_24X_5X; iIndex++)
            {
                iChannelCoord = iAnnotGridMin + (iIndex * iChannelSpacing);
                PeAnnotation.Graph.X[iIndex] = iChannelCoord;
                PeAnnotation.Graph.Y[iIndex] = -8;
                PeAnnotation.Graph.Type[iIndex] = Convert.ToInt32(GraphAnnotationType.Hash);
                PeAnnotation.Graph.Color[iIndex] = Color.Black;
                PeAnnotation.Graph.Text[iIndex] = "";
            }
            for (int iIndex = 0; iIndex < iNChannels; iIndex++)
            {
                iChannelCoord = ChannelXCoordinate(iIndex);
                PeAnnotation.Graph.X[iIndex] = iChannelCoord;
                PeAnnotation.Graph.Y[iIndex] = -8;
                PeAnnotation.Graph.Type[iIndex] = Convert.ToInt32(GraphAnnotationType.Hash);
                PeAnnotation.Graph.Color[iIndex] = Color.FromArgb(255, 255, 255);
                switch (IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        PeAnnotation.Graph.Text[iIndex] = ((iIndex + 1).ToString());
                        break;
                    case IsmMode.ISM_5X:
                        PeAnnotation.Graph.Text[iIndex] = (aiAvailVect[iIndex].ToString());
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Holds the ISM_5X labels in index order; DrawChannelAnnotations reads entry i as the
        /// label of slot i.
        /// </summary>
        public static int[] s_aiAvailabelChannels_5x = new int[] {
                  36,  40,  44,  48,  52,  56,  60,  64, // First 8 5G UNII-1 & UNII-2A channels
                 149, 153, 157, 161, 165                 // Second 5 5G UNII-3 channels
                 };

        /// <summary>
        /// CreateChart()
        /// </summary>
        public void CreateChart()
        {
            // A disposed control is left unconfigured. The styling loop below runs after
            // CreateChartCommon_I and uses whatever Subsets count is in place at that point.
            if (IsDisposed)
            {
                return;
            }

            CreateChartCommon_I();

            // Set up the Pro-Essentials properties for your chart
            for (int iWhichSubset = 0; iWhichSubset < PeData.Subsets; iWhichSubset++)
            {
                // The spline method is what turns DrawParabola's three points into an arch.
                this.PePlot.Methods[iWhichSubset] = SGraphPlottingMethods.PointsWithSpline;
                this.PeLegend.SubsetLineTypes[iWhichSubset] = LineType.Dot;
            }
            this.PeGrid.LineControl = GridLineControl.None;
            this.PeGrid.Option.ShowXAxis = ShowAxis.LabelOnly;
            this.PeGrid.Configure.ManualXAxisTicknLine = true;
            this.PeGrid.Configure.ManualXAxisLine = 1000;
            this.PeGrid.Configure.ManualXAxisTick = 1000;
            this.PeGrid.Option.YAxisLongTicks = false;

            // The methods above read ManualMinX/MaxX and ManualMinY/MaxY back from
            // PeGrid.Configure. The Y pair is set here to -9 and 100, which makes the +5 floor in
            // the draw methods equal to -4.
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, MAX_FREQUENCIES);
            this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            this.PeGrid.Configure.ManualMinY = MIN_YVALUE_ANNOTATIONS;
            this.PeGrid.Configure.ManualMaxY = (100);

            this.PeAnnotation.Line.XAxisShow = (true);
            this.PeAnnotation.Line.TextSize = (120);

            // Draw an initial 'empty' chart, with no data displayed.
            UpdateData_Zero();
        }
    }
}
