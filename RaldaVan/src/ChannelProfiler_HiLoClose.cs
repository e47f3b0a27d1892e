/*
 * Shows the lowest, highest and average bandwidth percentage for each channel as a high-low-close
 * chart, with channels along X. Subset 0 holds the lows, subset 1 the highs and subset 2 the
 * averages. Each subset is stored as a block of PeData.Points entries in MyXData and MyYData, and
 * Api.PEvset loads each array in one call. The constructor sets three subsets, one point per
 * supported channel and a colour per subset, then CreateChart configures the plot and zero-fills
 * it. UpdateData_Real pulls the statistics from DataGlobals.BrizoBucketResults_Charts,
 * UpdateData_Test generates sine-plus-noise values, and Recreate applies supplied properties and
 * rebuilds.
 */
using System;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
{
	public class ChannelProfiler_HiLoClose : MyPego
	{
		/// <summary>
		/// Property identifiers passed to Api.PEvset to load the whole X and Y arrays.
		/// </summary>
		private const int PropXData = 2135;
		private const int PropYData = 2140;

		/// <summary>
		/// The random source and the phase counter are used only by UpdateData_Test; the seed is
		/// the current tick count cut to int.
		/// </summary>
		protected System.Random Rand_Num = new System.Random((int)System.DateTime.Now.Ticks);
		protected int m_nSinCounter = 1;

		public ChannelProfiler_HiLoClose() : base()
		{
			BRAVATIX_ChartTitle = "Channel Statistical View (High,Low,Average)";
			BRAVATIX_ChartSubtitle = "% Maximal Bandwidth";
			// Three subsets, in the order low, high, average, as UpdateData_Real fills them.
			BRAVATIX_NSubsets = 3;
			if( DesignMode )
				BRAVATIX_NDataPoints = IsmBand.COUNT_WIFICHANNELS_24X_5X;
			else
				BRAVATIX_NDataPoints = IsmBand.Instance.GetCountSupportedChannels();
			BRAVATIX_XAxisLabel = "Channel";
			BRAVATIX_YAxisLabel = "% Maximal Bandwidth";

			// Colours are assigned by subset index, so they follow the low, high, average order.
			PeColor.SubsetColors[0] = Color.FromArgb(100, 150, 200);
			PeColor.SubsetColors[1] = Color.FromArgb( 0, 198, 198);
			PeColor.SubsetColors[2] = Color.FromArgb(198, 0, 0);

			CreateChart();
		}

		#region "public virtual void Recreate(InitialProperties props)"

		public virtual void Recreate(InitialProperties props)
		{
			// Fields are applied only when they differ from their "not given" markers, and the
			// string properties must be non-null.
			if( props.PropChartingMode != ChartingMode.NoChange )
				ThisChartingMode = props.PropChartingMode;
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
			{
				// Point labels are rebuilt from the current ISM mode's channel list, one per
				// point, so the point count must not exceed that list; any other mode leaves the
				// labels empty.
				PeData.Points = BRAVATIX_NDataPoints = props.PropNDataPoints;

				PointLabels.Clear();
				switch(IsmBand.Instance.CurrentIsmMode)
				{
					case IsmMode.ISM_24X:
						for(int ii=0; ii<PeData.Points; ii++)
							PointLabels.Add( IsmBand.AvailableChannels24X[ii].ToString() );
						break;

					case IsmMode.ISM_5X:
						for(int ii=0; ii<PeData.Points; ii++)
							PointLabels.Add( IsmBand.AvailableChannels5X[ii].ToString() );
						break;
				}
			}
			if( props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
				BRAVATIX_NSubsets = props.PropNSubsets;
			CreateChart();
		}// public virtual void Recreate(InitialProperties props)

		#endregion

		#region "public override bool UpdateData_Test()"

		public override bool UpdateData_Test()
		{
			try
			{
				if( IsDisposed )
					return false;

				for(int jj=0; jj<PeData.Subsets; jj++)
				{
					for(int ii=0; ii<PeData.Points; ii++)
					{
						// X holds the channel index within each subset's block of PeData.Points
						// entries.
						MyXData[jj * PeData.Points + ii] = ii;
						// The Y values do not depend on jj, so every outer pass rewrites the same
						// three rows, which assumes exactly three subsets. The average is 50 +
						// 30·sin(0.075·m_nSinCounter) plus up to 15 of noise; the low is 0.9 times
						// it and the high 1.1 times it. With the counter at 1 and zero noise, the
						// average is about 52.2, the low 47.0 and the high 57.5.
						MyYData[2 * PeData.Points + ii] = (float)(50 + Math.Sin(m_nSinCounter * .075) * 30 + Rand_Num.NextDouble() * 15);
						MyYData[	  0 + ii] = MyYData[2 * PeData.Points + ii] * 0.90F;
						MyYData[1 * PeData.Points + ii] = MyYData[2 * PeData.Points + ii] * 1.10F;
					}
				}
				Api.PEvset(PeSpecial.HObject, PropXData, MyXData, PeData.Subsets * PeData.Points);
				Api.PEvset(PeSpecial.HObject, PropYData, MyYData, PeData.Subsets * PeData.Points);
			}
			catch(Exception e)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
				return false;
			}
			return true;
		}// public override bool UpdateData_Test()

		#endregion


		#region "public override bool UpdateData_Zero()"

		/// <summary>
		/// Sets every X and Y entry to zero and loads both arrays; returns false if the control is
		/// disposed or on any error.
		/// </summary>
		public override bool UpdateData_Zero()
		{
			try
			{
				if( IsDisposed )
					return false;

				for(int jj=0; jj<PeData.Subsets; jj++)
				{
					for(int ii=0; ii<PeData.Points; ii++)
					{
						MyXData[jj * PeData.Points + ii] = 0;
						MyYData[jj * PeData.Points + ii] = 0;
					}
				}
				Api.PEvset(PeSpecial.HObject, PropXData, MyXData, PeData.Subsets * PeData.Points);
				Api.PEvset(PeSpecial.HObject, PropYData, MyYData, PeData.Subsets * PeData.Points);
			}
			catch(Exception e)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
				return false;
			}
			return true;
		}// public override bool UpdateData_Zero()

		#endregion

		#region "public override bool UpdateData_Real(float[] NewData)"

		/// <summary>
		/// The passed array is ignored, and the data comes from DataGlobals exactly as in the
		/// parameterless overload.
		/// </summary>
		public override bool UpdateData_Real(float[] NewData)
		{
			return UpdateData_Real();
		}// public override bool UpdateData_Real(float[] NewData)

		#endregion

		#region bool UpdateData_Real()

		public override bool UpdateData_Real()
		{
			try
			{
				if( IsDisposed )
					return false;

				// The update is skipped (returns false) when the results object is missing, holds
				// fewer channels than the combined channel count or has no samples yet.
				if(    DataGlobals.BrizoBucketResults_Charts == null 
					|| DataGlobals.BrizoBucketResults_Charts.NumberOfChannels < IsmBand.COUNT_WIFICHANNELS_24X_5X 
					|| DataGlobals.BrizoBucketResults_Charts.TotalSamples < 1
					)
				{
					return false;
				}


				// Each subset index picks one statistic; an index above 2 matches no case and
				// keeps its earlier X and Y values.
				for(int ii=0; ii<PeData.Subsets; ii++)
				{
					for(int jj=0; jj<PeData.Points; jj++)
					{
						float jjLowest = 0;
						float jjHighest = 0;
						float jjAverage = 0;
						switch(ii)
						{
							case 0:
								// Low
                    			MyXData[ii * PeData.Points + jj] = jj;
								jjLowest = DataGlobals.BrizoBucketResults_Charts.Lowest(jj);
                        		// Each statistic is clamped to 1..100, so 0 is drawn as 1, 130 as
                        		// 100, and 42.5 is kept.
                        		jjLowest = Math.Max(jjLowest, 1); 
                        		jjLowest = Math.Min(jjLowest, 100); 
                        		MyYData[ii * PeData.Points + jj] = jjLowest; 
                        		break;

							case 1:
								// High
                    			MyXData[ii * PeData.Points + jj] = jj;
								jjHighest = DataGlobals.BrizoBucketResults_Charts.Highest(jj);
                        		jjHighest = Math.Max(jjHighest, 1); 
                        		jjHighest = Math.Min(jjHighest, 100); 
                        		MyYData[ii * PeData.Points + jj] = jjHighest; 
								break;

							case 2:
								// Average
                    			MyXData[ii * PeData.Points + jj] = jj;
								jjAverage = DataGlobals.BrizoBucketResults_Charts.Average(jj); 
                        		jjAverage = Math.Max(jjAverage, 1); 
                        		jjAverage = Math.Min(jjAverage, 100); 
                        		MyYData[ii * PeData.Points + jj] = jjAverage; 
								break;
						}
					}
				}
				// Both arrays are loaded with a count of subsets times points, so each must hold
				// at least that many entries.
				Api.PEvset(PeSpecial.HObject, PropXData, MyXData, PeData.Subsets * PeData.Points);
				Api.PEvset(PeSpecial.HObject, PropYData, MyYData, PeData.Subsets * PeData.Points);
			}
			catch(Exception e)
			{
				DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
				return false;
			}
			return true;
		}// public override bool UpdateData_Real()

		#endregion


		#region "public void CreateChart()"

		public void CreateChart()
		{
			if( IsDisposed )
				return;

			CreateChartCommon_I();


			// Bar annotations left from an earlier build are removed before the chart is
			// reconfigured.
			Annotations bravatix_annotations = new Annotations(this);
            bravatix_annotations.RemoveAllBarAnnotations();


            PeUserInterface.Allow.FocalRect	= false;
			
			// type of chart
			PePlot.Method = GraphPlottingMethod.Bar;
			
			// grid
			PeGrid.LineControl = GridLineControl.None;

			PePlot.Allow.Ribbon = true;
			PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;
			PeUserInterface.Allow.ZoomStyle = ZoomStyle.Ro2Not;

			pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);
			// other stuff
			pecommon.PlotOptions(true);
            pecommon.SetFonts();
            pecommon.SetLegendStyle(LegendStyle.OneLine);
            pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);
            // The zoom set earlier is followed by this call, which runs after it and so takes
            // effect later in the build.
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
			PeLegend.SimplePoint = true;
			PeLegend.SimpleLine = true;
			PeLegend.Style = LegendStyle.OneLine;

			PePlot.Allow.StackedData			= true;
			// This later assignment replaces the Bar method set above, so the chart is drawn in
			// high-low-close mode.
			PePlot.Method = GraphPlottingMethod.SpecificPlotMode;
			PePlot.SpecificPlotMode				= SpecificPlotMode.HighLowClose;
			PePlot.Option.SpecificPlotModeColor = true;
			// The fixed 0–100 Y scale matches the range UpdateData_Real clamps its values to.
			PeGrid.Configure.ManualScaleControlY= ManualScaleControl.MinMax;
			PeGrid.Configure.ManualMinY			= 0;
			PeGrid.Configure.ManualMaxY			= 100;


			// The chart starts with zeroed data until the first update loads real or test values.
			UpdateData_Zero();	
		}// public void CreateChart()

		#endregion


	}// public class ChannelProfiler_HiLoClose : MyPego
}// namespace RaldaVan
