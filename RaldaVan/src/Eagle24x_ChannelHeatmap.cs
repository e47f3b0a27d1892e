/*
 * Shows per-channel values as a waterfall heatmap: each sweep is a row and each channel is a band
 * of points. The constructor and Recreate size the chart from the channel count and the points per
 * channel. CreateChart then scales the X axis, labels channels through DrawChannelAnnotations and
 * zeroes the data. Each UpdateData_Real call has UpdateData_CircQ_I add one row, built from the
 * current scan results, to the circular queue CircQData. It then reads the queued rows in order,
 * rescales them, sends X, Y and Z buffers to the chart, and shows the elapsed time in an optional
 * form's title.
 */
#pragma warning disable 1591
#pragma warning disable 0108
#pragma warning disable 0169
#pragma warning disable 0414

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Drawing;

namespace RaldaVan
{
    public class Eagle24x_ChannelHeatmap : BasicChannelHeatmap
    {
        // Constructor
        public Eagle24x_ChannelHeatmap(CalvaTro.ChartingMode eChartingMode)
            : base(eChartingMode)
        {

            this.ThisChartingMode = eChartingMode;

            // Set the Main and Sub Titles...
            //
            PeString.MainTitle = this.BRAVATIX_ChartTitle = "Channel Waterfall View";
            PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "% Maximal Throughput";
            PeString.XAxisLabel = this.BRAVATIX_XAxisLabel = "Channel";
            PeString.YAxisLabel = this.BRAVATIX_YAxisLabel = "Sweep";

            this.NCHANNELS = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;
            // One extra channel's worth of points is reserved beyond NCHANNELS; with 11 channels
            // and 10 points per channel that gives (11 + 1) * 10 = 120 points.
            this.MAX_FREQUENCIES = ((this.NCHANNELS +1) * POINTS_PER_CHANNEL);

            // Each subset is one sweep row.
            this.BRAVATIX_NSubsets = MAX_SWEEPS;
            this.BRAVATIX_NDataPoints = ((this.NCHANNELS + 1) * POINTS_PER_CHANNEL);

            this.CreateChart();
        }


        /// <summary>
        /// Applies only properties that carry a value; strings equal to "&lt;empty&gt;" (in any
        /// case), integers equal to PROP_NOT_SPECIFIED_INTEGER and the NoChange mode keep the
        /// current settings. Afterwards the chart is rebuilt.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                this.BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            if (CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER != props.PropNDataPoints)
            {
                // A channel count, handled below, overrides this point count because it recomputes
                // both values.
                this.BRAVATIX_NDataPoints = this.MAX_FREQUENCIES = props.PropNDataPoints;
            }
            if (CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER != props.PropNSubsets)
            {
                this.BRAVATIX_NSubsets = props.PropNSubsets;
            }
            if (CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER != props.PropNChannels)
            {
                // Points per channel change only when a channel count is supplied: 10 for
                // Radio24x, 8 for Radio5x, and unchanged for any other mode.
                switch(CalvaTro.DataGlobals.CurrentRadioMode)
                {
                    case CalvaTro.RadioMode.Radio24x:
                    {
                        POINTS_PER_CHANNEL = 10;
                    }
                    break;
                    case CalvaTro.RadioMode.Radio5x:
                    {
                        POINTS_PER_CHANNEL = 8;
                    }
                    break;
                }

                this.NCHANNELS = props.PropNChannels;
                this.MAX_FREQUENCIES = ((this.NCHANNELS + 1) * POINTS_PER_CHANNEL);

                this.BRAVATIX_NDataPoints = ((this.NCHANNELS + 1) * POINTS_PER_CHANNEL);
            }

            // The rebuild runs after every field is set, so scaling and labels use the new counts.
            CreateChart();

        }
        
        // Update Circ Q: Every time we get new amplitude scans...


