using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Charts;
using PelmeTec;
using WifiBRAVATIX;
using Xunit;

namespace Scanner.Tests
{
    public class GridsAndScanTests
    {
        private static ArrayList Ap(ArrayList ao, string strSsid, string strBssid, string strChannel, string strdBm)
        {
            ao.Add(new BssidInfo { Ssid = strSsid, Bssid = strBssid, Channel = strChannel, Signal_dBm = strdBm, IsActive = "YES", Utilisation = "128" });
            return ao;
        }

        private static string[] Column(SurveyGridCtrl oGrid, string strColumn)
        {
            return oGrid.OurDataView.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[strColumn].Value.ToString()).ToArray();
        }

        [Fact]
        public void WifiInfo_SimulationMode_TwoScansWithDriftingSignals_ShownInSurveyGrid()
        {
            ArrayList aoScans = new ArrayList();
            WindowsFormsSynchronizationContext oOldContext = DataGlobals.OurMainUiContext;
            DataGlobals.OurMainUiContext = new WindowsFormsSynchronizationContext();
            DataGlobals.UpdateGui_WifiScanProgressBar = o => { };
            DataGlobals.UpdateGui_WifiScanCompleted = o =>
            {
                ArrayList aoCopy = new ArrayList();
                BssidInfo.DeepCopy(WifiInfo.BssidInfos, ref aoCopy);
                lock (aoScans) { aoScans.Add(aoCopy); }
            };
            try
            {
                WifiInfo.UseSimulationMode = true;
                Assert.True(WifiInfo.Instance.InitWifi());
                DateTime dtEnd = DateTime.Now.AddSeconds(30);
                while (aoScans.Count < 2 && DateTime.Now < dtEnd)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            }
            finally
            {
                WifiInfo.IsScanningEnabled = false;
                WifiInfo.Instance.TerminateBssidThread();
                DataGlobals.UpdateGui_WifiScanCompleted = null;
                DataGlobals.OurMainUiContext = oOldContext;
            }
            Assert.Null(WifiInfo.m_thdGetBssidInformation);

            ArrayList aoFirst = (ArrayList)aoScans[0], aoSecond = (ArrayList)aoScans[1];
            Assert.True(aoFirst.Count >= 5);
            Assert.Equal(aoFirst.Count, aoSecond.Count);
            Assert.True(aoFirst.Cast<BssidInfo>().Select(bi => bi.Channel).Distinct().Count() >= 3);
            int iMoved = 0;
            for (int i = 0; i < aoFirst.Count; i++)
            {
                BssidInfo bi1 = (BssidInfo)aoFirst[i], bi2 = (BssidInfo)aoSecond[i];
                Assert.Equal(bi1.Bssid, bi2.Bssid);
                int id1 = int.Parse(bi1.Signal_dBm), id2 = int.Parse(bi2.Signal_dBm);
                Assert.InRange(id2, -100, 0);
                Assert.InRange(Math.Abs(id2 - id1), 0, Math.Max(1, -id1 / 20));
                Assert.Equal(BssidInfo.Convert_dBm_To_Percent(id2).ToString(), bi2.PercentQuality);
                if (id1 != id2)
                {
                    iMoved++;
                }
            }
            Assert.True(iMoved > 0);

            using (Form frm = new Form())
            {
                SurveyGridCtrl oGrid = new SurveyGridCtrl();
                frm.Controls.Add(oGrid);
                oGrid.UpdateDataView(aoSecond);

                // Channel order (the default), every new access point ticked
                Assert.Equal(aoSecond.Count, oGrid.OurDataView.Rows.Count);
                int[] aiChannels = Column(oGrid, "Channel").Select(int.Parse).ToArray();
                Assert.Equal(aiChannels.OrderBy(i => i).ToArray(), aiChannels);
                BssidInfo biStrongest = aoSecond.Cast<BssidInfo>().OrderByDescending(bi => int.Parse(bi.Signal_dBm)).First();
                int iRow = Array.IndexOf(Column(oGrid, "BSSID (MAC)"), biStrongest.Bssid);
                Assert.Equal(biStrongest.Signal_dBm, Column(oGrid, "Signal (dBm)")[iRow]);
                Assert.True(SurveyGridCtrl.IsBssidChecked(biStrongest, oGrid));
            }
        }

