/*
 * Shows per-channel peak signal strength over time as a 3-D spectrogram, with each channel as one
 * subset and each buffered sweep as one point along X. The constructor and Recreate set titles,
 * counts, channel labels and the Y range, and CreateChart builds the chart and saves a snapshot of
 * its state in m_MemoryStream. Each UpdateData_Real call adds a row of channel maxima to CircQData
 * and reloads that snapshot. It then fills the X, Y and Z arrays from the buffered rows and saves
 * a new snapshot. CreateChart must therefore run before any update can succeed.
 */
using CalvaTro;
using System;
using System.Collections.Generic;

namespace RaldaVan
{
    public class ChannelSpectrogram_WifiSurveyor : BasicChannelSpectrogram
    {
        public ChannelSpectrogram_WifiSurveyor()
        {
            base.PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Spectrogram";
            base.PeString.SubTitle = BRAVATIX_ChartSubtitle = "Signal Strength";
            BRAVATIX_YAxisLabel = "Signal Strength";

            // One subset per channel and one data point per buffered sweep.
            BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            BRAVATIX_NDataPoints = MyPe3do.MAX_SWEEPS;

            // MinYCoordinate is set first because the MaxYCoordinate setter reads it when applying
            // the scale. A value of -30 makes the setter choose the Min-only mode, and CreateChart
            // then forces the range to -115 through -30.
            MinYCoordinate = -115;
            MaxYCoordinate = -30;

            CreateChart();
        }

        /// <summary>
        /// Keeps any string equal to "&lt;empty&gt;" and any integer equal to
        /// DataGlobals.PROP_NOT_SPECIFIED_INTEGER at its current value, then rebuilds the chart.
        /// Each Prop string must be non-null, because Equals is called on it.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }

            if (props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }

            if (props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }

            if (props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }

            if (props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }

            if (props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                MinYCoordinate = props.PropMinYCoordinate;
            }

            if (props.PropMaxYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                MaxYCoordinate = props.PropMaxYCoordinate;
            }

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;

                // A new subset count rebuilds SubsetLabels from the current band's channel
                // numbers. Indices 0 through count-1 are read, so the count must not exceed that
                // list's length. An unknown mode is reset to ISM_24X on the shared IsmBand
                // instance.
                SubsetLabels.Clear();

                IsmMode mode = IsmBand.Instance.CurrentIsmMode;

