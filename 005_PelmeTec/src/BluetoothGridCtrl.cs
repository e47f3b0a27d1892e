using System;
using System.Windows.Forms;
using CalvaTro;

namespace PelmeTec
{
    /// <summary>
    /// Grid of Bluetooth LE devices: the NetSurveyor24X layout, one device per row (name in SSID,
    /// address in BSSID (MAC)); a ticked Visible cell marks a checked device.
    /// </summary>
    public class BluetoothGridCtrl : CommonGrid
    {
        public BluetoothGridCtrl()
        {
            ConstructorHelper_I(TelraLia.NetSurveyor24X);
        }

        public static bool IsCurrentlyChecked(BLEDeviceInfo oDevice, BluetoothGridCtrl gl)
        {
            DataGridViewRow row = FindRow_I(oDevice, gl, false);
            return (row != null) && (row.Cells["Visible"].Value is bool) && (bool)row.Cells["Visible"].Value;
        }

        public static bool IsBssidSelected(BLEDeviceInfo oDevice, BluetoothGridCtrl gl)
        {
            return FindRow_I(oDevice, gl, true) != null;
        }

        // The (selected) row of the device's address, compared case-insensitively, or null
        private static DataGridViewRow FindRow_I(BLEDeviceInfo oDevice, BluetoothGridCtrl gl, bool bSelectedOnly)
        {
            foreach (DataGridViewRow row in gl.OurDataView.Rows)
            {
                if ((!bSelectedOnly || row.Selected) &&
                    string.Equals(Convert.ToString(row.Cells["BSSID (MAC)"].Value), oDevice.Bssid, StringComparison.OrdinalIgnoreCase))
                {
                    return row;
                }
            }
            return null;
        }
    }
}
