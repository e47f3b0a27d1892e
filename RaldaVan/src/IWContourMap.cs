/*
 * Draws a contour heatmap of recent scans on a ProEssentials scientific graph. CreateChart lets
 * the base build the chart, then sets X scaling, the bottom titles and, for FullSpectrum, an
 * annotation table, and finally seeds the plot arrays through PrepareData. UpdateData rebuilds the
 * chart when the point count changes, refills the arrays from the circular queue through
 * PrepareData, and writes the X, grid and Z-subset arrays into the control by raw property id.
 * Each row is mapped into a 0..63 band by ScaleYDataF. MyXData, MyYData, MyZData and CircQData are
 * not declared here, and every method fills them in place.
 */
namespace RaldaVan
{
    using System;
    using System.Collections.Generic;

    using System.Windows.Forms;
    using Gigasoft.ProEssentials;

    /// <summary>
    /// List contours spectrogram
    /// </summary>
    public class IWContourMap : BasicHeatmapIW
    {
        /// <summary>
        /// Raw ProEssentials property ids given to Api.PEvset, so that the flat arrays are written
        /// straight into the control. UpdateData uses all three together, with one length.
        /// </summary>
        private const int PEP_faXPoints = 2135;
        private const int PEP_faDataGrid = 2900;
        private const int PEP_faYDataZSubset = 2140;

        //------------------------------------------------------------------------------------
        public IWContourMap(Gigasoft.ProEssentials.Pesgo pesgo, string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows)
            : base(pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium, iSuggestedNCols, iSuggestedNRows)
        {
        }

        /// <summary></summary>
        public CalvaTro.CircQ GetCircQData()
        {
            // Returns the same queue that PrepareData reads its rows from.
            return CircQData;
        }

