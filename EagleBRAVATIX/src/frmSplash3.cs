namespace EagleBRAVATIX
{
    public class frmSplash3 : SplashForm<frmSplash3>
    {
        public frmSplash3() : base("WifiEagle: initializing...")
        {
        }
    }
}
