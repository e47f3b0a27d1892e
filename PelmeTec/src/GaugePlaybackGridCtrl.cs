/*
 * Playback version of the gauge grid, which registers under Gauge_Playback and refills the grid
 * from a device count alone. UpdateDataView(int, int) applies the same disposed check and
 * one-second Tag throttle as the live grid. ReFillView_I then saves each row's selection, clears
 * the table and adds one row per device in which only the device number is filled.
 * SetSelectedAdapter lets a caller force a single selected row.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ComponentFactory.Krypton.Toolkit;
using CalvaTro;

namespace PelmeTec
{
    public class GaugePlaybackGridCtrl : GaugeGridCtrl
    {
        protected IContainer components;

        public GaugePlaybackGridCtrl()
            : base()
        {
            InitializeComponent();

            // The base constructor already dispatched its CustomInitialization_I call to the
            // override below. ConstructorHelper_I therefore runs with Gauge_Playback twice, the
            // first time before this class's InitializeComponent.
            this.CustomInitialization_I();
        }

        protected override void CustomInitialization_I()
        { this.ConstructorHelper_I(PelmeTec.TelraLia.Gauge_Playback); }


        /// <summary>
        /// Static, so one value is shared by every instance of this control.
        /// </summary>
        private static int m_iElapsedTimeInSecs = 0;
        public static int ElapsedTimeInSecs
        {
            get { return m_iElapsedTimeInSecs; }
            set { m_iElapsedTimeInSecs = value; }
        }

        public void SetSelectedAdapter(int iWhichAdapter)
        {
            // Out-of-range indexes are ignored and leave the current selection as it is. For
            // example, with 4 rows, either 4 or -1 does nothing.
            if (iWhichAdapter < 0 || iWhichAdapter >= this.OurDataView.Rows.Count)
                return;

            // Clearing every row first leaves exactly one row selected afterwards.
            foreach (DataGridViewRow dgvr in this.OurDataView.Rows)
                dgvr.Selected = false;

            this.OurDataView.Rows[iWhichAdapter].Selected = true;
            this.OurDataView.Refresh();
        }


        protected void ReFillView_I(int iNumberOfDevices, int iHistoryTrackerPosition)
        {
            //save selected rows
            bool[] abSelectedRows = new bool[DataGlobals.MAX_WIFIGAUGE_DEVICES];
            // Saved by row index, so a device keeps its selection as long as it stays at the same
            // position after the refill.
            foreach (DataGridViewRow dgvr in this.OurDataView.Rows)
                abSelectedRows[dgvr.Index] = dgvr.Selected;

            //empty contents
            try
            {
                this.OurDataView.ClearSelection();

                ClearTable();

                this.OurDataView.Invalidate();
            }
            catch (Exception) { }

            //fill contents
            try
            {
                for (int i = 0; i < iNumberOfDevices; i++)
                {
                    // Each row has its own catch, so a failing row is skipped and the following
                    // devices are still added.
                    try
                    {
                        // Eleven cells per row. Every one but the device number is left empty, so
                        // playback shows numbering with blank readings.
                        string s0, s1, s2, s3, s4, s5, s6, s7, s8, s9, s10;


                        s0 = "";
                        s1 = "";
                        s2 = "";
                        s3 = "";
                        s4 = "";
                        s5 = "";
                        s6 = "";
                        s7 = "";
                        s8 = "";
                        s9 = "";
                        s10 = "";

                        //1.ADAPTER
                        s0 = (i + 1).ToString();


                        //2.MAC ADDR
                        s1 = "";


                        //3.NAME (aka Friendly NetName)
                        s2 = "";


                        //4.CHANNEL (can't give back data stored in-the-past)
                        s3 = "";


                        //5.SSID (aka BSSID)

                        s4 = "";


                        //6.RSSI				
                        s5 = "";


                        //7.CURRENT
                        s6 = "";


                        //8.AVERAGE
                        s7 = "";


                        //9.HIGH
                        s8 = "";


                        //10.LOW
                        s9 = "";


                        //11.STD. DEV.
                        s10 = "";


                        //add new row
                        this.OurDataTable.Rows.Add(s0, s1, s2, s3, s4, s5, s6, s7, s8, s9, s10);

                        //restore selected rows
                        this.OurDataView.Rows[i].Selected = abSelectedRows[i];
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        public void UpdateDataView(int iNumberOfDevices, int iHistoryTrackerPosition)
        {
            if (this.IsDisposed)
                return;

            //don't update during 1-second refresh interval
            if (this.OurDataView.Tag != null)
            {
                if (DateTime.Now.Subtract((DateTime)this.OurDataView.Tag).TotalSeconds < 1.0)
                    return;
            }

            //...otherwise commence update
            try
            {
                // An exception from the refill leaves Invalidate and Refresh undone for this call.
                ReFillView_I(iNumberOfDevices, iHistoryTrackerPosition);

                this.OurDataView.Invalidate();
                this.OurDataView.Refresh();
            }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        protected void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
