namespace CalvaTro.Charts
{
    /// <summary>
    /// A frequency (Hz) the spectrum views watch.
    /// </summary>
    public class MonitoredFrequency
    {
        public long Frequency { get; set; }
        public string FriendlyName { get; set; } = "";
        public bool IsEnabled { get; set; }
    }
}
