// Stand-in for IfxW32N55, the wrapper of the native W32N55 NDIS protocol driver interface that
// enumerates the wireless adapters (NANMP50.SYS / NANSP50.SYS bindings). Here it enumerates this
// machine's 802.11 interfaces; it cannot tell the adapter families (Zydas, 802.11, HomeRF) apart, so
// each lookup takes the first 802.11 interface.
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using CalvaTro;

namespace EvvaVel
{
    public class IfxW32N55
    {
        private static readonly IfxW32N55 s_oThisInstance = new IfxW32N55();
        private static bool s_bDebugLogFile = false;

        public static IfxW32N55 ThisInstance
        {
            get { return s_oThisInstance; }
        }

        public static void w32n55ifx_EnableDebugLogFile(int iEnable, string strBaseLogFileName)
        {
            s_bDebugLogFile = (iEnable != 0);
        }

        /// <summary>
        /// Adds a MyAdapterInfo per adapter bound to the miniport driver; returns the count.
        /// </summary>
        public static int EnumTest_NANMP50SYS(ArrayList aoAdapters, ref string strErrorMsg)
        {
            return Enumerate(aoAdapters, "NANMP50.SYS", ref strErrorMsg);
        }

        public static int EnumTest_NANSP50SYS(ArrayList aoAdapters, ref string strErrorMsg)
        {
            return Enumerate(aoAdapters, "NANSP50.SYS", ref strErrorMsg);
        }

        private static int Enumerate(ArrayList aoAdapters, string strDriver, ref string strErrorMsg)
        {
            List<NetworkInterface> aoNics = LocalAdapters.Wireless();
            foreach (NetworkInterface oNic in aoNics)
            {
                MyAdapterInfo oInfo = new MyAdapterInfo();
                oInfo.CurrentMacAddress = LocalAdapters.MacOf(oNic);
                aoAdapters.Add(oInfo);
            }
            if (aoNics.Count < 1)
            {
                strErrorMsg = "No 802.11 adapter bound to " + strDriver;
            }
            return aoNics.Count;
        }

        public static bool GetServiceNameFromMacAddress(string strMac, ref string strServiceName)
        {
            NetworkInterface oNic = LocalAdapters.FindByMac(strMac);
            if (oNic == null)
            {
                return false;
            }
            strServiceName = oNic.Id;
            return true;
        }

        public void EnumInfo_Dump()
        {
            if (!s_bDebugLogFile)
            {
                return;
            }
            foreach (NetworkInterface oNic in LocalAdapters.Wireless())
            {
                DebugLogger.WriteToLogEx(ThisAssembly.ModuleName, "W32N55: " + oNic.Id + " " + oNic.Description + " " + LocalAdapters.MacOf(oNic));
            }
        }

        public void EnumInfo_SetConnectionNamesOf80211Adapters()
        {
            List<NetworkInterface> aoNics = LocalAdapters.Wireless();
            int iCount = 0;
            for (; iCount < aoNics.Count && iCount < DataGlobals.ConnectionNamesOf80211Adapters.Length; iCount++)
            {
                DataGlobals.ConnectionNamesOf80211Adapters[iCount] = aoNics[iCount].Name;
            }
            DataGlobals.Count_80211Adapters = (uint)iCount;
        }

        public void EnumInfo_GetDeviceNameAirHORNDevice(string strMac, ref string strDeviceName)
        {
            NetworkInterface oNic = LocalAdapters.FindByMac(strMac);
            if (oNic != null)
            {
                strDeviceName = oNic.Description;
            }
        }

        public bool EnumInfo_GetMacAddrZydasDevice(ref string strMac)
        {
            return FirstWireless(ref strMac);
        }

        public bool EnumInfo_GetMacAddr80211Device(ref string strMac)
        {
            return FirstWireless(ref strMac);
        }

        public bool EnumInfo_GetMacAddrHomeRFDevice(ref string strMac)
        {
            return FirstWireless(ref strMac);
        }

        private static bool FirstWireless(ref string strMac)
        {
            List<NetworkInterface> aoNics = LocalAdapters.Wireless();
            if (aoNics.Count < 1)
            {
                return false;
            }
            strMac = LocalAdapters.MacOf(aoNics[0]);
            return true;
        }
    }
}
