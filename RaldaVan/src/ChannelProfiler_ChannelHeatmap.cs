/*
 * Builds a waterfall heat map of per-channel signal strength, one row per sweep. The constructor
 * sets titles, sizes the data from the channel count and points per channel, and then calls
 * CreateChart, which sets the scales, the channel labels and a 64-step color scale. Recreate
 * applies any overrides from InitialProperties and rebuilds the chart. On each sweep,
 * UpdateData_Real appends a row through UpdateData_CircQ_I, reads every queued row back in order,
 * fills the flat X/Y/Z arrays and hands them to the chart. NCHANNELS, POINTS_PER_CHANNEL and
 * MAX_FREQUENCIES are shared by all these steps and must stay consistent with one another.
 */
using CalvaTro;
using System;
using System.Windows.Forms;
using Gigasoft.ProEssentials; // 3D charting, heat map.
using Gigasoft.ProEssentials.Enums;
using System.Drawing; // Color.

namespace RaldaVan
{
	public class ChannelProfiler_ChannelHeatmap : BasicChannelHeatmap
	{
		//==================================================================
		#region channel count:
		public int GetNChannels()
		{
			// Uses the same live count that the runtime constructor path and UpdateData_CircQ_I
			// read from the IsmBand singleton.
			return IsmBand.Instance.GetCountSupportedChannels();
		}
		#endregion // channel count.

		//==================================================================
		#region points per channel:
		public int GetPointsPerChannel()
		{
			// Any mode other than ISM_24X or ISM_5X falls through with 0, which would make
			// MAX_FREQUENCIES zero when Recreate uses this value.
			int nPointsPerChannel = 0;
			switch (IsmBand.Instance.CurrentIsmMode)
			{
				case IsmMode.ISM_24X: nPointsPerChannel = 10; break;
				case IsmMode.ISM_5X: nPointsPerChannel = 8; break;
			} // switch

			return nPointsPerChannel;
		}
		#endregion // points per channel.
		//==================================================================
		#region constructor:

		public ChannelProfiler_ChannelHeatmap()
			: base()
		{
			// The parameterless constructor always starts in Waterfall mode.
			Constructor_I(ChartingMode.Waterfall);
		}

		public ChannelProfiler_ChannelHeatmap(ChartingMode eChartingMode)
			: base(eChartingMode)
		{
			Constructor_I(eChartingMode);
		} // method.

