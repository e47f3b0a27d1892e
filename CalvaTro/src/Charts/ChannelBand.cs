namespace CalvaTro.Charts
{
    /// <summary>
    /// A named channel band; TransmittersGrid labels its counts with Label.
    /// </summary>
    public class ChannelBand
    {
        public string Label { get; set; } = "";
    }
}
