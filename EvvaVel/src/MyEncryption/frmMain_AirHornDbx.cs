namespace MyEncryption
{
    public class frmMain_AirHornDbx : frmRegistration
    {
        public frmMain_AirHornDbx(string strMacAddr) : base("AirHORN DBX", strMacAddr)
        {
        }
    }
}
