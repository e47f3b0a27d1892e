/*
 * Draws a bar chart of bucket values across a frequency range, on top of BasicTraces. The
 * constructor and Recreate set the titles, the point and subset counts and the X limits, and both
 * then call CreateChart. CreateChart rebuilds the chart from those fields, sets the X and Y
 * scaling, fills in zero data and adds the plot styles and a one-row annotation table.
 * UpdateHistogram_Real later writes bucket values into the shared MyXData and MyYData buffers and
 * passes them to the chart, so the chart must be built before it is called.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using CalvaTro;

namespace RaldaVan
{
    /// <summary>
    /// Frequency histogram chart derived from the BasicTraces class
    /// Provides Constructors with default values or modifiable values.
    /// </summary>
    public class FreqHistogram : BasicTraces
    {
        public FreqHistogram()
        {
            PeString.MainTitle = this.BRAVATIX_ChartTitle = "Frequency Histogram";
            PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";

            
            
            // One point per scan bin in a single subset; CreateChart reads these fields, so they
            // are set before it is called.
            BRAVATIX_NDataPoints = DataGlobals.FullPointsPerScan;
            BRAVATIX_NSubsets = 1;
            CreateChart();
        }
        /// <summary>
        /// A property is applied only when it differs from its not-specified marker: the text
        /// "&lt;empty&gt;" (compared ignoring case) for strings, ChartingMode.NoChange for the mode
        /// and DataGlobals.PROP_NOT_SPECIFIED_INTEGER for numbers. Any other field keeps its
        /// current value. A null string property makes its Equals call throw.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
                this.ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NDataPoints = props.PropNDataPoints;
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.BRAVATIX_NSubsets = props.PropNSubsets;
            // Start and end frequency become the X limits that CreateChart passes to
            // SetXScalingMode; an end below 1 is replaced there by 1000.
            if (props.PropStartFrequency != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.MinXCoordinate = props.PropStartFrequency;
            if (props.PropEndFrequency != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                this.MaxXCoordinate = props.PropEndFrequency;


            CreateChart();
        }
        /// <summary>
        /// Draws the first iNValues bucket values as bars and sets the remaining points to zero,
        /// writing the same values into every subset. The buffers are flat, so point j of subset i
        /// is at index i * Points + j. Returns false if the control is disposed or if any step
        /// throws (the exception is logged first), and true otherwise.
        /// </summary>
        public bool UpdateHistogram_Real(int[] aiBucketVals, int iNValues) 
        {
            bool bFunctionSuccess = false;
            
            try
            {
                if (this.IsDisposed)
                    return false;

                double iMinX = this.PeGrid.Configure.ManualMinX;
                // Bars are spaced evenly across the manual X range. For example, ManualMinX 0,
                // ManualMaxX 1000 and 100 points give a width of 10, so bucket 3 lands at X = 0 +
                // 3 * 10 + 1 = 31.
                double iWidth = (this.PeGrid.Configure.ManualMaxX-iMinX)/this.PeData.Points;

                for (int i = 0; i < this.PeData.Subsets; i++)
                {
                    // Set X and Y for valid entries in the array
                    for (int j = 0; j < iNValues; j++)
                    {
                        MyXData[i * this.PeData.Points + j] = (float)(iMinX + j * iWidth) + 1;
                        MyYData[i * this.PeData.Points + j] = aiBucketVals[j];
                    }//end  of for j

                    // Set X and Y for unused entries in the array
                    for (int j = iNValues; j < this.PeData.Points; j++)
                    {
                         // Set to zero for unused entries
                        MyXData[i * this.PeData.Points + j] = (float)(iMinX + j * iWidth) + 1;
                        // Points past iNValues keep the same X spacing but get Y 0, so a short
                        // bucket array shows as empty bars instead of values left from an earlier
                        // call.
                        MyYData[i * this.PeData.Points + j] = 0;
                    }//end  of for j
                } // end of for i

                // Each buffer is passed to the chart in a single PEvset call, with the total count
                // Subsets * Points.
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2135, MyXData, this.PeData.Subsets* this.PeData.Points);
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2140, MyYData, this.PeData.Subsets * this.PeData.Points);


                bFunctionSuccess = true;
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }
            return bFunctionSuccess;
        }

        public void CreateChart()
        {
            if (this.IsDisposed)
                return;
            // A maximum below 1 is treated as unset and replaced by 1000, so the X upper limit is
            // positive when scaling is applied.
            if (this.MaxXCoordinate < 1)
            {
                this.MaxXCoordinate = 1000;
            }
            
            CreateChartCommon_I();

            pecommon.SetXScalingMode(ManualScaleControl.MinMax, MinXCoordinate, MaxXCoordinate);
            // Y scaling fixes only the minimum, at 0, so bars start from the baseline while the
            // chart chooses the top.
            pecommon.SetYScalingMode(ManualScaleControl.Min, 0, MaxYCoordinate);

            UpdateData_Zero();             // Populate the chart with zero data

            // Plotting methods are set for subset slots 0 to 2 (bar, bar, line). With the single
            // subset the constructor asks for, slot 0 is the one shown, and only slot 0 gets a
            // label, colour and line type below.
            this.PePlot.Methods[0] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.Bar;
            this.PePlot.Methods[1] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.Bar;
            this.PePlot.Methods[2] = Gigasoft.ProEssentials.Enums.SGraphPlottingMethods.Line;

            this.PeString.SubsetLabels[0] = "Intermod Products";
            this.PeColor.SubsetColors[0] = Color.FromArgb(23, 255, 12);
            this.PeLegend.SubsetLineTypes[0] = Gigasoft.ProEssentials.Enums.LineType.MediumSolid;

            
            // Annotation - white table
            this.PeAnnotation.Table.Working = 0;
            // The annotation table has one row and six columns. Only cell [0,1] is set up, as
            // white text with an empty string, and column 0 gets zero width.
            this.PeAnnotation.Table.Rows = 1;
            this.PeAnnotation.Table.Columns = 6;
            this.PeAnnotation.Table.Type[0, 1] = Gigasoft.ProEssentials.Enums.LegendAnnotationType.Text;
            this.PeAnnotation.Table.Color[0, 1] = Color.FromArgb(255, 255, 255);
            this.PeAnnotation.Table.Text[0, 1] = "";
            this.PeAnnotation.Table.ColumnWidth[0] = 00;
            this.PeAnnotation.Table.ColumnWidth[1] = 25;
            this.PeAnnotation.Table.Show = true;
            this.PeAnnotation.Table.Location = Gigasoft.ProEssentials.Enums.SGraphTALocation.InsideAxis;
            this.PeAnnotation.Table.AxisLocation = Gigasoft.ProEssentials.Enums.SGraphTAAxisLocation.Top;
            this.PeAnnotation.Table.BackColor = Color.FromArgb(73, 88, 108); // 73, 88, 108
            this.PeAnnotation.Table.Border = Gigasoft.ProEssentials.Enums.TABorder.FlatThin;
        }
    }
}
