/*
 * Keeps a scrolling spectrum heatmap on a ProEssentials Pesgo chart. Each new scan of dBm values
 * goes into a circular history. Every stored row is rescaled to a 0–63 level, and flat X
 * (frequency), Y (level) and Z (row number) arrays are pushed to the chart. CreateChart sets up
 * scaling and titles, then seeds X/Z at RFX_HEATMAP_NCOLS columns and refills the history with 250
 * rows at -115 dBm. Any call that recreates the chart therefore starts the history over, and that
 * includes a bucket-count change inside the Update methods. RefreshData reapplies the current
 * slider scaling to the stored rows without adding a scan.
 */
using System;




using System.Drawing;



using System.Windows.Forms;


using Gigasoft.ProEssentials;

using CalvaTro;


namespace RaldaVan
{
    /// <summary>
    /// Heatmap chart whose state lives in base-class buffers: MyXData, MyYData and MyZData, the
    /// CircQData history, and CountTargetCols/CountTargetRows. Every method here fills the buffers
    /// row-major, so row z occupies indices z*CountTargetCols through (z+1)*CountTargetCols-1.
    /// </summary>
    public class RFXContourMap : BasicHeatmapRFX
    {   
        /// <summary>
        /// This is the column count used to seed the history. Each row is scaled and copied at the
        /// chart's current column count.
        /// </summary>
        public static int RFX_HEATMAP_NCOLS = 111;

        /// <summary>
        /// Forwards every argument to the heatmap base and fixes the font size at Medium.
        /// </summary>
        public RFXContourMap ( Pesgo pesgo, string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows ) : base( pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium, iSuggestedNCols, iSuggestedNRows )
        {

        }

        /// <summary>
        /// Exposes the history queue that PrepareYData_I appends to and RefreshData reads.
        /// </summary>
        public CalvaTro.CircQ GetCircQData ( )
        {
            return CircQData;
        }

        public virtual void Recreate ( SpectrumType eSpectrumType, InitialProperties props )
        {

            // Each string property replaces the current value only when it isn't the literal
            // "<empty>", compared case-insensitively; otherwise the existing title or label stays.
            if ( false == props.PropChartTitle.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase ) )
            {
                m_strTitle = props.PropChartTitle;
            }       

            if ( false == props.PropChartSubtitle.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase ) )
            {
                m_strSubTitle = props.PropChartSubtitle;
            }

