/*
 * Draws an intermodulation spectrum view on a ProEssentials Pesgo chart: a scanned spectrum trace
 * plus annotation markers for transmitters, smart-frequency classes, a threshold line and a
 * seven-row strictness legend. CreateChart, or Recreate after it copies any specified title, label
 * and size properties, builds the axes and first clears leftover annotations. The UpdateChart_*
 * methods then write into fixed annotation slots: transmitter and smart-frequency markers from
 * graph slot 700, the threshold at line slot 3 and graph slots 4 and 5, and the legend at graph
 * slots 80 to 93. m_iCount_PreviousTransmitters links the transmitter updates to
 * UpdateChart_HidePreviousAnnotations, which uses it to decide how many slots to clear. The
 * transmitter list, frequency sets, scan size and calculation mode are read from DataGlobals at
 * call time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using CalvaTro;

namespace RaldaVan
{
    /// <summary>
    /// Every write goes through m_pesgo, which comes from BasicTracesIW. UpdateChart_SpectrumTrace,
    /// UpdateChart_Transmitters and UpdateChart_SmartFrequencySet check IsDisposed first and return
    /// false.
    /// </summary>
    public class IWIntermodTrace : BasicTracesIW
    {
        /// <summary>
        /// Per-point floor buffer of 14000 entries held at -118, the same value the Y axis bottom
        /// and UpdateChart_HideTrace use. It is refilled only in the constructor and when
        /// CreateChart_I starts a new acquisition session.
        /// </summary>
        private int[] m_aiShadowValues;
        /// <summary>
        /// Number of transmitters drawn by the last UpdateChart_SpectrumTrace or
        /// UpdateChart_Transmitters call. UpdateChart_HidePreviousAnnotations clears at least this
        /// many marker pairs and then resets it to zero.
        /// </summary>
        private int m_iCount_PreviousTransmitters;
        /// <summary>
        /// CreateChart recomputes this as the frequency span divided by 400, so 20000 holds only
        /// until then.
        /// </summary>
        private Int64 m_iTraceOffset = 20000;
        /// <summary>
        /// Minimum number of passes UpdateChart_HidePreviousAnnotations makes, so slots are still
        /// wiped when the remembered count is smaller, for example after it was reset to zero.
        /// </summary>
        private int m_MAX_TRANSMITTER_ANNOTATIONS = 200;

        /// <summary>
        /// Passes the chart and titles to the base with a medium default font, then fills the
        /// shadow buffer with the -118 floor.
        /// </summary>
        public IWIntermodTrace(Pesgo pesgo, String strTitle, String strSubTitle)
            : base(pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium)
        {
            m_aiShadowValues = new int[14000];
            m_aiShadowValues.Initialize();
            for (int i = 0; i < 14000; i++)
                m_aiShadowValues[i] = -118;
        }

        public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
        {
            // The literal "<empty>", compared case-insensitively, marks a property as unset and
            // keeps the current value. Any other string, including an empty one, replaces it.
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) m_strTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) m_strSubTitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) YAxisLabel = props.PropYAxisLabel;
            // PROP_NOT_SPECIFIED_INTEGER plays the same role for the numeric properties.
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) NDataPoints = props.PropNDataPoints;
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER) NSubsets = props.PropNSubsets;
            // Rebuilds with the merged settings, and CreateChart also clears leftover annotations.
            CreateChart(eSpectrumType);
        }

        /// <summary>
        /// Maps the seven strictness levels to the colours used by both the legend rows and the
        /// smart-frequency markers, so changing a colour here recolours both.
        /// </summary>
        public static Color GetStrictnessColor(IntermodStrictness eWhichStrictness)
        {
            switch (eWhichStrictness)
            {
                case IntermodStrictness.Strictest: return Color.Orange;
                case IntermodStrictness.Strict: return Color.Yellow;
                case IntermodStrictness.Moderate: return Color.SteelBlue;
                case IntermodStrictness.Lenient: return Color.PaleGreen;
                case IntermodStrictness.Weak: return Color.Tan;
                case IntermodStrictness.Weaker: return Color.Salmon;
                case IntermodStrictness.Weakest: return Color.PowderBlue;
                // Any other value falls back to PowderBlue, the same colour as Weakest, so on
                // screen it cannot be told apart from that level.
                default: return Color.PowderBlue;
            }
        }

        /// <summary>
        /// Blanks the annotation slots the update methods write, except the legend at 80 to 93,
        /// then reinitializes the chart once.
        /// </summary>
        public void UpdateChart_HidePreviousAnnotations()
        {
            // Slot 700 is where the transmitter and smart-frequency marker pairs start. The run
            // from 300 is cleared one slot per pass.
            int iWhichHotspot_A = 700;
            int iWhichHotspot_B = 300;

            try
            {
                // The larger of the remembered count and 200 sets the number of passes. Each pass
                // clears two slots from 700 and one from 300. With 50 remembered transmitters the
                // loop runs 200 times and clears 700 to 1099 and 300 to 499.
                int iMaxTransmitterHotspots = System.Math.Max(m_iCount_PreviousTransmitters, m_MAX_TRANSMITTER_ANNOTATIONS);

                // Hide all past hotspot annotations
                for (int i = 0; i < iMaxTransmitterHotspots; i++)
                {
                    // A cleared slot gets position zero, type 0, black colour and empty text.
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = 0;
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = 0;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 0;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_B] = 0;
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_B] = 0;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_B] = 0;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_B] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_B] = "";

                    iWhichHotspot_A++;
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = 0;
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = 0;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 0;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;

                    // B advances once per pass, while A advanced twice above.
                    iWhichHotspot_B++;

                }
                // After this reset the next clear falls back to the 200 minimum, unless an update
                // records a new count first.
                m_iCount_PreviousTransmitters = 0;

                // Threshold line
                m_pesgo.PeAnnotation.Line.YAxis[3] = 0;
                // NoLine hides the threshold line that UpdateChart_DrawWhitespaceThreshold draws
                // in slot 3.
                m_pesgo.PeAnnotation.Line.YAxisType[3] = LineAnnotationType.NoLine;
                m_pesgo.PeAnnotation.Line.YAxisColor[3] = Color.Black;
                m_pesgo.PeAnnotation.Line.YAxisAxis[3] = 0;

                // First threshold annotation
                m_pesgo.PeAnnotation.Graph.Y[4] = 0;
                m_pesgo.PeAnnotation.Graph.X[4] = 0;
                m_pesgo.PeAnnotation.Graph.Type[4] = 0;
                m_pesgo.PeAnnotation.Graph.Color[4] = Color.Black;
                m_pesgo.PeAnnotation.Graph.Text[4] = "";

                // Second threshold annotation
                m_pesgo.PeAnnotation.Graph.Y[5] = 0;
                m_pesgo.PeAnnotation.Graph.X[5] = 0;
                m_pesgo.PeAnnotation.Graph.Type[5] = 0;
                m_pesgo.PeAnnotation.Graph.Color[5] = Color.Black;
                m_pesgo.PeAnnotation.Graph.Text[5] = "";
                // Reinitialize runs after every slot is blanked, so the chart rebuilds once from
                // the final state.
                m_pesgo.PeFunction.Reinitialize();

            }
            catch (Exception ex)
            {
                // Any failure while clearing is logged and swallowed. If the throw comes from
                // inside the loop, the count reset and the threshold clearing are skipped.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return; // No biggie... only annotation stuff failed, most likely...
            }
            return;
        }

        /// <summary>
        /// Draws a seven-row legend near the top right. Each row is a text slot at an even index
        /// with type 0, and a coloured marker slot at the next odd index with type 16, placed to
        /// its left. Positions come from the current manual axis limits, so the legend must be
        /// redrawn after those limits change.
        /// </summary>
        public void UpdateChart_DrawStrictnessLabels(bool bForceRefresh)
        {
            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeFont.LineAnnotationTextSize = 110; // Gotta be small to fit 7 of 'em

            // The X range is cut into 12 parts, with the text at 11.35 parts and the marker at
            // 10.7 parts. With ManualMinX 0 and ManualMaxX 1200, one part is 100, so the text is
            // at 1135 and the marker at 1070.
            double dWidthDivisions = (m_pesgo.PeGrid.Configure.ManualMaxX - m_pesgo.PeGrid.Configure.ManualMinX) / 12;
            double X_Offset = m_pesgo.PeGrid.Configure.ManualMinX + 11.35 * dWidthDivisions;
            double X_Offset2 = m_pesgo.PeGrid.Configure.ManualMinX + 10.7 * dWidthDivisions;

            double dYMax = this.m_pesgo.PeGrid.Configure.ManualMaxY;
            double dYMin = this.m_pesgo.PeGrid.Configure.ManualMinY;
            // The Y range is cut into 18 parts, and row n sits n parts below the top. With -118 to
            // -30, one part is about 4.89, so row 1 is near -34.9 and row 7 near -64.2.
            double dHeightDivisions = (dYMax - dYMin) / 18.0;

            m_pesgo.PeAnnotation.Graph.X[80] = X_Offset;
            m_pesgo.PeAnnotation.Graph.Y[80] = dYMax - (1 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[80] = 0;
            m_pesgo.PeAnnotation.Graph.Color[80] = GetStrictnessColor(IntermodStrictness.Strictest);
            m_pesgo.PeAnnotation.Graph.Text[80] = "Strictest";

            m_pesgo.PeAnnotation.Graph.X[81] = X_Offset2;
            m_pesgo.PeAnnotation.Graph.Y[81] = dYMax - (1 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[81] = 16;
            m_pesgo.PeAnnotation.Graph.Color[81] = GetStrictnessColor(IntermodStrictness.Strictest);
            m_pesgo.PeAnnotation.Graph.Text[81] = "";

            m_pesgo.PeAnnotation.Graph.X[82] = X_Offset;
            m_pesgo.PeAnnotation.Graph.Y[82] = dYMax - (2 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[82] = 0;
            m_pesgo.PeAnnotation.Graph.Color[82] = GetStrictnessColor(IntermodStrictness.Strict);
            m_pesgo.PeAnnotation.Graph.Text[82] = "Strict";

            m_pesgo.PeAnnotation.Graph.X[83] = X_Offset2;
            m_pesgo.PeAnnotation.Graph.Y[83] = dYMax - (2 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[83] = 16;
            m_pesgo.PeAnnotation.Graph.Color[83] = GetStrictnessColor(IntermodStrictness.Strict);
            m_pesgo.PeAnnotation.Graph.Text[83] = "";

            m_pesgo.PeAnnotation.Graph.X[84] = X_Offset;
            m_pesgo.PeAnnotation.Graph.Y[84] = dYMax - (3 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[84] = 0;
            m_pesgo.PeAnnotation.Graph.Color[84] = GetStrictnessColor(IntermodStrictness.Moderate);
            m_pesgo.PeAnnotation.Graph.Text[84] = "Moderate";

            m_pesgo.PeAnnotation.Graph.X[85] = X_Offset2;
            m_pesgo.PeAnnotation.Graph.Y[85] = dYMax - (3 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[85] = 16;
            m_pesgo.PeAnnotation.Graph.Color[85] = GetStrictnessColor(IntermodStrictness.Moderate);
            m_pesgo.PeAnnotation.Graph.Text[85] = "";

            m_pesgo.PeAnnotation.Graph.X[86] = X_Offset;
            m_pesgo.PeAnnotation.Graph.Y[86] = dYMax - (4 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[86] = 0;
            m_pesgo.PeAnnotation.Graph.Color[86] = GetStrictnessColor(IntermodStrictness.Lenient);
            m_pesgo.PeAnnotation.Graph.Text[86] = "Lenient";

            m_pesgo.PeAnnotation.Graph.X[87] = X_Offset2;
            m_pesgo.PeAnnotation.Graph.Y[87] = dYMax - (4 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[87] = 16;
            m_pesgo.PeAnnotation.Graph.Color[87] = GetStrictnessColor(IntermodStrictness.Lenient);
            m_pesgo.PeAnnotation.Graph.Text[87] = "";

            m_pesgo.PeAnnotation.Graph.X[88] = X_Offset;
            m_pesgo.PeAnnotation.Graph.Y[88] = dYMax - (5 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[88] = 0;
            m_pesgo.PeAnnotation.Graph.Color[88] = GetStrictnessColor(IntermodStrictness.Weak);
            m_pesgo.PeAnnotation.Graph.Text[88] = "Weak";

            m_pesgo.PeAnnotation.Graph.X[89] = X_Offset2;
            m_pesgo.PeAnnotation.Graph.Y[89] = dYMax - (5 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[89] = 16;
            m_pesgo.PeAnnotation.Graph.Color[89] = GetStrictnessColor(IntermodStrictness.Weak);
            m_pesgo.PeAnnotation.Graph.Text[89] = "";

            m_pesgo.PeAnnotation.Graph.X[90] = X_Offset;
            m_pesgo.PeAnnotation.Graph.Y[90] = dYMax - (6 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[90] = 0;
            m_pesgo.PeAnnotation.Graph.Color[90] = GetStrictnessColor(IntermodStrictness.Weaker);
            m_pesgo.PeAnnotation.Graph.Text[90] = "Weaker";

            m_pesgo.PeAnnotation.Graph.X[91] = X_Offset2;
            m_pesgo.PeAnnotation.Graph.Y[91] = dYMax - (6 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[91] = 16;
            m_pesgo.PeAnnotation.Graph.Color[91] = GetStrictnessColor(IntermodStrictness.Weaker);
            m_pesgo.PeAnnotation.Graph.Text[91] = "";

            m_pesgo.PeAnnotation.Graph.X[92] = X_Offset;
            m_pesgo.PeAnnotation.Graph.Y[92] = dYMax - (7 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[92] = 0;
            m_pesgo.PeAnnotation.Graph.Color[92] = GetStrictnessColor(IntermodStrictness.Weakest);
            m_pesgo.PeAnnotation.Graph.Text[92] = "Weakest";

            m_pesgo.PeAnnotation.Graph.X[93] = X_Offset2;
            m_pesgo.PeAnnotation.Graph.Y[93] = dYMax - (7 * dHeightDivisions);
            m_pesgo.PeAnnotation.Graph.Type[93] = 16;
            m_pesgo.PeAnnotation.Graph.Color[93] = GetStrictnessColor(IntermodStrictness.Weakest);
            m_pesgo.PeAnnotation.Graph.Text[93] = "";

            // UpdateChart_SpectrumTrace and CreateChart pass false, which leaves the redraw to
            // their own caller or to the posted redraw.
            if (bForceRefresh)
                this.m_pesgo.Refresh();
        }

        /// <summary>
        /// Shows a horizontal threshold at the given dBm level using line slot 3 and graph slots 4
        /// and 5. UpdateChart_HidePreviousAnnotations blanks exactly these slots.
        /// </summary>
        public void UpdateChart_DrawWhitespaceThreshold(int iWhiteSpaceThreshold_dBm, bool bForceRefresh)
        {
            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeFont.LineAnnotationTextSize = 110; // Gotta be small to fit 7 of 'em

            // 3 is the threshold horizontal line
            m_pesgo.PeAnnotation.Line.YAxis[3] = (double)iWhiteSpaceThreshold_dBm;
            m_pesgo.PeAnnotation.Line.YAxisType[3] = LineAnnotationType.MediumSolid;
            m_pesgo.PeAnnotation.Line.YAxisColor[3] = Color.FromArgb(255, 0, 0);
            // YAxisAxis 0 ties the line to axis 0, the power axis, rather than the hidden 0 to 100
            // axis set up in CreateChart.
            m_pesgo.PeAnnotation.Line.YAxisAxis[3] = 0;

            // Two annotations, on the left and the right, at the threshold level
            m_pesgo.PeAnnotation.Graph.Y[4] = iWhiteSpaceThreshold_dBm;
            // Slots 4 and 5 sit 1.5% of the X span in from each edge. With 0 to 1000 they land at
            // 15 and 985, both at the threshold Y.
            m_pesgo.PeAnnotation.Graph.X[4] = m_pesgo.PeGrid.Configure.ManualMinX + 0.015 * (m_pesgo.PeGrid.Configure.ManualMaxX - m_pesgo.PeGrid.Configure.ManualMinX);
            m_pesgo.PeAnnotation.Graph.Type[4] = 0;
            m_pesgo.PeAnnotation.Graph.Color[4] = Color.FromArgb(255, 0, 0);
            m_pesgo.PeAnnotation.Graph.Text[4] = "";

            m_pesgo.PeAnnotation.Graph.Y[5] = iWhiteSpaceThreshold_dBm;
            m_pesgo.PeAnnotation.Graph.X[5] = m_pesgo.PeGrid.Configure.ManualMaxX - 0.015 * (m_pesgo.PeGrid.Configure.ManualMaxX - m_pesgo.PeGrid.Configure.ManualMinX);
            m_pesgo.PeAnnotation.Graph.Type[5] = 0;
            m_pesgo.PeAnnotation.Graph.Color[5] = Color.FromArgb(255, 0, 0);
            m_pesgo.PeAnnotation.Graph.Text[5] = "";
                
            if (bForceRefresh)
                this.m_pesgo.Refresh();
        }

        /// <summary>
        /// Pushes one scan into the chart and redraws every overlay. It returns false if the chart
        /// is disposed, if the spectrum type is neither WhiteSpectrum nor IntermodTransmitters, or
        /// if anything throws. Both input arrays must hold at least FullPointsPerScan - 1 entries.
        /// </summary>
        public bool UpdateChart_SpectrumTrace(Int64[] ai64ScannedFrequencies, int[] aiSignalStrengths_dBm, int iWhiteSpaceThreshold_dBm)
        {
            try
            {
                if (m_pesgo.IsDisposed) return false;

                int iTransmittersCount = DataGlobals.GrowingListOfIMDCompatibleFrequencies.Count();
                // The count and the array are read separately from the shared list. The loops
                // index aFreqs up to the count, so an array shorter than the count throws, and the
                // catch below turns that into false.
                Int64[] aFreqs = DataGlobals.GrowingListOfIMDCompatibleFrequencies.GetArray(true);

                int iWhichHotspot_A = 700; // NOTE: IMC Hotspot Data starts at offset 700 in annotation graph

                double iYMax = m_pesgo.PeGrid.Configure.ManualMaxY;
                double iYMin = m_pesgo.PeGrid.Configure.ManualMinY;
                // dHeightDivisions holds the whole Y span here, and the positions below divide it.
                // With -118 to -30 it is 88.
                double dHeightDivisions = iYMax - iYMin;
                
                // The transmitter count is recorded only after this check, so a rejected call
                // leaves the previous count for the next clear.
                if ((this.TypeOfSpectrum != SpectrumType.WhiteSpectrum) &&
                    (this.TypeOfSpectrum != SpectrumType.IntermodTransmitters))
                    return false;

                // Inherit the count of the last set of transmitters, for "next" updates...
                m_iCount_PreviousTransmitters = iTransmittersCount;

                ////////////////////////////////////////
                // Set the transmitter hotspots up

                // Set the custom transmitter annotations one by one, on a pure frequency basis
                if (DataGlobals.OurCalcMode != CalvaTro.CalcMode.WhiteSpaceOnly)
                    for (int i = 0; i < iTransmittersCount; i++)
                        UpdateTransmitterAnnotation(i, aFreqs[i], iYMax - (1.0 * (dHeightDivisions / 10.0)), true);

                // Pass over buffered data to spectrum array
                float[] f32ScannedFrequencies = new float[DataGlobals.FullPointsPerScan];
                float[] f32SignalStrengths_dBm = new float[DataGlobals.FullPointsPerScan];

                m_pesgo.PeColor.SubsetColors[0] = System.Drawing.Color.FromArgb(23, 255, 12); // Green spectrum

                // Only FullPointsPerScan - 1 points are copied and passed on. The last entry of
                // each float array stays zero and is not sent.
                for (int i = 0; i < (DataGlobals.FullPointsPerScan - 1); i++)
                {
                    // Frequencies are stored as float, which keeps about seven significant digits.
                    // Around 100 MHz the step between representable values is 8 Hz, so plotted X
                    // positions are rounded.
                    f32ScannedFrequencies[i] = (float) ai64ScannedFrequencies[i];
                    f32SignalStrengths_dBm[i] = (float) aiSignalStrengths_dBm[i];
                }

                // PEvset sets the numbered chart property on the chart handle from a whole array
                // at once, with the point count as the last argument. Reinitialize then rebuilds
                // the chart with the new data.
                Gigasoft.ProEssentials.Api.PEvset(m_pesgo.PeSpecial.HObject, 2135, f32ScannedFrequencies, DataGlobals.FullPointsPerScan - 1); // X data
                Gigasoft.ProEssentials.Api.PEvset(m_pesgo.PeSpecial.HObject, 2140, f32SignalStrengths_dBm, DataGlobals.FullPointsPerScan - 1); // Y data
                m_pesgo.PeFunction.Reinitialize();
                
                // Here onward, switched to doing the vertical lines around the transmitters

                for (int i = 0; i < iTransmittersCount; i++)
                {
                    // Lockout area, from bottom to top
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = (double) ((float) aFreqs[i]);
                    // Each transmitter uses two consecutive slots from 700: a white type-38 point
                    // one unit above the Y minimum, and a black type-45 point two tenths of the
                    // span below the top. With -118 to -30 these are at -117 and -47.6, while the
                    // hotspot from UpdateTransmitterAnnotation sits at -38.8. n transmitters fill
                    // slots 700 to 699 + 2n.
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMin + 1;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 38;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.FromArgb(255, 255, 255);
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = (double) ((float) aFreqs[i]);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMax - (2.0 * (dHeightDivisions / 10.0));
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                }

                // Both are drawn without their own refresh, and this method does not refresh
                // either, so the caller handles the display.
                UpdateChart_DrawWhitespaceThreshold(iWhiteSpaceThreshold_dBm, false);
                UpdateChart_DrawStrictnessLabels(false);

                // Always show the lockout regions (static)
                Annotations pfAnnotations = new Annotations(m_pesgo);
                // A new Annotations wrapper is built for the chart on each call, and the lockout
                // regions are drawn after all the markers.
                pfAnnotations.DrawLockoutRegions(true);

                return true;
            }
            catch (Exception)
            {
                // Any exception, including one from the annotation helpers, becomes false without
                // logging.
                return false;
            }
        }

        /// <summary>
        /// Draws the lockout regions, then posts a fast redraw of this chart to the main UI context
        /// with the chart as state.
        /// </summary>
        public void UpdateChart_LockoutRegions(bool bShow)
        {
            Annotations pfAnnotations = new Annotations(m_pesgo);
            pfAnnotations.DrawLockoutRegions(true);
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);
        }

        /// <summary>
        /// Redraws only the transmitter overlays. It leaves the trace, threshold and legend alone,
        /// and it does not reinitialize or refresh. It returns false in the same cases as
        /// UpdateChart_SpectrumTrace.
        /// </summary>
        public bool UpdateChart_Transmitters()
        {
            try
            {
                if (m_pesgo.IsDisposed) return false;

                int iTransmittersCount = DataGlobals.GrowingListOfIMDCompatibleFrequencies.Count();
                Int64[] aFreqs = DataGlobals.GrowingListOfIMDCompatibleFrequencies.GetArray(true);

                int iWhichHotspot_A = 700; // NOTE: IMC Hotspot Data starts at offset 700 in annotation graph

                double iYMax = m_pesgo.PeGrid.Configure.ManualMaxY;
                double iYMin = m_pesgo.PeGrid.Configure.ManualMinY;
                double dHeightDivisions = iYMax - iYMin;

                if ((this.TypeOfSpectrum != SpectrumType.WhiteSpectrum) &&
                    (this.TypeOfSpectrum != SpectrumType.IntermodTransmitters))
                    return false;
                
                // Always show the lockout regions (static)
                Annotations pfAnnotations = new Annotations(m_pesgo);
                // Here the lockout regions are drawn before the transmitter markers, while
                // UpdateChart_SpectrumTrace draws them last.
                pfAnnotations.DrawLockoutRegions(true);

                // Inherit the count of the last set of transmitters, for "next" updates...
                m_iCount_PreviousTransmitters = iTransmittersCount;

                ////////////////////////////////////////
                // Set the transmitter hotspots up

                // Set the custom transmitter annotations one by one, on a pure frequency basis
                if (DataGlobals.OurCalcMode != CalvaTro.CalcMode.HighVelocity && 
                    DataGlobals.OurCalcMode != CalvaTro.CalcMode.WhiteSpaceOnly &&
                    DataGlobals.OurCalcMode != CalvaTro.CalcMode.Sixty_CPU)
                    for (int i = 0; i < iTransmittersCount; i++)
                        UpdateTransmitterAnnotation(i, aFreqs[i], iYMax - (1.0 * (dHeightDivisions / 10.0)), true);

                // Here onward, we're going to be doing the vertical lines around the transmitters

                Color crImcRed = Color.White;

                // This uses the same slot layout as UpdateChart_SpectrumTrace, with the bottom
                // point in crImcRed, which holds White. The hotspot markers above are skipped in
                // HighVelocity, WhiteSpaceOnly and Sixty_CPU modes, but these line pairs are drawn
                // in every mode.
                for (int i = 0; i < iTransmittersCount; i++)
                {
                    // Lockout area, from bottom to top
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = (double) ((float) aFreqs[i]);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMin + 1;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 38;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = crImcRed;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = (double) ((float) aFreqs[i]);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMax - (2.0 * (dHeightDivisions / 10.0));
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Draws the four smart-frequency classes as marker pairs from slot 700, in the order A, B,
        /// C, D, using the Strictest, Strict, Moderate and Lenient colours. It does not change
        /// m_iCount_PreviousTransmitters, and it does not reinitialize or refresh.
        /// </summary>
        public bool UpdateChart_SmartFrequencySet()
        {
            try
            {
                if (m_pesgo.IsDisposed) return false;

                int iWhichHotspot_A = 700; // NOTE: IMC Hotspot Data starts at offset 700 in annotation graph
                // Classes B, C and D are shifted by iOffset_Class_C, iOffset_Class_D and
                // iOffset_Class_F, which are 10, 20 and 30 Hz, so entries of different classes at
                // the same frequency get distinct X positions.
                int iOffset_Class_C = 10;
                int iOffset_Class_D = 20;
                int iOffset_Class_F = 30;
                
                double iYMax = m_pesgo.PeGrid.Configure.ManualMaxY;
                double iYMin = m_pesgo.PeGrid.Configure.ManualMinY;
                double dHeightDivisions = iYMax - iYMin;
                
                if ((this.TypeOfSpectrum != SpectrumType.WhiteSpectrum) &&
                    (this.TypeOfSpectrum != SpectrumType.IntermodTransmitters))
                    return false;

                ////////////////////////////////////////
                // Show just basic hotspots

                // Lockout area, from bottom to top, left (A)
                Color crImcYellow = GetStrictnessColor(IntermodStrictness.Strictest);
                // Slots run on from one class to the next, so class B starts at 700 + 2 × (count
                // of class A). The total used is twice the sum of all four class counts.
                foreach (SmartFreq sf in DataGlobals.SmartFreqSet_ClassA)
                {
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = Convert.ToDouble((float) sf.m_i64FreqHz);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMin + 1;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 38;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = crImcYellow;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = Convert.ToDouble((float) sf.m_i64FreqHz);
                    // Each class puts its top point lower: the span divided by 6.5, 3.714, 2.6 and
                    // 2.0, measured down from the top. With -118 to -30 (span 88) the tops are
                    // near -43.5, -53.7, -63.8 and -74.
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMax - (dHeightDivisions / 6.5);
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                }

                // left (B)
                Color crImcOrange = GetStrictnessColor(IntermodStrictness.Strict);
                foreach (SmartFreq sf in DataGlobals.SmartFreqSet_ClassB)
                {
                    // The sum is done in float, so at large frequencies the offset is rounded too.
                    // Near 100 MHz a 10 Hz shift lands on 100,000,008, a multiple of 8 Hz.
                    float fFreqOffset = ((float) sf.m_i64FreqHz) + ((float)iOffset_Class_C);
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = Convert.ToDouble(fFreqOffset);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMin + 1;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 38;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = crImcOrange;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = Convert.ToDouble(fFreqOffset);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMax - (dHeightDivisions / 3.714);
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                }

                // left (C)
                Color crImcBlue = GetStrictnessColor(IntermodStrictness.Moderate);
                foreach (SmartFreq sf in DataGlobals.SmartFreqSet_ClassC)
                {
                    float fFreqOffset = ((float) sf.m_i64FreqHz) + ((float) iOffset_Class_D);
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = Convert.ToDouble(fFreqOffset);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMin + 1;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 38;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = crImcBlue;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = Convert.ToDouble(fFreqOffset);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMax - (dHeightDivisions / 2.6);
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                }

                // left (D)
                Color crImcPurple = GetStrictnessColor(IntermodStrictness.Lenient);
                foreach (SmartFreq sf in DataGlobals.SmartFreqSet_ClassD)
                {
                    float fFreqOffset = ((float) sf.m_i64FreqHz) + ((float) iOffset_Class_F);
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = Convert.ToDouble(fFreqOffset);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMin + 1;
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 38;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = crImcPurple;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                    m_pesgo.PeAnnotation.Graph.X[iWhichHotspot_A] = Convert.ToDouble(fFreqOffset);
                    m_pesgo.PeAnnotation.Graph.Y[iWhichHotspot_A] = iYMax - (dHeightDivisions / 2.0);
                    m_pesgo.PeAnnotation.Graph.Type[iWhichHotspot_A] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[iWhichHotspot_A] = Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iWhichHotspot_A] = "";
                    iWhichHotspot_A++;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Flattens one subset by setting each of its PeData.Points points to X 0 and Y -118, the
        /// bottom of the power range set in CreateChart. Any exception is replaced by an
        /// ArgumentException with a fixed message, so the caller sees only that message.
        /// </summary>
        public bool UpdateChart_HideTrace(int iWhichSubset)
        {
            try
            {
                for (int i = 0; i < m_pesgo.PeData.Points; i++)
                {
                    m_pesgo.PeData.X[iWhichSubset, i] = 0;
                    m_pesgo.PeData.Y[iWhichSubset, i] = -118;
                }

            }
            catch (Exception)
            {
                throw new ArgumentException("*** ERROR: UpdateChart_HideTrace: Internal error");
            }

            return true;
        }

        /// <summary>
        /// Builds a fresh Annotations wrapper on the chart for each call. It forwards the
        /// transmitter index, position and visibility to DrawTransmitterHotspot.
        /// </summary>
        public void UpdateTransmitterAnnotation(int iWhichTransmitter, double dXPos, double dYPos, bool bShow)
        {
            Annotations pfAnnot = new Annotations(m_pesgo);
            pfAnnot.DrawTransmitterHotspot(iWhichTransmitter, dXPos, dYPos, bShow);
        }


        #region ============== PUBLIC METHODS ==============
        /// <summary>
        /// Refills the shadow buffer with -118 only when a new acquisition session starts, then
        /// builds the chart. Otherwise the buffer keeps its values across rebuilds.
        /// </summary>
        private void CreateChart_I(SpectrumType eSpectrumType, bool bIsNewDaqSession)
        {
            if (bIsNewDaqSession) // If its a complete restart, we want to force empty arrays...
            {
                for (int i = 0; i < 14000; i++)
                    m_aiShadowValues[i] = -118;
            }
            CreateChart(eSpectrumType);
        }

        /// <summary>
        /// Builds the axes, scaling, plot styles, bottom titles and annotation table for a fresh
        /// scan. NDataPoints is set before the base builds the chart, and leftover annotations are
        /// cleared right after that, before any new overlay is drawn.
        /// </summary>
        public override void CreateChart(SpectrumType eSpectrumType)
        {
            ThisChart = this;
            NDataPoints = DataGlobals.FullPointsPerScan;

            base.CreateChart(eSpectrumType);

            // Hide any annotations leftover from the last time we ran this
            UpdateChart_HidePreviousAnnotations();

            // Bottom X Axis Labels:
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
            // The cast applies to the span, which is then divided by 400 as an integer. A 100 MHz
            // to 500 MHz span gives 400,000,000 / 400 = 1,000,000.
            m_iTraceOffset = (Int64)(DataGlobals.SpectrumTrace_EndFrequency - DataGlobals.SpectrumTrace_StartFrequency) / 400;

            // LHS Y Axis = Power
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, -118, -30);

            // The legend is drawn after SetXScalingMode and SetYScalingMode, so its positions
            // follow the limits they set.
            UpdateChart_DrawStrictnessLabels(false);

            // The fast redraw is posted to the main UI context with the chart as state, rather
            // than called directly here.
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);

            ////////////////// TRUE AXIS 1
            m_pesgo.PeGrid.MultiAxesSubsets[0] = 1;
            // Subsets 0 and 1 each get their own Y axis, and OverlapMultiAxes 2 draws those two
            // axes over the same plot area.
            m_pesgo.PeGrid.MultiAxesSubsets[1] = 1;
            m_pesgo.PeGrid.OverlapMultiAxes[0] = 2;
            m_pesgo.PeGrid.WorkingAxis = 0;

            // Axis 0, the power axis, is moved from the manual -118 to -30 range to
            // ManualScaleControl.None with MinYCoordinate and MaxYCoordinate.
            pecommon.SetYScalingMode(ManualScaleControl.None, this.MinYCoordinate, this.MaxYCoordinate);

            m_pesgo.PeGrid.WorkingAxis = 1;
            // Axis 1 is fixed at 0 to 100 and its axis is not shown.
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0, 100);
            m_pesgo.PeGrid.Option.ShowYAxis = ShowAxis.Empty;

            // WorkingAxis goes back to 0 so that later per-axis settings apply to the power axis.
            m_pesgo.PeGrid.WorkingAxis = 0;

            // Subsets 0 and 2 are drawn as filled areas, and subset 1 as a line.
            m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Area;
            m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Line;
            m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Area;

            m_pesgo.PeLegend.SubsetLineTypes[0] = LineType.SolidMedium;
            m_pesgo.PeLegend.SubsetLineTypes[1] = LineType.SolidMedium;
            m_pesgo.PeLegend.SubsetLineTypes[2] = LineType.SolidMedium;

            String strLabel;
            String strLabel2;
            // The {0:#.#} format keeps at most one decimal and drops a trailing zero. So
            // 433,920,000 Hz shows as 433.9 MHz, and 100,000,000 Hz as 100 MHz.
            strLabel = "Start: " + String.Format("{0:#.#} MHz", (double) (DataGlobals.SpectrumTrace_StartFrequency / 1000000.0));
            strLabel2 = "Stop: " + String.Format("{0:#.#} MHz", (DataGlobals.SpectrumTrace_EndFrequency / 1000000.0));
            m_pesgo.PeString.MultiBottomTitles[0] = strLabel + "||" + strLabel2;
            m_pesgo.PeString.MultiBottomTitles[1] = " ";

            m_pesgo.PeGrid.WorkingAxis = 0;
            m_pesgo.PeGrid.Option.CustomGridNumbersY = true;
            m_pesgo.PeGrid.Option.CustomGridNumbersX = true;
            pecommon.SetCursorPrompting(false, CursorPromptLocation.TopLeft);

            // Zooming is disabled, and cursor prompting was turned off just above, so the view
            // stays on the configured frequency span.
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            /////////////////////////////////////
            //  Static Text Annotation Table
            /////////////////////////////////////
            ((Pesgo)m_pesgo).PeAnnotation.Table.Working = 0;
            ((Pesgo)m_pesgo).PeAnnotation.Table.Rows = 1;
            ((Pesgo)m_pesgo).PeAnnotation.Table.Columns = 6;

            // The table has one row and six columns and sits inside the top left. The dot in cell
            // 0,0 uses the same colour as the table background, and column 0 has zero width.
            m_pesgo.PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.Dot;
            m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(73, 88, 108);
            m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
            m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
            m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;
            m_pesgo.PeAnnotation.Table.Show = true;
            m_pesgo.PeAnnotation.Table.Location = SGraphTALocation.InsideTopLeft;
            m_pesgo.PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.Left;
            m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb(73, 88, 108);
            m_pesgo.PeAnnotation.Table.Border = TABorder.SingleLine;
        }

        #endregion
    }
}
