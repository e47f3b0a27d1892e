/*
 * Builds a 3D spectrogram chart in which each channel is a subset and each stored sweep is a
 * point, with the throughput percentage on the Y axis. The constructor and Recreate set titles,
 * counts and labels, then call CreateChart. CreateChart builds the control, saves its state into
 * m_MemoryStream and loads zero data. UpdateData_Real depends on that saved stream: it reloads it,
 * writes the sweeps held in CircQData into the X, Y and Z arrays, and pushes them to the control.
 * It then saves the stream again for the next call. Errors are logged through DataGlobals and
 * reported as a false return.
 */
using System;
using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

#pragma warning disable 0168

namespace RaldaVan
{
    public class Eagle24x_ChannelSpectrogram2 : BasicChannelSpectrogram
    {
        /// <summary>
        /// Property ids handed to Api.PEvset in UpdateData_Real, one for each of the X, Y and Z
        /// arrays.
        /// </summary>
        private const int PEP_faXDATA = 2135;
        private const int PEP_faYDATA = 2140;
        private const int PEP_faZDATA = 2900;

        /// <summary>
        /// Counts are set before CreateChart so that the chart is built with one subset per channel
        /// and one point per sweep.
        /// </summary>
        public Eagle24x_ChannelSpectrogram2()
        {
            // Each title and label is set both on the control and on the matching BRAVATIX_ field,
            // so that Recreate can override them later.
            PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Spectrogram View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Throughput";
            BRAVATIX_YAxisLabel = "% Maximal Throughput";

            BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            BRAVATIX_NDataPoints = MyPe3do.MAX_SWEEPS;

            // Y-Axis
            double dMinYCoordinate = 0;
            double dMaxYCoordinate = 100;
            // The minimum is assigned first because the MaxYCoordinate setter passes the current
            // MinYCoordinate to the scaling call.
            MinYCoordinate = dMinYCoordinate;
            MaxYCoordinate = dMaxYCoordinate;

            CreateChart();
        }


