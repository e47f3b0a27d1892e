/*
 * Plots ping throughput per subset as a line chart with a wall-clock time label on X, appending
 * one point per update. The constructor and Recreate set titles, labels and counts and then call
 * CreateChart, which applies the common setup, sets a Y range from 0 to MaxYScaleMbps and zeroes
 * the data. UpdateData_Real reads the latest per-connection value from
 * DataGlobals.GaugePingResults_Charts and converts it. It restyles the legend so the selected
 * channel's line differs, appends the values, and widens the Y axis from a running maximum held in
 * a static field shared by every instance.
 */
namespace RaldaVan
{
    using System;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;
    using CalvaTro;

	/// <summary>
	/// Summary description for WifiGauge_ChannelTimecourse2.
	/// </summary>
	public class WifiGauge_ChannelTimecourse2 : RaldaVan.BasicChannelTimecourse
	{
        /// <summary>
        /// Property identifiers passed to Api.PEvset when appending one X label and one Y value per
        /// subset.
        /// </summary>
        private const int AppendTimecourseNoUpdate_Ys = 3276;
        private const int AppendTimecourseNoUpdate_X = 3277;

        /// <summary>
        /// WifiGauge_ChannelTimecourse2
        /// </summary>
        public WifiGauge_ChannelTimecourse2()
            : base()
        {

            // Line Graph Title and Subtitle formatting on the main user interface....
            PeString.MainTitle = BRAVATIX_ChartTitle = "802.11 Adapter Timecourse View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "Ping Throughput in Mbps";

            BRAVATIX_NSubsets = DataGlobals.MAX_WIFIGAUGE_DEVICES;

            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Ping Throughput (Mbps)";

            // Set before CreateChart, which writes the same MaxYScaleMbps bound into the grid
            // configuration.
            MaxYCoordinate = DataGlobals.MaxYScaleMbps;

            CreateChart();
        }// WifiGauge_ChannelTimecourse2()
            