		//============================
		private void Constructor_I(ChartingMode eChartingMode)
		{
			// Stored before CreateChart because UpdateData_Real passes this mode to the row
			// rescaling.
			ThisChartingMode = eChartingMode;

			// Each chained assignment sets both the chart string and the matching property that
			// Recreate may later overwrite.
			PeString.MainTitle = this.BRAVATIX_ChartTitle = "Channel Waterfall View";
			PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "% Maximal Bandwidth";
			PeString.XAxisLabel = this.BRAVATIX_XAxisLabel = "Channel";
			PeString.YAxisLabel = this.BRAVATIX_YAxisLabel = "Sweep";

			// load channel list.
			if (DesignMode == true)
			{
				// In the designer a fixed constant is used instead of querying IsmBand for the
				// supported channel count.
				NCHANNELS = IsmBand.COUNT_WIFICHANNELS_24X_5X;
			}
			else // runtime.
			{
				NCHANNELS = IsmBand.Instance.GetCountSupportedChannels();
			} // if

			// One channel-width of slots beyond the real channels is reserved: with 14 channels
			// and 10 points per channel, (14 + 1) * 10 = 150 slots. The constructor uses
			// POINTS_PER_CHANNEL as it already stands, and only Recreate refreshes it from the ISM
			// mode.
			MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;

			// One subset is allotted for each retained sweep, so subset count equals the depth of
			// the waterfall.
			BRAVATIX_NSubsets = MyPesgo.MAX_SWEEPS;
			BRAVATIX_NDataPoints = (NCHANNELS + 1) * POINTS_PER_CHANNEL;

			// CreateChart reads NCHANNELS and MAX_FREQUENCIES, so both must be set before this
			// call.
			CreateChart();
		} // method.
		#endregion // constructor.
		//==================================================================
		#region recreate:
		public virtual	void Recreate(InitialProperties props)
		{
			// title strings.
			if (props.PropChartingMode != ChartingMode.NoChange)
			{
				// NoChange keeps the current mode, so a Recreate can change only titles or sizes.
				ThisChartingMode = props.PropChartingMode;
			}

			// The literal "<empty>", matched case-insensitively, means leave this value unchanged.
			// The property strings must not be null, or Equals throws and the exception escapes
			// Recreate.
			if (props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
			{
				this.BRAVATIX_ChartTitle = props.PropChartTitle;
			}

			if (props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
			{
				this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
			}

			if (props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
			{
				this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;
			}

			if (props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false)
			{
				this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;
			}

			// frozen premier-class setup for min, max settings in this ChartMain.
			PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
			// The Y range is reset to its defaults on every Recreate before any override is
			// applied.
			PeGrid.Configure.ManualMinY = BasicChannelHeatmap.MIN_YVALUE_ANNOTATIONS;
			PeGrid.Configure.ManualMaxY = MyPesgo.MAX_SWEEPS;

			if (props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				PeGrid.Configure.ManualMinY = MinYCoordinate = props.PropMinYCoordinate;
				// The override is also written to the static MIN_YVALUE_ANNOTATIONS, so later
				// Recreate calls start from this new minimum.
				BasicChannelHeatmap.MIN_YVALUE_ANNOTATIONS = props.PropMinYCoordinate;
			}

			// data.
			if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				// If PropNChannels is also given, the block below recomputes both values, so a
				// channel count overrides an explicit data-point count.
				BRAVATIX_NDataPoints = MAX_FREQUENCIES = props.PropNDataPoints;
			}

			if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				BRAVATIX_NSubsets = props.PropNSubsets;
			}

			if (props.PropNChannels != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				// Points per channel are refreshed from the current ISM mode before the sizes are
				// recomputed: for example, 10 points in ISM_24X.
				POINTS_PER_CHANNEL = GetPointsPerChannel();

				NCHANNELS = props.PropNChannels;
				BRAVATIX_NDataPoints = MAX_FREQUENCIES = (NCHANNELS + 1) * POINTS_PER_CHANNEL;
				// The X axis maximum is set to the new slot count so it covers every data point.
				PeGrid.Configure.ManualMaxX = BRAVATIX_NDataPoints;
			}

			// The chart is rebuilt so the new sizes, titles and ranges take effect.
			CreateChart();
		} // method.
		#endregion // recreate.
		//==================================================================
		#region update data:
		//=============================
		protected bool UpdateData_CircQ_I() // called at sweep rate; updates the circular buffer of data samples.
		{
			try
			{
				// This many points at each edge of a channel block are forced to zero, which
				// leaves a visible gap between neighboring channels.
				int nGap = (int) 2; // configure.

				// frequency data.
				float[] fYData = new float[MAX_FREQUENCIES];

				// The loop runs over the live supported count, but only channels 1..NCHANNELS are
				// written. Slots with no written channel, including the extra padding block, stay
				// 0 from the new array.
				int nChannelsCurrentCount = IsmBand.Instance.GetCountSupportedChannels();
				for (int nChannelIdx = 0; nChannelIdx < nChannelsCurrentCount; nChannelIdx++)
				{
					int nSignalStrenth = DataGlobals.BrizoBucketResults_Charts.Current(nChannelIdx);

					// support setting the connected channel number.
					int iChannelNumberOneBasedMainChart = (nChannelIdx + 1);

					// FCC:
					// OCCUPIED BANDWIDTH: contained within channel.
					// ALLOCATED BANDWIDTH: not contained within channel.

					if ((iChannelNumberOneBasedMainChart >= 1) && (iChannelNumberOneBasedMainChart <= NCHANNELS))
					{
						for (int ptIdx = 0; ptIdx < POINTS_PER_CHANNEL; ptIdx++)
						{
							// Channel index 2 with 10 points per channel fills slots 20..29. The
							// gap test then zeroes 20, 21, 28 and 29, leaving 22..27 at the signal
							// strength.
							fYData[((iChannelNumberOneBasedMainChart - 1) * POINTS_PER_CHANNEL) + ptIdx] = (float)nSignalStrenth;

							if ((ptIdx <= nGap - 1) || (ptIdx >= POINTS_PER_CHANNEL - nGap))
							{
								fYData[((iChannelNumberOneBasedMainChart - 1) * POINTS_PER_CHANNEL) + ptIdx] = (float)(0);
							}
						} // for.
					} // if channel.
				} // for - channels count.

				// add to circular buffer.
				CircQData.Add(fYData);

			} // try.
			catch (Exception exc)
			{
				// On failure the error is logged and false is returned, and no row is added to the
				// queue.
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(exc.Message.ToString());
				return false;
			}

			return true;
		}

		public bool UpdateData_Real(Form frmBestChannel)
		{
			Object[] tempArray = null;

			float[] FSortedYData = new float[MAX_FREQUENCIES]; // circular queue.

			// upload circular quque data.
			try
			{
				if (IsDisposed == true)
				{
					// A disposed control is skipped and reports false, so callers can stop
					// updating it.
					return false;
				}

				// add data to buffer.
				if (UpdateData_CircQ_I() == false)
				{
					// If the new row could not be queued, nothing is rendered for this sweep.
					return false;
				}

				// continually render 3D spectrum mode.
				int iSubsetLocal, ptIdx, ytIdx;
				double minX = PeGrid.Configure.ManualMinX;
				// The X range is spread evenly over all slots: minX 0, maxX 150 and 150 slots give
				// xInc = 1.
				double xInc = (PeGrid.Configure.ManualMaxX - minX) / MAX_FREQUENCIES;

				// Rows come back from the queue in sweep order. Copying row 0 first makes a null
				// first row throw here, before the null check in the loop below.
				tempArray = CircQData.GetSamplesInOrder();
				((float[])tempArray[0]).CopyTo(FSortedYData, 0);

				// This is a running flat index, so subset s, point p lands at s * MAX_FREQUENCIES
				// + p.
				ytIdx = 0;
				// The loop stops at the first null row, so entries for later subsets keep whatever
				// values they held from before.
				for (iSubsetLocal = 0; iSubsetLocal < PeData.Subsets; iSubsetLocal++)
				{
					// check for empty queue, handles rare scenario of dialog/charts being re-shown before the first sweep results are written, which causes queue to be empty.
					if (tempArray[iSubsetLocal] == null)
						break;

					((float[])tempArray[iSubsetLocal]).CopyTo(FSortedYData, 0);

					// The row is rescaled in place using the charting mode and the slider factor
					// before it is plotted.
					PeCommon.RescaleScanRowForHeatmapChartF(ThisChartingMode, HeatmapSliderScalingFactor, 100, ref FSortedYData, MAX_FREQUENCIES);

					for (ptIdx = 0; ptIdx < MAX_FREQUENCIES; ptIdx++)
					{
						// Each point is stretched by 1.01 and shifted right by 0.9 of a channel
						// width. With minX 0, xInc 1 and 10 points per channel, ptIdx 20 gives 20
						// * 1.01 + 9 = 29.2.
						MyXData[ytIdx] = (float)(minX + ((double)ptIdx * (xInc * 1.0100))) + (POINTS_PER_CHANNEL * 0.90f); // offset prevents overlap. // force stacking on left side of each 2, x-axis channel space.
						// Z is the 1-based subset number, which places each sweep on its own row
						// of the waterfall.
						MyZData[ytIdx] = iSubsetLocal + 1;
						MyYData[ytIdx] = FSortedYData[ptIdx];

						ytIdx++;
					} // for.
				} // for.

				// update.
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * MAX_FREQUENCIES); // x data, all subsets.
				// All three arrays are pushed with a count of Subsets * MAX_FREQUENCIES, so each
				// must hold at least that many entries.
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2900, MyYData, PeData.Subsets * MAX_FREQUENCIES); // y data, all subsets.
				Gigasoft.ProEssentials.Api.PEvset(PeSpecial.HObject, 2140, MyZData, PeData.Subsets * MAX_FREQUENCIES); // z data, all subsets.

				// form.
				uint nHoursLocal = 0;
				uint nMinsLocal = 0;
				uint nSecsLocal = 0;
				// The best-channel elapsed milliseconds are split into whole hours, minutes and
				// seconds for the form caption.
				Helpers.ConvertMSecs_To_HoursMinsSecs(DataGlobals.BestChannelElapsedTimeMSecs, ref nHoursLocal, ref nMinsLocal, ref nSecsLocal);
				string LocalTimerFromZero = "Elapsed Time: " + nHoursLocal.ToString() + " hrs, " + nMinsLocal.ToString() + " mins, " + nSecsLocal.ToString() + " secs";

				if (frmBestChannel != null)
				{
					// A null form is allowed, in which case only the chart is updated.
					frmBestChannel.Text = "Best Wi-Fi Channel:   " + LocalTimerFromZero;
				}
			} // try.
			catch (Exception exc)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(exc.Message.ToString());
				// Any error while reading, plotting or captioning is logged and reported as false.
				return false;
			}

