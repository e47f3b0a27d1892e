using System;
using System.Windows.Forms;
using CalvaTro;
using Gigasoft.ProEssentials;
using GridCtrl;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    public class ChartFrameworkTests
    {
        private static void EnsureUiContext()
        {
            if (DataGlobals.OurMainUiContext == null)
            {
                DataGlobals.OurMainUiContext = new WindowsFormsSynchronizationContext();
            }
        }

        [Fact]
        public void SpectrumTrace_UpdateTraces_WritesCurrentAndMaxHold()
        {
            EnsureUiContext();
            using (Form oForm = new Form())
            {
                Pesgo oPesgo = new Pesgo();
                oForm.Controls.Add(oPesgo);
                IWSpectrumTrace oTrace = new IWSpectrumTrace(oPesgo, "Spectrum", "");
                InitialProperties oProps = new InitialProperties();
                oProps.PropNSubsets = 2;
                oProps.PropNDataPoints = 4;
                oTrace.Recreate(SpectrumType.FullSpectrum, oProps);
                oTrace.NewDaqSession = false;
                DataGlobals.FULL_IsMaximaTraceVisible = true;
                int[] aiPeakHold = DataGlobals.PeakHoldSignalStrengths;
                DataGlobals.PeakHoldSignalStrengths = new int[] { -120, -120, -120, -120 };
                double[] adHz = { 470e6, 480e6, 490e6, 500e6 };

                Assert.True(oTrace.UpdateTraces(4, adHz, new[] { -90, -60, -80, -70 }));
                Assert.True(oTrace.UpdateTraces(4, adHz, new[] { -95, -75, -50, -72 }));
                DataGlobals.PeakHoldSignalStrengths = aiPeakHold;

                // subset 0: the last sweep; subset 1: the highest reading per bucket so far
                Assert.Equal(new float[] { -95, -75, -50, -72 }, Row(oPesgo.PeData.Y, 0, 4));
                Assert.Equal(new float[] { -90, -60, -50, -70 }, Row(oPesgo.PeData.Y, 1, 4));
                Assert.Equal(480e6f, oPesgo.PeData.X[0, 1]);
                Assert.Equal((float)(480e6 + 30e6 / 500), oPesgo.PeData.X[1, 1]);
            }
        }

        [Fact]
        public void TopographicMap_UpdateDataY_StacksHeatAroundTheSignalRow()
        {
            EnsureUiContext();
            using (Form oForm = new Form())
            {
                Pesgo oPesgo = new Pesgo();
                oForm.Controls.Add(oPesgo);
                DataGlobals.ThisApp = WhichAppIsRunning.InvisibleWaves;
                RFXTopographicMap oMap = new RFXTopographicMap(oPesgo, "Topo", "", 3, 100);
                oMap.CreateChart(SpectrumType.FullSpectrum, ContourData.InitialHeatMap);

                // -100 dBm falls in row 18 (1 row per dB above -118); -118 dBm in row 0
                oMap.UpdateDataY(oPesgo, new float[] { -100, -118, -100 }, 3);
                oMap.UpdateDataY(oPesgo, new float[] { -100, -118, -99 }, 3);

                Assert.Equal(14f, oPesgo.PeData.Z[18, 0]);    // (0 + 8 - 2) + 8
                Assert.Equal(10f, oPesgo.PeData.Z[17, 0]);    // (0 + 6 - 2) + 6
                Assert.Equal(2f, oPesgo.PeData.Z[21, 0]);     // 2 - 2 + 2
                Assert.Equal(14f, oPesgo.PeData.Z[0, 1]);
                Assert.Equal(12f, oPesgo.PeData.Z[19, 2]);    // (6 - 2) + 8
                Assert.Equal(0f, oPesgo.PeData.Z[40, 2]);

                // an ROI chart's captions show the ROI span of its axis
                float fRoiStart = DataGlobals.SpectrumTrace_RoiStartFrequency;
                DataGlobals.SpectrumTrace_RoiStartFrequency = 433.9e6f;
                oMap.CreateChart(SpectrumType.RoiSpectrum, ContourData.InitialHeatMap);
                DataGlobals.SpectrumTrace_RoiStartFrequency = fRoiStart;
                Assert.StartsWith("Start: 433.9 MHz||", oPesgo.PeString.MultiBottomTitles[0]);
            }
        }

        [Fact]
        public void SimpleBar_BarsTakeTheChartsSubsetColours_WithoutAColourList()
        {
            EnsureUiContext();
            using (Form oForm = new Form())
            {
                Pego oPego = new Pego();
                oForm.Controls.Add(oPego);
                RFXSimpleBar oBars = new RFXSimpleBar(oPego, "Bars", "");
                oPego.PeColor.SubsetColors[1] = System.Drawing.Color.Red;
                InitialProperties oProps = new InitialProperties();
                oProps.PropNSubsets = 2;
                oProps.PropNDataPoints = 3;
                oBars.Recreate(oProps);

                Assert.Equal(System.Drawing.Color.Red, oPego.PeColor.PointColors[1, 2]);
            }
        }

        [Fact]
        public void MonitoredFrequenciesGrid_ShowsFrequenciesInRangeWithSignalStrengths()
        {
            DataGlobals oGlobals = DataGlobals.Instance;
            for (int i = 0; i < DataGlobals.MAX_MONITORED_FREQUENCIES; i++)
            {
                DataGlobals.MonitoredFrequencies[i].Frequency = 0;   // below PAWS4400_MIN_FREQ: not shown
            }
            DataGlobals.MonitoredFrequencies[3].Frequency = 915000000;
            DataGlobals.MonitoredFrequencies[7].Frequency = 2437000000;
            DataGlobals.MonitoredFrequencies[9].Frequency = 5000000000;   // above PAWS4400_MAX_FREQ

            using (Form oForm = new Form())
            {
                GlacialList oList = new GlacialList();
                oForm.Controls.Add(oList);
                MonitoredFrequenciesGrid.Init(ref oList);
                MonitoredFrequenciesGrid.UpdateGridFrequencies();
                MonitoredFrequenciesGrid.UpdateGridSignalStrengths(new[] { 42, 17 });

                Assert.Equal(2, oList.Items.Count);
                Assert.Equal("0915000000 Hz", oList.Items[0].SubItems[1].Text);
                Assert.Equal("2437000000 Hz", oList.Items[1].SubItems[1].Text);
                Assert.Equal("17", oList.Items[1].SubItems[2].Text);
                Assert.True(MonitoredFrequenciesGrid.IsCurrentlyChecked(0));
                Assert.False(MonitoredFrequenciesGrid.IsCurrentlyChecked(2));
            }
        }

        [Fact]
        public void RescaleScanRowForHeatmap_MapsEachModeOntoHeat0To60()
        {
            float[] afHeat = { 50, 200, -5 };
            PeCommon.RescaleScanRowForHeatmapChartF(ChartingMode.Heatmap, 1, 100, ref afHeat, 3);
            Assert.Equal(30, afHeat[0], 4);
            Assert.Equal(new float[] { 60, 0 }, new[] { afHeat[1], afHeat[2] });

            float[] afSlider = { 50 };
            PeCommon.RescaleScanRowForHeatmapChartF(ChartingMode.History, 2, 100, ref afSlider, 1);
            Assert.Equal(50 * 2 * 60 / 255f, afSlider[0], 3);

            float[] afPercent = { -72.5f, -115, -20 };
            PeCommon.RescaleScanRowForHeatmapChartF(ChartingMode.Percent, 1, 100, ref afPercent, 3);
            Assert.Equal(30, afPercent[0], 4);
            Assert.Equal(new float[] { 0, 60 }, new[] { afPercent[1], afPercent[2] });

            float[] afVanish = { 12, 34 };
            PeCommon.RescaleScanRowForHeatmapChartF(ChartingMode.Vanish, 1, 100, ref afVanish, 2);
            Assert.Equal(new float[] { 0, 0 }, afVanish);

            float[] afKept = { 12, 34 };
            PeCommon.RescaleScanRowForHeatmapChartF(ChartingMode.NoChange, 1, 100, ref afKept, 2);
            Assert.Equal(new float[] { 12, 34 }, afKept);
        }

        [Fact]
        public void Pe3doChart_ProcessesScrollMessageOnAShownForm()
        {
            EnsureUiContext();
            using (Form oForm = new Form())
            {
                Scanner_ChannelSpectrogram oChart = new Scanner_ChannelSpectrogram();
                oForm.Controls.Add(oChart);
                oForm.Show();
                int iHeight = oChart.PeUserInterface.Scrollbar.ViewingHeight;
                Message msg = Message.Create(oChart.Handle, 0x0115, (IntPtr)MyPe3do.SB_LINEDOWN, IntPtr.Zero);
                typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(oChart, new object[] { msg });
                Assert.Equal(Math.Min(iHeight + 1, 50), oChart.PeUserInterface.Scrollbar.ViewingHeight);
            }
        }

        private static float[] Row(PeFloatArray aY, int iSubset, int iPoints)
        {
            float[] af = new float[iPoints];
            for (int i = 0; i < iPoints; i++)
            {
                af[i] = aY[iSubset, i];
            }
            return af;
        }
    }
}
