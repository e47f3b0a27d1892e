using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
{
    /// <summary>
    /// Heatmap panel whose rows are successive scans, coloured by rescaled signal strength against
    /// frequency.
    /// </summary>
    public class Sleuth_SpectrumHeatmap2 : BasicHeatmap
    {
        public Sleuth_SpectrumHeatmap2()
        {
            // The parameterless form always starts in Continuous mode and does not pass a mode to
            // the base constructor.
            Constructor_I(ChartingMode.Heatmap);
        }

        public Sleuth_SpectrumHeatmap2(ChartingMode eChartingMode)
            : base(eChartingMode)
        {
            Constructor_I(eChartingMode);
        }

        private void Constructor_I(ChartingMode eChartingMode)
        {
            ThisChartingMode = eChartingMode;

            PeString.MainTitle = BRAVATIX_ChartTitle = "Heatmap Timecourse";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";

            BRAVATIX_NDataPoints = MAX_FREQUENCIES = DataGlobals.FullPointsPerScan;

            // The slider scale depends on the home device type: 3.0 for the 802.15.4 chipset and
            // 1.44 for every other device.
            HeatmapSliderScalingFactor = 1.44f;
            if ((DataGlobals.TypeOfHomeRFDevice == TypeOfWirelessDevice.WavePlus) == true)
            {
                HeatmapSliderScalingFactor = 3.0f;
            }

            CreateChart();
        }

        /// <summary>
        ///  Applies the given mode, titles, axis labels, number of points and subsets, and
        ///rebuilds the chart. Values left at "&lt;empty&gt;" or -99 keep their current setting.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            // ChartingMode.NoChange means no mode was given, so the current mode is kept.
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }

            {
                // Each text value is copied only when it differs from "<empty>", ignoring case; a
                // null value throws here.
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

            // -99 means no change. Any other value, including zero or a negative count, is applied
            // as given.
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
        /// Copies the queued scans into the heatmap data arrays, one row per scan.
        /// </summary>
        /// <returns></returns>
        public override bool UpdateData_Real()
        {
            object[] objData = null;
            // This buffer is sized from the point and subset counts when the call starts, so it
            // must run after the chart is built with those counts.
            float[] afData = new float[PeData.Subsets * PeData.Points];

            try
            {
                if (this.IsDisposed == true)
                {
                    return false;
                }

                if (this.CircQData == null)
                {
                    return false;
                }

                int i, j, nMyIndex;
                double XAxisStartBase0 = PeGrid.Configure.ManualMinX;
                // Width of one point on the X axis. For example, a 100 MHz span over 1000 points
                // gives 100 kHz per point.
                double dMultiplier = (PeGrid.Configure.ManualMaxX - XAxisStartBase0) / PeData.Points;

                // If we are doing CalibData mode, we should put in 0 offset here.
                double dTempOffset = PeGrid.Configure.ManualMinX - (DataGlobals.CalibStartFreq + 1000000L);
                // When the axis starts below the calibration start plus 1 MHz, the offset is
                // clamped to zero so X values are never shifted up.
                if (dTempOffset < 0)
                {
                    dTempOffset = 0;
                }

                // Element 0 is read without a null check, so an empty queue throws and this method
                // returns false through the catch.
                objData = this.CircQData.GetSamplesInOrder();

                // trick: prime the data points to make sure none of the locations in the array are empty
                ((float[])objData[0]).CopyTo(afData, 0);

                nMyIndex = 0;

                for (i = 0; i < PeData.Subsets; i++)
                {
                    // The first empty slot ends the fill. Rows after it keep the values from the
                    // previous update.
                    if (objData[i] == null)
                    {
                        break;
                    }

                    ((float[])objData[i]).CopyTo(afData, 0);

                    // Rescales the row in place so the heatmap colours fall between 0 and 255.
                    PeCommon.RescaleScanRowForHeatmapChartF(ThisChartingMode, HeatmapSliderScalingFactor, 255.0f, ref afData, PeData.Points);

                    // Now take the freq data and put them into the X axis array
                    for (j = 0; j < PeData.Points; j++)
                    {
                        nMyIndex = (i * PeData.Points) + j;

                        MyXData[nMyIndex] = (float)(XAxisStartBase0 + (j * dMultiplier)) - (float)dTempOffset;
                        // Z holds the scan row number, starting at 1, so the first scan is row 1
                        // and not row 0.
                        MyZData[nMyIndex] = (i + 1);

                        MyYData[nMyIndex] = afData[j];
                    }
                }

                // The Y and Z arrays are handed over swapped on purpose: row numbers go to faYData
                // and strength values to faZData, matching the loop above.
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.XDataEvery, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.ZDataEvery, MyYData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, (int)Api.EnumSetDataOption.YDataEvery, MyZData, PeData.Subsets * PeData.Points);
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

            // The chart must be rebuilt before the zero update, because the update uses the new
            // point and subset counts.
            CreateChartCommon_I();

            // Hack. Chart would not update after primary change until nxt update
            UpdateData_Zero();
        }


    }
}
