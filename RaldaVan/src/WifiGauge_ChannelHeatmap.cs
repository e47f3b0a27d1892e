/*
 * Builds and refreshes a waterfall heatmap of per-channel ping throughput percentages on a
 * ProEssentials chart. The constructor and Recreate set titles and sizes, and then CreateChart
 * sets the X scaling, draws the channel label annotations and zeroes the data. UpdateData_Real
 * first calls UpdateData_CircQ_I to push one new sweep row into CircQData, then walks the stored
 * rows in order, rescales each one and sends flat X, Y and Z arrays to the chart through PEvset.
 * NCHANNELS, POINTS_PER_CHANNEL and MAX_FREQUENCIES must agree with each other before CreateChart
 * runs, because the scaling and array indexing derive from them.
 */
using CalvaTro;
using Gigasoft.ProEssentials.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RaldaVan
{
	// ChartingModes.WifiGauge_BestChannel pego methods
	public class WifiGauge_ChannelHeatmap : BasicChannelHeatmap2
    {
		//-------------------------------------------------------------------------------------------
		//
		public WifiGauge_ChannelHeatmap(ChartingMode eChartingMode)
		   : base(eChartingMode)
		{
			this.ThisChartingMode = eChartingMode;
			PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Waterfall View";
			PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Ping Throughput";
			PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Channel";
			PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Sweep";

			NCHANNELS = DataGlobals.MAX_WIFIGAUGE_DEVICES;
			// Each channel gets POINTS_PER_CHANNEL points, plus one extra channel's worth; for
			// example, 13 channels at 10 points gives (13+1)*10 = 140 points.
			MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
			BRAVATIX_NSubsets = MyPesgo.MAX_SWEEPS;
			BRAVATIX_NDataPoints = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
			// CreateChart has to come after the sizes are set, because it scales X to
			// MAX_FREQUENCIES and labels NCHANNELS channels.
			CreateChart();
		}
		//-------------------------------------------------------------------------------------------
		//
		public virtual void Recreate(InitialProperties props)
		{
			// call the Plot's properties to re-define the plot
			if (props.PropChartingMode != ChartingMode.NoChange)
			{
				ThisChartingMode = props.PropChartingMode;
			}
			// The "<empty>" value, compared without regard to case, means the current title is
			// kept.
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
				// If PropNChannels is also given, the block below overwrites MAX_FREQUENCIES with
				// the channel-derived count.
				BRAVATIX_NDataPoints = MAX_FREQUENCIES = props.PropNDataPoints;
			}
			if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				BRAVATIX_NSubsets = props.PropNSubsets;
			}
			if (props.PropNChannels != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				// Only these two radio modes change POINTS_PER_CHANNEL; any other mode keeps the
				// previous value. This switch must run before MAX_FREQUENCIES is recomputed.
				switch (DataGlobals.CurrentRadioMode)
				{
					case RadioMode.Radio24x:
					{
						POINTS_PER_CHANNEL = 10;
						break;
					}
					case RadioMode.Radio5x:
					{
						POINTS_PER_CHANNEL = 8;
						break;
					}
				}

				NCHANNELS = props.PropNChannels;
				MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
				BRAVATIX_NDataPoints = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
			}

			CreateChart();
		}

		//-------------------------------------------------------------------------
		protected bool UpdateData_CircQ_I()
		{
			try
			{
				// Blanks the outer TAIL points of each channel block so that neighbouring channels
				// are visibly separated; with 10 points, indexes 0, 1, 8 and 9 become 0 and
				// indexes 2 to 7 hold the percentage.
				int TAIL = 2;
				float[] NewDataPoints = new float[MAX_FREQUENCIES];

				// The loop count includes the extra trailing channel; the range check below skips
				// c+1 beyond NCHANNELS, so that block stays all zeros.
				for (int c = 0; c < PeData.Points / POINTS_PER_CHANNEL; c++)
				{
					int nChannelPingThroughput_Pcnt = DataGlobals.GaugePingResults_Charts.Current_Percent(c);
					if (DataGlobals.GaugePingResults_Charts.Current_ConnectionStatuses(c) == (int)BravatixConnectionStatusCode.CONNECTION_ERROR)
					{
						// A connection error forces the channel to 0, whatever percentage was
						// reported.
						nChannelPingThroughput_Pcnt = 0;
					}
					// channels are 1-NCHANNELS
					int nChannel = c + 1;
					if ((nChannel >= 1) && (nChannel <= NCHANNELS))
					{
						// Add in the value spanning the channel's range
						for (int p = 0; p < POINTS_PER_CHANNEL; p++)
						{
							NewDataPoints[((nChannel - 1) * POINTS_PER_CHANNEL) + p] = nChannelPingThroughput_Pcnt;
							// Add zeroes on the edges
							if ((p <= (TAIL - 1)) || (p >= (POINTS_PER_CHANNEL - TAIL)))
							{
								NewDataPoints[((nChannel - 1) * POINTS_PER_CHANNEL) + p] = 0;
							}
						}
					}
				}
				// Appends the newest sweep row; UpdateData_Real reads all rows back from the
				// queue.
				CircQData.Add(NewDataPoints);
			}
			catch (Exception ex)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(ex.Message.ToString());
				// On failure no row is added, and UpdateData_Real stops before touching the chart.
				return false;
			}
			return true;
		}
		//------------------------------------------------
		public bool UpdateData_Real(Form frmBestChannel)
		{
			float[] NewDataPoints = new float[MAX_FREQUENCIES];

			// StartRescale of bottom heatmap to fit between 0% and NOW_AVG_DURING_ACTIVE_TEST
			object[] oSamplesInOrder = null;
			float[] SampleInOrder = new float[MAX_FREQUENCIES];

			try
			{
				if (IsDisposed)
					return false;

				if (!UpdateData_CircQ_I())
					return false;

				// ADD NEW DATAZZZ
				int i, j, n;
				double dXLeft = (double)PeGrid.Configure.ManualMinX;
				// The X range is split evenly across MAX_FREQUENCIES points.
				double dStepWidth = ((double)PeGrid.Configure.ManualMaxX - dXLeft) / MAX_FREQUENCIES;
				n = 0;

				oSamplesInOrder = CircQData.GetSamplesInOrder();
				//---------------------
				((float[])oSamplesInOrder[0]).CopyTo(SampleInOrder, 0);
				n = 0;
				// The loop stops at the first null row, so a partly filled queue draws only the
				// sweeps collected so far.
				for (i = 0; i < PeData.Subsets; i++)
				{
					if (oSamplesInOrder[i] == null)
						break;

					((float[])oSamplesInOrder[i]).CopyTo(SampleInOrder, 0);
					// Rescales the row in place against a 100 percent ceiling, using the slider
					// factor.
					PeCommon.RescaleScanRowForHeatmapChartF(ThisChartingMode,
						HeatmapSliderScalingFactor, 100f,
						ref SampleInOrder, MAX_FREQUENCIES);
					for (j = 0; j < MAX_FREQUENCIES; j++)
					{
						// X positions are only computed for 5 or 13 channels; for any other count
						// MyXData keeps whatever it held before.
						switch (NCHANNELS)
						{
							case 5:
								MyXData[n] = (float)dXLeft + (float)(j * (dStepWidth * 1.18)) + (POINTS_PER_CHANNEL * 0.07f);
								break;

							case 13:
								MyXData[n] = (float)dXLeft + (float)(j * (dStepWidth * 1.01)) + (POINTS_PER_CHANNEL * 0.90f);
								break;
						}
						
						// Z is the 1-based sweep index and Y is the rescaled value; n runs as
						// i*MAX_FREQUENCIES + j.
						MyZData[n] = (float)(i + 1);
						MyYData[n] = SampleInOrder[j];
						n++;
					}
				}
				// The count sent matches every subset times MAX_FREQUENCIES, the size the flat
				// arrays were filled to.
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * MAX_FREQUENCIES);
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2900, MyYData, PeData.Subsets * MAX_FREQUENCIES);
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2140, MyZData, PeData.Subsets * MAX_FREQUENCIES);
				//---------------------

				uint nHours = 0;
				uint nMins = 0;
				uint nSecs = 0;
				Helpers.ConvertMSecs_To_HoursMinsSecs(DataGlobals.BestChannelElapsedTimeMSecs, ref nHours, ref nMins, ref nSecs);
				string strElapsedTimeMsg = "Elapsed Time: " + nHours.ToString() + " hrs, " + nMins.ToString() + " mins, " + nSecs.ToString() + " secs";
				// The elapsed time only appears in the caption when a form is passed in.
				if (frmBestChannel != null)
				{
					frmBestChannel.Text = "Best Wi-Fi Channel:   " + strElapsedTimeMsg;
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
		//----------------------------------------------------------------------------------------------
		public override void DrawChannelAnnotations(int iNChannels)
		{
			double dGraphMinY = PeGrid.Configure.ManualMinY;
			double dGraphMaxY = PeGrid.Configure.ManualMaxY;
			double dGraphMinX = PeGrid.Configure.ManualMinX;
			double dGraphMaxX = PeGrid.Configure.ManualMaxX;

			PeFont.GraphAnnotationTextSize = 90;
			// Labels start at 10.2% of the X range; for example, with X from 0 to 140 and 13
			// channels, nMidX = (int)14.28 = 14 and dStepX = (int)(140/12.74) = 10.
			int nMidX = (int)(dGraphMinX + ((dGraphMaxX - dGraphMinX) * 0.102));
			int dStepX = (int)((dGraphMaxX - dGraphMinX) / (iNChannels* 0.98));

			if (DataGlobals.CurrentRadioMode == RadioMode.Radio5x)
			{
				// 5x mode pulls the first label leftward to 80% of the start position.
				nMidX = (int)(nMidX * 0.8);
			}
			if (iNChannels == 11)
			{
				// An 11-channel layout replaces both values, including the 5x adjustment above.
				nMidX = (int)(dGraphMinX + ((dGraphMaxX - dGraphMinX) * 0.118));
				dStepX = (int)((dGraphMaxX - dGraphMinX) / (iNChannels * 0.9959));
			}

			// Clear the Pego's annotations
			for (int i = 0; i < DataGlobals.MAX_EAGLE5x_CHANNELS; i++)
			{
				// Blanks every possible label slot, so labels left over from a larger previous
				// channel count disappear before the current ones are written.
				PeAnnotation.Graph.X[i] = (double)(nMidX + (i * dStepX));
				PeAnnotation.Graph.Y[i] = -6;
				PeAnnotation.Graph.Type[i] = Convert.ToInt32(Gigasoft.ProEssentials.Enums.GraphAnnotationType.NoSymbol);
				PeAnnotation.Graph.Color[i] = Color.Black;
				PeAnnotation.Graph.Text[i] = "";
			}

			// Now add the channels
			for (int ich=0; ich < iNChannels; ich++)
			{
				PeAnnotation.Graph.X[ich] = (double)(nMidX + (ich * dStepX));
				PeAnnotation.Graph.Y[ich] = -6;
				PeAnnotation.Graph.Type[ich] = Convert.ToInt32(Gigasoft.ProEssentials.Enums.GraphAnnotationType.NoSymbol);
				PeAnnotation.Graph.Color[ich] = Color.FromArgb(255, 255, 255);
				if (DataGlobals.CurrentRadioMode == RadioMode.Radio5x)
				{
					// 5x labels come from the base class table of channel numbers, indexed by
					// position; otherwise the labels are simply 1-based.
					PeAnnotation.Graph.Text[ich] = BasicChannelHeatmap2.s_aiAvailabelChannels_5x[ich].ToString();
				}
				else
				{
					PeAnnotation.Graph.Text[ich] = (ich + 1).ToString();
				}
			}
		}
		//------------------------------------------------------
		public void CreateChart()
		{
			// Returns early if the control has been disposed.
			if (IsDisposed) return;

			CreateChartCommon_I();
			// Fixing X from 0 to MAX_FREQUENCIES supplies the Manual min and max that
			// UpdateData_Real and the annotation spacing read back.
			pecommon.SetXScalingMode(ManualScaleControl.MinAndMax, 0, MAX_FREQUENCIES);

			// Clear the Pego's annotations
			for (int k = 0; k < NCHANNELS; k++)
			{
				PeAnnotation.Graph.Text[k] = "";
			}
			// Runs after the text is cleared, so only the current channel labels remain.
			DrawChannelAnnotations(NCHANNELS);

			// initialize the data after creating the chart
			UpdateData_Zero();
		}
    }
}