			return true;
		}
		#endregion // update data.

		//==================================================================
		#region draw channel annotations:
		public override void DrawChannelAnnotations(int iNChannels)
		{
			double minX = PeGrid.Configure.ManualMinX;
			double maxX = PeGrid.Configure.ManualMaxX;

			// ann - draw
			PeFont.GraphAnnotationTextSize = 90; // larger annotations.

			// With minX 0, maxX 150 and 14 channels: xOffset = (int)15.3 = 15 and xIncrement =
			// (int)(150 / 13.72) = 10. Both values are truncated to integers.
			int xOffset = (int)(minX + ((maxX - minX) * 0.102));
			int xIncrement = (int)((maxX - minX) / (iNChannels * 0.98));

			// alignment per design: offset and increment are steep to fit heavy granularity.
			IsmMode eMode = IsmBand.Instance.CurrentIsmMode;
			switch (eMode)
			{
				case IsmMode.ISM_24X: break; // presets.
				// The ISM_5X mode starts its labels further left, scaling xOffset by 0.65: 15
				// becomes 9.
				case IsmMode.ISM_5X: xOffset = (int) ((double)(xOffset) * 0.650); break; // modified.
			} // switch

			// ann - erase channel annotations.
			int AnnotationCount = IsmBand.COUNT_WIFICHANNELS_24X_5X;
			// Every annotation slot up to the combined channel constant is blanked first, so
			// labels left over from a mode with more channels disappear.
			for (int nErasurePass = 0; nErasurePass < AnnotationCount; nErasurePass++)
			{
				PeAnnotation.Graph.X[nErasurePass] = (xOffset) + (nErasurePass * xIncrement);
				PeAnnotation.Graph.Y[nErasurePass] = -8;
				PeAnnotation.Graph.Type[nErasurePass] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
				PeAnnotation.Graph.Color[nErasurePass] = Color.Black;
				PeAnnotation.Graph.Text[nErasurePass] = "";
			} // for

			// ann.
			for (int i = 0; i < iNChannels; i++)
			{
				// The first iNChannels slots are then overwritten with white labels. iNChannels
				// must not exceed the length of the chosen mode's channel list.
				PeAnnotation.Graph.X[i] = (xOffset) + (i * xIncrement);
				PeAnnotation.Graph.Y[i] = -8;
				PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
				PeAnnotation.Graph.Color[i] = Color.FromArgb(255, 255, 255);

				eMode = IsmBand.Instance.CurrentIsmMode;
				switch (eMode)
				{
					case IsmMode.ISM_24X:
					{
						PeAnnotation.Graph.Text[i] = IsmBand.AvailableChannels24X[i].ToString();
						break;
					}
					case IsmMode.ISM_5X:
					{
						PeAnnotation.Graph.Text[i] = IsmBand.AvailableChannels5X[i].ToString();
						break;
					}
					default:
					{
						// An unrecognized mode falls back to the 2.4 channel list.
						PeAnnotation.Graph.Text[i] = IsmBand.AvailableChannels24X[i].ToString();
						break;
					}
				} // switch
			} // for
		} // method.
		#endregion // draw channel annotations.

		//==================================================================
		#region CreateChart:
		public void CreateChart()
		{
			if (IsDisposed == true)
			{
				// A disposed control is not reconfigured.
				return;
			}

			// The shared base setup runs first, and the settings below override it.
			CreateChartCommon_I(); // base class.

			// The X axis is fixed to run from 0 to MAX_FREQUENCIES.
			pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, MAX_FREQUENCIES);

			// ann - erase channel annotations.
			for (int k = 0; k < NCHANNELS; k++)
			{
				// These clears cover only NCHANNELS slots; DrawChannelAnnotations then blanks the
				// wider set.
				PeAnnotation.Graph.Text[k] = "";
			}

			DrawChannelAnnotations(NCHANNELS);

			// z contour lines.
			PeGrid.Configure.ManualZAxisLine = 1;

			// cs.
			PeColor.SubsetColors[63] = Color.FromArgb(255, 0, 0);
			// These 64 subset colors form a gradient that runs from deep blue at index 0 through
			// green and yellow to red at index 63.
			PeColor.SubsetColors[62] = Color.FromArgb(253, 16, 0);
			PeColor.SubsetColors[61] = Color.FromArgb(252, 32, 0);
			PeColor.SubsetColors[60] = Color.FromArgb(251, 48, 0);
			PeColor.SubsetColors[59] = Color.FromArgb(250, 64, 0);
			PeColor.SubsetColors[58] = Color.FromArgb(249, 80, 0);
			PeColor.SubsetColors[57] = Color.FromArgb(248, 96, 0);
			PeColor.SubsetColors[56] = Color.FromArgb(247, 112, 0);
			PeColor.SubsetColors[55] = Color.FromArgb(246, 127, 0);
			PeColor.SubsetColors[54] = Color.FromArgb(245, 143, 0);
			PeColor.SubsetColors[53] = Color.FromArgb(244, 158, 0);
			PeColor.SubsetColors[52] = Color.FromArgb(243, 173, 0);
			PeColor.SubsetColors[51] = Color.FromArgb(242, 188, 0);
			PeColor.SubsetColors[50] = Color.FromArgb(241, 203, 0);
			PeColor.SubsetColors[49] = Color.FromArgb(240, 217, 0);
			PeColor.SubsetColors[48] = Color.FromArgb(239, 232, 0);
			PeColor.SubsetColors[47] = Color.FromArgb(230, 238, 0);
			PeColor.SubsetColors[46] = Color.FromArgb(214, 237, 0);
			PeColor.SubsetColors[45] = Color.FromArgb(197, 236, 0);
			PeColor.SubsetColors[44] = Color.FromArgb(181, 235, 0);
			PeColor.SubsetColors[43] = Color.FromArgb(165, 234, 0);
			PeColor.SubsetColors[42] = Color.FromArgb(150, 233, 0);
			PeColor.SubsetColors[41] = Color.FromArgb(134, 232, 0);
			PeColor.SubsetColors[40] = Color.FromArgb(118, 231, 0);
			PeColor.SubsetColors[39] = Color.FromArgb(103, 230, 0);
			PeColor.SubsetColors[38] = Color.FromArgb(88, 229, 0);
			PeColor.SubsetColors[37] = Color.FromArgb(72, 228, 0);
			PeColor.SubsetColors[36] = Color.FromArgb(57, 227, 0);
			PeColor.SubsetColors[35] = Color.FromArgb(42, 226, 0);
			PeColor.SubsetColors[34] = Color.FromArgb(28, 225, 0);
			PeColor.SubsetColors[33] = Color.FromArgb(13, 224, 0);
			PeColor.SubsetColors[32] = Color.FromArgb(0, 223, 0);
			PeColor.SubsetColors[31] = Color.FromArgb(0, 222, 15);
			PeColor.SubsetColors[30] = Color.FromArgb(0, 221, 29);
			PeColor.SubsetColors[29] = Color.FromArgb(0, 220, 43);
			PeColor.SubsetColors[28] = Color.FromArgb(0, 219, 57);
			PeColor.SubsetColors[27] = Color.FromArgb(0, 218, 71);
			PeColor.SubsetColors[26] = Color.FromArgb(0, 217, 85);
			PeColor.SubsetColors[25] = Color.FromArgb(0, 216, 98);
			PeColor.SubsetColors[24] = Color.FromArgb(0, 215, 112);
			PeColor.SubsetColors[23] = Color.FromArgb(0, 214, 125);
			PeColor.SubsetColors[22] = Color.FromArgb(0, 213, 138);
			PeColor.SubsetColors[21] = Color.FromArgb(0, 212, 151);
			PeColor.SubsetColors[20] = Color.FromArgb(0, 211, 164);
			PeColor.SubsetColors[19] = Color.FromArgb(0, 210, 177);
			PeColor.SubsetColors[18] = Color.FromArgb(0, 209, 190);
			PeColor.SubsetColors[17] = Color.FromArgb(0, 208, 202);
			PeColor.SubsetColors[16] = Color.FromArgb(0, 199, 207);
			PeColor.SubsetColors[15] = Color.FromArgb(0, 184, 206);
			PeColor.SubsetColors[14] = Color.FromArgb(0, 170, 205);
			PeColor.SubsetColors[13] = Color.FromArgb(0, 156, 204);
			PeColor.SubsetColors[12] = Color.FromArgb(0, 142, 203);
			PeColor.SubsetColors[11] = Color.FromArgb(0, 128, 202);
			PeColor.SubsetColors[10] = Color.FromArgb(0, 115, 201);
			PeColor.SubsetColors[9] = Color.FromArgb(0, 101, 200);
			PeColor.SubsetColors[8] = Color.FromArgb(0, 88, 199);
			PeColor.SubsetColors[7] = Color.FromArgb(0, 75, 198);
			PeColor.SubsetColors[6] = Color.FromArgb(0, 62, 197);
			PeColor.SubsetColors[5] = Color.FromArgb(0, 49, 196);
			PeColor.SubsetColors[4] = Color.FromArgb(0, 36, 195);
			PeColor.SubsetColors[3] = Color.FromArgb(0, 23, 194);
			PeColor.SubsetColors[2] = Color.FromArgb(0, 10, 193);
			PeColor.SubsetColors[1] = Color.FromArgb(0, 0, 192);
			PeColor.SubsetColors[0] = Color.FromArgb(13, 0, 191);

			// z.
			PeGrid.Configure.ManualScaleControlZ = ManualScaleControl.MinMax;
			PeGrid.Configure.ManualMinZ = 0;
			// The Z range 0..63 matches the highest color index. After the contour legend is set,
			// UpdateData_Zero runs as the last step of chart creation.
			PeGrid.Configure.ManualMaxZ = 63;
			PeLegend.ContourStyle = true;

			// zero operation.
			UpdateData_Zero();
		} // method.
		#endregion // CreateChart.
		//==================================================================
	} // class.
} // namespace.
