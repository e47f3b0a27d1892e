namespace CalvaTro.Charts
{
    /// <summary>
    /// A frequency band (Hz) the spectrum views watch.
    /// </summary>
    public class MonitoredBand
    {
        public long StartFrequency { get; set; }
        public long EndFrequency { get; set; }
        public string FriendlyName { get; set; } = "";
        public bool IsEnabled { get; set; }
    }
}
