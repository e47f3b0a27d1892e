/*
 * Shows channel differences as a bar chart with one point per channel and three subsets: the
 * snapshot value, the current value, and current minus snapshot. The constructor and Recreate set
 * titles, counts and labels and then call CreateChart, which builds the control and loads zero
 * data. UpdateData_Real reads DataGlobals.EagleScanResults_Charts and
 * DataGlobals.EagleScanResults_Snapshot, clears the chart to zeros and writes all three subsets
 * for each channel. Errors are logged and reported as a false return.
 */
using System;
using CalvaTro;
using Gigasoft.ProEssentials;

namespace RaldaVan
{
    public class Eagle24x_DifferentialChannels2 : BasicDifferentialBars
    {
        public Eagle24x_DifferentialChannels2()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Differentials View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Throughput";
            BRAVATIX_XAxisLabel = "Channel";
            BRAVATIX_YAxisLabel = "% Maximal Throughput";

            BRAVATIX_NSubsets = 3; // we have three subsets, differentiated by color
            // One bar position per channel.
            BRAVATIX_NDataPoints = IsmBand.COUNT_WIFICHANNELS_24X_5X;

            double dMinYCoordinate = 0;
            double dMaxYCoordinate = 100;

            MinYCoordinate = dMinYCoordinate;
            MaxYCoordinate = dMaxYCoordinate;
            // The last assignment wins, so the maximum ends at -1 rather than 100.
            MaxYCoordinate = -1;

            // Labels 1, 2, 3 and so on are built for as many points as the control reports at this
            // moment.
            PointLabels.Clear();
            for (int i = 0; i < PeData.Points; ++i)
            {
                PointLabels.Add((i + 1).ToString());
            }

            CreateChart();
        }

        /// <summary>
        /// Unlike the other charts, the point count here drives the labels and is written to the
        /// control as well. A new subset count is stored only in the field before CreateChart runs.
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
                PeData.Points = BRAVATIX_NDataPoints = props.PropNDataPoints;
                // Point labels are rewritten only when the point count equals the channel count.
                // They become 1..N outside Radio5x mode and 36, 40 and so on in Radio5x mode.
                // Other counts keep the old labels.
                if (BRAVATIX_NDataPoints == IsmBand.COUNT_WIFICHANNELS_24X_5X && DataGlobals.CurrentRadioMode != RadioMode.Radio5x)
                {
                    for (int i = 0; i < BRAVATIX_NDataPoints; ++i)
                    {
                        PeString.PointLabels[i] = (i + 1).ToString();
                    }
                }
                else if (BRAVATIX_NDataPoints == IsmBand.COUNT_WIFICHANNELS_24X_5X)
                {
                    for (int i = 0; i < BRAVATIX_NDataPoints; ++i)
                    {
                        PeString.PointLabels[i] = s_aiAvailabelChannels_5x[i].ToString();
                    }
                }
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }

            CreateChart();
        }

        override public bool UpdateData_Real()
        {
            try
            {
                if (IsDisposed) return false;

                if ((DataGlobals.EagleScanResults_Charts == null)
                    || (DataGlobals.EagleScanResults_Charts.NumberOfChannels < IsmBand.COUNT_WIFICHANNELS_24X_5X)
                    || (DataGlobals.EagleScanResults_Charts.TotalSamples < 1)
                   )
                {
                    // We don't have any real data yet to be able to create this chart.
                    return false;
                }
                
                // The snapshot is required as well, because two of the three subsets come from it.
                if (DataGlobals.EagleScanResults_Snapshot == null)
                {
                    return false;
                }

                // The chart is cleared to zeros first, so any point not written below shows zero.
                UpdateData_Zero();

                float[] flNewValues = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                float[] arrDiffBetweenScans = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                float[] arrMostRecentAsAllChannels = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                int[] iArrWhichDef = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];

                Array.Clear(flNewValues, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(arrDiffBetweenScans, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(arrMostRecentAsAllChannels, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(iArrWhichDef, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);

                // Each channel's current value and snapshot value are read once into local arrays.
                for (int i = 0; i < DataGlobals.EagleScanResults_Charts.NumberOfChannels; i++)
                {
                    flNewValues[i] = DataGlobals.EagleScanResults_Charts.Current(i);

                    arrDiffBetweenScans[i] = DataGlobals.EagleScanResults_Snapshot.Current(i) - DataGlobals.EagleScanResults_Charts.Current(i);

                    arrMostRecentAsAllChannels[i] = DataGlobals.EagleScanResults_Snapshot.Current(i);
                }

                float fDiff = 0.0F;

                // For each point, subset 0 is the snapshot value, subset 1 is the current value
                // and subset 2 is their difference. For example, a snapshot of 45 and a current
                // value of 60 at index 4 give point 5 the bars 45, 60 and 15. A drop from 50 to 30
                // gives -20.
                for (int i = 0; i < PeData.Points; ++i)
                {
                    fDiff = flNewValues[i] - arrMostRecentAsAllChannels[i];

                    PeData.X[0, i] = i + 1;
                    PeData.Y[0, i] = arrMostRecentAsAllChannels[i];

                    PeData.X[1, i] = i + 1;
                    PeData.Y[1, i] = flNewValues[i];

                    PeData.X[2, i] = i + 1;
                    PeData.Y[2, i] = fDiff;
                }
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }

            return true;
        }  // UpdateData_Real

        /// <summary>
        /// Builds the shared chart setup and starts from zero data. It returns early once the
        /// control is disposed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed) return;

            CreateChartCommon_I();

            UpdateData_Zero();
        }  // CreateChart

        /// <summary>
        /// Channel numbers used as point labels in Radio5x mode, indexed by point position.
        /// </summary>
        private static int[] s_aiAvailabelChannels_5x = new int[] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };
    }  // Eagle24x_DifferentialChannels2
}  // namespace RaldaVan
