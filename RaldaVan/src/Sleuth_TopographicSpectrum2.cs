/*
 * Plots a topographic spectrum in which each column is a scan point and each row is a raw
 * signal-strength value. UpdateData_Real adds a hit to m_aiTopoData at the row given by each
 * point's strength and reranks the colors. It then places every hit cell at its frequency on X and
 * its row on Y, colored by rank, and draws the WiFi channel lines again. ShowChannelLines draws
 * those lines on demand and commits them at once, so they can be shown or hidden without waiting
 * for data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
{
    public class Sleuth_TopographicSpectrum2 : BasicTopographicSpectrum
    {
        public Sleuth_TopographicSpectrum2()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle = "Topographic Spectrum View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";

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
        /// Draws white WiFi channel lines whose visibility follows IsChannelLinesVisible.
        /// CommitProperties then applies them immediately.
        /// </summary>
        public void ShowChannelLines()
        {
            Annotations anno = new Annotations(this);
            anno.DrawChannelLines(AnnotationId.WifiChannelLines_Base, Color.FromArgb(255, 255, 255), 38, IsChannelLinesVisible, 1.00f);
            CommitProperties();
        }



        public override bool UpdateData_Real()
        {
            try
            {
                if (this.IsDisposed == true)
                {
                    return false;
                }

                // Take data from DataGlobals.RawSignalStrengths and feed them into GigaSoft subsets.

                double XAxisStartBase0 = PeGrid.Configure.ManualMinX;
                // X step per point across the manual X range. With dTempOffset subtracted below,
                // point j lands at about CalibStartFreq + 1,000,000 + j * dMultiplier, whatever
                // ManualMinX is. For example, a range of 100,000,000 over 1,000 points gives steps
                // of 100,000.
                double dMultiplier = (PeGrid.Configure.ManualMaxX - XAxisStartBase0) / PeData.Points;

                double dTempOffset = PeGrid.Configure.ManualMinX - (DataGlobals.CalibStartFreq + 1000000L);
                
                for (int j = 0; j < PeData.Points; j++)
                {
                    // The raw strength is used directly as the row index, and values of 200 or
                    // more are dropped. Each hit adds 12, and this method never clears the counts,
                    // so they grow across successive updates.
                    int ss_value = DataGlobals.RawSignalStrengths[j];
                    if (ss_value < 200)
                    {
                        m_aiTopoData[ss_value, j] += 12;
                    }
                }

                UpdateColorRankings_I();

                //
                // And now exercise the transform
                //
                for (int i = 0; i < PeData.Subsets; i++)
                {
                    for (int j = 0; j < PeData.Points; j++)
                    {
                        // Only cells with at least one hit get a position and color. The rest keep
                        // whatever the arrays held.
                        if (m_aiTopoData[i, j] >= 1)
                        {
                            MyXData[(i * PeData.Points) + j] = Convert.ToSingle(XAxisStartBase0 + (dMultiplier * j)) - Convert.ToSingle(dTempOffset);
                            MyYData[(i * PeData.Points) + j] = i;

                            // Ranks above 11 fall back to color table entry 0.
                            int nColorIndex = m_aiTopoColorRanking[i, j];
                            if (nColorIndex > 11)
                            {
                                nColorIndex = 0;
                            }

                            PeColor.PointColors[i, j] = m_aoColorTable[nColorIndex];
                        }
                    }
                }

                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.YDataEvery, MyYData, PeData.Subsets * PeData.Points);

                // Channel lines are drawn again on every update, with the same settings as
                // ShowChannelLines but without its CommitProperties call.
                Annotations anno = new Annotations(this);
                anno.DrawChannelLines(AnnotationId.WifiChannelLines_Base, Color.FromArgb(255, 255, 255), 38, IsChannelLinesVisible, 1.00f);
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return (true);
        }

        public void CreateChart()
        {
            if (this.IsDisposed == true)
            {
                return;
            }

            CreateChartCommon_I();

            // Hack. Chart would not update after primary change until nxt update
            UpdateData_Zero();
        }
    }
}
