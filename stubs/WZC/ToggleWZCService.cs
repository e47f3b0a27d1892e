// Stand-in for ToggleWZCService, which takes the licensed adapter away from the Windows Wireless Zero
// Configuration service. This machine has no WZC service, so there is nothing to take it from; the
// connection names are this machine's interface names.
using System.Net.NetworkInformation;
using CalvaTro;

namespace EvvaVel
{
    public static class ToggleWZCService
    {
        public static string ActiveDeviceName { get; set; } = "";
        public static string ActiveConnectionName { get; set; } = "";
        public static string ActiveMacAddress { get; set; } = "";
        public static string ActiveServiceName { get; set; } = "";

        public static string ConvertMacAddressToConnectionName(string strMac)
        {
            NetworkInterface oNic = LocalAdapters.FindByMac(strMac);
            return (oNic == null) ? "" : oNic.Name;
        }

        public static string ConvertServiceNameToConnectionName(string strServiceName)
        {
            NetworkInterface oNic = LocalAdapters.FindByName(strServiceName);
            return (oNic == null) ? "" : oNic.Name;
        }

        public static bool UncheckWZCService()
        {
            DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "ToggleWZCService: no WZC service on this machine for " + ActiveConnectionName);
            return true;
        }
    }
}
