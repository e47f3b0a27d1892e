using System;
using System.IO;
using System.Windows.Forms;

namespace CalvaTro
{
    /// <summary>
    /// Reads an INI file; a bare file name is looked up beside the executable.
    /// </summary>
    public class IniFile
    {
        private readonly string m_strPath;

        public IniFile(string strFilename)
        {
            m_strPath = Path.IsPathRooted(strFilename) ? strFilename :
                Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), strFilename);
        }

        /// <summary>
        /// The value of Key in [Section] (names compared case-insensitively), or "" when either is missing.
        /// </summary>
        public string IniReadValue(string strSection, string strKey)
        {
            bool bInSection = false;
            foreach (string strRaw in File.ReadAllLines(m_strPath))
            {
                string strLine = strRaw.Trim();
                if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                {
                    bInSection = String.Equals(strLine.Substring(1, strLine.Length - 2).Trim(), strSection, StringComparison.OrdinalIgnoreCase);
                }
                else if (bInSection && strLine.IndexOf('=') > 0 && !strLine.StartsWith(";"))
                {
                    int iEquals = strLine.IndexOf('=');
                    if (String.Equals(strLine.Substring(0, iEquals).Trim(), strKey, StringComparison.OrdinalIgnoreCase))
                    {
                        return strLine.Substring(iEquals + 1).Trim();
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Reads the access-point apps' Tx rate limits from [MaxTxBitsPerSec] (keys AirHORN24X, AirHORN5X,
        /// WifiPROBE24X, WifiPROBE5X) into MiriLor.OpenwrtGlobals; a missing or non-positive value keeps the default.
        /// </summary>
        public void GetMaxTxBitsPerSec()
        {
            int iValue;
            if (int.TryParse(IniReadValue("MaxTxBitsPerSec", "AirHORN24X"), out iValue) && iValue > 0)
                MiriLor.OpenwrtGlobals.AirHORN24X_MaxTxBitsPerSec = iValue;
            if (int.TryParse(IniReadValue("MaxTxBitsPerSec", "AirHORN5X"), out iValue) && iValue > 0)
                MiriLor.OpenwrtGlobals.AirHORN5X_MaxTxBitsPerSec = iValue;
            if (int.TryParse(IniReadValue("MaxTxBitsPerSec", "WifiPROBE24X"), out iValue) && iValue > 0)
                MiriLor.OpenwrtGlobals.WifiPROBE24X_MaxTxBitsPerSec = iValue;
            if (int.TryParse(IniReadValue("MaxTxBitsPerSec", "WifiPROBE5X"), out iValue) && iValue > 0)
                MiriLor.OpenwrtGlobals.WifiPROBE5X_MaxTxBitsPerSec = iValue;
        }
    }
}
