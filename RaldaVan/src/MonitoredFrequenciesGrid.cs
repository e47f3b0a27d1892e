/*
 * Drives one static GlacialList grid that shows monitored frequencies in three columns: a checked
 * name cell, the frequency, and the signal strength. Init must run first because every method
 * reads the static m_oGrid. UpdateGridFrequencies rebuilds the rows from
 * DataGlobals.MonitoredFrequencies, keeping only the entries in the PAWS4400 range, so row
 * positions need not match source array positions. UpdateGridSignalStrengths moves itself onto the
 * grid's UI thread and writes strengths into rows by position. Failures are logged through
 * DataGlobals debug helpers rather than rethrown.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

// External dependencies
using GridCtrl;

using CalvaTro;
using CalvaTro.Charts;

namespace RaldaVan
{
    public partial class MonitoredFrequenciesGrid
    {        
        /// <summary>
        /// A single grid shared by all callers; it stays null until Init runs.
        /// </summary>
        static GridCtrl.GlacialList m_oGrid;

        /// <summary>
        /// Matches UpdateGridSignalStrengths so that method can queue itself through BeginInvoke.
        /// </summary>
        public delegate void Delegate_UpdateGridSignalStrengths(int[] aiRawSignalStrengths);

        /// <summary>
        /// Takes the grid by ref but only reads it, then stores it, shades alternate rows and
        /// empties it.
        /// </summary>
        public static void Init(ref GlacialList gridMonitoredFrequencies)
        {
            m_oGrid = gridMonitoredFrequencies;
            
            // Initial setup
            m_oGrid.AlternateBackground = SystemColors.InactiveCaptionText;

            // Clear it out
            m_oGrid.Items.Clear();

            m_oGrid.Refresh();
        }

        /// <summary>
        /// The ID is treated as a row position: IDs at or beyond the row count return false.
        /// </summary>
        public static bool IsCurrentlySelected(int iMonitoredID)
        {      
            int iNum = m_oGrid.Items.Count;
            if(iMonitoredID < iNum)
            {
                return (m_oGrid.Items[iMonitoredID].Selected);                
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Reads the check box of the name cell (column 0), which UpdateGridFrequencies sets to
        /// checked for each new row.
        /// </summary>
        public static bool IsCurrentlyChecked(int iMonitoredID)
        {   
            int iNum = m_oGrid.Items.Count;
            if(iMonitoredID < iNum)
            {
                return (m_oGrid.Items[iMonitoredID].SubItems[0].Checked);                
            }
            else
            {
                return (false);
            }
        }
    }

    // Creation and update
    public partial class MonitoredFrequenciesGrid
    {
        /// <summary>
        /// Writes entry jj into column 2 of row jj. An array shorter than the row list throws
        /// IndexOutOfRangeException, which is caught and logged, leaving the rows before it already
        /// updated.
        /// </summary>
        private static void FillSignalStrengths(int [] aiRawSignalStrengths)
        {
            try
            {
                int iNum = m_oGrid.Items.Count;
                for(int jj=0; jj<iNum; ++jj)
                {
                    m_oGrid.Items[jj].SubItems[2].Text = aiRawSignalStrengths[jj].ToString();
                }               
                
            }
            catch (Exception ex)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(ex.Message.ToString());  
            }
        }

        // (C) Update frequencies
        public static void UpdateGridFrequencies()
        {
            {                
                try
                {
                    // The grid is emptied first, so an exception partway through leaves only the
                    // rows added before it.
                    m_oGrid.Items.Clear();
                    MonitoredFrequency[] monitoredFrequencies = CalvaTro.DataGlobals.MonitoredFrequencies;            
                    
                    // Reads a fixed 160 entries; a shorter source array throws, and the exception
                    // is caught and logged below.
                    for (int iNumFreqInSpectrumView = 0; iNumFreqInSpectrumView < 160; ++iNumFreqInSpectrumView)
                    {
                        long lFreq = (long) monitoredFrequencies[iNumFreqInSpectrumView].Frequency;                    

                        // The range is half-open: the minimum is accepted and the maximum is
                        // excluded.
                        if( (lFreq>= DataGlobals.PAWS4400_MIN_FREQ) && (lFreq <DataGlobals.PAWS4400_MAX_FREQ) )
                        {
                            GLItem gLitemFreqToBeInserted = new GLItem();

                            gLitemFreqToBeInserted.SubItems.Clear();                     
                            for(int iColumnIndex=0; iColumnIndex<3; ++iColumnIndex)
                            {
                                GLSubItem gLsubitem = new GLSubItem();
                                //
                                // Column that holds the friendly name..
                                // Column that holds the freq..
                                // Column that holds the signal strength..
                                //                        
                                switch (iColumnIndex)
                                {
                                    case 0:
                                        {
                                            gLsubitem.Checked = true;
                                            // Each new row gets this literal name text and starts
                                            // checked.
                                            gLsubitem.Text = "Friendly Name";
                                        }
                                        break;

                                    case 1:
                                        {
                                            // Zero-pads to ten digits, so 915000000 becomes
                                            // "0915000000 Hz".
                                            string strFreq = string.Format("{0:0000000000} Hz", ((long) monitoredFrequencies[iNumFreqInSpectrumView].Frequency));
                                            gLsubitem.Text = strFreq;
                                        }
                                        break;

                                    case 2:
                                        {
                                            // Strength starts as "0" until
                                            // UpdateGridSignalStrengths fills column 2.
                                            string strInitialSignerStrengths = '0'.ToString();
                                            gLsubitem.Text = strInitialSignerStrengths;
                                        }
                                        break;
                                }

                                gLitemFreqToBeInserted.SubItems.Add(gLsubitem);
                            }                            
                            
                            m_oGrid.Items.Add(gLitemFreqToBeInserted);   
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(ex.Message.ToString());        
                }
            }
            
            // Refresh sits outside the try, so it runs even after a logged failure.
            m_oGrid.Refresh();
        }

        public static void UpdateGridSignalStrengths(int [] aiRawSignalStrengths)
        {
            //
            // Some frequencies we will not see..
            //
            
            // Make sure its on the window thread.. 
            // Invoke this function on the thread where the ListView control was created.
            if (m_oGrid.IsDisposed)
            {                                
                // A disposed grid is skipped silently, so late updates after the form closes do
                // nothing.
                return;
            }

            if (m_oGrid.InvokeRequired)
            {
                // BeginInvoke queues the same method on the grid's thread and returns at once; the
                // queued call then takes the else branch.
                m_oGrid.BeginInvoke(new Delegate_UpdateGridSignalStrengths(UpdateGridSignalStrengths), new object[] {aiRawSignalStrengths});
            }
            else
            {                
                try
                {
                    FillSignalStrengths( aiRawSignalStrengths);
                    m_oGrid.Refresh();
                }
                catch (Exception ex)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(ex.Message.ToString());                   
                }
            }
        }
    }
}
