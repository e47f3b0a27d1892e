using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using PelmeTec;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    // NetPlayer and DataPlayer play a recording written to a temporary file: line 1 the total seconds, then a scan a line.
    public class PlayerAppsTests
    {
        private static string Recording(params string[] astrLines)
        {
            string strPath = Path.GetTempFileName();
            File.WriteAllLines(strPath, astrLines);
            return strPath;
        }

        private static string[] Lines(int iTotalTimeInSecs, int[][] aaiScans)
        {
            return new[] { iTotalTimeInSecs.ToString() }.Concat(aaiScans.Select(ai => string.Join(",", ai))).ToArray();
        }

        // Shows the player on the recording, pumps until fnDone, checks, closes.
        private static void Play(WhichAppIsRunning eApp, string strPath, Func<ScannerForm, bool> fnDone, Action<ScannerForm> check)
        {
            WhichAppIsRunning eOldApp = DataGlobals.ThisApp;
            try
            {
                using (ScannerForm frm = new ScannerForm(eApp, strPath))
                {
                    frm.Show();
                    DateTime dtEnd = DateTime.Now.AddSeconds(20);
                    while (!fnDone(frm) && DateTime.Now < dtEnd)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    Assert.True(fnDone(frm));
                    check(frm);
                    frm.Close();
                }
            }
            finally
            {
                DataGlobals.ThisApp = eOldApp;
                DataGlobals.FullPointsPerScan = 100;
                MyPesgo.MAX_SWEEPS = 95;
                File.Delete(strPath);
            }
        }

        [Fact]
        public void NetPlayer_ChannelRecording_HeatmapHoldsTheScans_GridAtScan10ShowsScansSoFarAndElapsedTime()
        {
            int[][] aaiScans = Enumerable.Range(0, 20).Select(s => Enumerable.Range(0, 13).Select(c => (s * 7 + c * 13) % 100).ToArray()).ToArray();
            Play(WhichAppIsRunning.NetPlayer, Recording(Lines(2, aaiScans)), frm => ScannerAppTests.Find<Playback_ChannelHeatmap>(frm).HistoryTracker >= 10, frm =>
            {
                Playback_ChannelHeatmap oHeatmap = ScannerAppTests.Find<Playback_ChannelHeatmap>(frm);
                int iPerChannel = oHeatmap.PeData.Points / (IsmBand.COUNT_WIFICHANNELS_24X_5X + 1);
                for (int s = 0; s < 20; s++)
                {
                    for (int c = 0; c < 13; c++)
                    {
                        Assert.Equal(aaiScans[s][c], oHeatmap.PeData.Z[s, c * iPerChannel + 1]);
                    }
                }
                Assert.Equal(aaiScans[19][12], ScannerAppTests.Find<Playback_ChannelTimecourse>(frm).PeData.Y[12, 19]);

                int h = oHeatmap.HistoryTracker;    // 10, or later where a tick came late
                Assert.Equal(4f, oHeatmap.LineHistoryTracker.LineWidth);
                string strTimeStamp = "";
                oHeatmap.GetTimeStampAssociatedWithHistoryTracking(ref strTimeStamp);
                Assert.Equal(h * 2 / 20 + " secs", strTimeStamp);    // h scans of 20 in 2 s
                DataGridViewRow[] aoRows = ScannerAppTests.Find<EaglePlaybackGridCtrl>(frm).OurDataView.Rows.Cast<DataGridViewRow>().ToArray();
                Assert.Equal(13, aoRows.Length);
                for (int c = 0; c < 13; c++)
                {
                    Assert.Equal(strTimeStamp, aoRows[c].Cells["Elapsed Time"].Value);
                    Assert.Equal(aaiScans[h - 1][c] + "%", aoRows[c].Cells["Current"].Value);
                    Assert.Equal(aaiScans.Take(h).Max(ai => ai[c]) + "%", aoRows[c].Cells["High"].Value);
                }
            });
        }

        [Fact]
        public void DataPlayer_SpectrumRecording_ScanWithMaxHold_HeatmapInTheBand()
        {
            int[][] aaiScans = Enumerable.Range(0, 8).Select(s => Enumerable.Range(0, 100).Select(p => 10 + (s * 31 + p * 17) % 200).ToArray()).ToArray();
            Play(WhichAppIsRunning.DataPlayer, Recording(Lines(1, aaiScans)), frm => ScannerAppTests.Find<Playback_SpectrumHeatmap2>(frm).HistoryTracker >= 1, frm =>
            {
                Playback_FullSpectrum2 oSpectrum = ScannerAppTests.Find<Playback_FullSpectrum2>(frm);
                int iScan = ScannerAppTests.Find<Playback_SpectrumHeatmap2>(frm).HistoryTracker;
                for (int p = 0; p < 100; p++)
                {
                    Assert.Equal(aaiScans[iScan - 1][p], oSpectrum.PeData.Y[0, p]);
                    Assert.Equal(aaiScans.Max(ai => ai[p]), oSpectrum.PeData.Y[1, p]);
                }
                Playback_SpectrumHeatmap2 oHeatmap = ScannerAppTests.Find<Playback_SpectrumHeatmap2>(frm);
                Assert.Equal(100, oHeatmap.PeData.Points);
                for (int s = 0; s < 8; s++)
                {
                    for (int p = 0; p < 100; p++)
                    {
                        Assert.InRange(oHeatmap.PeData.X[s, p], 2.400e9f, 2.499e9f);
                    }
                }
            });
        }

        [Fact]
        public void LoadRecording_RefusesANonNumberUnevenScansAndNoFile()
        {
            int iTotalTimeInSecs = 0;
            foreach (string strPath in new[] { Recording("10", "1,2,3", "1,x,3"), Recording("10", "1,2,3", "1,2"), Recording("ten", "1,2,3") })
            {
                Assert.False(Playback.LoadRecording(strPath, ref iTotalTimeInSecs));
                Assert.Empty(Playback.ListOfCurrentScans);
                File.Delete(strPath);
            }
            Assert.False(Playback.LoadRecording("/nonexistent/recording.txt", ref iTotalTimeInSecs));
            Assert.Equal(0, iTotalTimeInSecs);
        }
    }
}