        /// <summary></summary>
        public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
        {
            // A property equal to "<empty>", in any letter case, keeps the current value. Any
            // other string replaces it, and that includes an empty string.
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                m_strTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                m_strSubTitle = props.PropChartSubtitle;
            }

            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                XAxisLabel = props.PropXAxisLabel;
            }

            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                YAxisLabel = props.PropYAxisLabel;
            }

            // An integer property equal to PROP_NOT_SPECIFIED_INTEGER also keeps the existing
            // value.
            if (props.PropNDataPoints != CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NDataPoints = props.PropNDataPoints;
            }

            if (props.PropNSubsets != CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NSubsets = props.PropNSubsets;
            }

            // The rebuild always uses InitialHeatMap, so through CreateChart it adds another 250
            // seed rows to CircQData and lays out X, Y and Z again.
            CreateChart(eSpectrumType, ContourData.InitialHeatMap);
        }

        /// <summary></summary>
        public void UpdateGridCoordTimestampAnnotation(Gigasoft.ProEssentials.Pesgo pesgo, int iTimeIntervalPerScan)
        {
            double fChartXPos = 0.0, fChartYPos = 0.0;
            // The position is the control's last recorded mouse move, not a point passed in. It is
            // read from the pesgo argument but converted through m_pesgo.
            ConvertCoordinates_PixelToGraph(pesgo.PeUserInterface.Cursor.LastMouseMove, ref fChartXPos, ref fChartYPos);

            // fChartYPos contains the Y value
            TimeSpan ts = TimeSpan.FromSeconds((CalvaTro.DataGlobals.FirstScanHeatMap + (int)fChartYPos) * iTimeIntervalPerScan);

            // Elapsed seconds are (FirstScanHeatMap + truncated Y) * iTimeIntervalPerScan. For
            // example, a first scan of 10 and a Y of 4.7 give 14 scans; at 5 s per scan that is 70
            // s, shown as "1 mins, 10 secs". Only the hours, minutes and seconds parts are used.
            string strTime = "";
            if (ts.Hours > 0)
            {
                strTime = string.Format("{0:##} hrs, {1:##} mins, {2:##} secs", ts.Hours, ts.Minutes, ts.Seconds);        //  hours,minutes, seconds
            }
            else if (ts.Minutes > 0)
            {
                strTime = string.Format("{0:##} mins, {1:##} secs", ts.Minutes, ts.Seconds);
            }
            else if (ts.Seconds > 0)
            {
                strTime = string.Format("{0:##} secs", ts.Seconds);
            }
            else
            {
                // A span with no whole hours, minutes or seconds (zero or less) leaves the
                // grid-coordinate text empty.
                strTime = "";
            }

            string gridCoordinates = strTime;

            // A new Annotations wrapper is made on every call for the pesgo that was passed in.
            Annotations anno = new Annotations(pesgo);
            anno.UpdateGridCoordinates(gridCoordinates);
        }

        /// <summary></summary>
        public void ConvertCoordinates_PixelToGraph(System.Drawing.Point mousePt, ref double fChartXPos, ref double fChartYPos)
        {
            // Both outputs start at 0 before the library call writes them through ref.
            fChartXPos = 0.0;
            fChartYPos = 0.0;

            int x = mousePt.X;
            int y = mousePt.Y;

            int ptIndex = 0;
            int xPixel, yPixel;

            xPixel = x;
            yPixel = y;
            // The library converts the pixel position into graph units.
            // UpdateGridCoordTimestampAnnotation reads the Y result as a row count.
            m_pesgo.PeFunction.ConvPixelToGraph(ref ptIndex, ref xPixel, ref yPixel, ref fChartXPos, ref fChartYPos, false, false, false);
        }

        /// <summary></summary>
        public void ScaleYDataF(ref float[] afScanRow, int iPointsPerScan)
        {
            // For each point, the dBm value is truncated to int and negated, then converted by the
            // helper, multiplied by 2.55 and by the slider factor, and divided by 4. For example,
            // a helper result of 40 with a factor of 1.0 gives 102, then 25.5. A result of 100
            // gives 63.75, which is clamped to 63. Only the first iPointsPerScan entries change,
            // so the array must be at least that long.
            double f1 = 0.0;
            // assuming dynamic range/divisions is 60, and max value is 255, and slider is x2 for doubles
            for (int ii = 0; ii < iPointsPerScan; ++ii)
            {
                f1 = CalvaTro.Helpers.SignalStrength_DbmToRaw_WithBaseline(-1 * (int)afScanRow[ii]);
                f1 *= 2.55;
                f1 *= m_fHeatmapSliderScalingFactor;
                afScanRow[ii] = (float)f1 / 4.0f;

                // The clamp keeps every scaled value within 0..63.
                if (afScanRow[ii] < 0.0f)
                {
                    afScanRow[ii] = 0.0f;
                }
                else if (afScanRow[ii] > 63.0f)
                {
                    afScanRow[ii] = 63.0f;
                }
            }
        }

        /// <summary></summary>
        private void PrepareData(ContourData eTypeOfData)
        {
            // One array instance is added 250 times; the queue copies it into each entry.
            float[] afRowOfAbsoluteData = new float[BasicHeatmapIW.MAX_COLS];

            object[] aoScanData = null;
            float[] afArray = null;

            int ii = 0, jj = 0, k = 0;

            // InitialHeatMap fills the queue with 250 constant rows and lays out X, Y and Z for
            // every cell. AddNextSweep rewrites only Y, using block maxima of each stored scan,
            // and leaves X and Z as the last initial pass set them.
            switch (eTypeOfData)
            {
                case ContourData.InitialHeatMap:

                    for (ii = 0; ii < 250; ++ii)
                    {
                        for (jj = 0; jj < BasicHeatmapIW.MAX_COLS; ++jj)
                        {
                            afRowOfAbsoluteData[jj] = 118;
                        }

                        CircQData.Add(afRowOfAbsoluteData);
                    }

                    // seed with initial values. use the same circqueue, but lower values
                    aoScanData = CircQData.GetSamplesInOrder();

                    // k is the running index into the flat arrays. It advances only for cells
                    // inside Subsets by Points, so rows are packed one after another: with Points
                    // 100, row 2 starts at k 200 when rows 0 and 1 were present.
                    k = 0;

                    for (ii = 0; ii < 250; ++ii)
                    {
                        // Null queue slots are skipped and take no k positions, so the rows after
                        // them move forward in the arrays.
                        afArray = (float[])aoScanData[ii];
                        if (afArray != null)
                        {
                            // The queue hands back copies, so this in-place scaling leaves the
                            // stored rows as they are.
                            ScaleYDataF(ref afArray, m_pesgo.PeData.Points);

                            for (jj = 0; jj < BasicHeatmapIW.MAX_COLS; ++jj)
                            {
                                // Rows at or beyond Subsets and columns from Points up to MAX_COLS
                                // are left out. The >= 0 tests always hold.
                                if (ii >= 0 && ii < m_pesgo.PeData.Subsets && jj >= 0 && jj < m_pesgo.PeData.Points)
                                {
                                    // X is the frequency of bin jj across the start to end span, Z
                                    // is the 1-based row number, and Y is the scaled level.
                                    MyXData[k] = (float)CalvaTro.Helpers.BinToHz_I(jj, m_pesgo.PeData.Points, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);
                                    MyZData[k] = ii + 1;
                                    MyYData[k] = afArray[jj];
                                    ++k;
                                }
                            }
                        }
                    }
                    break;

                case ContourData.AddNextSweep:
                    aoScanData = CircQData.GetSamplesInOrder();
                    // This first allocation is replaced by the Clone inside the loop.
                    float[] afArray1 = new float[BasicHeatmapIW.MAX_COLS];

                    // we need to find the max amount of data to store in BasicHeatmapIW.MAX_COLS
                    int iHowMuchDataToSkip = 0;
                    // The helper writes the block width. Each block of that many raw points
                    // becomes one plotted value.
                    CalvaTro.Helpers.SuggestedCountTargetCols(ref iHowMuchDataToSkip);

                    k = 0;

                    for (ii = 0; ii < 250; ++ii)
                    {
                        afArray = (float[])aoScanData[ii];
                        if (afArray != null)
                        {
                            // clone to an array of floats:
                            afArray1 = (float[])afArray.Clone();

                            // Scaling works on the clone, so the queue's array is not changed by
                            // this pass.
                            ScaleYDataF(ref afArray1, CalvaTro.DataGlobals.FullPointsPerScan);

                            int[] aLocalLineData = new int[iHowMuchDataToSkip];
                            int iRetMax = 0;
                            // The bound keeps jj + uu below FullPointsPerScan. With 1000 points
                            // and a block of 4, jj runs 0, 4, … 996 and gives 250 values. With
                            // 1002 points, the bound is 999, so points 1000 and 1001 are not used.
                            for (jj = 0; jj < CalvaTro.DataGlobals.FullPointsPerScan - (iHowMuchDataToSkip - 1); jj += iHowMuchDataToSkip)
                            {
                                if (ii >= 0 && ii < m_pesgo.PeData.Subsets)
                                {
                                    // store the desired row of samples into a smaller 1 dimensional array
                                    for (int uu = 0; uu < iHowMuchDataToSkip; ++uu)
                                    {
                                        // Values are truncated to int before the maximum is taken,
                                        // so 25.9 counts as 25.
                                        aLocalLineData[uu] = (int)afArray1[jj + uu];
                                    }

                                    // get the max value
                                    iRetMax = CalvaTro.Helpers.ComputeMaximum(aLocalLineData);

                                    // k starts at 0 and only Y is written, so this sweep replaces
                                    // Y values from the start of the array, in order.
                                    MyYData[k] = iRetMax;
                                    ++k;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary></summary>
        public void UpdateData(Gigasoft.ProEssentials.Pesgo pesgo, int iNElems, ContourData eContourData)
        {
            // A disposed control is left alone: nothing is prepared or sent.
            if (pesgo.IsDisposed)
            {
                return;
            }

            try
            {
                // A new point count is stored first and the chart is rebuilt, which seeds it again
                // before this call's data is prepared.
                if (iNElems != m_pesgo.PeData.Points)
                {
                    m_pesgo.PeData.Points = iNElems;
                    CreateChart(SpectrumType.FullSpectrum, ContourData.InitialHeatMap);
                }

                // The arrays are filled before binding, so the three PEvset calls below send data
                // from the same pass.
                PrepareData(eContourData);

                // it's time to bind our values:
                Api.PEvset(pesgo.PeSpecial.HObject, PEP_faXPoints, MyXData, m_nTotalPoints);
                // All three arrays are sent with the same length, m_nTotalPoints.
                Api.PEvset(pesgo.PeSpecial.HObject, PEP_faDataGrid, MyYData, m_nTotalPoints);
                Api.PEvset(pesgo.PeSpecial.HObject, PEP_faYDataZSubset, MyZData, m_nTotalPoints);
            }
            catch (Exception aex)
            {
                // Any exception is only written to debug output and then swallowed, so the chart
                // keeps whatever was last bound.
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(aex.Message.ToString());
            }
        }

        /// <summary></summary>
        private delegate void UpdateDataDelegate(Gigasoft.ProEssentials.Pesgo pesgo, int iNElems, ContourData eContourData);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// If not overriden, it will create a viewable/useable Full Spectrum Heatmap
        /// </summary>
        public override void CreateChart(SpectrumType eSpectrumType, ContourData eTypeOfData)
        {
            // The base builds the chart first, and the settings below change it afterwards.
            base.CreateChart(eSpectrumType, eTypeOfData);

            m_pesgo.PeGrid.Configure.AutoMinMaxPadding = 0;
            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.Heatmap_Realtime:
                case SpectrumType.Heatmap_History:
                    // FullSpectrum and both heatmap types use the full start to end span.
                    // RoiSpectrum uses the ROI bounds. Any other type keeps the base's X scaling.
                    pecommon.SetXScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);
                    break;
                case SpectrumType.RoiSpectrum:
                    pecommon.SetXScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_RoiStartFrequency, CalvaTro.DataGlobals.SpectrumTrace_RoiEndFrequency);
                    break;
            }

            // ok, now update the bottom-left and bottom-right texts where we show X-axis bounds
            string strLeft = "Start: " + string.Format("{0:#.#} MHz", (CalvaTro.DataGlobals.SpectrumTrace_StartFrequency / 1000000.0));
            // The labels use the full-span start and end for every spectrum type. For example,
            // 915500000 Hz becomes "915.5 MHz".
            string strRight = "Stop: " + string.Format("{0:#.#} MHz", (CalvaTro.DataGlobals.SpectrumTrace_EndFrequency / 1000000.0));
            m_pesgo.PeString.MultiBottomTitles[0] = strLeft + "||" + strRight;
            m_pesgo.PeString.MultiBottomTitles[1] = " ";

            // we do not show a legend for FullSpectrumHeatmap, but we show an empty box:
            if (eSpectrumType == SpectrumType.FullSpectrum)
            {
                // Only for FullSpectrum: the table has one row and six columns, an empty first
                // cell, an empty text cell 25 wide, and it is placed at the bottom axis scale on
                // the right of the data area.
                m_pesgo.PeAnnotation.Table.Working = 0;
                m_pesgo.PeAnnotation.Table.Rows = 1;
                m_pesgo.PeAnnotation.Table.Columns = 6;
                m_pesgo.PeAnnotation.Table.Type[0, 0] = Gigasoft.ProEssentials.Enums.LegendAnnotationType.Empty; // empty column at left, to match bottom legend that is left-justified text
                m_pesgo.PeAnnotation.Table.Color[0, 0] = System.Drawing.Color.FromArgb(73, 88, 108);
                m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
                m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
                m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;
                m_pesgo.PeAnnotation.Table.Show = true;
                m_pesgo.PeAnnotation.Table.Location = Gigasoft.ProEssentials.Enums.SGraphTALocation.AxisScaleBottom;
                m_pesgo.PeAnnotation.Table.AxisLocation = Gigasoft.ProEssentials.Enums.SGraphTAAxisLocation.DataAreaRight;
                m_pesgo.PeAnnotation.Table.BackColor = System.Drawing.Color.FromArgb(73, 88, 108);
                m_pesgo.PeAnnotation.Table.Border = Gigasoft.ProEssentials.Enums.TABorder.ThinLine;
            }

            //-------------------------------------------------------------------------
            PrepareData(ContourData.InitialHeatMap);
        }
    }
}
