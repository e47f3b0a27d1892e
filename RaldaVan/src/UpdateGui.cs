using System;
using System.Drawing;
using System.Windows.Forms;


using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using ComponentFactory.Krypton.Toolkit;

using CalvaTro;

using ControlsBRAVATIX;

namespace RaldaVan
{
    public class VerticalTraceBar
    {
        ////////////////////////////////////////////////////////
        // Constructors
        ////////////////////////////////////////////////////////
        #region Constructors

        // Default constructor
        public VerticalTraceBar()
        {
        }

        #endregion

        /// <summary>
        /// The marker position as a percentage of the span, from 0 to 100.
        /// </summary>
        public int m_iPercent;
        public BasicTracesRFX m_Trace;
    }






    public class UpdateGui
    {
        ////////////////////////////////////////////////////////
        // Manage Spectrum
        ////////////////////////////////////////////////////////
        private static int s_iCount_PreviousPeDataPoints =0; // actually this controls blanking out line on PE Chart for new spectrum settings
        /// <summary>
        /// These buffers are shared by every call and hold up to 14000 condensed points.
        /// </summary>
        private static long[] s_ai64RealTimeFrequenciesHZ = new long[14000];
        private static int[] s_aiRealTimeSignalStrengthsDbm = new int[14000];



        ////////////////////////////////////////////////////////
        // Gui manipulations
        ////////////////////////////////////////////////////////
        public static void FastRedrawEx_Pesgo(object userData)
        {
            try
            {
                Pesgo pe = (Pesgo)userData;
                // The control can be disposed while a redraw is still queued, so that case is
                // skipped.
                if (null == pe || pe.IsDisposed)
                    return;

                if (DataGlobals.OurMainUiContext == null)
                    return;

                int c;
                // These reads are discarded; only the invalidate and refresh below affect the
                // chart.
                c = pe.PeData.Subsets;
                c = pe.PeData.Points;
                pe.Invalidate();
                pe.Refresh();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }
            return;
        }

        public static void FastRedrawEx_Pego(object userData)
        {
            try
            {
                Pego pe = (Pego)userData;
                if (null == pe || pe.IsDisposed)
                    return;

                if (DataGlobals.OurMainUiContext == null)
                    return;

                int c;
                c = pe.PeData.Subsets;
                c = pe.PeData.Points;
                pe.Invalidate();
                pe.Refresh();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }
            return;
        }

        public static void FastRedrawEx_Pe3do(object userData)
        {

            try
            {

                Pe3do pe = (Pe3do)userData;
                if (null == pe || pe.IsDisposed)
                    return;

                if (DataGlobals.OurMainUiContext == null)
                    return;

                // 3D and pie charts need their image rebuilt before a refresh will show new data.
                pe.PeFunction.ReinitializeResetImage();
                pe.Refresh();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }
            return;
        }

        public static void FastRedrawEx_Pepco(object userData)
        {

            try
            {

                Pepco pe = (Pepco)userData;
                if (null == pe || pe.IsDisposed)
                    return;

                if (DataGlobals.OurMainUiContext == null)
                    return;

                pe.PeFunction.ReinitializeResetImage();
                pe.Refresh();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }
            return;
        }

