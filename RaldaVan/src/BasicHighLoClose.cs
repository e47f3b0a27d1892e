using System;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

namespace RaldaVan
{
	public class BasicHighLoClose : MyPego
	{
        protected System.Random Rand_Num = new System.Random((int)DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;

        public BasicHighLoClose()
		{
            this.BRAVATIX_ChartTitle = "BasicHighLoClose -- Title";
            this.BRAVATIX_ChartSubtitle = "BasicHighLoClose -- SubTitle";
            // Subset 0 holds the low values, subset 1 the high values and subset 2 the middle
            // values. UpdateData_Test fills them in that order.
            this.BRAVATIX_NSubsets = 3;//ok!  we need 3 points i.e. "high", "close", and "low" for our bar charts in our "% optimal throughput" charts
            this.BRAVATIX_NDataPoints = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; //i.e. point on the x axis, let's use the number of 5 GHz + 2.4 GHz channels as a default value
            this.BRAVATIX_XAxisLabel = "";  
            this.BRAVATIX_YAxisLabel = "% Optimal Throughput";

            //set base colors
			this.PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(100, 150, 200); //steel blue
			this.PeColor.SubsetColors[1] = System.Drawing.Color.FromArgb(0, 198, 198); //cyan
			this.PeColor.SubsetColors[2] = System.Drawing.Color.FromArgb(198, 0, 0); //red
            
            CreateChart();
		}//constructor

        #region pesgo code
        /// <summary>
        /// This fills synthetic test data. The middle value is 50 + 30*sin(counter*0.075) + up to
        /// 15 of noise, with low = 0.9 * middle and high = 1.1 * middle. For example, counter 1
        /// with no noise gives middle ≈ 52.2, low ≈ 47.0 and high ≈ 57.5. m_nSinCounter is never
        /// changed here, so only the noise varies between calls.
        /// </summary>
        public override bool UpdateData_Test()
        {
            try
            {
                if (this.IsDisposed)
                    return false;

                int i, j;

                for (i = 0; i < this.PeData.Subsets; i++)
                    for (j = 0; j < this.PeData.Points; j++)
                    {
                        this.MyXData[i * this.PeData.Points + j] = j;
                        // Subset 2 is written before subsets 0 and 1 because they are derived from
                        // it. The value is recomputed for each outer i, so all three subsets end
                        // up based on the value written in the last pass.
                        this.MyYData[2 * this.PeData.Points + j] = (float)(50 + Math.Sin(m_nSinCounter * 0.075) * 30 + Rand_Num.NextDouble() * 15); //middle value
                        this.MyYData[0 + j] = this.MyYData[2 * this.PeData.Points + j] * 0.9f; //low value
                        this.MyYData[1 * this.PeData.Points + j] = this.MyYData[2 * this.PeData.Points + j] * 1.1f; //high value
                    }//end loop

                Api.PEvset(this.PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, this.MyXData, this.PeData.Subsets * this.PeData.Points);
                Api.PEvset(this.PeSpecial.HObject, (int)Api.EnumSetDataOption.YDataEvery, this.MyYData, this.PeData.Subsets * this.PeData.Points);
            }
            catch (Exception oE)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(oE.Message.ToString());
                return false;
            }

            return true;
        }//end function

		public override bool UpdateData_Zero()
		{
            try
            {
                if (this.IsDisposed)
                    return false;

                int i, j;

                for (i = 0; i < this.PeData.Subsets; i++)
                    for (j = 0; j < this.PeData.Points; j++)
                    {
                        this.MyXData[i * this.PeData.Points + j] = 0;
                        this.MyYData[i * this.PeData.Points + j] = 0;
                    }//end loop

                Api.PEvset(this.PeSpecial.HObject, ((int)Api.EnumSetDataOption.XDataEvery), this.MyXData, this.PeData.Subsets * this.PeData.Points);
                Api.PEvset(this.PeSpecial.HObject, ((int)Api.EnumSetDataOption.YDataEvery), this.MyYData, this.PeData.Subsets * this.PeData.Points);
            }
            catch (Exception oE)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(oE.Message.ToString());
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// NewData is ignored, and the call always reports success.
        /// </summary>
        public override bool UpdateData_Real(float[] NewData)
        {
            return UpdateData_Real();
        }//end function UpdateData_Real     

        public override bool UpdateData_Real()
        {
            return true;
        } //end function UpdateData_Real 

        public void CreateChart()
        {
            if (this.IsDisposed)
                return;

            CreateChartCommon_I();

            //remove pesgo annotations
            Annotations oAnnotations = new Annotations(this);
            oAnnotations.RemoveAllBarAnnotations();
                        
            this.PeUserInterface.Allow.FocalRect = false;

            // This setting is overridden further down by SpecificPlotMode HiLoClose.
            this.PePlot.Method = GraphPlottingMethod.Bar;
			PeGrid.LineControl = GridLineControl.None; //the vertical grid lines do not appear to being drawn at the correct locations, hence get rid of the grid lines
			this.PePlot.Allow.Ribbon = true; //allows an outer pattern attached to the main plot, like a ribbon
			PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;
			this.PeUserInterface.Allow.ZoomStyle = ZoomStyle.FramedRect;

			//prepare chart
			pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars); //this has a SteelBlue(ish) color, same as our desktop chart program
			pecommon.PlotOptions(true);
			pecommon.SetFonts();
            pecommon.SetLegendStyle(LegendStyle.OneLine);
			pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);
			pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
			PeLegend.SimplePoint = true; //similar legend concept as a GraphPAD
			PeLegend.SimpleLine = true; //similar legend concept as a GraphPAD
			PeLegend.Style = LegendStyle.OneLine;

            this.PePlot.Allow.StackedData = true;
            this.PePlot.Method = GraphPlottingMethod.SpecificPlotMode;
            this.PePlot.SpecificPlotMode = SpecificPlotMode.HiLoClose; //need 3 HIB in our low/high/middle data buffer!
            this.PePlot.Option.SpecificPlotModeColor = true; //allow coloring of individual bars


            // Only the maximum is pinned, at 100 percent.
            this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
            this.PeGrid.Configure.ManualMinY = 0;
            this.PeGrid.Configure.ManualMaxY = 100;

            // This clears the buffers, so no leftover values are drawn before real data arrives.
            UpdateData_Zero(); //clear out any gibberish data
        }//end function


	}//end class
}//end namespaces