                switch (mode)
                {
                    case IsmMode.ISM_24X:
                        for (int ii = 0; ii < BRAVATIX_NSubsets; ii++)
                        {
                            SubsetLabels.Add(IsmBand.AvailableChannels24X[ii].ToString());
                        }
                        break;
                    case IsmMode.ISM_5X:
                        for (int ii = 0; ii < BRAVATIX_NSubsets; ii++)
                        {
                            SubsetLabels.Add(IsmBand.AvailableChannels5X[ii].ToString());
                        }
                        break;
                    default:
                        IsmBand.Instance.CurrentIsmMode = IsmMode.ISM_24X;
                        for (int ii = 0; ii < BRAVATIX_NSubsets; ii++)
                        {
                            SubsetLabels.Add(IsmBand.AvailableChannels24X[ii].ToString());
                        }
                        break;
                }
            }
            CreateChart();
        }

        public override double MaxYCoordinate
        {
            get
            {
                return m_dMaxYCoordinate;
            }
            // A positive maximum fixes both ends of the Y axis. Zero or below fixes only the
            // minimum, so -30, for example, leaves the top to the chart. Every assignment commits
            // properties immediately.
            set
            {
                m_dMaxYCoordinate = value;

                if (m_dMaxYCoordinate > 0)
                {
                    pecommon.SetYScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, MinYCoordinate, (double)m_dMaxYCoordinate);
                }
                else
                {
                    pecommon.SetYScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.Min, MinYCoordinate, (double)m_dMaxYCoordinate);
                }
                CommitProperties();
            }
        }


        /// <summary>
        /// Builds a row with one entry per channel slot, each starting at -115 and set to that
        /// channel's maximum for the current band. The row is appended to CircQData. Returns false,
        /// after logging, if anything throws.
        /// </summary>
        protected bool UpdateData_CircQ_I()
        {
            try
            {
                float[] newData = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];

                for (int ii = 0; ii < newData.Length; ii++)
                {
                    newData[ii] = (float)-115.0;
                }

                IsmBand.Instance.GetCountSupportedChannels();
                int fftMaxVal = -115;

                for (int ii = 0; ii < IsmBand.COUNT_WIFICHANNELS_24X_5X; ii++)
                {
                    switch (IsmBand.Instance.CurrentIsmMode)
                    {
                        case IsmMode.ISM_24X:
                            fftMaxVal = (int)IsmBand.ChannelMaxima[IsmBand.AvailableChannels24X[ii]];
                            break;

                        case IsmMode.ISM_5X:
                            fftMaxVal = (int)IsmBand.ChannelMaxima[IsmBand.AvailableChannels5X[ii]];
                            break;
                    }

                    newData[ii] = fftMaxVal;
                }
                CircQData.Add(newData);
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
        /// Returns false without drawing if the buffer or the saved snapshot is missing, the
        /// control is disposed, or the new row cannot be built.
        /// </summary>
        public override bool UpdateData_Real()
        {
            if (CircQData == null) return false;

            try
            {
                if (base.IsDisposed) return false;
                if (UpdateData_CircQ_I() == false) return false;

                if (m_MemoryStream != null)
                {
                    // Restores the state saved by CreateChart or by the previous update before new
                    // data is written.
                    PeFunction.LoadObjectFromStream(this.m_MemoryStream);
                    this.m_MemoryStream.Flush();
                }
                else return false;

                base.PeUserInterface.Scrollbar.ViewingHeight = ViewingHeight;
                base.PeUserInterface.Scrollbar.DegreeOfRotation = DegreeOfRotation;
                base.PeUserInterface.Scrollbar.HorzScrollBar = true;
                base.PeUserInterface.Scrollbar.VertScrollBar = true;

                float[] samples = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];

                object[] dequeData = CircQData.GetSamplesInOrder();
                if (dequeData[0] != null)
                    ((float[])dequeData[0]).CopyTo(samples, 0);

                for (int ii = 0; ii < MyPe3do.MAX_SWEEPS; ii++)
                {
                    if (dequeData[ii] == null) { break; }

                    ((float[])dequeData[ii]).CopyTo(samples, 0);

                    for (int jj = 0; jj < PeData.Subsets; jj++)
                    {
                        // Each sweep is written in reverse along X. For example, with MAX_SWEEPS
                        // 100, ii = 0 and channel jj = 2 give k = 99 and idx = 2 * 100 + 99 = 299,
                        // so each subset holds one contiguous block of MAX_SWEEPS points.
                        int k = MyPe3do.MAX_SWEEPS - 1 - ii;
                        int idx = jj * MyPe3do.MAX_SWEEPS + k;

                        // X is the one-based sweep number, Z is the one-based channel number, and
                        // Y is the channel's value for that sweep.
                        MyXData[idx] = ii + 1;
                        MyZData[idx] = jj + 1;
                        MyYData[idx] = (float)samples[jj];
                    }
                }

                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2900, MyZData, PeData.Subsets * PeData.Points);

                // Applies the same rule as the MaxYCoordinate setter, after the snapshot has been
                // loaded.
                if (MaxYCoordinate > 0)
                {
                    pecommon.SetYScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, MinYCoordinate, (double)m_dMaxYCoordinate);
                }
                else
                {
                    pecommon.SetYScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.Min, MinYCoordinate, (double)m_dMaxYCoordinate);
                }

                base.PeGrid.Option.CustomGridNumbersX = true;

                // The snapshot is retaken once the new data is in place, and the next call reloads
                // it.
                m_MemoryStream = PeFunction.SaveObjectToStream();

                // A failed redraw is logged, but the update still reports success.
                try
                {
                    PeFunction.ReinitializeResetImage();
                }
                catch (Exception ex)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(ex.Message.ToString());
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
        /// Forces Y to -115 through -30 and saves the snapshot before zeroing the data, so the
        /// first UpdateData_Real starts from this state. A failed reinitialise is logged and
        /// ignored.
        /// </summary>
        public void CreateChart()
        {
            if (base.IsDisposed) return;

            CreateChartCommon_I();

            pecommon.SetYScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, (double)-115, -30);

            m_MemoryStream = PeFunction.SaveObjectToStream();

            UpdateData_Zero(0);

            try
            {
                PeFunction.ReinitializeResetImage();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }
        }

    }
}
