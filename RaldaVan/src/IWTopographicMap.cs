/*
 * Builds a topographic-style heatmap: each new scan adds intensity around the row that matches
 * each bin's signal level, while all stored intensity fades by 2 on every update. CreateChart
 * configures the chart and binds a zero-filled grid. UpdateData then rebuilds the X and Z layout
 * with PrepareXZData_I and adds to Y with PrepareYData_I. That order matters because the first
 * sets CountTargetCols and the second reads it. The three arrays are then written into the
 * control. Cells are stored by row at index row * CountTargetCols + column, and each value is
 * capped at 63.
 */
namespace RaldaVan
{
    using System;
    using System.Windows.Forms;
    using Gigasoft.ProEssentials;

    /// <summary>
    /// Topographic Map spectrogram
    /// </summary>
    public class IWTopographicMap : BasicHeatmapIW
    {
        /// <summary>
        /// The same ProEssentials property ids as the contour map, used together with one length.
        /// </summary>
        private const int PEP_faXPoints = 2135;
        private const int PEP_faDataGrid = 2900;
        private const int PEP_faYDataZSubset = 2140;

        //------------------------------------------------------------------------------------
        public IWTopographicMap(Gigasoft.ProEssentials.Pesgo pesgo, string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows)
            : base(pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium, iSuggestedNCols, iSuggestedNRows)
        {
        }

        /// <summary></summary>
        public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
        {
            // A string equal to "<empty>", in any letter case, keeps the current value. An integer
            // equal to PROP_NOT_SPECIFIED_INTEGER does the same.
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

            if (props.PropNDataPoints != CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NDataPoints = props.PropNDataPoints;
            }

            if (props.PropNSubsets != CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NSubsets = props.PropNSubsets;
            }

            // The rebuild binds a zero-filled grid, so any intensity built up before is cleared.
            CreateChart(eSpectrumType, ContourData.InitialHeatMap);
        }

        
        /// <summary></summary>
        public void PrepareXZData_I(int iNBuckets)
        {
            // Sets the shared column count that PrepareYData_I also uses as the row stride. k
            // always equals jj here, so row 3, column 5 with 100 columns lands at index 305.
            CountTargetCols = iNBuckets;
            int k = 0;
            for (int ii = 0; ii < CountTargetRows; ++ii)
            {
                k = 0;
                for (int jj = 0; jj < CountTargetCols; ++jj)
                {
                    int ix = k + (ii * CountTargetCols);
                    // The frequency uses PeData.Points as the bin count, not iNBuckets. UpdateData
                    // makes the two equal before it calls this.
                    MyXData[ix] = (float)CalvaTro.Helpers.BinToHz_I(jj, m_pesgo.PeData.Points, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);
                    MyZData[ix] = ii + 1;
                    ++k;
                }
            }
        }