        public static void UpdateVerticalTraceBar(object userData)
        {
            try
            {
                // Protect the method against being called with a null argument.
                if (userData == null)
                    return;

                // Don't try to redraw in real time mode
                if (DataGlobals.MonitoredBandsMode || DataGlobals.MonitoredFrequenciesMode)
                {
                    return;
                }

                // Make a reference to our instance's data
                VerticalTraceBar verticalTraceBar = (VerticalTraceBar)userData;
                BasicTracesRFX trace = verticalTraceBar.m_Trace;
                Pesgo pesgo = trace.m_pesgo;

                // Prohibit code from being called after the PE control has been disposed.
                if (null == pesgo || pesgo.IsDisposed)
                    return;

                // Get our current percent from the trace bar
                int iPercent = verticalTraceBar.m_iPercent;

                // NewDaqSession is set in the DAQ dispatcher to indicate that the spectrum setting have changed, and
                // we must recreate the charts
                if (trace.NewDaqSession == true)
                {
                    // A new acquisition session rebuilds the chart once, and the flag is then
                    // cleared.
                    trace.CreateChart(SpectrumType.FullSpectrum);
                    trace.NewDaqSession = false;
                }

                // The previous data is first blanked out so that stale values don't distort the new spectrum shape.
                // Find an array space where we can add what will become the displayed X & Y data
                // but only if the current data's point count exceeds the current max space available
                if (DataGlobals.RealTimeCount >= DataGlobals.PreviousRealTimeCount)
                {
                    // When no bucket count is suggested, at least 2000 slots are reserved. A
                    // suggested bucket count replaces that.
                    int nBlankElementsBeyondTopOfCurrentRealTimeData = Math.Max(DataGlobals.RealTimeCount, 2000);
                    if (DataGlobals.RealTimeSuggestedNBuckets > 0)
                        nBlankElementsBeyondTopOfCurrentRealTimeData = DataGlobals.RealTimeSuggestedNBuckets;

                    int iCount_NewPeDataPoints = Helpers.CondenseRealTimeRawData(ref s_ai64RealTimeFrequenciesHZ, ref s_aiRealTimeSignalStrengthsDbm,
                        DataGlobals.RealTimeCount, nBlankElementsBeyondTopOfCurrentRealTimeData);
                    // If condensing gives no points, the marker is not moved either.
                    if (iCount_NewPeDataPoints == 0)
                        return;

                    // Each array is sized to the larger of the new and old counts so the old
                    // points can be blanked.
                    float[] newAfXData = new float[Math.Max(iCount_NewPeDataPoints, s_iCount_PreviousPeDataPoints)];
                    float[] newAfYData = new float[Math.Max(iCount_NewPeDataPoints, s_iCount_PreviousPeDataPoints)];
                    float vmin = 0;
                    for (int i = 0; i < s_iCount_PreviousPeDataPoints; ++i)
                    {
                        newAfXData[i] = 0;
                        newAfYData[i] = 0;
                    }

                    // The old points are zeroed first so no tail from a longer earlier trace stays
                    // on screen.
                    Api.PEvsetEx(pesgo.PeSpecial.HObject, 2135, 0, s_iCount_PreviousPeDataPoints, newAfXData, ref vmin);
                    Api.PEvsetEx(pesgo.PeSpecial.HObject, 2140, 0, s_iCount_PreviousPeDataPoints, newAfYData, ref vmin);
                    // The point count is changed only when no bucket count is suggested; otherwise
                    // the chart keeps its size.
                    if (DataGlobals.RealTimeSuggestedNBuckets == 0)
                        pesgo.PeData.Points = iCount_NewPeDataPoints;

                    for (int i = 0; i < iCount_NewPeDataPoints; ++i)
                    {
                        newAfXData[i] = s_ai64RealTimeFrequenciesHZ[i];
                        newAfYData[i] = s_aiRealTimeSignalStrengthsDbm[i];
                    }

                    Api.PEvsetEx(pesgo.PeSpecial.HObject, 2135, 0, iCount_NewPeDataPoints, newAfXData, ref vmin);
                    Api.PEvsetEx(pesgo.PeSpecial.HObject, 2140, 0, iCount_NewPeDataPoints, newAfYData, ref vmin);

                    // Set the first point once more on its own
                    newAfXData[0] = s_ai64RealTimeFrequenciesHZ[0];
                    newAfYData[0] = s_aiRealTimeSignalStrengthsDbm[0];
                    // The first point is written again as a one-point set after the full load.
                    Api.PEvsetEx(pesgo.PeSpecial.HObject, 2135, 0, 1, newAfXData, ref vmin);
                    Api.PEvsetEx(pesgo.PeSpecial.HObject, 2140, 0, 1, newAfYData, ref vmin);

                    // All right, we're ok to reset the originating index for the next new blank space
                    DataGlobals.PreviousRealTimeCount = DataGlobals.RealTimeCount;

                    // And let's not forget to update the count upon which the next new blank will be created
                    s_iCount_PreviousPeDataPoints = iCount_NewPeDataPoints;
                }

                // Place the vertical trace bar at the given percentage of the frequency range
                float fStartFreq = DataGlobals.SpectrumTrace_StartFrequency;
                float fNarrowedFreqRange = DataGlobals.SpectrumTrace_EndFrequency - fStartFreq;
                float fv = ((float)iPercent) / 100.0F;
                // For example, 2400 to 2500 MHz at 25% puts the marker at 2425 MHz.
                float vpoint = fStartFreq + fv * fNarrowedFreqRange;
                pesgo.PeAnnotation.Line.XAxis[0] = vpoint;
                pesgo.PeAnnotation.Line.XAxisType[0] = LineAnnotationType.TopScaleTick;
                pesgo.PeAnnotation.Line.XAxisColor[0] = Color.FromArgb(160, 160, 200);

                pesgo.Refresh();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }
            return;
        }

    }
}
