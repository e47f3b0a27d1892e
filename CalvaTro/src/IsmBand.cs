/*
 * Turns a sweep of frequency and amplitude samples into per-channel signal statistics, and maps
 * between frequencies, Wi-Fi channel numbers and display indices for a 2.4 GHz mode and a 5 GHz
 * mode. A lazily created singleton holds the current mode. The statistics live in static arrays
 * with 200 entries, indexed directly by channel number. ResetChannelData creates and seeds those
 * arrays and must run before UpdateChannelData; the constructor calls it. UpdateChannelData clears
 * the per-sweep figures, sends each sample through FreqHzToChannels into every channel whose range
 * covers it, then derives averages, deltas against the first sweep, and pie-chart weights. Peak
 * holds and the first-sweep snapshot persist across sweeps until the next ResetChannelData.
 */
using System;
using System.Diagnostics;


namespace CalvaTro
{
    public sealed class IsmBand
    {
        /// <summary>
        /// Fixed channel count per mode. GetNextChannel uses it as the wrap point in 2.4 GHz mode,
        /// so channel 13 is followed by channel 1.
        /// </summary>
        public const int COUNT_WIFICHANNELS_24X_5X_CONST = 13;
        /// <summary>
        /// Length of every statistics array. Channel numbers are used directly as indices, so this
        /// must stay above the highest channel FreqHzToChannels can return, which is 165.
        /// </summary>
        const int TOTAL_ISM_CHANNELS = 200;

        /// <summary>
        /// Instance property over a per-instance field, so only the singleton carries a mode.
        /// Several methods below overwrite it with ISM_24X when they find any other value.
        /// </summary>
        public IsmMode CurrentIsmMode { get { return s_eCurrentIsmMode; } set { s_eCurrentIsmMode = value; } }
        static bool s_bSupports24GHzBand = false;
        static bool s_bSupports6GHzBand = false;
        /// <summary>
        /// Starts true. UpdateChannelData clears it after taking the maxima snapshot, and
        /// ResetChannelData sets it again.
        /// </summary>
        static bool s_bIsFirstScan = true;
        /// <summary>
        /// These counts can be changed at run time. The MAX values bound the table searches and the
        /// counts reported by GetCountSupportedChannels, so raising one above the 13 entries in its
        /// channel table makes those lookups throw IndexOutOfRangeException.
        /// </summary>
        public static int MAX_WIFICHANNELS_24X = 13;
        public static int MAX_WIFICHANNELS_5X = 13;
        /// <summary>
        /// Read once when s_abIsChannelIndexSelected is created, because static fields initialize
        /// in declaration order and this one comes first. Changing it later does not resize that
        /// array, but the constructor loop still uses the new value.
        /// </summary>
        public static int COUNT_WIFICHANNELS_24X_5X = 13;

        public static bool Supports24GHzBand { get { return s_bSupports24GHzBand; } set { s_bSupports24GHzBand = value; } }
        public static bool Supports6GHzBand { get { return s_bSupports6GHzBand; } set { s_bSupports6GHzBand = value; } }
        public static bool IsFirstScan { get { return s_bIsFirstScan; } set { s_bIsFirstScan = value; } }
        /// <summary>
        /// The setters on these array properties replace the shared arrays outright.
        /// ResetChannelData allocates only when a field is null, so a replacement array is reused
        /// as is and must hold at least TOTAL_ISM_CHANNELS entries.
        /// </summary>
        public static bool[] IsChannelIndexSelected { get { return s_abIsChannelIndexSelected; } set { s_abIsChannelIndexSelected = value; } }
        public static int[] AvailableChannels5X { get { return s_aiAvailableChannels5X; } set { s_aiAvailableChannels5X = value; } }
        public static int[] AvailableChannels24X { get { return s_aiAvailableChannels24X; } set { s_aiAvailableChannels24X = value; } }
        /// <summary>
        /// Peak holds keep the highest clamped amplitude per channel across all sweeps since the
        /// last ResetChannelData; UpdateChannelData never lowers them.
        /// </summary>
        public static int[] ChannelPeakHolds { get { return s_aiChannelPeakHolds; } set { s_aiChannelPeakHolds = value; } }
        public static int[] ChannelHits { get { return s_aiChannelHits; } set { s_aiChannelHits = value; } }
        public static int[] ChannelAverages { get { return s_aiChannelAverages; } set { s_aiChannelAverages = value; } }
        public static int[] ChannelMaxima { get { return s_aiChannelMaxima; } set { s_aiChannelMaxima = value; } }
        /// <summary>
        /// Maxima from the first sweep after a reset, against which ChannelDeltas are measured on
        /// every later sweep.
        /// </summary>
        public static int[] ChannelMaximaSnapshot { get { return s_aiChannelMaximaSnapshot; } set { s_aiChannelMaximaSnapshot = value; } }
        public static int[] ChannelDeltas { get { return s_aiChannelDeltas; } set { s_aiChannelDeltas = value; } }
        public static int[] ChannelPiechartSignalStrengths { get { return s_aiChannelPiechartSignalStrengths; } set { s_aiChannelPiechartSignalStrengths = value; } }

