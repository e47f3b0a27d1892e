namespace CalvaTro.Charts
{
    /// <summary>
    /// One best-channel entry from the engine: channel number (1-based) and its relative score.
    /// </summary>
    public class BestChannelResults
    {
        public int ChannelId { get; set; }
        public int RelativeScore { get; set; }
    }
}
