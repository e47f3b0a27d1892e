/*
 * Shows one row per measured connection of a PingResults in a read-only grid whose columns cannot
 * be sorted. UpdateDataView is the entry point. It skips disposed controls, null input and any
 * call made within a second of the DateTime held in the view's Tag, and stamps the first fill
 * time. ReFillView_I then saves the selection, clears the table, adds fresh rows and restores the
 * selection by index. The two click handlers select the clicked row before passing the event to
 * the optional callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;
using CalvaTro.Charts;

namespace PelmeTec
{
    public class GaugeGridCtrl : CommonGrid
    {
        private System.ComponentModel.IContainer components;

        public GaugeGridCtrl()
        {
            InitializeComponent();

            // CustomInitialization_I is virtual, so in a derived control this call already reaches
            // the override. The named column lookups below run after it, and each would throw if
            // its column name were missing.
            this.CustomInitialization_I();

            //1.Device
            OurDataView.Columns["Device"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //2.Name
            OurDataView.Columns["Name"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //3.Channel
            OurDataView.Columns["Channel"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //4.SSID
            OurDataView.Columns["SSID"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //5.RSSI
            OurDataView.Columns["RSSI (dBm)"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //6.Current
            OurDataView.Columns["Current"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //7.Average
            OurDataView.Columns["Average"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //8.High
            OurDataView.Columns["High"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //9.Low
            OurDataView.Columns["Low"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //10.StdDev
            OurDataView.Columns["Std Dev"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //11.Elapsed
            OurDataView.Columns["Elapsed Time"].SortMode = DataGridViewColumnSortMode.NotSortable;

            //12.RowHdr
            OurDataView.RowHeadersVisible = false;

            OurDataView.ReadOnly = true;
        }

        protected virtual void CustomInitialization_I()
        { this.ConstructorHelper_I(PelmeTec.TelraLia.Gauge_Main); }

        public override void kryptonDataGridView1_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A negative RowIndex means the column header was hit, so nothing is selected and the
            // callback is not called.
            if (e.RowIndex < 0)
                return;

            OurDataView.Rows[e.RowIndex].Selected = true;

            //-----Callback Invocation-----
            if (this.Callback_RowHeaderMouseClick != null)
                Callback_RowHeaderMouseClick.Invoke(sender, e);
        }

        public override void kryptonDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            OurDataView.Rows[e.RowIndex].Selected = true;

            //-----Callback Invocation-----
            if (this.Callback_CellClick != null)
                Callback_CellClick.Invoke(sender, e);
        }

        /// <summary>
        /// One row per device: rates in Mbps, the elapsed time since the first fill. Like the Eagle
        /// grid, refreshes within one second of the DateTime in Tag are dropped and the selection
        /// is kept by row.
        /// </summary>
        public void UpdateDataView(PingResults pr)
        {
            if (this.IsDisposed || pr == null)
                return;

            // With Tag null the throttle is off. Anything else stored in Tag must be a DateTime,
            // or this cast throws outside the try below.
            if (OurDataView.Tag != null && DateTime.Now.Subtract((DateTime)OurDataView.Tag).TotalSeconds < 1.0)
                return;

            // Set once per instance and never reset here, so the Elapsed column counts from the
            // first accepted update.
            if (m_dtFirstFill == DateTime.MinValue)
                m_dtFirstFill = DateTime.Now;

            // Any exception from the refill is swallowed, and Invalidate and Refresh are then
            // skipped for that call.
            try
            {
                ReFillView_I(pr);
                OurDataView.Invalidate();
                OurDataView.Refresh();
            }
            catch (Exception)
            {
            }
        }

        private DateTime m_dtFirstFill = DateTime.MinValue;

        protected void ReFillView_I(PingResults pr)
        {
            // Sized by the new connection count, so selections at or beyond it are dropped. For
            // example, with 3 rows shown and 2 connections now, row 2's selection is lost.
            bool[] abSelectedRows = new bool[pr.NumberOfConnections];
            foreach (DataGridViewRow dgvr in OurDataView.Rows)
            {
                if (dgvr.Index < abSelectedRows.Length)
                    abSelectedRows[dgvr.Index] = dgvr.Selected;
            }

            OurDataView.ClearSelection();
            ClearTable();

            // Computed once and shared by all rows. The cast truncates, so 75.8 seconds shows as
            // "75 secs".
            string strElapsed = ((int)DateTime.Now.Subtract(m_dtFirstFill).TotalSeconds).ToString() + " secs";
            for (int i = 0; i < pr.NumberOfConnections; i++)
            {
                // bytes/s to Mbps
                double dToMbps = 8 / DataGlobals.TRANS_CONVERT_Mbps;
                // The # placeholders print no zero digits, so 0 gives an empty string (replaced
                // below with "0.00") and 0.5 gives ".5".
                string strStdDev = string.Format("{0:###.##}", pr.StandardDeviation_Raw(i) * dToMbps);

                OurDataTable.Rows.Add(
                    (i + 1).ToString(),
                    DataGlobals.ConnectionNamesOf80211Adapters[i],
                    pr.Current_ChannelId(i).ToString(),
                    pr.Current_ConnectionSsids(i),
                    pr.Current_Rssi(i).ToString(),
                    (pr.Current_Raw(i) * dToMbps).ToString("0.00"),
                    (pr.Average_Raw(i) * dToMbps).ToString("0.00"),
                    (pr.Highest_Raw(i) * dToMbps).ToString("0.00"),
                    (pr.Lowest_Raw(i) * dToMbps).ToString("0.00"),
                    (strStdDev.Length < 1) ? "0.00" : strStdDev,
                    strElapsed);

                // Indexing the view by i assumes that the row just added to OurDataTable appears
                // at the same position in OurDataView.
                OurDataView.Rows[i].Selected = abSelectedRows[i];
            }
            OurDataView.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "GaugeGridCtrl";
            this.ResumeLayout(false);
        }
    }
}
