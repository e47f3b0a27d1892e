using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Charts;
using MiriLor;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    // The WifiProfiler app in demo mode: the INI beside the test host points the connect dialog at this machine's
    // Ethernet address, Demo Mode is pressed in the dialog, and the DaqServer stand-in's readings reach the window.
    public class ChannelProfilerAppTests
    {
        // The dialog lists Ethernet and Wi-Fi adapters only, so not loopback
        private static string LocalEthernetAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
                .First(a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
        }

        [Fact]
        public void WifiProfiler_DemoMode_ReadingsReachTheBrizoHolderTheDensityCentresAndTheBars()
        {
            string strIp = LocalEthernetAddress();
            string strHostIni = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WIFIPROFILER.INI");
            string strSavedIni = File.Exists(strHostIni) ? File.ReadAllText(strHostIni) : null;
            File.WriteAllText(strHostIni, "[AccessPoint]\nLocalInterface=" + strIp + "\nAddress=" + strIp + "\n");
            string strSavedLocal = frmSelectLocalInterface.OurStaticIPAddrForLocalInterface;
            string strSavedAp = frmSelectLocalInterface.DefaultIpAddrWifiBuilder;
            DataGlobals.BrizoBucketResults_Current = new BrizoBucketResults();
            DataGlobals.BrizoBucketResults_Charts = null;
            DataGlobals.BrizoBucketResults_Snapshot = null;
            string strListed = null;
            DialogResult eDialogResult = DialogResult.None;
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 100 };
            oTimer.Tick += delegate
            {
                frmSelectLocalInterface dlg = frmSelectLocalInterface.m_TheForm;
                if (dlg != null && !dlg.IsDisposed && dlg.Visible && strListed == null)
                {
                    DataTable dt = (DataTable)typeof(frmSelectLocalInterface).GetField("dt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
                    strListed = dt.Rows.Cast<DataRow>().Select(r => (string)r[3]).SingleOrDefault() ?? "";
                    typeof(frmSelectLocalInterface).GetMethod("btnDemoMode_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
                    eDialogResult = dlg.DialogResult;
                }
            };
            try
            {
                using (ScannerForm frm = new ScannerForm(WhichAppIsRunning.WifiProfiler))
                {
                    oTimer.Start();
                    frm.Show();
                    Assert.True(EagleAndGaugeAppTests.PumpUntil(() => (DataGlobals.BrizoBucketResults_Charts?.TotalSamples ?? 0) >= 3, 20000));
                    Assert.Equal(strIp, strListed);
                    Assert.Equal(DialogResult.Ignore, eDialogResult);

                    // Readings stop; the last one posted is handled
                    OpenwrtGlobals.RunInDemoMode = false;
                    EagleAndGaugeAppTests.PumpUntil(() => false, 1500);
                    BrizoBucketResults oBrizo = DataGlobals.BrizoBucketResults_Charts;
                    Assert.Equal(13, oBrizo.NumberOfChannels);
                    ChannelProfiler_Bars oBars = frm.Controls.OfType<TabControl>().Single().TabPages[0].Controls.OfType<ChannelProfiler_Bars>().Single();
                    Assert.True(oBars.UpdateData_Real());
                    Assert.Equal(13, oBars.PeData.Points);
                    for (int i = 0; i < 13; i++)
                    {
                        int iPercent = OpenwrtGlobals.BelridexChannelPercentages[IsmBand.AvailableChannels24X[i]];
                        Assert.Equal(iPercent, oBrizo.Current(i));
                        Assert.Equal((float)iPercent, oBars.PeData.Y[0, i]);
                        // The fullest 10 % window holds a sample of the channel
                        Assert.InRange(OpenwrtGlobals.DensityCenters[i], oBrizo.Lowest(i) - 9, oBrizo.Highest(i));
                    }
                    frm.Close();
                }
            }
            finally
            {
                oTimer.Dispose();
                OpenwrtGlobals.RunInDemoMode = false;
                OpenwrtGlobals.Callback_frmMain_FormClosed = null;
                OpenwrtGlobals.OurIniFile = null;
                DataGlobals.UpdateGui_FromWorkerThread = null;
                DataGlobals.BrizoBucketResults_Current = new BrizoBucketResults();
                DataGlobals.BrizoBucketResults_Charts = null;
                DataGlobals.BrizoBucketResults_Snapshot = null;
                frmSelectLocalInterface.OurStaticIPAddrForLocalInterface = strSavedLocal;
                frmSelectLocalInterface.DefaultIpAddrWifiBuilder = strSavedAp;
                if (strSavedIni != null)
                {
                    File.WriteAllText(strHostIni, strSavedIni);
                }
                else
                {
                    File.Delete(strHostIni);
                }
            }
        }
    }
}