        /// <summary></summary>
        private void PrepareYData_I(float[] afRowOfRawData_dBm, int iNBuckets)
        {   // params:
            //  iNBuckets: should show the number you would get from SuggestedCountTargetCols,
            //      but could be less than what we already do in the middleware

            CountTargetCols = iNBuckets;

            int k = 0;

            // Dim

            // shift all values down
            for (int ii = 0; ii < CountTargetRows; ++ii)
            {
                // Fading: each positive cell loses 2 per call, so a cell at 8 with no new hits
                // reaches 0 after four updates.
                k = 0;
                for (int jj = 0; jj < CountTargetCols; ++jj)
                {
                    int ix = k + (ii * CountTargetCols);
                    if (MyYData[ix] > 0)
                    {
                        MyYData[ix] -= 2;
                    }
                    ++k;
                }
            }

            k = 0;
            int nRaw = 0;
            int n1 = 0, n2 = 0, n3 = 0, n4 = 0, n5 = 0, n6 = 0, n7 = 0;
            // convert new data
            for (int jj = 0; jj < CountTargetCols; ++jj)
            {   // compute the row where the data should fall
                // The dBm value, truncated to int, is mapped to a row index. A result past the top
                // is pulled down to the last row.
                nRaw = CalvaTro.Helpers.SignalStrength_DbmToRaw_IW1800((int)afRowOfRawData_dBm[jj]);
                if (nRaw >= CountTargetRows)
                {
                    nRaw = CountTargetRows - 1;
                }

                // Weights are 8 at the centre row and 6, 4 and 2 at one, two and three rows away,
                // the same on both sides.
                n1 = 8;
                n2 = 6;
                n3 = 4;
                n4 = 2;
                n5 = n2;
                n6 = n3;
                n7 = n4;
                int ix = 0;
                // full intensity
                ix = k + (nRaw * CountTargetCols);
                // Every addition is capped at 63, so repeated hits saturate at 63 and do not grow.
                MyYData[ix] += n1;
                if (MyYData[ix] > 63)
                {
                    MyYData[ix] = 63;
                }
                // 1 unit away has 3/4 intensity
                if (nRaw - 1 > 0)
                {
                    // The downward spread reaches only rows 1 and up, so row 0 gets intensity only
                    // as a centre row. The upward spread reaches the last row.
                    ix = k + ((nRaw - 1) * CountTargetCols);
                    MyYData[ix] += n2;
                    if (MyYData[ix] > 63)
                    {
                        MyYData[ix] = 63;
                    }
                }
                // 2 units away has 1/2 intensity
                if (nRaw - 2 > 0)
                {
                    ix = k + ((nRaw - 2) * CountTargetCols);
                    MyYData[ix] += n3;
                    if (MyYData[ix] > 63)
                    {
                        MyYData[ix] = 63;
                    }
                }
                // 3 units away has 1/4 intensity
                if (nRaw - 3 > 0)
                {
                    ix = k + ((nRaw - 3) * CountTargetCols);
                    MyYData[ix] += n4;
                    if (MyYData[ix] > 63)
                    {
                        MyYData[ix] = 63;
                    }
                }
                // 1 unit up has 3/4 intensity
                if (nRaw + 1 < CountTargetRows)
                {
                    // The upward spread stops at CountTargetRows - 1, so it never indexes past the
                    // grid.
                    ix = k + ((nRaw + 1) * CountTargetCols);
                    MyYData[ix] += n5;
                    if (MyYData[ix] > 63)
                    {
                        MyYData[ix] = 63;
                    }
                }
                // 2 units up has 1/2 intensity
                if (nRaw + 2 < CountTargetRows)
                {
                    ix = k + ((nRaw + 2) * CountTargetCols);
                    MyYData[ix] += n6;
                    if (MyYData[ix] > 63)
                    {
                        MyYData[ix] = 63;
                    }
                }
                // 3 units up has 1/4 intensity
                if (nRaw + 3 < CountTargetRows)
                {
                    ix = k + ((nRaw + 3) * CountTargetCols);
                    MyYData[ix] += n7;
                    if (MyYData[ix] > 63)
                    {
                        MyYData[ix] = 63;
                    }
                }
                // k advances with jj, so each bin writes into its own column.
                ++k;
            }

            return;
        }