        /// <summary>
        /// Sentinel values (NoChange, DEFAULT_EMPTY compared ignoring case,
        /// PROP_NOT_SPECIFIED_INTEGER) keep the current settings, and no Z label is handled here.
        /// CreateChart runs at the end in every case.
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
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                // PeData.Subsets is written along with BRAVATIX_NSubsets so the label loops below
                // run over the new count. The device count gives Device 1, Device 2 and so on, the
                // MAX_EAGLE5x_CHANNELS count gives Device 36 for i = 0 from the table, and any
                // other count keeps the old labels.
                PeData.Subsets = BRAVATIX_NSubsets = props.PropNSubsets;
                if (BRAVATIX_NSubsets == DataGlobals.MAX_WIFIGAUGE_DEVICES)
                {
                    for (int i = 0; i < PeData.Subsets; i++)
                    {
                        PeString.SubsetLabels[i] = "Device " + (i + 1).ToString();
                    }
                }
                else if (BRAVATIX_NSubsets == DataGlobals.MAX_EAGLE5x_CHANNELS)
                {
                    for (int i = 0; i < PeData.Subsets; i++)
                    {
                        PeString.SubsetLabels[i] = "Device " + s_aiAvailabelChannels_5x[i].ToString();
                    }
                }






            }
            CreateChart();

        }// Recreate(...)

        static int[] s_aiAvailabelChannels_5x =
        {
            36,40,44,48,52,56,60,64,
            100,104,108,112,116,120,124,128,132,136,140,
        };


        // Default Test functions ...
        public override bool UpdateData_Test()
        {
            return base.UpdateData_Test();
        }

        public override bool UpdateData_Zero()
        {
            return base.UpdateData_Zero();
        }//UpdateData_Zero ()

        /// <summary>
        /// UpdateLineStyles
        /// </summary>
        /// <param name="iCurrentEagleSelectedChannel"></param>
        public void UpdateLineStyles(int iCurrentEagleSelectedChannel)
        {
            // Resets every subset line to ThinSolid and then marks the given index as
            // ExtraExtraThinSolid if it is a valid subset index; a negative or out-of-range index
            // leaves all lines alike. CommitProperties applies the change at once.
            PeLegend.Style = LegendStyle.OneLine;
            {
                for (int i = 0; i < PeData.Subsets; i++)
                {
                    PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
                }
                if (iCurrentEagleSelectedChannel >= 0 && iCurrentEagleSelectedChannel < PeData.Subsets)
                {
                    PeLegend.SubsetLineTypes[iCurrentEagleSelectedChannel] = LineType.ExtraExtraThinSolid;
                }
            }
            CommitProperties();
        }// UpdateLineStyles(...)

        /// <summary>
        /// Largest converted Y value seen by any instance; nothing in this class lowers it, so the
        /// axis top only grows for as long as the type is loaded.
        /// </summary>
        static private float s_fMaxYVal = 0; // used for y-scaling

        /// <summary>
        /// UpdateData_Real
        /// </summary>
        /// <returns></returns>
        override public bool UpdateData_Real()
        {
            // Add x,y data to the timecourse graph...

            try
            {
                if (base.IsDisposed == true)
                {
                    return false;
                }

                // Requires results for at least MAX_WIFIGAUGE_DEVICES connections and at least one
                // sample, since Current_Raw is read for each subset below.
                if (DataGlobals.GaugePingResults_Charts == null 
                    || DataGlobals.GaugePingResults_Charts.NumberOfConnections < DataGlobals.MAX_WIFIGAUGE_DEVICES
                    || DataGlobals.GaugePingResults_Charts.TotalSamples < 1)
                {
                    return false;
                }



                // Fields are not zero-padded, so 9:05:03 is written as 9:5:3. DateTime.Now is read
                // three times, so near a second boundary the parts can come from different
                // instants.
                string sX = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();

                float[] afY = new float[PeData.Subsets];

                for (int iSubset = 0; iSubset < PeData.Subsets; iSubset++)
                {
                    afY[iSubset] = DataGlobals.GaugePingResults_Charts.Current_Raw(iSubset); // already in RxBps 
                    afY[iSubset] *= 8; // convert to bits
                    afY[iSubset] /= DataGlobals.TRANS_CONVERT_Mbps;
                     if (afY[iSubset] > s_fMaxYVal) 
                     {
                         s_fMaxYVal = afY[iSubset];
                     }
                }// for (... iSubset++)
 
                // Same legend styling as UpdateLineStyles, but driven by
                // DataGlobals.CurrentEagleSelectedChannel and without a CommitProperties call.
                PeLegend.Style = LegendStyle.OneLine;
                {
                    for (int i = 0; i < PeData.Subsets; i++)
                    {
                        PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
                    }
                    if (DataGlobals.CurrentEagleSelectedChannel >= 0 && DataGlobals.CurrentEagleSelectedChannel < PeData.Subsets)
                    {
                        PeLegend.SubsetLineTypes[DataGlobals.CurrentEagleSelectedChannel] = LineType.ExtraExtraThinSolid;
                    }
                }

                // Appends one X label and one Y value for each subset, with AppendWithNoUpdate set
                // first.
                PeSpecial.AppendWithNoUpdate = true;
                Api.PEvset(PeSpecial.HObject, AppendTimecourseNoUpdate_X, sX, 1);//x
                Api.PEvset(PeSpecial.HObject, AppendTimecourseNoUpdate_Ys, afY, 1); // y for each subset                
                
                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                PeGrid.Configure.ManualMinY = 0;
                // Example: a running peak of 20 gives (20+10)/10 = 3, so the top is three times
                // OptimalPingRateMBPS, and the minimum stays 0.
                float fMaxYNice = (s_fMaxYVal + 10)/10;
                PeGrid.Configure.ManualMaxY = (DataGlobals.OptimalPingRateMBPS) * fMaxYNice;

            }
            catch (Exception e)
            {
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
            if (base.IsDisposed == true)
            {
                return;
            }
            CreateChartCommon_I();

            // Starts in minimum-only scaling with bounds 0 and MaxYScaleMbps; the first successful
            // UpdateData_Real switches to fixed min-max scaling.
            PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
            PeGrid.Configure.ManualMinY = 0;
            PeGrid.Configure.ManualMaxY = DataGlobals.MaxYScaleMbps;

            UpdateData_Zero(); // This initializes the data and sets the color, etc...

            
        }// CreateChart()

	}
}
