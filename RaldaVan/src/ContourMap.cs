using System;
using System.Windows.Forms;
using System.Drawing;

using CalvaTro;

namespace RaldaVan
{
    /// <summary>
    /// Contour Map: Class derived from BasicHeatMap Class
    /// </summary>
    public class ContourMap : BasicHeatmap2
    {
        #region Constructors
        /// <summary>
        /// Default constructor sets heatmap title, cols and rows
        /// with default values
        /// </summary>
        public ContourMap() : base("Contour Map", "", 100, 100) { }
        /// <summary>
        /// Constructor that is mainly used in subclass constructors
        /// as there is no guarantee that rows and columns != 0
        /// </summary>
        /// <param name="strTitle"></param>
        public ContourMap(string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows) : base(strTitle, strSubTitle, iSuggestedNCols, iSuggestedNRows) { }
        #endregion

        /// <summary>
        /// Re-initializes the heatmap from scratch with the specified properties
        /// </summary>
        /// <remarks>
        /// Order of operations is really important.
        /// </remarks>
        /// <param name="props">InitialProperties passed to the heatmap class</param>
        public override void Recreate(InitialProperties props)
        {
            // The base rebuild has to run first; the colour, data and scaling below would
            // otherwise be overwritten by it.
            base.Recreate(props);
            
            PeColor.SubsetColors[0] = Color.FromArgb(0, 0, 0); // black
            
			// Seeds the chart with a full history of flat rows before any real sweep arrives.
			PrepareData(ContourData.InitialHeatMap);

            pecommon.SetXScalingMode(Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
            // Frequencies are in Hz; for example 2400000000 becomes "Start: 2400 MHz".
            string strStart = "Start: " + string.Format("{0:#.#} MHz", (DataGlobals.SpectrumTrace_StartFrequency / 1000000.0));
            string strEnd =   "Stop: "  + string.Format("{0:#.#} MHz",  (DataGlobals.SpectrumTrace_EndFrequency   / 1000000.0));
            PeString.MultiBottomTitles[0] = strStart + "||" +strEnd;
            PeString.MultiBottomTitles[1] = " ";
            CommitProperties();
        }

        /// <summary>
        /// This method scales the Y data (signal strength).
        /// </summary>
        /// <param name="afScanRow"></param>
        /// <param name="iPointsPerScan"></param>
        public void ScaleYDataF(ref float[] afScanRow, int iPointsPerScan)
        {
            double fScaled = 0;

            for (int i = 0; i < iPointsPerScan; i++)
            {
                switch (DataGlobals.ThisApp)
                {
                    case WhichAppIsRunning.ContourRaw: // Contour trace (ground truth)

                        // Rows hold signal magnitude; negating gives dBm before conversion to the
                        // raw scale.
                        fScaled = Helpers.SignalStrength_DbmToRaw_WithBaseline(-1 * ((int)afScanRow[i]));

                        break;

                    case WhichAppIsRunning.ContourTopo: // Contour BRAVATIX

                        // Hidden parameters in Contour topography: path loss index and ref power.
                        const int IDEAL_PATH_LOSS_EXPONENT = -20;
                        const int IDEAL_REFERENCE_POWER = -115;
                        const int IDEAL_DISTANCE = 180;

                        double x = Helpers.SignalStrength_RawToDbm_Generic(afScanRow[i], IDEAL_PATH_LOSS_EXPONENT, IDEAL_REFERENCE_POWER, IDEAL_DISTANCE);
                        fScaled = Helpers.SignalStrength_DbmToRaw_Sleuth_Topo((int)(x));

                        break;

                    // Any other application leaves the row unscaled and stops at the first point.
                    default:
                        return;
                } 

                // Raw value times 2.55 and the slider factor, then quartered and clamped to 0..63;
                // for example raw 50 at factor 1 gives 50*2.55/4 = 31.9.
                fScaled *= 2.55;
                fScaled *= m_fHeatmapSliderScalingFactor;
                afScanRow[i] =(float)fScaled;
                afScanRow[i] /= 4.0f;
                if (afScanRow[i] < 0)
                    afScanRow[i] = 0;
                else if (afScanRow[i] > 63)
                    afScanRow[i] = 63;
            }
        }

        private void PrepareData(ContourData eTypeOfData)
        { 
            float[] afTempRawData = new float[BasicHeatmap2.MAX_COLS];
			object[] Y1 = null;
			float[] X1 = null;
            int i = 0, j = 0, m = 0;

            switch (eTypeOfData)
            {
                case ContourData.InitialHeatMap:
                    #region code block
                    // 250 rows match the number of rows read back from the circular queue below.
                    for (int k = 0; k < 250; k++)
                    {
                        for (int l = 0; l < BasicHeatmap2.MAX_COLS; l++)
                        {
                            switch (DataGlobals.ThisApp)
                            {
                                case WhichAppIsRunning.ContourRaw: // Contour trace (ground truth)
                                    afTempRawData[l] = 118;
                                    break;

                                case WhichAppIsRunning.ContourTopo: // Contour BRAVATIX
                                    afTempRawData[l] = 0;
                                    break;

                                default:
                                    return;
                            } 
                        }
                        // The same array instance is added on every pass; the queue must copy it,
                        // or all rows share one buffer.
                        CircQData.Add(afTempRawData);
                        
                    }
                    Y1 = CircQData.GetSamplesInOrder();
                    for (i = 0, m = 0; i < 250; i++)
                    {
                        X1 = (float[])Y1[i]; // Typecast each time, x1 shall be a different array

                        if (X1 != null)
                        {
                            this.ScaleYDataF(ref X1, PeData.Points);

                            for (j = 0; j < BasicHeatmap2.MAX_COLS; j++)
                            {
                                // Only rows and columns inside the current subset and point counts
                                // are written, so m never exceeds Subsets*Points.
                                if (i >= 0 && i < PeData.Subsets && j >= 0 && j < PeData.Points)
                                {
                                    //X1[j] range 0 to 63
                                    MyXData[m] = (float)Helpers.BinToHz_I(j, PeData.Points, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                                    // Z holds the 1-based sweep row and Y the 0..63 colour level.
                                    MyZData[m] = i + 1;
                                    MyYData[m] = X1[j];
                                    m++;
                                }
                            }
                        }
                    }
                    #endregion
					break;
                case ContourData.AddNextSweep:
                    #region code block
                    if (true)
                    {
                        // Get the current (including new trace) contents of the circular buffer:
                        Y1 = CircQData.GetSamplesInOrder();
                        // Size an array as large as BasicHeatmap2.MAX_COLS
                        float[] aTemp = new float[BasicHeatmap2.MAX_COLS];
                        int MaxValue = 0; // Number of bins combined into one column
                        // MaxValue bins are merged into one column by keeping their maximum, so
                        // columns = FullPointsPerScan / MaxValue, with trailing leftover bins
                        // dropped.
                        Helpers.SuggestedCountTargetCols(ref MaxValue);

                        for (i = 0, m = 0; i < 250; i++)
                        {
                            X1 = (float[])Y1[i]; // Typecast each time, x1 
                            Int32[] ari = new Int32[MaxValue];
                            int iScaledMax = 0;

                            if (X1 != null)
                            {
                                // Clone keeps the queue's stored row unscaled, so later updates do
                                // not rescale it again.
                                aTemp = (float[])X1.Clone();

                                this.ScaleYDataF(ref aTemp, DataGlobals.FullPointsPerScan);

                                for (j = 0; j < DataGlobals.FullPointsPerScan - (MaxValue - 1); j = j + MaxValue)
                                {
                                    if (i >= 0 && i < PeData.Subsets)
                                    {
                                        for (int k = 0; k < MaxValue; k++)
                                        {
                                            ari[k] = (int)(aTemp[j + k]);
                                        }

                                        iScaledMax = Helpers.ComputeMaximum(ari);
                                        // Only Y is refreshed here; X and Z keep the layout
                                        // written during the initial fill.
                                        MyYData[m] = iScaledMax; m++;
                                    }
                                }
                            }
                        }

                        // These shall be updated by the parenting UpdateData method, hence no need to do here.
                    }
                    #endregion
					break;
            }//end of switch          
        }//end of function

        /// <summary>
        /// A change in point count rebuilds the chart before data is prepared so the buffers match
        /// the new size.
        /// </summary>
        public void UpdateData(int iNElems, ContourData eContourData)
        {
            if (this.IsDisposed)
                return;

            try
            {
                if (iNElems != this.PeData.Points)
                {
                    this.PeData.Points = iNElems;
                    CreateChart();
                }
                this.PrepareData(eContourData);

                // 2135, 2900 and 2140 carry X, Y and Z of the same m_nTotalPoints points and must
                // be sent together.
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2135, MyXData, this.m_nTotalPoints);
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2900, MyYData, this.m_nTotalPoints);
                Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2140, MyZData, this.m_nTotalPoints);

                CommitProperties();

            }
            catch (Exception) { }
            return;
        }//end of function UpdateData
    }//end of class
}//end of namespace RaldaVan
