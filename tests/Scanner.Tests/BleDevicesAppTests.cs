using System;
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
    public class BleDevicesAppTests
    {
        private static T Find<T>(Control oParent) where T : Control
        {
            return oParent as T ?? oParent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        [Fact]
        public void NetSurveyor_BleGridAndChartFollowTheSimulatedScans()
        {
            WhichAppIsRunning eOldApp = DataGlobals.ThisApp;
            WifiInfo.UseSimulationMode = true;
            try
            {
                RunAndCheck();
            }
            finally
            {
                WifiInfo.UseSimulationMode = false;
                DataGlobals.IsFormClosing = false;
                DataGlobals.ThisApp = eOldApp;
            }
        }

        // The form in simulation mode: the Wi-Fi scan's completions also hand the simulated BLE scans on
        private static void RunAndCheck()
        {
            using (ScannerForm frm = new ScannerForm(WhichAppIsRunning.NetSurveyor))
            {
                frm.Show();
                int iUpdates = 0;
                SendOrPostCallback fnUpdate = DataGlobals.UpdateGui_WifiScanCompleted;
                DataGlobals.UpdateGui_WifiScanCompleted = o => { fnUpdate(o); iUpdates++; };
                BluetoothGridCtrl oGrid = Find<BluetoothGridCtrl>(frm);
                Scanner_BleDevicesTimecourses oChart = Find<Scanner_BleDevicesTimecourses>(frm);
                DateTime dtEnd = DateTime.Now.AddSeconds(30);
                while (iUpdates < 2 && DateTime.Now < dtEnd)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal(2, iUpdates);

                // One row per device; the chart's subset i is row i, its newest point (index 2) dBm + 100 in 1..100
                Assert.True(oGrid.OurDataView.Rows.Count >= 2);
                Assert.Equal(oGrid.OurDataView.Rows.Count, oChart.PeData.Subsets);
                foreach (DataGridViewRow oRow in oGrid.OurDataView.Rows)
                {
                    Assert.Equal(oRow.Cells["SSID"].Value, oChart.PeString.SubsetLabels[oRow.Index]);
                    int iExpected = Math.Max(1, Math.Min(100, int.Parse(oRow.Cells["Signal (dBm)"].Value.ToString()) + 100));
                    Assert.Equal(iExpected, oChart.PeData.Y[oRow.Index, 2]);
                }
                frm.Close();
            }
        }
    }
}
