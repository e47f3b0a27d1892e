/*
 * Shows monitored frequencies or monitored bands as a bar chart on a graph control, one bar per
 * entry, with heights taken from the shared signal-strength arrays in DataGlobals. CreateChart,
 * which Recreate also calls, builds the base chart, fixes the Y axis to 0 to 100 and zeroes all
 * bars. The Update methods then refill bar heights and colours on each refresh, starting at a
 * caller-given index into the monitored list. Bar values reach the control in one PEvset call with
 * a flat subset-major array, followed by CommitProperties. Alert-threshold lines and max-hold
 * markers are drawn through an Annotations wrapper created around the same control for each call.
 */
using ControlsBRAVATIX;
using CalvaTro;
using Gigasoft.ProEssentials; // For Pego
using Gigasoft.ProEssentials.Enums; // For ManualScaleControl
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaldaVan
{
    public class RFXSimpleBar : BasicBarsRFX
    {
        /// <summary>
        /// Property id passed to PEvset in every bar update, together with the flat float array
        /// holding all Subsets × Points values.
        /// </summary>
        private const int SSET_NEWYDATA_3DARRAY = 2140;

        public RFXSimpleBar(Pego pego, string strTitle, string strSubTitle)
            : base(pego, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium)
        {
        }

        /// <summary>
        /// Title, subtitle, axis labels, point count and subset count are replaced only when the
        /// properties carry a real value. "&lt;empty&gt;" in any letter case and
        /// PROP_NOT_SPECIFIED_INTEGER keep the current setting. The rebuild runs this class's
        /// CreateChart, which resets every bar to 0.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                m_strTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                m_strSubTitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                NSubsets = props.PropNSubsets;
            }

            CreateChart();
        }

        /// <summary>
        /// Only the monitored-frequencies view clears max-hold markers here; any other spectrum
        /// type does nothing.
        /// </summary>
        public void ClearMaxHoldMarkers(SpectrumType eSpectrumType)
        {
            Annotations annotations = new Annotations(m_pego);

            if (eSpectrumType == SpectrumType.MonitoredFrequencies)
            {
                annotations.MonitoredFrequencies_ClearMaxHoldMarkers();
            }
        }

        /// <summary>
        /// Draws the alert line for frequencies or bands from the matching global threshold; other
        /// spectrum types draw nothing. For the RD6002_RSSI app the stored threshold is first
        /// converted from dBm to the raw scale by the helper with bounds 0 and 100; otherwise it is
        /// used as stored. Both cases use the same draw call.
        /// </summary>
        public void UpdateAlertThresholdForMonitoredAnnotation(SpectrumType eSpectrumType)
        {
            Annotations annotations = new Annotations(m_pego);
            int iAlertThreshold = 0;

            if (eSpectrumType == SpectrumType.MonitoredFrequencies)
            {
                iAlertThreshold = DataGlobals.AlertThresholdForMonitoredFrequencies;
                if (DataGlobals.ThisApp == WhichAppIsRunning.RD6002_RSSI)
                {
                    iAlertThreshold = Helpers.SignalStrength_DbmToRaw_Baseline_Generic(DataGlobals.AlertThresholdForMonitoredFrequencies, 0, 100);
                }
                annotations.DrawAlertThresholdForMonitoredFrequencies(iAlertThreshold);
            }
            else if (eSpectrumType == SpectrumType.MonitoredBands)
            {
                iAlertThreshold = DataGlobals.AlertThresholdForMonitoredBands;
                if (DataGlobals.ThisApp == WhichAppIsRunning.RD6002_RSSI)
                {
                    iAlertThreshold = Helpers.SignalStrength_DbmToRaw_Baseline_Generic(DataGlobals.AlertThresholdForMonitoredBands, 0, 100);
                }
                annotations.DrawAlertThresholdForMonitoredFrequencies(iAlertThreshold);
            }
        }

        /// <summary>
        /// Hides the alert line whatever view is shown.
        /// </summary>
        public void RemoveAlertThresholdForMonitoredAnnotation()
        {
            Annotations annotations = new Annotations(m_pego);

            annotations.HideAlertThresholdForMonitoredFrequencies();
        }

        /// <summary>
        /// Paints every bar light green with one shared value, the first entry of the monitored raw
        /// signal strengths. Returns false if the control is disposed or the current ISM mode is
        /// not ISM_24X, and true after committing. Any other failure is logged and rethrown as
        /// ResetSessionException.
        /// </summary>
        public bool UpdateChannelTrace()
        {
            try
            {
                if (m_pego.IsDisposed)
                {
                    return false;
                }

                Annotations annotations = new Annotations(m_pego);
                IsmMode eOperationalBand = IsmBand.Instance.CurrentIsmMode;

                if ((eOperationalBand != IsmMode.ISM_24X) && (eOperationalBand != IsmMode.ISM_24X))
                {
                    return false;
                }

                // Flat layout: subset i, point j sits at i × Points + j. With 2 subsets of 8
                // points, subset 1 point 3 is at index 11.
                float[] dataArray = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];

                for (var i = 0; i < m_pego.PeData.Subsets; i++)
                {
                    for (var j = 0; j < m_pego.PeData.Points; j++)
                    {
                        m_pego.PeColor.PointColors[i, j] = Color.FromArgb(128, 255, 128);

                        dataArray[(i * m_pego.PeData.Points) + j] = DataGlobals.MonitoredFrequenciesRawSignalStrengths[0];
                    }
                }

                // One call replaces all bar heights; the count passed equals the array length.
                Gigasoft.ProEssentials.Api.PEvset(m_pego.PeSpecial.HObject, SSET_NEWYDATA_3DARRAY, dataArray, m_pego.PeData.Subsets * m_pego.PeData.Points);

                CommitProperties();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                throw new ResetSessionException("RFXSimpleBar:UpdateChannelTrace");
            }

            return true;
        }

        /// <summary>
        /// For monitored frequencies, draws a max-hold marker over each enabled entry in the window
        /// starting at iFavStartIndex; disabled entries get no marker. Markers are positioned
        /// 1-based, so window entry 0 goes to position 1. iFavStartIndex + Points - 1 must lie
        /// inside both the monitored list and the max-hold array. Failures are logged and rethrown
        /// as ResetSessionException.
        /// </summary>
        public void UpdateMaxHoldAnnotations(SpectrumType eSpectrumType, int iFavStartIndex, int iFavEndIndex)
        {
            try
            {
                if (m_pego.IsDisposed)
                {
                    return;
                }

                if (eSpectrumType == SpectrumType.MonitoredFrequencies)
                {
                    Annotations annotations = new Annotations(m_pego);

                    for (var i = 0; i < m_pego.PeData.Subsets; i++)
                    {
                        for (var j = 0; j < m_pego.PeData.Points; j++)
                        {
                            int iDataPoint = iFavStartIndex + j;
                            if (DataGlobals.MonitoredFrequencies[iDataPoint].IsEnabled)
                            {
                                annotations.MonitoredFrequencies_DrawMaxHoldMarker(j + 1, DataGlobals.MonitoredFrequenciesRawMaxHolds[iDataPoint]);
                            }
                        }
                    }
                }

                CommitProperties();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                throw new ResetSessionException("RFXSimpleBar:UpdateMaxHoldAnnotations");
            }
        }

        /// <summary>
        /// Refreshes bar heights and colours for the window of entries beginning at iFavStartIndex,
        /// so bar j shows list entry iFavStartIndex + j, and that window must fit inside the list.
        /// Enabled entries are light green, or light red once the raw strength reaches the
        /// threshold: a strength of 60 against a threshold of 60 is red. Disabled entries are grey
        /// with height 0. Returns false only if the control is disposed; other spectrum types just
        /// commit properties.
        /// </summary>
        public bool UpdateChart(SpectrumType eSpectrumType, int iFavStartIndex, int iFavEndIndex)
        {
            try
            {
                if (m_pego.IsDisposed)
                {
                    return false;
                }

                if (eSpectrumType == SpectrumType.MonitoredFrequencies)
                {
                    Annotations annotations = new Annotations(m_pego);
                    // The threshold is compared with raw strengths, so for RD6002_RSSI the dBm
                    // setting is converted to the raw scale first.
                    int iAlertThreshold = DataGlobals.ThisApp == WhichAppIsRunning.RD6002_RSSI ? Helpers.SignalStrength_DbmToRaw_Baseline_Generic(DataGlobals.AlertThresholdForMonitoredFrequencies, 0, 100) : DataGlobals.AlertThresholdForMonitoredFrequencies;
                    float[] dataArray = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];

                    for (var i = 0; i < m_pego.PeData.Subsets; i++)
                    {
                        for (var j = 0; j < m_pego.PeData.Points; j++)
                        {
                            int iDataPoint = iFavStartIndex + j;
                            if (DataGlobals.MonitoredFrequencies[iDataPoint].IsEnabled)
                            {
                                m_pego.PeColor.PointColors[i, j] = Color.FromArgb(128, 255, 128);
                                if (DataGlobals.MonitoredFrequenciesRawSignalStrengths[iDataPoint] >= iAlertThreshold)
                                {
                                    m_pego.PeColor.PointColors[i, j] = Color.FromArgb(255, 128, 128);
                                }

                                dataArray[(i * m_pego.PeData.Points) + j] = DataGlobals.MonitoredFrequenciesRawSignalStrengths[iDataPoint];
                            }
                            else
                            {
                                m_pego.PeColor.PointColors[i, j] = Color.FromArgb(128, 128, 128);
                                dataArray[(i * m_pego.PeData.Points) + j] = 0;
                            }
                        }
                    }

                    // Print the median value in the debug view...
                    if (DataGlobals.IsDebugLevelEnabled(DebugLevel.One))
                    {
                        // The median is taken over a copy shifted down by 118, so the array sent
                        // to the chart keeps its raw values; a raw 50 enters the median as -68.
                        float[] aData = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];
                        int iData;
                        float fMedian;

                        for (var i = 0; i < m_pego.PeData.Subsets; i++)
                        {
                            for (var j = 0; j < m_pego.PeData.Points; j++)
                            {
                                aData[(i * m_pego.PeData.Points) + j] = dataArray[(i * m_pego.PeData.Points) + j] - 118;
                            }
                        }

                        iData = m_pego.PeData.Subsets * m_pego.PeData.Points;
                        fMedian = Helpers.ComputeMedian(aData, iData);
                        DataGlobals.DbgView_Printf(DebugLevel.One, string.Format("{0}: NBuckets = {1}; Median Signal = {2}", "Monitored", iData, fMedian), false);
                    }

                    // Pushed after the debug block, which only reads dataArray.
                    Gigasoft.ProEssentials.Api.PEvset(m_pego.PeSpecial.HObject, SSET_NEWYDATA_3DARRAY, dataArray, m_pego.PeData.Subsets * m_pego.PeData.Points);
                }
                else if (eSpectrumType == SpectrumType.MonitoredBands)
                {
                    // Same logic as the frequencies branch, using the band list, the band
                    // strengths and the band threshold.
                    Annotations annotations = new Annotations(m_pego);
                    int iAlertThreshold = DataGlobals.ThisApp == WhichAppIsRunning.RD6002_RSSI ? Helpers.SignalStrength_DbmToRaw_Baseline_Generic(DataGlobals.AlertThresholdForMonitoredBands, 0, 100) : DataGlobals.AlertThresholdForMonitoredBands;
                    float[] dataArray = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];

                    for (var i = 0; i < m_pego.PeData.Subsets; i++)
                    {
                        for (var j = 0; j < m_pego.PeData.Points; j++)
                        {
                            int iDataPoint = iFavStartIndex + j;
                            if (DataGlobals.MonitoredBands[iDataPoint].IsEnabled)
                            {
                                m_pego.PeColor.PointColors[i, j] = Color.FromArgb(128, 255, 128);
                                if (DataGlobals.MonitoredBandsRawSignalStrengths[iDataPoint] >= iAlertThreshold)
                                {
                                    m_pego.PeColor.PointColors[i, j] = Color.FromArgb(255, 128, 128);
                                }

                                dataArray[(i * m_pego.PeData.Points) + j] = DataGlobals.MonitoredBandsRawSignalStrengths[iDataPoint];
                            }
                            else
                            {
                                m_pego.PeColor.PointColors[i, j] = Color.FromArgb(128, 128, 128);
                                dataArray[(i * m_pego.PeData.Points) + j] = 0;
                            }
                        }
                    }

                    // Print the median value in the debug view...
                    if (DataGlobals.IsDebugLevelEnabled(DebugLevel.One))
                    {
                        float[] aData = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];
                        int iData;
                        float fMedian;

                        for (var i = 0; i < m_pego.PeData.Subsets; i++)
                        {
                            for (var j = 0; j < m_pego.PeData.Points; j++)
                            {
                                aData[(i * m_pego.PeData.Points) + j] = dataArray[(i * m_pego.PeData.Points) + j] - 118;
                            }
                        }

                        iData = m_pego.PeData.Subsets * m_pego.PeData.Points;
                        fMedian = Helpers.ComputeMedian(aData, iData);
                        DataGlobals.DbgView_Printf(DebugLevel.One, string.Format("{0}: NBuckets = {1}; Median Signal = {2}", "Monitored", iData, fMedian), false);
                    }

                    Gigasoft.ProEssentials.Api.PEvset(m_pego.PeSpecial.HObject, SSET_NEWYDATA_3DARRAY, dataArray, m_pego.PeData.Subsets * m_pego.PeData.Points);
                }

                // Runs for every spectrum type, including ones that set no data.
                CommitProperties();
            }
            catch (Exception ex)
            {
                // The original exception goes only to the debug log; callers receive a
                // ResetSessionException naming this method.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                throw new ResetSessionException("RFXSimpleBar:UpdateChart");
            }

            return true;
        }

        /// <summary>
        /// Builds the base bar chart, then fixes the Y axis to 0 to 100 and sets every bar to 0 so
        /// no earlier heights remain. The current Subsets and Points decide the array size, as in
        /// the update methods.
        /// </summary>
        public override void CreateChart()
        {
            base.CreateChart();

            pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0, 100);

            float[] dataArray = new float[m_pego.PeData.Subsets * m_pego.PeData.Points];

            for (var i = 0; i < m_pego.PeData.Subsets; i++)
            {
                for (var j = 0; j < m_pego.PeData.Points; j++)
                {
                    dataArray[(i * m_pego.PeData.Points) + j] = 0;
                }
            }

            Gigasoft.ProEssentials.Api.PEvset(m_pego.PeSpecial.HObject, SSET_NEWYDATA_3DARRAY, dataArray, m_pego.PeData.Subsets * m_pego.PeData.Points);

            m_pego.PeGrid.WorkingAxis = 0;
            m_pego.PeGrid.Option.CustomGridNumbersY = true;

            // A one-row, six-column annotation table is shown at the bottom center. Column 0 has
            // zero width, and the first cell's colour matches the table background.
            m_pego.PeAnnotation.Table.Working = 0;
            m_pego.PeAnnotation.Table.Rows = 1;
            m_pego.PeAnnotation.Table.Columns = 6;
            m_pego.PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.NoLines;
            m_pego.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(73, 88, 108);
            m_pego.PeAnnotation.Table.Text[0, 1] = "";
            m_pego.PeAnnotation.Table.ColumnWidth[0] = 0;
            m_pego.PeAnnotation.Table.ColumnWidth[1] = 25;
            m_pego.PeAnnotation.Table.Show = true;
            m_pego.PeAnnotation.Table.Location = GraphTALocation.BottomCenter;
            m_pego.PeAnnotation.Table.AxisLocation = GraphTAAxisLocation.BottomAxis;
            m_pego.PeAnnotation.Table.BackColor = Color.FromArgb(73, 88, 108);
            m_pego.PeAnnotation.Table.Border = Gigasoft.ProEssentials.Enums.TABorder.Simple;

            // Applies all the settings above to the control in one commit.
            CommitProperties();
        }
    }

}
