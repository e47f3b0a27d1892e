/*
 * Draws a grouped bar chart that compares, for each connection, the snapshot rate from
 * DataGlobals.GaugePingResults_Snapshot, the current rate from GaugePingResults_Charts and their
 * difference, as three subsets per point. The constructor sets three subsets, one point per device
 * and labels 1 to N, then calls CreateChart, which applies the common setup and zeroes the data.
 * Recreate overrides counts and labels from its properties and rebuilds. UpdateData_Real zeroes
 * the chart, converts both result sets with the same multiply-by-8 and
 * divide-by-TRANS_CONVERT_Mbps steps, and writes the three Y series point by point.
 */
namespace RaldaVan
{
    using System;
    using Gigasoft.ProEssentials;
    using CalvaTro;

	/// <summary>
	/// WifiGauge_DifferentialChannels: for the WiFiGauge Container...
	/// </summary>
	public class WifiGauge_DifferentialChannels2 : RaldaVan.BasicDifferentialBars
	{
        /// <summary>
        /// WifiGauge_DifferentialChannels2
        /// </summary>
        public WifiGauge_DifferentialChannels2()
            : base()
        {
            // Bar Graph Title and Subtitle formatting on the main user interface....
            PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Differentials View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Ping Throughput";
            BRAVATIX_XAxisLabel = "Channel";
            BRAVATIX_YAxisLabel = "% Maximal Ping Throughput";

            // Subset 0 holds the snapshot rate, subset 1 the current rate and subset 2 the current
            // minus the snapshot, as filled in UpdateData_Real.
            BRAVATIX_NSubsets = 3; // focal, all others combined, difference
            BRAVATIX_NDataPoints = DataGlobals.MAX_WIFIGAUGE_DEVICES;

            double dLocalMinYCoordinate = 0;
            double dLocalMaxYCoordinate = 100;
            MinYCoordinate = dLocalMinYCoordinate;
            MaxYCoordinate = dLocalMaxYCoordinate;

            // This later assignment is the one that stays, so the axis maximum ends at -1 rather
            // than the 100 set just above.
            MaxYCoordinate = -1;

            PointLabels.Clear();
            // Labels are built from PeData.Points, not BRAVATIX_NDataPoints, so they follow the
            // count the chart object currently reports.
            for (int i = 0; i < PeData.Points; i++)
            {
                PointLabels.Add((i + 1).ToString() + "");
            }

            CreateChart();
        }// WifiGauge_DifferentialChannels2()


        /// <summary>
        /// Sentinel values leave settings unchanged. A new point count also writes PeData.Points
        /// and relabels: 1 to N for the device count, table entries for MAX_EAGLE5x_CHANNELS, old
        /// labels otherwise. A new subset count only updates BRAVATIX_NSubsets.
        /// </summary>
        virtual public void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                PeData.Points = BRAVATIX_NDataPoints = props.PropNDataPoints;
                if (BRAVATIX_NDataPoints == DataGlobals.MAX_WIFIGAUGE_DEVICES)
                {
                    for (int i = 0; i < (int)BRAVATIX_NDataPoints; i++)
                    {
                        PeString.PointLabels[i] = (i+1).ToString();
                    }
                }
                else if (BRAVATIX_NDataPoints == DataGlobals.MAX_EAGLE5x_CHANNELS)
                {
                    for (int i = 0; i < (int)BRAVATIX_NDataPoints; i++)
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

        }// Recreate(...)


        static int[] s_aiAvailabelChannels_5x = 
        {
            36,40,44,48,52,56,60,64,
            100,104,108,112,116,120,124,128,132,136,140,
        };


