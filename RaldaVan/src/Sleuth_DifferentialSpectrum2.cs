/*
 * Plots three full-spectrum traces against frequency on top of BasicDifferentialSpectrum: the
 * stored snapshot, the current raw strengths and the delta strengths. The constructor and Recreate
 * set fields and call CreateChart, which rebuilds the chart and fills it with zeros.
 * UpdateData_Real copies the global arrays and works out a frequency for every bin. It then writes
 * each trace into its own block of the chart's flat X and Y data and redraws the channel-line
 * annotations.
 */
using System;

using System.Windows.Forms;
using System.Drawing;


using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Diagnostics;

namespace RaldaVan
{
    public class Sleuth_DifferentialSpectrum2 : BasicDifferentialSpectrum
    {
        public Sleuth_DifferentialSpectrum2()
        {
            PeString.MainTitle = this.BRAVATIX_ChartTitle = "Differential Trace View";
            PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";

            // One point per scan bin; this constructor does not set a subset count.
            BRAVATIX_NDataPoints = DataGlobals.FullPointsPerScan;
     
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
        /// The bin-centre buffer has a fixed length of 14000, so more points than that make the
        /// indexing throw. The catch then logs the exception and returns false.
        /// </summary>
        public override bool UpdateData_Real()
        {
            float[] aiFreqBinCenter = new float[14000];
            try
            {
                if (this.IsDisposed)
                    return false;

                UpdateData_Zero();

                float[] afCurrent = new float[PeData.Points];
                float[] afSnapshot = new float[PeData.Points];
                float[] afDeltaSS = new float[PeData.Points];

                // Only the first PeData.Points entries of each global array are read, so each
                // array needs at least that many entries.
                for (int i = 0; i < PeData.Points; i++)
                {
                    afCurrent[i] = DataGlobals.RawSignalStrengths[i];
                    afDeltaSS[i] = DataGlobals.DeltaSignalStrengths[i];
                    afSnapshot[i] = DataGlobals.SnapshotSignalStrengths[i];
                }

                for (int i = 0; i < PeData.Points; i++)
                {
                    aiFreqBinCenter[i] = (float)Helpers.SleuthBinToHz(i);
                }

                float fMin = 0;
                int in2 = 0;
                int in1 = 0;
                // Each PEvsetEx call writes PeData.Points values starting at the offset given in
                // its third argument: 0 for the snapshot, Points for the current trace and 2 *
                // Points for the delta. For example, with 1000 points the traces start at 0, 1000
                // and 2000, and all three share the same bin-centre X values.
                Api.PEvsetEx(this.PeSpecial.HObject, 2135, in1, this.PeData.Points, aiFreqBinCenter, ref fMin);
                Api.PEvsetEx(this.PeSpecial.HObject, 2140, in2, this.PeData.Points, afSnapshot, ref fMin);

                in1 = PeData.Points;
                Api.PEvsetEx(this.PeSpecial.HObject, 2135, in1, this.PeData.Points, aiFreqBinCenter, ref fMin);
                Api.PEvsetEx(this.PeSpecial.HObject, 2140, in1, this.PeData.Points, afCurrent, ref fMin);

                in1 = PeData.Points * 2;
                Api.PEvsetEx(this.PeSpecial.HObject, 2135, in1, this.PeData.Points, aiFreqBinCenter, ref fMin);
                Api.PEvsetEx(this.PeSpecial.HObject, 2140, in1, this.PeData.Points, afDeltaSS, ref fMin);

                // Channel lines are drawn again on every update, with IsChannelLinesVisible passed
                // through to the annotation call.
                Annotations a = new Annotations(this);
                a.DrawChannelLines(AnnotationId.WifiChannelLines_Base, Color.FromArgb(255, 255, 255), 38, IsChannelLinesVisible, 2);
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
