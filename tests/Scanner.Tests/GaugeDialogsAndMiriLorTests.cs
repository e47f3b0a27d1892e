using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using MiriLor;
using WifiGauge;
using Xunit;

namespace Scanner.Tests
{
    public class GaugeDialogsAndMiriLorTests
    {
        // One radio-button dialog: how to open it, the DataGlobals value it edits, a listed start value, a
        // button to pick and its value, and what an unknown value is reset to
        private class RadioDialog
        {
            public Func<Form> Create;
            public Func<uint> Get;
            public Action<uint> Set;
            public uint uiStart, uiPicked, uiReset;
            public string strPickRadio, strResetRadio;
        }

        private static readonly RadioDialog[] s_aoDialogs =
        {
            new RadioDialog { Create = () => new frmMaxPingDelay(), Get = () => DataGlobals.MaxPingDelayMsec,
                Set = v => DataGlobals.MaxPingDelayMsec = v, uiStart = 2000, strPickRadio = "rdo4000Msec",
                uiPicked = 4000, uiReset = 1000, strResetRadio = "rdo1000Msec" },
            new RadioDialog { Create = () => new frmPingPacketSize(), Get = () => DataGlobals.PacketSizePerIteration,
                Set = v => DataGlobals.PacketSizePerIteration = v, uiStart = 32768, strPickRadio = "rdo512Bytes",
                uiPicked = 512, uiReset = 16384, strResetRadio = "rdo16384Bytes" },
            new RadioDialog { Create = () => new frmOptimalRateMbps(), Get = () => DataGlobals.OptimalPingRateBytesPerSec,
                Set = v => DataGlobals.OptimalPingRateBytesPerSec = v, uiStart = 250000, strPickRadio = "rdo54Mbps",
                uiPicked = 6750000, uiReset = 3500000, strResetRadio = "rdo28Mbps" },
        };

        private static RadioButton Radio(Form frm, string strName)
        {
            return (RadioButton)frm.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
        }

        // Opens each dialog on uiValue, runs the check, closes it (OK when bOk) and restores the global
        private static void ForEachDialog(Func<RadioDialog, uint> getStart, Action<RadioDialog, Form> check, bool bOk, Action<RadioDialog> after)
        {
            foreach (RadioDialog oDlg in s_aoDialogs)
            {
                uint uiSaved = oDlg.Get();
                try
                {
                    oDlg.Set(getStart(oDlg));
                    using (Form frm = oDlg.Create())
                    {
                        check(oDlg, frm);
                        if (bOk)
                        {
                            frm.GetType().GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                                .Invoke(frm, new object[] { null, EventArgs.Empty });
                        }
                        else
                        {
                            frm.Close();
                        }
                    }
                    after(oDlg);
                }
                finally
                {
                    oDlg.Set(uiSaved);
                }
            }
        }

        [Fact]
        public void RadioDialogs_OkWritesTheChosenValueToDataGlobals()
        {
            ForEachDialog(d => d.uiStart, (d, frm) => Radio(frm, d.strPickRadio).Checked = true, true,
                d => Assert.Equal(d.uiPicked, d.Get()));
            // frmMaxPingDelay hands the delay to the engine too
            Assert.Equal(4000, EvvaVel.IfxEagleEngine.GetMaxPingDelayMsec());
        }

        [Fact]
        public void RadioDialogs_ClosedWithoutOkKeepTheValue()
        {
            ForEachDialog(d => d.uiStart, (d, frm) => Radio(frm, d.strPickRadio).Checked = true, false,
                d => Assert.Equal(d.uiStart, d.Get()));
        }

        [Fact]
        public void RadioDialogs_UnknownValueIsResetOnOpenAndStaysWithoutOk()
        {
            ForEachDialog(d => 12345, (d, frm) =>
            {
                Assert.Equal(d.uiReset, d.Get());
                Assert.True(Radio(frm, d.strResetRadio).Checked);
            }, false, d => Assert.Equal(d.uiReset, d.Get()));
        }

        [Fact]
        public void ChannelDensityMatrix_DensityCentreIsTheLowestFullestTenPercentWindow()
        {
            IsmMode eSaved = IsmBand.Instance.CurrentIsmMode;
            IsmBand.Instance.CurrentIsmMode = IsmMode.ISM_24X;
            try
            {
                ChannelDensityMatrix oMatrix = new ChannelDensityMatrix();
                // Channel 6: 3 scans at 40 %, 5 at 45 %, 2 at 52 % -> windows 36..40 hold 8, the most
                for (int i = 0; i < 3; i++) oMatrix.UpdateDataMatrix(6, 40);
                for (int i = 0; i < 5; i++) oMatrix.UpdateDataMatrix(6, 45);
                for (int i = 0; i < 2; i++) oMatrix.UpdateDataMatrix(6, 52);
                // Channel 1: all at 100 % -> first full window at 91, capped to 90
                for (int i = 0; i < 4; i++) oMatrix.UpdateDataMatrix(1, 100);
                // Ignored: 0 %, over 100 %, and channel 14 (not a valid 2.4 GHz channel here)
                oMatrix.UpdateDataMatrix(11, 0);
                oMatrix.UpdateDataMatrix(11, 101);
                oMatrix.UpdateDataMatrix(14, 50);

                Assert.Equal(-1, oMatrix.GetDensityCenter(6));
                oMatrix.ComputeDensityCenters();

                Assert.Equal(36, oMatrix.GetDensityCenter(6));
                Assert.Equal(90, oMatrix.GetDensityCenter(1));
                Assert.Equal(-1, oMatrix.GetDensityCenter(11));

                oMatrix.Reset();
                Assert.Equal(-1, oMatrix.GetDensityCenter(6));
            }
            finally
            {
                IsmBand.Instance.CurrentIsmMode = eSaved;
            }
        }

