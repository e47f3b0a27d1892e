/*
 * Shows, for each Wi-Fi channel of the current ISM mode, the signal-strength delta from
 * IsmBand.ChannelDeltas as a floating stacked bar on a 0..100 scale. The constructor and Recreate
 * set one subset with one point per channel and label each point with its channel number. Then
 * CreateChart applies the shared setup and scaling and zeroes the data. UpdateData_Real gathers
 * the deltas and passes them to Convert_dBm_To_Raw, which turns each into two heights. These are
 * written into the chart's Y and Z data before a redraw. Channel order and mode are read from
 * shared IsmBand state at each call.
 */
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System;
using CalvaTro;

namespace RaldaVan
{
    public class DifferentialChannels_WifiSurveyor : BasicDeltaChannels
    {
        public DifferentialChannels_WifiSurveyor()
        {
            // Chart formatting
            PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Differentials View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "Delta Signal Strengths";
            BRAVATIX_XAxisLabel = "Channel";
            BRAVATIX_YAxisLabel = "Signal Strength";
            // One subset with one point per channel, so each bar is a channel rather than a step
            // in time.
            BRAVATIX_NSubsets = 1;
            BRAVATIX_NDataPoints = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            m_dMinYCoordinate = 0.0;
            m_dMaxYCoordinate = 100.0;
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, m_dMinYCoordinate, m_dMaxYCoordinate);
            PointLabels.Clear();
            // Labels are the channel numbers as text, and in an unknown mode the 2.4 GHz list is
            // used. Every one of the COUNT_WIFICHANNELS_24X_5X points reads that list by index, so
            // the list must hold at least that many entries.
            for (int i = 0; i < BRAVATIX_NDataPoints; i++)
            {
                switch (IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        PointLabels.Add(IsmBand.AvailableChannels24X[i] + "");
                        break;
                    case IsmMode.ISM_5X:
                        PointLabels.Add(IsmBand.AvailableChannels5X[i] + "");
                        break;
                    default:
                        PointLabels.Add(IsmBand.AvailableChannels24X[i] + "");
                        break;
                }
            }
            CreateChart();
        }

