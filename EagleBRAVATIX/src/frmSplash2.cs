namespace EagleBRAVATIX
{
    public class frmSplash2 : SplashForm<frmSplash2>
    {
        public frmSplash2() : base("Initializing the Eagle adapter...")
        {
        }
    }
}
