using System;
using System.Net;
using System.Xml;

namespace CalvaTro
{
    /// <summary>
    /// Asks the product's web server for the latest version and for the installation file.
    /// No server is named by the product, so both URLs point at this machine until set.
    /// </summary>
    public static class Online
    {
        public static string DefaultUrlXmlVersionFile = "http://localhost:8080/version.xml";
        public static string DefaultUrlInstallationFile = "http://localhost:8080/Setup.exe";

        private const int TIMEOUT_MSECS = 10000;

        /// <summary>
        /// Reads the version held by the XML file at strUrl (its root element's text, e.g. "1.2.3.4").
        /// False when the server can't be reached or the file can't be read.
        /// </summary>
        public static bool GetLatestProductVersionFromWebsite(string strUrl, ref Version oVersion)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);
                request.Timeout = TIMEOUT_MSECS;
                using (WebResponse response = request.GetResponse())
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(response.GetResponseStream());
                    oVersion = new Version(doc.DocumentElement.InnerText.Trim());
                    return true;
                }
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_Exception(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// True when the server answers a HEAD request for strUrl with success.
        /// </summary>
        public static bool DoesFileUrlExist(string strUrl)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);
                request.Method = "HEAD";
                request.Timeout = TIMEOUT_MSECS;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode < 300;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
