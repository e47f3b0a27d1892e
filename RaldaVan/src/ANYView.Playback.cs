/*
 * Shows a recorded scan as a two-trace spectrum chart: subset 0 holds the current signal strengths
 * and subset 1 the max-hold values, both plotted against the scanned frequencies held by Playback.
 * The constructor and Recreate set titles, counts and Y limits, then call CreateChart, which fixes
 * the X range to the playback start and end frequencies and zeroes the data. UpdateData_Real
 * copies the Playback arrays into local buffers and writes them into the chart. Setting
 * MaxYCoordinate re-runs UpdateData_Real, so a new Y limit shows at once.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalvaTro;
using Gigasoft.ProEssentials;
using Helpers = CalvaTro.Helpers;
using ManualScaleControl = Gigasoft.ProEssentials.Enums.ManualScaleControl;

namespace RaldaVan
{
    public class Playback_FullSpectrum2 : Sleuth_FullSpectrum2
    {
        /// <summary>
        /// Property ids handed to Api.PEvsetEx to choose whether an array is written as X or Y
        /// data.
        /// </summary>
        private const int PEP_faXDATA = 2135;
        private const int PEP_faYDATA = 2140;

        public Playback_FullSpectrum2()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle = "Spectrum Trace View";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";

            SubsetLabels.Clear();
            SubsetLabels.Add("Current");
            SubsetLabels.Add("Maxima");

            PeColor.SubsetColors[0] = Color.FromArgb(23, 255, 12);
            PeColor.SubsetColors[1] = Color.FromArgb(198, 0, 0);

            BRAVATIX_NSubsets = 2;
            BRAVATIX_NDataPoints = Playback.PointsPerScan;
            // MinYCoordinate must be set before MaxYCoordinate, because the MaxYCoordinate setter
            // reads it for the Y scaling and then calls UpdateData_Real.
            MinYCoordinate = Helpers.SignalStrength_DbmToRaw_Sleuth(Helpers.MinimumSignalStrength);
            MaxYCoordinate = Helpers.MaximumRssi;
            CreateChart();
        }

        // REF: Sleuth_FullSpectrum2
        public override void Recreate(InitialProperties props)
        {
            // Each property is applied only when the caller specified it. ChartingMode.NoChange,
            // the text "<empty>" in any case, and PROP_NOT_SPECIFIED_INTEGER all mean keep the
            // current value, and CreateChart runs afterwards whatever was given.
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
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
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }
            CreateChart();
        } // end Recreate

        public bool IsVisible
        {
            set { Visible = value; }
            get { return Visible; }
        }
        public override double MaxYCoordinate
        {
            get { return m_dMaxYCoordinate; }
            set
            {
                m_dMaxYCoordinate = value;
                // A positive limit fixes both ends of the Y scale, while zero or a negative value
                // such as -1 fixes only the minimum. UpdateData_Real then sets ManualScaleControlY
                // again from the same value.
                if (m_dMaxYCoordinate > 0)
                {
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, (double)MinYCoordinate, m_dMaxYCoordinate);
                }
                else
                {
                    pecommon.SetYScalingMode(ManualScaleControl.Min, (double)MinYCoordinate, m_dMaxYCoordinate);
                }
                UpdateData_Real();
            }
        }
        public override bool UpdateData_Real()
        {
            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                // The buffers hold 14000 values. A PointsPerScan above that makes the copy loop
                // throw, and the catch below turns this into a false result.
                float[] MyXDataFull = new float[14000];
                float[] MyYData = new float[14000];
                float[] CurrMaxima = new float[14000];
                float gSpectrumTrace_FloorDbm = 0;
                int SubSetBottomInd;

                #region Put together data struct to feed into chart
                for (int i = 0; i < Playback.PointsPerScan; i++)
                {
                    MyYData[i] = Playback.RawSignalStrengths[i];
                    // A hidden maxima trace is filled with zeros rather than dropped, so both
                    // subsets keep PointsPerScan values.
                    if (DataGlobals.FULL_IsMaximaTraceVisible)
                    {
                        CurrMaxima[i] = Playback.MaxHoldSignalStrengths[i];
                    }
                    else
                    {
                        CurrMaxima[i] = 0;
                    }
                    MyXDataFull[i] = (float)Playback.SpectrumTrace_ScannedFrequencies[i];
                }
                #endregion

                SubSetBottomInd = 0;
                // Every subset gets the same frequency array, written at offset PointsPerScan ×
                // subset index. With 512 points, subset 1 starts at 512.
                for (int SubsetIndex = 0; SubsetIndex < PeData.Subsets; SubsetIndex++)
                {
                    SubSetBottomInd = Playback.PointsPerScan * SubsetIndex; // Work off subset index starting index
                    Api.PEvsetEx(PeSpecial.HObject, PEP_faXDATA, SubSetBottomInd, Playback.PointsPerScan, MyXDataFull, ref gSpectrumTrace_FloorDbm);
                }

                SubSetBottomInd = 0;
                Api.PEvsetEx(PeSpecial.HObject, PEP_faYDATA, SubSetBottomInd, Playback.PointsPerScan, MyYData, ref gSpectrumTrace_FloorDbm);

                // Move raw data into second subset to draw Maximas
                SubSetBottomInd = Playback.PointsPerScan;
                Api.PEvsetEx(PeSpecial.HObject, PEP_faYDATA, SubSetBottomInd, Playback.PointsPerScan, CurrMaxima, ref gSpectrumTrace_FloorDbm);

                // -1 means no fixed maximum and leaves the Y range to the chart. Any other value
                // is used as the manual maximum.
                if (m_dMaxYCoordinate != -1)
                {
                    PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                    PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate;
                }
                else
                {
                    PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false instead of reaching the caller.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return true;
        }
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }
            CreateChartCommon_I();
            // The X range is fixed to the playback start and end frequencies after the common
            // setup and before the data is zeroed.
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, Playback.SpectrumTrace_StartFrequency, Playback.SpectrumTrace_EndFrequency);
            UpdateData_Zero();
        }
    } // end class Playback_FullSpectrum2
} // end namespace
