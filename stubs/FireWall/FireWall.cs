// Stand-in for FireWall, the helper that opens and checks TCP ports in the Windows Firewall (through NetFwTypeLib).
// There is no Windows Firewall here: it reports itself off and every port as allowed.
using NetFwTypeLib;

namespace MiriLor
{
    public static class FireWall
    {
        public static bool IsFirewallEnabled()
        {
            return false;
        }

        // Nothing to open without a firewall; the port is reachable as it is
        public static bool GloballyOpenPort(string strName, int iPort, NET_FW_SCOPE_ eScope, NET_FW_IP_PROTOCOL_ eProtocol, NET_FW_IP_VERSION_ eIpVersion)
        {
            return !IsFirewallEnabled();
        }

        public static bool IsPortAllowed(int iPort)
        {
            return !IsFirewallEnabled();
        }
    }
}
