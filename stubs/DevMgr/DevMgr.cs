// Stand-in for DevMgr, which disables and re-enables the licensed adapter through the Windows device
// manager to restart it. Here an adapter can only be found, not restarted: each call succeeds when
// the adapter is on this machine.
namespace EvvaVel
{
    public static class DevMgr
    {
        public static bool Generic80211_DisableEnableDevice(string strAdapter)
        {
            return LocalAdapters.FindByName(strAdapter) != null;
        }

        public static bool IMMI_DisableEnableDevice()
        {
            return LocalAdapters.Wireless().Count > 0;
        }

        public static bool WifiEagle_DisableEnableDevice()
        {
            return LocalAdapters.Wireless().Count > 0;
        }

        public static bool WifiCopper_DisableEnableDevice()
        {
            return LocalAdapters.Wireless().Count > 0;
        }

        public static bool Zydas1211_DisableEnableDevice()
        {
            return LocalAdapters.Wireless().Count > 0;
        }
    }
}