        protected new bool UpdateData_CircQ_I()
        {
            // Builds one row of MAX_FREQUENCIES floats and adds it to CircQData. The new modifier
            // hides the base method, so only calls made through this type, such as
            // UpdateData_Real, reach it.
            try
            {

                // Points zeroed at each side of a channel band, which leaves a gap between
                // channels.
                int EDGE_ONE_SIDE = 2;
                // A fresh buffer on every call, so rows already added are never overwritten by
                // this method.
                float[] fBuffer = new float[MAX_FREQUENCIES];

                // Walks PeData.Points / POINTS_PER_CHANNEL channel slots; the range check below
                // skips the trailing reserved slot, which stays zero.
                for (int nPoints = 0; nPoints < (PeData.Points / POINTS_PER_CHANNEL); nPoints++)
                {
                    int hh = CalvaTro.DataGlobals.EagleScanResults_Charts.Current(nPoints);
                    int xx = nPoints + 1;

                    if ((xx >= 1) && (xx <= NCHANNELS))
                    {
                        for (int i = 0; i < POINTS_PER_CHANNEL; i++)
                        {
                            fBuffer[((xx - 1) * POINTS_PER_CHANNEL) + i] = (float)(hh);

                            // With 10 points per channel, indexes 0, 1, 8 and 9 are zero and 2 to
                            // 7 carry the value; with 8 points, 2 to 5 carry it.
                            if ((i <= (EDGE_ONE_SIDE - 1)) || (i >= (POINTS_PER_CHANNEL - EDGE_ONE_SIDE)))
                            {
                                fBuffer[((xx - 1) * POINTS_PER_CHANNEL) + i] = 0.0f;
                            }
                        }
                    }
                   
                }
                CircQData.Add(fBuffer);

            }
            catch (Exception ex)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber();
                CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;

            }

