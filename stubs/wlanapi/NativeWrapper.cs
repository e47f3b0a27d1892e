// Stand-in for the Native Wi-Fi (wlanapi.dll) wrapper that WifiInfo uses: NativeWrapper with its
// WlanInterface, MyNativeInterface, WirelessDetails and NativeConstants. It lists this machine's
// 802.11 interfaces (System.Net.NetworkInformation); there is no Native Wi-Fi scan here, so an
// interface reports no access points.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace WifiBRAVATIX
{
    public static class NativeConstants
    {
        public const uint ERROR_SUCCESS = 0;
    }

    public class NativeWrapper
    {
        public class WlanInterface
        {
            private readonly NetworkInterface m_oInterface;

            public WlanInterface(NetworkInterface oInterface)
            {
                m_oInterface = oInterface;
            }

            // The interface id (a GUID on Windows, the name elsewhere)
            public string InterfaceGuid
            {
                get { return m_oInterface.Id; }
            }

            public bool TestThisInterface()
            {
                return m_oInterface.OperationalStatus == OperationalStatus.Up;
            }
        }

        public WlanInterface[] Interfaces { get; private set; } = new WlanInterface[0];

        // Enumerates the wireless interfaces; ERROR_SUCCESS, or 1062 (service not active)
        public uint Init()
        {
            try
            {
                Interfaces = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(ni => ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    .Select(ni => new WlanInterface(ni)).ToArray();
                return NativeConstants.ERROR_SUCCESS;
            }
            catch (NetworkInformationException)
            {
                return 1062;
            }
        }
    }

    public class WirelessDetails
    {
        public int Channel { get; set; }
        public string MacAddress { get; set; } = "";
        public string Ssid { get; set; } = "";
        public string Privacy { get; set; } = "";
        public int RssiDbm { get; set; }
        public string RadioType { get; set; } = "";
        public string NetworkType { get; set; } = "";
        public string Rates { get; set; } = "";
    }

    public class MyNativeInterface
    {
        private readonly NativeWrapper.WlanInterface m_oInterface;

        public MyNativeInterface(NativeWrapper.WlanInterface oInterface)
        {
            m_oInterface = oInterface;
        }

        // No scan backend: no access points
        public List<WirelessDetails> GetWirelessDetails()
        {
            return new List<WirelessDetails>();
        }

        public void ForceNetworkScan()
        {
        }
    }
}
