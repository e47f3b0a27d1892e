/*
 * Draws per-channel bandwidth percentages as a spectrogram, with sweep number on X, the value on Y
 * and the channel on Z. The constructor sets titles, the subset count and a 0–100 Y range.
 * CreateChart then builds the chart, saves it to m_MemoryStream and zero-fills it. UpdateData_Real
 * restores that saved chart, writes every queued sample from CircQData into the X, Y and Z arrays,
 * loads them through Api.PEvset and saves the chart again, so CreateChart must run before any
 * update can succeed. Recreate applies only the InitialProperties that were supplied and rebuilds
 * the chart.
 */
using System;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
{
	public class ChannelProfiler_ChannelSpectrogram2 : BasicChannelSpectrogram
	{
		/// <summary>
		/// Property identifiers passed to Api.PEvset to load the whole X, Y and Z arrays in
		/// UpdateData_Real.
		/// </summary>
		private const int PropXData = 2135;
		private const int PropYData = 2140;
		private const int PropZData = 2900;

		public ChannelProfiler_ChannelSpectrogram2() : base()
		{
			PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Spectrogram View";
			PeString.SubTitle = BRAVATIX_ChartSubtitle = "% Maximal Bandwidth";
			BRAVATIX_YAxisLabel = "% Maximal Bandwidth";
			// Design mode uses the fixed combined channel count instead of asking IsmBand.Instance
			// for the supported channels.
			if( DesignMode )
				BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
			else
				BRAVATIX_NSubsets = IsmBand.Instance.GetCountSupportedChannels();
			// One data point per stored sweep; UpdateData_Real lays each subset's data out in
			// blocks of MAX_SWEEPS entries.
			BRAVATIX_NDataPoints = MAX_SWEEPS;

			double dMinYCoordinate = 0;
			double dMaxYCoordinate = 100;
			
			// Min is set first because the MaxYCoordinate setter reads MinYCoordinate when it
			// applies the Y scaling.
			MinYCoordinate = dMinYCoordinate;
			MaxYCoordinate = dMaxYCoordinate;

			CreateChart();
		}

		#region "public virtual void Recreate(InitialProperties props)"
        public virtual void Recreate(InitialProperties props)
        {
			// Each field is applied only when it differs from its "not given" marker: NoChange for
			// the mode, the case-insensitive text "<empty>" for strings and
			// PROP_NOT_SPECIFIED_INTEGER for numbers. The string properties must be non-null,
			// since Equals is called on them.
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

            // The minimum goes before the maximum so the MaxYCoordinate setter scales with the new
            // minimum.
            if( props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
                MinYCoordinate = props.PropMinYCoordinate;
            if( props.PropMaxYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
                MaxYCoordinate = props.PropMaxYCoordinate;

            if( props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
                BRAVATIX_NDataPoints = props.PropNDataPoints;

            if( props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
			{
                BRAVATIX_NSubsets = props.PropNSubsets;

				// Labels are rebuilt from the current ISM mode's channel list, one per subset, so
				// BRAVATIX_NSubsets must not exceed that list's length; a mode other than these
				// two leaves the list empty.
				SubsetLabels.Clear();
				IsmMode mode = IsmBand.Instance.CurrentIsmMode;
				switch( mode)
				{
					case IsmMode.ISM_24X:
						for(int ii=0; ii<BRAVATIX_NSubsets; ii++)
							SubsetLabels.Add(IsmBand.AvailableChannels24X[ii].ToString());
						break;

					case IsmMode.ISM_5X:
						for(int ii=0; ii<BRAVATIX_NSubsets; ii++)
							SubsetLabels.Add(IsmBand.AvailableChannels5X[ii].ToString());
						break;
				}
			}
            // Rebuilding resaves m_MemoryStream, so the next UpdateData_Real restores the chart
            // with these settings.
            CreateChart();
        }
		#endregion


		/// <summary>
		/// Storing a new maximum reapplies the Y scaling at once. A positive value fixes both ends,
		/// for example 0 and 100, while zero or less fixes only the minimum and leaves the top to
		/// the chart; CommitProperties then applies the change.
		/// </summary>
		public override double MaxYCoordinate
		{
			get { return m_dMaxYCoordinate; }
			set 
			{ 
				m_dMaxYCoordinate = value; 
				if(MaxYCoordinate > 0)
				{
					pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate);
				}
				else
				{
					pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate);
				}
				PeGrid.Option.CustomGridNumbersY	= true;
				CommitProperties();
			}
		}

		#region "	public override bool UpdateData_Real()	"

		/// <summary>
		/// Returns false when there is no sample queue, the control is disposed, no saved chart
		/// exists yet or anything throws, and true once the arrays are loaded.
		/// </summary>
		public override bool UpdateData_Real()
		{
			if( CircQData == null )
				return false;
			
			try
			{
				if( IsDisposed )
					return false;

				if( m_MemoryStream != null )
				{
					// Restoring first means each update starts from the chart saved at the end of
					// the previous call or by CreateChart.
					PeFunction.LoadObjectFromStream(m_MemoryStream);	// restore the object
					m_MemoryStream.Flush();
				}
				else
				{
					return false;
				}

				PeUserInterface.Scrollbar.ViewingHeight = ViewingHeight;
				PeUserInterface.Scrollbar.DegreeOfRotation = DegreeOfRotation;

				PeUserInterface.Scrollbar.HorzScrollBar = true;
				PeUserInterface.Scrollbar.VertScrollBar = true;


				// The buffer is sized for the combined channel count, so PeData.Subsets must not
				// exceed it; a sample longer than the buffer throws on CopyTo and the update
				// returns false.
				float[] NEW_ARRAY = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
				object[] Objs = CircQData.GetSamplesInOrder();
				if (Objs[0] != null)
					((float[])Objs[0]).CopyTo(NEW_ARRAY, 0);
				// Samples are taken in the queue's order up to the first null slot, so with a
				// partly filled queue the remaining points keep their earlier values.
				for(int ii=0; ii<MAX_SWEEPS; ii++)
				{
					if( Objs[ii] == null )
						break;
					((float[])Objs[ii]).CopyTo(NEW_ARRAY, 0);

					for(int jj=0; jj<PeData.Subsets; jj++)
					{
						// Sample ii goes to column MAX_SWEEPS-1-ii of channel jj's block. With
						// MAX_SWEEPS of 50, sample 0 of channel 2 lands at index 2*50+49 = 149,
						// and its X of 1 and Z of 3 mark the sweep and channel counted from one.
						int ar_pos = MAX_SWEEPS - 1 - ii;
						int index = jj*MAX_SWEEPS + ar_pos;

						MyXData[index] = ii+1;
						MyZData[index] = jj+1;
						MyYData[index] = (float)NEW_ARRAY[jj];
					}
				}
				// The count covers every subset times every point, so each array must hold at
				// least that many entries.
				Api.PEvset(PeSpecial.HObject, PropXData, MyXData, PeData.Subsets * PeData.Points);
				Api.PEvset(PeSpecial.HObject, PropYData, MyYData, PeData.Subsets * PeData.Points);
				Api.PEvset(PeSpecial.HObject, PropZData, MyZData, PeData.Subsets * PeData.Points);

				// Scaling is reapplied after the data load, by the same rule as the MaxYCoordinate
				// setter.
				if(MaxYCoordinate > 0)
				{
					pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate);
				}
				else
				{
					pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate);
				}
				PeGrid.Option.CustomGridNumbersX	= true;
				PeGrid.Option.CustomGridNumbersY	= true;


				// SAVE OUT ANOTHER STREAM THAT HAS THE CHART INFO ONLY
				m_MemoryStream = PeFunction.SaveObjectToStream();	

				
				try
				{
					// A failure to reset the image is only logged, and the update still returns
					// true.
					PeFunction.ReinitializeResetImage();
				}
				catch(Exception e)
				{
					DataGlobals.DbgView_PrintFileAndLineNumber("");
					DataGlobals.DbgView_Exception(e.Message.ToString());
				}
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

			// The Y range is forced to 0–100 here whatever MinYCoordinate and MaxYCoordinate hold;
			// UpdateData_Real later reapplies those values.
			CreateChartCommon_I();
			pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0, 100);
			PeGrid.Option.CustomGridNumbersY	= true;

			

			// The chart is saved before zero-filling, so the stream UpdateData_Real first restores
			// holds the configured chart without that data.
			m_MemoryStream = PeFunction.SaveObjectToStream();					// save the object
			UpdateData_Zero(0);

			try
			{
				PeFunction.ReinitializeResetImage();
			}
			catch(Exception e)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
	            DataGlobals.DbgView_Exception(e.Message.ToString());
			}
		}// public void CreateChart()
			

		#endregion

	}// public class ChannelProfiler_ChannelSpectrogram2 : BasicChannelSpectrogram
}// namespace RaldaVan
