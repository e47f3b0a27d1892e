using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using PelmeTec;
using RaldaVan;
using WifiBRAVATIX;
using Xunit;

namespace Scanner.Tests
{
    public class ScannerAppTests
    {
        // The first control of type T in oParent's tree; the other app tests use it too.
        internal static T Find<T>(Control oParent) where T : Control
        {
            return oParent as T ?? oParent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        // The channel timecourse's newest point per channel: the summed RssiPercent of the ticked BSSIDs there.
        private static void AssertChannelSums(Scanner_ChannelTimecourse oChart, ArrayList aoBssidInfos, string strUnticked)
        {
            int iLast = oChart.PeData.Points - 1;
            for (int iIndex = 0; iIndex < oChart.PeData.Subsets; iIndex++)
            {
                int iExpected = aoBssidInfos.Cast<BssidInfo>()
                    .Where(bi => bi.Bssid != strUnticked && IsmBand.Instance.GetChannelIndex(int.Parse(bi.Channel)) == iIndex)
                    .Sum(bi => bi.RssiPercent);
                Assert.Equal(iExpected, oChart.PeData.Y[iIndex, iLast]);
            }
        }

        private int m_iUpdates;

        // Shows the form, which starts the (simulated) scan, and counts the page updates it makes.
        private ScannerForm Start()
        {
            WifiInfo.UseSimulationMode = true;
            ScannerForm frm = new ScannerForm(WhichAppIsRunning.NetSurveyor);
            frm.Show();
            SendOrPostCallback fnUpdate = DataGlobals.UpdateGui_WifiScanCompleted;
            DataGlobals.UpdateGui_WifiScanCompleted = o => { fnUpdate(o); m_iUpdates++; };
            return frm;
        }

        private void WaitForUpdates(int iCount)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(30);
            while (m_iUpdates < iCount && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(iCount, m_iUpdates);
        }

        [Fact]
        public void NetSurveyor_GridAndChartsFollowTheSimulatedScans()
        {
            using (ScannerForm frm = Start())
            {
                SurveyGridCtrl oGrid = Find<SurveyGridCtrl>(frm);
                Scanner_ChannelTimecourse oChart = Find<Scanner_ChannelTimecourse>(frm);
                Assert.Equal(8, Find<TabControl>(frm).TabPages.Count);
                for (int iScan = 1; iScan <= 2; iScan++)
                {
                    WaitForUpdates(iScan);

                    ArrayList aoBssidInfos = WifiInfo.BssidInfos;
                    Assert.True(aoBssidInfos.Count >= 5);
                    Assert.Equal(aoBssidInfos.Count, oGrid.OurDataView.Rows.Count);
                    foreach (DataGridViewRow oRow in oGrid.OurDataView.Rows)
                    {
                        BssidInfo bi = aoBssidInfos.Cast<BssidInfo>().Single(b => b.Bssid == oRow.Cells["BSSID (MAC)"].Value.ToString());
                        Assert.Equal(bi.Signal_dBm, oRow.Cells["Signal (dBm)"].Value.ToString());
                    }
                    AssertChannelSums(oChart, aoBssidInfos, null);
                }

                // The parabolas' channel labels (drawn at y -8) lie within the Y axis
                Scanner_BssidParabolas oParabolas = Find<Scanner_BssidParabolas>(frm);
                Assert.True(oParabolas.PeGrid.Configure.ManualMinY <= oParabolas.PeAnnotation.Graph.Y[0]);

                // The eighth page: a BLE grid row per simulated device; the chart's subset i is row i, its newest
                // point (index 2) dBm + 100 in 1..100
                BluetoothGridCtrl oBleGrid = Find<BluetoothGridCtrl>(frm);
                Scanner_BleDevicesTimecourses oBleChart = Find<Scanner_BleDevicesTimecourses>(frm);
                Assert.True(oBleGrid.OurDataView.Rows.Count >= 2);
                Assert.Equal(oBleGrid.OurDataView.Rows.Count, oBleChart.PeData.Subsets);
                foreach (DataGridViewRow oRow in oBleGrid.OurDataView.Rows)
                {
                    Assert.Equal(oRow.Cells["SSID"].Value, oBleChart.PeString.SubsetLabels[oRow.Index]);
                    int iExpected = Math.Max(1, Math.Min(100, int.Parse(oRow.Cells["Signal (dBm)"].Value.ToString()) + 100));
                    Assert.Equal(iExpected, oBleChart.PeData.Y[oRow.Index, 2]);
                }
                frm.Close();
                Assert.Null(WifiInfo.m_thdGetBssidInformation);
            }
        }

        [Fact]
        public void NetSurveyor_UntickedBssid_LeavesTheChartData()
        {
            using (ScannerForm frm = Start())
            {
                SurveyGridCtrl oGrid = Find<SurveyGridCtrl>(frm);
                Scanner_ChannelTimecourse oChart = Find<Scanner_ChannelTimecourse>(frm);
                // The grid keeps tick states from the second scan on
                WaitForUpdates(2);

                // Unticking asks for a redraw of the same scan
                string strBssid = oGrid.OurDataView.Rows[0].Cells["BSSID (MAC)"].Value.ToString();
                oGrid.kryptonDataGridView1_CellClick(null, new DataGridViewCellEventArgs(0, 0));
                WaitForUpdates(3);

                Assert.False(SurveyGridCtrl.IsBssidChecked(strBssid, oGrid));
                AssertChannelSums(oChart, WifiInfo.BssidInfos, strBssid);
                frm.Close();
            }
        }
    }
}