        #region Recreate
        /// <summary>
        /// Uses the same unset markers as the other charts, and a new point count also rebuilds the
        /// point labels from the current mode's channel list. Unlike the constructor, an unknown
        /// mode here leaves the labels empty.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange) ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                PeData.Points = BRAVATIX_NDataPoints = props.PropNDataPoints;
                PointLabels.Clear();
                for (int i = 0; i < PeData.Points; i++)
                {
                    switch (IsmBand.Instance.CurrentIsmMode)
                    {
                        case IsmMode.ISM_24X:
                            PointLabels.Add(IsmBand.AvailableChannels24X[i] + "");
                            break;
                        case IsmMode.ISM_5X:
                            PointLabels.Add(IsmBand.AvailableChannels5X[i] + "");
                            break;
                        default:
                            break;
                    }
                }
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) BRAVATIX_NSubsets = props.PropNSubsets;
            CreateChart(); // now just recreate it so tht data can be linked to wifi receiver thread
        }
        #endregion

        /****************************************************/
        /* Convert_dBm_To_Raw                               */
        /* Remaps raw into stacked bar format               */
        /****************************************************/
        #region Convert_dBm_To_Raw
        public void Convert_dBm_To_Raw(float[] afDelta_dBm, ref float[] afDelta_Raw, ref float[] afDelta_Float)
        {
            // Maps each delta's magnitude linearly from 0..115 onto 0..50. It interpolates between
            // the pairs (lowDeltaPrev, highDeltaPrev) = (0, 0) and (lowDelta, highDelta) = (115,
            // 50), then clamps the result to 0..50. Example: a delta of -23 is 23/115 = 0.2 of the
            // way, which gives 0.2 * 50 = 10.
            int lowDeltaPrev = 0;
            int lowDelta = 115;
            int highDeltaPrev = 0;
            int highDelta = 50;
            double lowDeltaTest = 0;
            double highDeltaTestProjected = 0;
            double highDeltaTestActual = 0;
 
            Int32 Idx;
            // Reads and writes COUNT_WIFICHANNELS_24X_5X entries, so all three arrays must be at
            // least that long.
            for (Idx = 0; Idx < IsmBand.COUNT_WIFICHANNELS_24X_5X; Idx++) // need to abs because lower values bump us down, not up
            {
                Double dVal = Math.Abs(afDelta_dBm[Idx]);
                lowDeltaTest = (dVal - lowDeltaPrev);
                highDeltaTestProjected = lowDelta - lowDeltaPrev;
                highDeltaTestActual = lowDeltaTest / highDeltaTestProjected;
                dVal = highDeltaPrev * (1 - highDeltaTestActual) + highDelta * highDeltaTestActual;
                // The clamp matters for large deltas: a magnitude of 150 gives 65.2, which is cut
                // to 50.
                if (dVal < 0) dVal = 0;
                if (dVal > 50) dVal = 50;
                if (afDelta_dBm[Idx] == 0) // should not happen but is not theoretically impossible => assume settings from first ap used equal this and pack wif base 50%
                {
                    // For a zero delta the computed value is ignored, and the two parts become a
                    // fixed 50 and 4.
                    afDelta_Float[Idx] = 50;
                    afDelta_Raw[Idx] = 4;
                }
                else if (afDelta_dBm[Idx] < 0)
                {
                    // For a negative delta the two parts sum to 50: -23 gives Float 40 and Raw 10,
                    // and -150 gives Float 0 and Raw 50.
                    afDelta_Float[Idx] = 50 - (float)dVal;
                    afDelta_Raw[Idx] = (float)dVal;
                }
                else
                {
                    // For a positive delta Float stays at 50 and Raw carries the scaled size: +23
                    // gives 50 and 10.
                    afDelta_Float[Idx] = 50;
                    afDelta_Raw[Idx] = (float)dVal;
                }
            }
        }
        #endregion

        #region public override bool UpdateData_Real()
        /// <summary>
        /// Rebuilds the whole bar set from the current IsmBand.ChannelDeltas on each call instead
        /// of appending. Returns false if the form is disposed or on any exception.
        /// </summary>
        public override bool UpdateData_Real()
        {
            try
            {
                if (IsDisposed) return false; // Form invalidation was triggering call after dispose

                /* Run functions on real data */
                UpdateData_Zero();
                float[] afDelta_dBm = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                float[] afDelta_Raw = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                float[] afDelta_Float = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                Array.Clear(afDelta_dBm, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(afDelta_Raw, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(afDelta_Float, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                // Deltas are looked up by channel number through the current mode's channel list.
                // In any other mode they all stay 0, which Convert_dBm_To_Raw turns into Float 50
                // and Raw 4 for every channel.
                for (int i = 0; i < IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
                {
                    switch (IsmBand.Instance.CurrentIsmMode)
                    {
                        case IsmMode.ISM_24X:
                            afDelta_dBm[i] = IsmBand.ChannelDeltas[IsmBand.AvailableChannels24X[i]];
                            break;
                        case IsmMode.ISM_5X:
                            afDelta_dBm[i] = IsmBand.ChannelDeltas[IsmBand.AvailableChannels5X[i]];
                            break;
                        default:
                            break;
                    }
                }
                // The method writes its results into the two arrays passed in, which are then
                // copied into the chart below.
                Convert_dBm_To_Raw(afDelta_dBm, ref afDelta_Raw, ref afDelta_Float);

                // Scaling
                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                PeGrid.Configure.ManualMinY = 0;
                PeGrid.Configure.ManualMaxY = 100;

                // Stacked bar specific
                for (int i = 0; i < PeData.Points; i++)
                {
                    // Writes PeData.Points entries, so a point count above
                    // COUNT_WIFICHANNELS_24X_5X indexes past the arrays and ends in the catch,
                    // returning false.
                    PeData.Y[0, i] = afDelta_Raw[i]; // lower level
                }
                PePlot.Allow.StackedData = true;
                PePlot.Allow.StackedData = true;
                PePlot.Allow.HorzBarStacked = true;
                PePlot.Method = GraphPlottingMethod.BarStacked;
                for (int i = 0; i < PeData.Points; i++)
                {
                    PeData.Z[0, i] = afDelta_Float[i];  // upper 'floating' level
                }
                PePlot.Option.FloatingStackedBars = true;
                // Reinitializes the chart and rebuilds its image so the new Y and Z values and the
                // stacked-bar settings take effect.
                PeFunction.ReinitializeResetImage();
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            return true;
        }
        #endregion

        #region public void CreateChart()
        /// <summary>
        /// Runs the shared setup, then applies a fixed 0..100 Y scale with custom Y grid numbers
        /// and zeroes the data. Nothing happens once the form is disposed. The range repeats the
        /// one set in the constructor, so change both together.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed) return; // Form invalidation was triggering call after dispose
            CreateChartCommon_I();

            // Scaling
            m_dMinYCoordinate = 0.0;
            m_dMaxYCoordinate = 100.0;
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, m_dMinYCoordinate, m_dMaxYCoordinate);
            PeGrid.Option.CustomGridNumbersY = true;
            UpdateData_Zero();
        }
        #endregion
    }
}
