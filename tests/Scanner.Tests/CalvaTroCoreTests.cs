using System;
using System.Collections;
using CalvaTro;
using Xunit;

namespace Scanner.Tests
{
    public class CalvaTroCoreTests
    {
        [Fact]
        public void ImdFrequencySet_KeepsUniqueSortedValues_AndKnowsReservedOnes()
        {
            DataGlobals.ReservedFrequencies = new ArrayList { new ReservedFreq(470000000) };
            MyIntDictionary oSet = new MyIntDictionary();
            oSet.Add(480000000);
            oSet.Add(470000000, true);
            oSet.Add(475000000);
            oSet.Add(480000000);

            Assert.Equal(3, oSet.Count());
            Assert.Equal(new long[] { 470000000, 475000000, 480000000 }, oSet.GetArray(true));
            Assert.True(oSet.IsReservedFrequency(470000000));
            Assert.False(oSet.IsReservedFrequency(475000000));
            Assert.True(oSet.ExistsBetween(474000000, 476000000));
            Assert.Equal(480000000, oSet.NextGreaterThanOrEqual(476000000));
            Assert.True(oSet.Remove(475000000));
            Assert.False(oSet.Lookup(475000000));
        }

        [Fact]
        public void ChannelStatistics_FromOneSweep()
        {
            IsmBand oBand = IsmBand.Instance;
            IsmBand.ResetChannelData();
            // 2412 MHz lies in channel 1 (and its neighbours up to 3); 2462 MHz in channels 9..13.
            long[] ai64Hz = { 2412000000, 2412000000, 2462000000 };
            int[] aidBm = { -60, -81, -20 };

            int iHits = oBand.UpdateChannelData(ai64Hz, aidBm, 3);

            Assert.True(iHits >= 3);
            Assert.Equal(2, IsmBand.ChannelHits[1]);
            Assert.Equal(-60, IsmBand.ChannelMaxima[1]);
            Assert.Equal(-70, IsmBand.ChannelAverages[1]);     // (-60 + -81) / 2, truncated
            Assert.Equal(-32, IsmBand.ChannelMaxima[11]);      // clamped to -32
            Assert.Equal(0, IsmBand.ChannelHits[36]);
        }

        [Fact]
        public void CircQ_WrapsAndReturnsNewestFirst()
        {
            CircQ oQueue = new CircQ(3);
            foreach (float f in new float[] { 1, 2, 3, 4 })
            {
                oQueue.Add(new float[] { f, f * 10 });
            }

            Assert.Equal(3, oQueue.GetCount());
            object[] aoInOrder = oQueue.GetSamplesInOrder();
            Assert.Equal(new float[] { 4, 40 }, (float[])aoInOrder[0]);
            Assert.Equal(new float[] { 3, 30 }, (float[])aoInOrder[1]);
            Assert.Equal(new float[] { 2, 20 }, (float[])aoInOrder[2]);

            // A shorter sweep comes back at its own length, with no values left from a longer one
            oQueue.Add(new float[] { 5 });
            Assert.Equal(new float[] { 5 }, (float[])oQueue.GetSamplesInOrder()[0]);
        }
    }
}
