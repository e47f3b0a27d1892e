/*
 * Draws two spectrum traces on one graph control so they can be compared, the first in yellow and
 * the second in lime green. Callers load the static frequency, amplitude and count properties for
 * both traces. They then call CreateChart, directly or through Recreate, which sizes the X axis to
 * the union of the two spans and applies the styling, and UpdateTraces, which copies the samples
 * into the control. The trace data and the computed span are static, so every instance reads and
 * overwrites the same values. Both methods end with ReinitializeResetImage so the control rebuilds
 * its image from the new settings.
 */
using ControlsBRAVATIX;
using CalvaTro;
using Gigasoft.ProEssentials; // For Pesgo
using Gigasoft.ProEssentials.Enums; // For ManualScaleControl
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RaldaVan
{
    public class RFXCompareTraces : BasicTracesRFX
    {
        /// <summary>
        /// Lower of the two traces' first frequencies, set by CreateChart and used for the X axis
        /// minimum and the Start title; static, so shared by all instances.
        /// </summary>
        protected static long m_i64StartFreqHz;
        public static long StartFreqHz
        {
            get { return m_i64StartFreqHz; }
            set
            {
                m_i64StartFreqHz = value;
            }
        }

        /// <summary>
        /// Higher of the two traces' last frequencies, set by CreateChart and used for the X axis
        /// maximum and the Stop title.
        /// </summary>
        protected static long m_i64EndFreqHz;
        public static long EndFreqHz
        {
            get { return m_i64EndFreqHz; }
            set
            {
                m_i64EndFreqHz = value;
            }
        }

        /// <summary>
        /// Trace 1 frequencies in Hz, paired by index with TraceAmplitudes_dBm_1. Only the first
        /// Count_DataPoints_Trace1 entries are read, and CreateChart takes entries 0 and count-1 as
        /// the trace's span.
        /// </summary>
        protected static long[] m_ai64TraceFrequenciesHz_1;
        public static long[] TraceFrequenciesHz_1
        {
            get { return m_ai64TraceFrequenciesHz_1; }
            set
            {
                m_ai64TraceFrequenciesHz_1 = value;
            }
        }

        protected static int[] m_aiTraceAmplitudes_dBm_1;
        public static int[] TraceAmplitudes_dBm_1
        {
            get { return m_aiTraceAmplitudes_dBm_1; }
            set
            {
                m_aiTraceAmplitudes_dBm_1 = value;
            }
        }

        /// <summary>
        /// Number of valid trace 1 samples. Both trace 1 arrays must hold at least this many, and
        /// CreateChart needs it to be at least 1 because it reads index count-1.
        /// </summary>
        protected static int m_iCount_DataPoints_Trace1;
        public static int Count_DataPoints_Trace1
        {
            get { return m_iCount_DataPoints_Trace1; }
            set
            {
                m_iCount_DataPoints_Trace1 = value;
            }
        }

        /// <summary>
        /// Trace 2 counterparts of the trace 1 frequency array, amplitude array and count above,
        /// under the same length rules.
        /// </summary>
        protected static long[] m_ai64TraceFrequenciesHz_2;
        public static long[] TraceFrequenciesHz_2
        {
            get { return m_ai64TraceFrequenciesHz_2; }
            set
            {
                m_ai64TraceFrequenciesHz_2 = value;
            }
        }

        protected static int[] m_aiTraceAmplitudes_dBm_2;
        public static int[] TraceAmplitudes_dBm_2
        {
            get { return m_aiTraceAmplitudes_dBm_2; }
            set
            {
                m_aiTraceAmplitudes_dBm_2 = value;
            }
        }

        protected static int m_iCount_DataPoints_Trace2;
        public static int Count_DataPoints_Trace2
        {
            get { return m_iCount_DataPoints_Trace2; }
            set
            {
                m_iCount_DataPoints_Trace2 = value;
            }
        }

        public RFXCompareTraces(Pesgo pesgo, string strTitle, string strSubTitle)
            : base(pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium)
        {
        }

        /// <summary>
        /// Replaces the title, subtitle, axis labels, point count and subset count only when the
        /// properties carry a real value. The text sentinel "&lt;empty&gt;", in any letter case,
        /// and PROP_NOT_SPECIFIED_INTEGER leave the current setting in place. The chart is then
        /// rebuilt by CreateChart, so the static trace data must already be loaded.
        /// </summary>
        public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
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
        /// Copies both traces into subsets 0 and 1 and returns true. Returns false without touching
        /// the chart if the control has been disposed, and also after logging any exception thrown
        /// while filling it.
        /// </summary>
        public bool UpdateTraces()
        {
            bool bRetVal = false;

            try
            {
                if (m_pesgo.IsDisposed)
                {
                    return bRetVal;
                }

                bool bIsVariableStepSize = false;

                if (bIsVariableStepSize)
                {
                    pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
                }
                else
                {
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
                }

                m_pesgo.PeData.Subsets = 2;
                // Both subsets share one point count. The shorter trace repeats its last point
                // across its tail points, so the extra points add no visible segments.
                m_pesgo.PeData.Points = Math.Max(Count_DataPoints_Trace1, Count_DataPoints_Trace2);

                m_pesgo.PeColor.SubsetColors[0] = Color.Yellow;
                // Trace 1 samples go into subset 0 point by point, each frequency as X and each
                // amplitude as Y.
                for (var i = 0; i < Count_DataPoints_Trace1; i++)
                {
                    m_pesgo.PeData.X[0, i] = TraceFrequenciesHz_1[i];
                    m_pesgo.PeData.Y[0, i] = TraceAmplitudes_dBm_1[i];
                }
                // Pads trace 1 from its own end up to the shared point count. Example: trace 1 has
                // 3 points and trace 2 has 5, so Points is 5 and indices 3 and 4 repeat index 2.
                // The i > 0 test stops this loop when the count is 0, where index count-1 would be
                // -1.
                for (var i = Count_DataPoints_Trace1; i > 0 && i < m_pesgo.PeData.Points; i++)
                {
                    m_pesgo.PeData.X[0, i] = TraceFrequenciesHz_1[Count_DataPoints_Trace1 - 1];
                    m_pesgo.PeData.Y[0, i] = TraceAmplitudes_dBm_1[Count_DataPoints_Trace1 - 1];
                }

                m_pesgo.PeColor.SubsetColors[1] = Color.LimeGreen;
                for (var i = 0; i < Count_DataPoints_Trace2; i++)
                {
                    m_pesgo.PeData.X[1, i] = TraceFrequenciesHz_2[i];
                    m_pesgo.PeData.Y[1, i] = TraceAmplitudes_dBm_2[i];
                }
                // Same padding for trace 2; it only has work to do when trace 2 is the shorter
                // trace.
                for (var i = Count_DataPoints_Trace2; i > 0 && i < m_pesgo.PeData.Points; i++)
                {
                    m_pesgo.PeData.X[1, i] = TraceFrequenciesHz_2[Count_DataPoints_Trace2 - 1];
                    m_pesgo.PeData.Y[1, i] = TraceAmplitudes_dBm_2[Count_DataPoints_Trace2 - 1];
                }

                m_pesgo.PeFunction.ReinitializeResetImage();

                bRetVal = true;
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }

            return bRetVal;
        }

        /// <summary>
        /// Computes the shared span, builds the base compare-traces chart, then sets scaling, line
        /// plotting, the Start/Stop bottom title and the annotation table. Both frequency arrays
        /// must be non-null and both counts at least 1, because their first and last entries are
        /// read before anything else.
        /// </summary>
        public void CreateChart()
        {
            ThisChart = this;
            long i64StartFreqHz_1 = TraceFrequenciesHz_1[0];
            long i64StartFreqHz_2 = TraceFrequenciesHz_2[0];

            long i64EndFreqHz_1 = TraceFrequenciesHz_1[Count_DataPoints_Trace1 - 1];
            long i64EndFreqHz_2 = TraceFrequenciesHz_2[Count_DataPoints_Trace2 - 1];

            // The span covers both traces. For example, trace 1 at 100 to 200 MHz and trace 2 at
            // 150 to 300 MHz give 100 MHz to 300 MHz.
            StartFreqHz = Math.Min(i64StartFreqHz_1, i64StartFreqHz_2);
            EndFreqHz = Math.Max(i64EndFreqHz_1, i64EndFreqHz_2);

            CreateChart(SpectrumType.CompareTraces);

            // The X axis is fixed to exactly that span; the long Hz values are narrowed to float
            // for the control.
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, (float)(StartFreqHz), (float)(EndFreqHz));
            pecommon.SetYScalingMode(ManualScaleControl.MinMax, -118.0, -30.0);

            // Post queues the redraw on the main UI context instead of running it inline, so when
            // this runs on that context the redraw happens after the method returns.
            DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);

            bool bIsVariableStepSize = false;

            if (bIsVariableStepSize)
            {
                pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
            }
            else
            {
                pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
            }

            m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
            m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Line;

            m_pesgo.PeLegend.SubsetLineTypes[0] = LineType.HorizonatalLine;
            m_pesgo.PeLegend.SubsetLineTypes[1] = LineType.HorizonatalLine;

            // Hz are divided by 1e6 for display, so 2412000000 Hz becomes "2412 MHz". The Start
            // and Stop parts are joined with "||" into the first bottom title, and the second
            // bottom title is a single space.
            string strMultiTitleCursDataLeft = "Start: " + string.Format("{0:#.#} MHz", StartFreqHz / 1e+6);
            string strMultiTitleCursDataRight = "Stop: " + string.Format("{0:#.#} MHz", EndFreqHz / 1e+6);
            m_pesgo.PeString.MultiBottomTitles[0] = strMultiTitleCursDataLeft + "||" + strMultiTitleCursDataRight;
            m_pesgo.PeString.MultiBottomTitles[1] = " ";

            m_pesgo.PeGrid.WorkingAxis = 0;
            m_pesgo.PeGrid.Option.CustomGridNumbersY = true;
            m_pesgo.PeGrid.Option.CustomGridNumbersX = true;

            // Cursor prompting is switched off and zooming disallowed, so the view keeps the
            // computed span.
            pecommon.SetCursorPrompting(false, Gigasoft.ProEssentials.Enums.CursorPromptLocation.ControlBottomCenter);
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            // A one-row, six-column annotation table is shown at the bottom center. Column 0 has
            // zero width, and the first cell's colour matches the table background.
            m_pesgo.PeAnnotation.Table.Working = 0;
            m_pesgo.PeAnnotation.Table.Rows = 1;
            m_pesgo.PeAnnotation.Table.Columns = 6;
            m_pesgo.PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.NoLines;
            m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(73, 88, 108);
            m_pesgo.PeAnnotation.Table.Text[0, 1] = "";
            m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
            m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;
            m_pesgo.PeAnnotation.Table.Show = true;
            m_pesgo.PeAnnotation.Table.Location = SGraphTALocation.BottomCenter;
            m_pesgo.PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.BottomAxis;
            m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb(73, 88, 108);
            m_pesgo.PeAnnotation.Table.Border = Gigasoft.ProEssentials.Enums.TABorder.Simple;

            m_pesgo.PeFunction.ReinitializeResetImage();
        }
    }
}
