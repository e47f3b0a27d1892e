/*
 * Provides two grid controls built on CommonGrid. BestChannelGridCtrl applies the BestChannel
 * layout, makes two columns non-sortable and hides the row headers. SurveyGridCtrl shows one row
 * per BssidInfo and keeps each BSSID's checkbox ("Visible") and selection state across rebuilds of
 * the table. UpdateDataView stores a deep copy of each new list and reads the grid's current check
 * and selection state into m_aoBssidInfos_SelectedOrCheckedStates. It then sorts the list by the
 * last chosen key and calls ReFillView_I, which rebuilds the rows and restores that state. Header
 * and cell click handlers change the sort key or the saved state, and static helpers look up rows
 * by BSSID text, ignoring case.
 */
namespace PelmeTec
{
    #region using
    //-----------------------------------------------------------------------

    using System;
    using System.Data;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;


    using CalvaTro;
  
    #endregion

   

    /* +--------------------------------+
     * | BestChannelGridCtrl            |
     * |                                |
     * |                                |
     * +--------------------------------+
     */
    public class BestChannelGridCtrl : CommonGrid
    {        


        #region Variables
        //--------------------------------------------------------------------

        // Windows Form Designer required
        private System.ComponentModel.IContainer components = null;

        #endregion  //  Variables



        #region Constructor
        //--------------------------------------------------------------------

        public BestChannelGridCtrl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();


            //
            // Do any local UI Control setup
            //
            CustomInitialization_I();

            //
            // Compute some stuff
            //
            KryptonDataGridView 
                myDataView_o = OurDataView;
            DataTable 
                myDataTable_o = OurDataTable;
            // These columns are looked up by name, so they must already exist when this runs.
            // CustomInitialization_I is called just above to apply the BestChannel layout before
            // this point.
            myDataView_o.Columns["Channel"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Relative Best Units"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort

            // Row headers are hidden, so the grid shows only the data columns.
            myDataView_o.RowHeadersVisible = false;

        }//BestChannelGridCtrl()

        #endregion  //  Constructor


        #region Winforms code
        //--------------------------------------------------------------------


        protected virtual void CustomInitialization_I()
        {
            //overall layout
            ConstructorHelper_I(TelraLia.BestChannel);
        }//CustomInitialization_I()


