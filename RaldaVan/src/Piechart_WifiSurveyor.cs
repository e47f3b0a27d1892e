/*
 * Shows each Wi-Fi channel's signal strength as one slice of a single-subset pie chart. The
 * constructor and Recreate take the point count and slice labels from the current ISM mode in the
 * shared IsmBand singleton. When the mode is neither 2.4 nor 5 GHz, they fall back to 2.4 GHz and
 * write that mode back. CreateChart applies the shared setup and calls UpdateData_Zero. Each
 * UpdateData_Real copies IsmBand.ChannelPiechartSignalStrengths into MyXData in label order and
 * hands it to the chart object. Labels and value lookups are written out by hand, so both must
 * list channels in the same order.
 */
using Gigasoft.ProEssentials;
using System;
using Gigasoft.ProEssentials.Enums;
using System.Security.Cryptography;
using CalvaTro;

namespace RaldaVan
{
    /// <summary>
    /// Slice j means the j-th label added in the constructor or Recreate, so UpdateData_Real must
    /// read the channels in that same order.
    /// </summary>
    public class Piechart_WifiSurveyor : BasicPieChart
    {
        public Piechart_WifiSurveyor()
        {
            // Chart formatting
            PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Pie Chart";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";
            BRAVATIX_NSubsets = 1;

            // Labels are rebuilt from scratch, so switching modes leaves none of the other band's
            // names behind.
            PointLabels.Clear();
            switch (IsmBand.Instance.CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    // The labels that follow name channels 1 through 13 in order.
                    BRAVATIX_NDataPoints = IsmBand.MAX_WIFICHANNELS_24X;
                    PointLabels.Add("Ch_1");
                    PointLabels.Add("Ch_2");
                    PointLabels.Add("Ch_3");
                    PointLabels.Add("Ch_4");
                    PointLabels.Add("Ch_5");
                    PointLabels.Add("Ch_6");
                    PointLabels.Add("Ch_7");
                    PointLabels.Add("Ch_8");
                    PointLabels.Add("Ch_9");
                    PointLabels.Add("Ch_10");
                    PointLabels.Add("Ch_11");
                    PointLabels.Add("Ch_12");
                    PointLabels.Add("Ch_13");
                    break;
                case IsmMode.ISM_5X:
                    BRAVATIX_NDataPoints = IsmBand.MAX_WIFICHANNELS_5X;
                    // The 5 GHz labels name 13 non-consecutive channels, and UpdateData_Real reads
                    // ChannelPiechartSignalStrengths at these same channel numbers.
                    PointLabels.Add("Ch_36");
                    PointLabels.Add("Ch_40");
                    PointLabels.Add("Ch_44");
                    PointLabels.Add("Ch_48");
                    PointLabels.Add("Ch_52");
                    PointLabels.Add("Ch_56");
                    PointLabels.Add("Ch_60");
                    PointLabels.Add("Ch_64");
                    PointLabels.Add("Ch_149");
                    PointLabels.Add("Ch_153");
                    PointLabels.Add("Ch_157");
                    PointLabels.Add("Ch_161");
                    PointLabels.Add("Ch_165");
                    break;
                default:
                    // Writes the fallback mode into the shared IsmBand singleton, so every later
                    // reader of CurrentIsmMode sees 2.4 GHz once this chart has been built in an
                    // unknown mode.
                    IsmBand.Instance.CurrentIsmMode = IsmMode.ISM_24X; // default
                    BRAVATIX_NDataPoints = IsmBand.MAX_WIFICHANNELS_24X;
                    PointLabels.Add("Ch_1");
                    PointLabels.Add("Ch_2");
                    PointLabels.Add("Ch_3");
                    PointLabels.Add("Ch_4");
                    PointLabels.Add("Ch_5");
                    PointLabels.Add("Ch_6");
                    PointLabels.Add("Ch_7");
                    PointLabels.Add("Ch_8");
                    PointLabels.Add("Ch_9");
                    PointLabels.Add("Ch_10");
                    PointLabels.Add("Ch_11");
                    PointLabels.Add("Ch_12");
                    PointLabels.Add("Ch_13");
                    break;
            }

            CreateChart();
        }

