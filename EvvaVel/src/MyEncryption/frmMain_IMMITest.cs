namespace MyEncryption
{
    public class frmMain_IMMITest : frmRegistration
    {
        public frmMain_IMMITest(string strMacAddr) : base("IMMITest", strMacAddr)
        {
        }
    }
}
