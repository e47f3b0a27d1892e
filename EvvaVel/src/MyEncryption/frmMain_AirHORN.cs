namespace MyEncryption
{
    public class frmMain_AirHORN : frmRegistration
    {
        public frmMain_AirHORN(string strMacAddr) : base("AirHORN", strMacAddr)
        {
        }
    }
}
