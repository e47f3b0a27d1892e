using System;
using System.Collections;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Charts;
using ControlsBRAVATIX;
using Gigasoft.ProEssentials;
using PelmeTec;
using RaldaVan;
using Xunit;

namespace Scanner.Tests
{
    public class AppChartTests
    {
        private static int[] PerChannel(Func<int, int> fValue)
        {
            int[] ai = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];
            for (int i = 0; i < ai.Length; i++)
            {
                ai[i] = fValue(i);
            }
            return ai;
        }

        // A window, with the main window's UI context that the charts post their redraws to
        private static Form NewForm()
        {
            if (DataGlobals.OurMainUiContext == null)
            {
                DataGlobals.OurMainUiContext = new WindowsFormsSynchronizationContext();
            }
            return new Form();
        }

        private static T Shown<T>(Form oForm, T oChart) where T : Control
        {
            oForm.Controls.Add(oChart);
            return oChart;
        }

        private static BssidInfo Ap(string strSsid, string strBssid, string strChannel, string strdBm)
        {
            return new BssidInfo { Ssid = strSsid, Bssid = strBssid, Channel = strChannel, Signal_dBm = strdBm, IsActive = "YES" };
        }

        [Fact]
        public void Eagle24x_DifferentialChannels_SnapshotCurrentAndChange_5GHzLabels()
        {
            DataGlobals oGlobals = DataGlobals.Instance;
            int iN = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            ScanResults oCharts = new ScanResults();
            oCharts.AddScan(PerChannel(i => 10 + i), iN);
            oCharts.AddScan(PerChannel(i => 40 + 2 * i), iN);
            ScanResults oSnapshot = new ScanResults();
            oSnapshot.AddScan(PerChannel(i => 50), iN);
            DataGlobals.EagleScanResults_Charts = oCharts;
            DataGlobals.EagleScanResults_Snapshot = oSnapshot;
            RadioMode eOldMode = DataGlobals.CurrentRadioMode;
            try
            {
                using (Form oForm = NewForm())
                {
                    Eagle24x_DifferentialChannels2 oChart = Shown(oForm, new Eagle24x_DifferentialChannels2());
                    Assert.True(oChart.UpdateData_Real());
                    foreach (int i in new[] { 0, 6, 12 })
                    {
                        Assert.Equal(50f, oChart.PeData.Y[0, i]);
                        Assert.Equal(40f + 2 * i, oChart.PeData.Y[1, i]);
                        Assert.Equal(2f * i - 10, oChart.PeData.Y[2, i]);
                    }

                    // 5 GHz radio: the spectrogram's channels are labelled with the 5 GHz channel numbers
                    Eagle24x_ChannelSpectrogram2 oSpectrogram = Shown(oForm, new Eagle24x_ChannelSpectrogram2());
                    DataGlobals.CurrentRadioMode = RadioMode.Radio5x;
                    oSpectrogram.Recreate(new InitialProperties { PropNSubsets = iN });
                    Assert.Equal("36", oSpectrogram.PeString.SubsetLabels[0]);
                    Assert.Equal("64", oSpectrogram.PeString.SubsetLabels[7]);
                }
            }
            finally
            {
                DataGlobals.CurrentRadioMode = eOldMode;
            }
        }

        [Fact]
        public void WifiGauge_HiLoClose_LowHighAverageInMbpsPerDevice()
        {
            DataGlobals oGlobals = DataGlobals.Instance;
            PingResults oPings = new PingResults();
            oPings.AddSample(new[] { 80000, 40000, 60000, 0, 20000 }, null, null, null);
            oPings.AddSample(new[] { 40000, 20000, 100000, 0, 10000 }, null, null, null);
            DataGlobals.GaugePingResults_Charts = oPings;
            using (Form oForm = NewForm())
            {
                WifiGauge_HiLoClose oChart = Shown(oForm, new WifiGauge_HiLoClose());
                Assert.True(oChart.UpdateData_Real());
                // bytes/s * 8 / 1e6; a device without throughput is raised to 1 byte/s
                Assert.Equal(0.32, oChart.PeData.Y[0, 0], 5);
                Assert.Equal(0.64, oChart.PeData.Y[1, 0], 5);
                Assert.Equal(0.48, oChart.PeData.Y[2, 0], 5);
                Assert.Equal(0.8, oChart.PeData.Y[1, 2], 5);
                Assert.Equal(8e-6, oChart.PeData.Y[0, 3], 8);
            }
        }

