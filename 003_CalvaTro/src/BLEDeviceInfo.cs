using System;
using System.Collections;

namespace CalvaTro
{
    /// <summary>
    /// One Bluetooth LE device as a scan reports it (name, address, signal), for the BLE timecourse
    /// chart; the list statics mirror those of BssidInfo.
    /// </summary>
    public class BLEDeviceInfo
    {
        public string Ssid { get; set; } = "";          // device name
        public string Bssid { get; set; } = "";         // device address
        public string Signal_dBm { get; set; } = "";

        public static void BssidInfosToSsidList(ArrayList aoDevices, ref ArrayList astrNames)
        {
            astrNames.Clear();
            foreach (BLEDeviceInfo oDevice in aoDevices)
            {
                astrNames.Add(oDevice.Ssid);
            }
        }

        public static void BssidInfosToBssidList(ArrayList aoDevices, ref ArrayList astrAddresses)
        {
            astrAddresses.Clear();
            foreach (BLEDeviceInfo oDevice in aoDevices)
            {
                astrAddresses.Add(oDevice.Bssid);
            }
        }

        // The colour table is the one of the BSSIDs (Helpers.GetColorAssociatedWithBssid reads it)
        public static void AddBssidToColorTable(BLEDeviceInfo oDevice)
        {
            Helpers.AddBssidToColorTable(new BssidInfo { Bssid = oDevice.Bssid });
        }
    }
}
