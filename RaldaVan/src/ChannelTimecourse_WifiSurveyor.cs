/*
 * Plots a running timecourse of per-channel peak signal strength, with one line per Wi-Fi channel.
 * The constructor and Recreate set the chart text and the subset count. Then CreateChart applies
 * the shared setup, pins the Y axis to -115..-30 and zero-fills the data buffers through
 * UpdateData_Zero. Each UpdateData_Real call reads IsmBand.ChannelMaxima for the channels of the
 * current ISM mode and appends one time-labelled step with a value per subset. UpdateLineStyles
 * reads IsmBand.IsChannelIndexSelected so that selected channels get a different line type. The
 * mode and channel lists come from shared IsmBand state, so labels and values follow whatever mode
 * is current at each call.
 */
using CalvaTro;
using Gigasoft.ProEssentials;
using System.Security.Cryptography;
using System.Windows.Forms;
using Gigasoft.ProEssentials.Enums;
using System;


namespace RaldaVan
{
    /// <summary>
    /// Subset i stands for the i-th entry of the current mode's channel list, both in its label and
    /// in the value read from IsmBand.ChannelMaxima.
    /// </summary>
    public class ChannelTimecourse_WifiSurveyor : BasicChannelTimecourse
    {
        #region public ChannelTimecourse_WifiSurveyor()
        public ChannelTimecourse_WifiSurveyor()
        {
            // Chart formatting
            PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Timecourse";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "Signal Strength";
            BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Signal Strength";
            // These bounds match the manual Y range -115..-30 that CreateChart sets; change both
            // together.
            MaxYCoordinate = -30;
            MinYCoordinate = -115;

            // The chart is built only after the fields above are set, and CreateChart also
            // zero-fills the data buffers.
            CreateChart();
        }
        #endregion

