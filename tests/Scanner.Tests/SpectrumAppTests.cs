using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Charts;
using EvvaVel;
using OtherForms;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    // The sweep apps (AirSleuth*, WifiSleuth, WifiSurveyor): sweeps handed to the main window's Callback_WmCopyData
    // as the sweep stand-in hands them, read back from the holders and the charts.
    public class SpectrumAppTests
    {
        // The spectrum analyser app tests use these two too
        internal static T Chart<T>(ScannerForm frm)
        {
            return frm.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Controls[0]).OfType<T>().Single();
        }

        private static float[] Hz(int iNElems)
        {
            return Enumerable.Range(0, iNElems).Select(i => (float)Helpers.BinToHz_I(i, 100, DataGlobals.CalibStartFreq, DataGlobals.CalibEndFreq)).ToArray();
        }

        // Runs the app's window (not shown: no demo question, no stand-in) and resets the statics it sets.
        internal static void WithApp(WhichAppIsRunning eApp, Action<ScannerForm> check)
        {
            WhichAppIsRunning eWas = DataGlobals.ThisApp;
            try
            {
                using (ScannerForm frm = new ScannerForm(eApp))
                {
                    check(frm);
                }
            }
            finally
            {
                DataGlobals.ThisApp = eWas;
                DataGlobals.SpectrumTrace_StartFrequency = 470000000;
                DataGlobals.SpectrumTrace_EndFrequency = 700000000;
                IsmBand.ResetChannelData();
            }
        }

        [Fact]
        public void AirSleuth_TwoSweeps_FullSpectrumShowsRawValuesAndMaxHold()
        {
            WithApp(WhichAppIsRunning.AirSleuthLite, frm =>
            {
                int[] aiFirst = Enumerable.Range(0, 100).Select(i => -100 + (i % 7) * 9).ToArray();
                int[] aiSecond = Enumerable.Range(0, 100).Select(i => -40 - (i % 5) * 12).ToArray();
                frm.Callback_WmCopyData(InteropDataType.DataType_FullSpectrum, Hz(100), aiFirst, 100);
                frm.Callback_WmCopyData(InteropDataType.DataType_FullSpectrum, Hz(100), aiSecond, 100);

                Sleuth_FullSpectrum2 oChart = Chart<Sleuth_FullSpectrum2>(frm);
                for (int i = 0; i < 100; i++)
                {
                    int iRaw = Helpers.SignalStrength_DbmToRaw_Sleuth(aiSecond[i]);
                    Assert.Equal(iRaw, oChart.PeData.Y[2, i]);
                    Assert.Equal(Math.Max(Helpers.SignalStrength_DbmToRaw_Sleuth(aiFirst[i]), iRaw), oChart.PeData.Y[1, i]);
                }
                // A sweep shorter than the span is drawn over its points.
                frm.Callback_WmCopyData(InteropDataType.DataType_FullSpectrum, Hz(40), aiFirst.Take(40).ToArray(), 40);
                Assert.Equal(Helpers.SignalStrength_DbmToRaw_Sleuth(aiFirst[39]), oChart.PeData.Y[2, 39]);
            });
        }
    
        [Fact]
        public void WifiSurveyor_OneSweep_ChannelMaximaAndPiechart()
        {
            WithApp(WhichAppIsRunning.WifiSurveyor, frm =>
            {
                float[] afHz = Hz(100);
                int[] aiDbm = Enumerable.Range(0, 100).Select(i => -90 + i % 3).ToArray();
                aiDbm[38] = -20;     // 2437.6 MHz, in channel 6 (2426..2448 MHz): clamped to -32
                frm.Callback_WmCopyData(InteropDataType.DataType_FullSpectrum, afHz, aiDbm, 100);

                int iExpected = Enumerable.Range(0, 100).Where(i => afHz[i] >= 2426e6 && afHz[i] <= 2448e6).Max(i => Math.Max(-113, Math.Min(-32, aiDbm[i])));
                Assert.Equal(-32, iExpected);
                Assert.Equal(iExpected, IsmBand.ChannelMaxima[6]);
                Assert.Equal(-20, aiDbm[38]);      // the caller's sweep is not clamped
                Piechart_WifiSurveyor oPie = Chart<Piechart_WifiSurveyor>(frm);
                for (int i = 0; i < 13; i++)
                {
                    Assert.Equal(IsmBand.ChannelPiechartSignalStrengths[i + 1], oPie.PeData.X[0, i]);
                }
            });
        }

        [Fact]
        public void BestChannelScoring_QuieterChannelRanksAbove()
        {
            float[] afHz = Hz(100);
            // Channel 1 (2401..2423 MHz) quiet, channel 11 (2451..2473 MHz) busy.
            int[] aiDbm = afHz.Select(f => f <= 2423e6 ? -105 : (f >= 2451e6 && f <= 2473e6) ? -45 : -80).ToArray();
            BestChannelScorer oScorer = new BestChannelScorer();
            oScorer.AddSweep(afHz, aiDbm, 100);
            oScorer.AddSweep(afHz, aiDbm, 100);
            BestChannelResults[] aoResults = oScorer.Score();
            Assert.Equal(13, aoResults.Length);
            Assert.Equal(1, aoResults[0].ChannelId);
            Assert.Equal(11, aoResults[12].ChannelId);
            Assert.True(aoResults[0].RelativeScore > aoResults[12].RelativeScore);
        }

        // The demo question: No closes the app; Yes runs the stand-in's sweeps and best-channel scores.
        [Fact]
        public void AirSleuthPro_DemoQuestion_NoCloses_YesSweepsAndScores()
        {
            DataGlobals.UsingNamedPipesIPC = false;
            try
            {
                frmDemoMode.PresetAnswer = DialogResult.No;
                WithApp(WhichAppIsRunning.AirSleuthPro, frm =>
                {
                    frm.Show();
                    Application.DoEvents();
                    Assert.True(frm.IsDisposed);
                });
                frmDemoMode.PresetAnswer = DialogResult.Yes;
                DataGlobals.BestChannelResults = new BestChannelResults[] { new BestChannelResults() };
                WithApp(WhichAppIsRunning.AirSleuthPro, frm =>
                {
                    frm.Show();
                    DateTime dtEnd = DateTime.Now.AddSeconds(20);
                    while (DataGlobals.BestChannelResults[0].ChannelId == 0 && DateTime.Now < dtEnd)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.Equal(13, DataGlobals.BestChannelResults.Length);
                    Assert.True(DataGlobals.RunInSimulationMode);
                    Assert.InRange(DataGlobals.RawSignalStrengths[0], 0, Helpers.MaximumRssi);
                    frm.Close();
                });
            }
            finally
            {
                frmDemoMode.PresetAnswer = DialogResult.None;
                ScannerControl.UserWishesToUseDemoMode = false;
                IfxSleuthEngine.EnableDemoMode(0);
                DataGlobals.RunInSimulationMode = false;
                DataGlobals.OurDeviceType = DeviceType.None;
            }
        }
    }
}
