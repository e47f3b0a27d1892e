using System;
using System.Linq;
using System.Windows.Forms;
using CalvaTro;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    // The sweep apps (AirSleuth*, WifiSleuth, WifiSurveyor): sweeps handed to the main window's Callback_WmCopyData
    // as the sweep stand-in hands them, read back from the holders and the charts.
    public class SpectrumAppTests
    {
        private static T Chart<T>(ScannerForm frm)
        {
            return frm.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Controls[0]).OfType<T>().Single();
        }

        private static float[] Hz(int iNElems)
        {
            return Enumerable.Range(0, iNElems).Select(i => (float)Helpers.BinToHz_I(i, 100, DataGlobals.CalibStartFreq, DataGlobals.CalibEndFreq)).ToArray();
        }

        // Runs the app's window (not shown: no demo question, no stand-in) and resets the statics it sets.
        private static void WithApp(WhichAppIsRunning eApp, Action<ScannerForm> check)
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
    }
}
