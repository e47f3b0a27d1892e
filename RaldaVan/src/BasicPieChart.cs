/*
 * Drives a single-subset ProEssentials pie chart with one slice for each of the
 * CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X points. The constructor sets the titles and sizes and
 * then calls CreateChart. CreateChart runs the shared base setup and fills every slice with the
 * same value. Both fill methods write a flat float array indexed subset*Points+point and hand it
 * whole to Api.PEvset. On an exception they log it and return false.
 */
using System;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

namespace RaldaVan
{
    public class BasicPieChart: MyPepco
    {
        #region data members

        /// <summary>
        /// Property id passed to Api.PEvset together with MyXData, so that the whole array is
        /// pushed in one call.
        /// </summary>
        private const int PEP_faXDATA = 2135;

        protected System.Random Rand_Num = new System.Random((int)System.DateTime.Now.Ticks);
        protected int m_nSinCounter = 1;
        #endregion



        #region construction

        public BasicPieChart():
        base()
        {
            BRAVATIX_ChartTitle = "BasicPiechart -- Title";
            BRAVATIX_ChartSubtitle = "BasicPiechart -- SubTitle";

            BRAVATIX_NSubsets = 1;
            BRAVATIX_NDataPoints = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;

            CreateChart();	/* ProEssentials Control1 Initialization */
        }
        #endregion
        public override bool UpdateData_Test()
        {
            try
            {
                if (IsDisposed)return false;
                
                for (int j=0; j<PeData.Subsets; j++)
				{
					// Each value is 50 + 30·sin(m_nSinCounter·0.075) plus up to 15 of noise. With
					// the counter at 1 the sine term is about 2.25, so slices fall between about
					// 52.2 and 67.2.
					for (int i=0; i<PeData.Points;i++)
						MyXData[(j*PeData.Points)+i] = (float)(50+Math.Sin(m_nSinCounter*.075)*30 + Rand_Num.NextDouble()*15);
				}
                 
                // The count Subsets*Points matches the flat layout. With one subset it is just the
                // number of points.
                Api.PEvset(PeSpecial.HObject,PEP_faXDATA,MyXData,(PeData.Subsets*PeData.Points));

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
                if (IsDisposed) return false;
				
                for (int j=0; j<PeData.Subsets; j++)
				{
					// A constant 20 in every slot gives equal slices instead of an empty pie.
					for (int i=0; i<PeData.Points;i++)
						MyXData[(j*PeData.Points)+i] = 20;
				}

                Api.PEvset(PeSpecial.HObject,PEP_faXDATA,MyXData,(PeData.Subsets*PeData.Points));

            }
            catch (Exception ex)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }
        public override bool UpdateData_Real()
        {

            return true;

        }
        public void CreateChart()
        {
            if (IsDisposed) return;

            CreateChartCommon_I();
            // Runs after the common setup so the chart starts with equal slices rather than no
            // data.
            UpdateData_Zero();
        }
        #region events

        #endregion

        #region internal area


        #endregion

    }







}