        /// <summary>
        /// Guards only the creation of the singleton; the static arrays and flags are read and
        /// written without any lock.
        /// </summary>
        private static object syncRoot = new Object();
        /// <summary>
        /// volatile so that the unlocked null check in Instance sees a fully published object.
        /// </summary>
        private static volatile IsmBand _Instance;

        /// <summary>
        /// The constructor overwrites this initial value with ISM_UNKNOWN.
        /// </summary>
        IsmMode s_eCurrentIsmMode = IsmMode.ISM_24X;
        static bool[] s_abIsChannelIndexSelected = new bool[COUNT_WIFICHANNELS_24X_5X];
        /// <summary>
        /// Channel tables in display order. A channel's position here is the index returned by
        /// GetChannelIndex and accepted by GetChannel, and GetNextChannel walks the same order, so
        /// editing a table means editing those switch statements as well.
        /// </summary>
        static int[] s_aiAvailableChannels5X = { 36, 40, 44, 48, 52, 56, 60, 64, 149, 153, 157, 161, 165 };
        static int[] s_aiAvailableChannels24X = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
        static int[] s_aiChannelPeakHolds = null;
        static int[] s_aiChannelHits = null;
        static int[] s_aiChannelAverages = null;
        static int[] s_aiChannelMaxima = null;
        static int[] s_aiChannelMaximaSnapshot = null;
        static int[] s_aiChannelDeltas = null;
        static int[] s_aiChannelPiechartSignalStrengths = null;

