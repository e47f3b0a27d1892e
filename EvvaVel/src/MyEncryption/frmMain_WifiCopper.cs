namespace MyEncryption
{
    public class frmMain_WifiCopper : frmRegistration
    {
        public frmMain_WifiCopper(string strMacAddr) : base("WifiCopper", strMacAddr)
        {
        }
    }
}