        /// <summary></summary>
        public void UpdateData(Gigasoft.ProEssentials.Pesgo pesgo, float[] afRowOfRawData_dBm, int iNElems)
        {
            // A disposed control is left alone.
            if (pesgo.IsDisposed)
            {
                return;
            }

            try
            {
                // A new point count rebuilds the chart, and that binds zeros, so all accumulated
                // intensity is reset before this scan is added.
                if (iNElems != m_pesgo.PeData.Points)
                {
                    m_pesgo.PeData.Points = iNElems;
                    CreateChart(SpectrumType.FullSpectrum, ContourData.InitialHeatMap);
                }

                PrepareXZData_I(iNElems); // call this first, to set the value for CountTargetCols
                PrepareYData_I(afRowOfRawData_dBm, iNElems); // this uses the value for CountTargetCols

                // it's time to bind our values:

                Api.PEvset(pesgo.PeSpecial.HObject, PEP_faXPoints, MyXData, m_nTotalPoints);
                // All three arrays are sent with the same length, m_nTotalPoints.
                Api.PEvset(pesgo.PeSpecial.HObject, PEP_faDataGrid, MyYData, m_nTotalPoints);
                Api.PEvset(pesgo.PeSpecial.HObject, PEP_faYDataZSubset, MyZData, m_nTotalPoints);
            }
            catch (Exception aex)
            {
                // Any exception is written to debug output and swallowed. What was last bound
                // stays on screen.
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

            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.Heatmap_Realtime:
                case SpectrumType.Heatmap_History:
                    // The X range is fixed to the full span, or to the ROI span for RoiSpectrum.
                    // Other types keep the base's scaling.
                    pecommon.SetXScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);
                    break;
                case SpectrumType.RoiSpectrum:
                    pecommon.SetXScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_RoiStartFrequency, CalvaTro.DataGlobals.SpectrumTrace_RoiEndFrequency);
                    break;
            }

            // ok, now update the bottom-left and bottom-right texts where we show X-axis bounds
            bool bRoi = eSpectrumType == SpectrumType.RoiSpectrum;
            // The labels follow the same span as the X scaling. For example, an ROI start of
            // 2412000000 Hz reads "Start: 2412 MHz".
            string strLeft = "Start: " + string.Format("{0:#.#} MHz", ((bRoi ? CalvaTro.DataGlobals.SpectrumTrace_RoiStartFrequency : CalvaTro.DataGlobals.SpectrumTrace_StartFrequency) / 1000000.0));
            string strRight = "Stop: " + string.Format("{0:#.#} MHz", ((bRoi ? CalvaTro.DataGlobals.SpectrumTrace_RoiEndFrequency : CalvaTro.DataGlobals.SpectrumTrace_EndFrequency) / 1000000.0));
            m_pesgo.PeString.MultiBottomTitles[0] = strLeft + "||" + strRight;
            m_pesgo.PeString.MultiBottomTitles[1] = " ";

            // we do not show a legend for FullSpectrumHeatmap, but we show an empty box:
            if (eSpectrumType == SpectrumType.FullSpectrum)
            {
                // Only for FullSpectrum: a one-row, six-column table with an empty first cell,
                // placed at the bottom axis scale on the right of the data area.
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
            try
            {
                // Seeds every cell inside Subsets by Points, up to 250 rows and MAX_COLS columns.
                // X is the bin frequency, Z is the 1-based row, and Y is zero. Cells are packed at
                // kk * Points + jj, which matches PrepareXZData_I when CountTargetCols equals
                // Points.
                int ix = 0;
                for (int kk = 0; kk < 250; ++kk)
                {
                    for (int jj = 0; jj < BasicHeatmapIW.MAX_COLS; ++jj)
                    {
                        if (kk >= 0 && kk < m_pesgo.PeData.Subsets && jj >= 0 && jj < m_pesgo.PeData.Points)
                        {
                            MyXData[ix] = (float)CalvaTro.Helpers.BinToHz_I(jj, m_pesgo.PeData.Points, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);
                            MyZData[ix] = kk + 1;
                            MyYData[ix] = 0; // seed with zeros
                            ++ix;
                        }
                    }
                }

                // it's time to bind our values:
                Api.PEvset(m_pesgo.PeSpecial.HObject, PEP_faXPoints, MyXData, m_nTotalPoints);
                // The zeroed arrays are bound right away, so the chart shows an empty grid until
                // the first UpdateData.
                Api.PEvset(m_pesgo.PeSpecial.HObject, PEP_faDataGrid, MyYData, m_nTotalPoints);
                Api.PEvset(m_pesgo.PeSpecial.HObject, PEP_faYDataZSubset, MyZData, m_nTotalPoints);
            }
            catch (Exception aex)
            {
                // Any exception is only logged, so the chart keeps the base setup without the
                // seeded data.
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(aex.Message.ToString());
            }
        }
    }
}