        #region Recreate
        /// <summary>
        /// Applies only the properties the caller actually set, then rebuilds the chart with
        /// CreateChart. The string checks ignore case, so "&lt;EMPTY&gt;" also counts as unset. A
        /// null title or label string throws here, since Equals is called on it.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            // ChartingMode.NoChange and the strings "<empty>" and -99 act as "leave unchanged"
            // markers, so a caller can override only some properties.
            if (props.PropChartingMode != ChartingMode.NoChange) ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) BRAVATIX_NDataPoints = props.PropNDataPoints;
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                // The new count goes to both the chart and the BRAVATIX field, then the labels are
                // rebuilt by position. For example, 3 subsets in 2.4 GHz mode give "Ch " plus the
                // first three entries of AvailableChannels24X. A count larger than the channel
                // list indexes past it. In any other mode the labels stay as they were.
                PeData.Subsets = BRAVATIX_NSubsets = props.PropNSubsets;
                switch (IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        for (int i = 0; i < PeData.Subsets; i++)
                        {
                            PeString.SubsetLabels[i] = "Ch " + IsmBand.AvailableChannels24X[i];
                        }
                        break;
                    case IsmMode.ISM_5X:
                        for (int i = 0; i < PeData.Subsets; i++)
                        {
                            PeString.SubsetLabels[i] = "Ch " + IsmBand.AvailableChannels5X[i];
                        }
                        break;
                    default:
                        break;
                }
            }
            CreateChart(); // now just recreate it so tht data can be linked to wifi receiver thread
        }
        #endregion

        #region public override bool UpdateData_Test()
        /// <summary>
        /// Defers entirely to the base class for test data.
        /// </summary>
        public override bool UpdateData_Test()
        {
            return base.UpdateData_Test();
        }
        #endregion

        #region UpdateData_Zero()
        /// <summary>
        /// Resets the chart to flat zero lines. Each subset's X values become 0..Points-1 and its Y
        /// values 0, stored subset after subset in one flat array.
        /// </summary>
        public override bool UpdateData_Zero()
        {
            // Grows the buffers first when Subsets*Points exceeds either array, so the flat
            // indexing below stays in range.
            if (MyXData.Length < (PeData.Subsets * PeData.Points) || MyYData.Length < (PeData.Subsets * PeData.Points))
            {
                ReDimension(PeData.Subsets, PeData.Points);
            }

            try
            {
                if (IsDisposed) return false; // Form invalidation was triggering call after dispose

                // zero out data set
                for (int i = 0; i < PeData.Subsets; i++)
                {
                    for (int j = 0; j < PeData.Points; j++)
                    {
                        // The flat index is subset * Points + point; with 10 points, subset 2
                        // point 3 lands at 23.
                        MyXData[(i * PeData.Points) + j] = j;
                        MyYData[(i * PeData.Points) + j] = 0;
                    }
                }
                // Both buffers are handed to the chart object with a count of Subsets*Points,
                // matching the entries filled above.
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                // Errors go to the debug log, and the caller sees false instead of an exception.
                return false;
            }
            return true;
        }
        #endregion

        #region UpdateLineStyles()
        /// <summary>
        /// Sets every subset to ThinSolid, then switches the subsets marked in
        /// IsmBand.IsChannelIndexSelected to ExtraExtraThinSolid. The selection array is read by
        /// subset position, not by channel number. CommitProperties pushes the new styles to the
        /// chart.
        /// </summary>
        public void UpdateLineStyles()
        {
            // update chart's original lines test data settings
            PeLegend.Style = LegendStyle.OneLine; // so it can be disabled by unchecking in list box
            for (int i = 0; i < PeData.Subsets; i++)
                PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
            for (int i = 0; i < IsmBand.COUNT_WIFICHANNELS_24X_5X; i++) // Note above, PeData.Subsets is set for either 2.4 or 5 GHz, but we just deal with current PeData.Subsets
            {
                if (i >= 0 && i < PeData.Subsets && IsmBand.IsChannelIndexSelected[i])
                {
                    PeLegend.SubsetLineTypes[i] = LineType.ExtraExtraThinSolid;
                }
            }
            CommitProperties();
        }
        #endregion

        #region public override bool UpdateData_Real()
        /// <summary>
        /// Appends one real-time sample: a clock label plus the current peak of each subset's
        /// channel. Returns false if the form is disposed or anything throws.
        /// </summary>
        public override bool UpdateData_Real()
        {
            try
            {
                if (IsDisposed) return false; // Form invalidation was triggering call after dispose

                // Update
                string strRealTimeLabel = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();
                // Holds one value per subset; in an ISM mode other than 2.4 or 5 GHz nothing is
                // read, and each value stays 0.
                float[] fVals = new float[PeData.Subsets];
                for (int i = 0; i < PeData.Subsets; i++)
                {
                    switch (IsmBand.Instance.CurrentIsmMode)
                    {
                        case IsmMode.ISM_24X:
                            // ChannelMaxima is indexed by channel number, so the mode's channel
                            // list translates position i to its channel.
                            fVals[i] = IsmBand.ChannelMaxima[IsmBand.AvailableChannels24X[i]];
                            break;
                        case IsmMode.ISM_5X:
                            fVals[i] = IsmBand.ChannelMaxima[IsmBand.AvailableChannels5X[i]];
                            break;
                        default:
                            break;
                    }
                }
                // update chart's original lines test data settings
                PeLegend.Style = LegendStyle.OneLine; // so it can be disabled by unchecking in list box
                for (int i = 0; i < PeData.Subsets; i++)
                {
                    PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
                    // Each pass calls UpdateLineStyles, which resets and reapplies the styles of
                    // every subset and commits them. As a result, the selection marking wins over
                    // the ThinSolid set just before.
                    UpdateLineStyles();
                }

                // append data to chart
                PeSpecial.AppendWithNoUpdate = true;
                // The label and the value array each go in with a count of 1, so every call adds
                // one time step carrying one value per subset.
                Api.PEvset(PeSpecial.HObject, 3277, (object)strRealTimeLabel, 1);
                Api.PEvset(PeSpecial.HObject, 3276, fVals, 1);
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
        /// Rebuilds the chart through the shared base setup and fixes the Y range to -115..-30 with
        /// manual min/max scaling. It then zero-fills the data so the chart starts flat. Nothing
        /// happens once the form is disposed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed) return; // Form invalidation was triggering call after dispose
            base.CreateChartCommon_I();
            PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            PeGrid.Configure.ManualMinY = -115.0f;
            PeGrid.Configure.ManualMaxY = -30.0f;
            UpdateData_Zero();
        }
        #endregion
    }
}