        [Fact]
        public void Profiler24x_HiLoClose_BucketStatisticsClampedTo1To100()
        {
            DataGlobals oGlobals = DataGlobals.Instance;
            BrizoBucketResults oBuckets = new BrizoBucketResults();
            oBuckets.AddScan(PerChannel(i => 10 * i), IsmBand.COUNT_WIFICHANNELS_24X_5X);
            oBuckets.AddScan(PerChannel(i => 100 - 5 * i), IsmBand.COUNT_WIFICHANNELS_24X_5X);
            DataGlobals.BrizoBucketResults_Charts = oBuckets;
            using (Form oForm = NewForm())
            {
                Profiler24x_HiLoClose oChart = Shown(oForm, new Profiler24x_HiLoClose());
                Assert.True(oChart.UpdateData_Real());
                Assert.Equal(new float[] { 1, 100, 50 }, new[] { oChart.PeData.Y[0, 0], oChart.PeData.Y[1, 0], oChart.PeData.Y[2, 0] });
                Assert.Equal(new float[] { 40, 80, 60 }, new[] { oChart.PeData.Y[0, 4], oChart.PeData.Y[1, 4], oChart.PeData.Y[2, 4] });
                Assert.Equal(new float[] { 40, 100, 80 }, new[] { oChart.PeData.Y[0, 12], oChart.PeData.Y[1, 12], oChart.PeData.Y[2, 12] });
            }
        }

