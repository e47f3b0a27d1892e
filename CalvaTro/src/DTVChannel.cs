namespace CalvaTro
{
    /// <summary>
    /// A digital TV channel (MHz) held in DataGlobals.DTVLockoutChannels.
    /// </summary>
    public class DTVChannel
    {
        public decimal StartFreqMHz;
        public decimal EndFreqMHz;
    }
}
