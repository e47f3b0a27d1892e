/*
 * Sets up a spectrum trace chart with one point per scan bin, on top of BasicFullSpectrum. The
 * constructor and Recreate only set titles, counts and the charting mode. CreateChart then
 * rebuilds the chart from those fields and fills it with zeros.
 */
using System;

using System.Windows.Forms;
using System.Resources;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using System.Diagnostics;


using CalvaTro;
using ControlsBRAVATIX;

namespace RaldaVan
{
    public class Sleuth_FullSpectrum2 : BasicFullSpectrum
    {
        public Sleuth_FullSpectrum2()
        {
            PeString.MainTitle = this.BRAVATIX_ChartTitle= "Spectrum Trace View";
            PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";
            
            BRAVATIX_NDataPoints = DataGlobals.FullPointsPerScan;
           
            CreateChart();
        }
        /// <summary>
        /// A field is overwritten only when the incoming property differs from its marker
        /// ("&lt;empty&gt;", ChartingMode.NoChange or PROP_NOT_SPECIFIED_INTEGER). CreateChart then
        /// rebuilds the chart with the result.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
                this.ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NDataPoints = props.PropNDataPoints;
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NSubsets = props.PropNSubsets;


            CreateChart();
        }
        /// <summary>
        /// Does nothing once the control is disposed. Otherwise it rebuilds the chart and shows
        /// zero data until real values are written.
        /// </summary>
        public void CreateChart()
        {
            if (this.IsDisposed)
                return;

            CreateChartCommon_I();
            this.UpdateData_Zero();             // Populate the chart with zero data
        }
    }
}
