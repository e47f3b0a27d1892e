/*
 * Fills GlacialList grids with frequency rows from three sources: an intermod-compatible frequency
 * list, a caller-supplied frequency set, and the four smart frequency classes. Each frequency row
 * shows the frequency in MHz, its first channel band with a usage count, and a description. Each
 * public Update method ignores a disposed grid and re-posts itself through BeginInvoke when called
 * off the grid's owning thread; otherwise it calls its private Fill method and refreshes the grid.
 * Per-band counts are computed from DataGlobals sets before any rows are built, and any further
 * bands of a frequency become extra rows directly under it. Init keeps one grid in static state,
 * which IsCurrentlySelected reads.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using CalvaTro;
using ControlsBRAVATIX;

using GridCtrl;


namespace RaldaVan
{
    public class TransmittersGrid
    {

        #region GLOBAL VARIABLES
        //////////////////////////////////////////////////////////////////////////////////////////
        ////----GLOBAL VARIABLES----////
        private static GlacialList              m_oGrid                 = null;
        #endregion



        #region INITIALIZE
        //////////////////////////////////////////////////////////////////////////////////////////
        ////----INITIALIZE----////
        public static void Init(ref GlacialList gridTransmitters) 
        {
            // The grid is kept here for IsCurrentlySelected, which takes no grid parameter, so
            // Init must run before that method is called. The grid is emptied and redrawn so it
            // starts with no rows.
            m_oGrid = gridTransmitters;
            m_oGrid.Items.Clear();
            m_oGrid.Refresh();
        }

        /// <summary>
        /// Reports whether the row at iIndex is selected in the grid kept by Init. An index at or
        /// past the row count gives false without touching the list, so index 5 in a three-row grid
        /// returns false.
        /// </summary>
        public static bool IsCurrentlySelected(int iIndex)
        {
            int iItemCount = m_oGrid.Items.Count;
            if (iIndex < iItemCount)
            {
                if (m_oGrid.Items[iIndex].Selected == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds one row with a single text cell to the grid passed in, not the stored one. A
        /// failure while adding is logged through DataGlobals and the row is dropped. No refresh is
        /// done here, so the caller must redraw.
        /// </summary>
        public static void AppendLine(GlacialList gl, string strText)
        {
            GLItem einput = new GLItem();
            einput.SubItems.Clear();

            GLSubItem cLabel = new GLSubItem();

            try
            {               
                cLabel.Text = strText;
                einput.SubItems.Add(cLabel);     

                gl.Items.Add(einput);
            }
            catch (Exception exc)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc.Message.ToString());
            }
        }

        /// <summary>
        /// Counts, for each of six channel bands, how many entries of DataGlobals.RegularFreqSet
        /// list that band anywhere in m_arrWhichChannelBands, so a frequency in two bands adds one
        /// to each. Example: entries with bands {2,4} and {2} give counts[2] = 2 and counts[4] = 1.
        /// </summary>
        public static int[] ComputeChannelBandCountsForRegularFreqSet()
        {
            // There are six slots, one per band index 0 to 5, and band indices from the sets are
            // used directly as array positions.
            int[] aiCounts_ChannelBands = new int[6];
            for (int i = 0; i < 6; i++)
            {
                aiCounts_ChannelBands[i] = 0;
            }

            // With CountChannelBands at zero or below, counting is skipped, all six counts stay
            // zero, and any band label shown later reads [0].
            if (DataGlobals.CountChannelBands > 0)
            {
                foreach (SmartFreq oFreq in DataGlobals.RegularFreqSet)
                {
                    // An entry with an empty band list contributes nothing.
                    if (oFreq.m_arrWhichChannelBands.Count >= 1)
                    {
                        foreach (int iWhichChannelBand in oFreq.m_arrWhichChannelBands)
                        {
                            // A negative band index stands for no band here, so it is skipped
                            // rather than counted.
                            if (iWhichChannelBand < 0)
                            {
                                continue;
                            }
                            else
                            {
                                aiCounts_ChannelBands[iWhichChannelBand]++;
                            }
                        }
                    }
                }
            }
            
            return aiCounts_ChannelBands;
        }

        /// <summary>
        /// Counts bands the same way as for the regular set, but sums over the four smart classes A
        /// to D, so a band's count covers every smart frequency in any class. Example: band 1 used
        /// by two class A entries and one class C entry gives counts[1] = 3.
        /// </summary>
        public static int[] ComputeChannelBandCountsForSmartFreqSet()
        {
            int[] aiCounts_ChannelBands = new int[6];
            for (int i = 0; i < 6; i++)
            {
                aiCounts_ChannelBands[i] = 0;
            }
            
            if (DataGlobals.CountChannelBands > 0)
            {
                foreach (SmartFreq oFreq in DataGlobals.SmartFreqSet_ClassA)
                {
                    if (oFreq.m_arrWhichChannelBands.Count >= 1)
                    {
                        foreach (int iWhichChannelBand in oFreq.m_arrWhichChannelBands)
                        {
                            if (iWhichChannelBand < 0)
                            {
                                continue;
                            }
                            else
                            {
                                aiCounts_ChannelBands[iWhichChannelBand]++;
                            }
                        }
                    }
                }
            
                // Class B entries add into the same totals as class A.
                foreach (SmartFreq oFreq in DataGlobals.SmartFreqSet_ClassB)
                {
                    if (oFreq.m_arrWhichChannelBands.Count >= 1)
                    {
                        foreach (int iWhichChannelBand in oFreq.m_arrWhichChannelBands)
                        {
                            if (iWhichChannelBand < 0)
                            {
                                continue;
                            }
                            else
                            {
                                aiCounts_ChannelBands[iWhichChannelBand]++;
                            }
                        }
                    }
                }
            
                // Class C entries add into the running totals.
                foreach (SmartFreq oFreq in DataGlobals.SmartFreqSet_ClassC)
                {
                    if (oFreq.m_arrWhichChannelBands.Count >= 1)
                    {
                        foreach (int iWhichChannelBand in oFreq.m_arrWhichChannelBands)
                        {
                            if (iWhichChannelBand < 0)
                            {
                                continue;
                            }
                            else
                            {
                                aiCounts_ChannelBands[iWhichChannelBand]++;
                            }
                        }
                    }
                }
            
                // Class D entries are added last, completing the totals returned to the Fill
                // methods.
                foreach (SmartFreq oFreq in DataGlobals.SmartFreqSet_ClassD)
                {
                    if (oFreq.m_arrWhichChannelBands.Count >= 1)
                    {
                        foreach (int iWhichChannelBand in oFreq.m_arrWhichChannelBands)
                        {
                            if (iWhichChannelBand < 0)
                            {
                                continue;
                            }
                            else
                            {
                                aiCounts_ChannelBands[iWhichChannelBand]++;
                            }
                        }
                    }
                }
            }
            
            return aiCounts_ChannelBands;
        }

        /// <summary>
        /// This signature matches UpdateGridIntermods, so the method can be queued onto the grid's
        /// own thread through BeginInvoke.
        /// </summary>
        public delegate void Delegate_UpdateGridIntermods(GlacialList gl);

        /// <summary>
        /// Replaces all rows with one row per frequency of
        /// DataGlobals.GrowingListOfIMDCompatibleFrequencies, numbered from 1 and shown in MHz.
        /// Count() sizes the loop and GetArray(true) supplies the values, so the array must hold at
        /// least Count() items.
        /// </summary>
        private static void FillGridIntermods(GlacialList gl)
        {
            int iSize = DataGlobals.GrowingListOfIMDCompatibleFrequencies.Count();
            long[] arr64FrequnecyListToUse = DataGlobals.GrowingListOfIMDCompatibleFrequencies.GetArray(true);

            int iCountTransmitters = iSize;
            // Rows are cleared before the try block. If filling then fails midway, the grid holds
            // only the rows added before the failure.
            gl.Items.Clear();
            try
            {                                        
                for (int iLoop = 0; iLoop < iCountTransmitters; iLoop++)
                {
                    GLItem einput = new GLItem();
                    einput.SubItems.Clear();

                    // This is a single-column grid, so the inner loop runs once, for column 0
                    // only.
                    for (int iSubLoop = 0; iSubLoop < 1; iSubLoop++)
                    {
                        GLSubItem cLabel = new GLSubItem();

                        if (iSubLoop == 0)
                        {
                            // Converts Hz to MHz: 146520000 Hz becomes 146.52 and the first row
                            // prints as "[1] 146.52 MHz". The "#.###" format keeps at most three
                            // decimals and drops trailing zeros.
                            double dFreqOut_MHz = arr64FrequnecyListToUse[iLoop];
                            dFreqOut_MHz /= 1000000.0;
                            // Values below 1 MHz print with no leading zero (500000 Hz gives
                            // ".5"). A value of 0 prints no digits at all, because "#"
                            // placeholders drop an all-zero value.
                            string strX = System.String.Format("[{0}] {1:#.###} MHz", iLoop + 1, dFreqOut_MHz);
                            cLabel.Text = strX;
                        }

                        einput.SubItems.Add(cLabel);                                                
                    }

                    gl.Items.Add(einput);
                }                
            }
            catch (Exception exc)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc.Message.ToString());
            }
        }

        /// <summary>
        /// Can be called from any thread. A disposed grid is left alone. Off the owning thread, the
        /// call is queued with BeginInvoke and returns at once. On the owning thread, the rows are
        /// rebuilt and the grid is redrawn.
        /// </summary>
        public static void UpdateGridIntermods(GlacialList gl)
        {
            if (gl.IsDisposed)
            {
                return;
            }

            try
            {
                if (gl.InvokeRequired)
                {
                    gl.BeginInvoke(new Delegate_UpdateGridIntermods(UpdateGridIntermods), new object[] { gl });
                }
                else
                {
                    try
                    {
                        // Filling comes before Refresh, so the redraw shows the complete new list.
                        FillGridIntermods(gl);
                        gl.Refresh();
                    }
                    catch (Exception exc)
                    {
                        DataGlobals.DbgView_PrintFileAndLineNumber("");
                        DataGlobals.DbgView_Exception(exc.Message.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                // This outer handler catches failures of the InvokeRequired check or of
                // BeginInvoke itself, logs them and returns without rethrowing.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc.Message.ToString());

                // Keep going
            }
        }

        /// <summary>
        /// Adds one row for each secondary channel band of oSmartFreq (positions 1 onward in
        /// m_arrWhichChannelBands) and returns how many rows it added. Position 0 is left out
        /// because the caller already shows it in the frequency's own row. Example: bands {3,0,5}
        /// add two rows, for bands 0 and 5, and return 2.
        /// </summary>
        public static int AppendAdditionalChannelBands(SmartFreq oSmartFreq, int[] aiCounts_ChannelBands, GlacialList gl, Color clrBack)
        {
            int iRetCount = 0;
            string strLabel = "";

            // With no configured bands, or fewer than two bands on this frequency, there is
            // nothing to add and 0 is returned.
            if (DataGlobals.CountChannelBands <= 0)
            {
                return iRetCount;
            }
            
            if (oSmartFreq.m_arrWhichChannelBands.Count < 2)
            {
                return iRetCount;
            }

            for (int i = 1; i < oSmartFreq.m_arrWhichChannelBands.Count; i++)
            {
                int iWhichChannelBand = (int)oSmartFreq.m_arrWhichChannelBands[i];
                // Indices outside 0..5 are skipped, since both aiCounts_ChannelBands and
                // OurChannelBands are read at this index. Skipped bands do not add to the returned
                // count.
                if (iWhichChannelBand < 0 || iWhichChannelBand >= 6)
                {
                    continue;
                }

                GLItem cRow = new GLItem();
                cRow.SubItems.Clear();

                // Color.Transparent means "keep the grid's default background". Any other color
                // tints the extra row to match its parent frequency row.
                if (clrBack != Color.Transparent)
                {
                    cRow.BackColor = clrBack;
                }

                // Empty first and third cells keep the row aligned with the three frequency
                // columns, so the band label sits under the band column.
                GLSubItem cLabel1 = new GLSubItem();
                    cLabel1.Text = "";

                GLSubItem cLabel2 = new GLSubItem();
                    // Example: band 4 with counts[4] = 3 shows as the label of band 4 followed by
                    // " [3]".
                    strLabel = System.String.Format("{0} [{1}]", DataGlobals.OurChannelBands[iWhichChannelBand].Label, aiCounts_ChannelBands[iWhichChannelBand]);
                    cLabel2.Text = strLabel;

                GLSubItem cLabel3 = new GLSubItem();
                    cLabel3.Text = "";

                cRow.SubItems.Add(cLabel1);
                cRow.SubItems.Add(cLabel2);
                cRow.SubItems.Add(cLabel3);

                gl.Items.Add(cRow);

                iRetCount++;
            }

            return iRetCount;
        }

        /// <summary>
        /// This signature matches UpdateGridRegularFrequencySet, so the same list and flag can be
        /// re-posted through BeginInvoke.
        /// </summary>
        public delegate void Delegate_UpdateGridRegularFrequencySet(GlacialList gl, ArrayList aoFreqSet, bool bAppend);

        /// <summary>
        /// Builds rows from aoFreqSet, one three-column row per SmartFreq (numbered MHz, first
        /// channel band with its count, description), each followed by any extra band rows. With
        /// bAppend false the grid is emptied first; with true the new rows follow the existing
        /// ones. Numbering starts at 1 on every call, including when appending.
        /// </summary>
        private static void FillGridRegularFrequencySet(GlacialList gl, ArrayList aoFreqSet, bool bAppend)
        {
            // This is the row number for column 0. Only frequency rows advance it; the extra band
            // rows do not.
            int iIter                                  = 1;
            int[] aiCounts_ChannelBands                = null;
                
            if (bAppend == false)
            {
                gl.Items.Clear();
            }
            
            try
            {
                CalcMode eCalcMode = DataGlobals.OurCalcMode;
                
                // In the three smart calculation modes, band counts come from smart classes A to
                // D; otherwise they come from RegularFreqSet. Either way the rows themselves come
                // from aoFreqSet, so a count can include frequencies not listed in this grid.
                if (eCalcMode == CalcMode.SmartMOCA ||
                    eCalcMode == CalcMode.LimitedSmartMOCA ||
                    eCalcMode == CalcMode.ManualSmartMOCA)
                {
                    aiCounts_ChannelBands = ComputeChannelBandCountsForSmartFreqSet();
                }
                else
                {
                    aiCounts_ChannelBands = ComputeChannelBandCountsForRegularFreqSet();
                }

                foreach (SmartFreq oFreq in aoFreqSet)
                {
                    GLItem einput = new GLItem();
                    einput.SubItems.Clear();
                    
                    // Text is black by default. A frequency that is both reserved and in conflict
                    // is shown in red.
                    einput.ForeColor = Color.Black;
                    if (oFreq.m_bIsReservedFrequency && oFreq.m_bIsReservedConflicted)
                    {
                        einput.ForeColor = Color.Red;
                    }

                    // Column 0 holds the numbered frequency, column 1 the band label, and column 2
                    // the description.
                    for (int iSubLoop = 0; iSubLoop < 3; iSubLoop++)
                    {
                        GLSubItem cLabel = new GLSubItem();

                        switch (iSubLoop)
                        {
                            case 0:
                            {
                                // Uses the same Hz-to-MHz display as the intermod list. iIter++
                                // numbers rows in the order of aoFreqSet.
                                double dFreqOut_MHz = oFreq.m_i64FreqHz;
                                dFreqOut_MHz /= 1000000.0;
                                string strX = "";

                                if (oFreq.m_bIsReservedFrequency)
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }
                                else
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }

                                cLabel.Text = strX;
                                break;
                            }

                            case 1:
                            {
                                // Column 1 shows "    - N/A -" when the frequency has no band or
                                // its first band index is outside 0..5.
                                string strX = System.String.Format("    - {0} -",  "N/A");
                                cLabel.Text = strX;

                                if (oFreq.m_arrWhichChannelBands.Count > 0)
                                {
                                    int iWhichChannelBand = (int)oFreq.m_arrWhichChannelBands[0];
                                    if (iWhichChannelBand >= 0 && iWhichChannelBand < 6)
                                    {
                                        // The count shown is the total for that band across the
                                        // counted set, not just within this grid.
                                        strX = System.String.Format("{0} [{1}]", DataGlobals.OurChannelBands[iWhichChannelBand].Label, aiCounts_ChannelBands[iWhichChannelBand]);
                                        cLabel.Text = strX;
                                    }
                                }
                                break;
                            }

                            case 2:
                            {
                                // The description is shown as it is. String.Format turns a null
                                // argument into an empty string.
                                string strX = System.String.Format("{0}",  oFreq.m_strDescription);
                                cLabel.Text = strX;
                                break;
                            }

                            default:
                            {
                                break;
                            }
                        }        
                         
                        einput.SubItems.Add(cLabel);                                                
                    }

                    gl.Items.Add(einput);

                    // Extra band rows go directly below their frequency row. Transparent leaves
                    // them on the default background. The returned row count is not needed here.
                    AppendAdditionalChannelBands(oFreq, aiCounts_ChannelBands, gl, Color.Transparent);                                        
                }
            }
            catch (Exception exc)
            {
                // Any exception stops the fill and is only logged, so rows added before it stay in
                // the grid.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc.Message.ToString());
            }
        }

        /// <summary>
        /// Thread-aware entry point. Disposed grids are ignored. Calls from another thread are
        /// re-posted through BeginInvoke with the same list reference and flag. On the owning
        /// thread the grid is filled and redrawn. When re-posted, the ArrayList is read only once
        /// the UI thread runs the fill, so changes made to it before then appear in the grid.
        /// </summary>
        public static void UpdateGridRegularFrequencySet(GlacialList gl, ArrayList aoFreqSet, bool bAppend)
        {
            if (gl.IsDisposed)
            {
                return;
            }

            if (gl.InvokeRequired)
            {
                gl.BeginInvoke(new Delegate_UpdateGridRegularFrequencySet(UpdateGridRegularFrequencySet), new object[] { gl, aoFreqSet, bAppend });
            }
            else
            {
                try
                {
                    FillGridRegularFrequencySet(gl, aoFreqSet, bAppend);
                    gl.Refresh();
                }
                catch (Exception exc)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(exc.Message.ToString());
                }
            }
        }

        /// <summary>
        /// This signature matches UpdateGridSmartFrequencySet for re-posting through BeginInvoke.
        /// </summary>
        public delegate void Delegate_UpdateGridSmartFrequencySet(GlacialList gl, bool bAppend);

        /// <summary>
        /// Lists the four smart classes A, B, C and D in that order, with each class's rows tinted
        /// by its strictness color from IWIntermodTrace: Strictest, Strict, Moderate and Lenient.
        /// Column 0 numbering runs on across all four classes, so the first class B row continues
        /// after the last class A row. Band counts cover all four classes together.
        /// </summary>
        private static void FillGridSmartFrequencySet(GlacialList gl, bool bAppend)
        {
            int iIter = 1;  
            int[] aiCounts_ChannelBands = null;
                        
            if (bAppend == false)
            {
                // With bAppend true, the class rows follow whatever the grid already shows, but
                // numbering still restarts at 1.
                gl.Items.Clear();
            }
            
            try
            {                                
                aiCounts_ChannelBands = ComputeChannelBandCountsForSmartFreqSet();

                foreach (SmartFreq oFreq in DataGlobals.SmartFreqSet_ClassA)
                {
                    GLItem einput = new GLItem();
                    einput.SubItems.Clear();

                    // Class A rows use the Strictest color, and the same color goes to their extra
                    // band rows below.
                    einput.BackColor = IWIntermodTrace.GetStrictnessColor(IntermodStrictness.Strictest);
                    einput.ForeColor = Color.Black;
                    if (oFreq.m_bIsReservedFrequency && oFreq.m_bIsReservedConflicted)
                    {
                        einput.ForeColor = Color.Red;
                    }

                    for (int iSubLoop = 0; iSubLoop < 3; iSubLoop++)
                    {
                        GLSubItem cLabel = new GLSubItem();

                        switch (iSubLoop)
                        {
                            case 0:
                            {
                                double dFreqOut_MHz = oFreq.m_i64FreqHz;
                                dFreqOut_MHz /= 1000000.0;
                                string strX = "";

                                if (oFreq.m_bIsReservedFrequency)
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }
                                else
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }

                                cLabel.Text = strX;
                                break;
                            }

                            case 1:
                            {
                                string strX = System.String.Format("    - {0} -",  "N/A");
                                cLabel.Text = strX;

                                if (oFreq.m_arrWhichChannelBands.Count > 0)
                                {
                                    int iWhichChannelBand = (int)oFreq.m_arrWhichChannelBands[0];
                                    if (iWhichChannelBand >= 0 && iWhichChannelBand < 6)
                                    {
                                        strX = System.String.Format("{0} [{1}]", DataGlobals.OurChannelBands[iWhichChannelBand].Label, aiCounts_ChannelBands[iWhichChannelBand]);
                                        cLabel.Text = strX;
                                    }
                                }
                                break;
                            }

                            case 2:
                            {
                                string strX = System.String.Format("{0}",  oFreq.m_strDescription);
                                cLabel.Text = strX;
                                break;
                            }

                            default:
                            {
                                break;
                            }
                        }        
                         
                        einput.SubItems.Add(cLabel);                                                
                    }

                    gl.Items.Add(einput);

                    // Extra band rows get class A's color so they read as part of the same
                    // frequency.
                    AppendAdditionalChannelBands(oFreq, aiCounts_ChannelBands, gl, IWIntermodTrace.GetStrictnessColor(IntermodStrictness.Strictest));
                }

                // Class B uses the same layout as class A, tinted with the Strict color.
                foreach (SmartFreq oFreq in DataGlobals.SmartFreqSet_ClassB)
                {
                    GLItem einput = new GLItem();
                    einput.SubItems.Clear();

                    einput.BackColor = IWIntermodTrace.GetStrictnessColor(IntermodStrictness.Strict);
                    einput.ForeColor = Color.Black;
                    if (oFreq.m_bIsReservedFrequency && oFreq.m_bIsReservedConflicted)
                    {
                        einput.ForeColor = Color.Red;
                    }

                    for (int iSubLoop = 0; iSubLoop < 3; iSubLoop++)
                    {
                        GLSubItem cLabel = new GLSubItem();

                        switch (iSubLoop)
                        {
                            case 0:
                            {                                
                                double dFreqOut_MHz = oFreq.m_i64FreqHz;
                                dFreqOut_MHz /= 1000000.0;
                                string strX = "";

                                if (oFreq.m_bIsReservedFrequency)
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }
                                else
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }

                                cLabel.Text = strX;
                                break;
                            }

                            case 1:
                            {
                                string strX = System.String.Format("    - {0} -",  "N/A");
                                cLabel.Text = strX;

                                if (oFreq.m_arrWhichChannelBands.Count > 0)
                                {
                                    int iWhichChannelBand = (int)oFreq.m_arrWhichChannelBands[0];
                                    if (iWhichChannelBand >= 0 && iWhichChannelBand < 6)
                                    {
                                        strX = System.String.Format("{0} [{1}]", DataGlobals.OurChannelBands[iWhichChannelBand].Label, aiCounts_ChannelBands[iWhichChannelBand]);
                                        cLabel.Text = strX;
                                    }
                                }
                                break;
                            }

                            case 2:
                            {
                                string strX = System.String.Format("{0}",  oFreq.m_strDescription);
                                cLabel.Text = strX;
                                break;
                            }

                            default:
                            {
                                break;
                            }
                        }        
                         
                        einput.SubItems.Add(cLabel);                                                
                    }

                    gl.Items.Add(einput);

                    AppendAdditionalChannelBands(oFreq, aiCounts_ChannelBands, gl, IWIntermodTrace.GetStrictnessColor(IntermodStrictness.Strict));
                }
                
                // Class C rows are tinted with the Moderate color.
                foreach (SmartFreq oFreq in DataGlobals.SmartFreqSet_ClassC)
                {
                    GLItem einput = new GLItem();
                    einput.SubItems.Clear();
                    
                    einput.BackColor = IWIntermodTrace.GetStrictnessColor(IntermodStrictness.Moderate);
                    einput.ForeColor = Color.Black;
                    if (oFreq.m_bIsReservedFrequency && oFreq.m_bIsReservedConflicted)
                    {
                        einput.ForeColor = Color.Red;
                    }

                    for (int iSubLoop = 0; iSubLoop < 3; iSubLoop++)
                    {
                        GLSubItem cLabel = new GLSubItem();

                        switch (iSubLoop)
                        {
                            case 0:
                            {
                                double dFreqOut_MHz = oFreq.m_i64FreqHz;
                                dFreqOut_MHz /= 1000000.0;
                                string strX = "";

                                if (oFreq.m_bIsReservedFrequency)
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }
                                else
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }

                                cLabel.Text = strX;
                                break;
                            }

                            case 1:
                            {
                                string strX = System.String.Format("    - {0} -",  "N/A");
                                cLabel.Text = strX;

                                if (oFreq.m_arrWhichChannelBands.Count > 0)
                                {
                                    int iWhichChannelBand = (int)oFreq.m_arrWhichChannelBands[0];
                                    if (iWhichChannelBand >= 0 && iWhichChannelBand < 6)
                                    {
                                        strX = System.String.Format("{0} [{1}]", DataGlobals.OurChannelBands[iWhichChannelBand].Label, aiCounts_ChannelBands[iWhichChannelBand]);
                                        cLabel.Text = strX;
                                    }
                                }
                                break;
                            }

                            case 2:
                            {
                                string strX = System.String.Format("{0}",  oFreq.m_strDescription);
                                cLabel.Text = strX;
                                break;
                            }

                            default:
                            {
                                break;
                            }
                        }        
                         
                        einput.SubItems.Add(cLabel);                                                
                    }

                    gl.Items.Add(einput);

                    AppendAdditionalChannelBands(oFreq, aiCounts_ChannelBands, gl, IWIntermodTrace.GetStrictnessColor(IntermodStrictness.Moderate));
                }

                // Class D comes last, tinted with the Lenient color.
                foreach (SmartFreq oFreq in DataGlobals.SmartFreqSet_ClassD)
                {
                    GLItem einput = new GLItem();
                    einput.SubItems.Clear();
                    
                    einput.BackColor = IWIntermodTrace.GetStrictnessColor(IntermodStrictness.Lenient);
                    einput.ForeColor = Color.Black;
                    if (oFreq.m_bIsReservedFrequency && oFreq.m_bIsReservedConflicted)
                    {
                        einput.ForeColor = Color.Red;
                    }

                    for (int iSubLoop = 0; iSubLoop < 3; iSubLoop++)
                    {
                        GLSubItem cLabel = new GLSubItem();

                        switch (iSubLoop)
                        {
                            case 0:
                            {
                                double dFreqOut_MHz = oFreq.m_i64FreqHz;
                                dFreqOut_MHz /= 1000000.0;
                                string strX = "";

                                if (oFreq.m_bIsReservedFrequency)
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }
                                else
                                {
                                    strX = System.String.Format("[{0}] {1:#.###} MHz", iIter++, dFreqOut_MHz);
                                }

                                cLabel.Text = strX;
                                break;
                            }

                            case 1:
                            {
                                string strX = System.String.Format("    - {0} -",  "N/A");
                                cLabel.Text = strX;

                                if (oFreq.m_arrWhichChannelBands.Count > 0)
                                {
                                    int iWhichChannelBand = (int)oFreq.m_arrWhichChannelBands[0];
                                    if (iWhichChannelBand >= 0 && iWhichChannelBand < 6)
                                    {
                                        strX = System.String.Format("{0} [{1}]", DataGlobals.OurChannelBands[iWhichChannelBand].Label, aiCounts_ChannelBands[iWhichChannelBand]);
                                        cLabel.Text = strX;
                                    }
                                }
                                break;
                            }

                            case 2:
                            {
                                string strX = System.String.Format("{0}",  oFreq.m_strDescription);
                                cLabel.Text = strX;
                                break;
                            }

                            default:
                            {
                                break;
                            }
                        }        
                         
                        einput.SubItems.Add(cLabel);                                                
                    }

                    gl.Items.Add(einput);

                    // Even for the last class, extra band rows carry the class color rather than
                    // the default background.
                    AppendAdditionalChannelBands(oFreq, aiCounts_ChannelBands, gl, IWIntermodTrace.GetStrictnessColor(IntermodStrictness.Lenient));
                }
            }
            catch (Exception exc)
            {
                // An exception in any class stops the remaining classes, leaving the classes
                // already added in the grid.
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc.Message.ToString());
            }
        }

        /// <summary>
        /// A thread-aware wrapper like the other Update methods. It reads only the DataGlobals
        /// sets, so a re-posted call uses the classes as they stand when the UI thread runs it.
        /// </summary>
        public static void UpdateGridSmartFrequencySet(GlacialList gl, bool bAppend)
        {
            if (gl.IsDisposed)
            {
                return;
            }

            if (gl.InvokeRequired)
            {
                gl.BeginInvoke(new Delegate_UpdateGridSmartFrequencySet(UpdateGridSmartFrequencySet), new object[] { gl, bAppend });
            }
            else
            {
                try
                {
                    FillGridSmartFrequencySet(gl, bAppend);
                    gl.Refresh();
                }
                catch (Exception exc)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(exc.Message.ToString());
                }
            }
        }
        #endregion
    }
}
