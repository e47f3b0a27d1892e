namespace MyEncryption
{
    public class frmMain_WifiEagle : frmRegistration
    {
        public frmMain_WifiEagle(string strMacAddr) : base("WifiEagle", strMacAddr)
        {
        }
    }
}
