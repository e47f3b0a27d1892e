// Stand-in for MyRawEther, the wrapper of the raw-Ethernet (NDIS protocol driver) layer that the
// Eagle engine sends its test frames through. Here it reports whether this machine has an
// operational Ethernet or 802.11 interface to send raw frames on.
using System.Net.NetworkInformation;

namespace CalvaTro
{
    public static class MyRawEther
    {
        public static bool IsAllOkay
        {
            get
            {
                foreach (NetworkInterface oNic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (oNic.OperationalStatus == OperationalStatus.Up &&
                        (oNic.NetworkInterfaceType == NetworkInterfaceType.Ethernet || oNic.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
