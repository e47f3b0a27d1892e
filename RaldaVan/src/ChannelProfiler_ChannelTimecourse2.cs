/*
 * Plots each channel's current bandwidth percentage as one line per channel against wall-clock
 * time, adding one time-stamped point per update. The constructor sets titles, the channel count
 * and a maximum of 100. CreateChart then fixes the Y scale at 0–100 and zero-fills the chart.
 * UpdateData_Real reads the latest value for each subset from
 * DataGlobals.BrizoBucketResults_Charts, thickens the line of
 * DataGlobals.CurrentEagleSelectedChannel and appends the new column through Api.PEvset. Recreate
 * applies only the supplied properties and rebuilds the chart.
 */
using System;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
{
	public class ChannelProfiler_ChannelTimecourse2 : BasicChannelTimecourse
	{
		/// <summary>
		/// Property identifiers passed to Api.PEvset to append one Y column and one point label per
		/// update.
		/// </summary>
		private const int PropAppendYData = 3276;
		private const int PropAppendPointLabels = 3277;

		public ChannelProfiler_ChannelTimecourse2() : base()
		{
			PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Timecourse View";
			PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Bandwidth";

			if( DesignMode )
				BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
			else
				BRAVATIX_NSubsets = IsmBand.Instance.GetCountSupportedChannels();

			PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
			PeString.YAxisLabel = BRAVATIX_YAxisLabel = "% Maximal Bandwidth";

			MaxYCoordinate = 100;

			CreateChart();
		}

		#region "public virtual void Recreate(InitialProperties props)"

		public virtual void Recreate(InitialProperties props)
		{
			// Fields are applied only when they differ from their "not given" markers: NoChange,
			// the case-insensitive text "<empty>" and PROP_NOT_SPECIFIED_INTEGER. The string
			// properties must be non-null.
			if( props.PropChartingMode != ChartingMode.NoChange )
				ThisChartingMode = props.PropChartingMode;
			if( !props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) )
				BRAVATIX_ChartTitle = props.PropChartTitle;
			if( !props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) )
				BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
			if( !props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) )
				BRAVATIX_XAxisLabel = props.PropXAxisLabel;
			if( !props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) )
				BRAVATIX_YAxisLabel = props.PropYAxisLabel;
			if( props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
				BRAVATIX_NDataPoints = props.PropNDataPoints;
			if( props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
			{
				// The subset count is written to the chart directly as well. Labels are "Ch " plus
				// the entry from the current ISM mode's channel list, for example "Ch 6", so the
				// count must not exceed that list; any other mode keeps the existing labels.
				PeData.Subsets = BRAVATIX_NSubsets = props.PropNSubsets;
		
				
				switch(IsmBand.Instance.CurrentIsmMode)
				{
					case IsmMode.ISM_24X:
						for(int ii=0; ii<PeData.Subsets; ii++)
							PeString.SubsetLabels[ii] = "Ch " + IsmBand.AvailableChannels24X[ii].ToString();
						break;
	
					case IsmMode.ISM_5X:
						for(int ii=0; ii<PeData.Subsets; ii++)
							PeString.SubsetLabels[ii] = "Ch " + IsmBand.AvailableChannels5X[ii].ToString();
						break;
				}
			}
			CreateChart();
		}// public virtual void Recreate(InitialProperties props)

		#endregion

		#region "	public override bool UpdateData_Test()	"

		public override bool UpdateData_Test()
		{
			return base.UpdateData_Test();
		}

		#endregion


		#region "	public override bool UpdateData_Zero()	"

		public override bool UpdateData_Zero()
		{
			return base.UpdateData_Zero();
		}

		#endregion


		#region "public void UpdateLineStyles(int iCurrentEagleSelectedChannel)"
		/// <summary>
		/// Every line is reset to thin before the selected one is thickened, so an index outside
		/// 0..Subsets-1, such as -1, leaves no line highlighted.
		/// </summary>
		public void UpdateLineStyles(int iCurrentEagleSelectedChannel)
		{
			PeLegend.Style = LegendStyle.OneLine;
			for(int ii=0; ii<PeData.Subsets; ii++)
				PeLegend.SubsetLineTypes[ii] = LineType.ThinSolid;

			if(	iCurrentEagleSelectedChannel >= 0 && 
				iCurrentEagleSelectedChannel < PeData.Subsets
			)
			{
				PeLegend.SubsetLineTypes[iCurrentEagleSelectedChannel] = LineType.ExtraExtraThickSolid;
			}
			CommitProperties();
		}// public void UpdateLineStyles(int iCurrentEagleSelectedChannel)
		#endregion


		#region "	public override bool UpdateData_Real()	"
		/// <summary>
		/// Returns false when the control is disposed, or when the results object is missing, holds
		/// fewer channels than the combined channel count or has no samples yet, and also when
		/// anything throws.
		/// </summary>
		public override bool UpdateData_Real()
		{
			try
			{
				if( IsDisposed )
					return false;
				if(    DataGlobals.BrizoBucketResults_Charts == null 
					|| DataGlobals.BrizoBucketResults_Charts.NumberOfChannels < IsmBand.COUNT_WIFICHANNELS_24X_5X 
					|| DataGlobals.BrizoBucketResults_Charts.TotalSamples < 1
					)
				{
					return false;
				}
				
				// The parts are not zero-padded, so 9:05:03 appears as "9:5:3".
				string strHHMMSS = System.DateTime.Now.Hour.ToString() + ":" + 
					System.DateTime.Now.Minute.ToString() + ":" + 
					System.DateTime.Now.Second.ToString();

				// One value per subset, the current sample for channel index ii.
				float[] NEW_ARRAY = new float[PeData.Subsets]; 
				for(int ii=0; ii<PeData.Subsets; ii++)
				{
					// CURRENT SAMPLE
					NEW_ARRAY[ii] = DataGlobals.BrizoBucketResults_Charts.Current(ii);
				}

				// The same highlighting rule as UpdateLineStyles, applied here to the globally
				// selected channel.
				PeLegend.Style = LegendStyle.OneLine;
				for(int ii=0; ii<PeData.Subsets; ii++)
					PeLegend.SubsetLineTypes[ii] = LineType.ThinSolid;

				if(	DataGlobals.CurrentEagleSelectedChannel >= 0 && 
					DataGlobals.CurrentEagleSelectedChannel < PeData.Subsets
				)
				{
					PeLegend.SubsetLineTypes[DataGlobals.CurrentEagleSelectedChannel] = LineType.ExtraExtraThickSolid;
				}

				// Each append passes a count of 1, meaning one time label and one Y value per
				// subset, so every line gains a single new point.
				PeSpecial.AppendWithNoUpdate = true;
				Api.PEvset(PeSpecial.HObject, PropAppendPointLabels, strHHMMSS, 1);
				Api.PEvset(PeSpecial.HObject, PropAppendYData, NEW_ARRAY, 1);

				// The 0–100 scale is reapplied on every update, matching CreateChart.
				PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
				PeGrid.Configure.ManualMinY          = 0;
				PeGrid.Configure.ManualMaxY          = 100;
			}
			catch(Exception e)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
				DataGlobals.DbgView_Exception(e.Message.ToString());
				return false;
			}

			return true;
		}

		#endregion


		#region "public void CreateChart()"

		public void CreateChart()
		{
			if( IsDisposed )
				return;

			CreateChartCommon_I();


			PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
			PeGrid.Configure.ManualMinY          = 0;
			PeGrid.Configure.ManualMaxY          = 100;

			PeGrid.Option.CustomGridNumbersY	= true;

			// The chart ends zero-filled through the base class's UpdateData_Zero.
			UpdateData_Zero();
		}// public void CreateChart()
		
		#endregion

	}// public class ChannelProfiler_ChannelTimecourse2 : BasicChannelTimecourse
}// namespace RaldaVan
