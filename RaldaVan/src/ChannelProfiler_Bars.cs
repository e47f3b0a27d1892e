/*
 * Draws a bar chart of a per-channel percentage for the channels of the current ISM mode, built on
 * a ProEssentials chart. The constructor sets titles, one subset and a point count, then calls
 * CreateChart, which applies styling, fixes the Y axis at 0 to 100 and zeroes the data. Recreate
 * applies overrides from an InitialProperties object, rebuilds the point labels from the mode's
 * channel list and calls CreateChart again. UpdateData_Real reads the global channel percentages
 * and current channel, colours the bars, pushes the X and Y arrays to the chart and then redraws
 * three annotations per channel from the density centres. UpdateData_Test and UpdateData_Zero fill
 * the same arrays with synthetic values or zeros.
 */
using System;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;

namespace RaldaVan
{
    public class ChannelProfiler_Bars : MyPego
    {
        /// <summary>
        /// Seeded from the clock tick count; the explicit cast to int keeps only the low 32 bits in
        /// the default unchecked context. Only UpdateData_Test draws from it.
        /// </summary>
        protected System.Random Rand_Num = new Random((int)System.DateTime.Now.Ticks);
        /// <summary>
        /// Phase factor for the sine term in UpdateData_Test; at its initial value of 1 the term is
        /// sin(0.075) * 30, about 2.25.
        /// </summary>
        protected int m_nSinCounter = 1;

        public ChannelProfiler_Bars()
        {
            BRAVATIX_ChartTitle = "Channel Trace";
            BRAVATIX_ChartSubtitle = "% Available Throughput";
            BRAVATIX_NSubsets = 1;
            // In the designer the IsmBand singleton is not consulted, and a constant channel count
            // is used instead.
            if (DesignMode)
            {
                BRAVATIX_NDataPoints = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            }
            else
            {
                BRAVATIX_NDataPoints = IsmBand.Instance.GetCountSupportedChannels();
            }

            BRAVATIX_XAxisLabel = "Channel";
            BRAVATIX_YAxisLabel = "% Available Throughput";
            // Same light green that UpdateData_Real resets every point to before highlighting the
            // current channel.
            PeColor.SubsetColors[0] = Color.FromArgb(128, 255, 128);

            // Runs last so the titles, labels and counts set above are in place when the chart is
            // configured and zeroed.
            CreateChart();
        }

        /// <summary>
        /// Each property is applied only when it differs from its "not specified" marker:
        /// "&lt;empty&gt;" for strings, compared case-insensitively, and
        /// DataGlobals.PROP_NOT_SPECIFIED_INTEGER for integers. The string properties must be
        /// non-null, because Equals is called on them.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
                ThisChartingMode = props.PropChartingMode;

            if (props.PropChartingMode != ChartingMode.NoChange)
                ThisChartingMode = props.PropChartingMode;

            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartTitle = props.PropChartTitle;

            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;

            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;

            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;

            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                // The chained assignment sets the chart's point count and the base class's count
                // to the same value.
                this.PeData.Points = BRAVATIX_NDataPoints = props.PropNDataPoints;

                // Old labels are cleared first so labels from a previous mode or count do not
                // remain.
                this.PointLabels.Clear();

                // Labels come from the channel list of the current mode, so the requested point
                // count must not exceed that list's length or indexing throws. In any other mode
                // the label list stays empty.
                switch (IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        for (int i = 0; i < PeData.Points; i++)
                            PointLabels.Add(IsmBand.AvailableChannels24X[i].ToString());

                        break;
                    case IsmMode.ISM_5X:
                        for (int i = 0; i < PeData.Points; i++)
                            PointLabels.Add(IsmBand.AvailableChannels5X[i].ToString());

                        break;
                }
            }

            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NSubsets = props.PropNSubsets;


