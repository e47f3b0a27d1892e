using System;
using System.Linq;
using System.Windows.Forms;
using CalvaTro;
using Gigasoft.ProEssentials;
using GridCtrl;
using OtherForms;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    // TouchstonePro, the spectrum analyser: sweeps handed to the main window as the sweep device hands them reach the
    // threshold trace, the white-space grid and the spectrum trace's max hold.
    public class SpectrumAnalyserAppTests
    {
        private static Pesgo Page<T>(ScannerForm frm)
        {
            TabControl oTabs = frm.Controls.OfType<SplitContainer>().Single().Panel2.Controls.OfType<TabControl>().Single();
            return (Pesgo)oTabs.TabPages.Cast<TabPage>().Select(p => p.Controls[0]).Single(c => c.Tag is T);
        }

        [Fact]
        public void TouchstonePro_Sweeps_ThresholdMarks_WhiteSpaceRuns_MaxHold()
        {
            WhichAppIsRunning ePrevious = DataGlobals.ThisApp;
            DataGlobals.WhiteSpaceThreshold = -85;
            try
            {
                using (ScannerForm frm = new ScannerForm(WhichAppIsRunning.TouchstonePro))
                {
                    int n = DataGlobals.FullPointsPerScan;
                    float[] afHz = Enumerable.Range(0, n).Select(i => (float)Helpers.BinToHz_I(i, n, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency)).ToArray();
                    // Above the threshold but for the runs at bins 10..19 and the last two; then bin 30 at it, bin 31 below it
                    int[] aiFirst = Enumerable.Range(0, n).Select(i => (i >= 10 && i < 20) || i >= n - 2 ? -100 : -60 - i % 20).ToArray();
                    int[] aiSecond = aiFirst.Select((v, i) => i == 30 ? -85 : i == 31 ? -86 : v + (i % 3 - 1) * 4).ToArray();
                    frm.Callback_WmCopyData(InteropDataType.DataType_FullSpectrum, afHz, aiFirst, n);
                    frm.Callback_WmCopyData(InteropDataType.DataType_FullSpectrum, afHz, aiSecond, n);

                    Pesgo oThreshold = Page<RFXThresholdTrace>(frm);
                    Pesgo oSpectrum = Page<RFXSpectrumTrace>(frm);
                    for (int i = 0; i < n; i++)
                    {
                        Assert.Equal(aiSecond[i] >= -85 ? -30f : -118f, oThreshold.PeData.Y[1, i]);
                        // UpdateTraces_WithReference writes its blocks (max hold from 2n) while Points = 3n
                        Assert.Equal((float)Math.Max(aiFirst[i], aiSecond[i]), oSpectrum.PeData.Y[0, 2 * n + i]);
                    }

                    GlacialList oGrid = (GlacialList)frm.Controls.OfType<SplitContainer>().Single().Panel1.Controls[0];
                    int[][] aaiRuns = { new[] { 10, 19 }, new[] { 31, 31 }, new[] { n - 2, n - 1 } };
                    Assert.Equal(aaiRuns.Length, oGrid.Items.Count);
                    for (int r = 0; r < aaiRuns.Length; r++)
                    {
                        Assert.Equal(string.Format("{0:#.###} MHz", (decimal)(long)afHz[aaiRuns[r][0]] / 1000000), oGrid.Items[r].SubItems[0].Text);
                        Assert.Equal(string.Format("{0:#.###} MHz", (decimal)(long)afHz[aaiRuns[r][1]] / 1000000), oGrid.Items[r].SubItems[1].Text);
                    }

                    // Every bin above the threshold: no white space
                    frm.Callback_WmCopyData(InteropDataType.DataType_FullSpectrum, afHz, Enumerable.Repeat(-50, n).ToArray(), n);
                    Assert.Equal(0, oGrid.Items.Count);
                }
            }
            finally
            {
                DataGlobals.WhiteSpaceThreshold = 0;
                DataGlobals.ThisApp = ePrevious;
            }
        }

        // ContourTopo in demo mode: the path-loss scaling of the demo sweeps gives the map values above 0 that follow them.
        [Fact]
        public void ContourTopo_DemoSweeps_MapFollowsThem()
        {
            frmDemoMode.PresetAnswer = DialogResult.Yes;
            try
            {
                SpectrumAppTests.WithApp(WhichAppIsRunning.ContourTopo, frm =>
                {
                    frm.Show();
                    ContourMap oMap = SpectrumAppTests.Chart<ContourMap>(frm);
                    Func<float[]> fnZ = () => Enumerable.Range(0, oMap.PeData.Subsets * oMap.PeData.Points).Select(i => oMap.PeData.Z[i / oMap.PeData.Points, i % oMap.PeData.Points]).ToArray();
                    Assert.True(EagleAndGaugeAppTests.PumpUntil(() => fnZ().Distinct().Count() > 2, 10000));
                    float[] afFirst = fnZ();
                    Assert.True(EagleAndGaugeAppTests.PumpUntil(() => !fnZ().SequenceEqual(afFirst), 10000));
                    frm.Close();
                });
            }
            finally
            {
                frmDemoMode.PresetAnswer = DialogResult.None;
                DataGlobals.RunInSimulationMode = false;
                DataGlobals.OurDeviceType = DeviceType.None;
            }
        }
    }
}
