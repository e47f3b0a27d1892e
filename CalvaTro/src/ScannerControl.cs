namespace CalvaTro
{
    /// <summary>
    /// Run-wide scanner settings; the licence check sets demo mode here.
    /// </summary>
    public static class ScannerControl
    {
        private static bool s_bUserWishesToUseDemoMode = false;
        public static bool UserWishesToUseDemoMode
        {
            get { return s_bUserWishesToUseDemoMode; }
            set { s_bUserWishesToUseDemoMode = value; }
        }
    }
}
