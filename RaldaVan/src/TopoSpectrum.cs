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
    /// This class displays a real time topographic view of the spectrum in which older readings fade
    /// by one level on each add.
    /// </remarks>
    public class TopoSpectrum : BasicHeatmap2
    {
        #region Constructors

        /// <summary>
        /// The class constructor
        /// </summary>
        /// <remarks>
        /// Uses fixed values for chart title and size as a convenient ideal for the design time constructor.
        /// </remarks>
        public TopoSpectrum()
            : base("Topographic Spectrum", "", 100, 100)
        {
        }

        /// <summary>
        /// The class constructor
        /// </summary>
        public TopoSpectrum(string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows)
            : base(strTitle, strSubTitle, iSuggestedNCols, iSuggestedNRows)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Performs the initial recreation of the child class BasicHeatmap and uses the base parent class
        /// method to update properties that are based on the class instance data.
        /// </summary>
        /// <param name="props">Use this object to pass extra initialization parameters not contained in the rest of the class.</param>
        public override void Recreate(InitialProperties props)
        {
            //Establish defaults
            //
            base.Recreate(props);

            //Set the colors here
            PeColor.SubsetColors[0] = Color.FromArgb(0 /*red*/, 0 /*green*/, 0 /*blue*/);

            // Start of the spectrum 
            string strStartFreq = "Start: " + String.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_StartFrequency / 1e6);

            // End of the spectrum 
            string strEndFreq = "Stop: " + String.Format("{0:#.#} MHz", DataGlobals.SpectrumTrace_EndFrequency / 1e6);

            // The "||" separator splits the start and stop text into separate parts of the bottom
            // title.
            PeString.MultiBottomTitles[0] = strStartFreq + "||" + strEndFreq;
            PeString.MultiBottomTitles[1] = " ";

            CommitProperties();
        }

//==============================================================
        /// <summary>
        /// Assigns available data to the proper chart data arrays in distributed form.
        /// </summary>
        public void PrepareXZData_I(int iNBuckets)
        {

            // The column count follows the bucket count passed in, so the arrays must hold
            // CountTargetRows * iNBuckets cells.
            CountTargetCols = iNBuckets;

            int x = 0;

            for (int y = 0; y < CountTargetRows; y++)
            {
                x = 0;
                for (int b = 0; b < CountTargetCols; b++)
                {
                    // This is our formula for determining which index corresponds to the current
                    // raw data index
                    int xIndex = x + y * CountTargetCols;
                    MyXData[xIndex] = (float)Helpers.BinToHz_I(b, PeData.Points, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    MyZData[xIndex] = y + 1;
                    x++;
                }
            }
        }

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

                    // Each cell loses one level per update and stops at zero, which gives the
                    // fading trail.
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

                WhichAppIsRunning whichApp = DataGlobals.ThisApp;
                switch (whichApp)
                {
                case WhichAppIsRunning.WifiSleuth:
                    // Each mode uses its own dBm-to-row conversion, so the rows follow that mode's
                    // scale.
                    iRawData = Helpers.SignalStrength_DbmToRaw_IW1800(-1 * (int)afRowOfRawData[col]);
                    break;

                case WhichAppIsRunning.Monitor:
                    iRawData = Helpers.SignalStrength_DbmToRaw_Sleuth_Topo(-1 * (int)afRowOfRawData[col]);
                    break;

                default:
                    // An unknown mode leaves the rest of this update undone, although the fade has
                    // already been applied.
                    return;
                }

                if (iRawData >= CountTargetRows)
                {
                    iRawData = CountTargetRows-1;
                }

                // We've got a raw sleuth value, so add to it the data just collected
                int xIndex = x + iRawData * CountTargetCols;

                // A hit adds 4 against a fade of 1 and is capped at 63, so a steady signal keeps
                // rising to the top of the colour scale.
                MyYData[xIndex] += 4.0f;

                if (MyYData[xIndex] > 63)
                {
                    MyYData[xIndex] = 63;
                }

                x++;
            }
        }
        

        /// <summary>
        /// Passes data into the heatmap and renders it.
        /// </summary>
        /// <param name="aiRowOfRawData">The signal strengths for each point of the original spectrum.</param>
        public void UpdateData(int[] aiRowOfRawData, int iNElems)
        {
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
                // A new point count rebuilds the chart before the arrays are filled.
                if (iNElems != PeData.Points)
                {
                    PeData.Points = iNElems;
                    CreateChart();
                }

                WhichAppIsRunning whichApp = DataGlobals.ThisApp;
                switch (whichApp)
                {
                case WhichAppIsRunning.WifiSleuth:
                    PrepareXZData_I(iNElems);
                    PrepareYData_I(afRowOfRawData, iNElems);
                    break;

                case WhichAppIsRunning.Monitor:
                    // Convert directly to screen viewable values
                    for (int i = 0; i < iNElems; i++)
                    {
                        // Convert to dBm for display
                        int iAdjustment = -20;
                        int iAssum = -115;
                        int iSpan = 180;
                        // With an adjustment of -20, an assumed level of -115 and a span of 180,
                        // the reading is mapped onto the scale used in monitoring mode.
                        float fdBm = (float)Helpers.SignalStrength_RawToDbm_Generic(afRowOfRawData[i], iAdjustment, iAssum, iSpan);

                        afRowOfRawData[i] = -1.0F * fdBm;
                    }
                    PrepareXZData_I(iNElems);
                    PrepareYData_I(afRowOfRawData, iNElems);
                    break;

                default:
                    return;
                }

                // Set Data Before commit
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, m_nTotalPoints);

                Api.PEvset(PeSpecial.HObject, 2900, MyYData, m_nTotalPoints);

                Api.PEvset(PeSpecial.HObject, 2140, MyZData, m_nTotalPoints);

                // Channel lines are drawn over the spectrum only in monitoring mode.
                if (DataGlobals.ThisApp == WhichAppIsRunning.Monitor)
                {
                    Annotations ann = new Annotations(this);
                    ann.DrawChannelLines(AnnotationId.WifiChannelLines_Base, Color.FromArgb(255, 255, 255), 38, IsChannelLinesVisible, 1.0f);
                }
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }

            return;
        }


        #endregion

        #region Event handlers and delegates

        // Nothing

        #endregion

        #region Private data members

        #endregion

    }
}
