/*
 * Draws a three-subset bar chart with one point per supported channel, labelled with that
 * channel's number. The constructor and Recreate set titles, axes, point count and labels, and
 * both finish with CreateChart. UpdateData_Real then reads two shared result objects in
 * DataGlobals: the chart results and a snapshot. For every point it plots the snapshot value, the
 * chart value and the chart value minus the snapshot value. It returns false whenever it leaves
 * the data untouched.
 */
using System;
using CalvaTro;

namespace RaldaVan
{
	public class ChannelProfiler_DifferentialChannels2 : BasicDifferentialBars
	{
		public ChannelProfiler_DifferentialChannels2()
		{
			PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Differentials View";
			PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Bandwidth";
			BRAVATIX_XAxisLabel = "Channel";
			BRAVATIX_YAxisLabel = "% Maximal Bandwidth";
			// Three subsets match what UpdateData_Real writes: subset 0 is the snapshot value,
			// subset 1 the chart value, subset 2 their difference.
			BRAVATIX_NSubsets = 3;
			// In the designer the band singleton is not consulted, and the fixed combined 2.4/5
			// GHz channel count is used instead.
			if (this.DesignMode)
			{
				this.BRAVATIX_NDataPoints = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;
			}
			else
            { 
				CalvaTro.IsmBand theIsmBand = CalvaTro.IsmBand.Instance;
				BRAVATIX_NDataPoints = theIsmBand.GetCountSupportedChannels();
			}
			double fMinY = 0.0;
			double fMaxY = 100.0;
			MinYCoordinate = fMinY;
			MaxYCoordinate = fMaxY;
			MaxYCoordinate = -1;
			this.PointLabels.Clear();
			// Label index i must stay within the active band's channel table, so BRAVATIX_NDataPoints
			// must not exceed its length.
			for (int i = 0; i < this.BRAVATIX_NDataPoints; i++)
			{
				// The band mode is read again for every label, so all labels come from one table
				// only if the mode stays fixed during the loop.
				switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
				{
					case IsmMode.ISM_24X:
						this.PointLabels.Add("" + CalvaTro.IsmBand.AvailableChannels24X[i]);
						break;
					case IsmMode.ISM_5X:
						this.PointLabels.Add("" + CalvaTro.IsmBand.AvailableChannels5X[i]);
						break;
					default:
						// Just pick something
						this.PointLabels.Add("" + CalvaTro.IsmBand.AvailableChannels24X[i]);
						break;
				}
			}
			this.CreateChart();
		}

		public virtual void Recreate(InitialProperties props)
		{
			// Each override applies only when it differs from its sentinel: NoChange for the mode,
			// "<empty>" (compared ignoring case) for the text fields, and
			// PROP_NOT_SPECIFIED_INTEGER for the numbers. An unspecified field keeps its current
			// value.
			if (props.PropChartingMode != ChartingMode.NoChange)
			{
				this.ThisChartingMode = props.PropChartingMode;
			}
			if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				this.BRAVATIX_ChartTitle = props.PropChartTitle;
			}
			if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
			}
			if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;
			}
			if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;
			}
			if (props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				this.PeGrid.Configure.ManualMinY = MinYCoordinate = props.PropMinYCoordinate;
			}
			if (props.PropMaxYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				this.PeGrid.Configure.ManualMaxY = MaxYCoordinate = props.PropMaxYCoordinate;
			}
			if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				// Point count and labels are rebuilt together. Unlike the constructor's loop, this
				// switch has no default branch, so in any other band mode the label list stays
				// empty.
				this.PeData.Points = BRAVATIX_NDataPoints = props.PropNDataPoints;
				this.PointLabels.Clear();
				for (int i = 0; i < this.PeData.Points; i++)
				{
					switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
					{
						case IsmMode.ISM_24X:
							this.PointLabels.Add("" + CalvaTro.IsmBand.AvailableChannels24X[i]);
							break;
						case IsmMode.ISM_5X:
							this.PointLabels.Add("" + CalvaTro.IsmBand.AvailableChannels5X[i]);
							break;
					}
				}
			}
			if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				this.BRAVATIX_NSubsets = props.PropNSubsets;
			}

			// The chart is rebuilt last, so every override above is in effect when it is
			// recreated.
			this.CreateChart();
		}

		public override bool UpdateData_Real()
		{
			try // To prevent crashing caller
			{
				// The checks return false without touching the chart when it is disposed, when
				// chart results are missing, report fewer channels than the combined channel
				// count, or have no samples, or when the snapshot is missing.
				if (this.IsDisposed)
				{
					return false;
				}
				if ((null == DataGlobals.BrizoBucketResults_Charts) || (DataGlobals.BrizoBucketResults_Charts.NumberOfChannels < IsmBand.COUNT_WIFICHANNELS_24X_5X) || (DataGlobals.BrizoBucketResults_Charts.TotalSamples < 1))
				{
					return false;
				}
				if (null == DataGlobals.BrizoBucketResults_Snapshot)
				{
					return false;
				}
				// Chart data is zeroed before filling, so any point past the loop's range keeps
				// zero.
				UpdateData_Zero();
				float[] afRawHold = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
				float[] afRawAvailableBw = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
				float[] afRawHighWater = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];

				int[] aiPercentDisplay = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];

				System.Array.Clear(afRawHold, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
				System.Array.Clear(afRawAvailableBw, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
				System.Array.Clear(afRawHighWater, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
				System.Array.Clear(aiPercentDisplay, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);

				// Transfer the sample data to our local cache
				for (int ii = 0; ii < DataGlobals.BrizoBucketResults_Charts.NumberOfChannels; ii++)
				{
                    // The chart results give the hold value and the snapshot gives the high-water
                    // value for each channel.
                    afRawHold[ii] = DataGlobals.BrizoBucketResults_Charts.Current(ii);
					afRawAvailableBw[ii] = DataGlobals.BrizoBucketResults_Snapshot.Current(ii) - DataGlobals.BrizoBucketResults_Charts.Current(ii);
					afRawHighWater[ii] = DataGlobals.BrizoBucketResults_Snapshot.Current(ii);
				}

				float rawTemp = 0;

				// The loop is bounded by PeData.Points and indexes arrays of the combined channel
				// count, so the point count must not exceed that count.
				for (int ii = 0; ii < this.PeData.Points; ii++)
				{
 					// Example: hold 30 and high water 45 give −15 in subset 2. X is the 1-based
 					// point position, so point 0 plots at x = 1.
 					rawTemp = afRawHold[ii] - afRawHighWater[ii];
					this.PeData.X[0, ii] = (float)(ii + 1);
					this.PeData.Y[0, ii] = afRawHighWater[ii];
					this.PeData.X[1, ii] = (float)(ii + 1);
					this.PeData.Y[1, ii] = afRawHold[ii];
					this.PeData.X[2, ii] = (float)(ii + 1);
					this.PeData.Y[2, ii] = rawTemp;
				}
			}
			catch (System.Exception ex)
			{
				// Any exception is logged and reported as false rather than rethrown.
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
            return true;
		}

		public void CreateChart()
		{
			// A disposed chart is left alone; otherwise common setup runs first, then the data is
			// zeroed.
			if (this.IsDisposed)
			{
				return;
			}
			this.CreateChartCommon_I();
			this.UpdateData_Zero();
		}
	} // public class ChannelProfiler_DifferentialChannels2
}
