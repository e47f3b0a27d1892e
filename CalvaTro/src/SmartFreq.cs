using System;
using System.Collections;

namespace CalvaTro
{
    /// <summary>
    /// A transmitter frequency of the regular or a smart (class A..D) frequency set, with the channel bands it falls in.
    /// </summary>
    public class SmartFreq
    {
        public Int64 m_i64FreqHz;
        public ArrayList m_arrWhichChannelBands = new ArrayList();   // indexes into DataGlobals.OurChannelBands
        public bool m_bIsReservedFrequency;
        public bool m_bIsReservedConflicted;
        public string m_strDescription = "";
    }
}
