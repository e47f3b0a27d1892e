using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Charts;
using PelmeTec;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    // The NetStress app: the main window runs the data streams on loopback (NETSTRESS.INI) and charts their rates.
    public class NetStressAppTests
    {
        // Shows the app with the INI text beside Application.ExecutablePath (the test host), where the window reads
        // it, until two more samples are charted; checks, closes.
        private static void Run(string strIni, Action<ScannerForm, Control[]> check)
        {
            string strHostIni = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "NETSTRESS.INI");
            File.WriteAllText(strHostIni, strIni);
            DataGlobals oGlobals = DataGlobals.Instance;
            int iFirst = DataGlobals.ClientTCPDataStreamResults.TotalSamples;
            try
            {
                using (ScannerForm frm = new ScannerForm(WhichAppIsRunning.NetStress))
                {
                    frm.Show();
                    SplitContainer oSplit = frm.Controls.OfType<SplitContainer>().Single();
                    Control[] aoPages = oSplit.Panel2.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Controls[0]).ToArray();
                    aoPages = new[] { oSplit.Panel1.Controls[0] }.Concat(aoPages).ToArray();
                    Assert.True(EagleAndGaugeAppTests.PumpUntil(() => (DataGlobals.ClientTotalDataStreamResults_Charts?.TotalSamples ?? 0) >= iFirst + 2
                        && DataGlobals.ServerTotalDataStreamResults_Charts.TotalSamples >= iFirst + 2, 15000));
                    try
                    {
                        check(frm, aoPages);
                    }
                    finally
                    {
                        frm.Close();
                    }
                }
                // Closing stopped the streams: no more samples.
                int iLast = DataGlobals.ClientTCPDataStreamResults.TotalSamples;
                Thread.Sleep(1500);
                Assert.Equal(iLast, DataGlobals.ClientTCPDataStreamResults.TotalSamples);
            }
            finally
            {
                File.Delete(strHostIni);
            }
        }

        private static string ShippedIni
        {
            get { return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NETSTRESS.INI")); }
        }

        [Fact]
        public void NetStress_LoopbackStreams_RatePerStream_ChartedEachSecond()
        {
            Run(ShippedIni, (frm, aoPages) =>
            {
                ArrayList aoAdapters = new ArrayList();
                new MiriLor.AdapterMgr().GetListOfLocalAdapters_Version2(aoAdapters);
                Assert.Equal(aoAdapters.Count, ((NetStressGridCtrl)aoPages[0]).OurDataView.Rows.Count);

                NetStress_DataStreamTimecourse2 oTimecourse = (NetStress_DataStreamTimecourse2)aoPages[1];
                int iLastPoint = oTimecourse.PeData.Points - 1;
                DataStreamResults_ThreadSafe oClientTotal = DataGlobals.ClientTotalDataStreamResults_Charts;
                for (int i = 0; i < DataGlobals.MAX_DATA_STREAMS; i++)
                {
                    Assert.True(DataGlobals.ClientTCPDataStreamResults.Current(i) > 0);
                    Assert.True(DataGlobals.ServerTCPDataStreamResults.Current(i) > 0);
                    Assert.Equal(oClientTotal.Current(i), oTimecourse.PeData.Y[i, iLastPoint]);
                }
                // Total = TCP + UDP, per stream
                DataStreamResults_ThreadSafe oServerTotal = DataGlobals.ServerTotalDataStreamResults_Charts;
                Assert.Equal(DataGlobals.ServerTCPDataStreamResults_Charts.Current(7) + DataGlobals.ServerUDPDataStreamResults_Charts.Current(7), oServerTotal.Current(7), 3);

                NetStress_HiLoClose oHiLo = (NetStress_HiLoClose)aoPages[4];
                Assert.False(oHiLo.UpdateData_Real(new DataStreamResults(DataGlobals.MAX_DATA_STREAMS)));
                Assert.True(oHiLo.UpdateData_Real(oServerTotal));
                // subsets lowest, highest, average; one point per stream
                Assert.Equal(new[] { oServerTotal.Lowest(7), oServerTotal.Highest(7), oServerTotal.Average(7) },
                    new[] { oHiLo.PeData.Y[0, 7], oHiLo.PeData.Y[1, 7], oHiLo.PeData.Y[2, 7] });
                // with two subsets too the axis tops out at twice the highest value
                InitialProperties oProps = new InitialProperties();
                oProps.PropNSubsets = 2;
                oHiLo.Recreate(oProps);
                Assert.True(oHiLo.UpdateData_Real(oServerTotal));
                float fHighest = Enumerable.Range(0, DataGlobals.MAX_DATA_STREAMS).Max(i => oServerTotal.Highest(i));
                Assert.Equal(2.0 * fHighest, oHiLo.PeGrid.Configure.ManualMaxY, 3);
            });
        }

        [Fact]
        public void NetStress_ServerPortsThatDoNotAnswer_ZeroRates_ChartsStillUpdate()
        {
            // The two ports are held by sockets that never answer: the server cannot serve them, the client's
            // streams do not open.
            using (Socket oTcp = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            using (Socket oUdp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                foreach (Socket oHeld in new[] { oTcp, oUdp })
                {
                    oHeld.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                    oHeld.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                }
                string strIni = ShippedIni.Replace("15201", ((IPEndPoint)oTcp.LocalEndPoint).Port.ToString())
                    .Replace("15202", ((IPEndPoint)oUdp.LocalEndPoint).Port.ToString());
                Run(strIni, (frm, aoPages) =>
                {
                    for (int i = 0; i < DataGlobals.MAX_DATA_STREAMS; i++)
                    {
                        Assert.Equal(0, DataGlobals.ClientTotalDataStreamResults.Current(i));
                        Assert.Equal(0, DataGlobals.ServerTotalDataStreamResults.Current(i));
                    }
                    // the timecourse draws a 0 rate as 0.001
                    NetStress_DataStreamTimecourse2 oTimecourse = (NetStress_DataStreamTimecourse2)aoPages[1];
                    Assert.Equal(0.001f, oTimecourse.PeData.Y[0, oTimecourse.PeData.Points - 1]);
                });
            }
        }
    }
}
