/*
 * Draws ping throughput as a 3D quad-mesh spectrogram with one row per subset and one column per
 * sweep, and rebuilds the whole mesh from a circular queue of per-sweep samples on each update.
 * The constructor and Recreate set titles, labels and counts, then call CreateChart, which builds
 * the common chart, saves the chart object to m_MemoryStream and zeroes the data. UpdateData_Real
 * depends on that saved stream: it restores the chart from it, refills MyXData, MyYData and
 * MyZData, pushes them through Api.PEvset, rescales Y and saves the stream again for the next
 * update. MaxYCoordinate chooses between fixed min-max and minimum-only Y scaling.
 */
namespace RaldaVan
{
    using System;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;
    using CalvaTro;

	/// <summary>
	/// Summary description for WifiGauge_ChannelSpectrogram2.
	/// </summary>
	public class WifiGauge_ChannelSpectrogram2 : RaldaVan.BasicChannelSpectrogram
	{
        /// <summary>
        /// Property identifiers handed to Api.PEvset in UpdateData_Real, one per mesh array, each
        /// passed unchanged with the matching MyXData, MyYData or MyZData buffer.
        /// </summary>
        private const int Load3DQuadMeshXData = 2135;
        private const int Load3DQuadMeshYData = 2140;
        private const int Load3DQuadMeshZData = 2900;


        /// <summary>
        /// WifiGauge_ChannelSpectrogram2
        /// </summary>
        public WifiGauge_ChannelSpectrogram2() : base()
        {
            // 3DMesh Title and Subtitle formatting on the main user interface....
            PeString.MainTitle = BRAVATIX_ChartTitle = "Channel Spectrogram View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "Ping Throughput in Mbps";
            BRAVATIX_YAxisLabel = "Ping Throughput (Mbps)";
            // One subset per device and one data point per sweep, so each subset's block in the
            // mesh arrays spans MAX_SWEEPS slots.
            BRAVATIX_NSubsets = DataGlobals.MAX_WIFIGAUGE_DEVICES;
            BRAVATIX_NDataPoints = MyPe3do.MAX_SWEEPS;

            double dLocalMinYCoordinate = 0;
            // A maximum of -1 is not positive, so the MaxYCoordinate setter picks minimum-only
            // scaling with the minimum pinned at 0; MinYCoordinate is assigned first because the
            // setter reads it.
            double dLocalMaxYCoordinate = -1;

            MinYCoordinate = dLocalMinYCoordinate;
            MaxYCoordinate = dLocalMaxYCoordinate;

            // CreateChart must run before any UpdateData_Real, since it saves the m_MemoryStream
            // that the update restores from; without it the update returns false.
            CreateChart();
        }// WifiGauge_ChannelSpectrogram2()


        /// <summary>
        /// Applies only properties that carry a real value: ChartingMode.NoChange, strings equal to
        /// DEFAULT_EMPTY (compared ignoring case) and PROP_NOT_SPECIFIED_INTEGER all leave the
        /// current setting alone. The chart is rebuilt at the end in every case, which also
        /// re-saves the stream and zeroes the data.
        /// </summary>
        virtual public void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            if (!props.PropZAxisLabel.Equals(CalvaTro.DataGlobals.DEFAULT_EMPTY, System.StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ZAxisLabel = props.PropZAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
                // Labels are rebuilt only for the two known counts, and any other count keeps the
                // previous labels. For MAX_WIFIGAUGE_DEVICES they read 1, 2, 3 and so on; for
                // MAX_EAGLE5x_CHANNELS label i is entry i of s_aiAvailabelChannels_5x.
                if (BRAVATIX_NSubsets == DataGlobals.MAX_WIFIGAUGE_DEVICES)
                {
                    SubsetLabels.Clear();
                    for (int i = 0; i < BRAVATIX_NSubsets; i++)
                    {
                        SubsetLabels.Add(((int)(i + 1)).ToString());
                    }

                }
                else
                {
                    if (BRAVATIX_NSubsets == DataGlobals.MAX_EAGLE5x_CHANNELS)
                    {
                        SubsetLabels.Clear();
                        for (int i = 0; i < BRAVATIX_NSubsets; i++)
                        {
                            SubsetLabels.Add(s_aiAvailabelChannels_5x[i].ToString());
                        }

                    }
                }
            }

            CreateChart();

        }// Recreate(...)




        /// <summary>
        /// Label table read by subset index in Recreate; it holds 19 entries.
        /// </summary>
        static int[] s_aiAvailabelChannels_5x = 
        {
            36,40,44,48,52,56,60,64,
            100,104,108,112,116,120,124,128,132,136,140,
        };




