/*
 * Defines a bar chart control that fills flat X and Y buffers and sends them to the ProEssentials
 * chart through Api.PEvset. The constructor sets titles, labels and series counts, then
 * CreateChart styles the chart and writes all-zero data. UpdateData_Test later refills the buffers
 * with sine-plus-noise values, and the real-time update methods just report success.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.Eventing;
using System.Diagnostics.Eventing.Reader;
using System.Security.AccessControl;
using System.Data.SqlClient;
using RaldaVan;
using ControlsBRAVATIX;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

namespace RaldaVan
{
    public class BasicBars : MyPego
    {
        /// <summary>
        /// Seeded from the clock ticks cast to int, so each run gets a different noise sequence.
        /// </summary>
        protected Random Rand_Num = new Random((int)DateTime.Now.Ticks);
        /// <summary>
        /// Phase input for the sine term in UpdateData_Test; this class only reads it.
        /// </summary>
        protected int m_nSinCounter = 1;

        public BasicBars()                                                                                         //  简单
        {
            BRAVATIX_ChartTitle = "BasicBars -- Title";
            BRAVATIX_ChartSubtitle = "BasicBars -- SubTitle";

            BRAVATIX_NSubsets = 10;
            BRAVATIX_NDataPoints = 3;
            BRAVATIX_XAxisLabel = "BasicBars -- XAxisLabel";
            BRAVATIX_YAxisLabel = "BasicBars -- YAxisLabel";

            CreateChart();         // 自定义创建图表
        }

        /// <summary>
        /// Sets every X to its point index and every Y to a value near 50, then sends both arrays;
        /// returns false if the control is disposed or anything throws.
        /// </summary>
        public override bool UpdateData_Test()
        {
            try
            {
                if (this.IsDisposed)
                    return false;

                // 初始化数据[通过修改MyXData、MyYData的元素]
                for (int nSubsetCounter = 0; nSubsetCounter < PeData.Subsets; nSubsetCounter++)
                    for (int nPointCounter = 0; nPointCounter < PeData.Points; nPointCounter++)
                    {
                        // Buffers are flat and subset-major: with 3 points, subset 2 point 1 lands
                        // at index 2*3+1 = 7.
                        MyXData[nSubsetCounter * PeData.Points + nPointCounter] = nPointCounter;
                        // With m_nSinCounter at 1, sin(0.075) is about 0.075, so Y = 50 + 2.25 +
                        // noise in [0, 15), roughly 52.2 to 67.2.
                        MyYData[nSubsetCounter * PeData.Points + nPointCounter] = (float)(50.0 + Math.Sin((double)m_nSinCounter * 0.075) * 30.0 + Rand_Num.NextDouble() * 15.0);
                    }

                // 向图表控件传送数据
                Api.PEvset(PeSpecial.HObject, (int)(Api.EnumSetDataOption.XDataEvery), MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, (int)(Api.EnumSetDataOption.YDataEvery), MyYData, PeData.Subsets * PeData.Points);
            }
            catch (Exception ex)
            {
                // Errors are logged and turned into a false result instead of being rethrown.
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same layout and send as UpdateData_Test, but every X and Y is 0.
        /// </summary>
        public override bool UpdateData_Zero()
        {
            try
            {
                if (this.IsDisposed)
                    return false;

                // 初始化数据[通过修改MyXData、MyYData的元素]
                for (int nSubsetCounter = 0; nSubsetCounter < PeData.Subsets; nSubsetCounter++)
                    for (int nPointCounter = 0; nPointCounter < PeData.Points; nPointCounter++)
                    {
                        MyXData[nSubsetCounter * PeData.Points + nPointCounter] = 0;
                        MyYData[nSubsetCounter * PeData.Points + nPointCounter] = 0;
                    }

                // 向图表控件传送数据
                Api.PEvset(PeSpecial.HObject, (int)(Api.EnumSetDataOption.XDataEvery), MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, (int)(Api.EnumSetDataOption.YDataEvery), MyYData, PeData.Subsets * PeData.Points);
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
            // NewData is not read; the call forwards to the parameterless overload, which returns
            // true.
            return UpdateData_Real();
        }

        public override bool UpdateData_Real()
        {
            return true;   // 不是实时数据
        }

        public void CreateChart()
        {
            if (this.IsDisposed)
                return;

            // Common setup runs first, then any bar annotations are cleared before the style
            // settings are applied.
            CreateChartCommon_I();     // 基本-初始化

            Annotations AnnotationTemp = new Annotations(this);
            AnnotationTemp.RemoveAllBarAnnotations();

            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);   // 建议设置所有快速样式
            pecommon.PlotOptions(true);                                    // true(横向)、false(纵向)
            pecommon.SetFonts();                                           // 设置常见的字体
            pecommon.SetLegendStyle(Gigasoft.ProEssentials.Enums.LegendStyle.OneLine);   // 图例风格
            pecommon.SetCursorPrompting(false, Gigasoft.ProEssentials.Enums.CursorPromptLocation.ToolTip);   // 用户光标
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);   // 用户接口

            // Zero data is sent last, so the chart shows zero-valued bars until an update method
            // fills it.
            UpdateData_Zero();       // 初始化数据
        }
    }
}
