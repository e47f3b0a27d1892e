/*
 * Plots a selectable spectrum in which only frequency bins belonging to checked Wi-Fi channels
 * show their measured values, and other bins are pinned to a floor of 2. Three subsets share the
 * chart arrays. Subset 0 is a shadow of the previous best-values trace, offset in X by
 * TraceOffset, subset 1 holds maxima, and subset 2 holds the current best values.
 * UpdateData_BestVals and UpdateData_Maxima each fill their slice of MyXData and MyYData, then
 * send the whole arrays to the chart.
 */
using System;
using System.Drawing;
using ControlsBRAVATIX;
using Gigasoft.ProEssentials;
using System.Diagnostics;
using CalvaTro;

namespace RaldaVan
{
    public class Sleuth_SelectSpectrum2 : BasicFullSpectrum
    {
        private const int PEP_faXDATA = 2135;
        private const int PEP_faYDATA = 2140;

        public Sleuth_SelectSpectrum2()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle = "Selectable Spectrum Trace View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";

            // The point count comes from DataGlobals.FullPointsPerScan, the same count
            // UpdateData_BestVals loops over.
            BRAVATIX_NDataPoints = DataGlobals.FullPointsPerScan;
            CreateChart();
        }

        /// <summary>
        /// Each property is applied only when it differs from its not-specified marker, and
        /// CreateChart then always runs.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            // Only assign if not set properly
            if(props.PropChartingMode != ChartingMode.NoChange ) { ThisChartingMode = props.PropChartingMode;}
            if (! props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            if( props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER )
            {
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }
            CreateChart();
        }

        #region "Update data routines"

        /// <summary>
        /// BinToWifiChannels marks every channel covering the bin with a non-zero entry and returns
        /// how many it marked. The bin counts as checked if any marked channel is set in
        /// DataGlobals.CheckedChannels, and a bin covered by no channel returns false.
        /// </summary>
        bool DoesPointBelongToCheckedChannel_I(int iWhichPt)
        {
            int[] ActiveChannels = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];
            Array.Clear(ActiveChannels, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);

            int CountActiveChannels = Helpers.BinToWifiChannels(iWhichPt, ref ActiveChannels);
            if (CountActiveChannels > 0)
            {
                for (int i = 0; i < IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
                {
                    if (ActiveChannels[i] != 0)
                    {
                        if (DataGlobals.CheckedChannels[i] == true)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// This mirrors the check above and returns true if any channel covering the bin is
        /// unchecked. A bin shared by a checked and an unchecked channel therefore satisfies both
        /// checks.
        /// </summary>
        bool DoesPointBelongToUncheckedChannel_I(int iWhichPt)
        {
            int[] ActiveChannels = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];
            Array.Clear(ActiveChannels, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);

            int CountActiveChannels = Helpers.BinToWifiChannels(iWhichPt, ref ActiveChannels);
            if (CountActiveChannels > 0)
            {
                for (int i = 0; i < IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
                {
                    if (ActiveChannels[i] != 0)
                    {
                        if (DataGlobals.CheckedChannels[i] == false)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        public bool UpdateData_BestVals(
            float[] afScannedFrequencies, 
            int[] aiBestVals
            )
        {
            try
            {
                if (IsDisposed)
                {
                    return false;
                }
                UpdateData_HideTrace(2);

                // The loop runs over FullPointsPerScan, so both input arrays and ShadowValues must
                // hold at least that many entries.
                for (int i = 0; i < DataGlobals.FullPointsPerScan; i++)
                {
                    // Subset k starts at k × PeData.Points, so with 1000 points the best values go
                    // to indexes 2000 to 2999.
                    MyXData[2 * PeData.Points + i] = (float)afScannedFrequencies[i];
                    if (DoesPointBelongToCheckedChannel_I(i))
                    {
                        MyYData[2 * PeData.Points + i] = (float)aiBestVals[i];
                    }
                    else
                    {
                        MyYData[2 * PeData.Points + i] = 2f;
                    }

                    // The shadow reads ShadowValues left by the previous call before they are
                    // overwritten at the end of this iteration, so it lags the best-values trace
                    // by one update.
                    if (IsShadowTraceVisible)
                    {
                        MyXData[0 + i] = (float)afScannedFrequencies[i] - TraceOffset;
                        if (DoesPointBelongToCheckedChannel_I(i))
                        {
                            MyYData[0 + i] = (float)ShadowValues[i];
                        }
                        else
                        {
                            MyYData[0 + i] = 2f;
                        }
                    }
                    else
                    {
                        // A hidden shadow keeps its old X values and gets the floor value 2 for Y.
                        MyYData[0 + i] = 2f;
                    }
                    // This call's plotted best value, including the floor 2 for unchecked bins, is
                    // kept as the next call's shadow.
                    ShadowValues[i] = (int)MyYData[2 * PeData.Points + i];
                }

                Api.PEvset(PeSpecial.HObject, PEP_faXDATA, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyYData, PeData.Subsets * PeData.Points);

                Annotations PGAnnotate = new Annotations(this);
                // Channel lines are redrawn after each best-values update and shown according to
                // IsChannelLinesVisible.
                PGAnnotate.DrawChannelLines(AnnotationId.WifiChannelLines_Base, Color.FromArgb(255, 255, 255), 38, IsChannelLinesVisible, 1);
            }
            catch (Exception)
            {
                // Unlike UpdateData_Maxima, failures here are reported as false without being
                // logged.
                return false;
            }
            return true;
        }
        public bool UpdateData_Maxima(
            float[] afScannedFrequencies, 
            int[] aiMaximaVals
            )
        {
            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                // The loop runs over PeData.Points, not FullPointsPerScan, and the subset 1 slice
                // starts at index PeData.Points.
                for (int i = 0; i < PeData.Points; i++)
                {
                    MyXData[1 * PeData.Points + i] = (float)afScannedFrequencies[i];
                    if (DoesPointBelongToCheckedChannel_I(i))
                    {
                        MyYData[1 * PeData.Points + i] = (float)aiMaximaVals[i];
                    }
                    else
                    {
                        MyYData[1 * PeData.Points + i] = 2f;
                    }

                    // A hidden maxima trace replaces both the value and the floor with 0.
                    if (false == IsMaximaTraceVisible)
                    {
                        MyYData[1 * PeData.Points + i] = 0;
                    }
                }

                Api.PEvset(PeSpecial.HObject, PEP_faXDATA, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }

        #endregion
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            // Only the common chart setup and zeroing happen here, and the UpdateData methods fill
            // the traces later.
            CreateChartCommon_I();
            UpdateData_Zero();
        }
    } // end class Sleuth_SelectSpectrum2
} // end namespace
