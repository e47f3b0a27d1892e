namespace EagleBRAVATIX
{
    public class frmSplash4 : SplashForm<frmSplash4>
    {
        public frmSplash4() : base("NetSurveyor Pro: initializing...")
        {
        }
    }
}