            // Called after the counts are updated so CreateChart zeroes arrays of the new size.
            CreateChart();
        }

        /// <summary>
        /// Returns false when disposed or when any exception is caught and logged, otherwise true
        /// after sending the arrays to the chart.
        /// </summary>
        public override bool UpdateData_Test()
        {
            try
            {
                if (IsDisposed)
                    return false;

                int nSubsetXIndex;
                int nSubsetYIndex;

                for (int nSubset = 0; nSubset < PeData.Subsets; nSubset++)
                {
                    nSubsetXIndex = nSubset * PeData.Points;
                    for (int nPoint = 0; nPoint < PeData.Points; nPoint++)
                    {
                        // X is the point index, so the bars sit at 0, 1, 2 and so on.
                        MyXData[nSubsetXIndex + nPoint] = (float)(nPoint);

                        // Value is sin(counter * 0.075) * 30 plus a random amount in [0, 15) plus
                        // 50. With a counter of 1 and a random draw of 0.5, that gives 2.25 + 7.5
                        // + 50 = 59.75.
                        float fRandomValue = (float)((Math.Sin((m_nSinCounter) * (7.5 / 100)) * 30 ) + (Rand_Num.NextDouble() * 15) + 50);
                        // The base value is written to the third subset's slice of MyYData. Subset
                        // 0 gets 90% of it and subset 1 gets 110%, so 59.75 becomes about 53.78
                        // and 65.73. MyYData must hold at least three times Points, whatever the
                        // subset count. Each outer iteration redraws the random values, and the
                        // last one remains.
                        nSubsetYIndex = 2 * PeData.Points + nPoint;
                        MyYData[nSubsetYIndex] = fRandomValue;
                        MyYData[0 * PeData.Points + nPoint] = MyYData[nSubsetYIndex] * .90F;
                        MyYData[1 * PeData.Points + nPoint] = MyYData[nSubsetYIndex] * 1.10F;
                    }
                }

                // The count passed is Subsets * Points, so only that many leading elements of each
                // array reach the chart.
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);	// FloatXDataArray
                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);	// FloatYDataArray

            }
            catch (Exception excep)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(excep.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Zeroes X and Y for every subset and point, then sends both arrays. Returns false if the
        /// control is disposed or an exception is caught.
        /// </summary>
        public override bool UpdateData_Zero()
        {
            try
            {
                if (IsDisposed)
                    return false;


                int nSubsetXIndex;

                for (int nSubset = 0; nSubset < PeData.Subsets; nSubset++)
                {
                    nSubsetXIndex = nSubset * PeData.Points;
                    for (int nPoint = 0; nPoint < PeData.Points; nPoint++)
                    {
                        MyXData[nSubsetXIndex + nPoint] = (float)0;
                        MyYData[nSubsetXIndex + nPoint] = (float)0;
                    }
                }

                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);	// FloatXDataArray
                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);	// FloatYDataArray

            }
            catch (Exception excep)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(excep.Message.ToString());
                return false;
            }

            return true;
        }


        /// <summary>
        /// NewData is ignored; the chart always reads from the shared globals through the
        /// parameterless overload.
        /// </summary>
        public override bool UpdateData_Real(float[] NewData)
        {
            return UpdateData_Real();
        }

        /// <summary>
        /// For each channel whose density centre is 0 or more, rewrites its three annotation slots
        /// at the positions DrawDensityCenterAnnotations uses, with type 0 and empty text. Type 0
        /// is the same value Draw uses when a centre is 0 or less.
        /// </summary>
        public void ResetDensityCenterAnnotations()
        {
            int nChannel = 0;

            try
            {
                if (IsDisposed)
                    return;

                // The subset loop repeats identical writes for each subset, since nothing inside
                // depends on nSubset.
                for (int nSubset = 0; nSubset < PeData.Subsets; nSubset++)
                {
                    for (int nPoint = 0; nPoint < PeData.Points; nPoint++)
                    {
                        switch (IsmBand.Instance.CurrentIsmMode)
                        {
                            case IsmMode.ISM_24X:
                                nChannel = IsmBand.AvailableChannels24X[nPoint];
                                break;
                            case IsmMode.ISM_5X:
                                nChannel = IsmBand.AvailableChannels5X[nPoint];
                                break;
                            default:
                                // In an unknown ISM mode the method returns at the first point
                                // without changing any annotation.
                                return;
                        }

                        int nChannelIndex = IsmBand.Instance.GetChannelIndex(nChannel);

                        if (MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex] >= 0)
                        {
                            // Slots are indexed by channel number, not point index, three per
                            // channel: channel 6 uses slots 18, 19 and 20.
                            int nAnnotationIndex = nChannel * 3;
                            PeAnnotation.Graph.X[nAnnotationIndex] = (double)nChannel - 0.5;
                            PeAnnotation.Graph.Y[nAnnotationIndex] = (double)(MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex] + 10);
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 0;
                            PeAnnotation.Graph.Color[nAnnotationIndex] = Color.Black;
                            PeAnnotation.Graph.Text[nAnnotationIndex] = "";

                            nAnnotationIndex = 1 + nChannel * 3;
                            PeAnnotation.Graph.X[nAnnotationIndex] = (double)nChannel + 0.5;
                            PeAnnotation.Graph.Y[nAnnotationIndex] = (double)MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex];
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 0;
                            PeAnnotation.Graph.Color[nAnnotationIndex] = Color.Black;
                            PeAnnotation.Graph.Text[nAnnotationIndex] = "";

                            nAnnotationIndex = 2 + nChannel * 3;
                            PeAnnotation.Graph.X[nAnnotationIndex] = (double)nChannel + 0.5;
                            PeAnnotation.Graph.Y[nAnnotationIndex] = (double)MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex];
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 0;
                            PeAnnotation.Graph.Color[nAnnotationIndex] = Color.Black;
                            PeAnnotation.Graph.Text[nAnnotationIndex] = "";
                        }
                    }
                }


            }
            catch (Exception excep)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(excep.Message.ToString());
                return;
            }

            return;

        }

        /// <summary>
        /// Writes three annotations per channel. The first is at x = channel - 0.5, y = centre +
        /// 10. The second and third are at x = channel + 0.5, y = centre. When the centre is 0 or
        /// less, all three get type 0; otherwise they get 46, 47 and 71. For channel 11 with centre
        /// 40, slot 33 is at (10.5, 50) and slots 34 and 35 are at (11.5, 40).
        /// </summary>
        public void DrawDensityCenterAnnotations()
        {
            int nChannel = 0;

            try
            {
                if (IsDisposed)
                    return;

                for (int nSubset = 0; nSubset < PeData.Subsets; nSubset++)
                {
                    for (int nPoint = 0; nPoint < PeData.Points; nPoint++)
                    {
                        switch (IsmBand.Instance.CurrentIsmMode)
                        {
                            case IsmMode.ISM_24X:
                                nChannel = IsmBand.AvailableChannels24X[nPoint];
                                break;
                            case IsmMode.ISM_5X:
                                nChannel = IsmBand.AvailableChannels5X[nPoint];
                                break;
                            default:
                                return;
                        }

                        // GetChannelIndex maps the channel number to a DensityCenters index, while
                        // the annotation slot below is derived from the channel number itself.
                        int nChannelIndex = IsmBand.Instance.GetChannelIndex(nChannel);
                        int nAnnotationIndex = nChannel * 3;
                        PeAnnotation.Graph.X[nAnnotationIndex] = (double)nChannel - 0.5;
                        PeAnnotation.Graph.Y[nAnnotationIndex] = (double)(MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex] + 10);
                        if (MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex] <= 0)
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 0;
                        else
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 46;
                        PeAnnotation.Graph.Color[nAnnotationIndex] = Color.Black;
                        PeAnnotation.Graph.Text[nAnnotationIndex] = "";

                        nAnnotationIndex = 1 + nChannel * 3;
                        PeAnnotation.Graph.X[nAnnotationIndex] = (double)nChannel + 0.5;
                        PeAnnotation.Graph.Y[nAnnotationIndex] = (double)MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex];
                        if (MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex] <= 0)
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 0;
                        else
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 47;
                        PeAnnotation.Graph.Color[nAnnotationIndex] = Color.Black;
                        PeAnnotation.Graph.Text[nAnnotationIndex] = "";

                        nAnnotationIndex = 2 + nChannel * 3;
                        PeAnnotation.Graph.X[nAnnotationIndex] = (double)nChannel + 0.5;
                        PeAnnotation.Graph.Y[nAnnotationIndex] = (double)MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex];
                        if (MiriLor.OpenwrtGlobals.DensityCenters[nChannelIndex] <= 0)
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 0;
                        else
                            PeAnnotation.Graph.Type[nAnnotationIndex] = 71;
                        // Only the third annotation of each channel gets this orange colour; the
                        // other two are black.
                        PeAnnotation.Graph.Color[nAnnotationIndex] = Color.FromArgb(0xea, 0x7b, 0x35 );
                        PeAnnotation.Graph.Text[nAnnotationIndex] = "";
                    }
                }


            }
            catch (Exception excep)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(excep.Message.ToString());
                return;
            }

            return;

        }

        /// <summary>
        /// Reads the global channel percentages into subset 0 and highlights the current channel's
        /// bar in orange. It then sends the arrays and redraws the density-centre annotations.
        /// Returns false when disposed, in an unknown ISM mode or on a caught exception.
        /// </summary>
        public override bool UpdateData_Real()
        {

            int nChannel = 0;
            // Read once before the loop, so every bar is compared against the same snapshot of the
            // current channel.
            int nCurrentChannel = MiriLor.OpenwrtGlobals.CurrentChannel;

            try
            {
                if (IsDisposed)
                    return false;

                int nSubsetIndex;

                for (int nSubset = 0; nSubset < PeData.Subsets; nSubset++)
                {
                    for (int nPoint = 0; nPoint < PeData.Points; nPoint++)
                    {
                        float fValue = 0;

                        switch (IsmBand.Instance.CurrentIsmMode)
                        {
                            case IsmMode.ISM_24X:
                                nChannel = IsmBand.AvailableChannels24X[nPoint];
                                break;
                            case IsmMode.ISM_5X:
                                nChannel = IsmBand.AvailableChannels5X[nPoint];
                                break;
                            default:
                                // An unknown mode exits before any array is sent or any annotation
                                // is drawn.
                                return false;
                        }
                        // Each point is reset to the default green on every call, so a bar
                        // highlighted earlier loses its highlight once the current channel
                        // changes.
                        PeColor.PointColors[nSubset, nPoint] = Color.FromArgb(128, 255, 128);

                        if ( nCurrentChannel == nChannel)
                            PeColor.PointColors[nSubset, nPoint] = Color.FromArgb(255, 155, 0);

                        // Colouring applies to every subset, but only subset 0 continues on to
                        // receive data; all other subsets skip the rest of the iteration.
                        switch (nSubset)
                        {
                            case 0:
                                break;
                            case 1:
                                continue;
                            case 2:
                                continue;
                            default:
                                continue;
                        }

                        nSubsetIndex = nSubset * PeData.Points;

                        MyXData[nSubsetIndex + nPoint] = (float)(nPoint);

                        // The percentage table is indexed by channel number, not by point index or
                        // by the index from GetChannelIndex.
                        fValue = (float)MiriLor.OpenwrtGlobals.BelridexChannelPercentages[nChannel];

                        MyYData[nSubsetIndex + nPoint] = fValue;
                    }
                }

                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);	// FloatXDataArray
                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);	// FloatYDataArray

                // Annotations are redrawn after the data is sent, using the same per-mode channel
                // list as the bars.
                DrawDensityCenterAnnotations();

            }
            catch (Exception excep)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(excep.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Order matters: the shared base setup runs first, existing bar annotations are removed,
        /// chart options are applied, and the data is zeroed last. Returns without changes if the
        /// control is disposed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed)
                return;

            CreateChartCommon_I();
            Annotations annot = new Annotations(this);
            annot.RemoveAllBarAnnotations();

            // Focal Rectangle is outline of bar that is "active" in some sense
            PeUserInterface.Allow.FocalRect = false;

            // Bars or Ribbons ?
            PePlot.Method = GraphPlottingMethod.Bar;

            // Show no grid lines
            PeGrid.LineControl = GridLineControl.None;

            PePlot.Allow.Ribbon = true;

            PeUserInterface.Allow.Zooming = AllowZooming.HorzAndVert;
            PeUserInterface.Allow.ZoomStyle = ZoomStyle.XorLines;

            pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);	// QuickBackground
            pecommon.PlotOptions(true);
            pecommon.SetFonts();
            pecommon.SetLegendStyle(LegendStyle.OneLine);
            pecommon.SetCursorPrompting(false, CursorPromptLocation.TrackBall);
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

            PeLegend.SimplePoint = true;
            PeLegend.SimpleLine = true;
            PeLegend.Style = LegendStyle.OneLine;
            // Allows subsets to stack on one bar when more than one subset is filled.
            PePlot.Allow.StackedData = true;

            // Annotation settings
            PeAnnotation.Show = true;
            PeFont.GraphAnnotationTextSize = 100;

            PeUserInterface.Menu.AnnotationControl = false;

            //customize the Y axis
            PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
            // The Y range is fixed at 0 to 100 whatever the data holds, matching the percentage
            // scale.
            PeGrid.Configure.ManualMinY = 0;
            PeGrid.Configure.ManualMaxY = 100;

            // Starts the chart with zeroed data; MyXData and MyYData must already hold Subsets *
            // Points elements.
            UpdateData_Zero();
        }


    }
}