        /// <summary>
        /// Applies only the properties that carry a value, then rebuilds the chart. A string equal
        /// to "&lt;empty&gt;" (in any case), ChartingMode.NoChange or PROP_NOT_SPECIFIED_INTEGER
        /// leaves the current setting untouched.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }
            if (!(props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!(props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!(props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!(props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
                // Subset labels are rewritten only when the new subset count equals the channel
                // count. Outside Radio5x mode they become 1..N. In Radio5x mode they come from
                // s_aiAvailabelChannels_5x, so subset 0 is labelled 36. Any other count keeps the
                // existing labels.
                if (BRAVATIX_NSubsets == IsmBand.COUNT_WIFICHANNELS_24X_5X && DataGlobals.CurrentRadioMode != RadioMode.Radio5x)
                {
                    SubsetLabels.Clear();
                    for (int i = 0; i < BRAVATIX_NSubsets; ++i)
                    {
                        SubsetLabels.Add((i + 1).ToString());
                    }
                }
                else if (BRAVATIX_NSubsets == IsmBand.COUNT_WIFICHANNELS_24X_5X)
                {
                    SubsetLabels.Clear();
                    for (int i = 0; i < BRAVATIX_NSubsets; ++i)
                    {
                        SubsetLabels.Add(s_aiAvailabelChannels_5x[i].ToString());
                    }
                }
            }

            CreateChart();
        }

        /// <summary>
        /// Gets or sets the Maximum Y Coordinate to the value specified. You can retrieve the true maximum
        /// values from the PeGrid.Configure.Max* properties. These properties are updated
        /// every time the chart is rendered or scrolled via the scrollbars.
        /// </summary>
        /// <value>Maximum Y Coordinate.</value>
        override public double MaxYCoordinate
        {
            get
            {
                return m_dMaxYCoordinate;
            }
            set
            {
                m_dMaxYCoordinate = value;

                // A positive maximum sets both ends of the Y axis manually. Zero or a negative
                // value sets only the minimum manually and leaves the maximum to the control.
                if (m_dMaxYCoordinate > 0)
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate);
                else
                    pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate);

                PeGrid.Option.CustomGridNumbersY = true;

                CommitProperties();
            }
        }

        public override bool UpdateData_Real()
        {
            if (CircQData == null)
                return false;

            try
            {

                if (IsDisposed) return false;

                // The stream saved by CreateChart or by the previous update is required. Reloading
                // it restores the control's saved state before new data is written. Without the
                // stream, the update is skipped and returns false.
                if (m_MemoryStream != null)
                {
                    PeFunction.LoadObjectFromStream(m_MemoryStream);
                    m_MemoryStream.Flush();
                }
                else
                {
                    return false;
                }

                // Scrollbars
                PeUserInterface.Scrollbar.ViewingHeight = ViewingHeight;
                PeUserInterface.Scrollbar.DegreeOfRotation = DegreeOfRotation;
                PeUserInterface.Scrollbar.HorzScrollBar = true;
                PeUserInterface.Scrollbar.VertScrollBar = true;

                // Holds one sweep, one value per channel, and is reused for every sweep in the
                // loop below.
                float[] sampledValues = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                object[] objArrSamplesInOrder;
                objArrSamplesInOrder = CircQData.GetSamplesInOrder();
                if (objArrSamplesInOrder[0] != null)
                    ((float[])(objArrSamplesInOrder[0])).CopyTo(sampledValues, 0);

                // Sweeps are read in the order GetSamplesInOrder returns them. The first null
                // entry ends the loop, so positions for later sweeps are not written in this call.
                for (int j = 0; j < MyPe3do.MAX_SWEEPS; ++j)
                {
                    if (objArrSamplesInOrder[j] == null)
                        break;

                    ((float[])(objArrSamplesInOrder[j])).CopyTo(sampledValues, 0);

                    for (int i = 0; i < PeData.Subsets; i++)
                    {
                        // The layout is subset-major: each subset owns MAX_SWEEPS consecutive
                        // slots, and sweep j lands in the reversed slot. For example, with 100
                        // sweeps, subset 2 and sweep 0 give 2*100 + 99 = 299. X there holds 1 and
                        // Z holds 3.
                        int nIndex = MyPe3do.MAX_SWEEPS - 1 - j;
                        int nIndex2 = i * MyPe3do.MAX_SWEEPS + nIndex;

                        MyXData[nIndex2] = j + 1;
                        MyZData[nIndex2] = i + 1;

                        MyYData[nIndex2] = (float)sampledValues[i];
                    }
                }

                // The element count Subsets * Points matches the layout above only while Points
                // equals MAX_SWEEPS.
                Api.PEvset(PeSpecial.HObject, PEP_faXDATA, MyXData, (PeData.Subsets * PeData.Points));
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyYData, (PeData.Subsets * PeData.Points));
                Api.PEvset(PeSpecial.HObject, PEP_faZDATA, MyZData, (PeData.Subsets * PeData.Points));

                // Reapplies the same Y scaling rule as the MaxYCoordinate setter after the stream
                // reload.
                if (MaxYCoordinate > 0)
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate);
                else
                    pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate);

                PeGrid.Option.CustomGridNumbersX = true;

                PeGrid.Option.CustomGridNumbersY = true;

                // The stream now holds the state including this update's data, and the next call
                // reloads it.
                m_MemoryStream = PeFunction.SaveObjectToStream();

                // A failure while redrawing is only logged; the update still returns true.
                try
                {
                    PeFunction.ReinitializeResetImage();
                }
                catch (Exception e)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(e.Message.ToString());
                }
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Must run before UpdateData_Real can succeed, because it creates the m_MemoryStream
        /// snapshot that the update reloads. The snapshot is taken before the zero data is loaded.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed) return;

            CreateChartCommon_I();

            m_MemoryStream = PeFunction.SaveObjectToStream();

            UpdateData_Zero(0);
            try
            {
                PeFunction.ReinitializeResetImage();
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
            }
        }  // CreateChart

        /// <summary>
        /// Channel numbers shown as subset labels in Radio5x mode, indexed by subset position.
        /// </summary>
        private static int[] s_aiAvailabelChannels_5x = new int[] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };

    }  // Eagle24x_ChannelSpectrogram2
}  // namespace RaldaVan
