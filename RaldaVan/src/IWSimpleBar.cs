/*
 * Drives a bar chart of monitored frequencies on the ProEssentials control held in m_pego.
 * Recreate and UpdatePointLabels change stored settings and then rebuild through CreateChart,
 * which pins the Y axis to 0 and 100 and loads zeroed data. UpdateChart fills one bar per
 * monitored frequency for each subset. Each bar is colored by whether the frequency is enabled and
 * whether it reaches the alert threshold, and all values are pushed in one call. The threshold
 * annotation and the bar coloring both convert the global alert threshold to the raw scale when
 * the app is Show360, so the drawn line and the red bars agree. Failures inside UpdateChart reach
 * the caller as ResetSessionException.
 */
using System;
using System.Collections;
using System.Drawing;
using Gigasoft.ProEssentials;

using static RaldaVan.PeCommon;
using CalvaTro;

namespace RaldaVan
{
    [CLSCompliant(false)]
    public class IWSimpleBar : BasicBarsIW
    {
        public IWSimpleBar(Pego pego, String strTitle, String strSubTitle)
            : base(pego, strTitle, strSubTitle, DefaultFontSize.Medium)
        { }

        /// <summary>
        /// A text property equal to "&lt;empty&gt;" in any letter case, or a count equal to
        /// DataGlobals.PROP_NOT_SPECIFIED_INTEGER, leaves the current value in place; any other
        /// value overwrites it. The new values only show up through the CreateChart call at the
        /// end, so the caller sees no change until that rebuild.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                m_strTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                m_strSubTitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                YAxisLabel = props.PropYAxisLabel;
            }

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) // Test for Null
            {
                NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) // Test for Null
            {
                NSubsets = props.PropNSubsets;
            }

            CreateChart();
        }

        /// <summary>
        /// The label list is replaced as a whole, not merged, and the chart is rebuilt so the new
        /// labels are applied.
        /// </summary>
        public void UpdatePointLabels(ArrayList aoListPtLabels)
        {
            PointLabels = aoListPtLabels;

            CreateChart();
        }

        /// <summary>
        /// Draws the alert line at the same raw value that UpdateChart compares against, so bars
        /// turn red exactly at the line. Outside Show360 the global threshold is used unchanged.
        /// </summary>
        public void UpdateAlertThresholdForMonitoredFrequenciesAnnotation()
        {
            Annotations oAnnotations = new Annotations(m_pego);

            int nAlertRawThreshold = DataGlobals.AlertThresholdForMonitoredFrequencies;
            if (DataGlobals.ThisApp == WhichAppIsRunning.Show360)
            {
                nAlertRawThreshold = Helpers.SignalStrength_DbmToRaw_Baseline_Generic(DataGlobals.AlertThresholdForMonitoredFrequencies, 0, 100);
            }

            oAnnotations.DrawAlertThresholdForMonitoredFrequencies(nAlertRawThreshold);
        }

        public void RemoveAlertThresholdForMonitoredFrequenciesAnnotation()
        {
            // Only hides the threshold annotation; bar colors keep whatever the last UpdateChart
            // set.
            Annotations oAnnotations = new Annotations(m_pego);
            oAnnotations.HideAlertThresholdForMonitoredFrequencies();
        }

        /// <summary>
        /// Returns false only when the control is disposed, and true after committing properties
        /// otherwise. Only MonitoredFrequencies and MonitoredBands refresh data; any other type
        /// just commits pending properties. Any exception is logged and rethrown as
        /// ResetSessionException, so callers must handle that exception rather than a false result.
        /// </summary>
        public bool UpdateChart(SpectrumType eSpectrumType)
        {
            try
            {
                if (m_pego.IsDisposed) { return false; }

                if ((eSpectrumType == SpectrumType.MonitoredFrequencies) || (eSpectrumType == SpectrumType.MonitoredBands))
                {
                    {
                        Annotations oAnnotations = new Annotations(m_pego);

                        int nAlertRawThreshold = DataGlobals.AlertThresholdForMonitoredFrequencies;
                        if (DataGlobals.ThisApp == WhichAppIsRunning.Show360)
                        {
                            nAlertRawThreshold = Helpers.SignalStrength_DbmToRaw_Baseline_Generic(DataGlobals.AlertThresholdForMonitoredFrequencies, 0, 100);
                        }

                        // Data is flat and subset-major: subset i, point j sits at i * Points + j.
                        // For example, with 4 points, subset 1 point 2 is index 6. Point j reads
                        // MonitoredFrequencies[j] and the raw strength at j for every subset, so
                        // both arrays need at least Points entries; a shorter array ends in
                        // ResetSessionException.
                        float[] aData = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];

                        for (Int32 i = 0; i < m_pego.PeData.Subsets; i++)
                        {
                            for (Int32 j = 0; j < m_pego.PeData.Points; j++)
                            {
                                if (DataGlobals.MonitoredFrequencies[j].IsEnabled == true)
                                {
                                    // An enabled point starts light green and turns light red when
                                    // its raw strength is greater than or equal to the threshold,
                                    // so a value equal to the threshold counts as an alert.
                                    m_pego.PeColor.PointColors[i, j] = Color.FromArgb(128, 255, 128); // LT GREEN

                                    // The compare uses the threshold on the raw scale, converted
                                    // in Show360 just as the annotation does.
                                    if (DataGlobals.MonitoredFrequenciesRawSignalStrengths[j] >= nAlertRawThreshold)
                                    {
                                        m_pego.PeColor.PointColors[i, j] = Color.FromArgb(255, 128, 128); // LT RED
                                    }

                                    aData[(i * m_pego.PeData.Points) + j] = DataGlobals.MonitoredFrequenciesRawSignalStrengths[j];
                                }
                                else
                                {
                                    // A disabled point is grey and drawn at a constant 10 instead
                                    // of its reading, whatever the strength array holds.
                                    m_pego.PeColor.PointColors[i, j] = Color.FromArgb(128, 128, 128); // GREY

                                    aData[(i * m_pego.PeData.Points) + j] = 10f;
                                }
                            }
                        }

                        // Debug only: subtracts 118 from a copy of each plotted value and logs the
                        // median over all Subsets * Points entries, grey placeholders included.
                        // The shifted copy is never plotted.
                        if (DataGlobals.IsDebugLevelEnabled(DebugLevel.One))
                        {
                            float[] aDbmSignalStrengths = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];

                            for (Int32 i = 0; i < m_pego.PeData.Subsets; i++)
                            {
                                for (Int32 j = 0; j < m_pego.PeData.Points; j++)
                                {
                                    aDbmSignalStrengths[(i * m_pego.PeData.Points) + j] = aData[(i * m_pego.PeData.Points) + j] - 118f;
                                }
                            }

                            int nSubsetAndPointCount = m_pego.PeData.Subsets * m_pego.PeData.Points;
                            float fMedianSignal = Helpers.ComputeMedian(aDbmSignalStrengths, nSubsetAndPointCount);

                            DataGlobals.DbgView_Printf(DebugLevel.One, string.Format("{0}: NBuckets = {1}; Median Signal = {2}", "Monitored", nSubsetAndPointCount, fMedianSignal), false);
                        }

                        // One call replaces every Y value, with a count equal to the full Subsets
                        // * Points array.
                        Api.PEvset(m_pego.PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery, aData, m_pego.PeData.Subsets * m_pego.PeData.Points);
                    }
                }

                // Runs for every spectrum type, so property changes made elsewhere are committed
                // even when no data was refreshed.
                CommitProperties();
            } // try
            catch (Exception oException)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(oException.Message.ToString());
                throw new ResetSessionException("IWSimpleBar:UpdateChart");
            } // catch          

            return true;
        }

        /// <summary>
        /// After the base setup, the Y axis gets a manual minimum and maximum of 0 and 100, so the
        /// bars keep a fixed scale between updates.
        /// </summary>
        public override void CreateChart()
        {
            base.CreateChart();

            pecommon.SetYScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, 0, 100);

            {
                // I assume that the the point values will get refreshed externally whenever "Update" gets called (and subsequently calls Api.PEVset)
                // Hence, we just want to do an Api.PEVset a while after we do a PEcreate here in case we get weird results when doing Api.PEvset so early

                float[] aData = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];

                // Seeds every bar with 0, so the chart holds data of the right size before the
                // first UpdateChart call.
                for (Int32 i = 0; i < m_pego.PeData.Subsets; i++)
                {
                    for (Int32 j = 0; j < m_pego.PeData.Points; j++)
                    {
                        aData[(i * m_pego.PeData.Points) + j] = (float)0;
                    }
                }

                Api.PEvset(m_pego.PeSpecial.HObject, Api.EnumSetDataOption.YDataEvery, aData, m_pego.PeData.Subsets * m_pego.PeData.Points);
            }

            // IMPORTANT: Since CustomGridNumbersY is a per-axis property, we must set the Grid.WorkingAxis = 0, where
            // 0 is the Left YAxis

            m_pego.PeGrid.WorkingAxis = 0;

            m_pego.PeGrid.Option.CustomGridNumbersY = true;
            // PEP_bCUSTOMGRIDNUMBERSY - when CustomGridNumbersY is true, this will signal that a user defined string will be passed for
            // each grid Y number - see the PEP_szaGRIDUSERNUMBERSY string array

            CommitProperties();
        }
    } // class IWSimpleBar
}
