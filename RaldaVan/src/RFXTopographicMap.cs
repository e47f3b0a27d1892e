/*
 * Drives a ProEssentials scientific graph as a signal-level heatmap: columns are frequency bins,
 * rows are level steps, and each cell holds an intensity capped at 63. Each Update method first
 * compares the requested element count with the chart's point count and, on a mismatch, rebuilds
 * the chart through CreateChart, which zeroes the Y buffer. It then fills the shared MyXData,
 * MyYData and MyZData buffers row-major (index = row × columns + column) and hands them to the
 * chart, either through Api.PEvset or through the Z grid. Y values accumulate across calls,
 * because each spectrum adds a peaked bump at the row its level maps to. Exceptions inside the
 * Update methods and inside CreateChart's buffer fill are logged rather than thrown.
 */
namespace RaldaVan {
    using CalvaTro;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Works on the base class buffers and counters (MyXData, MyYData, MyZData, CountTargetRows,
    /// CountTargetCols, m_nTotalPoints). Each method that writes those buffers uses the same
    /// row-major layout.
    /// </summary>
    public class RFXTopographicMap : BasicHeatmapRFX
    {
        /// <summary>
        /// Passes a medium default font size to the base and forwards the suggested column and row
        /// counts unchanged.
        /// </summary>
        public RFXTopographicMap(Pesgo pesgo, string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows) : base(pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium, iSuggestedNCols, iSuggestedNRows)
        {
        }

        /// <summary>
        /// A string property equal to "&lt;empty&gt;" (compared ignoring case), or an integer
        /// property equal to PROP_NOT_SPECIFIED_INTEGER, leaves the current title, subtitle, axis
        /// label, point count or subset count as it is. Any other value overwrites it. All
        /// assignments happen before the chart is cleared and rebuilt as an initial heatmap for the
        /// given spectrum type.
        /// </summary>
        public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
        {
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                this.m_strTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                this.m_strSubTitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                this.XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                this.YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                this.NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                this.NSubsets = props.PropNSubsets;
            }
            this.ClearoutDefaultData(0, 0);
            this.CreateChart(eSpectrumType, ContourData.InitialHeatMap);
        }

        /// <summary>
        /// Fills X with each column's frequency and Z with the row number for every row up to
        /// CountTargetRows. X comes from BinToHz_I of the column index, the chart's point count and
        /// the start and end frequencies. The Update callers set that point count to iNBuckets
        /// beforehand, so both counts agree.
        /// </summary>
        public void PrepareXZData_I(int iNBuckets, long ai64StartFreqHz, long ai64EndFreqHz)
        {
            // The column count must be set first, because the index stride below depends on it.
            base.CountTargetCols = iNBuckets;
            int num = 0;
            for (int i = 0; i < base.CountTargetRows; i++)
            {
                num = 0;
                for (int j = 0; j < base.CountTargetCols; j++)
                {
                    // num restarts at each row and tracks j, so index is row × columns + column.
                    // For example, with 4 columns, row 2 column 1 lands at index 9.
                    int index = num + (i * base.CountTargetCols);
                    base.MyXData[index] = (float) Helpers.BinToHz_I(j, this.m_pesgo.PeData.Points, (double) ai64StartFreqHz, (double) ai64EndFreqHz);
                    // Z holds the row number starting at 1, so row 0 is stored as 1.
                    base.MyZData[index] = i + 1;
                    num++;
                }
            }
        }

        /// <summary>
        /// Uses the same layout as the other overload, but each column's X is taken straight from
        /// ai64FreqsHZ (converted from long to float). The array therefore needs at least iNBuckets
        /// entries.
        /// </summary>
        public void PrepareXZData_I(int iNBuckets, long[] ai64FreqsHZ)
        {
            base.CountTargetCols = iNBuckets;
            int num = 0;
            for (int i = 0; i < base.CountTargetRows; i++)
            {
                num = 0;
                for (int j = 0; j < base.CountTargetCols; j++)
                {
                    int index = num + (i * base.CountTargetCols);
                    base.MyXData[index] = ai64FreqsHZ[j];
                    base.MyZData[index] = i + 1;
                    num++;
                }
            }
        }

        /// <summary>
        /// Adds one spectrum to the accumulated Y grid. MyYData is not reset here, so values build
        /// up from call to call, and only CreateChart zeroes them.
        /// </summary>
        private void PrepareYData_I(float[] afRowOfRawData_dBm, int iNBuckets)
        {
            int num = 0;
            base.CountTargetCols = iNBuckets;
            WhichAppIsRunning thisApp = DataGlobals.ThisApp;
            // Outside the four RFMaryland app variants, every positive cell first loses 2, so
            // levels that stop recurring fade over later calls. In those four variants, cells only
            // grow until they reach the cap.
            if (((thisApp != WhichAppIsRunning.RFMaryland2015) && (thisApp != WhichAppIsRunning.RFMaryland2018)) && ((thisApp != WhichAppIsRunning.RFMaryland_IW) && (thisApp != WhichAppIsRunning.RFMaryland2016)))
            {
                for (int i = 0; i < base.CountTargetRows; i++)
                {
                    num = 0;
                    for (int j = 0; j < base.CountTargetCols; j++)
                    {
                        int index = num + (i * base.CountTargetCols);
                        if (base.MyYData[index] > 0f)
                        {
                            base.MyYData[index] -= 2f;
                        }
                        num++;
                    }
                }
            }
            num = 0;
            int num4 = 0;
            // For each column k, the dBm value is truncated to int and mapped to a row by
            // SignalStrength_DbmToRaw_IW1800. A result at or past the last row is clamped to the
            // last row.
            for (int k = 0; k < base.CountTargetCols; k++)
            {
                num4 = Helpers.SignalStrength_DbmToRaw_IW1800((int) afRowOfRawData_dBm[k]);
                if (num4 >= base.CountTargetRows)
                {
                    num4 = base.CountTargetRows - 1;
                }
                // The hit row gains 8, and rows one, two and three steps away gain 6, 4 and 2,
                // with every touched cell capped at 63. Example: a level mapped to row 5, with all
                // cells at zero, gives rows 2 to 8 the values 2, 4, 6, 8, 6, 4, 2; a cell already
                // at 60 that gains 8 ends at 63.
                int index = num + (num4 * base.CountTargetCols);
                base.MyYData[index] += 8f;
                if (base.MyYData[index] > 63f)
                {
                    base.MyYData[index] = 63f;
                }
                // A lower neighbour is touched only when its row index is above zero, so row 0
                // receives only direct hits. Upper neighbours stop at the last row.
                if ((num4 - 1) > 0)
                {
                    index = num + ((num4 - 1) * base.CountTargetCols);
                    base.MyYData[index] += 6f;
                    if (base.MyYData[index] > 63f)
                    {
                        base.MyYData[index] = 63f;
                    }
                }
                if ((num4 - 2) > 0)
                {
                    index = num + ((num4 - 2) * base.CountTargetCols);
                    base.MyYData[index] += 4f;
                    if (base.MyYData[index] > 63f)
                    {
                        base.MyYData[index] = 63f;
                    }
                }
                if ((num4 - 3) > 0)
                {
                    index = num + ((num4 - 3) * base.CountTargetCols);
                    base.MyYData[index] += 2f;
                    if (base.MyYData[index] > 63f)
                    {
                        base.MyYData[index] = 63f;
                    }
                }
                if ((num4 + 1) < base.CountTargetRows)
                {
                    index = num + ((num4 + 1) * base.CountTargetCols);
                    base.MyYData[index] += 6f;
                    if (base.MyYData[index] > 63f)
                    {
                        base.MyYData[index] = 63f;
                    }
                }
                if ((num4 + 2) < base.CountTargetRows)
                {
                    index = num + ((num4 + 2) * base.CountTargetCols);
                    base.MyYData[index] += 4f;
                    if (base.MyYData[index] > 63f)
                    {
                        base.MyYData[index] = 63f;
                    }
                }
                if ((num4 + 3) < base.CountTargetRows)
                {
                    index = num + ((num4 + 3) * base.CountTargetCols);
                    base.MyYData[index] += 2f;
                    if (base.MyYData[index] > 63f)
                    {
                        base.MyYData[index] = 63f;
                    }
                }
                num++;
            }
        }

        /// <summary>
        /// Refreshes only the frequency (X) and row (Z) arrays, leaving the accumulated Y values
        /// alone. Nothing happens once the passed graph control is disposed.
        /// </summary>
        public void UpdateDataXZ(Pesgo pesgo, int iNElems, long ai64StartFreqHz, long ai64EndFreqHz)
        {
            if (!pesgo.IsDisposed)
            {
                try
                {
                    // A changed element count resizes the chart and rebuilds it as a full-spectrum
                    // heatmap, which also zeroes Y. This comes before the buffers are prepared, so
                    // the stride and BinToHz_I both see the new count.
                    if (iNElems != this.m_pesgo.PeData.Points)
                    {
                        this.m_pesgo.PeData.Points = iNElems;
                        this.CreateChart(SpectrumType.FullSpectrum, ContourData.InitialHeatMap);
                    }
                    this.PrepareXZData_I(iNElems, ai64StartFreqHz, ai64EndFreqHz);
                    Api.PEvset(pesgo.PeSpecial.HObject, 0x857, base.MyXData, base.m_nTotalPoints);
                    Api.PEvset(pesgo.PeSpecial.HObject, 0x85c, base.MyZData, base.m_nTotalPoints);
                }
                catch (Exception exception)
                {
                    // Errors are only logged, so the chart keeps whatever state it had reached
                    // before the failure.
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Same steps as the other overload, but with explicit per-column frequencies instead of a
        /// start and end.
        /// </summary>
        public void UpdateDataXZ(Pesgo pesgo, int iNElems, long[] ai64FreqsHZ)
        {
            if (!pesgo.IsDisposed)
            {
                try
                {
                    if (iNElems != this.m_pesgo.PeData.Points)
                    {
                        this.m_pesgo.PeData.Points = iNElems;
                        this.CreateChart(SpectrumType.FullSpectrum, ContourData.InitialHeatMap);
                    }
                    this.PrepareXZData_I(iNElems, ai64FreqsHZ);
                    Api.PEvset(pesgo.PeSpecial.HObject, 0x857, base.MyXData, base.m_nTotalPoints);
                    Api.PEvset(pesgo.PeSpecial.HObject, 0x85c, base.MyZData, base.m_nTotalPoints);
                }
                catch (Exception exception)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Adds one spectrum to the Y grid and writes it into the chart's Z matrix cell by cell,
        /// with subset as row and point as column, instead of through PEvset. The X and Z buffers
        /// are not refreshed here.
        /// </summary>
        public void UpdateDataY(Pesgo pesgo, float[] afOutput_dBm, int iNElems)
        {
            if (!pesgo.IsDisposed)
            {
                try
                {
                    if (iNElems != this.m_pesgo.PeData.Points)
                    {
                        this.m_pesgo.PeData.Points = iNElems;
                        this.CreateChart(SpectrumType.FullSpectrum, ContourData.InitialHeatMap);
                    }
                    this.PrepareYData_I(afOutput_dBm, iNElems);
                    int num = 0;
                    // The flat walk over MyYData needs the buffer stride to equal the point count.
                    // That holds because the resize check sets Points to iNElems and
                    // PrepareYData_I sets the column count to the same value.
                    for (int i = 0; i < this.m_pesgo.PeData.Subsets; i++)
                    {
                        for (int j = 0; j < this.m_pesgo.PeData.Points; j++)
                        {
                            // MyYData is read in the same row-major order it was built in.
                            this.m_pesgo.PeData.Z[i, j] = base.MyYData[num++];
                        }
                    }
                }
                catch (Exception exception)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Performs a full refresh: frequencies and row numbers are rebuilt, the spectrum is added
        /// to the accumulated Y grid, and all three buffers are sent, with Y going to property
        /// 0xb54.
        /// </summary>
        public void UpdateData(Pesgo pesgo, float[] afOutput_dBm, int iNElems, long ai64StartFreqHz, long ai64EndFreqHz)
        {
            if (!pesgo.IsDisposed)
            {
                try
                {
                    if (iNElems != this.m_pesgo.PeData.Points)
                    {
                        this.m_pesgo.PeData.Points = iNElems;
                        this.CreateChart(SpectrumType.FullSpectrum, ContourData.InitialHeatMap);
                    }
                    this.PrepareXZData_I(iNElems, ai64StartFreqHz, ai64EndFreqHz);
                    this.PrepareYData_I(afOutput_dBm, iNElems);
                    Api.PEvset(pesgo.PeSpecial.HObject, 0x857, base.MyXData, base.m_nTotalPoints);
                    Api.PEvset(pesgo.PeSpecial.HObject, 0xb54, base.MyYData, base.m_nTotalPoints);
                    Api.PEvset(pesgo.PeSpecial.HObject, 0x85c, base.MyZData, base.m_nTotalPoints);
                }
                catch (Exception exception)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// After the base build, sets the X axis range from the global trace frequencies according
        /// to the spectrum type. Types not listed in the switch keep the base scaling.
        /// </summary>
        public override void CreateChart(SpectrumType eSpectrumType, ContourData eTypeOfData)
        {
            base.CreateChart(eSpectrumType, eTypeOfData);
            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.Heatmap_Realtime:
                case SpectrumType.Heatmap_History:
                    this.pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    break;

                case SpectrumType.RoiSpectrum:
                    this.pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_RoiStartFrequency, DataGlobals.SpectrumTrace_RoiEndFrequency);
                    break;
            }
            // The captions show the span of the axis set above, the ROI span for ROI charts.
            // Example: 433920000 Hz gives "Start: 433.9 MHz".
            bool bRoi = eSpectrumType == SpectrumType.RoiSpectrum;
            string str = "Start: " + string.Format("{0:#.#} MHz", (bRoi ? DataGlobals.SpectrumTrace_RoiStartFrequency : DataGlobals.SpectrumTrace_StartFrequency) / 1000000.0);
            string str2 = "Stop: " + string.Format("{0:#.#} MHz", (bRoi ? DataGlobals.SpectrumTrace_RoiEndFrequency : DataGlobals.SpectrumTrace_EndFrequency) / 1000000.0);
            this.m_pesgo.PeString.MultiBottomTitles[0] = str + "||" + str2;
            this.m_pesgo.PeString.MultiBottomTitles[1] = " ";
            // Only full-spectrum charts get the annotation table: one row and six columns, shown
            // top-right inside the axis, with the table background and first cell in the same
            // colour.
            if (eSpectrumType == SpectrumType.FullSpectrum)
            {
                this.m_pesgo.PeAnnotation.Table.Working = 0;
                this.m_pesgo.PeAnnotation.Table.Rows = 1;
                this.m_pesgo.PeAnnotation.Table.Columns = 6;
                this.m_pesgo.PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.None;
                this.m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(0x49, 0x58, 0x6c);
                this.m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
                this.m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
                this.m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 0x19;
                this.m_pesgo.PeAnnotation.Table.Show = true;
                this.m_pesgo.PeAnnotation.Table.Location = SGraphTALocation.InsideAxis;
                this.m_pesgo.PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.TopRight;
                this.m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb(0x49, 0x58, 0x6c);
                this.m_pesgo.PeAnnotation.Table.Border = TABorder.SingleLine;
            }
            try
            {
                // Resets the buffers for the current Subsets × Points grid: Y to zero, Z to row +
                // 1, and X from the full trace start and end frequencies, even for ROI charts.
                // Only rows below 250 and columns below MAX_COLS are visited, and num advances
                // only for cells inside the grid, so entries are packed with a stride of Points.
                // For example, 3 subsets × 4 points fill indices 0 to 11.
                int num = 0;
                for (int i = 0; i < 250; i++)
                {
                    for (int j = 0; j < BasicHeatmapRFX.MAX_COLS; j++)
                    {
                        if (((i >= 0) && (i < this.m_pesgo.PeData.Subsets)) && ((j >= 0) && (j < this.m_pesgo.PeData.Points)))
                        {
                            base.MyXData[num] = (float) Helpers.BinToHz_I(j, this.m_pesgo.PeData.Points, (double) DataGlobals.SpectrumTrace_StartFrequency, (double) DataGlobals.SpectrumTrace_EndFrequency);
                            base.MyZData[num] = i + 1;
                            base.MyYData[num] = 0f;
                            num++;
                        }
                    }
                }
                // All three buffers are sent, so the chart starts from an empty heatmap with
                // matching coordinates.
                Api.PEvset(this.m_pesgo.PeSpecial.HObject, 0x857, base.MyXData, base.m_nTotalPoints);
                Api.PEvset(this.m_pesgo.PeSpecial.HObject, 0xb54, base.MyYData, base.m_nTotalPoints);
                Api.PEvset(this.m_pesgo.PeSpecial.HObject, 0x85c, base.MyZData, base.m_nTotalPoints);
            }
            catch (Exception exception)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exception.Message.ToString());
            }
        }

        /// <summary>
        /// Its parameter list matches UpdateDataY.
        /// </summary>
        private delegate void UpdateDataDelegate(Pesgo pesgo, float[] afRowOfRawData_dBm, int iNElems);
    }
}
