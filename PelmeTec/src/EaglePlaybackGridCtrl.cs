/*
 * Shows a playback ScanResults frame in the Eagle grid as one row per channel of percentage
 * statistics. UpdateDataView is the entry point. It drops calls that arrive within a second of the
 * DateTime held in the grid's Tag, deep-copies the first frame it sees into a static, and hands
 * the frame to ReFillView_I. ReFillView_I clears the table and rebuilds every row, reselecting
 * rows by index. The elapsed-time column comes from a static value shared by all instances and set
 * through ElapsedTimeInSecs, and SetSelectedChannel selects one row from outside.
 */
#region Using Directives

using System;
using ComponentFactory.Krypton;
using ComponentFactory.Krypton.Toolkit;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

using CalvaTro;
using CalvaTro.Charts;

#endregion


namespace PelmeTec
{
    //==============================================================================
    [ToolboxItem(true)]
    public class EaglePlaybackGridCtrl : EagleGridCtrl
    {
        protected System.ComponentModel.IContainer components;

        /// <summary>
        /// Channel numbers used as labels when a frame has more than 14 channels; entry i labels
        /// row i, so the 19 entries cover rows 0 to 18.
        /// </summary>
        private      static      int[]       s_aiAvailabelChannels_5x =
{
36, 40, 44, 48, 52, 56, 60, 64,
100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140
};
        private static          ScanResults         m_oScanResults_CurrentGlacialList = null;
        /// <summary>
        /// Static, so every instance shows the same value, and ReFillView_I writes that one value
        /// into each row.
        /// </summary>
        private static          int                 m_iElapsedTimeInSecs              = 0;

        public EaglePlaybackGridCtrl()
        {
            InitializeComponent();
            CustomInitialization_I();

            KryptonDataGridView _oGridPlayback2_ = OurDataView;
            DataTable _dtGridPlayback2_ = OurDataTable;
        }
        //---------------------------------------------------------------------------------
        #region Construction

        //---------------------------------------------------------------------------------
        protected override void CustomInitialization_I()
        {
            ConstructorHelper_I(TelraLia.Eagle_Playback);

        }
        #endregion
        //--------------------------------------------------
        public static int ElapsedTimeInSecs
        {
            get { return m_iElapsedTimeInSecs; }
            set { m_iElapsedTimeInSecs = value; }
        }

        //--------------------------------------------------
        public void SetSelectedChannel(int iWhichChannel)
        {
            KryptonDataGridView _oGridPlayback3_ = OurDataView;
            DataTable _dtGridPlayback3_ = OurDataTable;

            // Out-of-range indices, including any call on an empty grid, are ignored and leave the
            // current selection as it is.
            if ((iWhichChannel < 0) || (iWhichChannel >= _oGridPlayback3_.Rows.Count))
                return;

            foreach (DataGridViewRow row in _oGridPlayback3_.Rows)
                row.Selected = false;
            _oGridPlayback3_.Rows[iWhichChannel].Selected = true;

            _oGridPlayback3_.Refresh();
        }

        //=======================================================================================
        protected void ReFillView_I(ScanResults sr)
        {
            KryptonDataGridView _oGridPlayback_ = OurDataView;
            DataTable _dtGridPlayback_ = OurDataTable;

            // Records each row's selection by index before the table is cleared so the rebuilt
            // rows can be reselected; the array length IsmBand.COUNT_WIFICHANNELS_24X_5X bounds
            // how many rows can be recorded.
            bool[] abSelectedChannels_ = new bool[IsmBand.COUNT_WIFICHANNELS_24X_5X];

            foreach (DataGridViewRow _row in _oGridPlayback_.Rows)
            {
                abSelectedChannels_[_row.Index] = _row.Selected;
            }

            try
            {
                _oGridPlayback_.ClearSelection();
                ClearTable();
                _oGridPlayback_.Invalidate();
            }
            catch (Exception)
            {
            }

            try
            {
                // Any exception while building rows is swallowed and ends the loop, leaving the
                // rows added so far in the table.
                for (int _i_ = 0; _i_ < sr.NumberOfChannels; _i_++)
                {
                    string strCurrent_ = "";
                    string strAverage_ = "";
                    string strHigh_ = "";
                    string strLow_ = "";
                    string strStdDev_ = "";
                    string strChan_ = "";
                    string strElapsed_ = "";




                    // Example: with 14 or fewer channels, row 0 is labelled 1 and row 13 is
                    // labelled 14; with more, row 0 is labelled 36 and row 8 is labelled 100,
                    // taken from the table above.
                    if (sr.NumberOfChannels > 14)
                    {
                        strChan_ = s_aiAvailabelChannels_5x[_i_].ToString();
                    }
                    else
                    {
                        int _iFriendly_ = _i_ + 1;
                        strChan_ = _iFriendly_.ToString();
                    }


                    int loss = sr.Current(_i_);
                    strCurrent_ = loss.ToString() + "%";

                    int av = sr.Average(_i_);
                    strAverage_ = av.ToString() + "%";

                    int hi = sr.Highest(_i_);
                    strHigh_ = hi.ToString() + "%";

                    int lo = sr.Lowest(_i_);
                    strLow_ = lo.ToString() + "%";

                    double sd = sr.StandardDeviation(_i_);
                    // The custom format drops leading and trailing zeros: 3.14159 gives 3.14 and
                    // 0.5 gives .5, while 0 gives an empty string, which the check below replaces
                    // with 0.00.
                    strStdDev_ = string.Format("{0:###.##}", sd);
                    if (strStdDev_.Length < 1)
                    {
                        strStdDev_ = (String)"0.00";
                    }

                    int iChannelTime = EaglePlaybackGridCtrl.ElapsedTimeInSecs;

                    strElapsed_ = iChannelTime.ToString() + " secs";


                    // Values are passed by position, so their order must match the table's column
                    // order.
                    _dtGridPlayback_.Rows.Add(
                        strChan_,
                        strCurrent_,
                        strAverage_,
                        strHigh_,
                        strLow_,
                        strStdDev_,
                        strElapsed_
                        );

                    // migration: perserve state of last frame
                    _oGridPlayback_.Rows[_i_].Selected = abSelectedChannels_[_i_];
                }
                _oGridPlayback_.Refresh();
            }
            catch (Exception)
            {
            }
        }
        //---------------------------------------------------------------------------------
        public void UpdateDataView(ScanResults sr)
        {
            if (true == this.IsDisposed)
            {    return;   }

            KryptonDataGridView _oGrid_ = OurDataView;
            DataTable _dt_ = OurDataTable;

            // Tag must be null or a DateTime; while less than a second has passed since that time,
            // the update is dropped, and this cast sits outside the try blocks.
            if (_oGrid_.Tag != null)
            {
                DateTime _dt_start_ = (DateTime)_oGrid_.Tag;
                if (DateTime.Now.Subtract(_dt_start_).TotalSeconds < 1.0)
                {
                    return;
                }
            }

            // typically, the 1st entry is the bssid details // sample count
            try
            {
                // Only the first frame is deep-copied into the shared static; later frames do not
                // replace it.
                if (null == m_oScanResults_CurrentGlacialList)
                {
                    m_oScanResults_CurrentGlacialList = new ScanResults();
                    m_oScanResults_CurrentGlacialList = ScanResults.DeepCopy<ScanResults>(sr);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                ReFillView_I(sr);
                _oGrid_.Invalidate();
                _oGrid_.Refresh();
            }
            catch (Exception)
            {
            }
        }
        //---------------------------------------------------------------------------------
        #region Disposal
        //---------------------------------------------------------------------------------
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //---------------------------------------------------------------------------------
        protected void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
