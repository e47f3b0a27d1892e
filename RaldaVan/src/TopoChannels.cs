using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;


using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using ComponentFactory.Krypton.Toolkit;

using CalvaTro;

using ControlsBRAVATIX;

namespace RaldaVan
{
    /// <summary>
    /// A specialization of the BasicHeatmap2 class.
    /// </summary>
    /// <remarks>
    /// This class displays a heatmap chart showing WiFi channels.
    /// </remarks>
    public class TopoChannels : BasicHeatmap2
    {
        #region Constructors

        /// <summary>
        /// The class constructor
        /// </summary>
        /// <remarks>
        /// Uses fixed values for chart title and size as a convenient ideal for the design time constructor.
        /// </remarks>
        public TopoChannels()
            : base("Topographic Channels", "", 100, 100)
        {
        }

        /// <summary>
        /// The class constructor
        /// </summary>
        public TopoChannels(string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows)
            : base(strTitle, strSubTitle, iSuggestedNCols, iSuggestedNRows)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Performs the initial recreation of the child class BasicHeatmap and uses the base parent class
        /// method to update properties that are based on the class instance data.
        /// </summary>
        /// <remarks>
        /// This heatmap class draws the channel annotations at the base of the heatmap.
        /// </remarks>
        public override void Recreate(InitialProperties props)
        {
            //Establish defaults
            //

            base.Recreate(props);
            
            // The axis label is stored in both the chart string and the BRAVATIX_XAxisLabel field
            // so the two stay in step.
            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Channel";

            //Set the colors here
            PeColor.SubsetColors[0] = Color.FromArgb(0 /*red*/, 0 /*green*/, 0 /*blue*/);
            // The Y range is pinned so the row scale does not rescale with each update; the bottom
            // starts at MIN_YVALUE_ANNOTATIONS to leave room for the channel labels drawn below
            // the rows.
            PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinAndMax;
            PeGrid.Configure.ManualMinY = MIN_YVALUE_ANNOTATIONS;
            PeGrid.Configure.ManualMaxY = 95;

            PeGrid.WorkingAxis = 0;
            // Y grid numbers are custom while X numbers stay standard, since the X axis is hidden
            // and replaced by channel labels.
            PeGrid.Option.CustomGridNumbersY = true;
            PeGrid.Option.CustomGridNumbersX = false;

            // No grid lines
            PeGrid.LineControl = GridLineControl.None;
            
            // The X axis is left empty because DrawChannelAnnotations writes the channel numbers
            // in its place.
            PeGrid.Option.ShowXAxis = ShowAxis.Empty;
            
            PeAnnotation.Line.XAxisShow = true;
            PeAnnotation.Line.TextSize=120;

            // Clear the graph annotation texts
            for (int i = 0; i < IsmBand.COUNT_WIFICHANNELS_24X_5X; ++i)
            {
                // Every annotation slot is blanked first so no text from an earlier band mode
                // lingers before the labels are redrawn.
                PeAnnotation.Graph.Text[i] = "";
            }

            // Labels are drawn before the commit so the first commit already shows them.
            DrawChannelAnnotations();

            CommitProperties();
        }


