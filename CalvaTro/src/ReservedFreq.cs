using System;

namespace CalvaTro
{
    /// <summary>
    /// A frequency (Hz) held in DataGlobals.ReservedFrequencies.
    /// </summary>
    public class ReservedFreq
    {
        public Int64 i64FreqHz;

        public ReservedFreq(Int64 i64Hz)
        {
            i64FreqHz = i64Hz;
        }
    }
}
