/*
 * Shows one pie slice per Wi-Fi channel on top of BasicPieChart, taking slice values from
 * IsmBand.ChannelPiechartSignalStrengths. The constructor sets the titles, one subset, the channel
 * count and the labels Ch_1 to Ch_13, then calls CreateChart. Recreate can change only the mode,
 * the titles and the point count before it rebuilds.
 */
using System;
using System.Windows.Forms;


using CalvaTro;

namespace RaldaVan
{
    public class Sleuth_Piechart2 : BasicPieChart
    {
        public Sleuth_Piechart2()
        {
            PeString.MainTitle = this.BRAVATIX_ChartTitle = "Channel Pie Chart";
            PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";

            BRAVATIX_NSubsets = 1;

            BRAVATIX_NDataPoints = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;

            this.PointLabels.Clear();
            this.PointLabels.Add("Ch_1");
            this.PointLabels.Add("Ch_2");
            this.PointLabels.Add("Ch_3");
            this.PointLabels.Add("Ch_4");
            this.PointLabels.Add("Ch_5");
            this.PointLabels.Add("Ch_6");
            this.PointLabels.Add("Ch_7");
            this.PointLabels.Add("Ch_8");
            this.PointLabels.Add("Ch_9");
            this.PointLabels.Add("Ch_10");
            this.PointLabels.Add("Ch_11");
            this.PointLabels.Add("Ch_12");
            this.PointLabels.Add("Ch_13");


            CreateChart();
        }
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
                this.ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
     
            // Unlike the Recreate methods of the other charts, this one takes neither axis labels
            // nor the subset count from props.
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NDataPoints = props.PropNDataPoints;


            CreateChart();
        }
        /// <summary>
        /// Point i gets ChannelPiechartSignalStrengths[i + 1], so with 13 points it reads indices 1
        /// to 13, and index 0 is not read here. Every subset receives the same values. Unlike the
        /// other charts, the data is not set to zero first. Returns false if the control is
        /// disposed or if anything throws.
        /// </summary>
        public override bool UpdateData_Real()
        {
            try
            {
                if (this.IsDisposed)
                    return false;

                for (int iSS = 0; iSS < this.PeData.Subsets; iSS++)
                {
                    for (int i = 0; i < this.PeData.Points; i++)
                    {
                        MyXData[iSS * this.PeData.Points + i] = CalvaTro.IsmBand.ChannelPiechartSignalStrengths[i + 1];
                    }
                }

                // Only the X buffer is sent, through PEvset with the count Subsets * Points.
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2135, MyXData, this.PeData.Subsets * this.PeData.Points);
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }
        public void CreateChart()
        {
            if (this.IsDisposed)
                return;

            CreateChartCommon_I();
            this.UpdateData_Zero();             // Populate the chart with zero data
        }


        
    }
}