        [Fact]
        public void SurveyGrid_SortsByHeader_AndKeepsVisibleTicks()
        {
            WindowsFormsSynchronizationContext oOldContext = DataGlobals.OurMainUiContext;
            DataGlobals.OurMainUiContext = new WindowsFormsSynchronizationContext();
            int iRedraws = 0;
            DataGlobals.UpdateGui_WifiScanCompleted = o => iRedraws++;
            try
            {
                using (Form frm = new Form())
                {
                    SurveyGridCtrl oGrid = new SurveyGridCtrl();
                    frm.Controls.Add(oGrid);
                    ArrayList ao = new ArrayList();
                    Ap(ao, "Bravo", "02:00:00:00:00:0B", "11", "-70");
                    Ap(ao, "alpha", "02:00:00:00:00:0A", "6", "-40");
                    Ap(ao, "Charlie", "02:00:00:00:00:0C", "1", "-55");
                    oGrid.UpdateDataView(ao);
                    oGrid.UpdateDataView(ao);

                    Assert.Equal(new[] { "1", "6", "11" }, Column(oGrid, "Channel"));
                    Assert.Equal(new[] { "50", "50", "50" }, Column(oGrid, "Utilization (%)"));

                    // Header 4 sorts by signal (strongest first), header 1 by SSID; the order stays for later scans
                    oGrid.kryptonDataGridView1_ColumnHeaderMouseClick(null, new DataGridViewCellMouseEventArgs(4, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    Assert.Equal(new[] { "-40", "-55", "-70" }, Column(oGrid, "Signal (dBm)"));
                    oGrid.kryptonDataGridView1_ColumnHeaderMouseClick(null, new DataGridViewCellMouseEventArgs(1, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    Assert.Equal(new[] { "alpha", "Bravo", "Charlie" }, Column(oGrid, "SSID"));

                    // Header 0 unticks all; an access point seen later comes unticked too
                    oGrid.kryptonDataGridView1_ColumnHeaderMouseClick(null, new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    Ap(ao, "Delta", "02:00:00:00:00:0D", "3", "-80");
                    oGrid.UpdateDataView(ao);
                    Assert.Equal(new[] { "alpha", "Bravo", "Charlie", "Delta" }, Column(oGrid, "SSID"));
                    Assert.Equal(new[] { "False", "False", "False", "False" }, Column(oGrid, "Visible"));

                    // A click in the Visible cell ticks that row only, keeps it over the next scan, and asks for a redraw
                    oGrid.kryptonDataGridView1_CellClick(null, new DataGridViewCellEventArgs(0, 1));
                    Application.DoEvents();
                    oGrid.UpdateDataView(ao);
                    Assert.Equal(new[] { "False", "True", "False", "False" }, Column(oGrid, "Visible"));
                    Assert.True(SurveyGridCtrl.IsBssidChecked("02:00:00:00:00:0b", oGrid));
                    Assert.True(SurveyGridCtrl.IsBssidSelected((BssidInfo)ao[0], oGrid));
                    Assert.Equal(1, iRedraws);

                    ((BssidInfo)ao[0]).IsActive = "NO";
                    oGrid.UpdateDataView(ao);
                    Assert.False(SurveyGridCtrl.IsBssidChecked("02:00:00:00:00:0B", oGrid));
                    Assert.True(SurveyGridCtrl.IsCurrentlyNotActive((BssidInfo)ao[0], oGrid));
                    ArrayList astrSsids = new ArrayList(), aoChecked = new ArrayList();
                    SurveyGridCtrl.CheckedBssidInfosToSsidList(ao, ref astrSsids, ref aoChecked, oGrid);
                    Assert.Empty(astrSsids);
                }
            }
            finally
            {
                DataGlobals.UpdateGui_WifiScanCompleted = null;
                DataGlobals.OurMainUiContext = oOldContext;
            }
        }

        [Fact]
        public void EaglePlaybackGrid_OneRowPerChannel_WithStatistics()
        {
            ScanResults sr = new ScanResults();
            int[][] aaiScans = { new[] { 10, 20, 30, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, new[] { 30, 20, 50, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 } };
            foreach (int[] ai in aaiScans)
            {
                sr.AddScan(ai, ai.Length);
            }
            EaglePlaybackGridCtrl.ElapsedTimeInSecs = 42;

            using (Form frm = new Form())
            {
                EaglePlaybackGridCtrl oGrid = new EaglePlaybackGridCtrl();
                frm.Controls.Add(oGrid);
                oGrid.UpdateDataView(sr);

                Assert.Equal(13, oGrid.OurDataView.Rows.Count);
                object[] aoRow0 = oGrid.OurDataView.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
                Assert.Equal(new object[] { "1", "30%", "20%", "30%", "10%", "10", "42 secs" }, aoRow0);
                Assert.Equal("3", oGrid.OurDataView.Rows[2].Cells["Channel"].Value);
                Assert.Equal("40%", oGrid.OurDataView.Rows[2].Cells["Average"].Value);
                Assert.Equal("0.00", oGrid.OurDataView.Rows[1].Cells["Std Dev"].Value);

                oGrid.SetSelectedChannel(2);
                Assert.True(oGrid.OurDataView.Rows[2].Selected);
                Assert.False(oGrid.OurDataView.Rows[0].Selected);
            }
        }
    }
}
