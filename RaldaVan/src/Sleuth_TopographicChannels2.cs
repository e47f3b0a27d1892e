/*
 * Plots WiFi channel strength as a topographic grid whose rows are signal-strength bins and whose
 * columns are channels. UpdateData_Real sums the raw per-bin strengths into each channel and
 * scales each sum to a row index. It then adds to a hit counter in m_aiTopoData for that row and
 * channel and draws every counted cell as a colored horizontal block. CreateChart sizes the X axis
 * from the same block width and relabels the channels, so the blocks and labels share one layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
{
    public class Sleuth_TopographicChannels2 : BasicTopographicChannels
    {
        public Sleuth_TopographicChannels2()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle = "Topographic Channel View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";

            BRAVATIX_XAxisLabel = "Channel";

            BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

            BRAVATIX_NDataPoints = DataGlobals.FullPointsPerScan;

            CreateChart();
        }

        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }

            {
                if ((props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false))
                {
                    BRAVATIX_ChartTitle = props.PropChartTitle;
                }
                if ((props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false))
                {
                    BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
                }
                if ((props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false))
                {
                    BRAVATIX_XAxisLabel = props.PropXAxisLabel;
                }
                if ((props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase) == false))
                {
                    BRAVATIX_YAxisLabel = props.PropYAxisLabel;
                }
            }

            if ((int)props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = (int)props.PropNDataPoints;
            }
            // This number definitely changes with ThisChartingMode change 
            if ((int)props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = (int)props.PropNSubsets;
            }

            CreateChart();
        }

        /// <summary>
        /// Sums the signal strengths per WiFi channel and plots them into the topographic grid.
        /// </summary>
        /// <returns></returns>
        public override bool UpdateData_Real()
        {
            try
            {
                if (this.IsDisposed == true)
                {
                    return false;
                }

                // Take data from DataGlobals.RawSignalStrengths and feed them into GigaSoft subsets.

                //
                // Topo Map, where the subsets are the signal strength bins
                //
                float[] afY = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                // Reused for each bin as a flag array. Helpers.BinToWifiChannels leaves a nonzero
                // entry for each channel the bin falls in, so one bin can add to several
                // overlapping channels.
                int[] aiWifiChannel = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                System.Array.Clear(afY, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                System.Array.Clear(aiWifiChannel, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                int f;
                float end_ss;

                for (int x = 0; x < DataGlobals.FullPointsPerScan; x++)
                {
                    // Cleared for every bin so that flags from the previous bin do not carry into
                    // this one.
                    System.Array.Clear(aiWifiChannel, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                    if (Helpers.BinToWifiChannels(x, ref aiWifiChannel) > 0)
                    {
                        for (int channel = 0; channel < IsmBand.COUNT_WIFICHANNELS_24X_5X; channel++)
                        {
                            if (aiWifiChannel[channel] != 0)
                            {
                                afY[channel] += DataGlobals.RawSignalStrengths[x];
                            }
                        }
                    }
                }

                end_ss = 18.0f;

                // Average by number of samples
                for (int channel = 0; channel < IsmBand.COUNT_WIFICHANNELS_24X_5X; channel++)
                {
                    // The sum is divided by a fixed 18 whatever the number of bins counted for the
                    // channel. For example, bins summing to 900 give 50.
                    afY[channel] /= Convert.ToSingle(end_ss);
                }

                for (int channel = 0; channel < IsmBand.COUNT_WIFICHANNELS_24X_5X; channel++)
                {
                    // Truncated to a row index. Only rows below 200 are counted, and each hit adds
                    // 12 to the cell, so the counts build up over repeated updates before
                    // UpdateColorRankings_I fills m_aiTopoColorRanking from them.
                    f = (int)afY[channel];
                    if (f < 200)
                    {
                        m_aiTopoData[f, channel] += 12;
                    }
                }

                UpdateColorRankings_I();

                int nHiLight;

                // Each channel gets an equal share of the plot points, and one point of that share
                // is left as a gap, so nBlock points are filled per channel. For example, 400
                // points over 40 channels gives 10 per channel and an nBlock of 9. Channel 2 then
                // fills x 20 to 28, which the nHiLight shift moves to 24 to 32.
                int datapoints_per_wifichannel = PeData.Points / IsmBand.COUNT_WIFICHANNELS_24X_5X;
                int yellow = 1;
                int nBlock = datapoints_per_wifichannel - yellow;

                nHiLight = 4;

                for (int i = 0; i < PeData.Subsets; i++)
                {
                    for (int j = 0; j < PeData.Points; j++)
                    {
                        // Cells that were never hit are skipped, and their points are left as they
                        // were.
                        if (m_aiTopoData[i, j] >= 1)
                        {
                            for (int z = 0; z < nBlock; z++)
                            {
                                int iXCoordinate = (j * (nBlock + yellow)) + z;
                                // Stops a block that would run past the last point after the shift
                                // by nHiLight, so the last channels may be cut short.
                                if (iXCoordinate + nHiLight >= PeData.Points)
                                {
                                    break;
                                }
                                MyYData[(i * PeData.Points) + (iXCoordinate + nHiLight)] = i;

                                // Ranks above 11 fall back to color table entry 0.
                                int nColorIndex = m_aiTopoColorRanking[i, j];
                                if (nColorIndex > 11)
                                {
                                    nColorIndex = 0;
                                }
                                PeColor.PointColors[i, iXCoordinate + nHiLight] = m_aoColorTable[nColorIndex];
                            }
                        }
                    }
                }

                // Only the Y array is sent here. The point colors were set directly through
                // PeColor above.
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.YDataEvery, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return (true);
        }

        /// <summary>
        /// Writes one white label per channel, with the text "1" to iNChannels, at Y -8. The first
        /// label sits 7.137% into the X range, and the labels are spaced by
        /// range/(iNChannels*1.0475). For example, an X range of 0 to 1000 with 10 channels puts
        /// labels at 71, 166, 261 and so on.
        /// </summary>
        public override void DrawChannelAnnotations(int iNChannels)
        {
            double ManualMinimumY = PeGrid.Configure.ManualMinY;
            double ManualMaximumY = PeGrid.Configure.ManualMaxY;
            double ManualMinimumX = PeGrid.Configure.ManualMinX;
            double ManualMaximumX = PeGrid.Configure.ManualMaxX;

            PeFont.GraphAnnotationTextSize = 100;

            int xStart = (int)(ManualMinimumX + ((ManualMaximumX - ManualMinimumX) * 0.07137));
            int xOffset = (int)((ManualMaximumX - ManualMinimumX) / (iNChannels * 1.0475));

            for (int i = 0; i < iNChannels; i++)
            {
                PeAnnotation.Graph.X[i] = xStart + (i * xOffset);
                PeAnnotation.Graph.Y[i] = -6 - 2;
                PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);

                PeAnnotation.Graph.Color[i] = Color.FromArgb(255, 255, 255);
                PeAnnotation.Graph.Text[i] = (i + 1).ToString();
            }
        }

        public void CreateChart()
        {
            if (this.IsDisposed == true)
            {
                return;
            }

            CreateChartCommon_I();

            int DatapointsPerWifichannel = 1;
            // n_blocks equals nBlock in UpdateData_Real, so the axis width
            // (COUNT_WIFICHANNELS_24X_5X + 1) * n_blocks comes from the same block size. With 400
            // points and 40 channels, n_blocks is 9 and the axis runs from 0 to 369.
            int n_blocks = PeData.Points / IsmBand.COUNT_WIFICHANNELS_24X_5X - DatapointsPerWifichannel;


            int nWidth = (IsmBand.COUNT_WIFICHANNELS_24X_5X + 1) * n_blocks;
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, nWidth);



            // Clears the earlier label text first, so that no labels from a previous layout remain
            // when the labels are redrawn.
            for (int i = 0; i < IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
            {
                PeAnnotation.Graph.Text[i] = "";
            }

            DrawChannelAnnotations(IsmBand.COUNT_WIFICHANNELS_24X_5X);

            // Hack. Chart would not update after primary change until nxt update
            UpdateData_Zero();
        }
    }
}