        /// <summary>
        /// Double-checked locking. The first test avoids taking the lock once the object exists;
        /// the second test, inside the lock, stops two threads that both saw null from each
        /// creating an instance.
        /// </summary>
        public static IsmBand Instance
        {
            get
            {
                if (_Instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_Instance == null)
                            _Instance = new IsmBand();
                    }
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Private, so the singleton comes only from Instance. It starts in ISM_UNKNOWN mode, which
        /// GetCountSupportedChannels and GetChannel turn into ISM_24X on their first call, while
        /// GetChannelIndex, IsFirstChannel, IsLastChannel and GetNextChannel assert in that mode.
        /// </summary>
        IsmBand()
        {
            CurrentIsmMode = IsmMode.ISM_UNKNOWN;

            // The loop bound is the current COUNT_WIFICHANNELS_24X_5X, not the length of the
            // array.
            for (int i = 0; i < COUNT_WIFICHANNELS_24X_5X; i++)
                IsChannelIndexSelected[i] = false;

            // The arrays are static and shared, so creating the singleton also wipes any
            // statistics gathered through the static members beforehand.
            ResetChannelData();
        }

        /// <summary>
        /// Creates any missing statistics arrays, then seeds them. Peak holds and maxima start at
        /// -115, below the -113 clamp floor in UpdateChannelData, so the first hit on a channel
        /// always replaces them. Pie weights start at 1 and everything else at 0. Setting
        /// IsFirstScan makes the next UpdateChannelData take a fresh snapshot.
        /// </summary>
        public static void ResetChannelData()
        {
            if (s_aiChannelPeakHolds == null)
                s_aiChannelPeakHolds = new int[TOTAL_ISM_CHANNELS];

            if (s_aiChannelHits == null)
                s_aiChannelHits = new int[TOTAL_ISM_CHANNELS];

            if (s_aiChannelAverages == null)
                s_aiChannelAverages = new int[TOTAL_ISM_CHANNELS];

            if (s_aiChannelMaxima == null)
                s_aiChannelMaxima = new int[TOTAL_ISM_CHANNELS];

            if (s_aiChannelDeltas == null)
                s_aiChannelDeltas = new int[TOTAL_ISM_CHANNELS];

            if (s_aiChannelMaximaSnapshot == null)
                s_aiChannelMaximaSnapshot = new int[TOTAL_ISM_CHANNELS];

            if (s_aiChannelPiechartSignalStrengths == null)
                s_aiChannelPiechartSignalStrengths = new int[TOTAL_ISM_CHANNELS];

            for (int i = 0; i < TOTAL_ISM_CHANNELS; i++)
            {
                s_aiChannelPeakHolds[i] = -115;
                s_aiChannelHits[i] = 0;
                s_aiChannelAverages[i] = 0;
                s_aiChannelMaxima[i] = -115;
                s_aiChannelDeltas[i] = 0;
                s_aiChannelMaximaSnapshot[i] = 0;
                s_aiChannelPiechartSignalStrengths[i] = 1;
            }
            IsFirstScan = true;
        }

        /// <summary>
        /// Processes one sweep and returns the number of sample-to-channel hits, counting a sample
        /// once for each channel it falls into. For example, one sample of -70 dBm at 2,440 MHz
        /// lands in channels 5, 6, 7 and 8 and adds 4 to the total. aiAmplitudeValues_dBm is
        /// clamped in place, so the caller's array changes. Both arrays need at least iNBuckets
        /// entries, and the statistics arrays must already exist.
        /// </summary>
        public int UpdateChannelData(Int64[] ai64FrequencyValuesHZ, int[] aiAmplitudeValues_dBm, int iNBuckets)
        {
            int iHitsTotal = 0;
            // Scratch buffer for FreqHzToChannels. One frequency matches at most five channels, in
            // the overlapping 2.4 GHz ranges, so 100 entries leave ample room.
            int[] aiListOfChannels = new int[100];
            int iListCount = 0;

            // Per-sweep reset of the figures recomputed below. Peak holds and the snapshot are
            // left alone so that they span sweeps.
            for (int iChannel = 0; iChannel < TOTAL_ISM_CHANNELS; iChannel++)
            {
                s_aiChannelHits[iChannel] = 0;
                s_aiChannelAverages[iChannel] = 0;
                s_aiChannelMaxima[iChannel] = -115;
                s_aiChannelPiechartSignalStrengths[iChannel] = 1;
                s_aiChannelDeltas[iChannel] = 0;
            }

            // Clamps every sample into -113 to -32 dBm before any statistic uses it; for example,
            // -120 becomes -113 and -20 becomes -32.
            for (int iBucket = 0; iBucket < iNBuckets; iBucket++)
            {
                int iThisValue = aiAmplitudeValues_dBm[iBucket];

                if (iThisValue < -113)
                {
                    iThisValue = -113;
                    aiAmplitudeValues_dBm[iBucket] = iThisValue;
                }
                else if (iThisValue > -32)
                {
                    iThisValue = -32;
                    aiAmplitudeValues_dBm[iBucket] = iThisValue;
                }
            }

            for (int iBucket = 0; iBucket < iNBuckets; iBucket++)
            {
                // The list is rewritten from position 0 for each bucket, and only the first
                // iListCount entries are valid.
                iListCount = FreqHzToChannels(ai64FrequencyValuesHZ[iBucket], ref aiListOfChannels);

                for (int k = 0; k < iListCount; k++)
                {
                    int iChannel2 = aiListOfChannels[k];

                    // Channel 0, and anything at or above TOTAL_ISM_CHANNELS, is skipped so the
                    // directly indexed arrays stay in bounds.
                    if (iChannel2 >= 1 && iChannel2 < TOTAL_ISM_CHANNELS)
                    {
                        iHitsTotal++;
                        s_aiChannelHits[iChannel2]++;
                        // Holds a running sum at this point; it becomes an average only after the
                        // division loop below.
                        s_aiChannelAverages[iChannel2] += aiAmplitudeValues_dBm[iBucket];

                        if (aiAmplitudeValues_dBm[iBucket] > s_aiChannelMaxima[iChannel2])
                        {
                            s_aiChannelMaxima[iChannel2] = aiAmplitudeValues_dBm[iBucket];
                        }

                        if (aiAmplitudeValues_dBm[iBucket] > s_aiChannelPeakHolds[iChannel2])
                        {
                            s_aiChannelPeakHolds[iChannel2] = aiAmplitudeValues_dBm[iBucket];
                        }
                    }
                }
            }

            // Integer division truncates toward zero, so samples of -60 and -75 give a sum of -135
            // and an average of -67, not -68. Channels with no hits keep 0.
            for (int iChannel = 0; iChannel < TOTAL_ISM_CHANNELS; iChannel++)
            {
                if (s_aiChannelHits[iChannel] > 0)
                {
                    s_aiChannelAverages[iChannel] /= s_aiChannelHits[iChannel];
                }
            }

            // Only the first sweep after a reset fills the snapshot. Channels that got no hits in
            // that sweep are stored as -115.
            if (IsFirstScan)
            {
                IsFirstScan = false;
                for (int i = 0; i < TOTAL_ISM_CHANNELS; i++)
                {
                    s_aiChannelMaximaSnapshot[i] = s_aiChannelMaxima[i];
                }
            }

            // Delta is the snapshot minus the current maximum. It is positive when a channel's
            // peak has dropped since the first sweep and negative when it has risen; for example,
            // a snapshot of -60 and a current maximum of -72 give 12. It is 0 on the first sweep
            // itself and for channels with no hits this sweep.
            for (int i = 0; i < TOTAL_ISM_CHANNELS; i++)
            {
                if (s_aiChannelHits[i] > 0)
                {
                    s_aiChannelDeltas[i] = s_aiChannelMaximaSnapshot[i] - s_aiChannelMaxima[i];
                }
            }

            // The pie weight is the average's height above -115 dBm, floored at 1; an average of
            // -70 gives 45. Channels without hits keep the 1 set at the start of the sweep.
            for (int i = 0; i < TOTAL_ISM_CHANNELS; i++)
            {
                if (s_aiChannelHits[i] > 0)
                {
                    s_aiChannelPiechartSignalStrengths[i] = s_aiChannelAverages[i] - -115;

                    if (s_aiChannelPiechartSignalStrengths[i] < 1)
                    {
                        s_aiChannelPiechartSignalStrengths[i] = 1;
                    }
                }
            }
            return iHitsTotal;
        }

        /// <summary>
        /// Returns the table size for the current mode. Any mode other than the two known ones is
        /// switched to ISM_24X as a side effect, so this call also settles an ISM_UNKNOWN mode.
        /// </summary>
        public int GetCountSupportedChannels()
        {
            int iCount = COUNT_WIFICHANNELS_24X_5X;

            switch (CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    iCount = MAX_WIFICHANNELS_24X;
                    break;
                case IsmMode.ISM_5X:
                    iCount = MAX_WIFICHANNELS_5X;
                    break;
                default:
                    CurrentIsmMode = IsmMode.ISM_24X;
                    iCount = MAX_WIFICHANNELS_24X;
                    break;
            }

            return iCount;
        }

        /// <summary>
        /// Linear search over the first MAX_WIFICHANNELS_24X table entries; the result does not
        /// depend on the current mode.
        /// </summary>
        public bool Is24xChannel(int iWhichChannel)
        {
            for (int i = 0; i < MAX_WIFICHANNELS_24X; i++)
            {
                if (iWhichChannel == s_aiAvailableChannels24X[i])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same search over the 5 GHz table. Channels 100 to 140 give false here even though
        /// FreqHzToChannels and GetNextChannel handle them.
        /// </summary>
        public bool Is5xChannel(int iWhichChannel)
        {
            for (int i = 0; i < MAX_WIFICHANNELS_5X; i++)
            {
                if (iWhichChannel == s_aiAvailableChannels5X[i])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a display index to a channel number for the current mode; for example, index 8 in
        /// ISM_5X gives 149. An index outside the table throws IndexOutOfRangeException, and an
        /// unknown mode is first switched to ISM_24X.
        /// </summary>
        public int GetChannel(int iChannelIndex)
        {
            int iChannel = 0;

            switch (CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    iChannel = AvailableChannels24X[iChannelIndex];
                    break;
                case IsmMode.ISM_5X:
                    iChannel = AvailableChannels5X[iChannelIndex];
                    break;
                default:
                    CurrentIsmMode = IsmMode.ISM_24X;
                    iChannel = AvailableChannels24X[iChannelIndex];
                    break;
            }
            return iChannel;
        }

        /// <summary>
        /// Inverse of GetChannel: a 2.4 GHz channel maps to its number minus one, and a 5 GHz
        /// channel to its table position. An unlisted channel, or a mode other than the two known
        /// ones, raises a Trace.Assert failure and, if execution continues, yields 0, which is also
        /// the valid result for channels 1 and 36. Unlike GetChannel, it never changes the mode.
        /// </summary>
        public int GetChannelIndex(int iChannel)
        {
            int iChannelIndex = 0;

            switch (CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    switch (iChannel)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                            iChannelIndex = iChannel - 1;
                            break;
                        default:
                            Trace.Assert(false);
                            break;
                    }
                    break;
                case IsmMode.ISM_5X:
                    switch (iChannel)
                    {
                        case 36:
                            iChannelIndex = 0;
                            break;
                        case 40:
                            iChannelIndex = 1;
                            break;
                        case 44:
                            iChannelIndex = 2;
                            break;
                        case 48:
                            iChannelIndex = 3;
                            break;
                        case 52:
                            iChannelIndex = 4;
                            break;
                        case 56:
                            iChannelIndex = 5;
                            break;
                        case 60:
                            iChannelIndex = 6;
                            break;
                        case 64:
                            iChannelIndex = 7;
                            break;
                        case 149:
                            iChannelIndex = 8;
                            break;
                        case 153:
                            iChannelIndex = 9;
                            break;
                        case 157:
                            iChannelIndex = 10;
                            break;
                        case 161:
                            iChannelIndex = 11;
                            break;
                        case 165:
                            iChannelIndex = 12;
                            break;
                        default:
                            Trace.Assert(false);
                            break;
                    }
                    break;
                default:
                    Trace.Assert(false);
                    break;
            }

            return iChannelIndex;
        }

        /// <summary>
        /// True only for the first table entry of the current mode, 1 or 36. An unlisted channel or
        /// mode raises a Trace.Assert failure and falls through to false.
        /// </summary>
        public bool IsFirstChannel(int iChannel)
        {
            switch (CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    switch (iChannel)
                    {
                        case 1:
                            return true;
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                            return false;
                        default:
                            Trace.Assert(false);
                            break;
                    }
                    break;
                case IsmMode.ISM_5X:
                    switch (iChannel)
                    {
                        case 36:
                            return true;
                        case 40:
                        case 44:
                        case 48:
                        case 52:
                        case 56:
                        case 60:
                        case 64:
                        case 149:
                        case 153:
                        case 157:
                        case 161:
                        case 165:
                            return false;
                        default:
                            Trace.Assert(false);
                            break;
                    }
                    break;
                default:
                    Trace.Assert(false);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Mirror of IsFirstChannel for the last table entry, 13 or 165, with the same
        /// assert-then-false handling of unlisted input.
        /// </summary>
        public bool IsLastChannel(int iChannel)
        {
            switch (CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    switch (iChannel)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                            return false;
                        case 13:
                            return true;
                        default:
                            Trace.Assert(false);
                            break;
                    }
                    break;
                case IsmMode.ISM_5X:
                    switch (iChannel)
                    {
                        case 36:
                        case 40:
                        case 44:
                        case 48:
                        case 52:
                        case 56:
                        case 60:
                        case 64:
                        case 149:
                        case 153:
                        case 157:
                        case 161:
                            return false;
                        case 165:
                            return true;
                        default:
                            Trace.Assert(false);
                            break;
                    }
                    break;
                default:
                    Trace.Assert(false);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Steps to the next channel in the current mode's order, wrapping around at the end. It
        /// returns 0 after the assert when the mode is neither known value.
        /// </summary>
        public int GetNextChannel(int iCurrChannel)
        {
            int iNext = 0;

            switch (CurrentIsmMode)
            {

                case IsmMode.ISM_24X:
                    // 2.4 GHz input is not validated. Any value of 13 or more gives 1, and
                    // anything lower just gains one; for example, 0 gives 1 and -5 gives -4.
                    iNext = iCurrChannel + 1;
                    if (iNext > IsmBand.COUNT_WIFICHANNELS_24X_5X_CONST)
                    {
                        iNext = 1;
                    }
                    break;
                case IsmMode.ISM_5X:
                    switch (iCurrChannel)
                    {
                        case 36:
                            iNext = 40;
                            break;
                        case 40:
                            iNext = 44;
                            break;
                        case 44:
                            iNext = 48;
                            break;
                        case 48:
                            iNext = 52;
                            break;
                        case 52:
                            iNext = 56;
                            break;
                        case 56:
                            iNext = 60;
                            break;
                        case 60:
                            iNext = 64;
                            break;
                        case 64:
                            iNext = 149;
                            break;
                        // Channels 100 to 140 are not in the 5 GHz table, yet they are accepted
                        // here and all jump straight to 149, rejoining the table order.
                        case 100:
                            iNext = 149;
                            break;
                        case 104:
                            iNext = 149;
                            break;
                        case 108:
                            iNext = 149;
                            break;
                        case 112:
                            iNext = 149;
                            break;
                        case 116:
                            iNext = 149;
                            break;
                        case 120:
                            iNext = 149;
                            break;
                        case 124:
                            iNext = 149;
                            break;
                        case 128:
                            iNext = 149;
                            break;
                        case 132:
                            iNext = 149;
                            break;
                        case 136:
                            iNext = 149;
                            break;
                        case 140:
                            iNext = 149;
                            break;
                        case 149:
                            iNext = 153;
                            break;
                        case 153:
                            iNext = 157;
                            break;
                        case 157:
                            iNext = 161;
                            break;
                        case 161:
                            iNext = 165;
                            break;
                        case 165:
                            iNext = 36;
                            break;
                        // Unlisted 5 GHz input asserts and restarts the cycle at 36.
                        default:
                            Trace.Assert(false);
                            iNext = 36;
                            break;
                    }
                    break;
                default:
                    Trace.Assert(false);
                    break;
            }
            return iNext;
        }

        /// <summary>
        /// Writes every channel whose frequency range contains i64FreqHZ into aiListOfChannels, in
        /// ascending channel order, and returns how many it wrote. A result of 0 means the
        /// frequency lies outside every range. Bounds are not checked here, so the caller's buffer
        /// must have room.
        /// </summary>
        public static int FreqHzToChannels(Int64 i64FreqHZ, ref int[] aiListOfChannels)
        {
            int iCount = 0;

            // The 2.4 GHz ranges are 22 MHz wide and inclusive at both ends, with lower bounds 5
            // MHz apart starting at 2,401 MHz for channels 1 to 13. Neighbouring channels overlap
            // heavily, and one frequency can fall into up to five of them.
            if (i64FreqHZ >= 2401000000 && i64FreqHZ <= 2423000000)
            {
                aiListOfChannels[iCount++] = 1;
            }
            if (i64FreqHZ >= 2406000000 && i64FreqHZ <= 2428000000)
            {
                aiListOfChannels[iCount++] = 2;
            }
            if (i64FreqHZ >= 2411000000 && i64FreqHZ <= 2433000000)
            {
                aiListOfChannels[iCount++] = 3;
            }
            if (i64FreqHZ >= 2416000000 && i64FreqHZ <= 2438000000)
            {
                aiListOfChannels[iCount++] = 4;
            }
            if (i64FreqHZ >= 2421000000 && i64FreqHZ <= 2443000000)
            {
                aiListOfChannels[iCount++] = 5;
            }
            if (i64FreqHZ >= 2426000000 && i64FreqHZ <= 2448000000)
            {
                aiListOfChannels[iCount++] = 6;
            }
            if (i64FreqHZ >= 2431000000 && i64FreqHZ <= 2453000000)
            {
                aiListOfChannels[iCount++] = 7;
            }
            if (i64FreqHZ >= 2436000000 && i64FreqHZ <= 2458000000)
            {
                aiListOfChannels[iCount++] = 8;
            }
            if (i64FreqHZ >= 2441000000 && i64FreqHZ <= 2463000000)
            {
                aiListOfChannels[iCount++] = 9;
            }
            if (i64FreqHZ >= 2446000000 && i64FreqHZ <= 2468000000)
            {
                aiListOfChannels[iCount++] = 10;
            }
            if (i64FreqHZ >= 2451000000 && i64FreqHZ <= 2473000000)
            {
                aiListOfChannels[iCount++] = 11;
            }
            if (i64FreqHZ >= 2456000000 && i64FreqHZ <= 2478000000)
            {
                aiListOfChannels[iCount++] = 12;
            }
            if (i64FreqHZ >= 2461000000 && i64FreqHZ <= 2483000000)
            {
                aiListOfChannels[iCount++] = 13;
            }
            // Channel 14 breaks the 5 MHz pattern, starting 12 MHz above channel 13. It is
            // produced and counted even though the 2.4 GHz channel table does not list it.
            if (i64FreqHZ >= 2473000000 && i64FreqHZ <= 2495000000)
            {
                aiListOfChannels[iCount++] = 14;
            }
            // The 5 GHz ranges are 20 MHz wide and inclusive at both ends, so a frequency exactly
            // on a shared edge, such as 5,200 MHz, is returned for both channel 36 and channel 40.
            if (i64FreqHZ >= 5180000000 && i64FreqHZ <= 5200000000)
            {
                aiListOfChannels[iCount++] = 36;
            }
            if (i64FreqHZ >= 5200000000 && i64FreqHZ <= 5220000000)
            {
                aiListOfChannels[iCount++] = 40;
            }
            if (i64FreqHZ >= 5220000000 && i64FreqHZ <= 5240000000)
            {
                aiListOfChannels[iCount++] = 44;
            }
            if (i64FreqHZ >= 5240000000 && i64FreqHZ <= 5260000000)
            {
                aiListOfChannels[iCount++] = 48;
            }
            if (i64FreqHZ >= 5260000000 && i64FreqHZ <= 5280000000)
            {
                aiListOfChannels[iCount++] = 52;
            }
            if (i64FreqHZ >= 5280000000 && i64FreqHZ <= 5300000000)
            {
                aiListOfChannels[iCount++] = 56;
            }
            if (i64FreqHZ >= 5300000000 && i64FreqHZ <= 5320000000)
            {
                aiListOfChannels[iCount++] = 60;
            }
            if (i64FreqHZ >= 5320000000 && i64FreqHZ <= 5340000000)
            {
                aiListOfChannels[iCount++] = 64;
            }
            // Channels 100 to 140 are mapped here and counted in the statistics, though the 5 GHz
            // channel table lists none of them.
            if (i64FreqHZ >= 5500000000 && i64FreqHZ <= 5520000000)
            {
                aiListOfChannels[iCount++] = 100;
            }
            if (i64FreqHZ >= 5520000000 && i64FreqHZ <= 5540000000)
            {
                aiListOfChannels[iCount++] = 104;
            }
            if (i64FreqHZ >= 5540000000 && i64FreqHZ <= 5560000000)
            {
                aiListOfChannels[iCount++] = 108;
            }
            if (i64FreqHZ >= 5560000000 && i64FreqHZ <= 5580000000)
            {
                aiListOfChannels[iCount++] = 112;
            }
            if (i64FreqHZ >= 5580000000 && i64FreqHZ <= 5600000000)
            {
                aiListOfChannels[iCount++] = 116;
            }
            if (i64FreqHZ >= 5600000000 && i64FreqHZ <= 5620000000)
            {
                aiListOfChannels[iCount++] = 120;
            }
            if (i64FreqHZ >= 5620000000 && i64FreqHZ <= 5640000000)
            {
                aiListOfChannels[iCount++] = 124;
            }
            if (i64FreqHZ >= 5640000000 && i64FreqHZ <= 5660000000)
            {
                aiListOfChannels[iCount++] = 128;
            }
            if (i64FreqHZ >= 5660000000 && i64FreqHZ <= 5680000000)
            {
                aiListOfChannels[iCount++] = 132;
            }
            if (i64FreqHZ >= 5680000000 && i64FreqHZ <= 5700000000)
            {
                aiListOfChannels[iCount++] = 136;
            }
            if (i64FreqHZ >= 5700000000 && i64FreqHZ <= 5720000000)
            {
                aiListOfChannels[iCount++] = 140;
            }
            // Between 5,720 MHz, where channel 140 ends, and 5,745 MHz no channel matches.
            if (i64FreqHZ >= 5745000000 && i64FreqHZ <= 5765000000)
            {
                aiListOfChannels[iCount++] = 149;
            }
            if (i64FreqHZ >= 5765000000 && i64FreqHZ <= 5785000000)
            {
                aiListOfChannels[iCount++] = 153;
            }
            if (i64FreqHZ >= 5785000000 && i64FreqHZ <= 5805000000)
            {
                aiListOfChannels[iCount++] = 157;
            }
            if (i64FreqHZ >= 5805000000 && i64FreqHZ <= 5825000000)
            {
                aiListOfChannels[iCount++] = 161;
            }
            if (i64FreqHZ >= 5825000000 && i64FreqHZ <= 5845000000)
            {
                aiListOfChannels[iCount++] = 165;
            }
            return iCount;
        }

        /// <summary>
        /// Returns the start frequency stored for a channel, or -1 for any channel not listed. For
        /// 2.4 GHz channels the values equal the lower bounds in FreqHzToChannels; for example,
        /// channel 6 gives 2,426 MHz. The 5 GHz values sit 10 MHz below those bounds; for example,
        /// channel 36 gives 5,170 MHz here against 5,180 MHz there.
        /// </summary>
        public static Int64 ChannelStartFreqHZ(int iWhichChannel)
        {
            Int64 i64StartFreqHZ = -1;

            switch (iWhichChannel)
            {
                case 1:
                    i64StartFreqHZ = 2401000000;
                    break;
                case 2:
                    i64StartFreqHZ = 2406000000;
                    break;
                case 3:
                    i64StartFreqHZ = 2411000000;
                    break;
                case 4:
                    i64StartFreqHZ = 2416000000;
                    break;
                case 5:
                    i64StartFreqHZ = 2421000000;
                    break;
                case 6:
                    i64StartFreqHZ = 2426000000;
                    break;
                case 7:
                    i64StartFreqHZ = 2431000000;
                    break;
                case 8:
                    i64StartFreqHZ = 2436000000;
                    break;
                case 9:
                    i64StartFreqHZ = 2441000000;
                    break;
                case 10:
                    i64StartFreqHZ = 2446000000;
                    break;
                case 11:
                    i64StartFreqHZ = 2451000000;
                    break;
                case 12:
                    i64StartFreqHZ = 2456000000;
                    break;
                case 13:
                    i64StartFreqHZ = 2461000000;
                    break;
                case 14:
                    i64StartFreqHZ = 2473000000;
                    break;
            }

            // The two switches share no labels, so at most one of them assigns and their order
            // does not matter.
            switch (iWhichChannel)
            {
                case 36:
                    i64StartFreqHZ = 5170000000;
                    break;
                case 40:
                    i64StartFreqHZ = 5190000000;
                    break;
                case 44:
                    i64StartFreqHZ = 5210000000;
                    break;
                case 48:
                    i64StartFreqHZ = 5230000000;
                    break;
                case 52:
                    i64StartFreqHZ = 5250000000;
                    break;
                case 56:
                    i64StartFreqHZ = 5270000000;
                    break;
                case 60:
                    i64StartFreqHZ = 5290000000;
                    break;
                case 64:
                    i64StartFreqHZ = 5310000000;
                    break;
                case 100:
                    i64StartFreqHZ = 5490000000;
                    break;
                case 104:
                    i64StartFreqHZ = 5510000000;
                    break;
                case 108:
                    i64StartFreqHZ = 5530000000;
                    break;
                case 112:
                    i64StartFreqHZ = 5550000000;
                    break;
                case 116:
                    i64StartFreqHZ = 5570000000;
                    break;
                case 120:
                    i64StartFreqHZ = 5590000000;
                    break;
                case 124:
                    i64StartFreqHZ = 5610000000;
                    break;
                case 128:
                    i64StartFreqHZ = 5630000000;
                    break;
                case 132:
                    i64StartFreqHZ = 5650000000;
                    break;
                case 136:
                    i64StartFreqHZ = 5670000000;
                    break;
                case 140:
                    i64StartFreqHZ = 5690000000;
                    break;
                case 149:
                    i64StartFreqHZ = 5735000000;
                    break;
                case 153:
                    i64StartFreqHZ = 5755000000;
                    break;
                case 157:
                    i64StartFreqHZ = 5775000000;
                    break;
                case 161:
                    i64StartFreqHZ = 5795000000;
                    break;
                case 165:
                    i64StartFreqHZ = 5815000000;
                    break;
            }
            return i64StartFreqHZ;
        }
    }
}
