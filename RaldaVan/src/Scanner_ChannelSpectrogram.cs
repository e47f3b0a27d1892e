/*
 * Draws a 3D spectrogram of channel occupancy. On each sweep, the signal percentages of the
 * checked access points are summed per channel into one row of CircQData. The queued rows are laid
 * out as one subset per channel and one point per sweep. CreateChart labels the subsets with
 * channel numbers and saves the chart state into m_MemoryStream; UpdateData_Real restores that
 * state, appends and plots the new row, then saves the state again. CreateChart must therefore
 * have completed in one of the two handled ISM modes before UpdateData_Real can succeed.
 */
using System;
using System.Collections;
using System.Data;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using CalvaTro;
using PelmeTec;

namespace RaldaVan
{
    public class Scanner_ChannelSpectrogram : BasicChannelSpectrogram
    {
        private const int PEP_faXDATA = 2135;
        private const int PEP_faYDATA = 2140;
        private const int PEP_faZDATA = 2900;

        #region Public Methods and Constructors
        /// <summary>
        /// Subsets are channels and points are sweeps, the reverse of the heatmap's layout. Both
        /// are set on PeData before CreateChart reads them.
        /// </summary>
        public Scanner_ChannelSpectrogram() : base()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle =
                "Spectrogram of Occupied Channels";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";
            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Sweep";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Sum of Beacon Quality Percentages";
            PeString.ZAxisLabel = BRAVATIX_ZAxisLabel = "Channel";

            PeData.Subsets = BRAVATIX_NSubsets = IsmBand.COUNT_WIFICHANNELS_24X_5X;
            PeData.Points = BRAVATIX_NDataPoints = MyPe3do.MAX_SWEEPS;
            CreateChart();


        }

