/*
 * Shows three bar subsets for each Wi-Fi channel: a snapshot signal level, the current level and
 * the difference between them, on top of BasicDifferentialBars. The constructor and Recreate set
 * titles, counts and Y limits, then call CreateChart, which rebuilds the chart and fills it with
 * zeros. UpdateData_Real adds the global per-bin snapshot and raw strengths into every channel
 * that each bin maps to. It then divides those totals by a fixed value and writes the three
 * subsets straight into PeData.
 */
using System;

using System.Windows.Forms;


using CalvaTro;

namespace RaldaVan
{
    public class Sleuth_DifferentialChannels2 : BasicDifferentialBars
    {
        public Sleuth_DifferentialChannels2()
        {
            PeString.MainTitle = this.BRAVATIX_ChartTitle = "Differential Channels";
            PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";

            this.BRAVATIX_XAxisLabel = "";
            this.BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

            // Three subsets: index 0 holds the snapshot average, index 1 the current average and
            // index 2 their difference, as filled in by UpdateData_Real.
            BRAVATIX_NSubsets = 3;

            BRAVATIX_NDataPoints = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;

            // The Y minimum is Helpers.MinimumSignalStrength converted by the Sleuth dBm-to-raw
            // helper. The maximum set here is overwritten by the -1 assignment two statements
            // later, so -1 is the value that stays.
            double iMin = Helpers.SignalStrength_DbmToRaw_Sleuth(Helpers.MinimumSignalStrength);
            double iMax = Helpers.MaximumRssi;
            MinYCoordinate = iMin; // This usually doesnot make any difference; but it is included for uniformity
            MaxYCoordinate = iMax;

            // Compared to the positive setting of BasicDifferentialBars, we need negative settings.
            this.MaxYCoordinate = -1;
            
            // Thirteen labels are added whatever BRAVATIX_NDataPoints holds; if the point count
            // differs, labels and bars no longer line up one to one.
            this.PointLabels.Clear();
            this.PointLabels.Add("Ch 1");
            this.PointLabels.Add("Ch 2");
            this.PointLabels.Add("Ch 3");
            this.PointLabels.Add("Ch 4");
            this.PointLabels.Add("Ch 5");
            this.PointLabels.Add("Ch 6");
            this.PointLabels.Add("Ch 7");
            this.PointLabels.Add("Ch 8");
            this.PointLabels.Add("Ch 9");
            this.PointLabels.Add("Ch 10");
            this.PointLabels.Add("Ch 11");
            this.PointLabels.Add("Ch 12");
            this.PointLabels.Add("Ch 13");
     
            CreateChart();
        }
        /// <summary>
        /// Uses the same marker rules as the other charts: "&lt;empty&gt;" strings,
        /// ChartingMode.NoChange and PROP_NOT_SPECIFIED_INTEGER leave a field unchanged. This
        /// method takes no frequency limits.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
                this.ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NDataPoints = props.PropNDataPoints;
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NSubsets = props.PropNSubsets;


            CreateChart();
        }
        /// <summary>
        /// Clears the chart to zero and then builds per-channel averages from the global strength
        /// arrays. Returns false if the control is disposed or if anything throws (the exception is
        /// logged), and true otherwise.
        /// </summary>
        public override bool UpdateData_Real()
        {
            try
            {
                if (this.IsDisposed)
                    return false;

                UpdateData_Zero();

                float[] a_Brown = new float[PeData.Points];
                float[] a_Blue = new float[PeData.Points];
                float[] a_BRAVATIX_current = new float[PeData.Points];
                int[] a_iTrace = new int[CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X];

                Array.Clear(a_Brown, 0, PeData.Points);
                Array.Clear(a_Blue, 0, PeData.Points);
                Array.Clear(a_BRAVATIX_current, 0, PeData.Points);
                Array.Clear(a_iTrace, 0, CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X);

                // Every scan bin is visited. BinToWifiChannels marks a_iTrace with a non-zero flag
                // for each channel the bin belongs to, so a bin shared by two channels is added to
                // both totals.
                for (int i = 0; i < DataGlobals.FullPointsPerScan; i++)
                {
                    // The flags are reset for each bin, so a channel flagged by the previous bin
                    // is not counted again.
                    Array.Clear(a_iTrace, 0, PeData.Points);

                    if (Helpers.BinToWifiChannels(i, ref a_iTrace) > 0) // 0 means no wifi channels
                    {
                        for (int j = 0; j < PeData.Points; j++)
                        {
                            if (a_iTrace[j] != 0) // 0 means not in this wifi channel
                            {
                                a_Brown[j] += DataGlobals.SnapshotSignalStrengths[i];
                                a_BRAVATIX_current[j] += DataGlobals.RawSignalStrengths[i];
                            }
                        }
                    }
                }
                
                // Divide the accumulated values by 18 and compute the difference.
                float fiDenominator = 18;
                // Each total is divided by a fixed 18, however many bins fed it. For example, a
                // snapshot total of 1800 and a current total of 1890 give 100 and 105.
                for (int j = 0; j < PeData.Points; j++)
                {
                    a_Brown[j] /= fiDenominator;
                    a_BRAVATIX_current[j] /= fiDenominator;
                    a_Blue[j] = a_BRAVATIX_current[j] - a_Brown[j];
                }

                float fDifference = 0;
                // X is the 1-based channel number, so channel index 0 plots at 1. Subset 2 holds
                // current minus snapshot: 105 - 100 = 5 in the example above. Values are written
                // straight into PeData.X and PeData.Y, not through PEvset.
                for (int j = 0; j < PeData.Points; j++)
                {
                    fDifference = a_BRAVATIX_current[j]- a_Brown[j]; // BRAVATIX current - Brown
                    PeData.X[0, j] =((float)j + 1);
                    PeData.Y[0, j] = a_Brown[j]; // Brown
                    PeData.X[1, j] = ((float)(j + 1));
                    PeData.Y[1, j] = a_BRAVATIX_current[j]; // BRAVATIX current
                    PeData.X[2, j] = ((float)(j + 1));
                    PeData.Y[2, j] = fDifference; // difference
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
        /// Does nothing once the control is disposed. Otherwise it rebuilds the chart from the
        /// fields set earlier and fills it with zeros until UpdateData_Real supplies values.
        /// </summary>
        public void CreateChart()
        {
            if (this.IsDisposed)
                return;

            CreateChartCommon_I();
            UpdateData_Zero();             // Populate the chart with zero data
        }
    }
}