        [Fact]
        public void TxSyncClient_OneRequestResponse_DecodesHeaderAndPayload_ThenRefusesASecond()
        {
            const int PORT = 7562;  // one of the two ports TxSyncClient serves
            byte[] axPayload = { 9, 8, 7, 6, 5 };
            byte[] axRequest = new byte[Marshal.SizeOf(typeof(bravatix_op_common))];
            TcpListener oListener = new TcpListener(IPAddress.Loopback, PORT);
            oListener.Start();
            Thread thdServer = new Thread(() =>
            {
                try
                {
                    DateTime dtEnd = DateTime.Now.AddSeconds(10);
                    while (!oListener.Pending() && DateTime.Now < dtEnd) Thread.Sleep(10);
                    if (!oListener.Pending()) return;
                    using (Socket soPeer = oListener.AcceptSocket())
                    {
                        soPeer.ReceiveTimeout = 5000;
                        int iGot = 0;
                        while (iGot < axRequest.Length) iGot += soPeer.Receive(axRequest, iGot, axRequest.Length - iGot, SocketFlags.None);
                        // Header in network byte order: type 2, length 22, status -3, data_length 5,
                        // resp_type 0x0102, resp_counter 77, magic_rand 0x11223344
                        byte[] axHeader = new byte[22];
                        Be(axHeader, 0, 2, 2); Be(axHeader, 2, 22, 2); Be(axHeader, 4, -3, 4); Be(axHeader, 8, axPayload.Length, 4);
                        Be(axHeader, 12, 0x0102, 2); Be(axHeader, 14, 77, 4); Be(axHeader, 18, 0x11223344, 4);
                        soPeer.Send(axHeader);
                        Thread.Sleep(300);
                        soPeer.Send(axPayload);
                        Thread.Sleep(300);
                    }
                }
                catch (SocketException) { }
            });
            thdServer.IsBackground = true;
            bool bDemoSaved = OpenwrtGlobals.RunInDemoMode;
            try
            {
                thdServer.Start();
                OpenwrtGlobals.RunInDemoMode = false;
                TxSyncClient oClient = new TxSyncClient(IPAddress.Loopback.ToString(), PORT);
                oClient.ReceiveTimeoutMSec = 5000;
                oClient.ReceiveTimeoutMSec_Data = 5000;
                oClient.LastMagicRand = 0x0A0B0C0D;
                byte[] axReceive = new byte[256];
                int iSent = 0, iReceived = 0;

                Assert.True(oClient.SendReceive(new bravatix_op_common(), axReceive, axReceive.Length, ref iSent, ref iReceived));
                Assert.True(thdServer.Join(10000));

                // Request: the last magic value, then version 1000, both big-endian
                Assert.Equal(axRequest.Length, iSent);
                Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C, 0x0D, 0x03, 0xE8 }, axRequest);
                // Response header decoded to host order; its magic value is kept for the next request
                bravatix_msg_response oResp = oClient.LastResponse;
                Assert.Equal(new object[] { (ushort)2, (ushort)22, -3, 5, (ushort)0x0102, 77, 0x11223344 },
                    new object[] { oResp.type, oResp.length, oResp.status, oResp.data_length, oResp.resp_type, oResp.resp_counter, oResp.magic_rand });
                Assert.Equal(0x11223344, oClient.LastMagicRand);
                // The payload replaces the header in the buffer
                Assert.Equal(axPayload.Length, iReceived);
                Assert.Equal(axPayload, axReceive.Take(iReceived).ToArray());
                // One exchange per instance
                Assert.False(oClient.SendReceive(new bravatix_op_common(), axReceive, axReceive.Length, ref iSent, ref iReceived));
            }
            finally
            {
                oListener.Stop();
                thdServer.Join(2000);
                OpenwrtGlobals.RunInDemoMode = bDemoSaved;
            }
        }

        [Fact]
        public void AdapterMgr_MatchesOnlyAWholeLocalAddress()
        {
            System.Collections.ArrayList aoAdapters = new System.Collections.ArrayList();
            new AdapterMgr().GetListOfLocalAdapters_Version2(aoAdapters);
            string strIp = aoAdapters.Cast<AdapterInfo>().Select(a => a.IPAddress).OrderByDescending(s => s.Length).First();
            Assert.True(AdapterMgr.IsFoundAdapterWithMatchingIpAddress(strIp));
            // the tail of an address is no match for it: 92.0.2.2 for 192.0.2.2
            Assert.False(AdapterMgr.IsFoundAdapterWithMatchingIpAddress(strIp.Substring(1)));
        }

        private static void Be(byte[] ax, int iOffset, int iValue, int iBytes)
        {
            for (int i = 0; i < iBytes; i++) ax[iOffset + i] = (byte)(iValue >> (8 * (iBytes - 1 - i)));
        }
    }
}
