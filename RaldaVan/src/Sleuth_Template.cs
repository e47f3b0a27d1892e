/*
 * Sets up a three-subset full-spectrum chart and rebuilds it whenever its settings change. The
 * constructor and Recreate both write the BRAVATIX_ fields and then call CreateChart. CreateChart
 * returns early once the control is disposed. Otherwise it runs CreateChartCommon_I and then
 * pushes zero data, so the rebuilt layout is drawn at once instead of waiting for the next update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
{
    public class Sleuth_Template : BasicFullSpectrum
    {
        public Sleuth_Template()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle = "Template";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";

            BRAVATIX_XAxisLabel = "Frequency";
            PeString.XAxisLabel = BRAVATIX_XAxisLabel;

            BRAVATIX_YAxisLabel = "Signal Strength (dBm)";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel;

            // Three subsets, and the next lines give each of indexes 0 to 2 its own fixed color:
            // red, green and blue. A larger subset count set later through Recreate gets no color
            // here.
            BRAVATIX_NSubsets = 3;

            BRAVATIX_NDataPoints = DataGlobals.FullPointsPerScan;
            (PeColor.SubsetColors[0]) = Color.FromArgb(255, 0, 0);
            (PeColor.SubsetColors[1]) = Color.FromArgb(0, 255, 0);
            (PeColor.SubsetColors[2]) = Color.FromArgb(0, 0, 255);

            this.MaxYCoordinate = -1;

            CreateChart();
        }

        /// <summary>
        /// Applies only the values that were supplied. A string is taken unless it equals
        /// "&lt;empty&gt;" in any letter case, and a count is taken unless it equals
        /// DataGlobals.PROP_NOT_SPECIFIED_INTEGER. The chart is rebuilt once at the end, so all
        /// changes appear together. For example, a title of "Scan" with the other strings
        /// "&lt;EMPTY&gt;" and both counts unspecified changes only the title.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            // ChartingMode.NoChange means keep the current mode.
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }

            {
                if ((props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false))
                {
                    BRAVATIX_ChartTitle = props.PropChartTitle;
                }
                if ((props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false))
                {
                    BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
                }
                if ((props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false))
                {
                    BRAVATIX_XAxisLabel = props.PropXAxisLabel;
                }
                if ((props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false))
                {
                    BRAVATIX_YAxisLabel = props.PropYAxisLabel;
                }
            }

            if ((int)props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = (int)props.PropNDataPoints;
            }

            // This number definitely changes with ThisChartingMode change 
            if ((int)props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = (int)props.PropNSubsets;
            }

            CreateChart();
        }

        /// <summary>
        /// Defers to the base class unchanged, as UpdateData_Zero below does.
        /// </summary>
        public override bool UpdateData_Test()
        {
            return (base.UpdateData_Test());
        }

        public override bool UpdateData_Zero()
        {
            return (base.UpdateData_Zero());
        }

        public void CreateChart()
        {
            if (this.IsDisposed == true)
            {
                return;
            }

            // Shared chart setup from the base class, driven by the BRAVATIX_ fields set before
            // this call.
            CreateChartCommon_I();

            // Hack. Chart would not update after primary change until nxt update
            UpdateData_Zero();
        }
    }
}
