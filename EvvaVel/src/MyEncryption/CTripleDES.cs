using System.Security.Cryptography;

namespace MyEncryption
{
    /// <summary>
    /// Triple-DES variant of CRijndael (same key derivation, 24-byte key, 8-byte IV).
    /// </summary>
    public class CTripleDES : CRijndael
    {
        public CTripleDES(string strPassPhrase, string strSaltValue) : base(strPassPhrase, strSaltValue, 24, 8)
        {
        }

        protected override SymmetricAlgorithm CreateAlgorithm()
        {
            return TripleDES.Create();
        }
    }
}