            if ( false == props.PropXAxisLabel.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase ) )
            {
                XAxisLabel = props.PropXAxisLabel;
            }

            if ( false == props.PropYAxisLabel.Equals ( "<empty>", StringComparison.OrdinalIgnoreCase ) )
            {
                YAxisLabel = props.PropYAxisLabel;
            }

            // Numeric properties use PROP_NOT_SPECIFIED_INTEGER the same way, so NDataPoints and
            // NSubsets keep their values unless one is given.
            if ( props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
            {
                NDataPoints = props.PropNDataPoints;
            }

            if ( props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
            {
                NSubsets = props.PropNSubsets;
            }

            // Default data is cleared first. CreateChart then reseeds the arrays and the 250-row
            // history, so the displayed history starts over.
            ClearoutDefaultData ( 0, 0 );

            CreateChart ( eSpectrumType, RaldaVan.ContourData.InitialHeatMap );
        }

        public void UpdateGridCoordTimestampAnnotation ( Pesgo pesgo, int iTimeIntervalPerScan )
        {
            double fChartXPos = 0d;
            double fChartYPos = 0d;

            // The last mouse position is converted to graph units; only the Y value is used, as a
            // row number into the history.
            ConvertCoordinates_PixelToGraph ( pesgo.PeUserInterface.Cursor.LastMouseMove, ref fChartXPos, ref fChartYPos );

            // Elapsed time is (FirstScanHeatMap + truncated row) × seconds per scan. For example,
            // FirstScanHeatMap 10, fChartYPos 4.7 and an interval of 2 give (10 + 4) × 2 = 28
            // seconds, shown as "28 secs".
            TimeSpan t = TimeSpan.FromSeconds ( ( DataGlobals.FirstScanHeatMap + ( int )fChartYPos ) * iTimeIntervalPerScan );

            string sTime = "";

            // The largest nonzero unit picks the format, and a zero duration yields an empty
            // annotation. Hours is the TimeSpan component, which excludes whole days.
            if ( t.Hours > 0 )
            {
                sTime = string.Format ( "{0:##} hrs, {1:##} mins, {2:##} secs", t.Hours, t.Minutes, t.Seconds );
            }
            else if ( t.Minutes > 0 )
            {
                sTime = string.Format ( "{0:##} mins, {1:##} secs", t.Minutes, t.Seconds );
            }
            else if ( t.Seconds > 0 )
            {
                sTime = string.Format ( "{0:##} secs", t.Seconds );
            }
            else
            {
                sTime = "";
            }           

            string sGridCoordText = sTime;

            // A new Annotations wrapper is built on the passed chart on each call to write the
            // grid-coordinate text.
            Annotations Annot = new Annotations ( pesgo );

            Annot.UpdateGridCoordinates ( sGridCoordText );
        }

        // Function used to convert pixel coordinates to graph coordinates.
        public void ConvertCoordinates_PixelToGraph ( System.Drawing.Point mousePt, ref double fChartXPos, ref double fChartYPos )
        {
            fChartXPos = 0;
            fChartYPos = 0;

            int iXPos = (int)mousePt.X;
            int iYPos = (int)mousePt.Y;
            int iZPos = 0;

            int iMouseX = iXPos;
            int iMouseY = iYPos;

            // The conversion runs against this instance's m_pesgo, with the leading ref argument
            // at 0. Because it works on copies of the pixel values, mousePt itself is left
            // unchanged.
            m_pesgo.PeFunction.ConvPixelToGraph (
                ref iZPos,
                ref iMouseX,
                ref iMouseY, //The pixel position to convert to graph coordinates
                ref fChartXPos, //The converted pixel X position in the graph coordinates
                ref fChartYPos, //The converted pixel Y position in the graph coordinates
                false, //bPreserveXY - the pair-wise integrity of the XY coordinates
                false, //bNoLimitToXScaling - when converting points outside the graph, limit to Min and Max in XScaling
                false ); //bConsiderPie
        }

        /// <summary>
        /// Turns dBm readings into levels 0–63. Each value is truncated to int, mapped through
        /// SignalStrength_DbmToRaw_WithBaseline, multiplied by 2.55 and by the slider factor, then
        /// divided by 4. For example, a raw value of 100 with factor 1 gives 100 × 2.55 / 4 =
        /// 63.75, clamped to 63. Only the first iPointsPerScan entries are written; the rest of
        /// afScaledRow keeps what the caller put there.
        /// </summary>
        public void ScaleYDataF ( float[] afScanRow_dBm, ref float[] afScaledRow, int iPointsPerScan )
        {
            double ampl = 0;

            for ( int i = 0; i < iPointsPerScan; i++ )
            {
                ampl = Helpers.SignalStrength_DbmToRaw_WithBaseline ( (int)afScanRow_dBm[i] );
                ampl *= 2.55;
                ampl *= m_fHeatmapSliderScalingFactor;

                afScaledRow[i] = (float)ampl / 4.0f;

                // Clamping keeps every level within 0–63 whatever the slider factor or baseline
                // produce.
                if ( afScaledRow[i] < 0 )
                    afScaledRow[i] = 0;
                else if ( afScaledRow[i] > 63 )
                    afScaledRow[i] = 63;
            }
        }


        /// <summary>
        /// Gives every history row the same per-column frequencies, taken from BinToHz_I across the
        /// start–end span. It also sets CountTargetCols to iNBuckets, which RefreshData later
        /// relies on.
        /// </summary>
        public void PrepareXZData_I ( int iNBuckets, Int64 ai64StartFreqHz, Int64 ai64EndFreqHz )
        {            
            CountTargetCols = iNBuckets;

            int iUpdateX = 0;

            for ( int z = 0; z < CountTargetRows; z++ )
            {
                iUpdateX = 0;

                for ( int i = 0; i < CountTargetCols; i++ )
                {
                    // iUpdateX always equals i here, so the index is plain row-major. With 111
                    // columns, row 2 column 5 lands at 5 + 2 × 111 = 227 and gets Z = 3, since
                    // rows are numbered from 1.
                    int iIndexXZ = iUpdateX + z * CountTargetCols;

                    MyXData[iIndexXZ] = ( float )CalvaTro.Helpers.BinToHz_I ( i, iNBuckets, ( double )ai64StartFreqHz, ( double )ai64EndFreqHz );
                    MyZData[iIndexXZ] = z + 1;

                    iUpdateX++;
                }
            }
        }

        /// <summary>
        /// Same layout as the span overload, but the frequencies come straight from ai64FreqsHZ.
        /// That array needs at least iNBuckets entries, and its values are converted to the
        /// buffer's element type.
        /// </summary>
        public void PrepareXZData_I ( int iNBuckets, Int64 [] ai64FreqsHZ )
        {
            CountTargetCols = iNBuckets;

            int iUpdateX = 0;

            for ( int z = 0; z < CountTargetRows; z++ )
            {
                iUpdateX = 0;

                for ( int i = 0; i < CountTargetCols; i++ )
                {
                    int iIndexXZ = iUpdateX + z * CountTargetCols;

                    MyXData[iIndexXZ] = ai64FreqsHZ[i];
                    MyZData[iIndexXZ] = z + 1;       

                    iUpdateX++;
                }
            }
        }

        /// <summary>
        /// Adds one scan to the history, or, when afOutput_dBm is null, resets it and seeds 250
        /// rows of -115 dBm at RFX_HEATMAP_NCOLS width. It then rescales the rows, in queue order,
        /// into MyYData.
        /// </summary>
        private void PrepareYData_I ( float[] afOutput_dBm, int iNBuckets )
        {
            float[] afTempYSingleSm = new float[RFX_HEATMAP_NCOLS];
            object[] aobRowInOrder = null;
            float[] afScalingBuffer = null;
            float[] afYTemp = null;

            CountTargetCols = iNBuckets;

            if ( null == afOutput_dBm )
            {
                //---this is the case for setting XYZ data initially---

                CircQData.Reset ( );

                // Seeding 250 rows gives the chart a uniform floor before real scans arrive; the
                // same buffer is passed to Add on each pass.
                for ( int i = 0; i < 250; i++ )
                {
                    for ( int j = 0; j < RFX_HEATMAP_NCOLS; j++ )
                    {
                        afTempYSingleSm[j] = -115f;
                    }
                    CircQData.Add ( afTempYSingleSm );
                }
            }
            else
            {
                CircQData.Add ( afOutput_dBm );
            }

            // Exactly 250 entries are read back. Null entries are skipped without advancing
            // iUpdateY, so the rows that are present pack together from index 0.
            aobRowInOrder = CircQData.GetSamplesInOrder ( );

            int iUpdateY = 0;

            for ( int h = 0; h < 250; h++ )
            {
                afScalingBuffer = ( float[] )aobRowInOrder[h];

                if ( afScalingBuffer != null )
                {
                    afYTemp = new float[iNBuckets];
                    // Scaling covers only the shorter of the stored row and iNBuckets. For
                    // example, a 111-wide seed row drawn at 200 buckets fills levels 0–110 and
                    // leaves 111–199 at the new array's 0.
                    ScaleYDataF ( afScalingBuffer, ref afYTemp, Math.Min ( afScalingBuffer.Length, iNBuckets ) );

                    for ( int l = 0; l < iNBuckets; l++ )
                    {
                        MyYData[iUpdateY] = afYTemp[l];
                        iUpdateY++;
                    }
                }
            }
        }

        /// <summary>
        /// Parameter list matches UpdateDataY.
        /// </summary>
        private delegate void UpdateDataDelegate ( Pesgo pesgo, float[] afOutput_dBm, int iNElems );

        /// <summary>
        /// Rescales every stored row with the current slider factor and pushes X, Y and Z to the
        /// chart without adding a scan. The row width comes from CountTargetCols as left by the
        /// last Prepare call.
        /// </summary>
        public void RefreshData ( Pesgo pesgo )
        {
            object[] objRowsInOrder = null;
            float[] afTemp = null;
            float[] afScaledRow = null;

            objRowsInOrder = CircQData.GetSamplesInOrder ( );

            int iUpdateY = 0;

            for ( int h = 0; h < 250; h++ )
            {
                afTemp = ( float[] )objRowsInOrder[h];

                if ( afTemp != null )
                {
                    afScaledRow = new float[CountTargetCols];
                    ScaleYDataF ( afTemp, ref afScaledRow, Math.Min ( afTemp.Length, CountTargetCols ) );

                    for ( int l = 0; l < CountTargetCols; l++ )
                    {
                        MyYData[iUpdateY] = afScaledRow[l];
                        iUpdateY++;
                    }
                }
            }

            // All three arrays are sent with m_nTotalPoints elements; Y and Z use numeric property
            // ids passed to PEvset as they stand.
            Api.PEvset ( pesgo.PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, MyXData, m_nTotalPoints );
            Api.PEvset ( pesgo.PeSpecial.HObject, 2900, MyYData, m_nTotalPoints );
            Api.PEvset ( pesgo.PeSpecial.HObject, 2140, MyZData, m_nTotalPoints );
        }

        /// <summary>
        /// Updates only the frequencies and row numbers for a new span and leaves the level data on
        /// the chart unchanged.
        /// </summary>
        public void UpdateDataXZ ( Pesgo pesgo, int iNElems, Int64 ai64StartFreqHz, Int64 ai64EndFreqHz )
        {
            if ( pesgo.IsDisposed )
            {
                return;
            }

            try
            {
                // A changed bucket count recreates the chart, which reseeds the history at 111
                // columns. The Prepare call that follows then replaces that X/Z layout with
                // iNElems columns.
                if ( iNElems != m_pesgo.PeData.Points )
                {
                    m_pesgo.PeData.Points = iNElems;

                    CreateChart ( SpectrumType.FullSpectrum, RaldaVan.ContourData.InitialHeatMap );
                }

                PrepareXZData_I ( iNElems, ai64StartFreqHz, ai64EndFreqHz );
                
                Api.PEvset ( pesgo.PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, MyXData, m_nTotalPoints );
                Api.PEvset ( pesgo.PeSpecial.HObject, 2140, MyZData, m_nTotalPoints );
            }
            catch ( Exception Ex )
            {
                // Exceptions from the chart or from array indexing are written to the debug output
                // and swallowed, so the caller gets no failure signal.
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber ( "" );
                CalvaTro.DataGlobals.DbgView_Exception ( Ex.Message.ToString ( ) );
            }
        }

        /// <summary>
        /// Array-based form of the frequency update, with one frequency per bucket taken from
        /// ai64FreqsHZ.
        /// </summary>
        public void UpdateDataXZ ( Pesgo pesgo, int iNElems, Int64 [] ai64FreqsHZ )
        {
            if ( pesgo.IsDisposed )
            {
                return;
            }

            try
            {
                if ( iNElems != m_pesgo.PeData.Points )
                {
                    m_pesgo.PeData.Points = iNElems;

                    CreateChart ( SpectrumType.FullSpectrum, RaldaVan.ContourData.InitialHeatMap );
                }

                PrepareXZData_I ( iNElems, ai64FreqsHZ );

                Api.PEvset ( pesgo.PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, MyXData, m_nTotalPoints );
                Api.PEvset ( pesgo.PeSpecial.HObject, 2140, MyZData, m_nTotalPoints );
            }
            catch ( Exception Ex )
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber ( "" );
                CalvaTro.DataGlobals.DbgView_Exception ( Ex.Message.ToString ( ) );
            }
        }

        /// <summary>
        /// Adds one scan to the history and writes the rescaled levels into the chart's Z grid cell
        /// by cell instead of through PEvset.
        /// </summary>
        public void UpdateDataY ( Pesgo pesgo, float[] afOutput_dBm, int iNElems )
        {
            if ( pesgo.IsDisposed )
            {
                return;
            }

            try
            {
                if ( iNElems != m_pesgo.PeData.Points )
                {
                    m_pesgo.PeData.Points = iNElems;

                    CreateChart ( SpectrumType.FullSpectrum, RaldaVan.ContourData.InitialHeatMap );
                }

                PrepareYData_I ( afOutput_dBm, iNElems );

                int index = 0;
                // MyYData is read in the same row-major order it was filled, subsets by rows and
                // points by columns, so Subsets × Points has to fit within the filled length.
                for ( int row = 0; row < m_pesgo.PeData.Subsets; ++row )
                {
                    for ( int col = 0; col < m_pesgo.PeData.Points; ++col )
                    {
                        m_pesgo.PeData.Z[row, col] = MyYData[index++];
                    }
                }
            }
            catch ( Exception Ex )
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber ( "" );
                CalvaTro.DataGlobals.DbgView_Exception ( Ex.Message.ToString ( ) );
            }
        }

        /// <summary>
        /// Full update: rebuilds X/Z for the start–end span, adds afOutput_dBm to the history, then
        /// pushes all three arrays.
        /// </summary>
        public void UpdateData ( Pesgo pesgo, float[] afOutput_dBm, int iNElems, Int64 ai64StartFreqHz, Int64 ai64EndFreqHz )
        {
            if ( pesgo.IsDisposed )
            {
                return;
            }

            try
            {
                //If total points changed, re-create heatmap chart
                if ( iNElems != m_pesgo.PeData.Points )
                {
                    m_pesgo.PeData.Points = iNElems;

                    CreateChart ( SpectrumType.FullSpectrum, RaldaVan.ContourData.InitialHeatMap );
                }

                PrepareXZData_I ( iNElems, ai64StartFreqHz, ai64EndFreqHz );
                PrepareYData_I ( afOutput_dBm, iNElems );
                
                Api.PEvset ( pesgo.PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, MyXData, m_nTotalPoints );
                Api.PEvset ( pesgo.PeSpecial.HObject, 2900, MyYData, m_nTotalPoints );
                Api.PEvset ( pesgo.PeSpecial.HObject, 2140, MyZData, m_nTotalPoints );
            }
            catch ( Exception Ex )
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber ( "" );
                CalvaTro.DataGlobals.DbgView_Exception ( Ex.Message.ToString ( ) );
            }
        }

        /// <summary>
        /// Runs the base setup, then sets X scaling, the Start/Stop titles and, for the
        /// full-spectrum view, a one-row header table. It finishes by reseeding data, so every
        /// caller loses the current history.
        /// </summary>
        public override void CreateChart ( SpectrumType eSpectrumType, ContourData eTypeOfData )
        {
            base.CreateChart ( eSpectrumType, eTypeOfData );

            m_pesgo.PeGrid.Configure.AutoMinMaxPadding = 0;
            switch ( eSpectrumType )
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.Heatmap_Realtime:
                case SpectrumType.Heatmap_History:
                    // Full and heatmap views scale X to the whole sweep and the ROI view to its
                    // subrange; other types keep the base scaling.
                    pecommon.SetXScalingMode ( Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency );
                    break;
                case SpectrumType.RoiSpectrum:
                    pecommon.SetXScalingMode ( Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_RoiStartFrequency, CalvaTro.DataGlobals.SpectrumTrace_RoiEndFrequency );
                    break;
            }

            // The titles show the whole sweep in every view, ROI included. For example,
            // 433,920,000 Hz / 1e6 = 433.92, which "#.#" formats as "433.9 MHz".
            string strStart = "Start: " + string.Format ( "{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_StartFrequency / 1.0e6 );
            string strStop = "Stop: " + string.Format ( "{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_EndFrequency / 1.0e6 );

            m_pesgo.PeString.MultiBottomTitles[0] = strStart + "||" + strStop;

            //---add secondary timestamp as bottom title---
            m_pesgo.PeString.MultiBottomTitles[1] = " ";

            if ( eSpectrumType == SpectrumType.FullSpectrum )
            {
                //---infuse table and row with desired background color, hide column 0 as color blocks, set title as column 1 ---
                m_pesgo.PeAnnotation.Table.Working = 0;
                m_pesgo.PeAnnotation.Table.Rows = 1;
                m_pesgo.PeAnnotation.Table.Columns = 6;
                // Column 0 has zero width and the background colour, so only column 1 shows: 25
                // wide, with empty text.
                m_pesgo.PeAnnotation.Table.Type[0, 0] = Gigasoft.ProEssentials.Enums.LegendAnnotationType.TransparentLegendColorBlock;
                m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb ( 73, 88, 108 );
                m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
                m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
                m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;

                //---display and center table, and size and adjust its color properties---
                m_pesgo.PeAnnotation.Table.Show = true;
                m_pesgo.PeAnnotation.Table.Location = Gigasoft.ProEssentials.Enums.SGraphTALocation.TopCenter;
                m_pesgo.PeAnnotation.Table.AxisLocation = Gigasoft.ProEssentials.Enums.SGraphTAAxisLocation.InGraphLimitsAuto;
                m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb ( 73, 88, 108 );
                m_pesgo.PeAnnotation.Table.Border = Gigasoft.ProEssentials.Enums.TABorder.AsTable;
            }

            // Seeding always uses RFX_HEATMAP_NCOLS and the full start/end frequencies; the Update
            // methods replace this with their own bucket count afterwards.
            PrepareXZData_I ( RFX_HEATMAP_NCOLS, (Int64)CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, (Int64)CalvaTro.DataGlobals.SpectrumTrace_EndFrequency );
            PrepareYData_I ( null, RFX_HEATMAP_NCOLS );
        }
    }
}