            return true;
        }
        


        /// <summary>
        /// Adds a row, then redraws the queued rows oldest first: subset s gets Z value s + 1, each
        /// point's rescaled level goes into Y, and X spreads the points across the axis. Returns
        /// false if the control is disposed or on any failure.
        /// </summary>
        public bool UpdateData_Real(Form frmBestChannel)
        {
            float[] fDummy = new float[MAX_FREQUENCIES];
            object[] aoOrderedData = null;

            // Avoid the GC allocation and copy the raw floats into the above.
            //
            float[] fRaw = new float[MAX_FREQUENCIES];

            try
            {
                if (IsDisposed)
                {
                    return false;
                }
            
                if (!UpdateData_CircQ_I())
                {
                    return false;
                }

                int nPoints, nSubsets;
                int nCount = 0;
                double dMinX = PeGrid.Configure.ManualMinX;
                double dXWidth = (PeGrid.Configure.ManualMaxX - dMinX) / MAX_FREQUENCIES;
                       
                // GetSamplesInOrder must return at least PeData.Subsets entries, and a null entry
                // marks a row that is not yet filled.
                aoOrderedData = CircQData.GetSamplesInOrder();
                ((float[])aoOrderedData[0]).CopyTo(fRaw, 0);


                nCount = 0;

                for (nSubsets = 0; nSubsets < PeData.Subsets; nSubsets++)
                {
                    // First time thru, if last row of array is null (no array allocated) then we have enough scans to fill the whole screen so far...
                    //
                    if (null == aoOrderedData[nSubsets])
                    {
                        // Rows from the first null onward are not written, so their buffer slots
                        // keep earlier values, while the full length is still sent.
                        break;
                    }

                    ((float[])aoOrderedData[nSubsets]).CopyTo(fRaw, 0);
                    // Rescales fRaw in place, since it is passed by ref, using the charting mode
                    // and the slider factor, before its values are copied out.
                    PeCommon.RescaleScanRowForHeatmapChartF(ThisChartingMode, HeatmapSliderScalingFactor, 255f, ref fRaw, MAX_FREQUENCIES);

                    for (nPoints = 0; nPoints < MAX_FREQUENCIES; nPoints++)
                    {
                        // X adds a 1% stretch and a fixed offset of 0.9 * POINTS_PER_CHANNEL. If
                        // ManualMinX is 0 and ManualMaxX equals MAX_FREQUENCIES, dXWidth is 1, so
                        // point 10 with 10 points per channel lands at 10.1 + 9 = 19.1.
                        MyXData[nCount] = (float)(dMinX + (nPoints * (dXWidth * 1.01))) + POINTS_PER_CHANNEL * 0.9f;
                        MyZData[nCount] = nSubsets+1;
                        MyYData[nCount] = fRaw[nPoints];
                        nCount += 1;
                    }
                }

                // Let's commit our values to our Gigawave X and Y data holders...
                //
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * MAX_FREQUENCIES);
                // Three flattened buffers are sent, each with Subsets * MAX_FREQUENCIES values.
                Api.PEvset(PeSpecial.HObject, 2900, MyYData, PeData.Subsets * MAX_FREQUENCIES);
                Api.PEvset(PeSpecial.HObject, 2140, MyZData, PeData.Subsets * MAX_FREQUENCIES);

                
                
                uint nHours = 0;
                uint nMinutes = 0;
                uint nSeconds = 0;
                
                // The elapsed best-channel time is split into hours, minutes and seconds for the
                // caption.
                CalvaTro.Helpers.ConvertMSecs_To_HoursMinsSecs(CalvaTro.DataGlobals.BestChannelElapsedTimeMSecs, ref nHours, ref nMinutes, ref nSeconds);
                
                String sTemp = "Elapsed Time: " + nHours.ToString() + " hrs, " + nMinutes.ToString() + " mins, " + nSeconds.ToString() + " secs";

                // A null form skips only the caption update.
                if (frmBestChannel != null)
                {
                    frmBestChannel.Text = "Best Wi-Fi Channel:   " + sTemp;
                }
                
            }
            catch (Exception ex)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber();
                CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }


        /// <summary>
        /// Places channel labels at integer-truncated positions, starting at 10.2% of the X span
        /// with spacing span / (n * 0.98). For 11 channels over 0 to 120 the special case applies:
        /// the start is (int)14.16 = 14 and the spacing is (int)(120 / 10.955) = 10, so labels sit
        /// at 14, 24, ... 114.
        /// </summary>
        public override void DrawChannelAnnotations(int iNChannels)
        {
            double dMinY = PeGrid.Configure.ManualMinY;
            double dMaxY = PeGrid.Configure.ManualMaxY;
            double dMinX = PeGrid.Configure.ManualMinX;
            double dMaxX = PeGrid.Configure.ManualMaxX;
          

            PeFont.GraphAnnotationTextSize = 90;

            int dXAxisStart = (int)(dMinX + ((dMaxX - dMinX) * 0.102));
            int dChannelSpacing = (int)((dMaxX - dMinX) / (iNChannels * 0.98));

       

            if (CalvaTro.DataGlobals.CurrentRadioMode == CalvaTro.RadioMode.Radio5x)
            {
                dXAxisStart = (int)(dXAxisStart * 0.8);
            }

            // The 11-channel case replaces both start and spacing, including any Radio5x scaling
            // applied just above.
            if (iNChannels == 11)
            {
                dXAxisStart = (int)(dMinX + ((dMaxX - dMinX) * 0.118));
                dChannelSpacing = (int)((dMaxX - dMinX) / (iNChannels * 0.9959));
            }

            // Every slot up to the band's channel count is blanked first, so labels from a larger
            // earlier count do not remain.
            for (int i = 0; i < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
            {
                PeAnnotation.Graph.X[i] = dXAxisStart + (i * dChannelSpacing);
                PeAnnotation.Graph.Y[i] = -8.00;
                PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
                PeAnnotation.Graph.Color[i] = Color.Black;
                PeAnnotation.Graph.Text[i] = "";
            }

            for (int i = 0; i < iNChannels; i++)
            {
                PeAnnotation.Graph.X[i] = dXAxisStart + (i * dChannelSpacing);
                PeAnnotation.Graph.Y[i] = -8.00;
                PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
                PeAnnotation.Graph.Color[i] = Color.FromArgb(255, 255, 255);

                // In Radio5x mode, label i comes from s_aiAvailabelChannels_5x, which must hold at
                // least iNChannels entries; otherwise labels are 1-based numbers.
                if (CalvaTro.DataGlobals.CurrentRadioMode == CalvaTro.RadioMode.Radio5x)
                {
                    PeAnnotation.Graph.Text[i] = s_aiAvailabelChannels_5x[i].ToString();
                }
                else
                {
                    PeAnnotation.Graph.Text[i] = (i + 1).ToString();
                }
            }
        }



        /// <summary>
        /// Rebuilds the chart for the current NCHANNELS and MAX_FREQUENCIES; the constructor and
        /// Recreate both call it, and it does nothing once the control is disposed.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            CreateChartCommon_I();
            
            // Setup the scaling mode and range for the X axis...
            //
            pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0.0, MAX_FREQUENCIES);

            // Hide the point lables...
            //
            for (int nLoop = 0; nLoop < NCHANNELS; nLoop++)
            {
                PeAnnotation.Graph.Text[nLoop] = "";
            }

            // Draw the Annotaions...
            //
            DrawChannelAnnotations(NCHANNELS);

            // Zero the data, do the first view...
            //
            UpdateData_Zero();
        }

    }
}
