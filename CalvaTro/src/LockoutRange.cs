namespace CalvaTro
{
    /// <summary>
    /// A frequency range (MHz) held in DataGlobals.LockoutRanges.
    /// </summary>
    public class LockoutRange
    {
        public decimal StartFreqMHz;
        public decimal EndFreqMHz;
    }
}
