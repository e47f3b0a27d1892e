namespace EagleBRAVATIX
{
    public class frmSplashMinimal : SplashForm<frmSplashMinimal>
    {
        public frmSplashMinimal() : base("Initializing...")
        {
        }
    }
}