        // MaxYCoordinate
        public override double MaxYCoordinate
        {
            get
            {
                return m_dMaxYCoordinate;
            }
            set
            {
                m_dMaxYCoordinate = value;
                // Example: a value of 50 fixes the axis to MinYCoordinate through 50, while 0 or
                // the constructor's -1 fixes only the minimum and lets the top follow the data.
                // Each assignment commits properties at once.
                if (m_dMaxYCoordinate > 0) 
                {
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate);
                }
                else
                {
                    pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate);
                }
                PeGrid.Option.CustomGridNumbersY = true;
                CommitProperties();
            }
        }// MaxYCoordinate


        public override bool UpdateData_Real()
        {
            // Returns false without touching the chart when there is no sample queue, when the
            // control is disposed or when no stream has been saved yet; any exception below also
            // yields false.
            if (CircQData == null)
            {
                return false;
            }
            try
            {
                if (base.IsDisposed == true)
                {
                    return false;
                }
                if (m_MemoryStream != null)
                {
                    // Restores the chart object saved by CreateChart or by the previous update
                    // before the new mesh data is loaded.
                    PeFunction.LoadObjectFromStream(m_MemoryStream);
                    m_MemoryStream.Flush();
                }
                else
                {
                    return false;
                }

                PeUserInterface.Scrollbar.ViewingHeight = ViewingHeight;
                PeUserInterface.Scrollbar.DegreeOfRotation = DegreeOfRotation;
                PeUserInterface.Scrollbar.HorzScrollBar = true;
                PeUserInterface.Scrollbar.VertScrollBar = true;

                // Scratch row for one sweep, sized for MAX_EAGLE_DBX_CHANNELS values; each sweep's
                // float array is copied into it, and entry iSubset supplies that subset's Y value.
                float[] aubAvaialbeChannel = new float[DataGlobals.MAX_EAGLE_DBX_CHANNELS];
                object[] oSamples = CircQData.GetSamplesInOrder();

                if (oSamples[0] != null)
                    ((float[])oSamples[0]).CopyTo(aubAvaialbeChannel, 0);

                float fMaxTrans = 0;

                for (int iSweep = 0; iSweep < MyPe3do.MAX_SWEEPS; iSweep++)
                {
                    // The queue may hold fewer than MAX_SWEEPS samples; the loop stops at the
                    // first empty one, and slots for later sweeps keep whatever the arrays already
                    // held.
                    if (oSamples[iSweep] == null)
                    {
                        break;
                    }
                    ((float[])oSamples[iSweep]).CopyTo(aubAvaialbeChannel, 0);
                    for (int iSubset = 0; iSubset < PeData.Subsets; iSubset++)
                    {
                        int iMJ = (MyPe3do.MAX_SWEEPS - 1) - iSweep; // Flip the sweep order so the newest sweep comes first

                        // Each subset owns a contiguous block of MAX_SWEEPS slots. Example with
                        // MAX_SWEEPS of 50: subset 2, sweep 0 gives iMJ 49 and slot 2*50+49 = 149
                        // with X value 1, so the sample at queue index 0 sits at the end of its
                        // block.
                        MyXData[(iSubset * MyPe3do.MAX_SWEEPS + iMJ)] = (iSweep + 1);
                        MyZData[(iSubset * MyPe3do.MAX_SWEEPS + iMJ)] = (iSubset + 1);

                        // Make adjustments to data to accommodate the way the Gauge data is itemized...
                        MyYData[(iSubset * MyPe3do.MAX_SWEEPS + iMJ)] = (float)aubAvaialbeChannel[iSubset]; // already in RxBps 
                        MyYData[(iSubset * MyPe3do.MAX_SWEEPS + iMJ)] *= 8; // convert to bits
                        MyYData[(iSubset * MyPe3do.MAX_SWEEPS + iMJ)] /= DataGlobals.TRANS_CONVERT_Mbps;
                        // fMaxTrans tracks the largest converted value across every subset and
                        // sweep loaded and sets the Y maximum below.
                        if (MyYData[(iSubset * MyPe3do.MAX_SWEEPS + iMJ)] > fMaxTrans)
                        {
                            fMaxTrans = MyYData[(iSubset * MyPe3do.MAX_SWEEPS + iMJ)];
                        }

                    }// for (iSubset...
                }//for (iSweep...

                // The count is Subsets*Points, so PeData.Points has to equal MAX_SWEEPS for the
                // buffers filled above to line up with what is loaded.
                Api.PEvset(PeSpecial.HObject, Load3DQuadMeshXData, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, Load3DQuadMeshYData, MyYData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, Load3DQuadMeshZData, MyZData, PeData.Subsets * PeData.Points);

                PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                PeGrid.Configure.ManualMinY = 0;
                // Example: a peak of 30 gives (30+10)/10 = 4, so the top of the axis is four times
                // OptimalPingRateMBPS; a peak of 0 gives exactly OptimalPingRateMBPS.
                float fMaxYNice = (fMaxTrans + 10) / 10;
                PeGrid.Configure.ManualMaxY = (DataGlobals.OptimalPingRateMBPS) * fMaxYNice;

                PeGrid.Option.CustomGridNumbersX = true;
                PeGrid.Option.CustomGridNumbersY = true;

                // Saves the updated chart so the next call restores it; a failure in
                // ReinitializeResetImage is only logged, and the method still returns true.
                m_MemoryStream = PeFunction.SaveObjectToStream();
                try
                {
                    PeFunction.ReinitializeResetImage();
                }
                catch (Exception e)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(e.Message.ToString());
                } 
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            return true;
        }// UpdateData_Real ()




        /// <summary>
        /// CreateChart
        /// </summary>
        public void CreateChart()
        {
            if (base.IsDisposed == true)
            {
                return;
            }
            // The chart is saved to m_MemoryStream after the common setup but before
            // UpdateData_Zero(0) runs, so the stream later restored by UpdateData_Real holds the
            // configuration from before the zeroing.
            CreateChartCommon_I();


            m_MemoryStream = PeFunction.SaveObjectToStream();
            UpdateData_Zero(0);
            try
            {
                PeFunction.ReinitializeResetImage();
            }
            catch (Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
            } 
        }// CreateChart()

	}
}
