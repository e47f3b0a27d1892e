// Stand-in for IpcSleuth, the named-pipe client of the Sleuth engine running in its own process. The
// engine process is stood in for by the IfxSleuthEngine stand-in, which these calls reach.
namespace EvvaVel
{
    public static class IpcSleuth
    {
        public static void Initializer()
        {
            IfxSleuthEngine.ThisInstance.ExecInitializer();
        }

        public static void EnableDemoMode(int iEnable)
        {
            IfxSleuthEngine.EnableDemoMode(iEnable);
        }

        /// <summary>
        /// 1 when verified, 0 when not.
        /// </summary>
        public static int VerifyPhysicalMacAddress(string strMac)
        {
            return IfxSleuthEngine.ThisInstance.VerifyPhysicalMacAddress(strMac) ? 1 : 0;
        }

        public static void SetActiveServiceName(string strServiceName)
        {
            IfxSleuthEngine.SetActiveServiceName(strServiceName);
        }

        public static void SetUserRegistrationCode(string strCode)
        {
            IfxSleuthEngine.ThisInstance.CallSetUserRegistrationCode(strCode);
        }

        public static void SetComputedEncryptedCipher(string strCipher)
        {
            IfxSleuthEngine.ThisInstance.CallSetComputedEncryptedCipher(strCipher);
        }
    }
}
