/*
 * Plots a scrolling time course of data-stream throughput. Each UpdateData_Real call appends one
 * time label and one value per subset, converted to the selected DisplayUnits. The constructor and
 * Recreate set titles, counts and subset labels, then CreateChart rebuilds the chart with a 0
 * floor and zeroed data. A running all-time maximum keeps the Y axis from collapsing while
 * readings stay small, and larger readings let the axis top float.
 */
using System;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using static RaldaVan.PeCommon;

using CalvaTro;

namespace RaldaVan
{
    [CLSCompliant(false)]
    public class NetStress_DataStreamTimecourse2 : BasicChannelTimecourse
    {
        /// <summary>
        /// Largest Y value seen since construction, starting at 10. It only grows, and it becomes
        /// the fixed axis top whenever every value in a sample stays at or below 10.
        /// </summary>
        private float m_fAllTimeMaxYValue = 10f;

        /// <summary>
        /// Selects which derived rate UpdateData_Real plots. The titles and Y label set in the
        /// constructor are not changed when this changes.
        /// </summary>
        private DisplayUnits s_eCurrentDisplayUnits = DisplayUnits.KBps;
        public DisplayUnits CurrentDisplayUnits
        {
            get { return s_eCurrentDisplayUnits; }
            set { s_eCurrentDisplayUnits = value; }
        }


        //---------------------------------------------------------------------
        public NetStress_DataStreamTimecourse2()
        {
            // Each text goes both to PeString and to the BRAVATIX_ field that Recreate also
            // writes.
            this.PeString.MainTitle = this.BRAVATIX_ChartTitle = "Data Stream Timecourse View";
            this.PeString.SubTitle = this.BRAVATIX_ChartSubtitle = "KBytes per Second";
            this.BRAVATIX_NSubsets = DataGlobals.MAX_DATA_STREAMS;
            this.PeString.XAxisLabel = this.BRAVATIX_XAxisLabel = "Real-Time (Hour:Min:Sec)";
            this.PeString.YAxisLabel = this.BRAVATIX_YAxisLabel = "KBytes per Second";

            this.MaxYCoordinate = (double)100;

            CreateChart();
        }

