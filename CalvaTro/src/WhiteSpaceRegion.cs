using System;

namespace CalvaTro
{
    /// <summary>
    /// A span of spectrum (Hz) found free of signals.
    /// </summary>
    public class WhiteSpaceRegion
    {
        public Int64 StartFreqHz;
        public Int64 EndFreqHz;
    }
}
