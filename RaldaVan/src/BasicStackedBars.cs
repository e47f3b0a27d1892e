/*
 * Sets up a ProEssentials chart as horizontal stacked bars, with 7 subsets of 14 points each, and
 * fills it with synthetic or zeroed values. The constructor fixes the titles, axis labels, sizes
 * and a 0 to 255 Y range, then calls CreateChart. CreateChart applies the base setup, strips bar
 * annotations, switches to stacked horizontal line-bar plotting and zeroes the data. Values are
 * written cell by cell through PeData.Y rather than pushed as one array.
 */
using System;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

namespace RaldaVan
{
	public class BasicStackedBars: MyPego
	{


		protected System.Random Rand_Num = new System.Random((int)System.DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;


        #region construction

        public BasicStackedBars():
		base()
		{
			BRAVATIX_ChartTitle = "BasicStackedBars -- Title";
			BRAVATIX_ChartSubtitle = "BasicStackedBars -- SubTitle";

			BRAVATIX_NSubsets = 7;
			BRAVATIX_NDataPoints = 14;

			BRAVATIX_XAxisLabel = "BasicTraces -- XAxisLabel";
			BRAVATIX_YAxisLabel = "BasicTraces -- YAxisLabel";

			MinYCoordinate = 0;
			MaxYCoordinate = (int) (byte.MaxValue);

			CreateChart();	/* ProEssentials Control1 Initialization */
		}
		#endregion


		/// <summary>
		/// Clears all bars first, then writes one synthetic value into every subset and point.
		/// </summary>
		public override bool UpdateData_Test()
		{
			try
			{
				if (IsDisposed)return false;


				// always clear out bars, 
				UpdateData_Zero();
			
		
				float fVal;
				
				for (int j=0; j<PeData.Subsets; j++)
					{
						for (int i=0; i<PeData.Points; i++)
						{

							{

								// Values run from 20 to just under 95 (50 ± 30 plus 0 to 15), so
								// they stay below the manual Y maximum of 100 set in CreateChart.
								// The sine term is the same for every cell in one call, so only
								// the noise differs between bars.
								fVal = (float)(50+Math.Sin((double)m_nSinCounter*.075)*30 + Rand_Num.NextDouble()*15);
								PeData.Y[j,i] = (float)(fVal);
							}
							
						}
				   }
			}
			catch (Exception ex)
			{
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			return true;
		}
		public override bool UpdateData_Zero()
		{
			try
			{
				if (IsDisposed)return false;


                // When Subsets is 0 the nested loop would write nothing, so row 0 is still cleared
                // point by point.
                if (PeData.Subsets == 0)
                    for (int i = 0; i < PeData.Points; i++)
                        PeData.Y[0, i] = 0;
                else
				for (int j=0; j<PeData.Subsets; j++)
				{
					for (int i=0; i<PeData.Points;i++)
						PeData.Y[j, i] = 0;
				}


			}
			catch (Exception ex)
			{
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			return true;
		}

		public override bool UpdateData_Real(float[] NewData)
		{
			return false;
		}
		public override bool UpdateData_Real()
		{

			return true;

		}
		/// <summary>
		/// [p108 prog guide]
		/// </summary>
		public void CreateChart()
		{
			if (IsDisposed) return;
			
			CreateChartCommon_I();

			// A temporary Annotations helper bound to this chart removes any bar annotations
			// before the plotting options are applied.
			Annotations TempAnnoEngine = new Annotations(this);
			TempAnnoEngine.RemoveAllBarAnnotations();


			
			PeUserInterface.Allow.FocalRect = false;	
			PePlot.Method = (GraphPlottingMethod)(GraphPlottingMethod.LineBar);
			PeGrid.LineControl = (GridLineControl.None);
			PePlot.Allow.Ribbon = true;

			PeUserInterface.Allow.Zooming = (AllowZooming)(AllowZooming.HorzAndVert);
			PeUserInterface.Allow.ZoomStyle = (ZoomStyle) ZoomStyle.ProDesktop;
			PeGrid.Configure.ManualMaxY = 100;
			PePlot.Option.GradientBars = 0;

			// Together with HorzBarStacked, the subsets are stacked end to end along each
			// horizontal bar.
			PePlot.Allow.StackedData = true;
			PePlot.Allow.HorzBarStacked = true;


			PeData.Precision = (DataPrecision)DataPrecision.TwoDecimals;

			// Zeroing last means the chart starts empty under the settings above.
			UpdateData_Zero();

		}
	}
}