        //---------------------------------------------------------------------
        public virtual void Recreate(InitialProperties props)
        {
            // Sentinels leave a setting untouched: ChartingMode.NoChange for the mode, "<empty>"
            // in any letter case for text, and -99 for counts.
            if (props.PropChartingMode != ChartingMode.NoChange)
            {
                this.ThisChartingMode = props.PropChartingMode;
            }

            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                this.BRAVATIX_ChartTitle = props.PropChartTitle;
            }
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                this.BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            }
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                this.BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            }
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase)) // String Comparison Test
            {
                this.BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            }

            if (props.PropNDataPoints != (int)-99) // Test for Null
            {
                this.BRAVATIX_NDataPoints = props.PropNDataPoints;
            }

            if (props.PropNSubsets != (int)-99) // Test for Null
            {
                // Unlike the other settings, the subset count also goes straight into
                // PeData.Subsets, so the label loop below covers the new count. Counts other than
                // MAX_DATA_STREAMS or 3 keep whatever subset labels were there.
                this.PeData.Subsets = this.BRAVATIX_NSubsets = props.PropNSubsets;

                if (BRAVATIX_NSubsets == DataGlobals.MAX_DATA_STREAMS)
                {
                    for (int i = 0; i < this.PeData.Subsets; i++)
                    {
                        PeString.SubsetLabels[i] = "DataStream " + (i + 1).ToString();
                    }
                }
                else if (BRAVATIX_NSubsets == 3)
                {
                    this.PeString.SubsetLabels[0] = "Total (TCP + UDP)";
                    this.PeString.SubsetLabels[1] = "TCP-only";
                    this.PeString.SubsetLabels[2] = "UDP-only";
                }
            }

            this.CreateChart();
        }
        //---------------------------------------------------------------------
        public override bool UpdateData_Test()
        {
            return base.UpdateData_Test();
        } // updateData_Test()


        //---------------------------------------------------------------------
        public override bool UpdateData_Zero()
        {
            return base.UpdateData_Zero();
        } // updateData_Zero()


        //---------------------------------------------------------------------
        public override bool UpdateData_Real()
        {
            // The parameterless form never plots; live data arrives only through the overload that
            // takes a DataStreamResults_ThreadSafe.
            return false;
        } // updateData_Real()

        //---------------------------------------------------------------------
        public bool UpdateData_Real(CalvaTro.Charts.DataStreamResults_ThreadSafe oDataStreamResults)
        {
            // Starts at 10, so the sample maximum is never below 10 and only readings above 10 can
            // move it.
            float fMaxObservedYValue = 10;
            
            try
            {
                if (this.IsDisposed) { return false; }

                if (null == oDataStreamResults) { return false; }
                // Returns false without appending when fewer than MAX_DATA_STREAMS streams are
                // reported, so the time axis gains no point for that call.
                if (oDataStreamResults.NumberOfDataStreams < DataGlobals.MAX_DATA_STREAMS) { return false; }

                // The time fields are not zero-padded, so 9:05:03 shows as 9:5:3.
                string sCurrentTimeCourse = DateTime.Now.Hour.ToString () + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();

                float[] aData = new float[this.PeData.Subsets];

                float fCurrent_KBps = 0;
                float fCurrent_Kbps = 0;
                float fCurrent_Mbps = 0;
                float fCurrent_MBps = 0;
                float fCurrent_Pps = 0;

                for (int i = 0; i < this.PeData.Subsets; i++)
                {
                    // Every unit comes from the KBps reading. For example, 150 KBps gives 1200
                    // Kbps, 1.171875 Mbps, 0.146484375 MBps and 150 * 1024 / 1500 = 102.4 Pps.
                    fCurrent_KBps = oDataStreamResults.Current (i);
                    fCurrent_Kbps = fCurrent_KBps * 8;
                    fCurrent_Mbps = fCurrent_Kbps / 1024;
                    fCurrent_MBps = fCurrent_Mbps / 8;

                    fCurrent_Pps = (fCurrent_KBps * 1024) / 1500;

                    // A DisplayUnits value with no matching case keeps this raw KBps reading.
                    aData[i] = oDataStreamResults.Current (i);
                    switch (CurrentDisplayUnits)
                    {
                        case DisplayUnits.KBps:
                            aData[i] = fCurrent_KBps;
                            break;

                        case DisplayUnits.Kbps:
                            aData[i] = fCurrent_Kbps;
                            break;

                        case DisplayUnits.Mbps:
                            aData[i] = fCurrent_Mbps;
                            break;

                        case DisplayUnits.MBps:
                            aData[i] = fCurrent_MBps;
                            break;

                        case DisplayUnits.Pps:
                            aData[i] = fCurrent_Pps;
                            break;
                    }

                    // ProEssentials Dynamic Scaling behaves oddly if the most recent data item is 0
                    if (aData[i] <= 0) { aData[i] = 0.001f; }

                    if (aData[i] > fMaxObservedYValue)
                    {
                        fMaxObservedYValue = aData[i];
                    }

                    // The all-time maximum is updated inside the loop, so it already includes this
                    // sample before the scaling choice below.
                    if (fMaxObservedYValue > m_fAllTimeMaxYValue)
                    {
                        m_fAllTimeMaxYValue = fMaxObservedYValue;
                    }
                }

                // The label and the Y values go in as one appended point, with one Y value per
                // subset taken from aData.
                this.PeSpecial.AppendWithNoUpdate = true;
                Api.PEvset(this.PeSpecial.HObject, Api.EnumSetDataOption.AppendPointLabelData, sCurrentTimeCourse, 1);

				Api.PEvset(this.PeSpecial.HObject, Api.EnumSetDataOption.AppendYData, aData, 1);
                // (1.9.10) Instead of an always-updating axis, it has to be smoothly adjustible and somewhat stablized

                if (fMaxObservedYValue > 10)
                {
                    // Above 10, only the floor is pinned at 0 and the top follows the data.
                    this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
                    this.PeGrid.Configure.ManualMinY = 0;
                }
                else
                {
                    // At or below 10, the top is fixed at the all-time maximum. For example,
                    // readings of 4 and 7 leave the sample maximum at 10, yet the axis can still
                    // reach 250 if an earlier sample did.
                    this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
                    this.PeGrid.Configure.ManualMinY = 0;
                    this.PeGrid.Configure.ManualMaxY = m_fAllTimeMaxYValue;
                }
            } // try               
            catch (Exception oException)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(oException.Message.ToString());

                // Failures are logged and reported as false; nothing is rethrown.
                return false;
            } // catch

            return true;
        } // updateData_Real()

        //---------------------------------------------------------------------
        public void CreateChart()
        {
            if (this.IsDisposed) { return; }

            CreateChartCommon_I();

            // IMPORTANT: The max Y value is needed for scaling
            this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Min;
            this.PeGrid.Configure.ManualMinY = (double)0;

            // Zeroed data gives the rebuilt chart a starting series before the first append.
            UpdateData_Zero();

        } // createChart()
    } // class NetStress
} // namespace RaldaVan
