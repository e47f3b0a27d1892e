namespace MyEncryption
{
    public class frmMain_Sleuth : frmRegistration
    {
        public frmMain_Sleuth(string strMacAddr) : base("Sleuth", strMacAddr)
        {
        }
    }
}
