/*
 * Builds, for each channel, a histogram of how many scans reported each signal percent from 1 to
 * 100, then reduces each histogram to one density-center percent. UpdateDataMatrix adds one count
 * per scan, ComputeDensityCenters sums every ten-column window and picks the window start with the
 * largest sum, and GetDensityCenter reads the result. The centers are stored in the shared
 * OpenwrtGlobals.DensityCenters array, not in this object, so Reset and ComputeDensityCenters
 * overwrite values that any reader of that array sees.
 */
using System.Timers;

using CalvaTro;
using PelmeTec;

namespace MiriLor
{
	public class ChannelDensityMatrix
	{
        //##****************************************************************************
        //##*** Class declarations ...
        //##****************************************************************************

        //*** Data members ...
        //*** For 13 channels, columns 1 through 100 percent
        //*** This allows us to accumulate the number of scans
        //*** that each channel had at a given RSSI percent level ...
        private int[,] DataMatrix13x100 = new int[CalvaTro.DataGlobals.MAX_PROFILER24X_CHANNELS, 100 + 1];

        //##****************************************************************************
        //##*** ChannelDensityMatrix ***
        //##****************************************************************************
        public ChannelDensityMatrix()
        {
            // Because construction runs Reset, creating a new instance also sets the shared
            // centers back to -1, discarding centers computed by any earlier instance.
            Reset();
        } //ChannelDensityMatrix

        //##****************************************************************************
        //##*** Reset ***
        //##****************************************************************************
        public void Reset()
        {
            for (int iChannelIndex = 0; iChannelIndex < CalvaTro.DataGlobals.MAX_PROFILER24X_CHANNELS; iChannelIndex++)
            {
                // -1 marks a channel with no computed center; GetDensityCenter passes it back
                // unchanged.
                OpenwrtGlobals.DensityCenters[iChannelIndex] = -1;
                for (int iPercentColumn = 0; iPercentColumn <= 100; iPercentColumn++)
                {
                    // The matrix has MAX_PROFILER24X_CHANNELS rows and 101 columns so a percent
                    // can be used directly as the column index.
                    DataMatrix13x100[iChannelIndex, iPercentColumn] = 0;
                }
            }
        } //Reset

        //##****************************************************************************
        //##*** UpdateDataMatrix ***
        //##****************************************************************************
        public void UpdateDataMatrix(int iChannel, int iPercent)
        {
            CalvaTro.IsmBand oIsmBand = IsmBand.Instance;
            //*** v9.070 If we do NOT ignore a the channel or percent, we only update DM if the values are within the
            //valid range of 0-100;
            if (iPercent <= 0)
            {//If the percentage is 0, then channel will have no effect on the system.
                // Zero and negative percents are dropped, so column 0 of the histogram is never
                // incremented.
                return;
            }
            if (!OpenwrtGlobals.IsValidChannel(iChannel))
            {
                return;
            }
            if (iPercent < 0 || iPercent > 100)
            {
                return;
            }
           // Converts the channel number to its row, so a scan on channel c at 37 percent adds one
           // to column 37 of that channel's row.
           int iChannelIndex = oIsmBand.GetChannelIndex(iChannel);
        
            DataMatrix13x100[iChannelIndex, iPercent] = DataMatrix13x100[iChannelIndex, iPercent] + 1;
        } //UpdateDataMatrix

        //##****************************************************************************
        //##*** GetDensityCenter ***
        //##****************************************************************************
        public int GetDensityCenter(int iWhichChannel)
        {
            int iDensityCenter = -1;
            CalvaTro.IsmBand oIsmBand = IsmBand.Instance;
            // Takes a channel number, not a row index; the result is -1 until
            // ComputeDensityCenters runs after a Reset, and stays -1 for a channel with no counted
            // scans.
            int iChannelIndex = oIsmBand.GetChannelIndex(iWhichChannel);
            iDensityCenter = OpenwrtGlobals.DensityCenters[iChannelIndex];
            return iDensityCenter;
        }

        //##****************************************************************************
        //##*** ComputeDensityCenters ***
        //##****************************************************************************
        public void ComputeDensityCenters()
        {
            // Scratch matrix of window sums with the same shape as the histogram; it is discarded
            // when the method returns.
            int[,] DensityMatrix13x100 = new int[CalvaTro.DataGlobals.MAX_PROFILER24X_CHANNELS, 100 + 1];

            for (int iChIndex = 0; iChIndex < CalvaTro.DataGlobals.MAX_PROFILER24X_CHANNELS; iChIndex++)
            {
                // Centers start at -1, so a row whose window sums are all zero keeps -1 because
                // the strict greater-than test below never fires.
                OpenwrtGlobals.DensityCenters[iChIndex] = -1;
                for (int iPercentColumn = 0; iPercentColumn <= 100; iPercentColumn++)
                {
                    DensityMatrix13x100[iChIndex, iPercentColumn] = 0;
                }
            }

            int iRolledTotal = 0;
            for (int iChIndex = 0; iChIndex < CalvaTro.DataGlobals.MAX_PROFILER24X_CHANNELS; iChIndex++)
            {
                for (int iPercentColumn = 0; iPercentColumn <= 100; iPercentColumn++)
                {
                    iRolledTotal = 0;
                    // Each column gets the sum of itself and the next nine: with counts 3 at 50, 2
                    // at 55 and 4 at 62, the window at 50 sums to 5, the window at 53 (53 to 62)
                    // to 6, and the window at 56 to 4.
                    for (int iCountIterator = iPercentColumn; iCountIterator < iPercentColumn + 10; iCountIterator++)
                    {
                        // Windows near the top are cut short; column 95 sums only columns 95
                        // through 100.
                        if ( iCountIterator > 100 )
                            break;
                        iRolledTotal += DataMatrix13x100[iChIndex, iCountIterator];
                    }
                    DensityMatrix13x100[iChIndex, iPercentColumn] = iRolledTotal;
                }
            }

            //Now find the centers of mass for each channel ...
            int RowMaxSum = 0;

            for (int iChIndex = 0; iChIndex < CalvaTro.DataGlobals.MAX_PROFILER24X_CHANNELS; iChIndex++)
            {
                RowMaxSum = 0;
                for (int iPercentColumn = 0; iPercentColumn <= 100; iPercentColumn++)
                {
                    // The strict comparison keeps the lowest column among equal maxima, so in the
                    // example above columns 53, 54 and 55 all sum to 6 and the center is 53.
                    if (DensityMatrix13x100[iChIndex, iPercentColumn] > RowMaxSum)
                    {
                        RowMaxSum = DensityMatrix13x100[iChIndex, iPercentColumn];
                        OpenwrtGlobals.DensityCenters[iChIndex] = iPercentColumn;
                        // A center at 90 or above is reported as 90.
                        if (iPercentColumn >= 90)
                        {
                            OpenwrtGlobals.DensityCenters[iChIndex] = 90;
                        }

                        if (RowMaxSum == 0)
                        {//If we didn't detect any signals, that means the band is COMPLETELY unused.
                            OpenwrtGlobals.DensityCenters[iChIndex] = -1;
                        }
                    }
                }
            }
        } //ComputeDensityCenters
    } //class ChannelDensityMatrix
} //namespace MiriLor