        //==============================================================
        /// <summary>
        /// Assigns available data to the proper chart data arrays in distributed form.
        /// </summary>
        private void PrepareXZData_I(int iNBuckets)
        {
            int x = 0;
            // The column count follows the bucket count passed in, so the X, Y and Z arrays must
            // already hold CountTargetRows * iNBuckets cells.
            CountTargetCols = iNBuckets;
            for (int y = 0; y < CountTargetRows; y++)
            {
                x = 0;
                for (int b = 0; b < CountTargetCols; b++)
                {
                    // Cells are stored row by row: with 100 columns, column 3 of row 2 lands at
                    // index 203.
                    int xIndex = x + y * CountTargetCols;
                    MyXData[xIndex] = (float)Helpers.BinToHz_I(b, PeData.Points, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    // Z holds the row number starting at 1, so row 0 plots at level 1.
                    MyZData[xIndex] = y + 1;
                    x++;
                }
            }
        }

        //==============================================================
        /// <summary>
        /// Assigns available data to the proper chart data arrays in distributed form.
        /// </summary>
        /// <param name="afRowOfRawData">The signal strengths in dBm, negated.</param>
        /// <param name="iNBuckets">The number of columns of the chart.</param>
        private void PrepareYData_I(float[] afRowOfRawData, int iNBuckets)
        {
            int x = 0, y;
            int iRawData = 0;

            CountTargetCols = iNBuckets;

            // Stash all the points down one cell so the object doesn't shimmer and shiver
            for (y = 0; y < CountTargetRows; y++)
            {
                x = 0;
                for (int b = 0; b < CountTargetCols; b++)
                {
                    int xIndex = x + y * CountTargetCols;

                    // Every cell fades by one on each update and stops at zero, so a cell that is
                    // not refreshed goes dark after a number of updates equal to its value.
                    if (MyYData[xIndex] >= 1.0)
                    {
                        MyYData[xIndex] -= 1.0f;
                    }

                    x++;
                }
            }
            
            // Now do the new data
            x = 0;
            iRawData = 0;
            for (int col = 0; col < CountTargetCols; col++)
            {
                // The input is negated dBm, so it is negated back before conversion to a row
                // index.
                iRawData = Helpers.SignalStrength_DbmToRaw_IW1800(-1 * (int)afRowOfRawData[col]);

                // Values above the top row are clamped to the last row so the write stays inside
                // the array.
                if (iRawData >= CountTargetRows)
                {
                    iRawData = CountTargetRows-1;
                }

                // We've got a raw sleuth value, so add to it the data just collected
                int xIndex = x + iRawData * CountTargetCols;

                // Each hit adds 4 while the fade takes 1, so a steady signal gains 3 per update
                // until it hits the cap of 63.
                MyYData[xIndex] += 4.0f;

                if (MyYData[xIndex] > 63)
                {
                    MyYData[xIndex] = 63;
                }
                
                x++;
            }
        }


        /// <summary>
        /// Converts raw data into per channel bars.
        /// </summary>
        /// <param name="afRowOfRawData">Where the converted data will be returned.</param>
        /// <param name="iNElems">The number of bins of the chart.</param>
        /// <param name="abIsSpaceBins">Returns which bins are spacers between the channel bars.</param>
        /// <remarks>
        /// This version uses the raw sleuth data rather than the data that has been converted.
        /// </remarks>        
        private void PrepareChannelData(float[] afRowOfRawData, int iNElems, bool []abIsSpaceBins)
        {            
            // The bin-to-channel map is filled by Helpers.BinToWifiChannels; a nonzero entry means
            // the bin belongs to that channel.
            int[] iaWifiChannelsForBin=new int[IsmBand.COUNT_WIFICHANNELS_24X_5X];
            float[] fAmplitudeForChannel = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
            Array.Clear(fAmplitudeForChannel, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
            Array.Clear(iaWifiChannelsForBin, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);

            // Add the raw signal strength of each bin to every WiFi channel that the bin belongs to
            for (int iBin = 0; iBin < DataGlobals.FullPointsPerScan; iBin++)
            {
                // The map is cleared for each bin so flags from the previous bin do not carry
                // over.
                Array.Clear(iaWifiChannelsForBin, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X);
                if (Helpers.BinToWifiChannels(iBin, ref iaWifiChannelsForBin) > 0)
                {
                    for (int iChannel = 0; iChannel < IsmBand.COUNT_WIFICHANNELS_24X_5X; iChannel++)
                    {
                        if (iaWifiChannelsForBin[iChannel] != 0)
                        {
                            // Overlapping channels share bins, so one bin can add to several
                            // channel sums.
                            fAmplitudeForChannel[iChannel] += DataGlobals.RawSignalStrengths[iBin];
                        }
                    }
                }
            }

            // Average the sums over the width of a channel
            float fBinsPerChannel = 18f;
            for (int iChannel = 0; iChannel < IsmBand.COUNT_WIFICHANNELS_24X_5X; iChannel++)
            {
                // Sums are divided by a fixed 18 bins rather than the actual count per channel, so
                // a channel with fewer bins reads lower.
                fAmplitudeForChannel[iChannel] /= fBinsPerChannel;
            }

            // Reset the row before the channel bars are filled in
            WhichAppIsRunning whichApp = DataGlobals.ThisApp;
            // The reset value depends on the mode: 0 in monitoring mode and 118 in sleuthing mode.
            // Any other mode returns here and leaves the row and the spacer flags unchanged.
            switch (whichApp)
            {
            case WhichAppIsRunning.Monitor:
                for (int i = 0; i < iNElems; i++)
                {
                    afRowOfRawData[i] = 0f;
                }
                break;

            case WhichAppIsRunning.WifiSleuth:
                for (int i = 0; i < iNElems; i++)
                {
                    afRowOfRawData[i] = 118f;
                }
                break;

            default:
                return;
            }

            // This number represents the total number of channels available over our total range.
            // We need to massage the data to fit that many bars, and no more.

            // Here patternFor24x[] means, 2412 to 2442 is 7 units wide, 2417 to 2447 is 7 units wide,
            // and so on. We're trying here to arrive at a number to be used as the width in bins of
            // each channel bar
            //
            //                         1    2    3    4    5    6    7    8    9   10   11   12   13        --> 13 channels
            //                        2412;2417;2422;2427;2432;2437;2442;2447;2452;2457;2462;2467;2472
            int iChannelsPerPattern = 13;
            // The 13 widths add up to 87 bins. With one spacer after each bar that makes 100,
            // which is why only a 100-element row is handled.
            int[] patternFor24x = { 7  , 7  , 7  , 7  , 7  , 7  , 7  , 7  , 7  , 7  , 6  , 6  , 6   };

            // Let's start out by assuming we're going to be a little more discontinuous than we were
            int iSpacerBinsBetweenPattern = 0;
            // Any width other than 100 returns before the bars are laid out, so the row keeps only
            // its reset values and no bin is marked as a spacer.
            if( iNElems   == 100 )
            {
                if( iChannelsPerPattern == 13 )
                {
                    iSpacerBinsBetweenPattern = 1;
                }
           else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            int iChannelBinSerialNo = 0;

            // Take each item in our pattern and use it to determine how wide that channels bar needs to be,
            // and push that data out into the afRowOfRawData array    
            for (int j = 0; j < iChannelsPerPattern; ++j)
            {
                for (int k = 0; k < patternFor24x[j]; ++k) 
                {
                    // Each write is bounds checked, so a pattern longer than the row is cut off
                    // instead of overflowing.
                    if (iChannelBinSerialNo < iNElems)
                    {
                        abIsSpaceBins[iChannelBinSerialNo] = false;
                        afRowOfRawData[iChannelBinSerialNo++] = fAmplitudeForChannel[j];
                    }
                }

                // After each channel bar we insert the spacer bars
                for (int kist = 0; kist < iSpacerBinsBetweenPattern; ++kist) 
                {
                    if (iChannelBinSerialNo < iNElems)
                    {
                        abIsSpaceBins[iChannelBinSerialNo++] = true;
                    }
                }

                if (iChannelBinSerialNo >= iNElems)
                {
                    break;
                }
            }
            
            // Make the rest of the chart all spaces
            for (int kist = iChannelBinSerialNo; kist < iNElems ; ++kist) 
            {
                // Bins left after the last bar become spacers; with 100 elements none are left.
                abIsSpaceBins[kist] = true;
            }
        }


        
        /// <summary>
        /// Passes data into the heatmap and renders it.
        /// </summary>
        /// <param name="aiRowOfRawData">The signal strengths for each point of the original spectrum.</param>
        public void UpdateData(int[] aiRowOfRawData, int iNElems)
        {
            // The int readings are widened to float so both overloads share one path.
            float[] afRowOfRawData = new float[iNElems];
            for (int i = 0; i < iNElems; i++)
            {
                afRowOfRawData[i] = aiRowOfRawData[i];
            }
            UpdateData(afRowOfRawData, iNElems);
        }

        /// <summary>
        /// Passes data into the heatmap and renders it.
        /// </summary>
        /// <param name="afRowOfRawData">The signal strengths for each point of the original spectrum.</param>
        public void UpdateData(float[] afRowOfRawData, int iNElems)
        {
            // Protect point where UiThread could call things midway through the disposal of this chart
            if (this.IsDisposed)
                return;

            try
            {
                // A change in point count rebuilds the chart before any data arrays are indexed.
                if (iNElems != PeData.Points)
                {
                    PeData.Points = iNElems;
                    CreateChart();
                }

                bool[] abIsSpaceBins=new bool[iNElems];
                // The channel bars overwrite afRowOfRawData in place, so the steps below work on
                // bars, not on the raw spectrum.
                PrepareChannelData(afRowOfRawData, iNElems, abIsSpaceBins);

                WhichAppIsRunning whichApp = DataGlobals.ThisApp;
                switch (whichApp)
                {
                case WhichAppIsRunning.WifiSleuth:
                    PrepareXZData_I(iNElems);
                    PrepareYData_I(afRowOfRawData, iNElems);
                    break;

                case WhichAppIsRunning.Monitor:
                    for (int i = 0; i < iNElems; i++)
                    {
                        // Convert to dBm for display
                        float fdBm = (float)Helpers.SignalStrength_RawToDbm_Sleuth(afRowOfRawData[i]);

                        // Values are stored as negated dBm, the form PrepareYData_I expects.
                        afRowOfRawData[i] = -1.0F * fdBm;
                    }

                    PrepareXZData_I(iNElems);
                    PrepareYData_I(afRowOfRawData, iNElems);
                    break;

                default:
                    // An unknown mode skips pushing data to the chart and redrawing the labels.
                    return;
                }

                // Step 3. All right, the only unfinished business here is to cancel out any space bin values
                // so they end up being filled with empty channel bar
                int x = 0;
                for (int y = 0; y < CountTargetRows; y++)
                {
                    x = 0;
                    for (int b = 0; b < CountTargetCols; b++)
                    {
                        // Spacer columns are zeroed in every row, which leaves dark gaps between
                        // the channel bars.
                        if (abIsSpaceBins[b])
                        {
                            int xIndex = x + y * CountTargetCols;

                            // This'll make every row a blank row
                            MyYData[xIndex] = 0.0F;
                        }

                        x++;
                    }
                }

                // Set Data Before commit
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, m_nTotalPoints);
                // The X, Y and Z arrays are handed to the chart together with the same total point
                // count.
                Api.PEvset(PeSpecial.HObject, 2900, MyYData, m_nTotalPoints);
                Api.PEvset(PeSpecial.HObject, 2140, MyZData, m_nTotalPoints);

                // Redraw the channel annotations
                DrawChannelAnnotations();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so a failed update leaves the chart showing the
                // previous data.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }

            return;
        }

        /// <summary>
        /// Draw the channel number annotations below the chart.
        /// </summary>
        public void DrawChannelAnnotations()
        {
            int n;
            double factor, last = 0;

            n = IsmBand.COUNT_WIFICHANNELS_24X_5X;

            // Label positions come from the manual X range, so that range must be set before this
            // runs.
            double MinX = PeGrid.Configure.ManualMinX;
            double MaxX = PeGrid.Configure.ManualMaxX;

            PeFont.GraphAnnotationTextSize = 100;
            
            // Width of one channel along the X axis
            factor = (MaxX - MinX) / n;

            // Offsets of each channel label from the previous one
            Double[] rOffsetWidths = new Double[] { 0, factor, factor, factor, factor * 1.05, factor * 1.05, factor * 1.05, factor * 1.05, factor * 1.05, factor * 1.05, factor * 1.05, factor * 0.85, factor * 0.9 };

            // The first label starts in the middle of the first channel
            last = MinX + (factor/2);

            // The label texts depend on the band mode; an unknown mode is reset to 2.4 GHz and
            // labelled as such.
            switch(IsmBand.Instance.CurrentIsmMode)
            {
                case IsmMode.ISM_24X:
                    for (int iCount = 0; iCount < IsmBand.COUNT_WIFICHANNELS_24X_5X; iCount++)
                    {
                        // Each label is placed relative to the previous one, so an offset of 1.05
                        // * factor also shifts every label after it.
                        PeAnnotation.Graph.X[iCount]=last+rOffsetWidths[iCount];
        
                        // Just below the chart
                        PeAnnotation.Graph.Y[iCount]=-8;

                        PeAnnotation.Graph.Type[iCount]=(int)GraphAnnotationType.NoSymbol;

                        PeAnnotation.Graph.Color[iCount] = Color.FromArgb(255,255,255);
                        PeAnnotation.Graph.Text[iCount] = IsmBand.AvailableChannels24X[iCount].ToString();
                        
                        last = PeAnnotation.Graph.X[iCount];
                    }
                    break;

                case IsmMode.ISM_5X:
                    for (int iCount = 0; iCount < IsmBand.COUNT_WIFICHANNELS_24X_5X; iCount++)
                    {
                        PeAnnotation.Graph.X[iCount]=last+rOffsetWidths[iCount];
        
                        // Just below the chart
                        PeAnnotation.Graph.Y[iCount]=-8;

                        PeAnnotation.Graph.Type[iCount]=(int)GraphAnnotationType.NoSymbol;

                        PeAnnotation.Graph.Color[iCount] = Color.FromArgb(255,255,255);
                        PeAnnotation.Graph.Text[iCount] = IsmBand.AvailableChannels5X[iCount].ToString();
                        
                        last = PeAnnotation.Graph.X[iCount];
                    }
                    break;

                default:
                    IsmBand.Instance.CurrentIsmMode=IsmMode.ISM_24X;
                    for (int iCount = 0; iCount < IsmBand.COUNT_WIFICHANNELS_24X_5X; iCount++)
                    {
                        PeAnnotation.Graph.X[iCount]=last+rOffsetWidths[iCount];
        
                        // Just below the chart
                        PeAnnotation.Graph.Y[iCount]=-8;

                        PeAnnotation.Graph.Type[iCount]=(int)GraphAnnotationType.NoSymbol;

                        PeAnnotation.Graph.Color[iCount] = Color.FromArgb(255,255,255);
                        PeAnnotation.Graph.Text[iCount] = IsmBand.AvailableChannels24X[iCount].ToString();
                        
                        last = PeAnnotation.Graph.X[iCount];
                    }
                    break;
            }
            CommitProperties();
        }


        #endregion

        #region Event handlers and delegates

        // Nothing

        #endregion

        #region Private data members

        // Nothing

        #endregion

    }
}