        [Fact]
        public void ChannelProfiler_ChannelTimecourse_AppendsEachBucketScan()
        {
            DataGlobals oGlobals = DataGlobals.Instance;
            BrizoBucketResults oBuckets = new BrizoBucketResults();
            DataGlobals.BrizoBucketResults_Charts = oBuckets;
            using (Form oForm = NewForm())
            {
                ChannelProfiler_ChannelTimecourse2 oChart = Shown(oForm, new ChannelProfiler_ChannelTimecourse2());
                oBuckets.AddScan(PerChannel(i => 20 + i), IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Assert.True(oChart.UpdateData_Real());
                oBuckets.AddScan(PerChannel(i => 70 - i), IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Assert.True(oChart.UpdateData_Real());
                int iLast = oChart.PeData.Points - 1;
                Assert.Equal(new float[] { 20, 70 }, new[] { oChart.PeData.Y[0, iLast - 1], oChart.PeData.Y[0, iLast] });
                Assert.Equal(new float[] { 32, 58 }, new[] { oChart.PeData.Y[12, iLast - 1], oChart.PeData.Y[12, iLast] });
            }
        }

        [Fact]
        public void NetStress_DataStreamTimecourse_AppendsStreamRatesInChosenUnits()
        {
            DataStreamResults_ThreadSafe oStreams = new DataStreamResults_ThreadSafe(DataGlobals.MAX_DATA_STREAMS);
            float[] afKBps = new float[DataGlobals.MAX_DATA_STREAMS];
            afKBps[0] = 128;
            afKBps[2] = 1.5f;
            oStreams.AddSample(afKBps);
            using (Form oForm = NewForm())
            {
                NetStress_DataStreamTimecourse2 oChart = Shown(oForm, new NetStress_DataStreamTimecourse2());
                oChart.CurrentDisplayUnits = DisplayUnits.Kbps;
                Assert.True(oChart.UpdateData_Real(oStreams));
                int iLast = oChart.PeData.Points - 1;
                Assert.Equal(1024f, oChart.PeData.Y[0, iLast]);
                Assert.Equal(12f, oChart.PeData.Y[2, iLast]);
                Assert.Equal(0.001f, oChart.PeData.Y[1, iLast]);   // a 0 rate is drawn as 0.001
            }
        }

        [Fact]
        public void WifiSurveyor_ChannelTimecourse_AppendsChannelMaxima()
        {
            IsmBand oBand = IsmBand.Instance;
            oBand.CurrentIsmMode = IsmMode.ISM_24X;
            int[] aiOldMaxima = IsmBand.ChannelMaxima;
            int[] aiMaxima = new int[200];
            for (int i = 0; i < aiMaxima.Length; i++)
            {
                aiMaxima[i] = -115;
            }
            aiMaxima[1] = -60;
            aiMaxima[13] = -48;
            try
            {
                using (Form oForm = NewForm())
                {
                    ChannelTimecourse_WifiSurveyor oChart = Shown(oForm, new ChannelTimecourse_WifiSurveyor());
                    IsmBand.ChannelMaxima = aiMaxima;
                    Assert.True(oChart.UpdateData_Real());
                    IsmBand.ChannelMaxima = aiOldMaxima;
                    int iLast = oChart.PeData.Points - 1;
                    Assert.Equal(-60f, oChart.PeData.Y[0, iLast]);      // channel 1
                    Assert.Equal(-48f, oChart.PeData.Y[12, iLast]);     // channel 13
                    Assert.Equal(-115f, oChart.PeData.Y[6, iLast]);
                }
            }
            finally
            {
                IsmBand.ChannelMaxima = aiOldMaxima;
            }
        }

        [Fact]
        public void Playback_ChannelHeatmap_OneRowPerRecordedScan()
        {
            ArrayList aoScans = new ArrayList();
            aoScans.Add(PerChannel(i => i == 1 ? 200 : 30));
            aoScans.Add(PerChannel(i => 40));
            aoScans.Add(PerChannel(i => 50 + i));
            Playback.ListOfCurrentScans = aoScans;
            Playback.FirstScanHeatMap = 0;
            Playback.LastScanHeatMap = aoScans.Count;
            using (Form oForm = NewForm())
            {
                Playback_ChannelHeatmap oChart = Shown(oForm, new Playback_ChannelHeatmap(ChartingMode.SpecialTwoD));
                oChart.LineHistoryTracker = Shown(oForm, new SimpleLine());
                Assert.True(oChart.UpdateData_Real());
                // each channel fills POINTS_PER_CHANNEL columns, the first of them 0 as a separator
                int iPerChannel = oChart.PeData.Points / (IsmBand.COUNT_WIFICHANNELS_24X_5X + 1);
                Assert.Equal(0f, oChart.PeData.Z[0, iPerChannel]);
                Assert.Equal(200f, oChart.PeData.Z[0, iPerChannel + 1]);
                Assert.Equal(30f, oChart.PeData.Z[0, 2]);
                Assert.Equal(40f, oChart.PeData.Z[1, 5 * iPerChannel + 2]);
                Assert.Equal(62f, oChart.PeData.Z[2, 12 * iPerChannel + 3]);
                Assert.Equal(3f, oChart.PeData.Y[2, 0]);            // scan number
            }
        }

        [Fact]
        public void Scanner_DifferentialBssids_SnapshotCurrentAndDifferenceOfCheckedAps()
        {
            using (Form oForm = NewForm())
            {
                SurveyGridCtrl oGrid = Shown(oForm, new SurveyGridCtrl());
                Scanner_DifferentialBssids oChart = Shown(oForm, new Scanner_DifferentialBssids());
                ArrayList aoFirst = new ArrayList { Ap("Alpha", "02:00:00:00:01:0A", "1", "-55"), Ap("Bravo", "02:00:00:00:01:0B", "6", "-70") };
                oGrid.UpdateDataView(aoFirst);
                oChart.UpdateSnapshotBssidInfos = true;
                Assert.True(oChart.UpdateData_Real(oGrid, aoFirst));

                ArrayList aoSecond = new ArrayList { Ap("Alpha", "02:00:00:00:01:0A", "1", "-65"), Ap("Bravo", "02:00:00:00:01:0B", "6", "-60") };
                oGrid.UpdateDataView(aoSecond);
                Assert.True(oChart.UpdateData_Real(oGrid, aoSecond));

                Assert.Equal("Alpha", oChart.PeString.PointLabels[0]);
                // percent = 2 * (dBm + 100): snapshot, current, current - snapshot
                Assert.Equal(new float[] { 90, 70, -20 }, new[] { oChart.PeData.Y[0, 0], oChart.PeData.Y[1, 0], oChart.PeData.Y[2, 0] });
                Assert.Equal(new float[] { 60, 80, 20 }, new[] { oChart.PeData.Y[0, 1], oChart.PeData.Y[1, 1], oChart.PeData.Y[2, 1] });
            }
        }

        [Fact]
        public void Sleuth_DifferentialSpectrum_AndPiechart_ReadTheSignalStrengths()
        {
            DataGlobals oGlobals = DataGlobals.Instance;
            using (Form oForm = NewForm())
            {
                Sleuth_DifferentialSpectrum2 oSpectrum = Shown(oForm, new Sleuth_DifferentialSpectrum2());
                for (int i = 0; i < 3; i++)
                {
                    DataGlobals.RawSignalStrengths[i] = 100 + i;
                    DataGlobals.SnapshotSignalStrengths[i] = 80 + i;
                    DataGlobals.DeltaSignalStrengths[i] = 20;
                }
                Assert.True(oSpectrum.UpdateData_Real());
                // subsets Snapshot, Current, Differential
                Assert.Equal(new float[] { 81, 101, 20 }, new[] { oSpectrum.PeData.Y[0, 1], oSpectrum.PeData.Y[1, 1], oSpectrum.PeData.Y[2, 1] });

                // slice "Ch_n" shows channel n (the strengths are indexed by channel number)
                int[] aiOldPie = IsmBand.ChannelPiechartSignalStrengths;
                int[] aiPie = new int[200];
                aiPie[0] = 99;
                aiPie[1] = 45;
                aiPie[13] = 7;
                Sleuth_Piechart2 oPie = Shown(oForm, new Sleuth_Piechart2());
                try
                {
                    IsmBand.ChannelPiechartSignalStrengths = aiPie;
                    Assert.True(oPie.UpdateData_Real());
                }
                finally
                {
                    IsmBand.ChannelPiechartSignalStrengths = aiOldPie;
                }
                Assert.Equal(45f, oPie.PeData.X[0, 0]);
                Assert.Equal(7f, oPie.PeData.X[0, 12]);
            }
        }
    }
}