        /// <summary>
        /// UpdateData_Real
        /// </summary>
        /// <returns></returns>
        override public bool UpdateData_Real()
        {
            try
            {
                if (base.IsDisposed == true)
                {
                    return false;
                }

                // Both result sets must exist, and the chart set must report at least
                // MAX_WIFIGAUGE_DEVICES connections and one sample; otherwise nothing is drawn and
                // false is returned.
                if (DataGlobals.GaugePingResults_Charts == null 
                    || DataGlobals.GaugePingResults_Charts.NumberOfConnections < DataGlobals.MAX_WIFIGAUGE_DEVICES
                    || DataGlobals.GaugePingResults_Charts.TotalSamples < 1)
                {
                    return false;
                }
                if (DataGlobals.GaugePingResults_Snapshot == null)
                {
                    return false;
                }
                // Clears the previous bars before the new values are written.
                UpdateData_Zero();

                // Buffers sized for MAX_EAGLE_DBX_CHANNELS and zeroed, so a point index past the
                // last connection reads 0 in every subset.
                float[] afSelectedChannelRates = new float[DataGlobals.MAX_EAGLE_DBX_CHANNELS];
                float[] afDifferentialRates = new float[DataGlobals.MAX_EAGLE_DBX_CHANNELS];
                float[] afOptimalIdealRates = new float[DataGlobals.MAX_EAGLE_DBX_CHANNELS];
                int[] aiRankOrder = new int[DataGlobals.MAX_EAGLE_DBX_CHANNELS];

                Array.Clear(afSelectedChannelRates, 0, DataGlobals.MAX_EAGLE_DBX_CHANNELS);
                Array.Clear(afDifferentialRates, 0, DataGlobals.MAX_EAGLE_DBX_CHANNELS);
                Array.Clear(afOptimalIdealRates, 0, DataGlobals.MAX_EAGLE_DBX_CHANNELS);
                Array.Clear(aiRankOrder, 0, DataGlobals.MAX_EAGLE_DBX_CHANNELS);

                // Example: snapshot raw 2,500,000 and current raw 1,000,000 become 20,000,000 and
                // 8,000,000 after the multiply by 8, and each is then divided by
                // TRANS_CONVERT_Mbps.
                for (int itr = 0; itr < DataGlobals.GaugePingResults_Charts.NumberOfConnections; itr++)
                {
                    // Independent channel measurement...
                    afSelectedChannelRates[itr] = DataGlobals.GaugePingResults_Charts.Current_Raw(itr);
                    afSelectedChannelRates[itr] *= 8; // convert to bits
                    afSelectedChannelRates[itr] /= DataGlobals.TRANS_CONVERT_Mbps;;

                    // Total signal minus this channel, that is, the others combined...
                    afDifferentialRates[itr] = DataGlobals.GaugePingResults_Snapshot.Current_Raw(itr) - DataGlobals.GaugePingResults_Charts.Current_Raw(itr);
                    afDifferentialRates[itr] *= 8; // convert to bits
                    afDifferentialRates[itr] /= DataGlobals.TRANS_CONVERT_Mbps;;

                    afOptimalIdealRates[itr] = DataGlobals.GaugePingResults_Snapshot.Current_Raw(itr);
                    afOptimalIdealRates[itr] *= 8; // convert to bits
                    afOptimalIdealRates[itr] /= DataGlobals.TRANS_CONVERT_Mbps;;
                }

                float fNewDifferential = 0;
                for (int itrPoint = 0; itrPoint < PeData.Points; itrPoint++)
                {
                    // Current minus snapshot, so a connection running below its snapshot gives a
                    // negative bar in subset 2; with the example above the difference is
                    // -12,000,000 divided by TRANS_CONVERT_Mbps.
                    fNewDifferential = afSelectedChannelRates[itrPoint] - afOptimalIdealRates[itrPoint];

                    // Every subset uses the 1-based point number as X, so the three bars of one
                    // point share a position.
                    PeData.X[0, itrPoint] = itrPoint + 1;
                    PeData.Y[0, itrPoint] = afOptimalIdealRates[itrPoint];

                    PeData.X[1, itrPoint] = itrPoint + 1;
                    PeData.Y[1, itrPoint] = afSelectedChannelRates[itrPoint];

                    PeData.X[2, itrPoint] = itrPoint + 1;
                    PeData.Y[2, itrPoint] = fNewDifferential;

                }
            }
            catch (Exception e)
            {
                // Any exception is logged and reported as false, leaving the bars as
                // UpdateData_Zero and any writes before the failure left them.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            return true;

        }// UpdateData_Real ()

        /// <summary>
        /// CreateChart
        /// </summary>
        public void CreateChart()
        {
            if (base.IsDisposed)
            {
                return;
            }
            CreateChartCommon_I();

            // No chart stream is saved here, because UpdateData_Real writes PeData directly
            // instead of restoring a saved object.
            UpdateData_Zero();
        }// CreateChart()

	}// public class WifiGauge_DifferentialChannels2 : RaldaVan.BasicDifferentialBars
}
