// Helper of the device stand-ins (IfxW32N55, engines, ToggleWZCService, DevMgr): this machine's
// network interfaces, the ones the native driver would enumerate.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;

namespace EvvaVel
{
    internal static class LocalAdapters
    {
        /// <summary>
        /// The 802.11 interfaces of this machine.
        /// </summary>
        public static List<NetworkInterface> Wireless()
        {
            List<NetworkInterface> aoNics = new List<NetworkInterface>();
            foreach (NetworkInterface oNic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (oNic.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    aoNics.Add(oNic);
                }
            }
            return aoNics;
        }

        /// <summary>
        /// The address as Windows writes it, "00-11-22-33-44-55".
        /// </summary>
        public static string MacOf(NetworkInterface oNic)
        {
            byte[] abMac = oNic.GetPhysicalAddress().GetAddressBytes();
            StringBuilder sb = new StringBuilder();
            foreach (byte b in abMac)
            {
                sb.Append(sb.Length > 0 ? "-" : "").Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The interface with this address (any separators, any case), or null.
        /// </summary>
        public static NetworkInterface FindByMac(string strMac)
        {
            string strWanted = HexOnly(strMac);
            foreach (NetworkInterface oNic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string strHas = HexOnly(MacOf(oNic));
                if (strHas.Length > 0 && String.Equals(strHas, strWanted, StringComparison.OrdinalIgnoreCase))
                {
                    return oNic;
                }
            }
            return null;
        }

        public static NetworkInterface FindByName(string strName)
        {
            foreach (NetworkInterface oNic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (oNic.Id == strName || oNic.Name == strName || oNic.Description == strName)
                {
                    return oNic;
                }
            }
            return null;
        }

        public static string HexOnly(string strText)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in strText ?? "")
            {
                if (Uri.IsHexDigit(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
