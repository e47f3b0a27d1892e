/*
 * Drives a ProEssentials scientific graph (the Pesgo control) that shows a measured spectrum in
 * subset 0 and a threshold trace in subset 1, along with transmitter hotspots, graph-annotation
 * boxes and whitespace or lockout overlays. CreateChart, reached directly or through Recreate,
 * must run first. It sets the point count, axes, plotting methods, captions and the legend table
 * for the chosen spectrum type. UpdateTraces then fills the data as two flat subset-major arrays
 * and pushes them with Api.PEvset. Along the way it records the X positions in MyXData_Saved and
 * the threshold levels in DataGlobals.ThresholdTraceSignalStrengths, and RescaleYAxis reads both
 * later. The annotation methods build a fresh Annotations object on each call. The static count of
 * previously drawn transmitters links UpdateChart_ChannelAssignments_FromFreqSet to
 * UpdateChart_HidePreviousAnnotations.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
//{ ===================== Open up the Namespace ============================
{   // thresholdtrace
    /// <summary>
    /// Threshold-trace chart built on BasicTracesRFX; every public update method works on the
    /// single Pesgo control passed to the constructor, and most return false instead of throwing
    /// when the control is disposed or an exception occurs.
    /// </summary>
    public class RFXThresholdTrace : BasicTracesRFX
    //{ ==================== Start of Class ======================
    {
        // ========================== Private Variables ========================
        // Subset 0 is the spectrum trace, subset 1 is the threshold trace.

        #region Private Variables

        private new float[] MyXData_Saved;

        /// <summary>
        /// Static, so one value is shared by every instance of this class;
        /// UpdateChart_ChannelAssignments_FromFreqSet sets it to the number of frequencies drawn,
        /// and UpdateChart_HidePreviousAnnotations reads it and resets it to 0 after a complete
        /// clearing pass.
        /// </summary>
        static private int m_iCount_PreviousTransmitters = 0;
        /// <summary>
        /// Minimum number of transmitter slots that UpdateChart_HidePreviousAnnotations clears, so
        /// at least 200 pairs are wiped even when fewer were recorded.
        /// </summary>
        private int m_MAX_TRANSMITTER_ANNOTATIONS = 200;

        // ProEssentials property ids for the X and Y data arrays
        private const int PEP_faXDATA = 2135;
        /// <summary>
        /// Used with Api.PEvset to replace the whole X or Y data block in one call; the length
        /// passed is always Subsets * Points, matching the flat arrays built by UpdateTraces and
        /// RescaleYAxis.
        /// </summary>
        private const int PEP_faYDATA = 2140;

        #endregion

        // ========================= Public Member Functions =========================
        public RFXThresholdTrace(Pesgo pesgo, string strTitle, string strSubTitle) :
            base(pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium)
        {
        }   // thresholdtrace

        /// <summary>
        /// Applies only the properties that were actually supplied, then rebuilds the chart: string
        /// properties equal to "&lt;empty&gt;" (compared case-insensitively) and integers equal to
        /// PROP_NOT_SPECIFIED_INTEGER leave the current value in place.
        /// </summary>
        public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
        {
            if (props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                m_strTitle = props.PropChartTitle;
            }
            if (props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                m_strSubTitle = props.PropChartSubtitle;
            }
            if (props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                this.XAxisLabel = props.PropXAxisLabel;
            }
            if (props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                this.YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NSubsets = props.PropNSubsets;
            }

            // NDataPoints holds either the new value or the previous one, so a rebuild without a
            // point count keeps the old size.
            CreateChart(eSpectrumType, NDataPoints);
        }

        /// <summary>
        /// Test feed that writes one column per call into subsets 0 to 2 at index
        /// m_nRealTimeCounter, so the chart needs at least three subsets and 100 points. Each Y is
        /// 50 + 30·sin(0.075·k) plus uniform noise in [0, 15), giving values in about [20, 95). One
        /// sine period takes about 2π/0.075 ≈ 84 calls.
        /// </summary>
        public bool UpdateChart_ForTestingOnly()
        {
            // At the moment, this is just a sin and noise test.

            float fX;
            float[] fY = new float[3];

            fY[0] = (float)(50.0 + Math.Sin(m_nSinCounter * 0.075) * 30.0 + Rand_Num.NextDouble() * 15.0);
            fY[1] = (float)(50.0 + Math.Sin(m_nSinCounter * 0.075) * 30.0 + Rand_Num.NextDouble() * 15.0);
            fY[2] = (float)(50.0 + Math.Sin(m_nSinCounter * 0.075) * 30.0 + Rand_Num.NextDouble() * 15.0);

            // X is the column index itself, so the test trace runs from 0 to 99 on the X axis.
            fX = m_nRealTimeCounter;

            m_pesgo.PeData.X[0, m_nRealTimeCounter] = fX;
            m_pesgo.PeData.Y[0, m_nRealTimeCounter] = fY[0];

            m_pesgo.PeData.X[1, m_nRealTimeCounter] = fX;
            m_pesgo.PeData.Y[1, m_nRealTimeCounter] = fY[1];

            m_pesgo.PeData.X[2, m_nRealTimeCounter] = fX;
            m_pesgo.PeData.Y[2, m_nRealTimeCounter] = fY[2];

            // Line annotation slot 6 is moved to the column just written, giving a blue vertical
            // marker that follows the write position.
            this.m_pesgo.PeAnnotation.Line.XAxis[6] = (double)fX;
            this.m_pesgo.PeAnnotation.Line.XAxisType[6] = LineAnnotationType.MediumSolid;
            this.m_pesgo.PeAnnotation.Line.XAxisColor[6] = Color.FromArgb(0, 0, 198);

            m_nRealTimeCounter++;
            // Wraps after index 99, so later calls overwrite the oldest columns instead of running
            // past the 100th point.
            if (m_nRealTimeCounter == 100)
            {
                m_nRealTimeCounter = 0;
            }

            m_nSinCounter++;
            // Resets to 1, not 0, once the counter passes 30000; this keeps the sine argument
            // bounded.
            if (m_nSinCounter > 30000)
            {
                m_nSinCounter = 1;
            }

            return (true);
        }


        /// <summary>
        /// Clears the threshold trace and transmitter hotspots, but only on whitespace and intermod
        /// charts; any other type returns false without touching the chart.
        /// </summary>
        public bool UpdateChart_RemoveChannelAssignments ()
        {
            //* ''' <summary>
            //* '''
            //* ''' This hides ALL signals and channels.
            //* '''
            //* ''' </summary>
            //* ''' <returns>True if successful.</returns>
            
            if (m_pesgo.IsDisposed == true)
            {
                return (false);
            }
            // Checked after the disposal test, so a disposed control returns false even for a
            // valid spectrum type.
            if ((TypeOfSpectrum != SpectrumType.WhiteSpectrum) &&
                (TypeOfSpectrum != SpectrumType.IntermodTransmitters))
            {
                return (false);
            };

            // Passing the current point count to UpdateChart_HideTrace means no chart rebuild
            // happens here, only subset 1 is overwritten.
            try
            {
                // Hide the second subset by pushing it down to the scan baseline.
                UpdateChart_HideTrace(this.m_pesgo.PeData.Points, 1, DataGlobals.ScanBaselineValue_dBm);

                // Loop through and hide all the transmitter hotspots.
                for (int i = 0; i < 100; i++)
                {
                    // Hotspot slots 0 to 99 are hidden by drawing them with zero coordinates and
                    // show=false, once directly and once through UpdateTransmitterAnnotation; a
                    // wider range is cleared by UpdateChart_HidePreviousAnnotations.
                    Annotations oAnnotations = new Annotations(this.m_pesgo);
                    oAnnotations.DrawTransmitterHotspot(i, 0, 0, false);
                    UpdateTransmitterAnnotation(i, 0, 0, false);
                }


            }
            catch (Exception e)
            {
                // UpdateChart_HideTrace reports failure by throwing ArgumentException, which lands
                // here and becomes a false return after the message is written to the debug
                // output.
                DataGlobals.DbgView_PrintFileAndLineNumber ("");
                DataGlobals.DbgView_Exception (e.Message.ToString());
                return false;
            }

            // Reached only when the type check passed and every slot was cleared without an
            // exception.
            return(true);
        }

        // hides and removes previous annotation markings
        public void UpdateChart_HidePreviousAnnotations()
        {
            // remove the annotations
            int iIndex = 700;
            // Graph annotations are laid out in pairs from slot 700 (700/701 for transmitter 0,
            // 702/703 for transmitter 1, and so on), matching
            // UpdateChart_ChannelAssignments_FromFreqSet, plus one slot per transmitter from 300.
            // With the minimum of 200 passes, slots 700–1099 and 300–499 are cleared; the
            // 300-based range stays below 700 only while the pass count is 400 or less.
            int iAlternateIndex = 300;
            try
            {
                // Worked example: 350 recorded transmitters gives 350 passes and clears slots
                // 700–1399; 12 recorded gives the floor of 200 passes.
                int m = Math.Max(m_iCount_PreviousTransmitters, m_MAX_TRANSMITTER_ANNOTATIONS);
                for (int n = 0; n < m; n++)
                {
                    // hide the hotspots
                    UpdateTransmitterAnnotation(n, 0.0, 0.0, false);

                    // Hide the whitespace boxes
                    this.m_pesgo.PeAnnotation.Graph.X[iIndex] = 0.0;
                    this.m_pesgo.PeAnnotation.Graph.Y[iIndex] = 0.0;
                    // Each cleared slot gets zero coordinates, type 0, black and empty text, so
                    // every field is reset rather than only the position.
                    this.m_pesgo.PeAnnotation.Graph.Type[iIndex] = 0;
                    this.m_pesgo.PeAnnotation.Graph.Color[iIndex] = Color.Black;
                    this.m_pesgo.PeAnnotation.Graph.Text[iIndex] = "";
                    this.m_pesgo.PeAnnotation.Graph.Y[iAlternateIndex] = 0.0;
                    this.m_pesgo.PeAnnotation.Graph.X[iAlternateIndex] = 0.0;
                    this.m_pesgo.PeAnnotation.Graph.Type[iAlternateIndex] = 0;
                    this.m_pesgo.PeAnnotation.Graph.Color[iAlternateIndex] = Color.Black;
                    this.m_pesgo.PeAnnotation.Graph.Text[iAlternateIndex] = "";

                    iIndex++;

                    // Each transmitter uses two annotations, so clear the second one too
                    this.m_pesgo.PeAnnotation.Graph.X[iIndex] = 0.0;
                    this.m_pesgo.PeAnnotation.Graph.Y[iIndex] = 0.0;
                    this.m_pesgo.PeAnnotation.Graph.Type[iIndex] = 0;
                    this.m_pesgo.PeAnnotation.Graph.Color[iIndex] = Color.Black;
                    this.m_pesgo.PeAnnotation.Graph.Text[iIndex] = "";

                    iIndex++;
                    iAlternateIndex++;
                }
                // reset count of previous transmitters
                m_iCount_PreviousTransmitters = 0;

                // set the subset color indicators
                this.m_pesgo.PeAnnotation.Line.YAxis[3] = 0.0;
                // Y-axis line annotation 3 and graph slots 4 and 5 are reset in the same way as
                // the per-transmitter slots.
                this.m_pesgo.PeAnnotation.Line.YAxisType[3] = LineAnnotationType.GridTick;
                this.m_pesgo.PeAnnotation.Line.YAxisColor[3] = Color.Black;
                this.m_pesgo.PeAnnotation.Line.YAxisAxis[3] = 0;

                this.m_pesgo.PeAnnotation.Graph.Y[4] = 0.0;
                this.m_pesgo.PeAnnotation.Graph.X[4] = 0.0;
                this.m_pesgo.PeAnnotation.Graph.Type[4] = 0;
                this.m_pesgo.PeAnnotation.Graph.Color[4] = Color.Black;
                this.m_pesgo.PeAnnotation.Graph.Text[4] = "";

                this.m_pesgo.PeAnnotation.Graph.Y[5] = 0.0;
                this.m_pesgo.PeAnnotation.Graph.X[5] = 0.0;
                this.m_pesgo.PeAnnotation.Graph.Type[5] = 0;
                this.m_pesgo.PeAnnotation.Graph.Color[5] = Color.Black;
                this.m_pesgo.PeAnnotation.Graph.Text[5] = "";
            }
            catch (Exception e)
            {
                // If the loop throws, the method returns before the count is reset, so the next
                // call clears the same range again.
                DataGlobals.DbgView_PrintFileAndLineNumber ("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return;
            }
                // Also reached after a full pass, with the transmitter count already zeroed.
                return;
        }

        /// <summary>
        /// Draws two graph annotations and one hotspot per frequency in aoFreqSet, for whitespace
        /// and intermod charts only. A null list or an element that is not a SmartFreq raises
        /// inside the try block, so either case is logged and returns false.
        /// </summary>
        public bool UpdateChart_ChannelAssignments_FromFreqSet(System.Collections.ArrayList aoFreqSet)
        {
            try
            {
                if (m_pesgo.IsDisposed == true)
                {
                    return (false);
                }
                // For example, 3 frequencies use graph slots 700–705 and hotspot indices 0–2.
                int iArraySize = aoFreqSet.Count;

                // The shared count is recorded before the spectrum-type check, so it is set even
                // when the call then returns false.
                m_iCount_PreviousTransmitters = iArraySize;
                long[] alInTransmitterList = new long[iArraySize];

                int iIndex = 700;
                if ((TypeOfSpectrum != SpectrumType.WhiteSpectrum) &&
                    (TypeOfSpectrum != SpectrumType.IntermodTransmitters))
                {
                    return (false);
                }
                int iCounter = 0;
                // The foreach casts each element to SmartFreq; only the frequency in Hz is kept.
                foreach (SmartFreq freq in aoFreqSet)
                {
                    alInTransmitterList[iCounter++] = freq.m_i64FreqHz;
                }
                // The first annotation of each pair uses the white color held in this local.
                Color oChartBackgroundColor = Color.White;
                for (int nCenterFrequency = 0; nCenterFrequency < iArraySize; ++nCenterFrequency)
                {
                    // The long frequency is stored as float; near 915 MHz adjacent float values
                    // are 64 Hz apart, so positions are rounded to that step.
                    this.m_pesgo.PeAnnotation.Graph.X[iIndex] = (float)(alInTransmitterList[nCenterFrequency]);
                    this.m_pesgo.PeAnnotation.Graph.Y[iIndex] = this.m_pesgo.PeGrid.Configure.ManualMinY;
                    // The lower box of the pair sits at the chart's manual minimum Y.
                    this.m_pesgo.PeAnnotation.Graph.Type[iIndex] = 38;
                    this.m_pesgo.PeAnnotation.Graph.Color[iIndex] = oChartBackgroundColor;
                    this.m_pesgo.PeAnnotation.Graph.Text[iIndex] = "";
                    iIndex++;

                    this.m_pesgo.PeAnnotation.Graph.X[iIndex] = (float)(alInTransmitterList[nCenterFrequency]);
                    // The marker sits 5 units below the manual maximum but never below -98; for
                    // example, a maximum of -30 gives -35, while a maximum of -100 would give -105
                    // and is clamped to -98.
                    double dYPos = this.m_pesgo.PeGrid.Configure.ManualMaxY - 5.0;
                    if (dYPos < -98.0)
                        dYPos = -98.0;
                    this.m_pesgo.PeAnnotation.Graph.Y[iIndex] = dYPos;
                    this.m_pesgo.PeAnnotation.Graph.Type[iIndex] = 45;
                    this.m_pesgo.PeAnnotation.Graph.Color[iIndex] = Color.Black;
                    this.m_pesgo.PeAnnotation.Graph.Text[iIndex] = "";
                    iIndex++;

                    // The hotspot reuses dYPos, so it is drawn at the same height as the black
                    // marker for the same transmitter index.
                    if ((m_eSpectrumType == SpectrumType.IntermodTransmitters) ||
                        (m_eSpectrumType == SpectrumType.WhiteSpectrum))
                    {
                    // update annotations for transmitters (the smaller colored boxes)
                    UpdateTransmitterAnnotation(
                        nCenterFrequency,
                        alInTransmitterList[nCenterFrequency],
                        dYPos,
                        true);
                    }
                }


            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber ("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            return (true);
        }

        /// <summary>
        /// Writes the full spectrum into subset 0 point by point. The arrays must hold at least
        /// iNBuckets entries; a shorter array throws, and that is caught and returned as false.
        /// </summary>
        public bool UpdateChart_Current(int iNBuckets, double[] adScannedFrequencies, int[] aiBestVals)
        {
            try
            {
                if (m_pesgo.IsDisposed == true)
                    return (false);

                // Auto-scaling switches Y scaling off manual control; otherwise the axis is pinned
                // to MinYCoordinate..MaxYCoordinate.
                if (TracesUseAutoScaling == true)
                {
                    pecommon.SetYScalingMode(ManualScaleControl.None, this.MinYCoordinate, this.MaxYCoordinate);
                }
                else
                {
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, this.MaxYCoordinate);
                }
                // just need the first subset (full spectrum)
                UpdateChart_HideTrace(iNBuckets, 0, DataGlobals.ScanBaselineValue_dBm);

                // NOW update it with the real data
                for (int n = 0; n < iNBuckets; n++)
                {
                    // Values are written through the Pesgo indexers one point at a time, unlike
                    // UpdateTraces, which sends whole arrays through Api.PEvset.
                    this.m_pesgo.PeData.X[0, n] = (float)adScannedFrequencies[n];
                    this.m_pesgo.PeData.Y[0, n] = (float)(aiBestVals[n]);
                }
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber ("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            return (true);
        }

        // Sets all traces in certain subset to a value / hides them by setting the live value lower
        public bool UpdateChart_HideTrace(int iNBuckets, int iWhichSubset, float fBaseline_dBm)
        {
            // Rebuilds the chart first if iNBuckets differs from the current point count, then
            // sets every point of the chosen subset to X = -1 and Y = fBaseline_dBm. Every failure
            // is rethrown as an ArgumentException with a generic message, so this method returns
            // true or throws and never returns false.
            try
            {
                // Recreate the chart if the number of buckets has changed
                if (iNBuckets != m_pesgo.PeData.Points)
                {
                    // For whitespace and intermod charts, CreateChart calls
                    // UpdateChart_RemoveChannelAssignments, which calls back into this method with
                    // the chart's current point count.
                    CreateChart_I(TypeOfSpectrum, true, iNBuckets);
                }

                for (int n = 0; n < this.m_pesgo.PeData.Points; n++)
                {
                    // The same pair, X -1 with the baseline Y, is used by RescaleYAxis to blank a
                    // maxima trace that is switched off.
                    this.m_pesgo.PeData.X[iWhichSubset, n] = -1.0F;
                    this.m_pesgo.PeData.Y[iWhichSubset, n] = fBaseline_dBm; // trace at bottom, i.e. hidden
                }

            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber ("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                throw new ArgumentException("*** ERROR: UpdateChart_HideTrace: Internal error");
            }

            return (true);
        }

        public void RescaleYAxis()
        {
            // Rebuilds subset 1 from saved state without new scan data. All current data is copied
            // into flat arrays indexed as subset * Points + point; for example, with 500 points,
            // subset 1 point 7 is index 507. There is no try block, so any exception here reaches
            // the caller.
            float[] adX = new float[(this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points)];
            float[] adY = new float[(this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points)];
            for (int nWhichSubset = 0; nWhichSubset < this.m_pesgo.PeData.Subsets; nWhichSubset++)
            {
                // copy the current data
                for (int nWhichHunk = 0; nWhichHunk < this.m_pesgo.PeData.Points; nWhichHunk++)
                {
                    adX[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = this.m_pesgo.PeData.X[nWhichSubset, nWhichHunk];
                    adY[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = this.m_pesgo.PeData.Y[nWhichSubset, nWhichHunk];
                }
                for (int iWhichPoint = 0; iWhichPoint < this.m_pesgo.PeData.Points; iWhichPoint++)
                {
                    // For subset 0, subset 2 and any higher subset, continue moves to the next
                    // point and leaves the copied value unchanged; only subset 1 is rewritten.
                    switch (nWhichSubset)
                    {
                        case 0:
                            continue;
                        case 1:
                            // Only full-spectrum and ROI charts rewrite subset 1; for other types
                            // the copied data is sent back unchanged.
                            switch (TypeOfSpectrum)
                            {
                                case SpectrumType.FullSpectrum:
                                    // Hides the chart, and resets the trace values
                                    if (DataGlobals.FULL_IsMaximaTraceVisible == false)
                                    {
                                        // When the maxima trace is switched off, subset 1 is
                                        // blanked with the same X -1 and baseline values that
                                        // UpdateChart_HideTrace uses.
                                        adX[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = -1.0F;
                                        adY[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = DataGlobals.ScanBaselineValue_dBm;
                                    }
                                    else
                                    {
                                        // only update the frequency value if it has been properly initialized, to avoid errors
                                        if (MyXData_Saved != null)
                                        {
                                            // MyXData_Saved is indexed with the current point
                                            // count, so it is meant to match the layout from the
                                            // most recent UpdateTraces call; if UpdateTraces has
                                            // never run, X falls back to -1.
                                            adX[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = (float)MyXData_Saved[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint];
                                        }
                                        else
                                        {
                                            adX[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = -1.0F;
                                        }
                                        // The full-spectrum maxima view reads
                                        // ThresholdTraceSignalStrengths, the -30/-118 levels
                                        // written by UpdateTraces, and that array must hold at
                                        // least Points entries.
                                        adY[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = DataGlobals.ThresholdTraceSignalStrengths[iWhichPoint];
                                    }
                                break;
                                case SpectrumType.RoiSpectrum:
                                    // Hides the chart, and resets the trace values
                                    if (DataGlobals.ROI_IsMaximaTraceVisible == false)
                                    {
                                        adX[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = -1.0F;
                                        adY[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = DataGlobals.ScanBaselineValue_dBm;
                                    }
                                    else
                                    {
                                        // only update the frequency value if it has been properly initialized, to avoid errors
                                        if (MyXData_Saved != null)
                                        {
                                            adX[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = (float)MyXData_Saved[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint];
                                        }
                                        else
                                        {
                                            adX[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = -1.0F;
                                        }
                                        // The ROI view takes its levels from the peak-hold array
                                        // rather than the threshold array.
                                        adY[(nWhichSubset * this.m_pesgo.PeData.Points) + iWhichPoint] = DataGlobals.RoiPeakHoldSignalStrengths[iWhichPoint];
                                    }
                                break;
                            }
                        break;
                        case 2:
                            continue;
                        default:
                            continue;
                    }
                }
            }

            // Set the data values, which will automatically change
            // the screen
            if (TracesUseAutoScaling == true)
            {
                // Scaling is set before the data is pushed, so the new data is drawn with the
                // chosen Y range.
                pecommon.SetYScalingMode(ManualScaleControl.None, this.MinYCoordinate, this.MaxYCoordinate);
            }
            else
            {
                pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, this.MaxYCoordinate);  // hard set y values
            }

            // Both arrays are sent whole, so subsets that were not rewritten are written back with
            // their copied values.
            Api.PEvset (this.m_pesgo.PeSpecial.HObject, PEP_faXDATA, adX, (this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points));
            Api.PEvset (this.m_pesgo.PeSpecial.HObject, PEP_faYDATA, adY, (this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points));
        }

        /// <summary>
        /// Main data path: builds the spectrum in subset 0 and the threshold trace in subset 1,
        /// then sends both in one batch. The loops run over the chart's point count, so
        /// adCurrentFreqsHz and aiCurrentVals must hold at least that many entries. An iNBuckets of
        /// 0 reads index -1 and throws, which is caught and returned as false.
        /// </summary>
        public bool UpdateTraces(int iNBuckets, double[] adCurrentFreqsHz, int[] aiCurrentVals)
        {
            try
            {
                if (this.m_pesgo.IsDisposed == true)
                    return(false);

                // The threshold trace is shifted right by 1/500 of the span; for example, 100 MHz
                // to 600 MHz gives a 1 MHz offset.
                double dXInterval = (adCurrentFreqsHz[iNBuckets - 1] -
                                     adCurrentFreqsHz[0]) / 500.0;

                float[] adX = new float[(this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points)];
                float[] adY = new float[(this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points)];
                // Allocated fresh on every call, so RescaleYAxis always sees the X values from the
                // latest update. The field is declared with new, which hides any inherited member
                // of the same name from code in this class.
                MyXData_Saved = new float[(this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points)];

                if (TracesUseAutoScaling == true)
                {
                    pecommon.SetYScalingMode(ManualScaleControl.None, this.MinYCoordinate, this.MaxYCoordinate);
                }
                else
                {
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, this.MaxYCoordinate);  // hard set y values
                }

                // Set the default DAQ Value
                if (NewDaqSession == true)
                {
                    // Recreate the chart from scratch.
                    CreateChart_I(TypeOfSpectrum, true, iNBuckets);

                    // After the rebuild the point count may differ, so the arrays are reallocated
                    // to the new Subsets * Points size.
                    adX = new float[(this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points)];
                    adY = new float[(this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points)];
                    MyXData_Saved = new float[(this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points)];

                    for (int nWhichSubset = 0; nWhichSubset < this.m_pesgo.PeData.Subsets; nWhichSubset++)
                    {
                        for (int nWhichHunk = 0; nWhichHunk < this.m_pesgo.PeData.Points; nWhichHunk++)
                        {
                            adX[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = (float)adCurrentFreqsHz[nWhichHunk];
                            adY[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = DataGlobals.ScanBaselineValue_dBm;
                        }
                    }
                    // This pushes the whole frame, with X set to the frequencies and every Y at
                    // baseline; it happens only once per new acquisition session, because the flag
                    // is then cleared.
                    Api.PEvset(this.m_pesgo.PeSpecial.HObject, PEP_faXDATA, adX, (this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points));
                    Api.PEvset(this.m_pesgo.PeSpecial.HObject, PEP_faYDATA, adY, (this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points));

                    NewDaqSession = false;
                }

                // reset the data arrays to the baseline
                for (int nWhichSubset = 0; nWhichSubset < this.m_pesgo.PeData.Subsets; nWhichSubset++)
                {              
                    for (int nWhichHunk = 0; nWhichHunk < this.m_pesgo.PeData.Points; nWhichHunk++)
                    {
                        // Subsets other than 0 and 1 are left at X 0 and the baseline, since the
                        // loop below writes only those two.
                        adX[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = 0.0F;
                        adY[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = DataGlobals.ScanBaselineValue_dBm;
                    }
                }

                // set the spectrum trace and the threshold trace (high where the signal reaches the threshold, low elsewhere)
                for (int nWhichSubset = this.m_pesgo.PeData.Subsets - 1; nWhichSubset >= 0; nWhichSubset--)
                {
                    // Each subset writes only its own slice of the arrays, so the descending
                    // subset order does not change the result.
                    for (int nWhichHunk = 0; nWhichHunk < this.m_pesgo.PeData.Points; nWhichHunk++)
                    {
                        switch (nWhichSubset)
                        {
                            case 0:
                                // set X values for the spectrum trace          
                                adX[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = (float)adCurrentFreqsHz[nWhichHunk];
                                MyXData_Saved[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = (float)adCurrentFreqsHz[nWhichHunk];
                                adY[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = aiCurrentVals[nWhichHunk];
                                break;

                            // Example: with a threshold of -90, a value of -85 gives the top level
                            // -30 and a value of -100 gives the floor -118; these match the
                            // -118..-30 Y range that CreateChart sets.
                            case 1:
                                // set X values for the horizontal threshold trace
                                if (aiCurrentVals[nWhichHunk] >= DataGlobals.WhiteSpaceThreshold)
                                {
                                    DataGlobals.ThresholdTraceSignalStrengths[nWhichHunk] = -30;
                                }
                                else
                                {
                                    DataGlobals.ThresholdTraceSignalStrengths[nWhichHunk] = -118;
                                }
                                adX[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = (float)(adCurrentFreqsHz[nWhichHunk] + dXInterval);
                                MyXData_Saved[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = (float)(adCurrentFreqsHz[nWhichHunk] + dXInterval);
                                adY[(nWhichSubset * this.m_pesgo.PeData.Points) + nWhichHunk] = DataGlobals.ThresholdTraceSignalStrengths[nWhichHunk];
                            break;
                        }
                    }
                }


                // X and Y are sent as two separate calls, and both use the same Subsets * Points
                // length.
                Api.PEvset(this.m_pesgo.PeSpecial.HObject, PEP_faXDATA, adX, (this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points));
                Api.PEvset(this.m_pesgo.PeSpecial.HObject, PEP_faYDATA, adY, (this.m_pesgo.PeData.Subsets * this.m_pesgo.PeData.Points));

                return (true);
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber ("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
        }


        // This updates the subtracted baseline
        public void UpdateSubtractedBaselineAnnotation()
        {
            // Draws the annotation
            Annotations oAnnotations = new Annotations(this.m_pesgo);
            // Drawing is delegated to a new Annotations object bound to this chart.
            oAnnotations.DrawSubtractedBaseline();
        }

        // displays whitespace threshold
        public void UpdateWhitespaceThresholdAnnotation(bool bShow)
        {
            // draws the annotation
            Annotations oAnnotations = new Annotations(this.m_pesgo);
            // bShow is passed through, so the same call both shows and hides the threshold line.
            oAnnotations.DrawWhitespaceThreshold(bShow);
        }

        /// <summary>
        /// 
        /// Removes the ROI.
        /// 
        /// </summary>
        public void RemoveRegionOfInterest()
        {
            Annotations oAnnotations = new Annotations(m_pesgo);
            // Calling DrawROI with show=false and empty text removes the region; the
            // RemoveRoiAnnotation flag is set only after that call returns.
            oAnnotations.DrawROI(m_pesgo, m_pesgo, false, "");
            RemoveRoiAnnotation = true;
        }


        /// <summary>
        /// Draws a single transmitter on the chart (on a per call basis)
        /// </summary>
        /// <param name="iWhichTransmitter">Index of the transmitter hotspot to modify</param>
        /// <param name="dXPos"></param>
        /// <param name="dYPos"></param>
        /// <param name="bShow"></param>
        public void UpdateTransmitterAnnotation(int iWhichTransmitter, double dXPos, double dYPos, bool bShow)
        {
            // Every hotspot loop in this class goes through here; calls with zero coordinates and
            // show=false are how the hotspots are hidden.
            Annotations oAnnotations = new Annotations (this.m_pesgo);
            oAnnotations.DrawTransmitterHotspot(iWhichTransmitter, dXPos, dYPos, bShow);
        }


        // updates whitespace spans
        public void UpdateWhiteSpaceSpans(System.Collections.ArrayList arrWhiteSpaceRegions)
        {
            // draws the annotation
            Annotations oAnnotations = new Annotations(m_pesgo);

            // only draw on white spectrum and full spectrum charts
            switch (TypeOfSpectrum)
            {
                // Only whitespace and full-spectrum charts draw spans; ROI and intermod charts
                // leave any existing spans untouched.
                case SpectrumType.WhiteSpectrum:
                    oAnnotations.DrawWhiteSpaceSpans(arrWhiteSpaceRegions, true);
                    break;
                case SpectrumType.FullSpectrum:
                    oAnnotations.DrawWhiteSpaceSpans(arrWhiteSpaceRegions, true);
                    break;
            }
        }

        // updates lockout regions
        public void UpdateChart_LockoutRegions(bool bShow)
        {
            // draws the annotation
            //draws the chart black, then draws colors for lockout regions
            Annotations oAnnotations = new Annotations(this.m_pesgo);
            // Always draws with true. The redraw is then posted through OurMainUiContext, so
            // FastRedrawEx_Pesgo runs on that context rather than inside this call.
            oAnnotations.DrawLockoutRegions(true);
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);
        }

        /// <summary>
        /// Forwards to CreateChart with the spectrum type and bucket count only.
        /// </summary>
        private void CreateChart_I(SpectrumType eSpectrumType, bool bIsNewDaqSession, int iNBuckets)
        {
            CreateChart(eSpectrumType, iNBuckets);
        }

        /// <summary>
        /// </summary>
        /// <param name="eSpectrumType"></param>
        /// <param name="iNBuckets"></param>
        public void CreateChart(SpectrumType eSpectrumType, int iNBuckets)
        {
            // Registers this instance as ThisChart and stores the point count before the base
            // class builds the chart.
            ThisChart = this;
            NDataPoints = iNBuckets;
            base.CreateChart (eSpectrumType);

            // Hide previous transmitter annotations if this chart is a spectrum (but not a snapshot)
            if ((eSpectrumType == SpectrumType.WhiteSpectrum) ||
                (eSpectrumType == SpectrumType.IntermodTransmitters))
            {
                // For whitespace and intermod charts, the old channel assignments are removed and
                // the transmitter and graph annotation slots are cleared right after the base
                // rebuild.
                UpdateChart_RemoveChannelAssignments();
                UpdateChart_HidePreviousAnnotations();
            }

            // hide whitespace span annotations (they could've been left over if our chart type was previously WhitespaceSpans)
            Annotations oAnnotations = new Annotations(m_pesgo);
            // Whitespace spans are hidden for every spectrum type, so a span overlay from a
            // previous chart type does not carry over.
            oAnnotations.DrawWhiteSpaceSpans(null, false);

            // Full, whitespace and intermod charts share the start-to-stop frequency X range; ROI
            // charts use the ROI bounds, and any other type keeps the X scaling set by the base
            // class.
            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                    // Sets the initial scaling mode on the x axis (it will change)
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax,
                        DataGlobals.SpectrumTrace_StartFrequency,
                        DataGlobals.SpectrumTrace_EndFrequency);
                    break;
                case SpectrumType.RoiSpectrum:
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax,
                        DataGlobals.SpectrumTrace_RoiStartFrequency,
                        DataGlobals.SpectrumTrace_RoiEndFrequency);
                    break;
                case SpectrumType.WhiteSpectrum:
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax,
                        DataGlobals.SpectrumTrace_StartFrequency,
                        DataGlobals.SpectrumTrace_EndFrequency);
                    break;
                case SpectrumType.IntermodTransmitters:
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax,
                        DataGlobals.SpectrumTrace_StartFrequency,
                        DataGlobals.SpectrumTrace_EndFrequency);
                break;
            }

            // switch scaling modes to manual with the expected trace range
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, -118.0, -30.0);
            // The -118..-30 range set just before this redraw is replaced right afterwards by the
            // setting that depends on TracesUseAutoScaling.
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);

            if (TracesUseAutoScaling == true)
            {
                pecommon.SetYScalingMode(ManualScaleControl.None, this.MinYCoordinate, this.MaxYCoordinate);
            }
            else
            {
                pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, this.MaxYCoordinate);  // hard set y values
            }

            switch (eSpectrumType)
            {
                // The whitespace chart puts subsets 0 and 1 on separate axes that are overlapped
                // into one plot area. Axis 0 follows the user scaling, axis 1 is fixed at 0..100
                // with its Y axis hidden, and subset 1 is drawn as a filled area.
                case SpectrumType.WhiteSpectrum:
                    this.m_pesgo.PeGrid.MultiAxesSubsets[0] = 1;
                    this.m_pesgo.PeGrid.MultiAxesSubsets[1] = 1;
                    this.m_pesgo.PeGrid.OverlapMultiAxes[0] = 2;
                    this.m_pesgo.PeGrid.WorkingAxis = 0;                    
                    if (TracesUseAutoScaling == true)
                    {
                        pecommon.SetYScalingMode(ManualScaleControl.None, this.MinYCoordinate, this.MaxYCoordinate);
                    }
                    else
                    {
                        pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, this.MaxYCoordinate);
                    }
                    this.m_pesgo.PeGrid.WorkingAxis = 1;
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0.0, 100.0);
                    // hides the y axis (on the right) of the threshold trace
                    ((OptionGridItems)this.m_pesgo.PeGrid.Option).ShowYAxis = ShowAxis.Empty;
                    this.m_pesgo.PeGrid.WorkingAxis = 0;
                    this.m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                    this.m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Area;         // the threshold
                    this.m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;

                    break;
                // Same layout as the whitespace chart, except axis 0 is always fixed at -118..-30
                // regardless of TracesUseAutoScaling.
                case SpectrumType.IntermodTransmitters:
                    this.m_pesgo.PeGrid.MultiAxesSubsets[0] = 1;
                    this.m_pesgo.PeGrid.MultiAxesSubsets[1] = 1;
                    this.m_pesgo.PeGrid.OverlapMultiAxes[0] = 2;
                    this.m_pesgo.PeGrid.WorkingAxis = 0;                    
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, -118.0, -30.0);
                    this.m_pesgo.PeGrid.WorkingAxis = 1;
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0.0, 100.0);
                    // hides the y axis (on the right) of the threshold trace
                    ((OptionGridItems)this.m_pesgo.PeGrid.Option).ShowYAxis = ShowAxis.Empty;
                    this.m_pesgo.PeGrid.WorkingAxis = 0;
                    this.m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                    this.m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Area;         // the threshold
                    this.m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
                    break;
                // Full and ROI charts draw subset 1 as a step trace, the series that RescaleYAxis
                // fills with maxima; no multi-axis settings are changed for them.
                case SpectrumType.FullSpectrum:
                case SpectrumType.RoiSpectrum:
                    this.m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                    this.m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Step;         // the maxima trace
                    this.m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
                    break;
                default:
                    this.m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                    this.m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Line;
                    this.m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
                    break;
            }


            // Set the subset line types
            this.m_pesgo.PeLegend.SubsetLineTypes[0] = LineType.ExtraExtraThickSolid;
            this.m_pesgo.PeLegend.SubsetLineTypes[1] = LineType.ExtraExtraThickSolid;
            this.m_pesgo.PeLegend.SubsetLineTypes[2] = LineType.ExtraExtraThickSolid;
            this.m_pesgo.PeLegend.SubsetLineTypes[3] = LineType.ExtraExtraThickSolid;
            // Captions show the range in MHz using the format #.#; for example, 470,000,000 Hz
            // gives "470 MHz", 470,250,000 Hz gives "470.3 MHz", and 0.5 MHz gives ".5 MHz". Types
            // not listed keep empty captions.
            string strCaption1 = "";
            string strCaption2 = "";
            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                    strCaption1 = "Start: " + string.Format ("{0:#.#} MHz",(DataGlobals.SpectrumTrace_StartFrequency / 1000000.0));
                    strCaption2 = "Stop: "  + string.Format ("{0:#.#} MHz", (DataGlobals.SpectrumTrace_EndFrequency / 1000000.0));
                    break;
                case SpectrumType.RoiSpectrum:
                    strCaption1 = "Start: " + string.Format("{0:#.#} MHz", (DataGlobals.SpectrumTrace_RoiStartFrequency / 1000000.0));
                    strCaption2 = "Stop: " + string.Format ("{0:#.#} MHz", (DataGlobals.SpectrumTrace_RoiEndFrequency / 1000000.0));
                    break;
                case SpectrumType.WhiteSpectrum:
                case SpectrumType.IntermodTransmitters:
                    strCaption1 = "Start: " + string.Format ("{0:#.#} MHz", (DataGlobals.SpectrumTrace_StartFrequency / 1000000.0));
                    strCaption2 = "Stop: " + string.Format ("{0:#.#} MHz", (DataGlobals.SpectrumTrace_EndFrequency / 1000000.0));
        
                    break;
            }

            // Both captions go into the first bottom title, with the "||" separator between them;
            // the second title is set to a single space.
            this.m_pesgo.PeString.MultiBottomTitles[0] = strCaption1 + "||" + strCaption2;
            this.m_pesgo.PeString.MultiBottomTitles[1] = " ";

            // Some general user interface settings
            this.m_pesgo.PeGrid.WorkingAxis = 0;
            ((OptionGridItems)this.m_pesgo.PeGrid.Option).CustomGridNumbersY = true;
            // Custom grid numbers are turned on for both axes while axis 0 is the working axis.
            this.m_pesgo.PeGrid.Option.CustomGridNumbersX = true;
            pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);
            if ((eSpectrumType == SpectrumType.WhiteSpectrum) ||
                (eSpectrumType == SpectrumType.IntermodTransmitters))
            {
                // Zooming is disabled for whitespace and intermod charts.
                pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
            }
            // The three child applications listed also disable zooming, whatever the spectrum
            // type.
            switch (DataGlobals.ThisApp)
            {
                case WhichAppIsRunning.ChildAppRFEx:
                case WhichAppIsRunning.ChildAppRftxdtbase:
                case WhichAppIsRunning.ChildAppRdmpio:
                    pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
                    break;
            }

            // The condition covers all four spectrum types handled above, so only other types skip
            // the legend table.
            if (((eSpectrumType == SpectrumType.FullSpectrum) || (eSpectrumType == SpectrumType.RoiSpectrum))
                || (eSpectrumType == SpectrumType.WhiteSpectrum)
                || (eSpectrumType == SpectrumType.IntermodTransmitters))
            {
                // places the table (which displays channel numbers + colors below the spectrum)
                m_pesgo.PeAnnotation.Table.Working = 0;
                m_pesgo.PeAnnotation.Table.Rows = 1;
                // The table has one row and six columns. Cell [0,0] is a solid square in the same
                // color as the table background, column 0 has zero width and column 1 is 25 wide;
                // the table sits inside axis 0 at the top right.
                m_pesgo.PeAnnotation.Table.Columns = 6;
                m_pesgo.PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.SquareSolid;
                m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(73, 88, 108);
                m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
                m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
                m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;
                m_pesgo.PeAnnotation.Table.Show = true;
                m_pesgo.PeAnnotation.Table.Location = SGraphTALocation.InsideAxis0;
                m_pesgo.PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.TopRight;
                m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb(73, 88, 108);
                // places a border around the whole thing
                m_pesgo.PeAnnotation.Table.Border = TABorder.SingleLine;
            }
        }
    }   // thresholdtrace
    //} ===================== End of Class ==============================================
    //} ===================== Close Namespace ===========================================
}
