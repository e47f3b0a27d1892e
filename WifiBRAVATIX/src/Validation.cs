using System;

namespace WifiBRAVATIX
{
    /// <summary>
    /// Checks on text that a scan reports (SSIDs).
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// True when the text hides something: a control character (NUL, escape, line break ...)
        /// or nothing but blanks.
        /// </summary>
        public static bool IsSneakyString(String strValue)
        {
            foreach (char c in strValue)
            {
                if (Char.IsControl(c))
                {
                    return true;
                }
            }
            return strValue.Trim().Length == 0;
        }
    }
}
