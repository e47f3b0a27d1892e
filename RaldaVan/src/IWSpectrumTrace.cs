/*
 * Draws spectrum scans on a ProEssentials scientific graph and keeps the transmitter, whitespace,
 * lockout and region-of-interest annotations on it. CreateChart rebuilds the chart through the
 * base class and sets axes, plot methods, bottom titles and the table annotation for the chosen
 * SpectrumType. UpdateTraces fills flat shadow arrays, indexed subset * Points + point, and sends
 * them in one PEvset call for X and one for Y. Subset 0 is the current scan and subset 1 the
 * peak-hold trace, whose maxima live in shared DataGlobals arrays. MyXData_Saved keeps the subset
 * X values so RescaleYAxis can rebuild the chart data later. Assignment annotations start at graph
 * slot 700; their count goes into a static field that UpdateChart_HidePreviousAnnotations reads to
 * clear them.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;


using CalvaTro;
using ControlsBRAVATIX;


namespace RaldaVan
{
    /// <summary>
    /// Spectrum Traces
    /// </summary>
    public class IWSpectrumTrace : BasicTracesIW
    {
        /// <summary>
        /// Flat copy of the X values from the last UpdateTraces call, indexed subset * Points +
        /// point. RescaleYAxis reads its subset 1 entries to restore where the maxima trace was
        /// drawn. It stays null until UpdateTraces first runs, and RescaleYAxis then uses -1
        /// instead.
        /// </summary>
        private float[] MyXData_Saved;

        /// <summary>
        /// Static, so every instance shares it. UpdateChart_ChannelAssignments_FromFreqSet sets it
        /// to the number of frequencies it was given. UpdateChart_HidePreviousAnnotations reads it
        /// to size its clearing loop and then sets it back to 0.
        /// </summary>
        private static int m_iCount_PreviousTransmitters = 0;
        /// <summary>
        /// Lower bound on how many transmitter slots UpdateChart_HidePreviousAnnotations clears.
        /// The loop runs for the larger of this and the stored count, so a previous count of 3
        /// still clears 200 slots and a count of 250 clears 250.
        /// </summary>
        private int m_MAX_TRANSMITTER_ANNOTATIONS = 200;


        /// <summary>
        /// Only hands the graph control, titles and a medium default font to the base class. The
        /// chart is built later, by Recreate or CreateChart.
        /// </summary>
        public IWSpectrumTrace(Pesgo pesgo, string strTitle, string strSubTitle)
            : base(pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium)
        {
        }


        // ************************************************************************************
        public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
        {
            // Each text property is applied only when it is not the "<empty>" marker, compared
            // without regard to case. Any property left unspecified keeps its current title or
            // axis label.
            if (false == props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                m_strTitle = props.PropChartTitle;
            if (false == props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                m_strSubTitle = props.PropChartSubtitle;
            if (false == props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                XAxisLabel = props.PropXAxisLabel;
            if (false == props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                YAxisLabel = props.PropYAxisLabel;
            // Integer properties use DataGlobals.PROP_NOT_SPECIFIED_INTEGER as their "not
            // specified" marker. Such a property leaves NDataPoints or NSubsets unchanged.
            if (DataGlobals.PROP_NOT_SPECIFIED_INTEGER != props.PropNDataPoints)
                NDataPoints = props.PropNDataPoints;
            if (DataGlobals.PROP_NOT_SPECIFIED_INTEGER != props.PropNSubsets)
                NSubsets = props.PropNSubsets;

            // Builds the chart with NDataPoints, which is either the value just taken from props
            // or the one already set.
            CreateChart(eSpectrumType, NDataPoints);
        }

        // ************************************************************************************
        public bool UpdateChart_ForTestingOnly()
        {
            // Test data generator. All three subsets get the same sine term, each with its own
            // random noise from 0 to 15. For example, a counter of 0 gives 50 + 0 + noise, a value
            // in [50, 65).
            float fX;
            float[] afY = new float[3];

            afY[0] = (float)(50.0 + Math.Sin(m_nSinCounter * 0.075) * 30.0 + Rand_Num.NextDouble() * 15.0);
            afY[1] = (float)(50.0 + Math.Sin(m_nSinCounter * 0.075) * 30.0 + Rand_Num.NextDouble() * 15.0);
            afY[2] = (float)(50.0 + Math.Sin(m_nSinCounter * 0.075) * 30.0 + Rand_Num.NextDouble() * 15.0);

            // X is the point index, so all three subsets share one X per point. The point is
            // overwritten in place on each call.
            fX = m_nRealTimeCounter;

            // The index wraps at 100, so points 0 to 99 are written and the chart must hold at
            // least 100 points and 3 subsets.
            m_pesgo.PeData.X[0, m_nRealTimeCounter] = fX;
            m_pesgo.PeData.Y[0, m_nRealTimeCounter] = afY[0];

            m_pesgo.PeData.X[1, m_nRealTimeCounter] = fX;
            m_pesgo.PeData.Y[1, m_nRealTimeCounter] = afY[1];

            m_pesgo.PeData.X[2, m_nRealTimeCounter] = fX;
            m_pesgo.PeData.Y[2, m_nRealTimeCounter] = afY[2];

            // X-axis line annotation 6 becomes a vertical marker at the point just written, so it
            // follows the write position across the chart.
            m_pesgo.PeAnnotation.Line.XAxis[6] = fX;
            m_pesgo.PeAnnotation.Line.XAxisType[6] = LineAnnotationType.MediumSolid;
            m_pesgo.PeAnnotation.Line.XAxisColor[6] = Color.FromArgb(0, 0, 198);

            m_nRealTimeCounter++;
            if (m_nRealTimeCounter == 100)
                m_nRealTimeCounter = 0;
            m_nSinCounter++;

            // The sine counter wraps back to 1 once it passes 30000, which keeps the sine argument
            // bounded.
            if (m_nSinCounter > 30000)
                m_nSinCounter = 1;

            return true;
        }

        // ************************************************************************************
        public bool UpdateChart_RemoveChannelAssignments()
        {
            // Returns false for a disposed chart and for any spectrum type other than
            // WhiteSpectrum or IntermodTransmitters. The chart is left as it is in those cases.
            if (m_pesgo.IsDisposed)
                return false;

            switch (TypeOfSpectrum)
            {
                case SpectrumType.WhiteSpectrum:
                case SpectrumType.IntermodTransmitters:
                    break;
                default:
                    return false;
            }

            try
            {
                // Hides subset 1 by setting X to -1 and Y to the baseline. It passes the current
                // Points count, so UpdateChart_HideTrace finds no size change and does not rebuild
                // the chart. That matters because CreateChart calls this method.
                UpdateChart_HideTrace(m_pesgo.PeData.Points, 1, DataGlobals.ScanBaselineValue_dBm);

                // Hides transmitter hotspots 0 to 99 by passing bShow false at position 0,0. Each
                // index is sent through a fresh Annotations object and again through
                // UpdateTransmitterAnnotation, which makes the same DrawTransmitterHotspot call.
                for (int iWhichStation = 0; iWhichStation < 100; iWhichStation++)
                {
                    {
                        Annotations clsAnnotations = new Annotations(m_pesgo);
                        clsAnnotations.DrawTransmitterHotspot(iWhichStation, 0, 0, false);
                    }
                    {
                        UpdateTransmitterAnnotation(iWhichStation, 0, 0, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are written to the debug output and turned into a false return. They
                // are not rethrown.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }

        // ************************************************************************************
        public void UpdateChart_HidePreviousAnnotations()
        {
            // Assignment annotations take two graph slots per transmitter from 700 upward, which
            // is the layout UpdateChart_ChannelAssignments_FromFreqSet writes. A second range
            // starts at 300. Iteration i clears slots 700+2i, 701+2i and 300+i. With iMaxCap 200
            // that clears slots 700 to 1099 and 300 to 499.
            int PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex = 700;
            int iSecondAssignmentGridMaximaTrace = 300;
            int iMaxCap;

            try
            {
                // Takes the larger of the stored count and the 200 minimum, so the clear covers at
                // least as many slots as the last assignment call filled.
                iMaxCap = Math.Max(m_iCount_PreviousTransmitters, m_MAX_TRANSMITTER_ANNOTATIONS);

                for (int iWhichTransmitter = 0; iWhichTransmitter < iMaxCap; iWhichTransmitter++)
                {
                    // Hides the hotspot for this transmitter index before its graph slots are
                    // cleared.
                    UpdateTransmitterAnnotation(iWhichTransmitter, 0, 0, false);

                    // Clearing a slot means X and Y 0, type 0, color black and empty text. The
                    // same five fields are reset in each block below.
                    m_pesgo.PeAnnotation.Graph.X[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = 0;
                    m_pesgo.PeAnnotation.Graph.Y[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = 0;
                    m_pesgo.PeAnnotation.Graph.Type[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = 0;
                    m_pesgo.PeAnnotation.Graph.Color[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = "";

                    m_pesgo.PeAnnotation.Graph.Y[iSecondAssignmentGridMaximaTrace] = 0;
                    m_pesgo.PeAnnotation.Graph.X[iSecondAssignmentGridMaximaTrace] = 0;
                    m_pesgo.PeAnnotation.Graph.Type[iSecondAssignmentGridMaximaTrace] = 0;
                    m_pesgo.PeAnnotation.Graph.Color[iSecondAssignmentGridMaximaTrace] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iSecondAssignmentGridMaximaTrace] = "";

                    PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex++;

                    m_pesgo.PeAnnotation.Graph.X[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = 0;
                    m_pesgo.PeAnnotation.Graph.Y[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = 0;
                    m_pesgo.PeAnnotation.Graph.Type[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = 0;
                    m_pesgo.PeAnnotation.Graph.Color[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = "";

                    PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex++;
                    iSecondAssignmentGridMaximaTrace++;
                }

                // Resetting the count means the next clear falls back to the 200-slot minimum
                // unless a new assignment call raises it.
                m_iCount_PreviousTransmitters = 0;
                // Outside the loop it also clears Y-axis line annotation 3 and graph annotations 4
                // and 5. Each of these is a single fixed slot.
                m_pesgo.PeAnnotation.Line.YAxis[3] = 0;
                m_pesgo.PeAnnotation.Line.YAxisType[3] = LineAnnotationType.NoLine;
                m_pesgo.PeAnnotation.Line.YAxisColor[3] = Color.Black;
                m_pesgo.PeAnnotation.Line.YAxisAxis[3] = 0;

                m_pesgo.PeAnnotation.Graph.Y[4] = 0;
                m_pesgo.PeAnnotation.Graph.X[4] = 0;
                m_pesgo.PeAnnotation.Graph.Type[4] = 0;
                m_pesgo.PeAnnotation.Graph.Color[4] = Color.Black;
                m_pesgo.PeAnnotation.Graph.Text[4] = "";

                m_pesgo.PeAnnotation.Graph.Y[5] = 0;
                m_pesgo.PeAnnotation.Graph.X[5] = 0;
                m_pesgo.PeAnnotation.Graph.Type[5] = 0;
                m_pesgo.PeAnnotation.Graph.Color[5] = Color.Black;
                m_pesgo.PeAnnotation.Graph.Text[5] = "";
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. Slots cleared before the failure stay cleared,
                // and the rest keep their old values.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return;
            }
            return;
        }

        // ************************************************************************************
        public bool UpdateChart_ChannelAssignments_FromFreqSet(ArrayList aoFreqSet)
        {
            try
            {
                // A disposed chart returns false before any field or annotation is touched.
                if (m_pesgo.IsDisposed)
                    return false;

                // A null aoFreqSet throws when Count is read. An item that is not a SmartFreq
                // makes the foreach cast throw. Both end in the catch block and return false.
                int iCountTransmitters = aoFreqSet.Count;
                Int64[] ai64TransmitterFrequencies_Hertz = new Int64[iCountTransmitters];
                int PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex = 700;

                // The count is stored before the spectrum-type check. A call rejected for its type
                // still changes the number of slots the next hide will clear.
                m_iCount_PreviousTransmitters = iCountTransmitters;

                switch (TypeOfSpectrum)
                {
                    case SpectrumType.WhiteSpectrum:
                    case SpectrumType.IntermodTransmitters:
                        break;
                    default:
                        return false;
                }

                // **** POPULATE THE FREQUENCY ARRAY 
                {
                    int iCount = 0;
                    // Copies each SmartFreq's m_i64FreqHz into the array in list order. Annotation
                    // i therefore matches list item i.
                    foreach (SmartFreq aoThisFrequency in aoFreqSet)
                        ai64TransmitterFrequencies_Hertz[iCount++] = aoThisFrequency.m_i64FreqHz;
                }

                // White is used for the lower marker of every assignment. The upper marker below
                // is black.
                Color clrAssignmentColor = new Color();

                clrAssignmentColor = Color.White;

                // Each transmitter takes two slots: 700+2i at the bottom of the manual Y range
                // with type 38, and 701+2i near the top with type 45. Three transmitters fill
                // slots 700 to 705. The Int64 frequency is cast to float, which is rounded:
                // 470,000,001 Hz becomes 470,000,000.
                for (int iWhichTransmitter = 0; iWhichTransmitter < iCountTransmitters; iWhichTransmitter++)
                {
                    m_pesgo.PeAnnotation.Graph.X[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = (float)ai64TransmitterFrequencies_Hertz[iWhichTransmitter];
                    m_pesgo.PeAnnotation.Graph.Y[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = m_pesgo.PeGrid.Configure.ManualMinY;
                    m_pesgo.PeAnnotation.Graph.Type[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = 38;
                    m_pesgo.PeAnnotation.Graph.Color[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = clrAssignmentColor;
                    m_pesgo.PeAnnotation.Graph.Text[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = "";
                    PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex++;

                    // *** Make an assignment near the top in case we are auto-ranging with fixed lines ***
                    m_pesgo.PeAnnotation.Graph.X[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = (float)ai64TransmitterFrequencies_Hertz[iWhichTransmitter];
                    // The upper marker sits 5 dB below ManualMaxY but never below -98. A maximum
                    // of -30 gives -35, while a maximum of -100 gives -105, which is raised to
                    // -98.
                    double dAdjustedTopRange_dBm = m_pesgo.PeGrid.Configure.ManualMaxY - 5;
                    if (dAdjustedTopRange_dBm < -98)
                        dAdjustedTopRange_dBm = -98;
                    m_pesgo.PeAnnotation.Graph.Y[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = dAdjustedTopRange_dBm;
                    m_pesgo.PeAnnotation.Graph.Type[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex] = "";
                    PESGO_GRID_ANNO_ASSIGNMENTS_StartGridLineIndex++;

                    {
                        // The hotspot for this transmitter is placed at its frequency and at the
                        // same clamped top height as the upper marker. That height is computed
                        // again here.
                        if (m_eSpectrumType == SpectrumType.IntermodTransmitters || m_eSpectrumType == SpectrumType.WhiteSpectrum)
                        {
                            dAdjustedTopRange_dBm = m_pesgo.PeGrid.Configure.ManualMaxY - 5;
                            if (dAdjustedTopRange_dBm < -98)
                                dAdjustedTopRange_dBm = -98;
                            UpdateTransmitterAnnotation(iWhichTransmitter, ai64TransmitterFrequencies_Hertz[iWhichTransmitter], dAdjustedTopRange_dBm, true);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
        }


        // ************************************************************************************
        public bool UpdateChart_Current(int iNBuckets, double[] adScannedFrequencies, int[] aiBestVals)
        {
            try
            {
                if (m_pesgo.IsDisposed)
                    return false;

                // Picks Y scaling before the data is written. With auto scaling no manual limits
                // are set; otherwise MinYCoordinate and MaxYCoordinate are fixed as the range.
                if (TracesUseAutoScaling)
                    this.pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
                else
                    this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);

                // Resets subset 0 for iNBuckets points. When that count differs from the chart's
                // point count, UpdateChart_HideTrace rebuilds the chart first.
                UpdateChart_HideTrace(iNBuckets, 0, DataGlobals.ScanBaselineValue_dBm);


                // Writes subset 0 one point at a time through the PeData indexers. Both arrays
                // need at least iNBuckets entries. A shorter array throws, and the catch block
                // returns false.
                for (int iWhichSignal = 0; iWhichSignal < iNBuckets; iWhichSignal++)
                {
                    m_pesgo.PeData.X[0, iWhichSignal] = (float)adScannedFrequencies[iWhichSignal];
                    m_pesgo.PeData.Y[0, iWhichSignal] = (float)aiBestVals[iWhichSignal];
                }

                return true;
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
        }


        // ************************************************************************************
        // ************************************************************************************
        // ************************************************************************************
        // ************************************************************************************
        // ************************************************************************************
        // ************************************************************************************
        public bool UpdateChart_HideTrace(int iNBuckets, int iWhichSubset, float fBaseline_dBm)
        {
            try
            {
                // *** IF THE SIZE CHANGES, WE MUST RECREATE THE CHART ... THIS CAN CAUSE THE ALGORITHM TO BOG DOWN BECAUSE THIS CALL IS NORMALLY ISSUED BEFORE EACH CALL TO UpdateChart *****
                if (iNBuckets != m_pesgo.PeData.Points)
                {
                    // CreateChart_I forwards only the type and bucket count to CreateChart, so the
                    // true flag has no effect on the rebuild.
                    CreateChart_I(TypeOfSpectrum, true, iNBuckets);
                }

                // Hiding sets X to -1 and Y to the baseline for every point of the subset. Any
                // failure is logged and rethrown as an ArgumentException, and UpdateChart_Current
                // catches it and returns false.
                for (int iWhichSignal = 0; iWhichSignal < m_pesgo.PeData.Points; iWhichSignal++)
                {
                    m_pesgo.PeData.X[iWhichSubset, iWhichSignal] = -1;
                    m_pesgo.PeData.Y[iWhichSubset, iWhichSignal] = (float)fBaseline_dBm;
                }

            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                throw new ArgumentException("*** ERROR: UpdateChart_HideTrace: Internal error");
            }

            return true;
        }


        public void RescaleYAxis()
        {
            // Reads the chart's current data back, rewrites subset 1 from the shared peak-hold
            // values and the visibility flags, then sends all of it back. There is no try block,
            // so any exception goes to the caller.
            int iNDataPoints = m_pesgo.PeData.Points;


            // Flat arrays use index subset * Points + point. With 3 subsets of 500 points, subset
            // 1 point 10 is at index 510.
            float[] afPEsgoShadowArrayX = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];
            float[] afPEsgoShadowArrayY = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];


            // ************************************************************************************
            // ****** COPY THE ABOVE SIGNAL-STRENGTH DATA TO THE PROEssentials CHART ARRAYS *******
            // ************************************************************************************

            for (int iWhichSubset = 0; iWhichSubset < m_pesgo.PeData.Subsets; iWhichSubset++)
            {
                for (int iWhichSignal = 0; iWhichSignal < m_pesgo.PeData.Points; iWhichSignal++)
                {
                    afPEsgoShadowArrayX[iWhichSubset * iNDataPoints + iWhichSignal] = m_pesgo.PeData.X[iWhichSubset, iWhichSignal];
                    afPEsgoShadowArrayY[iWhichSubset * iNDataPoints + iWhichSignal] = m_pesgo.PeData.Y[iWhichSubset, iWhichSignal];
                }

                // Subsets 0 and 2 are copied unchanged. Subset 1 is rebuilt only for FullSpectrum
                // and RoiSpectrum; other types keep subset 1 exactly as read.
                for (int iWhichSignal = 0; iWhichSignal < m_pesgo.PeData.Points; iWhichSignal++)
                {
                    switch (iWhichSubset)
                    {
                        case 0:
                            break;
                        case 1:

                            switch (TypeOfSpectrum)
                            {
                                case SpectrumType.FullSpectrum:
                                    {
                                        // A hidden maxima trace gets X -1 and the baseline Y. A
                                        // visible one takes X from MyXData_Saved and Y from the
                                        // shared peak-hold array. MyXData_Saved was sized at the
                                        // last UpdateTraces call, so a chart resized since then
                                        // can index past its end.
                                        if (!DataGlobals.FULL_IsMaximaTraceVisible)
                                        {
                                            afPEsgoShadowArrayX[iWhichSubset * iNDataPoints + iWhichSignal] = -1;
                                            afPEsgoShadowArrayY[iWhichSubset * iNDataPoints + iWhichSignal] = DataGlobals.ScanBaselineValue_dBm;
                                        }
                                        else
                                        {
                                            if (MyXData_Saved != null)
                                                afPEsgoShadowArrayX[iWhichSubset * iNDataPoints + iWhichSignal] = MyXData_Saved[iWhichSubset * iNDataPoints + iWhichSignal];
                                            else
                                                afPEsgoShadowArrayX[iWhichSubset * iNDataPoints + iWhichSignal] = -1;

                                            // The peak-hold array is indexed by point only,
                                            // because it holds one maximum per frequency bucket.
                                            afPEsgoShadowArrayY[iWhichSubset * iNDataPoints + iWhichSignal] = DataGlobals.PeakHoldSignalStrengths[iWhichSignal];
                                        }
                                    }
                                    break;
                                case SpectrumType.RoiSpectrum:
                                    {
                                        if (!DataGlobals.ROI_IsMaximaTraceVisible)
                                        {
                                            afPEsgoShadowArrayX[iWhichSubset * iNDataPoints + iWhichSignal] = -1;
                                            afPEsgoShadowArrayY[iWhichSubset * iNDataPoints + iWhichSignal] = DataGlobals.ScanBaselineValue_dBm;
                                        }
                                        else
                                        {
                                            if (MyXData_Saved != null)
                                                afPEsgoShadowArrayX[iWhichSubset * iNDataPoints + iWhichSignal] = MyXData_Saved[iWhichSubset * iNDataPoints + iWhichSignal];
                                            else
                                                afPEsgoShadowArrayX[iWhichSubset * iNDataPoints + iWhichSignal] = -1;

                                            // Same rule as the FullSpectrum branch, but it uses
                                            // the ROI visibility flag and the ROI peak-hold array.
                                            afPEsgoShadowArrayY[iWhichSubset * iNDataPoints + iWhichSignal] = DataGlobals.RoiPeakHoldSignalStrengths[iWhichSignal];
                                        }
                                    }
                                    break;
                            }

                            break;
                        case 2:
                            break;
                    }
                }
            }


            // ************************************************************************************
            // ****** PLOT THE CHART DATA *******
            // ************************************************************************************

            if (TracesUseAutoScaling)
                this.pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
            else
                this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);

            // Sends the whole X shadow array to property 2135 and the Y array to 2140, Subsets *
            // Points values each. This is the same pair of calls UpdateTraces uses.
            int iSize = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points;
            Api.PEvset(m_pesgo.PeSpecial.HObject, 2135, afPEsgoShadowArrayX, iSize);
            Api.PEvset(m_pesgo.PeSpecial.HObject, 2140, afPEsgoShadowArrayY, iSize);
        }


        // ************************************************************************************
        public bool UpdateTraces(int iNBuckets, double[] adCurrentFreqsHz, int[] aiCurrentVals)
        {
            try
            {
                float[] afPEsgoShadowArrayX;
                float[] afPEsgoShadowArrayY;

                if (m_pesgo.IsDisposed)
                    return false;

                int[] aiMaxIndices = new int[14000];
                // Bucket width is the scanned span divided by 500. For example, 470 MHz to 698 MHz
                // gives 228e6 / 500 = 456,000 Hz. iNBuckets must be at least 1, because 0 reads
                // index -1, throws and returns false.
                double dBucketWidth_Hz = (adCurrentFreqsHz[iNBuckets - 1] - adCurrentFreqsHz[0]) / 500.0;

                // The arrays are first sized from the chart as it is now. If a new DAQ session
                // rebuilds the chart, they are allocated again at the new size.
                afPEsgoShadowArrayX = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];
                afPEsgoShadowArrayY = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];

                // Replaced on every call, so RescaleYAxis always sees the X positions from the
                // most recent update.
                MyXData_Saved = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];

                if (TracesUseAutoScaling)
                    this.pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
                else
                    this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);

                // A new session rebuilds the chart for iNBuckets points and seeds every subset
                // with the current frequencies and baseline values. It sends that data, then
                // clears the flag so later calls skip the rebuild.
                if (NewDaqSession)
                {
                    CreateChart_I(TypeOfSpectrum, true, iNBuckets);

                    afPEsgoShadowArrayX = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];
                    afPEsgoShadowArrayY = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];
                    MyXData_Saved = new float[m_pesgo.PeData.Subsets * m_pesgo.PeData.Points];

                    for (int iWhichSubset = 0; iWhichSubset < m_pesgo.PeData.Subsets; iWhichSubset++)
                        for (int iWhichSignal = 0; iWhichSignal < m_pesgo.PeData.Points; iWhichSignal++)
                        {
                            afPEsgoShadowArrayX[iWhichSubset * m_pesgo.PeData.Points + iWhichSignal] = (float)adCurrentFreqsHz[iWhichSignal];
                            afPEsgoShadowArrayY[iWhichSubset * m_pesgo.PeData.Points + iWhichSignal] = DataGlobals.ScanBaselineValue_dBm;
                        }

                    Api.PEvset(m_pesgo.PeSpecial.HObject, 2135, afPEsgoShadowArrayX, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);
                    Api.PEvset(m_pesgo.PeSpecial.HObject, 2140, afPEsgoShadowArrayY, m_pesgo.PeData.Subsets * m_pesgo.PeData.Points);
                    NewDaqSession = false;
                }


                // Populates the entire set of cached data with the BASELINE value and Frequency of zero
                for (int iWhichSubset = 0; iWhichSubset < m_pesgo.PeData.Subsets; iWhichSubset++)
                {
                    // Resets every entry to X 0 and the baseline. Subsets above 1, which the loop
                    // below does not write, are sent in that state.
                    for (int iWhichSignal = 0; iWhichSignal < m_pesgo.PeData.Points; iWhichSignal++)
                    {
                        afPEsgoShadowArrayX[iWhichSubset * m_pesgo.PeData.Points + iWhichSignal] = 0;
                        afPEsgoShadowArrayY[iWhichSubset * m_pesgo.PeData.Points + iWhichSignal] = DataGlobals.ScanBaselineValue_dBm;
                    }
                }


                // ************************************************************************************
                // ****** COPY THE ABOVE SIGNAL-STRENGTH DATA TO THE PROEssentials CHART ARRAYS *******
                // ************************************************************************************    

                for (int iSubset = 0; iSubset < m_pesgo.PeData.Subsets; iSubset++)
                {
                    // Iterates over the chart's point count, not iNBuckets. Both input arrays must
                    // hold at least Points entries, or the indexing throws and the method returns
                    // false.
                    for (int iNextChartData = 0; iNextChartData < m_pesgo.PeData.Points; iNextChartData++)
                    {
                        switch (iSubset)
                        {
                            // Subset 0 holds the current scan: X is the frequency, which is also
                            // saved in MyXData_Saved, and Y is the current value.
                            case 0:
                                {
                                    afPEsgoShadowArrayX[iSubset * m_pesgo.PeData.Points + iNextChartData] = (float)adCurrentFreqsHz[iNextChartData];
                                    MyXData_Saved[iSubset * m_pesgo.PeData.Points + iNextChartData] = (float)adCurrentFreqsHz[iNextChartData];
                                    afPEsgoShadowArrayY[iSubset * m_pesgo.PeData.Points + iNextChartData] = aiCurrentVals[iNextChartData];
                                }
                                break;
                            // Subset 1 is the peak-hold trace. Its stored maximum only rises: with
                            // a stored -90 and a current -85 it becomes -85, while a current -95
                            // leaves -90. X is shifted right by one bucket width.
                            case 1:
                                {
                                    switch (TypeOfSpectrum)
                                    {
                                        case SpectrumType.FullSpectrum:
                                            {
                                                if (aiCurrentVals[iNextChartData] > DataGlobals.PeakHoldSignalStrengths[iNextChartData])
                                                    DataGlobals.PeakHoldSignalStrengths[iNextChartData] = aiCurrentVals[iNextChartData];

                                                afPEsgoShadowArrayX[iSubset * m_pesgo.PeData.Points + iNextChartData] = (float)(adCurrentFreqsHz[iNextChartData] + dBucketWidth_Hz);
                                                MyXData_Saved[iSubset * m_pesgo.PeData.Points + iNextChartData] = (float)(adCurrentFreqsHz[iNextChartData] + dBucketWidth_Hz);
                                                afPEsgoShadowArrayY[iSubset * m_pesgo.PeData.Points + iNextChartData] = DataGlobals.PeakHoldSignalStrengths[iNextChartData];
                                            }
                                            break;
                                        case SpectrumType.RoiSpectrum:
                                            {
                                                if (aiCurrentVals[iNextChartData] > DataGlobals.RoiPeakHoldSignalStrengths[iNextChartData])
                                                    DataGlobals.RoiPeakHoldSignalStrengths[iNextChartData] = aiCurrentVals[iNextChartData];

                                                afPEsgoShadowArrayX[iSubset * m_pesgo.PeData.Points + iNextChartData] = (float)(adCurrentFreqsHz[iNextChartData] + dBucketWidth_Hz);
                                                MyXData_Saved[iSubset * m_pesgo.PeData.Points + iNextChartData] = (float)(adCurrentFreqsHz[iNextChartData] + dBucketWidth_Hz);
                                                afPEsgoShadowArrayY[iSubset * m_pesgo.PeData.Points + iNextChartData] = DataGlobals.RoiPeakHoldSignalStrengths[iNextChartData];
                                            }
                                            break;
                                        // Any other spectrum type returns false at the first
                                        // subset 1 point, before the PEvset calls. The chart data
                                        // is then not updated, though MyXData_Saved has already
                                        // been replaced.
                                        default:
                                            return false;
                                    }



                                    // Visibility is applied after the peak-hold update. A hidden
                                    // trace still keeps its maxima and its saved X, so
                                    // RescaleYAxis can show it again later.
                                    switch (TypeOfSpectrum)
                                    {
                                        case SpectrumType.FullSpectrum:
                                            {
                                                if (!DataGlobals.FULL_IsMaximaTraceVisible)
                                                {
                                                    afPEsgoShadowArrayX[iSubset * m_pesgo.PeData.Points + iNextChartData] = -1;
                                                    afPEsgoShadowArrayY[iSubset * m_pesgo.PeData.Points + iNextChartData] = DataGlobals.ScanBaselineValue_dBm;
                                                }
                                            }
                                            break;
                                        case SpectrumType.RoiSpectrum:
                                            {
                                                if (!DataGlobals.ROI_IsMaximaTraceVisible)
                                                {
                                                    afPEsgoShadowArrayX[iSubset * m_pesgo.PeData.Points + iNextChartData] = -1;
                                                    afPEsgoShadowArrayY[iSubset * m_pesgo.PeData.Points + iNextChartData] = DataGlobals.ScanBaselineValue_dBm;
                                                }
                                            }
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                }

                // Sends the finished shadow arrays in one call per axis, sized Subsets * Points.
                int iSizeX = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points;
                Api.PEvset(m_pesgo.PeSpecial.HObject, 2135, afPEsgoShadowArrayX, iSizeX);
                int iSizeY = m_pesgo.PeData.Subsets * m_pesgo.PeData.Points;
                Api.PEvset(m_pesgo.PeSpecial.HObject, 2140, afPEsgoShadowArrayY, iSizeY);
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }


        // ************************************************************************************
        public void UpdateSubtractedBaselineAnnotation()
        {
            // Each annotation helper here wraps a fresh Annotations object around the same graph
            // and hands the drawing to it.
            Annotations clsAnnotations = new Annotations(m_pesgo);
            clsAnnotations.DrawSubtractedBaseline();
        }


        // ************************************************************************************
        public void UpdateWhitespaceThresholdAnnotation(bool bShow)
        {
            Annotations clsAnnotations = new Annotations(m_pesgo);
            clsAnnotations.DrawWhitespaceThreshold(bShow);
        }


        // *********************************************************************************
        public void RemoveRegionOfInterest()
        {
            Annotations clsAnnotations = new Annotations(m_pesgo);
            // Draws the ROI with show set to false and empty text, then sets RemoveRoiAnnotation.
            clsAnnotations.DrawROI(m_pesgo, m_pesgo, false, "");
            RemoveRoiAnnotation = true;
        }


        // ********************************************************************************
        public void UpdateTransmitterAnnotation(int iWhichTransmitter, double dXPos, double dYPos, bool bShow)
        {
            // The index selects the hotspot to change. Callers hide one by passing 0, 0 and false.
            Annotations clsAnnotations = new Annotations(m_pesgo);
            clsAnnotations.DrawTransmitterHotspot(iWhichTransmitter, dXPos, dYPos, bShow);
        }


        // ********************************************************************************
        public void UpdateWhiteSpaceSpans(ArrayList arrWhiteSpaceRegions)
        {
            Annotations clsAnnotations = new Annotations(m_pesgo);

            // Whitespace spans are drawn only for FullSpectrum and WhiteSpectrum; every other type
            // draws nothing.
            switch (TypeOfSpectrum)
            {
                case SpectrumType.FullSpectrum:
                    clsAnnotations.DrawWhiteSpaceSpans(arrWhiteSpaceRegions, true);
                    break;
                case SpectrumType.RoiSpectrum:
                case SpectrumType.MonitoredFrequencies:
                case SpectrumType.WhitespaceSpans:
                    break;
                case SpectrumType.WhiteSpectrum:
                    clsAnnotations.DrawWhiteSpaceSpans(arrWhiteSpaceRegions, true);
                    break;
                default:
                    break;
            }
        }


        // ********************************************************************
        public void UpdateChart_LockoutRegions(bool bShow)
        {
            Annotations clsAnnotations = new Annotations(m_pesgo);

            // DrawLockoutRegions always receives true here, whatever bShow holds.
            clsAnnotations.DrawLockoutRegions(true);

            // Requests a redraw of the graph through OurMainUiContext.Post with
            // UpdateGui.FastRedrawEx_Pesgo and the graph as its state.
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);
        }





        // *********************************************************************************
        private void CreateChart_I(SpectrumType eSpectrumType, bool bIsNewDaqSession, int iNBuckets)
        {
            // Forwards only the spectrum type and bucket count to CreateChart.
            CreateChart(eSpectrumType, iNBuckets);
        }


        // ************************************************************************************
        // ************************************************************************************
        // ************************************************************************************
        // ************************************************************************************
        // ************************************************************************************
        // ************************************************************************************
        public void CreateChart(SpectrumType eSpectrumType, int iNBuckets)
        {

            // Stores the bucket count before the base build runs.
            ThisChart = this;
            NDataPoints = iNBuckets;


            // Builds the chart itself through the base class; the rest of this method configures
            // it for eSpectrumType.
            base.CreateChart(eSpectrumType);

            switch (eSpectrumType)
            {
                case SpectrumType.WhiteSpectrum:
                case SpectrumType.IntermodTransmitters:
                    // For WhiteSpectrum and IntermodTransmitters, assignment traces and
                    // annotations from any earlier chart are cleared after the build. This does
                    // not recurse, because UpdateChart_RemoveChannelAssignments passes the current
                    // point count to UpdateChart_HideTrace.
                    UpdateChart_RemoveChannelAssignments();
                    UpdateChart_HidePreviousAnnotations();
                    break;
            }


            Annotations clsAnnotations = new Annotations(m_pesgo);

            // Clears any whitespace spans by passing a null list and false.
            clsAnnotations.DrawWhiteSpaceSpans(null, false);


            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                    // X range comes from the DataGlobals start and end frequencies, or the ROI
                    // pair for RoiSpectrum. MonitoredFrequencies and WhitespaceSpans leave X
                    // scaling as the base set it.
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    break;
                case SpectrumType.RoiSpectrum:
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_RoiStartFrequency, DataGlobals.SpectrumTrace_RoiEndFrequency);
                    break;
                case SpectrumType.WhiteSpectrum:
                case SpectrumType.IntermodTransmitters:
                    pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    break;
            }

            pecommon.SetYScalingMode(ManualScaleControl.MinMax, -118, -30); // Always start with this range

            // The redraw is requested after the starting Y range is set and before the configured
            // scaling replaces it.
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);

            if (TracesUseAutoScaling)
                this.pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
            else
                this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);


            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.RoiSpectrum:
                    m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                    m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Line;
                    m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
                    break;
                case SpectrumType.WhiteSpectrum:
                    // WhiteSpectrum gives subsets 0 and 1 one axis each and overlaps them. Axis 0
                    // follows the configured scaling, and axis 1 is fixed at 0 to 100 and shown on
                    // the second-left side. WorkingAxis goes back to 0 so later Y scaling calls
                    // change axis 0.
                    m_pesgo.PeGrid.MultiAxesSubsets[0] = 1;
                    m_pesgo.PeGrid.MultiAxesSubsets[1] = 1;
                    m_pesgo.PeGrid.OverlapMultiAxes[0] = 2; // THIS IS THE OVERLAP BUTTON

                    // ****** THIS PREVENTS SCALING OF THE SECOND Y-AXIS ****
                    m_pesgo.PeGrid.WorkingAxis = 0;
                    if (TracesUseAutoScaling)
                        this.pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
                    else
                        this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);

                    m_pesgo.PeGrid.WorkingAxis = 1;
                    this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0, 100);
                    m_pesgo.PeGrid.Option.ShowYAxis = ShowAxis.SecondLeft;
                    m_pesgo.PeGrid.WorkingAxis = 0;


                    m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                    // Subset 1 is drawn as an area on the second axis, and subsets 0 and 2 as
                    // lines.
                    m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Area;
                    m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
                    break;
                case SpectrumType.IntermodTransmitters:
                    // IntermodTransmitters uses the same two-axis layout as WhiteSpectrum. The
                    // difference is that axis 0 is fixed at -118 to -30, whatever
                    // TracesUseAutoScaling holds.
                    m_pesgo.PeGrid.MultiAxesSubsets[0] = 1;
                    m_pesgo.PeGrid.MultiAxesSubsets[1] = 1;
                    m_pesgo.PeGrid.OverlapMultiAxes[0] = 2; // THIS IS THE OVERLAP BUTTON

                    // ****** THIS PREVENTS SCALING OF THE SECOND Y-AXIS ****
                    m_pesgo.PeGrid.WorkingAxis = 0;
                    this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, -118, -30);

                    m_pesgo.PeGrid.WorkingAxis = 1;
                    this.pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0, 100);
                    m_pesgo.PeGrid.Option.ShowYAxis = ShowAxis.SecondLeft;
                    m_pesgo.PeGrid.WorkingAxis = 0;


                    m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                    m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Area;
                    m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
                    break;
                case SpectrumType.MonitoredFrequencies:
                case SpectrumType.WhitespaceSpans:
                default:
                    m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
                    m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Line;
                    m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
                    break;
            }

            // Hides the legend line symbol for subsets 0 to 3.
            m_pesgo.PeLegend.SubsetLineTypes[0] = LineType.HiddenLine;
            m_pesgo.PeLegend.SubsetLineTypes[1] = LineType.HiddenLine;
            m_pesgo.PeLegend.SubsetLineTypes[2] = LineType.HiddenLine;
            m_pesgo.PeLegend.SubsetLineTypes[3] = LineType.HiddenLine;


            // Labels use the "#.#" format: 470e6 Hz gives "Start: 470 MHz" and 470.24e6 gives
            // "Start: 470.2 MHz". A frequency of 0 formats as empty text. MonitoredFrequencies and
            // WhitespaceSpans keep both labels empty.
            string strStartFrequency = "";
            string strEndFrequency = "";

            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.WhiteSpectrum:
                case SpectrumType.IntermodTransmitters:
                    strStartFrequency = "Start: " + string.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_StartFrequency / 1.0e6);
                    strEndFrequency = "Stop: " + string.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_EndFrequency / 1.0e6);
                    break;
                case SpectrumType.RoiSpectrum:
                    strStartFrequency = "Start: " + string.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_RoiStartFrequency / 1.0e6);
                    strEndFrequency = "Stop: " + string.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_RoiEndFrequency / 1.0e6);
                    break;
                case SpectrumType.MonitoredFrequencies:
                case SpectrumType.WhitespaceSpans:
                default:
                    break;
            }

            // The start and stop labels share one bottom title, joined by "||".
            m_pesgo.PeString.MultiBottomTitles[0] = strStartFrequency + "||" + strEndFrequency;
            m_pesgo.PeString.MultiBottomTitles[1] = " "; // Space needed to create empty left-most label of axis

            m_pesgo.PeGrid.WorkingAxis = 0;
            // Turns on custom grid numbers for both axes, with axis 0 as the working axis.
            m_pesgo.PeGrid.Option.CustomGridNumbersY = true;
            m_pesgo.PeGrid.Option.CustomGridNumbersX = true;

            // Turns off cursor prompting. WhiteSpectrum and IntermodTransmitters also disable
            // zooming through SetUserInterfaceAllow.
            pecommon.SetCursorPrompting(false, CursorPromptLocation.CenterChart);

            switch (eSpectrumType)
            {
                case SpectrumType.IntermodTransmitters:
                case SpectrumType.WhiteSpectrum:
                    {
                        pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
                    }
                    break;
            }

            switch (eSpectrumType)
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.RoiSpectrum:
                case SpectrumType.WhiteSpectrum:
                case SpectrumType.IntermodTransmitters:
                    // For the four scan types, table annotation 0 is one row of six columns in the
                    // north-east corner against the second-left axis. Cell 0,0 is boxed text in
                    // the table's background color, cell 0,1 starts empty, and columns 0 and 1 get
                    // widths 0 and 25.
                    m_pesgo.PeAnnotation.Table.Working = 0;
                    m_pesgo.PeAnnotation.Table.Rows = 1;
                    m_pesgo.PeAnnotation.Table.Columns = 6;
                    m_pesgo.PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.BoxedText;
                    m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(73, 88, 108);
                    m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
                    m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
                    m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;
                    m_pesgo.PeAnnotation.Table.Show = true;
                    m_pesgo.PeAnnotation.Table.Location = SGraphTALocation.NorthEast;
                    m_pesgo.PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.SecondLeft;
                    m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb(73, 88, 108);
                    m_pesgo.PeAnnotation.Table.Border = TABorder.SingleLine;
                    break;
            }
        }
    }
}
