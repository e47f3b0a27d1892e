using System;
using System.Collections;
using System.Collections.Generic;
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

        /// <summary>
        /// One row per device (name, address, signal), in the order of aoDevices; a device keeps its tick and
        /// selection across fills, a new one comes ticked.
        /// </summary>
        public void UpdateDataView(ArrayList aoDevices)
        {
            if (IsDisposed)
            {
                return;
            }
            HashSet<string> astrUnticked = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            HashSet<string> astrSelected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataGridViewRow row in OurDataView.Rows)
            {
                string strAddress = Convert.ToString(row.Cells["BSSID (MAC)"].Value);
                if (!(row.Cells["Visible"].Value is bool) || !(bool)row.Cells["Visible"].Value)
                {
                    astrUnticked.Add(strAddress);
                }
                if (row.Selected)
                {
                    astrSelected.Add(strAddress);
                }
            }
            ClearTable();
            foreach (BLEDeviceInfo oDevice in aoDevices)
            {
                OurDataTable.Rows.Add(!astrUnticked.Contains(oDevice.Bssid), oDevice.Ssid, oDevice.Bssid, null, oDevice.Signal_dBm);
            }
            // The view selects a row of its own as rows come in
            OurDataView.ClearSelection();
            foreach (DataGridViewRow row in OurDataView.Rows)
            {
                row.Selected = astrSelected.Contains(Convert.ToString(row.Cells["BSSID (MAC)"].Value));
            }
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
