/*
 * Lists scan results as one row per BSSID, with a Visible tick box in column 0, and keeps ticks
 * and row selection through the full rebuild done on each update. UpdateDataView first copies
 * every row's BSSID, tick and selection into m_aoBssidInfos_SelectedOrCheckedStates. ReFillView_I
 * then clears the table, re-adds all BSSIDs, reapplies that saved state by BSSID and restores the
 * scroll position. The click overrides update the same list before forwarding to the base
 * callbacks. The static helpers search a grid's rows by BSSID, ignoring case, and read cells by
 * name or position.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;
using ComponentFactory.Krypton;
using ComponentFactory.Krypton.Toolkit;



#endregion


namespace PelmeTec
{
    public class SurveyGridCtrl_old: CommonGrid
    {
        /// <summary>
        /// One BssidInfo per BSSID with IsChecked and IsSelected set to YES or NO; UpdateDataView
        /// rebuilds it from the grid, ReFillView_I reads it, and the click handlers change entries
        /// in place, each lookup going through BssidInfo.FindBssidIndex.
        /// </summary>
        protected ArrayList      m_aoBssidInfos_SelectedOrCheckedStates;
        /// <summary>
        /// Visible value given to any BSSID not in the state list, such as one seen for the first
        /// time; it starts true and each click on the column 0 header flips it.
        /// </summary>
        protected bool           m_bAllVisibleToggle;

        protected System.ComponentModel.IContainer components;

       public SurveyGridCtrl_old()
        {
            CustomInitialization_I();

            KryptonDataGridView _oGrid_     = OurDataView;
            DataTable _dt_ = OurDataTable;

            // Only SSID, BSSID, Channel and dBm strength can be sorted by header click; a sort
            // reorders the grid rows, which is why the header click handler reselects rows by
            // BSSID afterwards.
            _oGrid_.Columns["Visible"].SortMode     = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Beacon Quality (%)"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Beacon Strength (mWatt x 10^6)"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Signal Quality"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Radio Type"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Encryption"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Active"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["SSID"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            _oGrid_.Columns["BSSID (MAC)"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            _oGrid_.Columns["Channel"].SortMode             = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            _oGrid_.Columns["Beacon Strength (dBm)"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

            m_aoBssidInfos_SelectedOrCheckedStates = new ArrayList();
            m_aoBssidInfos_SelectedOrCheckedStates.Clear();

            m_bAllVisibleToggle               = true;
        }

        #region Construction

        protected virtual void CustomInitialization_I()
        {
            ConstructorHelper_I(TelraLia.Survey_Main);
        }
        #endregion

#region Checked
        //---------------------------------------------------------------------------------
        public static bool IsBssidSelected(BssidInfo binfo, SurveyGridCtrl gl)
        {
            // Returns true when any selected row of gl holds the given BSSID, compared without
            // case; unselected rows are never compared, and an empty grid gives false.
            KryptonDataGridView _oGrid_     = gl.OurDataView;
            DataTable _dt_ = gl.OurDataTable;
            foreach(DataGridViewRow _row in _oGrid_.Rows)
            {
		        if(_row.Selected){
                    string _str_ = _row.Cells["BSSID (MAC)"].Value.ToString();
                    if (_str_.Equals(binfo.Bssid.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
			            bool z = true;
			            return z;
                    }
		        }
	        }
            return false;
        }
        //---------------------------------------------------------------------------------
        public static bool IsBssidChecked(string strBssidToMatch, SurveyGridCtrl gl)
        {
            // True only for a row whose BSSID matches, whose Active column is not "NO" and whose
            // Visible box is ticked. An empty grid, or a null BSSID in a row before the match,
            // gives false.
            KryptonDataGridView _oGrid_     = gl.OurDataView;
            DataTable _dt_ = gl.OurDataTable;
            foreach(DataGridViewRow _row in _oGrid_.Rows)
            {
                if (_row.Cells["BSSID (MAC)"].Value == null)
                {
                    return false;
                }

	            string _str_ = _row.Cells["BSSID (MAC)"].Value.ToString();
                if (_str_.Equals(strBssidToMatch.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    // Column 10 is read by position; ReFillView_I adds the IsActive text as the
                    // eleventh value of each row, so the table's column order must keep it there.
                    string _strCheckedInactive_ = _row.Cells[10].Value.ToString();
                    if (_strCheckedInactive_.Equals("NO", StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                    // A matching row that is not ticked does not end the search, so a later row
                    // with the same BSSID can still give true.
                    if ((bool)_row.Cells["Visible"].Value == true)
                    {
			            return true;
                    }
                }
	        }
            return false;
        }
        //---------------------------------------------------------------------------------
        public static bool IsBssidChecked(BssidInfo binfo, SurveyGridCtrl gl)
        {
            // Matches on the BSSID's text, giving the same result as the string overload called
            // with that text.
            bool bC_ = SurveyGridCtrl_old.IsBssidChecked(binfo.Bssid.ToString(), gl);
            return bC_;
        }
        //---------------------------------------------------------------------------------
        // given a list of bssids, go through and collect all that are checked
        // ---------------------------------------------------------------------------------
        public static bool CheckedBssidInfosToSsidList(ArrayList aoBssidInfos, ref ArrayList astrCheckedSsidList, 
            ref ArrayList aoCheckedBssidInfos, SurveyGridCtrl gl)
        {
            // Only the SSID list is cleared here; aoCheckedBssidInfos is appended to, so callers
            // wanting only this call's results must empty it first. Each checked BSSID adds its
            // SSID, so two checked BSSIDs sharing one SSID add it twice. The result is true in
            // every case.
            astrCheckedSsidList.Clear();
            foreach (BssidInfo _binfo_ in aoBssidInfos)
            {
                if (IsBssidChecked(_binfo_, gl))
                {
                    string _str_ = _binfo_.Ssid.ToString();
                    astrCheckedSsidList.Add(_str_);

                    BssidInfo bc_ = new BssidInfo();
                    bc_ = _binfo_;
                    aoCheckedBssidInfos.Add(bc_);
                }
            }
            return true;
        }
#endregion

        //---------------------------------------------------------------------------------
        //  Returns the index of the view, if it exists; otherwise, returns -1
        protected static int FindBssidInfoInSurveyGridCtrl(BssidInfo bssid, SurveyGridCtrl gl)
        {
            // The index returned is into gl's grid rows, which follow the displayed order, and the
            // match ignores case.
            KryptonDataGridView _oGrid_     = gl.OurDataView;
            DataTable _dt_ = gl.OurDataTable;

            if (_dt_.Rows.Count < 1)
            {
                return -1;
            }

            for (int _i_ = 0; _i_ < _oGrid_.Rows.Count; _i_++)
            {
                // A row with a null BSSID ends the scan with -1, even if a later row would match.
                if (_oGrid_.Rows[_i_].Cells["BSSID (MAC)"].Value == null)
                {
                    return -1;
                }
                string _str_ = _oGrid_.Rows[_i_].Cells["BSSID (MAC)"].Value.ToString();
                if (_str_.ToString().Equals(bssid.Bssid.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return _i_;
                }
            }
            return -1;
        }
        //---------------------------------------------------------------------------------
        public static bool IsCurrentlyChecked(BssidInfo bssid, SurveyGridCtrl gl)
        {
            // Unlike IsBssidChecked, this reads only the first matching row's Visible box and
            // ignores the Active column; an empty table or a BSSID not found gives false.
            KryptonDataGridView _oGrid_     = gl.OurDataView;
            DataTable _dt_  = gl.OurDataTable;
            bool      _flg_ = false;

            if (_dt_.Rows.Count < 1)
            {
                return false;
            }

            int _xWhinchBssidInfoInDataSource_ = 0;
            _xWhinchBssidInfoInDataSource_ =   FindBssidInfoInSurveyGridCtrl(bssid, gl);
            if (-1 == _xWhinchBssidInfoInDataSource_)
            {
                return false;
            }

            if ((bool)_oGrid_.Rows[_xWhinchBssidInfoInDataSource_].Cells["Visible"].Value == true)
            {
                _flg_ = true;
            }

            return _flg_;
        }
        //---------------------------------------------------------------------------------
        // Returns true if NO Signal check
        public static bool IsCurrentlyNoSignal(BssidInfo bssid, SurveyGridCtrl gl)
        {
            KryptonDataGridView _oGrid_     = gl.OurDataView;
            DataTable _dt_  = gl.OurDataTable;

            if (_dt_.Rows.Count < 1)
            {
                return false;
            }

            int _xWhinchBssidInfoInDataSource_ = 0;
            _xWhinchBssidInfoInDataSource_ = FindBssidInfoInSurveyGridCtrl(bssid, gl);
            if (-1 == _xWhinchBssidInfoInDataSource_)
            {
                return false;
            }

            // Column 7 is read by position; ReFillView_I puts the FriendlyQuality text there as
            // the eighth value, and only the text No Signal, in any case, gives true.
            string strNoSignalCheck_ = _oGrid_.Rows[_xWhinchBssidInfoInDataSource_].Cells[7].Value.ToString();
            if (strNoSignalCheck_.Equals("No Signal", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        //---------------------------------------------------------------------------------
        // Returns true if not active
        public static bool IsCurrentlyNotActive(BssidInfo bssid, SurveyGridCtrl gl)
        {
            KryptonDataGridView _oGrid_     = gl.OurDataView;
            DataTable _dt_  = gl.OurDataTable;

            if (_dt_.Rows.Count < 1)
            {
                return false;
            }

            int _xWhinchBssidInfoInDataSource_ = 0;
            _xWhinchBssidInfoInDataSource_ = FindBssidInfoInSurveyGridCtrl(bssid, gl);
            if (-1 == _xWhinchBssidInfoInDataSource_)
            {
                return false;
            }

            // Column 10 holds the IsActive text written by ReFillView_I; only NO, in any case,
            // counts as not active, so an empty cell gives false.
            string strActiveCheck_ = _oGrid_.Rows[_xWhinchBssidInfoInDataSource_].Cells[10].Value.ToString();
            if (strActiveCheck_.Equals("NO", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

    //======================================================================
        protected void ReFillView_I(ArrayList aoBssidInfos)
        {
            // Rebuilds every row from aoBssidInfos in list order. The table is cleared first, so
            // ticks, selection and scroll position would all be lost without the state list and
            // iScrollPosn_. They are reapplied from the snapshot that UpdateDataView takes just
            // before calling here.
            KryptonDataGridView _oGrid_     = OurDataView;
            DataTable _dt_  = OurDataTable;

            // Visible value for the row being built; every pass sets it, either from the state
            // list or from m_bAllVisibleToggle.
            bool    _flg_           = false;
            string  strSsid_        = "";
            string  strBssid_       = "";
            string  strChan_        = "";
            int   iChan_          = 0;

            string  strlevds_       = "";
            int   iLevds_         = 0;

            string  strlevmw_       = "";

            string  strlevperc_     = "";

            string  strSignalQual   = "";
            string  strRadioType    = "";
            string  strEncrypted    = "";
            string  strActive       = "";


            // provide current scroll row index to help user findings its rows
            int     iScrollPosn_    = _oGrid_.FirstDisplayedScrollingRowIndex; 

            try
            {
                // Any failure while clearing is swallowed and the refill still runs.
                _oGrid_.ClearSelection();
                ClearTable();
                _oGrid_.Invalidate();
            }
            catch (Exception)
            {
            }

            try
            {
                // Iterate through result list and update the view
                foreach (BssidInfo bssi_ in aoBssidInfos)
                {
                    // Every field is reset for each BSSID, so a blank SSID or a missing signal on
                    // one entry never carries over the previous entry's value.
                    strSsid_ = "";
                    strBssid_ = "";
                    strChan_ = "";
                    iChan_ = 0;

                    strlevds_ = "";
                    iLevds_ = 0;

                    strSignalQual = "";
                    strRadioType = "";
                    strEncrypted = "";
                    strActive = "";

                    strlevmw_ = "";

                    strlevperc_ = "";

                    // Example: with m_bAllVisibleToggle false, a BSSID first seen in this scan is
                    // added unticked, while one already in the state list keeps the tick the user
                    // gave it.
                    if (-1 == BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, bssi_))
                    {
                        // if not found, then just make visible with wildcard
                        if (m_bAllVisibleToggle == true)
                        {
                            _flg_ = true;
                        }
                        else
                        {
                            _flg_ = false;
                        }
                     }
                     else
                     {
                         // if found, then return value of visible
                         _flg_ = BssidInfo.IsCurrentlyChecked(m_aoBssidInfos_SelectedOrCheckedStates, bssi_);
                     }

                     // The SSID cell stays empty unless Helpers.IsValidString accepts the text.
                     if (Helpers.IsValidString(bssi_.Ssid.ToString()))
                     {
                         strSsid_ = bssi_.Ssid.ToString();
                     }

                     strBssid_ = bssi_.Bssid.ToString();
 
                     strChan_ = bssi_.Channel.ToString();
                     // The channel text must parse as an integer; otherwise Convert.ToInt32 throws
                     // and the outer catch ends the fill, skipping this and every later BSSID.
                     iChan_ = Convert.ToInt32(strChan_);

                     // An empty dBm reading leaves the dBm cell at 0 and the percentage cell
                     // empty.
                     if (bssi_.Signal_dBm.Length > 0)
                     {
                         strlevds_ = bssi_.Signal_dBm.ToString();
                         iLevds_ = Convert.ToInt32(strlevds_);
                     }

                     if (bssi_.Signal_milliWatts.Length > 0)
                     {
                         strlevmw_ = bssi_.Signal_milliWatts.ToString();
                     }


                     if (bssi_.Signal_dBm.Length > 0)
                     {
                         // The percentage comes from BssidInfo.Convert_dBm_To_Percent applied to
                         // the same dBm reading.
                         int _iLevPerc_ = BssidInfo.Convert_dBm_To_Percent(Convert.ToInt32(bssi_.Signal_dBm.ToString()));
                         strlevperc_ = _iLevPerc_.ToString();
                     }

                     if (bssi_.FriendlyQuality.Length > 0)
                     {
                         strSignalQual = bssi_.FriendlyQuality.ToString();
                     }

                     strRadioType = bssi_.NetworkType.ToString();
                     strEncrypted = bssi_.EncryptionStatus.ToString();
                     strActive = bssi_.IsActive.ToString();
                     
                     
                     // Add to the end of the collection
                     try
                     {
                         // Values go in by position as columns 0 to 10: Visible, SSID, BSSID,
                         // channel, dBm, milliwatts, percentage, quality, radio type, encryption
                         // and active. The static helpers read columns 7 and 10 by these
                         // positions. A row that fails to add is skipped and the loop goes on.
                         _dt_.Rows.Add(
                             _flg_,
                             strSsid_,
                             strBssid_,
                             iChan_,
                             iLevds_,
                             strlevmw_,
                             strlevperc_,
                             strSignalQual,
                             strRadioType,
                             strEncrypted,
                             strActive
                                 );
                     }
                     catch (Exception)
                     {
                     }
                 }

                 // now restore selected values - useful for column click events
                 foreach (DataGridViewRow _row in _oGrid_.Rows)
                 {
                     // Selection is restored by BSSID rather than by row index, so it stays with
                     // the same network even when the new scan lists BSSIDs in a different order.
                     string _strbssid_ = _row.Cells["BSSID (MAC)"].Value.ToString();

                     // we existing in list, go over and correct view
                     int iWhichBssid_ = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, _strbssid_);
                     if (-1 != iWhichBssid_)
                     {
                         if (((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[iWhichBssid_]).IsSelected.ToString().Equals("YES", StringComparison.OrdinalIgnoreCase))
                         {
                             _row.Selected = true;
                             // Also selects that row's column 1 cell, the SSID.
                             _oGrid_[1, _row.Index].Selected = true;
                         }

                     }



                 }
 
                // FirstDisplayedScrollingRowIndex was -1 if no row was displayed before the
                // refill, and then the grid's own position is kept; an index past the new last row
                // throws, and the catch swallows it.
                if (iScrollPosn_ >= 0)
                {
                    _oGrid_.FirstDisplayedScrollingRowIndex = iScrollPosn_; // get back to where we should be viewing
                }

            }
             catch (Exception)
             {
             }
        }

        //---------------------------------------------------------------------------------
        public void UpdateDataView(ArrayList aoBssidInfos)
        {
            // A disposed control is left alone, so a late update does nothing.
            if (true == this.IsDisposed)
            {    return;   }

            KryptonDataGridView _oGrid_ = OurDataView;
            DataTable _dt_ = OurDataTable;

            // Tag must be null or a DateTime; the cast sits outside any try, and while less than a
            // second has passed since that time the whole update is skipped, snapshot included.
            if (_oGrid_.Tag != null)
            {
                DateTime _dt_start_ = (DateTime)_oGrid_.Tag;
                if (DateTime.Now.Subtract(_dt_start_).TotalSeconds < 1.0)
                {
                    return;
                }
            }

            // m_aoBssidInfos_SelectedOrCheckedStates will initially have null elements
            // it used during update to ensure column view is persistent across repopulations
            try
            {
                if (null == m_aoBssidInfos_SelectedOrCheckedStates)
                {
                    m_aoBssidInfos_SelectedOrCheckedStates = new ArrayList();
                    m_aoBssidInfos_SelectedOrCheckedStates.Clear();
                }
            }
            catch (Exception)
            {
            }

            try
            {
                // The snapshot is taken from the rows as they are now, before ReFillView_I clears
                // them; running the refill first would lose every tick and selection. The list is
                // rebuilt from scratch each time, so BSSIDs no longer in the grid drop out.
                m_aoBssidInfos_SelectedOrCheckedStates.Clear();
            

            // Just want to keep track of
            foreach (DataGridViewRow _row in _oGrid_.Rows)
            {
                // Rows whose BSSID text is shorter than two characters are left out of the
                // snapshot, so the next refill treats them as new.
                if (_row.Cells["BSSID (MAC)"].Value.ToString().Length >= 2)
                {
                    BssidInfo _binfo_ = new BssidInfo();
                    _binfo_.Bssid = _row.Cells["BSSID (MAC)"].Value.ToString();
                    if ((bool)_row.Cells["Visible"].Value == true)
                    {
                        _binfo_.IsChecked = (string)"YES".ToString();
                    }
                    else
                    {
                        _binfo_.IsChecked = (string)"NO".ToString();
                    }
                    if (_row.Selected)
                    {
                        _binfo_.IsSelected = (string)"YES".ToString();
                    }
                    else
                    {
                        _binfo_.IsSelected = (string)"NO".ToString();
                    }
                    m_aoBssidInfos_SelectedOrCheckedStates.Add(_binfo_);
                }
            }
            

            }
            catch (Exception)
            {
            }

            try
            {
                // The refill runs even if the snapshot failed part way, using whatever state was
                // captured.
                ReFillView_I(aoBssidInfos);
                _oGrid_.Invalidate();
                _oGrid_.Refresh();
            }
            catch (Exception)
            {
            }
        }

         //---------------------------------------------------------------------------------
        public override void kryptonDataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            KryptonDataGridView _oGrid_     = OurDataView;
            DataTable _dt_ = OurDataTable;

            // bug: keep them selected after a column sort - they will clear out otherwise
            try
            {
                // Selection is cleared and reapplied by BSSID from the state list, so it follows
                // each network to its new row position; this relies on the last UpdateDataView
                // snapshot and on the click handlers keeping it current.
                _oGrid_.ClearSelection();
                //  now restore selected values - useful for column click events
                foreach (DataGridViewRow _row in _oGrid_.Rows)
                {
                    string _strbssid_ = _row.Cells["BSSID (MAC)"].Value.ToString();

                    // we existing in list, go over and correct view
                    int iWhichBssid_ = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, _strbssid_);
                    if (-1 != iWhichBssid_)
                    {
                        if (((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[iWhichBssid_]).IsSelected.ToString().Equals("YES", StringComparison.OrdinalIgnoreCase))
                        {
                            _row.Selected = true;
                        }

                    }



                }
            }
             catch (Exception)
             {
             }


            // A click on the column 0 header flips m_bAllVisibleToggle and sets every listed
            // BSSID's tick to the new value. Example: the toggle starts true, so the first such
            // click unticks every listed row and makes BSSIDs seen later arrive unticked; a second
            // click ticks them all again. Rows whose BSSID is not in the state list keep their box
            // as it is.
            if (e.ColumnIndex == (int)0)
            {
                if (m_bAllVisibleToggle == true)
                {
                    m_bAllVisibleToggle = false;

                    foreach (DataGridViewRow _row2 in _oGrid_.Rows)
                    {
                        string _strbssid_ = _row2.Cells["BSSID (MAC)"].Value.ToString();

                        // we existing in list, go over and correct view
                        int iWhichBssid_ = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, _strbssid_);
                        if (-1 != iWhichBssid_)
                        {
                            ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[iWhichBssid_]).IsChecked = "NO";
                            _row2.Cells["Visible"].Value = false;
                        }
                    }
                }
                else
                {
                    m_bAllVisibleToggle = true;

                    foreach (DataGridViewRow _row2 in _oGrid_.Rows)
                    {
                        string _strbssid_ = _row2.Cells["BSSID (MAC)"].Value.ToString();

                        // we existing in list, go over and correct view
                        int iWhichBssid_ = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, _strbssid_);
                        if (-1 != iWhichBssid_)
                        {
                            ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[iWhichBssid_]).IsChecked = "YES";
                            _row2.Cells["Visible"].Value = true;
                        }
                    }
                }
            }


            // The base callback runs after the local state is updated, so its handler sees the new
            // ticks and selection.
            if (Callback_ColumnHeaderMouseClick != null)
            {
                Callback_ColumnHeaderMouseClick(sender, e);
            }
        }


        //==================================================================================
        public override void kryptonDataGridView1_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            KryptonDataGridView _oGrid_     = OurDataView;
            DataTable _dt_ = OurDataTable;

            // A negative RowIndex is ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            // Only one BSSID is marked selected at a time: every entry is set to NO before the
            // clicked one is set to YES. If the clicked BSSID is not in the list, no entry stays
            // selected, so the next refill selects no row.
            foreach (BssidInfo _binfo_ in m_aoBssidInfos_SelectedOrCheckedStates)
            {
                _binfo_.IsSelected = "NO";
            }

            string _stbssid_ = _oGrid_.Rows[e.RowIndex].Cells["BSSID (MAC)"].Value.ToString();
            int iWhichBssid_ = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, _stbssid_);
            if (-1 != iWhichBssid_)
            {
                ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[iWhichBssid_]).IsSelected = "YES";
                _oGrid_.Rows[e.RowIndex].Selected = true;
            }

            if (Callback_RowHeaderMouseClick != null)
            {
                Callback_RowHeaderMouseClick(sender, e);
            }
        }
        //---------------------------------------------------------------------------------
        public override void kryptonDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            KryptonDataGridView _oGrid_     = OurDataView;
            DataTable _dt_ = OurDataTable;
            
            // Clicks on the header row give a negative RowIndex and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            // clear selection bits
            foreach (BssidInfo _binfo_ in m_aoBssidInfos_SelectedOrCheckedStates)
            {
                _binfo_.IsSelected = "NO";
            }

            string _stbssid_ = _oGrid_.Rows[e.RowIndex].Cells["BSSID (MAC)"].Value.ToString();
            int iWhichBssid_ = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, _stbssid_);
            if (-1 != iWhichBssid_)
            {
                // we are selected
                ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[iWhichBssid_]).IsSelected = "YES";
                _oGrid_.Rows[e.RowIndex].Selected = true;
            }


            // A click in the Visible column flips that row's tick in both the cell and the state
            // list, so the next refill keeps it; a BSSID not in the list is left unchanged.
            if (e.ColumnIndex == (int)0 && iWhichBssid_ != -1)
            {
                if ((bool)_oGrid_.Rows[e.RowIndex].Cells["Visible"].Value == true)
                {
                    ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[iWhichBssid_]).IsChecked = "NO";
                    _oGrid_.Rows[e.RowIndex].Cells["Visible"].Value = false;
                }
                else
                {
                    ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[iWhichBssid_]).IsChecked = "YES";
                    _oGrid_.Rows[e.RowIndex].Cells["Visible"].Value = true;
                }
            }


            // After the callback, UpdateGui_WifiScanCompleted is posted to
            // DataGlobals.OurMainUiContext, so the change can show before the next scan arrives.
            if (Callback_CellClick != null)
            {
                Callback_CellClick(sender, e);
            }

            // do we need to update this new info without waiting for new WifiScan
            DataGlobals.OurMainUiContext.Post(DataGlobals.UpdateGui_WifiScanCompleted, null);
        }
        //---------------------------------------------------------------------------------
        public override void kryptonDataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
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
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SurveyGridCtrl";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