        /// <summary>
        /// Releases the designer container created in InitializeComponent, then lets CommonGrid
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only set in InitializeComponent. The null check covers the case where
            // disposal happens before that call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//Dispose()



        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        }//InitializeComponent()
        #endregion //Component Designer generated code
        #endregion //Winforms code





    }//class
    /// <summary>
    /// Lists surveyed access points, one row per BSSID. The caller's sort choice and each BSSID's
    /// checked and selected state survive every rebuild of the table. Rows are rebuilt from a list
    /// rather than edited in place.
    /// </summary>
    public class SurveyGridCtrl : CommonGrid
    {
        /// <summary>
        /// Keys for the order that UpdateDataView applies before refilling. The header click
        /// handler sets the key; None leaves the list in the order the caller passed it.
        /// </summary>
        public enum SortBy
        {
            Ssid = 101,
            Bssid = 102,
            Channel = 103,
            Signal = 104,
            None = 105
        }

        #region Variables
        //--------------------------------------------------------------------
        protected ArrayList m_aoBssidInfos_SelectedOrCheckedStates = null;
        /// <summary>
        /// Check state given to any BSSID that has no saved entry yet. It starts as true, and
        /// clicking the column 0 header flips it, so newly seen access points follow the last
        /// "check all" or "uncheck all" choice.
        /// </summary>
        protected bool m_bAllVisibleToggle;
        /// <summary>
        /// Deep copy of the last list passed to UpdateDataView. Header clicks sort and redisplay
        /// this copy without waiting for new data.
        /// </summary>
        protected ArrayList m_aoLatestBssidInfos;
  
        /// <summary>
        /// The first refresh sorts by channel until a header click picks another key.
        /// </summary>
        protected SortBy m_eLastSortBy = SortBy.Channel;
        

        #endregion  //  Variables
 



        //--------------------------------------------------------------------
        #region Constructor

        public SurveyGridCtrl()
        {

            //
            // Do any local UI Control setup
            //
            CustomInitialization_I();

            //
            // Do more stuff pertaining to this specific derived-class
            //
            KryptonDataGridView 
                myDataView_o = OurDataView;
            DataTable 
                myDataTable_o = OurDataTable;
            // Every column's built-in sort is turned off, so DataGridView never reorders rows by
            // itself. Sorting is done only by the header click handler, which sorts the BssidInfo
            // list and rebuilds the table, so saved state can be matched again by BSSID.
            myDataView_o.Columns["Visible"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Stations"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Security"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Active"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["SSID"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["BSSID (MAC)"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Channel"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Signal (dBm)"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Quality (%)"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Utilization (%)"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort

            // The state list starts empty. On the first refill every BSSID therefore falls back to
            // m_bAllVisibleToggle, which is set to true below, so all rows start checked.
            m_aoBssidInfos_SelectedOrCheckedStates = new ArrayList();
            m_aoBssidInfos_SelectedOrCheckedStates.Clear();

            m_aoLatestBssidInfos = new ArrayList();
            m_aoLatestBssidInfos.Clear();

            m_bAllVisibleToggle = true;
        }//SurveyGridCtrl()

        #endregion  //  Constructor


        #region Winforms code
        //--------------------------------------------------------------------
 

        protected virtual void CustomInitialization_I()
        {
            //overall layout
            ConstructorHelper_I(TelraLia.NetSurveyor24X);
        }//CustomInitialization_I()


        #endregion //Winforms code



        /// <summary>
        /// Scans every grid row and returns true as soon as a selected row's BSSID text equals
        /// binfo.Bssid, ignoring case. Unselected rows are never compared.
        /// </summary>
        public static bool IsBssidSelected(BssidInfo binfo, SurveyGridCtrl gl)
        {
            KryptonDataGridView
                myDataView_o = gl.OurDataView;
            DataTable
                myDataTable_o = gl.OurDataTable;

            foreach (DataGridViewRow row in myDataView_o.Rows)
            {
                if (row.Selected)
                {
                    string strBssid = row.Cells["BSSID (MAC)"].Value.ToString();
                    if (strBssid.Equals(binfo.Bssid.ToString(), StringComparison.OrdinalIgnoreCase) == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }//IsBssidSelected()



        /// <summary>
        /// Walks the rows in display order. A row with a null BSSID cell ends the search at once
        /// with false, so rows after it are never examined.
        /// </summary>
        public static bool IsBssidChecked(string strBssidToMatch, SurveyGridCtrl gl)
        {
            KryptonDataGridView
                myDataView_o = gl.OurDataView;
            DataTable
                myDataTable_o = gl.OurDataTable;

            foreach (DataGridViewRow row in myDataView_o.Rows)
            {
                // A null BSSID cell returns false for the whole search, not just for this row.
                if (row.Cells["BSSID (MAC)"].Value == null)
                {
                    return false;
                }
                string strBssid = row.Cells["BSSID (MAC)"].Value.ToString();
                if (strBssid.Equals(strBssidToMatch.ToString(), StringComparison.OrdinalIgnoreCase) == true)
                {
                    string strActive = row.Cells["Active"].Value.ToString();
                    // Only the text "NO" in any letter case counts as inactive. Any other text
                    // goes on to test the Visible checkbox.
                    if (strActive.Equals("NO", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        return false;
                    }
                    else
                    {
                        // A matching row that is active but unchecked does not return. The loop
                        // keeps going, so a later row with the same BSSID can still return true.
                        if ((bool)row.Cells["Visible"].Value == true)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }        //IsBssidChecked()

        /// <summary>
        /// Converts the BSSID to text and applies the string overload's rules, including the early
        /// stop at a null BSSID cell.
        /// </summary>
        public static bool IsBssidChecked(BssidInfo binfo, SurveyGridCtrl gl)
        {
            bool
                bChecked = IsBssidChecked(binfo.Bssid.ToString(), gl);
            return bChecked;
        }        //IsBssidChecked()




        /// <summary>
        /// Puts the SSID of every entry whose grid row counts as checked into astrCheckedSsidList.
        /// For example, three entries with only the second checked leave one SSID in the list. The
        /// SSID list is cleared first, but aoCheckedBssidInfos is not, so callers that reuse it get
        /// appends. The method returns true in every case.
        /// </summary>
        public static bool CheckedBssidInfosToSsidList(ArrayList aoBssidInfos, ref ArrayList astrCheckedSsidList, ref ArrayList aoCheckedBssidInfos, SurveyGridCtrl gl)
        {
            astrCheckedSsidList.Clear();
            foreach (BssidInfo BI in aoBssidInfos)
            {
                if (IsBssidChecked(BI, gl) == true)
                {
                    string strSsid = BI.Ssid.ToString();
                    astrCheckedSsidList.Add(strSsid);

                    // The new object is replaced straight away by BI, so aoCheckedBssidInfos gets
                    // the same object as the input list, not a copy.
                    BssidInfo bi = new BssidInfo();
                    bi = BI;
                    aoCheckedBssidInfos.Add(bi);
                }
            }
            return true;
        }//CheckedBssidInfosToSsidList()



        // Find in-grid
        static protected int FindBssidInfoInGridCtrl_NetSurveyor24X(BssidInfo bssid, SurveyGridCtrl gl)
        {
            KryptonDataGridView
                myDataView_o = gl.OurDataView;
            DataTable
                myDataTable_o = gl.OurDataTable;

            // The empty check reads the data table, but the search below walks the grid's rows.
            // The index returned is a grid row index, which the status helpers use to read cells.
            if (myDataTable_o.Rows.Count < 1)
            {
                return -1;
            }
            else
            {
                // Returns the first grid row whose BSSID text matches, ignoring case. A null BSSID
                // cell ends the search with -1, even if a matching row comes later.
                for (int row = 0; row < myDataView_o.Rows.Count; row++)
                {
                    if (myDataView_o.Rows[row].Cells["BSSID (MAC)"].Value == null)
                    {
                        return -1;
                    }

                    string strBssidInGrid = myDataView_o.Rows[row].Cells["BSSID (MAC)"].Value.ToString();
                    if (strBssidInGrid.ToString().Equals(bssid.Bssid.ToString(), StringComparison.OrdinalIgnoreCase) == true)
                    {
                        return row;
                    }
                }
                return -1;
            }
        }//FindBssidInfoInGridCtrl_NetSurveyor24X()



        // Find currently-Checked in-grid
        static public bool IsCurrentlyChecked(BssidInfo bssid, SurveyGridCtrl gl)
        {
            KryptonDataGridView
                myDataView_o = gl.OurDataView;
            DataTable
                myDataTable_o = gl.OurDataTable;

            bool bIsChecked = false;
            if (myDataTable_o.Rows.Count < 1)
            {
                return false;
            }
            int rowIndex = 0;

            // -1 means the table is empty or no row matched. Either way the BSSID counts as
            // unchecked.
            rowIndex = FindBssidInfoInGridCtrl_NetSurveyor24X(bssid, gl);
            if (-1 == rowIndex)
            {
                return false;
            }
            else
            {
                // The Visible cell is cast straight to bool, so this relies on the checkbox column
                // always holding a boolean.
                if ((bool)myDataView_o.Rows[rowIndex].Cells["Visible"].Value == true)
                {
                    bIsChecked = true;
                }
            }

            return bIsChecked;
        }//IsCurrentlyChecked



        #region Netsurveyor signal status (No Signal, Signal but Not Active, Locked)

        // Find currently-NoSignal in-grid
        static public bool IsCurrentlyNoSignal(BssidInfo bssid, SurveyGridCtrl gl)
        {
            KryptonDataGridView
                myDataView_o = gl.OurDataView;
            DataTable
                myDataTable_o = gl.OurDataTable;

            if (myDataTable_o.Rows.Count < 1)
            {
                return false;
            }
            int rowIndex = 0;

            // Finds the row the same way as IsCurrentlyChecked. Both an empty table and a missing
            // BSSID give false.
            rowIndex = FindBssidInfoInGridCtrl_NetSurveyor24X(bssid, gl);
            if (-1 == rowIndex)
            {
                return false;
            }
            else
            {
                // Reads the status cell by column name.
                string active = myDataView_o.Rows[rowIndex].Cells["Quality (%)"].Value.ToString();
                // Matches the exact text "No Signal", ignoring case. ReFillView_I itself writes
                // only a parsed integer or "N/A" into this column.
                if (active.Equals("No Signal", StringComparison.OrdinalIgnoreCase) == true)
                {
                    return true;
                }
            }

            return false;
        }//IsCurrentlyNoSignal

        // Find currently-NotActive in-grid
        static public bool IsCurrentlyNotActive(BssidInfo bssid, SurveyGridCtrl gl)
        {
            KryptonDataGridView
                myDataView_o = gl.OurDataView;
            DataTable
                myDataTable_o = gl.OurDataTable;

            if (myDataTable_o.Rows.Count < 1)
            {
                return false;
            }
            int rowIndex = 0;

            // Finds the row the same way as the other status helpers. A missing BSSID counts as
            // active here.
            rowIndex = FindBssidInfoInGridCtrl_NetSurveyor24X(bssid, gl);
            if (-1 == rowIndex)
            {
                return false;
            }
            else
            {
                // The Active cell holds bi.IsActive as text, so only the value "NO" in any letter
                // case reports inactive.
                string active = myDataView_o.Rows[rowIndex].Cells["Active"].Value.ToString();
                if (active.Equals("NO", StringComparison.OrdinalIgnoreCase) == true)
                {
                    return true;
                }
            }

            return false;
        }//IsCurrentlyNotActive

        #endregion Netsurveyor signal status (No Signal, Signal but Not Active, Locked)






        /// <summary>
        /// Rebuilds the whole table from aoBssidInfos in the order given. Each BSSID's check state
        /// comes from m_aoBssidInfos_SelectedOrCheckedStates, or from m_bAllVisibleToggle if it has
        /// no entry. The method then reselects rows whose saved IsSelected is "YES" and restores
        /// the scroll position. Every exception is swallowed, so a failure leaves a partly filled
        /// grid rather than an error.
        /// </summary>
        protected void ReFillView_I(ArrayList aoBssidInfos)
        {
            KryptonDataGridView
               myDataView_o = OurDataView;
            DataTable
                myDataTable_o = OurDataTable;


            //
            // keep track of what bssids/accesspoints had been "checked", and keep track for between filterings
            //
            bool
                bAlreadyChecked = false;

            // These per-row values are reset at the top of every loop pass, so nothing from one
            // entry carries into the next.
            string
                strAdapter = "";
            string
                strBssid = "";
            string
                strChannel = "";
            int
                nChannel = 0;

            string
                strSignal_dBm = "";
            int
                nSignal_dBm = -100;

            string
                strQuality_Percent = "";
            int
                nQuality_Percent = 0;

            string
                strStations = "";
            int
                nStations = 0;

            string
                strUtilisation_Percent = "";
            int
                nUtilisation_Percent = 0;

            string
                strSecurity = "";
            string
                strActive = "";


           

            //
            // Clear any funky selections
            //
            int scrollingtop = myDataView_o.FirstDisplayedScrollingRowIndex;
            // The first visible row is recorded before the table is cleared, so the view can
            // scroll back to the same place after the refill.
            try
            {
                myDataView_o.ClearSelection();
                ClearTable();
                myDataView_o.Invalidate();
            }
            catch (Exception)
            {
            }


            //
            // Expand the Signal list into our grid cells and columns
            //
            try
            {
                // One table row is added per entry, in list order. The caller has already sorted
                // the list when a sort key is set.
                foreach (BssidInfo bi in aoBssidInfos)
                {
                    strAdapter = "";
                    strBssid = "";
                    strChannel = "";
                    nChannel = 0;
                    strSignal_dBm = "";
                    nSignal_dBm = -100;
                    strQuality_Percent = "";
                    nQuality_Percent = 0;
                    strStations = "";
                    nStations = 0;
                    strSecurity = "";
                    strUtilisation_Percent = "";
                    nUtilisation_Percent = 0;
                    strActive = "";


                    //
                    // Grab our checked/selected states for cross-refilterings if there were previous entries marked as Selected/Visible (i.e. Checkbox Ticked)
                    //
                    if (-1 == BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, bi))
                    {
                        // A BSSID with no saved entry, such as one seen for the first time, takes
                        // the current "check all" toggle.
                        if (m_bAllVisibleToggle == true)
                        {
                            bAlreadyChecked = true;
                        }
                        else
                        {
                            bAlreadyChecked = false;
                        }
                    }
                    else
                    {
                        // A BSSID that already has a saved entry keeps its earlier checkbox state
                        // through the refill.
                        bAlreadyChecked = BssidInfo.IsCurrentlyChecked(m_aoBssidInfos_SelectedOrCheckedStates, bi);
                    }


                    // The SSID column gets bi.Ssid only when Helpers.IsValidString accepts it;
                    // otherwise it stays empty.
                    if (CalvaTro.Helpers.IsValidString(bi.Ssid.ToString()) == true)
                    {
                        strAdapter = bi.Ssid.ToString();
                    }
                    strBssid = bi.Bssid.ToString();
                    strChannel = bi.Channel.ToString();
                    // Convert.ToInt32 throws on channel text that is not a number. The outer catch
                    // then ends the whole refill, so later entries, the reselection and the scroll
                    // restore are all skipped.
                    nChannel = Convert.ToInt32(strChannel);
                    strSignal_dBm = "N/A";
                    // Empty or non-numeric signal text is shown as "N/A". The grid cell gets the
                    // string, not nSignal_dBm.
                    if (bi.Signal_dBm.Length > 0)
                    {
                        strSignal_dBm = bi.Signal_dBm.ToString();
                        if (!int.TryParse(strSignal_dBm, out nSignal_dBm))
                        {
                            nSignal_dBm = -100;
                            strSignal_dBm = "N/A";
                        }
                    }
                    strQuality_Percent = "N/A";
                    // Quality follows the same rule: only text that parses as an integer is shown,
                    // and anything else becomes "N/A".
                    if (bi.PercentQuality.Length > 0)
                    {
                        strQuality_Percent = bi.PercentQuality.ToString();
                        if (!int.TryParse(strQuality_Percent, out nQuality_Percent))
                        {
                            nQuality_Percent = 0;
                            strQuality_Percent = "N/A";
                        }
                    }
                    strStations = "N/A";
                    // The station count follows the same rule: an integer is shown as is, and
                    // anything else becomes "N/A".
                    if (bi.Stas.Length > 0)
                    {
                        strStations = bi.Stas.ToString();
                        if (!int.TryParse(strStations, out nStations))
                        {
                            nStations = 0;
                            strStations = "N/A";
                        }
                    }
                    strUtilisation_Percent = "N/A";
                    if (bi.Utilisation.Length > 0)
                    {
                        strUtilisation_Percent = bi.Utilisation.ToString();
                        if (!int.TryParse(strUtilisation_Percent, out nUtilisation_Percent))
                        {
                            nUtilisation_Percent = 0;
                            strUtilisation_Percent = "N/A";
                        }
                        else
                        {
                            // Scales a 0–255 byte to a percent using integer division. For
                            // example, 128 gives 12800 / 255 = 50 (50.19 truncated), and 255 gives
                            // 100.
                            nUtilisation_Percent = nUtilisation_Percent * 100 / 255;    /* turn byte into percent */
                            strUtilisation_Percent = nUtilisation_Percent.ToString();   /* turn byte into percent */
                        }
                    }
                    strSecurity = bi.EncryptionStatus.ToString();

                    strActive = bi.IsActive.ToString();




                    //
                    // Now add the new item
                    //
                    try
                    {
                        // Values are matched to columns by position, so their order must follow
                        // the table's column order: the Visible checkbox as bool, then SSID,
                        // BSSID, channel as int, then signal, quality, stations, utilization,
                        // security and active as text. If adding the row fails, only this entry is
                        // skipped.
                        myDataTable_o.Rows.Add(new Object[]         
                        {                                           
                            bAlreadyChecked,
                            strAdapter,
                            strBssid,
                            nChannel,
                            strSignal_dBm,
                            strQuality_Percent,
                            strStations,
                            strUtilisation_Percent,
                            strSecurity,
                            strActive
                        }                                           
                        );
                    }
                    catch (Exception)
                    {
                    }

                }



                //
                // Now just look through entries and set bolding for previously selected ones (i.e. for past text-based filterings)
                // this step is neccessary if we're going to persist bold selections across refreshes
                //
                foreach (DataGridViewRow row in myDataView_o.Rows)
                {
                    // Runs after all rows exist, so every saved "YES" selection can be applied to
                    // its rebuilt row.
                    string sBssidToFind = row.Cells["BSSID (MAC)"].Value.ToString();
                    int nBssidIndex = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, sBssidToFind);
                    if ((-1 != nBssidIndex) &&
                        (((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[nBssidIndex]).IsSelected.ToString().Equals("YES", StringComparison.OrdinalIgnoreCase) == true)
                    )
                    {
                        row.Selected = true;
                        // Selects the column 1 cell of the row as well as the row itself.
                        myDataView_o[1, row.Index].Selected = true; // THIS IS JUST HIGHLIHTING 1 OUT OF MANY ROWS/COLUMNS!!!!!!!!!
                    }
                }

                // FirstDisplayedScrollingRowIndex is -1 when no row was shown, so only a real
                // earlier position is restored.
                if (scrollingtop >= 0)
                    myDataView_o.FirstDisplayedScrollingRowIndex = scrollingtop;

            }
            catch (Exception)
            {
            }
        }//ReFillView_I()


        /// <summary>
        /// Entry point for each new scan result. The list is always stored, but the grid is rebuilt
        /// only when the last rebuild is old enough. Sorting acts on the caller's list before it is
        /// displayed.
        /// </summary>
        public void UpdateDataView(ArrayList aoBssidInfos)
        {
            // A disposed control is left alone; nothing is copied or redrawn.
            if (this.IsDisposed == true)
            {
                return;
            }
            KryptonDataGridView
               myDataView_o = OurDataView;
            DataTable
                myDataTable_o = OurDataTable;


            // Make local copies of our output
            m_aoLatestBssidInfos.Clear();
            // The copy is taken before the throttle check. A later header click therefore sorts
            // the newest data even if this call does not redraw.
            BssidInfo.DeepCopy(aoBssidInfos, ref m_aoLatestBssidInfos);


            //
            // Only do expensive DataGridView refreshes if we are "older" than 1 second
            //
            if (myDataView_o.Tag != null)
            {
                // The grid's Tag is read as the DateTime of the last refresh. For example, a Tag
                // of 10:00:00.4 and a current time of 10:00:01.2 give 0.8 seconds, so the call
                // returns after storing the copy. With no Tag, the rebuild always goes ahead.
                TimeSpan
                    elapsedUpdateView = DateTime.Now.Subtract((DateTime)myDataView_o.Tag);
                if (elapsedUpdateView.TotalSeconds < 1d)
                {
                    return;
                }
            }




            //
            // Grab our selected/checked states 
            //
            try
            {
                // Rebuilds the state list if it was set to null, so the loop below and
                // ReFillView_I always have a list to work with.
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
                // The saved state is rebuilt from the rows now shown, so any BSSID missing from
                // the grid loses its entry. If it shows up again, it follows m_bAllVisibleToggle.
                // Rows whose BSSID text is shorter than two characters are skipped.
                m_aoBssidInfos_SelectedOrCheckedStates.Clear();
                foreach (DataGridViewRow row in myDataView_o.Rows)
                {
                    if (row.Cells["BSSID (MAC)"].Value.ToString().Length >= 2)
                    {
                        BssidInfo bssidSelected = new BssidInfo();
                        bssidSelected.Bssid = row.Cells["BSSID (MAC)"].Value.ToString();
                        // Checked and selected states are stored as "YES" or "NO" text. Later
                        // lookups compare that text, ignoring case.
                        if ((bool)row.Cells["Visible"].Value == true)
                        {
                            bssidSelected.IsChecked = "YES".ToString();
                        }
                        else
                        {
                            bssidSelected.IsChecked = "NO".ToString();
                        }
                        if (row.Selected == true)
                        {
                            bssidSelected.IsSelected = "YES".ToString();
                        }
                        else
                        {
                            bssidSelected.IsSelected = "NO".ToString();
                        }
                        m_aoBssidInfos_SelectedOrCheckedStates.Add(bssidSelected);                        
                    }                   
                }
            }
            catch (Exception)
            {
            }

            
            



            //
            // Displaying all signals
            //
            try
            {
                // Sorts the caller's list, passed by ref, not m_aoLatestBssidInfos. The stored
                // copy keeps the order it arrived in until a header click sorts it.
                switch (m_eLastSortBy)
                {
                    case SortBy.Bssid:
                        CalvaTro.Helpers.SortBssidInfos_Bssid(ref aoBssidInfos);
                        break;

                    case SortBy.Channel:
                        CalvaTro.Helpers.SortBssidInfos_Channel(ref aoBssidInfos);
                        break;

                    case SortBy.Signal:
                        CalvaTro.Helpers.SortBssidInfos_Signal(ref aoBssidInfos);
                        break;

                    case SortBy.Ssid:
                        CalvaTro.Helpers.SortBssidInfos_Ssid(ref aoBssidInfos);
                        break;

                    case SortBy.None:
                    default:
                        break;  // leave list as-is
                }
                // The refill reads the state list captured just above, so checks and selections
                // made since the last rebuild carry over.
                ReFillView_I(aoBssidInfos);
                myDataView_o.Invalidate();
                myDataView_o.Refresh();
            }
            catch (Exception)
            {
            }
        }//UpdateDataView()




        /// <summary>
        /// Restores the saved selection first, then acts on the clicked column. Column 0 toggles
        /// every checkbox; columns 1 to 4 sort by SSID, BSSID, channel or signal and rebuild from
        /// the stored copy; columns 5 to 9 do nothing.
        /// </summary>
        public override void kryptonDataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            KryptonDataGridView
               myDataView_o = OurDataView;
            DataTable
                myDataTable_o = OurDataTable;


            //
            // Clear any funky selections
            //
            try
            {
                myDataView_o.ClearSelection();
                foreach (DataGridViewRow row in myDataView_o.Rows)
                {
                    string sBssidToFind = row.Cells["BSSID (MAC)"].Value.ToString();
                    int nBssidIndex = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, sBssidToFind);
                    // Only rows whose saved IsSelected is "YES" are reselected after
                    // ClearSelection. A row without a saved entry stays unselected.
                    if ((-1 != nBssidIndex) &&
                        (((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[nBssidIndex]).IsSelected.ToString().Equals("YES", StringComparison.OrdinalIgnoreCase) == true)
                    )
                    {
                        row.Selected = true;
                    }
                }
            }
            catch (Exception)
            {
            }



            // The cases use column positions, which match the order of values written in
            // ReFillView_I: 1 is SSID, 2 is BSSID, 3 is channel and 4 is signal.
            switch (e.ColumnIndex)
            {
                case 0:
                    if (e.ColumnIndex == 0)
                    {
                        // Flips the default for new BSSIDs and sets every row that has a saved
                        // entry to the new state. Rows without an entry keep their current
                        // checkbox until the next refill applies the new default.
                        if (m_bAllVisibleToggle == true)
                        {
                            m_bAllVisibleToggle = false;
                            foreach (DataGridViewRow row in myDataView_o.Rows)
                            {
                                string sBssidToFind = row.Cells["BSSID (MAC)"].Value.ToString();
                                int nBssidIndex = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, sBssidToFind);
                                if (-1 != nBssidIndex)
                                {
                                    ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[nBssidIndex]).IsChecked = "NO";
                                    row.Cells["Visible"].Value = false;
                                }
                            }
                        }
                        else
                        {
                            m_bAllVisibleToggle = true;
                            foreach (DataGridViewRow row in myDataView_o.Rows)
                            {
                                string sBssidToFind = row.Cells["BSSID (MAC)"].Value.ToString();
                                int nBssidIndex = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, sBssidToFind);
                                if (-1 != nBssidIndex)
                                {
                                    ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[nBssidIndex]).IsChecked = "YES";
                                    row.Cells["Visible"].Value = true;
                                }
                            }
                        }
                    }
                    break;
                   
                case 1:
                    try
                    {
                        // The key is stored before sorting, so the next UpdateDataView applies the
                        // same order to fresh data.
                        m_eLastSortBy = SortBy.Ssid;
                        CalvaTro.Helpers.SortBssidInfos_Ssid(ref m_aoLatestBssidInfos);
                        ReFillView_I(m_aoLatestBssidInfos);
                        myDataView_o.Invalidate();
                        myDataView_o.Refresh();
                    }
                    catch (Exception)
                    {
                    }
                    break;


                case 2:
                    try
                    {
                       
                        m_eLastSortBy = SortBy.Bssid;
                        // Same flow as the SSID case, ordered by BSSID.
                        CalvaTro.Helpers.SortBssidInfos_Bssid(ref m_aoLatestBssidInfos);
                        ReFillView_I(m_aoLatestBssidInfos);
                        myDataView_o.Invalidate();
                        myDataView_o.Refresh();
                    }
                    catch (Exception)
                    {
                    }

                    break;


                case 3:  // sort column by "Channel"
                    try
                    {
                        // Same flow, ordered by channel, which is also the starting key.
                        m_eLastSortBy = SortBy.Channel;
                        CalvaTro.Helpers.SortBssidInfos_Channel(ref m_aoLatestBssidInfos);
                        ReFillView_I(m_aoLatestBssidInfos);
                        myDataView_o.Invalidate();
                        myDataView_o.Refresh();
                    }
                    catch (Exception)
                    {
                    }
                    break;


                case 4:    // sort column by "Signal"
                    try
                    {
                        // Same flow, ordered by signal.
                        m_eLastSortBy = SortBy.Signal;
                        CalvaTro.Helpers.SortBssidInfos_Signal(ref m_aoLatestBssidInfos);
                        ReFillView_I(m_aoLatestBssidInfos);
                        myDataView_o.Invalidate();
                        myDataView_o.Refresh();
                    }
                    catch (Exception)
                    {
                    }
                    break;

                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    // all other columns must remain non-sorted (e.g. stations, quality, etc)
                    break;
            }
           
        }//kryptonDataGridView1_ColumnHeaderMouseClick()


 
        public override void kryptonDataGridView1_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            KryptonDataGridView
               myDataView_o = OurDataView;
            DataTable
                myDataTable_o = OurDataTable;

            // A RowIndex below zero means the column header row was clicked; it has no BSSID to
            // select.
            if (e.RowIndex < 0)
            {
                return;
            }
            
            // Make sure all selected states are cleared out first
            foreach (BssidInfo bias in m_aoBssidInfos_SelectedOrCheckedStates)
            {
                bias.IsSelected = "NO";
            }

            // Now,
            // mark this one as selected
            string sBssidToFind = myDataView_o.Rows[e.RowIndex].Cells["BSSID (MAC)"].Value.ToString();
            // All saved selections were cleared above, so at most one BSSID is left with
            // IsSelected "YES". The grid row is selected only if that BSSID has a saved entry.
            int nBssidIndex = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, sBssidToFind);
            if (-1 != nBssidIndex)
            {
                ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[nBssidIndex]).IsSelected = "YES";
                myDataView_o.Rows[e.RowIndex].Selected = true;
            }


            // The outside callback runs only after the saved selection has been updated, so it
            // sees the new state.
            if (null != Callback_RowHeaderMouseClick)
            {
                Callback_RowHeaderMouseClick(sender, e);
            }
        }//kryptonDataGridView1_RowHeaderMouseClick()




        /// <summary>
        /// Mouse events
        /// </summary> 
        public override void kryptonDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Marks the clicked row as the only saved selection. A click in column 0 also flips
            // that row's checkbox and saved IsChecked. The method then calls the outside callback
            // and queues a GUI update.
            KryptonDataGridView
               myDataView_o = OurDataView;
            DataTable
                myDataTable_o = OurDataTable;

            if (e.RowIndex < 0)
            {
                return;
            }


            // Make sure all selected states are cleared out first
            foreach (BssidInfo bias in m_aoBssidInfos_SelectedOrCheckedStates)
            {
                bias.IsSelected = "NO";
            }

            // Now,
            // mark this one as selected and checked (i.e. Visible)
            string sBssidToFind = myDataView_o.Rows[e.RowIndex].Cells["BSSID (MAC)"].Value.ToString();
            int nBssidIndex = BssidInfo.FindBssidIndex(m_aoBssidInfos_SelectedOrCheckedStates, sBssidToFind);
            if (-1 != nBssidIndex)
            {
                ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[nBssidIndex]).IsSelected = "YES";
                myDataView_o.Rows[e.RowIndex].Selected = true;
            }
            // The checkbox is flipped here in code, and the saved state is changed to match. This
            // works only when the BSSID has a saved entry, so rows shown before the first state
            // capture are not toggled.
            if (e.ColumnIndex == 0)
            {
                // we need to know if someone's TICKING/UNTICKING checkboxes, so we can remember our persistent "poised for graphing" status
                if (-1 != nBssidIndex)
                {
                    // The new state is the opposite of the cell's current value. For example, a
                    // ticked row becomes "NO" and false.
                    if ((bool)myDataView_o.Rows[e.RowIndex].Cells["Visible"].Value == true)
                    {
                        ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[nBssidIndex]).IsChecked = "NO";
                        myDataView_o.Rows[e.RowIndex].Cells["Visible"].Value = false;
                    }
                    else
                    {
                        ((BssidInfo)m_aoBssidInfos_SelectedOrCheckedStates[nBssidIndex]).IsChecked = "YES";
                        myDataView_o.Rows[e.RowIndex].Cells["Visible"].Value = true;
                    }
                }
            }


            if (null != Callback_CellClick)
            {
                Callback_CellClick(sender, e);
            }

            // Post queues UpdateGui_WifiScanCompleted on the main UI context with a null state, so
            // it runs after this handler returns rather than inside it.
            DataGlobals.OurMainUiContext.Post(DataGlobals.UpdateGui_WifiScanCompleted, null);
        }//kryptonDataGridView1_CellClick()



        /// <summary>
        /// Mouse events
        /// </summary> 
        public override void kryptonDataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {

        }//kryptonDataGridView1_CellMouseUp()

 




        #region Winforms code
        //--------------------------------------------------------------------


        protected void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtSurvey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtSurvey_Playback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEagle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEagle_Playback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGauge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGauge_Playback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBestChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNetStress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNetSurveyor24X)).BeginInit();
            this.SuspendLayout();
            // 
            // SurveyGridCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SurveyGridCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtSurvey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtSurvey_Playback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEagle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEagle_Playback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGauge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGauge_Playback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtBestChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNetStress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNetSurveyor24X)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion //Winforms code

        

    }// Class

}//namespace
