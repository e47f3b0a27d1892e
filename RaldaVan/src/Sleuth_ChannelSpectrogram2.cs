namespace RaldaVan
{
    using System;
    using System.Windows.Forms;
    using CalvaTro;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;

    /// <summary>
    /// Displays a frequency vs. Time before scanning was turned off.  May not exceed 200 sweeps.
    /// </summary>
    public class Sleuth_ChannelSpectrogram2 : BasicChannelSpectrogram
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public Sleuth_ChannelSpectrogram2()
            : base()
        {
            this.PeString.MainTitle = this.BRAVATIX_ChartTitle = "Channel Spectrogram View";
            this.PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "";

            this.BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            // There is one point per sweep, so history is capped at MyPe3do.MAX_SWEEPS.
            this.BRAVATIX_NDataPoints = MyPe3do.MAX_SWEEPS;

            // Set the max and min yrange for the 3D plot.
            double dYMin = CalvaTro.Helpers.SignalStrength_DbmToRaw_Sleuth(CalvaTro.Helpers.MinimumSignalStrength);
            double dYMax = CalvaTro.Helpers.MaximumRssi;
            // Min is set before Max because the MaxYCoordinate setter applies the scaling using
            // the current MinYCoordinate.
            this.MinYCoordinate = dYMin;
            this.MaxYCoordinate = dYMax;

            this.CreateChart();
        }

        #endregion Constructors





        #region CallableFromOtherClasses

        /// <summary>
        /// Change the specified form attributes.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != CalvaTro.ChartingMode.NoChange)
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

            this.CreateChart();
        }

        /// <summary>
        /// Get or set the maximum value of the 3rd-dimension y-coordinate scaling.  If the value is not positive,
        /// then the chart is automatically scaled at the top of the y-axis; otherwise we set it manually.
        /// </summary>
        public override double MaxYCoordinate
        {
            get { return m_dMaxYCoordinate; }
            set
            {
                m_dMaxYCoordinate = value;

                // A non-positive maximum means only the minimum is fixed and the top of the axis
                // auto-scales.
                if (m_dMaxYCoordinate > 0)
                {
                    // The settings are unique to this type of 3-D chart
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, m_dMaxYCoordinate);
                }
                else
                {
                    // The settings are unique to this type of 3-D chart
                    pecommon.SetYScalingMode(ManualScaleControl.Min, this.MinYCoordinate, m_dMaxYCoordinate);
                }

                this.PeGrid.Option.CustomGridNumbersY = true;

                // The setter commits immediately, so every assignment triggers a chart refresh.
                this.CommitProperties();
            }
        }


        /// <summary>
        /// Update the contents of the Channel chart.
        /// </summary>
        /// <returns></returns>
        public override bool UpdateData_Real()
        {
            try
            {
                if (this.IsDisposed == true)
                    return false;

                // Returns false until CircQData exists, because there is nothing to plot.
                if (CircQData == null)
                    return false;

                // Special Chart Features: Restore the saved scaler batches (otherwise they're toggled)...
                if (m_MemoryStream != null)
                {
                    // Restores the chart state saved by CreateChart; without this, some settings
                    // toggle on each update.
                    PeFunction.LoadObjectFromStream(m_MemoryStream);
                    m_MemoryStream.Flush();
                }
                else
                    return false;

                // The view angle is reapplied after the stream load, so the user's current
                // rotation wins over the saved one.
                this.PeUserInterface.Scrollbar.ViewingHeight = this.ViewingHeight;
                this.PeUserInterface.Scrollbar.DegreeOfRotation = this.DegreeOfRotation;

                this.PeUserInterface.Scrollbar.HorzScrollBar = true;
                this.PeUserInterface.Scrollbar.VertScrollBar = true;



                // Each sweep row holds one value per channel.
                float[] DataArray = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];

                // Rows come newest first; the loop stops at the first null row.
                object[] CircQWith_NullObjs = this.CircQData.GetSamplesInOrder();

                if (CircQWith_NullObjs[0] != null)
                    ((float[])CircQWith_NullObjs[0]).CopyTo(DataArray, 0);

                for (int iX = 0; iX < MyPe3do.MAX_SWEEPS; iX++)
                {
                    if (CircQWith_NullObjs[iX] == null)
                        break;

                    ((float[])CircQWith_NullObjs[iX]).CopyTo(DataArray, 0);

                    //  For every frequency...
                    for (int iZ = 0; iZ < (IsmBand.COUNT_WIFICHANNELS_24X_5X); iZ++)
                    {
                        // Sweeps are stored reversed, so the newest sweep fills slot MAX_SWEEPS-1;
                        // for example, with 200 sweeps, iX 0 goes to slot 199.
                        int iSweepIndex = (MyPe3do.MAX_SWEEPS - 1) - iX;
                        // The layout is channel-major: channel iZ occupies slots iZ*MAX_SWEEPS up
                        // to iZ*MAX_SWEEPS+MAX_SWEEPS-1.
                        int iIndex = (iZ * MyPe3do.MAX_SWEEPS) + iSweepIndex;

                        MyXData[iIndex] = (iX + 1); // +1 prevents warping the frequency scale on the x-axis.
                        MyZData[iIndex] = (iZ + 1);

                        MyYData[iIndex] = (float)(DataArray[iZ]);
                    }
                }

                // Note that Y goes to id 2140 and Z to id 2900 here, which is the reverse of the
                // heatmap's pairing.
                Api.PEvset(PeSpecial.HObject, 2135, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, 2140, MyYData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, 2900, MyZData, PeData.Subsets * PeData.Points);

                //  Restore axis settings after loading save memorystream
                if (MaxYCoordinate > 0)
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, this.MinYCoordinate, m_dMaxYCoordinate);
                else
                    pecommon.SetYScalingMode(ManualScaleControl.Min, this.MinYCoordinate, m_dMaxYCoordinate);

                this.PeGrid.Option.CustomGridNumbersX = true;
                this.PeGrid.Option.CustomGridNumbersY = true;

                /* Save data 2nd time since stream is consumed by LoadObjectFromStream */
                m_MemoryStream = PeFunction.SaveObjectToStream();

                // A failed image reset is only logged and does not fail the update.
                try
                {
                    PeFunction.ReinitializeResetImage();
                }
                catch (System.Exception e)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(e.Message.ToString());
                }
            }
            catch (System.Exception e)
            {
                CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                CalvaTro.DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }

            return true;
        }



        #endregion CallableFromOtherClasses




        #region Charting Functions

        /// <summary>
        /// Create and display a Channel Timecourse chart
        /// </summary>
        public void CreateChart()
        {
            if (this.IsDisposed == true)
            {
                return; // If the form is disposed, then do not create the chart, it just causes asserts...
            }

            CreateChartCommon_I();

            /* Save data the 1st time.  But remember we must save it the 2nd time we try to call RestoreObjectFromStream. */
            m_MemoryStream = PeFunction.SaveObjectToStream();
            // Fill the surface with zeros
            UpdateData_Zero(0);

            try
            {
                PeFunction.ReinitializeResetImage();
            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
            }
        }

        #endregion Charting Functions
    } // public class Sleuth_ChannelSpectrogram2 : BasicChannelSpectrogram
}