        #region Recreate
        /// <summary>
        /// Applies the title, subtitle and charting mode if set. It then rebuilds the labels and
        /// the point count from the current mode, whatever the caller passed.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange) ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) BRAVATIX_NDataPoints = props.PropNDataPoints; // NDataPoints will be explicitly defined by child class not PropNDataPoints
            PointLabels.Clear();
            // Uses the same mode-to-label table as the constructor; edit both together.
            switch (IsmBand.Instance.CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    BRAVATIX_NDataPoints = IsmBand.MAX_WIFICHANNELS_24X;
                    PointLabels.Add("Ch_1");
                    PointLabels.Add("Ch_2");
                    PointLabels.Add("Ch_3");
                    PointLabels.Add("Ch_4");
                    PointLabels.Add("Ch_5");
                    PointLabels.Add("Ch_6");
                    PointLabels.Add("Ch_7");
                    PointLabels.Add("Ch_8");
                    PointLabels.Add("Ch_9");
                    PointLabels.Add("Ch_10");
                    PointLabels.Add("Ch_11");
                    PointLabels.Add("Ch_12");
                    PointLabels.Add("Ch_13");
                    break;
                case IsmMode.ISM_5X:
                    BRAVATIX_NDataPoints = IsmBand.MAX_WIFICHANNELS_5X;
                    PointLabels.Add("Ch_36");
                    PointLabels.Add("Ch_40");
                    PointLabels.Add("Ch_44");
                    PointLabels.Add("Ch_48");
                    PointLabels.Add("Ch_52");
                    PointLabels.Add("Ch_56");
                    PointLabels.Add("Ch_60");
                    PointLabels.Add("Ch_64");
                    PointLabels.Add("Ch_149");
                    PointLabels.Add("Ch_153");
                    PointLabels.Add("Ch_157");
                    PointLabels.Add("Ch_161");
                    PointLabels.Add("Ch_165");
                    break;
                default:
                    IsmBand.Instance.CurrentIsmMode = IsmMode.ISM_24X;
                    BRAVATIX_NDataPoints = IsmBand.MAX_WIFICHANNELS_24X;
                    PointLabels.Add("Ch_1");
                    PointLabels.Add("Ch_2");
                    PointLabels.Add("Ch_3");
                    PointLabels.Add("Ch_4");
                    PointLabels.Add("Ch_5");
                    PointLabels.Add("Ch_6");
                    PointLabels.Add("Ch_7");
                    PointLabels.Add("Ch_8");
                    PointLabels.Add("Ch_9");
                    PointLabels.Add("Ch_10");
                    PointLabels.Add("Ch_11");
                    PointLabels.Add("Ch_12");
                    PointLabels.Add("Ch_13");
                    break;
            }
            CreateChart(); // now just recreate it so tht data can be linked to wifi receiver thread
        }
        #endregion

        #region public override bool UpdateData_Real()
        /// <summary>
        /// Copies the current pie values into MyXData and sends them to the chart object. Returns
        /// false if the form is disposed or on any exception. The values go into the X buffer; the
        /// Y buffer is not touched here.
        /// </summary>
        public override bool UpdateData_Real()
        {
            try
            {
                if (IsDisposed) return false; // Form invalidation was triggering call after dispose

                // Update
                for (int i = 0; i < PeData.Subsets; i++) // PeData.Subsets set to 1 so not necessary
                {
                    switch(IsmBand.Instance.CurrentIsmMode)
                    {
                        case IsmMode.ISM_24X:
                            for (int j = 0; j < PeData.Points; j++)
                            {
                                // In 2.4 GHz mode point j reads channel j+1, so point 0 is channel
                                // 1, matching labels Ch_1 onward. The source array is indexed by
                                // channel number.
                                MyXData[(i * PeData.Points) + j] = IsmBand.ChannelPiechartSignalStrengths[(j + 1)];
                            }
                            break; 
                        case IsmMode.ISM_5X:
                            // In 5 GHz mode the 13 fixed indices mirror the label order and write
                            // positions 0 through 12, whatever PeData.Points is.
                            MyXData[(i * PeData.Points) + 0] = IsmBand.ChannelPiechartSignalStrengths[36];
                            MyXData[(i * PeData.Points) + 1] = IsmBand.ChannelPiechartSignalStrengths[40];
                            MyXData[(i * PeData.Points) + 2] = IsmBand.ChannelPiechartSignalStrengths[44];
                            MyXData[(i * PeData.Points) + 3] = IsmBand.ChannelPiechartSignalStrengths[48];
                            MyXData[(i * PeData.Points) + 4] = IsmBand.ChannelPiechartSignalStrengths[52];
                            MyXData[(i * PeData.Points) + 5] = IsmBand.ChannelPiechartSignalStrengths[56];
                            MyXData[(i * PeData.Points) + 6] = IsmBand.ChannelPiechartSignalStrengths[60];
                            MyXData[(i * PeData.Points) + 7] = IsmBand.ChannelPiechartSignalStrengths[64];
                            MyXData[(i * PeData.Points) + 8] = IsmBand.ChannelPiechartSignalStrengths[149];
                            MyXData[(i * PeData.Points) + 9] = IsmBand.ChannelPiechartSignalStrengths[153];
                            MyXData[(i * PeData.Points) + 10] = IsmBand.ChannelPiechartSignalStrengths[157];
                            MyXData[(i * PeData.Points) + 11] = IsmBand.ChannelPiechartSignalStrengths[161];
                            MyXData[(i * PeData.Points) + 12] = IsmBand.ChannelPiechartSignalStrengths[165];
                            break;
                        // In any other mode MyXData keeps its previous contents, and those are
                        // still sent below.
                        default:
                            break;
                    }
                }
                // Only the first Subsets*Points entries of MyXData are passed to the chart object.
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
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
        /// Runs the shared setup, then calls the base UpdateData_Zero before any real update
        /// arrives. Nothing happens once the form is disposed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed) return; // Form invalidation was triggering call after dispose
            CreateChartCommon_I();
            UpdateData_Zero();
        }
        #endregion
    }
}
