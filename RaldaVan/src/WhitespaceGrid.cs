/*
 * Shows whitespace regions, each with a start and end frequency in Hz, as rows of start, end and
 * bandwidth in MHz in a GlacialList grid. UpdateGridWhiteSpaces is the entry point from any
 * thread: it skips disposed grids, re-posts itself through BeginInvoke off the grid's thread, and
 * otherwise rebuilds the rows through FillGridWhiteSpaces and redraws. Init keeps one grid in
 * static state, which IsCurrentlySelected reads.
 */
using System;
using System.Collections;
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
    public class WhitespaceGrid
    {
        #region GLOBAL VARIABLES
        //////////////////////////////////////////////////////////////////////////////////////////
        ////----GLOBAL VARIABLES----////
        private static GlacialList              m_oGrid                 = null;
        #endregion



        #region INITIALIZE
        //////////////////////////////////////////////////////////////////////////////////////////
        ////----INITIALIZE----////
        public static void Init(ref GlacialList gridWhitespaceSpans)
        {
            // The stored grid is the only one IsCurrentlySelected checks, so Init must run first.
            m_oGrid = gridWhitespaceSpans;
            m_oGrid.Items.Clear();
            m_oGrid.Refresh();
        }

        /// <summary>
        /// An index at or beyond the row count yields false.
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

        public delegate void Delegate_UpdateGridWhiteSpaces(GlacialList gl, ArrayList arrWhiteSpaceRegions);

        /// <summary>
        /// Replaces all rows with one row per region. A failure partway through leaves the rows
        /// already added.
        /// </summary>
        private static void FillGridWhiteSpaces(GlacialList gl, ArrayList arrWhiteSpaceRegions)
        {
            gl.Items.Clear();            
            try
            {                                                        
                foreach (WhiteSpaceRegion oWS in arrWhiteSpaceRegions)
                {
                    GLItem einput = new GLItem();
                    einput.SubItems.Clear();

                    // Decimal division keeps the MHz values exact. A start of 470000000 Hz and an
                    // end of 476000000 Hz give 470, 476 and a 6 MHz bandwidth, printed as "470
                    // MHz", "476 MHz" and "6 MHz".
                    decimal StartFreq_MHz = Convert.ToDecimal(oWS.StartFreqHz) / 1000000;
                    decimal EndFreq_MHz = Convert.ToDecimal(oWS.EndFreqHz) / 1000000;
                    decimal BandwidthMHz = Convert.ToDecimal(oWS.EndFreqHz - oWS.StartFreqHz) / 1000000;
                    // A zero or negative span (end at or before start) is shown as 0.001 MHz,
                    // which "#.###" prints as ".001 MHz"; an exact zero would print no digits.
                    if (BandwidthMHz <= 0) { BandwidthMHz = 0.001M; }

                    // Column 0 is the start, column 1 the end, and column 2 the bandwidth.
                    for (int iSubLoop = 0; iSubLoop < 3; iSubLoop++)
                    {
                        GLSubItem cLabel = new GLSubItem();

                        switch(iSubLoop)
                        {
                            case 0:
                            {
                                string strX = string.Format("{0:#.###} MHz", StartFreq_MHz);
                                cLabel.Text = strX;                               
                                break;
                            }

                            case 1:
                            {
                                string strX = string.Format("{0:#.###} MHz", EndFreq_MHz);
                                cLabel.Text = strX;   
                                break;
                            }

                            case 2:
                            {
                                string strX = string.Format("{0:#.###} MHz", BandwidthMHz);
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
                }
            }
            catch (Exception exc)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(exc.Message.ToString());
            }
        }

        /// <summary>
        /// A re-posted call captures the same ArrayList reference, so the regions are read when the
        /// UI thread runs the fill, not at call time.
        /// </summary>
        public static void UpdateGridWhiteSpaces(GlacialList gl, ArrayList arrWhiteSpaceRegions)
        {
            if (gl.IsDisposed)
            {
                return;
            }

            if (gl.InvokeRequired)
            {
                gl.BeginInvoke(new Delegate_UpdateGridWhiteSpaces(UpdateGridWhiteSpaces), new object[] { gl, arrWhiteSpaceRegions });
            }
            else
            {
                try
                {
                    FillGridWhiteSpaces(gl, arrWhiteSpaceRegions);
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
