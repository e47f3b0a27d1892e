using System;
using System.Collections;

namespace CalvaTro
{
    /// <summary>
    /// One Bluetooth LE device as a scan reports it: Ssid is its name, Bssid its address, Signal_dBm its signal.
    /// It shares BssidInfo's fields and colour table.
    /// </summary>
    public class BLEDeviceInfo : BssidInfo
    {
        public static void BssidInfosToSsidList(ArrayList aoDevices, ref ArrayList astrNames)
        {
            Helpers.BssidInfosToSsidList(aoDevices, ref astrNames);
        }

        public static void BssidInfosToBssidList(ArrayList aoDevices, ref ArrayList astrAddresses)
        {
            Helpers.BssidInfosToBssidList(aoDevices, ref astrAddresses);
        }
    }
}