        /// <summary>
        /// "&lt;empty&gt;", -99 and Error mean "keep the current value". The axis labels are
        /// applied to BRAVATIX_ fields only, not to PeString.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            // Works like the heatmap's Recreate, except that a new point count changes only
            // BRAVATIX_NDataPoints. The chart is then rebuilt by CreateChart.
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                ThisChartingMode = props.PropChartingMode;
            }
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
            {
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            }
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
            {
                BRAVATIX_NSubsets = props.PropNSubsets;
            }

            CreateChart();
        }


        #endregion



        /// <summary>
        /// Sums the RssiPercent of every checked entry into one slot per channel index,
        /// PeData.Subsets slots in all, and appends the row to CircQData. Several access points on
        /// one channel add up. Exceptions are logged and return false.
        /// </summary>
        protected Boolean UpdateData_CircQ_I(
    SurveyGridCtrl gl,
    ArrayList aoBssidInfos)
        {
            ComponentFactory.Krypton.Toolkit.KryptonDataGridView DataView01 = gl.OurDataView;
            DataTable DataTable01 = gl.OurDataTable;
            try
            {
                ArrayList CheckedBssIDList = new ArrayList();
                CheckedBssIDList.Clear();
                ArrayList CheckedBssidRssiPercentList = new ArrayList();
                CheckedBssidRssiPercentList.Clear();
                SurveyGridCtrl.CheckedBssidInfosToSsidList(
                    aoBssidInfos,
                    ref CheckedBssIDList, ref CheckedBssidRssiPercentList, gl);

                float[] CurrArray = new float[PeData.Subsets];
                for (Int32 ii = 0; ii < CheckedBssidRssiPercentList.Count; ii++)
                {
                    Int32 rssiPercent = System.Convert.ToInt32(
                        ((BssidInfo)CheckedBssidRssiPercentList[ii]).RssiPercent.ToString());

                    Int32 iChannel = System.Convert.ToInt32(
                        ((BssidInfo)CheckedBssidRssiPercentList[ii]).Channel.ToString());
                    Int32 iChannelIndex = IsmBand.Instance.GetChannelIndex(iChannel);
                    CurrArray[iChannelIndex] += rssiPercent;
                }

                CircQData.Add(CurrArray);
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }

        public Boolean UpdateData_Real(
            SurveyGridCtrl gl,
            ArrayList aoBssidInfos)
        {
            // Returns false without touching the chart if the queue is missing, the control is
            // disposed, or no state has been saved by CreateChart.
            if (CircQData == null)
            {
                return false;
            }

            try
            {
                if (IsDisposed)
                {
                    return false;
                }

                if (m_MemoryStream != null)
                {
                    // Restoring the saved object brings the chart back to its last saved
                    // configuration before new data is written. m_MemoryStream is replaced only
                    // near the end of a successful update.
                    PeFunction.LoadObjectFromStream(m_MemoryStream);
                    m_MemoryStream.Flush();
                }
                else
                {
                    return false;
                }

                // The view angle kept in ViewingHeight and DegreeOfRotation is reapplied after the
                // restore, together with both scroll bars.
                PeUserInterface.Scrollbar.ViewingHeight = ViewingHeight;
                PeUserInterface.Scrollbar.DegreeOfRotation = DegreeOfRotation;
                PeUserInterface.Scrollbar.HorzScrollBar = true;
                PeUserInterface.Scrollbar.VertScrollBar = true;

                if (!UpdateData_CircQ_I(gl, aoBssidInfos))
                {
                    return false;
                }

                float[] CurrArray = new float[IsmBand.COUNT_WIFICHANNELS_24X_5X];
                object[] SamplesInOrder = CircQData.GetSamplesInOrder();
                if (SamplesInOrder[0] != null)
                    ((float[])SamplesInOrder[0]).CopyTo(CurrArray, 0);
                int kk = 0;
                for (Int32 ii = 0; ii < MyPe3do.MAX_SWEEPS; ii++)
                {
                    if (SamplesInOrder[ii] == null)
                    {
                        break;
                    }
                    ((float[])SamplesInOrder[ii]).CopyTo(CurrArray, 0);

                    for (Int32 jj = 0; jj < IsmBand.COUNT_WIFICHANNELS_24X_5X; jj++)
                    {
                        // Row ii goes to sweep column MAX_SWEEPS - 1 - ii, and the data is stored
                        // channel by channel. With MAX_SWEEPS of 50, row 0 on channel index 2
                        // lands at 2 * 50 + 49 = 149. X holds ii + 1 and Z holds the 1-based
                        // channel number.
                        int iSweep = (MyPe3do.MAX_SWEEPS - 1) - ii;

                        kk = jj * MyPe3do.MAX_SWEEPS + iSweep;
                        MyXData[kk] = ii + 1;
                        MyZData[kk] = jj + 1;
                        MyYData[kk] = (float)CurrArray[jj];
                    }
                }
                Api.PEvset(PeSpecial.HObject, PEP_faXDATA, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyYData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PEP_faZDATA, MyZData, PeData.Subsets * PeData.Points);

                // A positive MaxYCoordinate sets both Y limits through MinMax. Otherwise only the
                // minimum is set through Min.
                if (MaxYCoordinate > 0)
                {
                    pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, m_dMaxYCoordinate);
                }
                else
                {
                    pecommon.SetYScalingMode(ManualScaleControl.Min, MinYCoordinate, m_dMaxYCoordinate);
                }

                // Fix the missing graph numbers on the custom scaled axes
                PeGrid.Option.CustomGridNumbersX = true;
                PeGrid.Option.CustomGridNumbersY = true;
                PeGrid.Option.CustomGridNumbersZ = true;

                // The state is saved after each update so that the next call restores this
                // configuration. A failure of the redraw below is only logged, and the update
                // still returns true.
                m_MemoryStream = PeFunction.SaveObjectToStream();

                try
                {
                    PeFunction.ReinitializeResetImage();
                }
                catch (Exception ex)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(ex.Message.ToString());
                }


            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the chart, labels each channel subset from the band table of the current ISM
        /// mode, saves the state and draws zeroed data. In any other mode it returns before saving,
        /// so m_MemoryStream keeps its previous value, and if none was saved, UpdateData_Real
        /// returns false.
        /// </summary>
        public void CreateChart()
        {
            if (IsDisposed)
            {
                return;
            }

            CreateChartCommon_I();
            SubsetLabels.Clear();

            switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
            {
                case CalvaTro.IsmMode.ISM_24X:
                    {
                        for (Int32 ii = 0;
                            ii < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;
                            ii++)
                        {
                            Int32 iCurrent = CalvaTro.IsmBand.AvailableChannels24X[ii];
                            SubsetLabels.Add(iCurrent.ToString());
                        }
                    }
                    break;
                case CalvaTro.IsmMode.ISM_5X:
                    {
                        for (Int32 ii = 0;
                            ii < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;
                            ii++)
                        {
                            Int32 iCurrent = CalvaTro.IsmBand.AvailableChannels5X[ii];
                            SubsetLabels.Add(iCurrent.ToString());
                        }
                    }
                    break;
                default:
                    {
                        return;
                    }
            }

            m_MemoryStream = PeFunction.SaveObjectToStream();

            UpdateData_Zero(0);
            try
            {
                // Display the new graph
                PeFunction.ReinitializeResetImage();
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());
            }
        }
    }
}

// eof
