using System;
using System.Drawing;
using CalvaTro;

namespace RaldaVan
{
    public class WifiGauge_HiLoClose : MyPego
    {
        /// <summary>
        /// Seeded from the clock, so the test waveform differs from run to run.
        /// </summary>
        protected Random Rand_Num = new Random((int)DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;

        public WifiGauge_HiLoClose()
        {
			BRAVATIX_ChartTitle = "Channel Statistical View (High,Low,Average)";
			BRAVATIX_ChartSubtitle = "% Maximal Ping Throughput";
			BRAVATIX_NSubsets = 3;
			// One bar per device.
			BRAVATIX_NDataPoints = DataGlobals.MAX_WIFIGAUGE_DEVICES;
			BRAVATIX_XAxisLabel = "Channel";
			BRAVATIX_YAxisLabel = "% Maximal Ping Throughput";

			// configure the default colors for the subsets
			PeColor.SubsetColors[0] = Color.FromArgb(100, 150, 200);
            PeColor.SubsetColors[1] = Color.FromArgb(0, 198, 198);
            PeColor.SubsetColors[2] = Color.FromArgb(198, 0, 0);

            // create the chart
            CreateChart();
        }

		/// <summary>
		/// The 5 GHz channel numbers used as point labels when the point count equals
		/// MAX_EAGLE5x_CHANNELS.
		/// </summary>
		private static int[] s_aiAvailabelChannels_5x = new int[] { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };

		public virtual void Recreate(InitialProperties props)
		{
			// call the Plot's properties to re-define the plot
			if (props.PropChartingMode != ChartingMode.NoChange)
			{
				ThisChartingMode = props.PropChartingMode;
			}

			if (props.PropChartingMode != ChartingMode.NoChange)
			{
				ThisChartingMode = props.PropChartingMode;
			}
			if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				BRAVATIX_ChartTitle = props.PropChartTitle;
			}
			if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
			}
			if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				BRAVATIX_XAxisLabel = props.PropXAxisLabel;
			}
			if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				BRAVATIX_YAxisLabel = props.PropYAxisLabel;
			}
			if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				PeData.Points = BRAVATIX_NDataPoints = props.PropNDataPoints;
				// Point labels are rebuilt only for the two known counts; any other count keeps
				// the existing labels.
				if (BRAVATIX_NDataPoints == DataGlobals.MAX_WIFIGAUGE_DEVICES)
				{
					this.PointLabels.Clear();
					for (int i = 0; i < PeData.Points; i++)
						PointLabels.Add((i + 1).ToString());
				}
				else if (BRAVATIX_NDataPoints == DataGlobals.MAX_EAGLE5x_CHANNELS)
				{
					this.PointLabels.Clear();
					for (int i = 0; i < PeData.Points; i++)
						PointLabels.Add(s_aiAvailabelChannels_5x[i].ToString());
				}
			}
			if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				BRAVATIX_NSubsets = props.PropNSubsets;
			}

			// call the base recreate
			CreateChart();
		}
		//------------------------------------------------------
		public override bool UpdateData_Test()
        {
            try
            {
                if (IsDisposed) return false;
                // plot the waveform with normal subset offset

                for (int i = 0; i < PeData.Subsets; i++)
                {
                    for (int j = 0; j < PeData.Points; j++)
                    {
                        // The X value is the bar's index.
                        MyXData[(i * PeData.Points) + j] = j;
                        // Subset 2 follows a sine wave with random noise, and subsets 0 and 1 sit
                        // 10% below and 10% above it.
                        MyYData[(2 * PeData.Points) + j] =
                            (float)(50 + (Math.Sin(m_nSinCounter * 0.075) * 30) + (Rand_Num.NextDouble() * 15));
                        MyYData[0 + j] = MyYData[(2 * PeData.Points) + j] * 0.9f;
                        MyYData[PeData.Points + j] = MyYData[(2 * PeData.Points) + j] * 1.1f;
                    }
                }
                
                // set the array data to the chart
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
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
		/// Set to zeros in the even no data is there [NODATA]
		/// </summary>
		/// <returns></returns>
		//-----------------
		public override bool UpdateData_Zero()
		{
			try
			{
				if (IsDisposed) return false;
				// plot the waveform with normal subset offset

				for (int i = 0; i < PeData.Subsets; i++)
				{
					for (int j = 0; j < PeData.Points; j++)
					{
						// Every X and Y value across all subsets is reset, so the chart shows
						// empty bars.
						MyXData[(i * PeData.Points) + j] = 0.0f;
						MyYData[(i * PeData.Points) + j] = 0.0f;
					}
				}

				// set the array data to the chart
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
			}
			catch (Exception ex)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			return true;
		}
		//------------------------------------------------------
		public override bool UpdateData_Real(float[] NewData)
		{
			return UpdateData_Real();
		}
		//------------------------------------------------------
		public override bool UpdateData_Real()
		{
			float dMaxLatency = 0;

			try
			{
				if (IsDisposed)
					return false;

				// Don't update unless we have data
				if ((DataGlobals.GaugePingResults_Charts == null) ||
					(DataGlobals.GaugePingResults_Charts.NumberOfConnections < DataGlobals.MAX_WIFIGAUGE_DEVICES) ||
					(DataGlobals.GaugePingResults_Charts.TotalSamples < 1))
					return false;

				// Add the current data points
				for (int nLine = 0; nLine < PeData.Subsets; nLine++)
				{
					for (int c = 0; c < PeData.Points; c++)
					{
						float low_throughput_mbps = 0;

						float high_throughput_mbps = 0;

						float ave_throughput_mbps = 0;

						switch (nLine)
						{
							default:
								// Only subsets 0 to 2 carry data; any extra subsets are skipped
								// and keep their earlier values.
								continue;

							case 0:
							{
								MyXData[(nLine * PeData.Points) + c] = c;
								low_throughput_mbps = DataGlobals.GaugePingResults_Charts.Lowest_Raw(c);                                
								// bottom 
								low_throughput_mbps = Math.Max(low_throughput_mbps, 1);
								// Low and average are capped at the optimal ping rate, but high is
								// not, so high can exceed it.
								low_throughput_mbps = Math.Min(low_throughput_mbps, (float)DataGlobals.OptimalPingRateBytesPerSec);
								// convert to bits
								low_throughput_mbps = low_throughput_mbps * 8;
								// convert to Megabits
								low_throughput_mbps = low_throughput_mbps / 1000000;
								MyYData[(nLine * PeData.Points) + c] = low_throughput_mbps;
								break;
							}
							case 1:
							{
                                MyXData[(nLine * PeData.Points) + c] = c;
								high_throughput_mbps = DataGlobals.GaugePingResults_Charts.Highest_Raw(c);								
								// top
								high_throughput_mbps = Math.Max(high_throughput_mbps, 1);
								// convert to bits
								high_throughput_mbps = high_throughput_mbps * 8;
								// convert to Megabits
								high_throughput_mbps = high_throughput_mbps / 1000000;
								MyYData[(nLine * PeData.Points) + c] = high_throughput_mbps;

								// Only the highest values drive the Y scale below.
								if (high_throughput_mbps > dMaxLatency)
									dMaxLatency = high_throughput_mbps;
								break;
							}
							case 2:
							{
								MyXData[(nLine * PeData.Points) + c] = c;
								ave_throughput_mbps = DataGlobals.GaugePingResults_Charts.Average_Raw(c);                                
								// AVERAGE
								ave_throughput_mbps = Math.Max(ave_throughput_mbps, 1);
								ave_throughput_mbps = Math.Min(ave_throughput_mbps, (float)DataGlobals.OptimalPingRateBytesPerSec);
								// convert to bits
								ave_throughput_mbps = ave_throughput_mbps * 8;
								// convert to Megabits
								ave_throughput_mbps = ave_throughput_mbps / 1000000;
								MyYData[(nLine * PeData.Points) + c] = ave_throughput_mbps;
								break;
							}

						} // switch
					} // for each point

				} // for each line
				
				// set the minmax for the yscale

				PeGrid.Configure.ManualScaleControlY = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinAndMax;
				PeGrid.Configure.ManualMinY = 0;
                // The upper limit is based on the optimal ping rate times how high the maximum is above that
                float fScaleIncreaser = (dMaxLatency + 10f) / 10f;
                PeGrid.Configure.ManualMaxY = DataGlobals.OptimalPingRateMBPS * fScaleIncreaser;

                // set the array data to the chart
                Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
			}
			catch (Exception ex)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			return true;
		}

        // CreateChart method
        public void CreateChart()		{
                if (IsDisposed)
                        return;

                CreateChartCommon_I();

				var Annotator = new Annotations(this);
				Annotator.RemoveAllBarAnnotations();

				// Settings here are applied in order, so a later call can override an earlier one.
				PeUserInterface.Allow.FocalRect = false; // no focal rectangles
				PePlot.Method = Gigasoft.ProEssentials.Enums.GraphPlottingMethod.Bar; // plot method
																						// kill the grid lines to make it cleaner
				PeGrid.LineControl = Gigasoft.ProEssentials.Enums.GridLineControl.None;
                PePlot.Allow.Ribbon = true;
				PeUserInterface.Allow.Zooming = Gigasoft.ProEssentials.Enums.AllowZooming.HorzAndVert;
                PeUserInterface.Allow.ZoomStyle = Gigasoft.ProEssentials.Enums.ZoomStyle.FramedRect;
                // set the appearance of the chart to "simple bars"
                pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);
                pecommon.PlotOptions(true);
                // set the fonts
                pecommon.SetFonts();
                // configure the legend
                pecommon.SetLegendStyle(Gigasoft.ProEssentials.Enums.LegendStyle.OneLine);
                // configure the cursor
                pecommon.SetCursorPrompting(false, Gigasoft.ProEssentials.Enums.CursorPromptLocation.BottomLeft);
                // set the user interface parameters
                pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
                // modify the legend for our purposes here.
                PeLegend.SimplePoint = true;
                PeLegend.SimpleLine = true;
                PeLegend.Style = Gigasoft.ProEssentials.Enums.LegendStyle.OneLine;
                PePlot.Allow.StackedData = true;

                // Change the plot method to the specific plot mode
                PePlot.Method = Gigasoft.ProEssentials.Enums.GraphPlottingMethod.SpecificPlotMode;
                // Change the specific plot mode to high-low-close
                PePlot.SpecificPlotMode = Gigasoft.ProEssentials.Enums.SpecificPlotMode.HighLowClose;
                // turn on the Specific Mode Color option so we can modify the color manualy
                PePlot.Option.SpecificPlotModeColor = true;
                // set the manual scaling
                PeGrid.Configure.ManualScaleControlY = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinAndMax;
                PeGrid.Configure.ManualMinY = 0;
                // The first scale is fixed until UpdateData_Real sets it from the data.
                PeGrid.Configure.ManualMaxY = DataGlobals.MaxYScaleMbps;

                // initialize the data after creating the chart
                UpdateData_Zero();
        }
    } // HiLoClose
}
