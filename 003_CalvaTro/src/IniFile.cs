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
    }
}
