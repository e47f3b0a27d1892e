namespace RaldaVan
{
    using System;
    using System.Drawing;
    using CalvaTro;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;
    using System.Windows.Forms;

    /// <summary>
    /// Basic ProEssentials Pesgo class.
    /// </summary>
    /// <seealso cref="MyPesgo" />
    public class BasicTraces : MyPesgo
    {
        #region Private Member Variables

        private SpectrumType m_eSpectrumType = SpectrumType.FullSpectrum;


        protected bool m_bRemoveRoiAnnotation = true;

        /// <summary>
        /// The seed is the clock ticks truncated to int, so the test noise differs between runs.
        /// </summary>
        protected System.Random Rand_Num = new System.Random((int)System.DateTime.Now.Ticks);

        protected int m_nSinCounter = 1;

        #endregion Private Member Variables






        #region Constructors

        /// <summary>
        /// The default constructor
        /// </summary>
        public BasicTraces()
        {
            this.BRAVATIX_ChartTitle = "BasicTraces -- Title";
            this.BRAVATIX_ChartSubtitle = "BasicTraces -- SubTitle";
            this.BRAVATIX_NSubsets = 3;
            this.BRAVATIX_NDataPoints = 14000;
            this.BRAVATIX_XAxisLabel = "BasicTraces -- XAxisLabel";
            this.BRAVATIX_YAxisLabel = "BasicTraces -- YAxisLabel";

            // Set the max and min yrange 
            this.MinYCoordinate = 0;
            // Minimum is assigned before maximum, the same order the spectrogram uses, so the
            // scaling always sees both.
            this.MaxYCoordinate = 255;

            this.RemoveRoiAnnotation = true;

            this.CreateChart();
        }
        #endregion Constructors







        #region Common Members

        protected virtual SpectrumType BRAVATIX_SpectrumType
        {
            get { return m_eSpectrumType;  }
            set { m_eSpectrumType = value; }
        }

        protected bool RemoveRoiAnnotation
        {
            get { return m_bRemoveRoiAnnotation; }
            set { m_bRemoveRoiAnnotation = value; }
        }

        /// <summary>
        /// Draw an annotation on a PointGraph.
        /// </summary>
        public virtual void AddHotspotMarker(double dXPos, double dYPos)
        {
            // A new Annotations helper is created for each call.
            Annotations annotations = new Annotations(this);
            annotations.DrawHotspotMarker(dXPos, dYPos);
        }


        /// <summary>
        /// Erase all annotations that are markers.
        /// </summary>
        public void RemoveAllHotspotMarkers()
        {
            Annotations ann = new Annotations(this);
            ann.RemoveAllHotspotMarkers();
        }


        /// <summary>
        /// ROI hotspots and Annotations are placed in the form's Designer.cs
        /// </summary>
        public void EnableMarkerHotspots(bool bEnable)
        {
            if (bEnable)
            {
                PeUserInterface.HotSpot.Graph = true;
                PeUserInterface.HotSpot.Size = HotSpotSize.Large; /* Don't make this too thin. */
            }
            else
                PeUserInterface.HotSpot.Graph = false;

            this.CommitProperties();
        }

        #endregion Common Members





        #region Update Chart Functions

        /// <summary>
        /// Creates fixed data.  This function is only used when the file settings.ini TestData = true.
        /// The test data is different from the zero data because being able to view the data and confirm
        /// some type of functionality or labeling is desired.
        /// </summary>
        /// <returns></returns>
        public override bool UpdateData_Test()
        {
            // Test sine values fall between 20 and 95: a base of 50, ±30 from the sine, and up to
            // +15 noise.
            try
            {
                if (this.IsDisposed == true)
                    return false;

                // Populate the buffers with X,Y pairs
                double dStartFreq = PeGrid.Configure.ManualMinX;
                double dGridRange = PeGrid.Configure.ManualMaxX - dStartFreq;
                // This is the spacing between points; for example, a 0..14000 range over 14000
                // points gives 1.0.
                double dFrequencyWidth = dGridRange / PeData.Points;

                for (int iSubset = 0; iSubset < PeData.Subsets; iSubset++)
                {
                    for (int iPoint = 0; iPoint < PeData.Points; iPoint++)
                    {
                        // X coordinate is frequencies
                        MyXData[iSubset * PeData.Points + iPoint] = (float)(dStartFreq + (iPoint * dFrequencyWidth));

                        // Y coordinate is amplitude
                        MyYData[iSubset * PeData.Points + iPoint] = (float)(50 + Math.Sin(m_nSinCounter * 0.075) * 30 + (this.Rand_Num.NextDouble() * 15));
                    }
                }

                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }

            return true;
        }



        /// <summary>
        /// The mode argument is ignored, and the call zeroes everything.
        /// </summary>
        public override bool UpdateData_Zero(int iWhichMode)
        {
            return UpdateData_Zero();
        }


        /// <summary>
        /// Zeros out all X,Y pairs of every trace.
        /// </summary>
        /// <returns></returns>
        public override bool UpdateData_Zero()
        {
            try
            {
                if (this.IsDisposed == true)
                    return false;

                // The layout is subset-major, so index = subset*Points + point.
                for (int iSubset = 0; iSubset < PeData.Subsets; iSubset++)
                {
                    for (int iPoint = 0; iPoint < PeData.Points; iPoint++)
                    {
                        // X coordinate
                        MyXData[iSubset * PeData.Points + iPoint] = 0;

                        // Y coordinate is amplitude
                        MyYData[iSubset * PeData.Points + iPoint] = 0; /* signal value */
                    }
                }

                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }

            return true;
        }


        /// <summary>
        /// Update the spectrogram
        /// </summary>
        /// <returns></returns>
        public override bool UpdateData_Real()
        {
            return true;
        }

        #endregion Update Chart Functions






        #region Charting Functions

        /// <summary>
        /// Create and display an LTD spectrum line chart
        /// </summary>
        public void CreateChart()
        {
            if (this.IsDisposed == true)
            {
                return; // If the form is disposed, then do not create the chart, it just causes asserts...
            }

            CreateChartCommon_I();


            //  These cannot hang off the CreateChartCommon_I() function because this class is a specialized derivative;
            // derived charts must be able to affect chart within their own constructors...
            for (int i = 0; i < PeData.Subsets; i++)
            {
                PePlot.Methods[i] = SGraphPlottingMethods.Area;
                PeLegend.SubsetLineTypes[i] = LineType.SolidLine;
            }


            // Any other spectrum type leaves the x scaling as CreateChartCommon_I set it.
            switch (BRAVATIX_SpectrumType)
            {
                case SpectrumType.FullSpectrum:
                case SpectrumType.Heatmap_Realtime:
                case SpectrumType.Heatmap_History:
                    {
                        pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_StartFrequency, DataGlobals.SpectrumTrace_EndFrequency);
                    }
                    break;
                case SpectrumType.RoiSpectrum:
                    {
                        pecommon.SetXScalingMode(ManualScaleControl.MinMax, DataGlobals.SpectrumTrace_RoiStartFrequency, DataGlobals.SpectrumTrace_RoiEndFrequency);
                    }
                    break;
            } // switch


            // Calling these functions must AFTER the call to CreateChartCommon_I() because data must exist before zooming
            UpdateData_Zero(); // Create the chart with data, else crash...
            pecommon.SetCursorPrompting(true, CursorPromptLocation.Upper_Left);
            pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowROI);
        }

        #endregion Charting Functions
    } // public class BasicTraces : MyPesgo
}
