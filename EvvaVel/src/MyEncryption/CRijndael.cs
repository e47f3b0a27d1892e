using System;
using System.Security.Cryptography;
using System.Text;

namespace MyEncryption
{
    /// <summary>
    /// AES (Rijndael) string cipher for the registration check. The key comes from the pass phrase,
    /// the salt and Authorizor.ProductName, which the callers set before building one, so each
    /// product gives its own code.
    /// </summary>
    public class CRijndael
    {
        protected byte[] m_abKey;
        protected byte[] m_abIV;

        public CRijndael(string strPassPhrase, string strSaltValue) : this(strPassPhrase, strSaltValue, 32, 16)
        {
        }

        protected CRijndael(string strPassPhrase, string strSaltValue, int iKeyBytes, int iIVBytes)
        {
            using (Rfc2898DeriveBytes oDerive = new Rfc2898DeriveBytes(strPassPhrase + Authorizor.ProductName,
                Encoding.UTF8.GetBytes(strSaltValue), 1000))
            {
                m_abKey = oDerive.GetBytes(iKeyBytes);
                m_abIV = oDerive.GetBytes(iIVBytes);
            }
        }

        protected virtual SymmetricAlgorithm CreateAlgorithm()
        {
            return Rijndael.Create();
        }

        /// <summary>
        /// Keeps letters and digits only (drops hyphens, colons, blanks and line ends).
        /// </summary>
        public string RemoveExtraneousCharacters(string strText)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in strText)
            {
                if (Char.IsLetterOrDigit(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The cipher of the text, Base64-encoded.
        /// </summary>
        public string EncryptString(string strPlainText)
        {
            using (SymmetricAlgorithm oAlg = CreateAlgorithm())
            using (ICryptoTransform oEncryptor = oAlg.CreateEncryptor(m_abKey, m_abIV))
            {
                byte[] abPlain = Encoding.UTF8.GetBytes(strPlainText);
                return Convert.ToBase64String(oEncryptor.TransformFinalBlock(abPlain, 0, abPlain.Length));
            }
        }

        /// <summary>
        /// Two upper-case hex digits per character.
        /// </summary>
        public string AsciiToHexadecimal(string strText)
        {
            StringBuilder sb = new StringBuilder(strText.Length * 2);
            foreach (char c in strText)
            {
                sb.Append(((int)c).ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
