using System;
using System.Collections;
using System.Drawing;

namespace CalvaTro
{
    /// <summary>
    /// Conversions and list helpers shared by the charts, the grids and the Wi-Fi scanner.
    /// </summary>
    public static class Helpers
    {
        #region Chart helpers

        #endregion

        #region BSSID helpers

        #endregion

        #region App chart helpers

        #endregion
    }
}
