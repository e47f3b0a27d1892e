namespace CalvaTro
{
    /// <summary>
    /// A scanned BSSID. Only the members the chart annotations read; the full record comes with the grids (issue 4).
    /// </summary>
    public class BssidInfo
    {
        public string Ssid { get; set; }
        public string Channel { get; set; }
        public string Signal_dBm { get; set; }
    }
}
