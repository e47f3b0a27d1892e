using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using Xunit;

namespace Scanner.Tests
{
    public class UpdateCheckTests : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly string m_strBase;

        public UpdateCheckTests()
        {
            TcpListener oProbe = new TcpListener(IPAddress.Loopback, 0);
            oProbe.Start();
            int iPort = ((IPEndPoint)oProbe.LocalEndpoint).Port;
            oProbe.Stop();
            m_strBase = "http://127.0.0.1:" + iPort + "/";
            m_Listener.Prefixes.Add(m_strBase);
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        // Serves version.xml ("2.1.0.0") and Setup.exe; anything else is 404.
        private void Serve()
        {
            while (m_Listener.IsListening)
            {
                try
                {
                    HttpListenerContext ctx = m_Listener.GetContext();
                    string strPath = ctx.Request.Url.AbsolutePath;
                    byte[] ab = strPath == "/version.xml" ? Encoding.UTF8.GetBytes("<version>2.1.0.0</version>")
                        : strPath == "/Setup.exe" ? new byte[] { 1 } : null;
                    ctx.Response.StatusCode = ab == null ? 404 : 200;
                    if (ab != null && ctx.Request.HttpMethod != "HEAD")
                    {
                        ctx.Response.OutputStream.Write(ab, 0, ab.Length);
                    }
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }

        [Fact]
        public void Online_ReadsTheVersion_AndFailsWhenUnreachable()
        {
            Version oVersion = null;
            Assert.True(Online.GetLatestProductVersionFromWebsite(m_strBase + "version.xml", ref oVersion));
            Assert.Equal(new Version(2, 1, 0, 0), oVersion);
            Assert.True(Online.DoesFileUrlExist(m_strBase + "Setup.exe"));
            Assert.False(Online.DoesFileUrlExist(m_strBase + "Missing.exe"));
            Assert.False(Online.GetLatestProductVersionFromWebsite(m_strBase + "missing.xml", ref oVersion));
            Assert.False(Online.GetLatestProductVersionFromWebsite("http://127.0.0.1:1/version.xml", ref oVersion));
        }

        [Theory]
        [InlineData("2.0.0.0", "A new version of NetSurveyor is available")]
        [InlineData("2.1.0.0", "There are no updates available")]
        public void CheckForNewVersion_TellsWhetherAnUpdateIsAvailable(string strInstalled, string strExpected)
        {
            Online.DefaultUrlXmlVersionFile = m_strBase + "version.xml";
            Online.DefaultUrlInstallationFile = m_strBase + "Setup.exe";
            using (frmCheckForNewVersion frm = new frmCheckForNewVersion("NetSurveyor", new Version(strInstalled)))
            {
                typeof(frmCheckForNewVersion).GetMethod("timerCheckProductVersion_Tick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(frm, new object[] { null, EventArgs.Empty });
                Assert.StartsWith(strExpected, frm.Controls.Find("textBox1", true)[0].Text);
            }
        }
    }
}
