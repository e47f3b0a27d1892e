using System.IO;
using System.Windows.Forms;
using CalvaTro;
using EagleBRAVATIX;
using EvvaVel;
using Gigasoft.ProEssentials;
using MyEncryption;
using OtherForms;
using Xunit;

// The tests share static state and Mono's WinForms runs one message loop at a time: run them one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scanner.Tests
{
    public class LicenceAndEagleTests
    {
        private const string MADE_UP_CODE = "1234-5678-9ABC-DEF0-1234";

        [Fact]
        public void MadeUpCode_IsRefused_ByTheRegistrationCheck()
        {
            using (frmMain_WifiEagle frm = new frmMain_WifiEagle("02-00-5E-10-00-01"))
            {
                frm.ListOfSerialNumbers.Add("02-00-5E-10-00-01");
                Authorizor.Value = AuthorizationResult.None;
                frm.CheckRegistrationCode(MADE_UP_CODE);
                Assert.Equal(AuthorizationResult.Failed, Authorizor.Value);
                Assert.Equal(AuthorizorProductID.None, Authorizor.TheProductIdThatWorked);
            }
        }

        [Fact]
        public void NoAdapter_WifiEagleCheck_OffersDemoMode()
        {
            DataGlobals.ThisApp = WhichAppIsRunning.WifiEagle;
            DataGlobals.UsingNamedPipesIPC = false;
            int iStatus = -1;
            try
            {
                ScannerControl.UserWishesToUseDemoMode = false;
                frmDemoMode.PresetAnswer = DialogResult.No;
                Assert.False(new RegistrationCode().PerformSecurityCheck(i => iStatus = i, null));
                Assert.Equal(0, iStatus);
                Assert.False(ScannerControl.UserWishesToUseDemoMode);

                frmDemoMode.PresetAnswer = DialogResult.Yes;
                Assert.True(new RegistrationCode().PerformSecurityCheck(i => iStatus = i, null));
                Assert.Equal(1, iStatus);
                Assert.False(RegistrationCode.FoundMacAddr);
                Assert.Equal(AuthorizationResult.RunDemoMode, Authorizor.Value);
                Assert.True(ScannerControl.UserWishesToUseDemoMode);
                Assert.Equal(1, IfxEagleEngine.CompareHashes());     // the engine was put in demo mode
            }
            finally
            {
                frmDemoMode.PresetAnswer = DialogResult.None;
                ScannerControl.UserWishesToUseDemoMode = false;
                IfxEagleEngine.EnableDemoMode(0);
            }
        }

        [Fact]
        public void InitINI_SetsPerformanceValues()
        {
            string strIni = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WIFIEAGLE.INI");
            File.WriteAllText(strIni, "[Version]\nMajor=2\nMinor=1\nBuild=300\n[Performance]\nOptimalRateBytesPerSec=500000\n" +
                "PacketSizePerIteration=16384\nLoopsPerIteration=70000\nMaxPingDelayMsec=250\n");
            uint uiLoops = DataGlobals.LoopsPerIteration;
            try
            {
                using (EagleDBx oEagle = new EagleDBx(false))
                {
                    Assert.True(oEagle.InitINI(WhichAppIsRunning.WifiEagle));
                }
                Assert.Equal(WhichAppIsRunning.WifiEagle, Authorizor.TheRunningApp);
                Assert.Equal("2.1.300", DataGlobals.AppVersionString);
                Assert.Equal(500000u, DataGlobals.OptimalPingRateBytesPerSec);
                Assert.Equal(16384u, DataGlobals.PacketSizePerIteration);
                Assert.Equal(uiLoops, DataGlobals.LoopsPerIteration);   // out of range, kept
                Assert.Equal(250u, DataGlobals.MaxPingDelayMsec);
            }
            finally
            {
                EagleDBx.IsFormClosing = false;
                File.Delete(strIni);
            }
        }

        [Fact]
        public void GetPeObject_ReturnsEachChartFamilysHObject()
        {
            foreach (PeControl oChart in new PeControl[] { new Pego(), new Pesgo(), new Pepco(), new Pe3do(), new Pepso() })
            {
                using (oChart)
                {
                    Assert.Equal(oChart.PeSpecial.HObject, PopupMenus.GetPeObject(oChart));
                }
            }
        }
    }
}
