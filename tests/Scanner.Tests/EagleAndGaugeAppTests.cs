using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Charts;
using EagleBRAVATIX;
using EvvaVel;
using OtherForms;
using PelmeTec;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    // The WifiEagle and WifiGauge apps in demo mode: the main window opens the engine, demo mode is answered Yes
    // beforehand, and the engine stand-in's simulator feeds the holders, the grid and the charts.
    public class EagleAndGaugeAppTests
    {
        // Pumps the UI thread's messages until fnDone or the timeout; the other app tests use it too.
        internal static bool PumpUntil(Func<bool> fnDone, int iTimeoutMs)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(iTimeoutMs);
            while (!fnDone() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return fnDone();
        }

        // Shows the app's window in demo mode, waits for three new readings of the holder, checks, closes.
        // InitINI reads the INI file beside Application.ExecutablePath, here the test host: it is put there.
        private static void RunDemo(WhichAppIsRunning eApp, string strIni, Func<int> fnSamples, Action<ScannerForm> check)
        {
            string strHostIni = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), strIni);
            bool bCopied = !File.Exists(strHostIni);
            if (bCopied)
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strIni), strHostIni);
            }
            DataGlobals.UsingNamedPipesIPC = false;
            frmDemoMode.PresetAnswer = DialogResult.Yes;
            try
            {
                using (ScannerForm frm = new ScannerForm(eApp))
                {
                    frm.Show();
                    Assert.True(PumpUntil(() => fnSamples() > 0, 30000));
                    int iFirst = fnSamples();
                    Assert.True(PumpUntil(() => fnSamples() >= iFirst + 2, 10000));
                    check(frm);
                    frm.Close();
                }
            }
            finally
            {
                frmDemoMode.PresetAnswer = DialogResult.None;
                ScannerControl.UserWishesToUseDemoMode = false;
                IfxEagleEngine.EnableDemoMode(0);
                EagleDBx.IsFormClosing = false;
                if (bCopied)
                {
                    File.Delete(strHostIni);
                }
            }
        }

        private static T Chart<T>(ScannerForm frm)
        {
            return frm.Controls.OfType<SplitContainer>().Single().Panel2.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Controls[0]).OfType<T>().Single();
        }

        private static T Grid<T>(ScannerForm frm) where T : Control
        {
            return (T)((SplitContainer)frm.Controls.OfType<SplitContainer>().Single()).Panel1.Controls[0];
        }

        [Fact]
        public void WifiEagle_DemoRun_ChannelStatistics_HiLoCloseAndGrid()
        {
            DataGlobals.EagleScanResults_Charts = null;
            RunDemo(WhichAppIsRunning.WifiEagle, "WIFIEAGLE.INI", () => DataGlobals.EagleScanResults_Charts?.TotalSamples ?? 0, frm =>
            {
                ScanResults sr = DataGlobals.EagleScanResults_Charts;
                Assert.Equal(13, sr.NumberOfChannels);
                Eagle24x_HiLoClose oHiLo = Chart<Eagle24x_HiLoClose>(frm);
                for (int i = 0; i < 13; i++)
                {
                    Assert.InRange(sr.Lowest(i), 0, sr.Average(i));
                    Assert.InRange(sr.Highest(i), sr.Average(i), 100);
                    Assert.Equal((float)Math.Max(1, sr.Lowest(i)), oHiLo.PeData.Y[0, i]);
                    Assert.Equal((float)Math.Max(1, sr.Highest(i)), oHiLo.PeData.Y[1, i]);
                    Assert.Equal((float)Math.Max(1, sr.Average(i)), oHiLo.PeData.Y[2, i]);
                }
                EaglePlaybackGridCtrl oGrid = Grid<EaglePlaybackGridCtrl>(frm);
                Assert.Equal(13, oGrid.OurDataView.Rows.Count);
                Assert.Equal(sr.Current(12) + "%", oGrid.OurDataTable.Rows[12]["Current"]);
                uint uiSecs = DataGlobals.BestChannelElapsedTimeMSecs / 1000;
                Assert.EndsWith(" mins, " + (uiSecs % 60) + " secs", frm.Text);    // the heatmap's title, from the elapsed time
            });
        }

        [Fact]
        public void WifiGauge_DemoRun_FiveConnections_TimecourseInMbps_FewerConnectionsRefused()
        {
            DataGlobals.GaugePingResults_Charts = null;
            RunDemo(WhichAppIsRunning.WifiGauge, "NETSURVEYORPRO.INI", () => DataGlobals.GaugePingResults_Charts?.TotalSamples ?? 0, frm =>
            {
                PingResults pr = DataGlobals.GaugePingResults_Charts;
                Assert.Equal(5, pr.NumberOfConnections);
                WifiGauge_ChannelTimecourse2 oTimecourse = Chart<WifiGauge_ChannelTimecourse2>(frm);
                int iLast = oTimecourse.PeData.Points - 1;
                for (int i = 0; i < 5; i++)
                {
                    Assert.Equal((float)pr.Current_Raw(i) * 8 / 1000000f, oTimecourse.PeData.Y[i, iLast], 4);
                    Assert.InRange(pr.Highest_Raw(i), 0, (int)(DataGlobals.OptimalPingRateBytesPerSec * 1.1));
                }
                Assert.Equal(5, Grid<GaugeGridCtrl>(frm).OurDataView.Rows.Count);

                PingResults oFour = new PingResults();
                oFour.AddSample(new int[] { 1, 2, 3, 4 }, null, null, null);
                DataGlobals.GaugePingResults_Charts = oFour;
                DataGlobals.GaugePingResults_Snapshot = oFour;
                Assert.False(oTimecourse.UpdateData_Real());
                Assert.False(Chart<WifiGauge_DifferentialChannels2>(frm).UpdateData_Real());
                Assert.False(Chart<WifiGauge_HiLoClose>(frm).UpdateData_Real());
                Assert.False(Chart<WifiGauge_ChannelConnectionDrops>(frm).UpdateData_Real());
            });
            DataGlobals.GaugePingResults_Snapshot = null;
        }
    }
}
