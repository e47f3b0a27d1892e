// Stand-in for IfxSleuthEngine, the wrapper of the native Sleuth (RF spectrum) engine. It keeps what
// the licence check tells it; there is no Sleuth device here.
namespace EvvaVel
{
    public class IfxSleuthEngine
    {
        private static readonly IfxSleuthEngine s_oThisInstance = new IfxSleuthEngine();
        private static bool s_bInitialized = false;
        private static bool s_bDemoMode = false;
        private static string s_strActiveServiceName = "";
        private static string s_strUserRegistrationCode = "";
        private static string s_strComputedEncryptedCipher = "";

        public static IfxSleuthEngine ThisInstance
        {
            get { return s_oThisInstance; }
        }

        public void ExecInitializer()
        {
            s_bInitialized = true;
        }

        public static void EnableDemoMode(int iEnable)
        {
            s_bDemoMode = (iEnable != 0);
        }

        public static void SetActiveServiceName(string strServiceName)
        {
            s_strActiveServiceName = strServiceName;
        }

        public bool VerifyPhysicalMacAddress(string strMac)
        {
            return LocalAdapters.FindByMac(strMac) != null;
        }

        public void CallSetUserRegistrationCode(string strCode)
        {
            s_strUserRegistrationCode = strCode;
        }

        public void CallSetComputedEncryptedCipher(string strCipher)
        {
            s_strComputedEncryptedCipher = strCipher;
        }
    }
}
