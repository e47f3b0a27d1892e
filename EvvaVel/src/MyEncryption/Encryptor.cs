namespace MyEncryption
{
    /// <summary>
    /// The pass phrase and salt of the registration cipher. The vendor's values are secrets that this
    /// repository does not hold: these are PLACEHOLDERS, so no code issued for the product matches.
    /// </summary>
    public static class Encryptor
    {
        public const string PassPhrase = "PLACEHOLDER-PASS-PHRASE-NOT-THE-VENDOR-SECRET";
        public const string SaltValue = "PLACEHOLDER-SALT-NOT-THE-VENDOR-SECRET";
    }
}
