// Stand-in for IpcEagle, the named-pipe client of the Eagle engine running in its own process. The
// engine process is stood in for by the IfxEagleEngine stand-in, which these calls reach.
namespace EvvaVel
{
    public static class IpcEagle
    {
        public static void Initializer()
        {
            IfxEagleEngine.ThisInstance.ExecInitializer();
        }

        public static void EnableDemoMode(int iEnable)
        {
            IfxEagleEngine.EnableDemoMode(iEnable);
        }

        /// <summary>
        /// 1 when verified, 0 when not.
        /// </summary>
        public static int VerifyPhysicalMacAddress(string strMac)
        {
            return IfxEagleEngine.ThisInstance.VerifyPhysicalMacAddress(strMac) ? 1 : 0;
        }

        public static void SetActiveServiceName(string strServiceName)
        {
            IfxEagleEngine.SetActiveServiceName(strServiceName);
        }

        public static void SetUserRegistrationCode(string strCode)
        {
            IfxEagleEngine.ThisInstance.CallSetUserRegistrationCode(strCode);
        }

        public static void SetComputedEncryptedCipher(string strCipher)
        {
            IfxEagleEngine.ThisInstance.CallSetComputedEncryptedCipher(strCipher);
        }
    }
}
