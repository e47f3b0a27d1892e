/*
 * Builds a heat map of per-channel signal levels on the BasicHeatmap2 base: X holds channel
 * columns, Z holds 100 rows of dBm level, and Y is a hit count that decays on every update. Each
 * UpdateData_Real call lays out 7 columns per channel plus one gap column from the IsmBand channel
 * maxima, writes X and Z positions, decays old hits, adds new ones around each column's level row,
 * zeroes the gap columns and pushes the three flat arrays to the chart. Recreate sets axis ranges
 * from InitialProperties, and both paths redraw the channel number labels through
 * DrawChannelAnnotations. Several paths reset the shared IsmBand mode to ISM_24X when it is
 * neither known mode.
 */
using System;
using CalvaTro;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Drawing;
using System.Windows.Forms;

namespace RaldaVan
{
/// <summary>
/// Summary description for "TopographicChannels_WifiSurveyor".
/// </summary>
    public class TopographicChannels_WifiSurveyor : BasicHeatmap2 
    {
        /// <summary>
        /// Set once in each constructor; the four-argument constructor takes it from its column
        /// count argument.
        /// </summary>
        private int SUGGESTED_NCOLS;
        /// <summary>
        /// Height of the level grid; also the upper clamp for the computed row and the annotation
        /// text size.
        /// </summary>
        private const int SUGGESTED_NROWS = 100;
        /// <summary>
        /// Empty columns before the first channel, added both to the column count and to every X
        /// value.
        /// </summary>
        private const int LHS_SPACING = 5;

		public static int GetSuggestedNColumns()
		{
            int nColumns = 0;
            // Every branch gives 104 + 5 = 109 columns; the default branch also writes ISM_24X
            // into the shared IsmBand singleton, so calling this changes global state when the
            // mode was anything else.
            switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
            {
                case CalvaTro.IsmMode.ISM_24X:
                    {
                        nColumns = 104;
                        nColumns += LHS_SPACING;
                    }
                    break;
                case CalvaTro.IsmMode.ISM_5X:
                    {
                        nColumns = 104;
                        nColumns += LHS_SPACING;
                    }
                    break;
                default:
                    {
                        CalvaTro.IsmBand.Instance.CurrentIsmMode = CalvaTro.IsmMode.ISM_24X;
                        nColumns = 104;
                        nColumns += LHS_SPACING;
                    }
                    break;
            }
            return nColumns;
		}

		public TopographicChannels_WifiSurveyor()
			: base("Topographic Channel View", "", GetSuggestedNColumns(), SUGGESTED_NROWS) 
		{
			// GetSuggestedNColumns runs twice, once for the base constructor and once here, so the
			// field matches the width handed to the base.
			SUGGESTED_NCOLS = GetSuggestedNColumns();
		}
        public TopographicChannels_WifiSurveyor(String strTitle, String strSubTitle, int iSuggestedNCols, int iSuggestedNRows):base(strTitle, strSubTitle, iSuggestedNCols, iSuggestedNRows)
        {
            SUGGESTED_NCOLS = iSuggestedNCols;
        }


    public override void Recreate(InitialProperties props)
	{
        int iNChannels = 0;

		// Base setup runs first so the settings below override it.
		base.Recreate(props);
	    BRAVATIX_XAxisLabel = PeString.XAxisLabel = "Channel";

    	PeData.Points = SUGGESTED_NCOLS;
    	PeGrid.Configure.ManualMinY = 0.0;
    	PeGrid.Configure.ManualMaxY = 100.0;
    	PeGrid.Configure.ManualMinX = 0.0;
    	PeGrid.Configure.ManualMaxX = (double)SUGGESTED_NCOLS - 0.0;
    	PeGrid.Configure.ManualScaleControlY = ManualScaleControl.MinMax;
    	// Replaces the 0.0 minimum set just above; unless the properties give a minimum, the Y
    	// floor is MIN_YVALUE_ANNOTATIONS.
    	PeGrid.Configure.ManualMinY = (double)MIN_YVALUE_ANNOTATIONS;
    	PeGrid.Configure.ManualMaxY = 100.0;
    	// Each coordinate is overridden only when the caller set it, that is when it differs from
    	// PROP_NOT_SPECIFIED_INTEGER, and the value is also kept in the matching property.
    	if (props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
    	{
    		MinYCoordinate = props.PropMinYCoordinate;
    		PeGrid.Configure.ManualMinY = (double)MinYCoordinate;
    	}
    	if (props.PropMaxYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
    	{
    		MaxYCoordinate = props.PropMaxYCoordinate;
    		PeGrid.Configure.ManualMaxY = (double)MaxYCoordinate;
    	}
    	if (props.PropMinXCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
    	{
    		MinXCoordinate = props.PropMinXCoordinate;
    		PeGrid.Configure.ManualMinX = (double)MinXCoordinate - 0.0;
    	}
    	if (props.PropMaxXCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
    	{
    		MaxXCoordinate = props.PropMaxXCoordinate;
    		PeGrid.Configure.ManualMaxX = (double)MaxXCoordinate - 0.0;
    	}
    	PeColor.SubsetColors[0] = Color.FromArgb(0, 0, 0);
    	PeGrid.WorkingAxis = 0;
    	PeGrid.Option.CustomGridNumbersY = true;
    	PeGrid.Option.CustomGridNumbersX = false;
    	PeGrid.LineControl = GridLineControl.None;
    	PeGrid.Option.ShowXAxis = ShowAxis.Empty;
    	PeAnnotation.Line.XAxisShow = true;
    	PeAnnotation.Line.TextSize = 120;
    	// Blanks the text of one graph annotation per supported channel before
    	// DrawChannelAnnotations fills them again.
    	iNChannels = CalvaTro.IsmBand.Instance.GetCountSupportedChannels();
    	for (int i = 0; i < iNChannels; i += 1)
    	{
    		PeAnnotation.Graph.Text[(int)i] = "";
    	}
    	DrawChannelAnnotations(iNChannels);
    	ClearoutDefaultData(0, 0);

    	// Applies the whole configuration once, after the default data has been cleared.
    	CommitProperties();
	}

	// set the X and Z values for the data
	private void PrepareXZData_I()
	{
    	// Also fixes CountTargetCols to the column count, which the gap loop in UpdateData_Real
    	// relies on.
    	CountTargetCols = SUGGESTED_NCOLS;
    	int colOffset = 0;
    	for (int iRow = 0; iRow < CountTargetRows; iRow++)
    	{
    		colOffset = 0;
    		for (int iCol = 0; iCol < CountTargetCols; iCol++)
    		{
    			// Flat row-major index: colOffset always equals iCol, so idx = iCol + iRow * cols;
    			// with 109 columns, row 2 column 3 is index 221. X is the column shifted by
    			// LHS_SPACING (5..113) and Z the 1-based row.
    			int idx = colOffset + iRow * CountTargetCols;
    			// X values are the column position
    			MyXData[(int)idx] = (float)(iCol + LHS_SPACING);
    			// Z values are the row values
    			MyZData[(int)idx] = (float)(iRow + 1);	//  must offset by one, it is 1 based
    			colOffset += 1;
    		}
    	}
	}

	// decay the prior Y values and add the new hits
	private void PrepareYData_I(float[] afRssiDbm)
	{
    	CountTargetCols = SUGGESTED_NCOLS;
    	int colOffset = 0;
    	// --------------------------------------------------------
    	//  Clear prior data
    	// --------------------------------------------------------
    	for (int iRow = 0; iRow < CountTargetRows; iRow += 1)
    	{
    		colOffset = 0;
    		for (int iCol = 0; iCol < CountTargetCols; iCol += 1)
    		{
    			int idx = colOffset + iRow * CountTargetCols;
    			// Move the Ydata down one hit by one hit
    			if (MyYData[(int)idx] >= 1.0F)
    			{
    				// Decay: each cell at 1 or more loses one hit per update, while cells already
    				// below 1 stay as they are.
    				MyYData[(int)idx] = (float)(MyYData[(int)idx] - 1.0F);
    			}
    			colOffset += 1;
    		}
    	}

    	colOffset = 0;
    	int iBin = 0;

    	for (int iCol = 0; iCol < CountTargetCols; iCol += 1)
    	{
    		// Determine which bin we will target
    		int iWMinDBm = -115;
    		int iWMaxDBm = -30;
    		int iScaledRangeBins = 100;
    		int iBottomBins = 0;

    		double GraphBaseline = (double)iWMinDBm;
    		// Maps the column's dBm linearly onto 0..100: scale = (rssi + 115) / 85 and, with a
    		// bottom of 0, dResult = 100 * scale. For -72.5 dBm that gives 42.5 / 85 = 0.5 and row
    		// 50; -30 gives 100 and -115 gives 0.
    		double dHeatMapScaled = (double)afRssiDbm[(int)iCol];
    		// scale is lower to higher, but RSSI values are higher to lower
    		dHeatMapScaled = (double)(dHeatMapScaled - GraphBaseline);
    		double dWMaxDBm = (double)(iWMaxDBm - GraphBaseline);
    		double dScale = dHeatMapScaled / dWMaxDBm;
    		double dResult = (double)iBottomBins * (1.0 - dScale) + (double)iScaledRangeBins * dScale;
    		// Truncates toward zero and then clamps to 0..SUGGESTED_NROWS, so -5.9 becomes -5 and
    		// then 0; the check that follows pulls 100 down to row 99 when the grid has 100 rows.
    		iBin = (int)((double)Math.Max((int)0, (int)(Math.Min((int)SUGGESTED_NROWS, (int)dResult))));
    		if (iBin >= CountTargetRows)
    		{
    			iBin = CountTargetRows - 1;
    		}

    		// The target row gets +4 and rows one, two and three away get +3, +2 and +1, each
    		// capped at 63 and skipped when off the grid. Against the decay of 1 per update, a
    		// steady level grows its own row by 3 per call (4, 7, 10 and on to 63), the rows
    		// beside it by 2, and rows three away stay at 1.
    		int idx = colOffset + iBin * CountTargetCols;
    		// The ideal case is a tall peak
    		MyYData[(int)idx] += 4.0F;
    		if (MyYData[(int)idx] > 63)
    		{
    			MyYData[(int)idx] = (float)63;
    		}

    		// show bars 'above' the bin, going taller
    		if ((iBin + 1) < CountTargetRows)
    		{
    			idx = colOffset + (iBin + 1) * CountTargetCols;
    			MyYData[(int)idx] = (float)(MyYData[(int)idx] + 3.0F);
    			if (MyYData[(int)idx] > 63)
    			{
    				MyYData[(int)idx] = (float)63;
    			}
    		}
    		if ((iBin + 2) < CountTargetRows)
    		{
    			idx = colOffset + (iBin + 2) * CountTargetCols;
    			MyYData[(int)idx] = (float)(MyYData[(int)idx] + 2.0F);
    			if (MyYData[(int)idx] > 63)
    			{
    				MyYData[(int)idx] = (float)63;
    			}
    		}
    		if ((iBin + 3) < CountTargetRows)
    		{
    			idx = colOffset + (iBin + 3) * CountTargetCols;
    			MyYData[(int)idx] = (float)(MyYData[(int)idx] + 1.0F);
    			if (MyYData[(int)idx] > 63)
    			{
    				MyYData[(int)idx] = (float)63;
    			}
    		}

    		// Show bars 'below' the bin, going shorter
    		if ((iBin - 1) >= 0)
    		{
    			idx = colOffset + (iBin - 1) * CountTargetCols;
    			MyYData[(int)idx] = (float)(MyYData[(int)idx] + 3.0F);
    			if (MyYData[(int)idx] > 63)
    			{
    				MyYData[(int)idx] = (float)63;
    			}
    		}
    		if ((iBin - 2) >= 0)
    		{
    			idx = colOffset + (iBin - 2) * CountTargetCols;
    			MyYData[(int)idx] = (float)(MyYData[(int)idx] + 2.0F);
    			if (MyYData[(int)idx] > 63)
    			{
    				MyYData[(int)idx] = (float)63;
    			}
    		}
    		if ((iBin - 3) >= 0)
    		{
    			idx = colOffset + (iBin - 3) * CountTargetCols;
    			MyYData[(int)idx] = (float)(MyYData[(int)idx] + 1.0F);
    			if (MyYData[(int)idx] > 63)
    			{
    				MyYData[(int)idx] = (float)63;
    			}
    		}

    		colOffset += 1;
    	}
	}

    /// <summary>
    /// Fills the per-column level and gap flags for one update. iNChannels must not exceed the 13
    /// entries of aBins nor the AvailableChannels list of the current mode.
    /// </summary>
    private void PrepareChannelData(int iNChannels, ref float[] afRssiDbm, ref bool[] abIsSpaceBins)
        {
            int[] aBins = null;
            int iWhitespaceBins = 0;
            int iColOffset = 0;
            int iCol;

            //  Prepare spaced columns between channels

            for (iCol = 0; iCol < SUGGESTED_NCOLS; iCol++)
            {
                // Every column starts at -115 dBm, which maps to row 0, so columns no channel
                // reaches still have a defined level.
                afRssiDbm[iCol] = -115.0F;
                abIsSpaceBins[iCol] = false;
            }

            aBins = null;
            // Only the two known modes set aBins; any other mode leaves it null and the loop below
            // throws, which the catch in UpdateData_Real turns into a false return.
            switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
            {
                case CalvaTro.IsmMode.ISM_24X:
                    aBins = new int[] { 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7 };
                    iWhitespaceBins = 1;
                    break;
                case CalvaTro.IsmMode.ISM_5X:
                    aBins = new int[] { 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7 };
                    iWhitespaceBins = 1;
                    break;
            }
            iColOffset = 0;
            // Each channel takes 7 columns carrying its ChannelMaxima value, then one gap column:
            // 13 channels use 13 * 8 = 104 columns, and with 109 columns the final loop marks the
            // last 5 as gaps.
            for (int i = 0; i < iNChannels; i++)
            {
                for (int j = 0; j < aBins[i]; j++)
                {
                    if (iColOffset < SUGGESTED_NCOLS)
                    {
                        abIsSpaceBins[iColOffset] = false;
                        int iX = -115;
                        switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
                        {
                            case CalvaTro.IsmMode.ISM_24X:
                                {
                                    iX = CalvaTro.IsmBand.ChannelMaxima[CalvaTro.IsmBand.AvailableChannels24X[i]];
                                }
                                break;
                            case CalvaTro.IsmMode.ISM_5X:
                                {
                                    iX = CalvaTro.IsmBand.ChannelMaxima[CalvaTro.IsmBand.AvailableChannels5X[i]];
                                }
                                break;
                        }
                        afRssiDbm[iColOffset++] = iX;
                    }
                }
                for (int j = 0; j < iWhitespaceBins; j++)
                {
                    if (iColOffset < SUGGESTED_NCOLS)
                    {
                        abIsSpaceBins[iColOffset++] = true;
                    }
                }
                // Stops once the grid is full so no channel writes past the arrays.
                if (iColOffset >= SUGGESTED_NCOLS) break;
            }
            for (int i = iColOffset; i < SUGGESTED_NCOLS; i++)
            {
                abIsSpaceBins[i] = true;
            }
        }

        // called repeatedly to generate data, in real-time
        public override bool UpdateData_Real()
	{
		// The count here comes from COUNT_WIFICHANNELS_24X_5X, while Recreate uses
		// GetCountSupportedChannels; both values reach DrawChannelAnnotations.
		int iNChannels = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;

    	if (IsDisposed) return false;

    	try
    	{
    		// When the point count no longer matches the column count, the chart is rebuilt so the
    		// data arrays are reallocated before they are filled.
    		if (SUGGESTED_NCOLS != PeData.Points)
    		{
    			PeData.Points = SUGGESTED_NCOLS;
    			CreateChart();	// Recreate the chart since we need to reallocate our data arrays
    		}
    		double dManualMinYVal = PeGrid.Configure.ManualMinY;
    		double dManualMaxYVal = PeGrid.Configure.ManualMaxY;
    		double dManualMinXVal = PeGrid.Configure.ManualMinX;
    		double dManualMaxXVal = PeGrid.Configure.ManualMaxX;


    		// Fresh buffers for each call. PrepareChannelData must run first because
    		// PrepareYData_I reads its levels, and PrepareXZData_I sets the CountTargetCols that
    		// the gap loop below uses.
    		bool[] abIsSpaceBins = new bool[SUGGESTED_NCOLS];
    		float[] afRssiDbm = new float[SUGGESTED_NCOLS];
    		PrepareChannelData(iNChannels, ref afRssiDbm, ref abIsSpaceBins);
    		PrepareXZData_I();
    		PrepareYData_I(afRssiDbm);
    		int colOffset = 0;
    		for (int iRow = 0; iRow < CountTargetRows; iRow += 1)
    		{
    			colOffset = 0;
    			for (int iCol = 0; iCol < CountTargetCols; iCol += 1)
    			{
    				// Gap columns are forced to 0 in every row after the hits are added, so the
    				// spread from a neighbouring channel never shows between channel blocks.
    				if (abIsSpaceBins[iCol])
    				{
    					int idx = colOffset + iRow * CountTargetCols;
    					MyYData[(int)idx] = 0;
    				}
    				colOffset += 1;
    			}
    		}

    		// Pushes the three flat arrays, m_nTotalPoints values each, to the chart after all
    		// edits are done.
    		Api.PEvset(PeSpecial.HObject, 2135, MyXData, m_nTotalPoints);
    		Api.PEvset(PeSpecial.HObject, 2900, MyYData, m_nTotalPoints);
    		Api.PEvset(PeSpecial.HObject, 2140, MyZData, m_nTotalPoints);

    		// Labels are redrawn on every update, and that call also commits the properties.
    		DrawChannelAnnotations(iNChannels);
    	}
    	catch (Exception ex)
    	{
    		DataGlobals.DbgView_PrintFileAndLineNumber("");
    		DataGlobals.DbgView_Exception(ex.Message.ToString());
    		return false;
    	}

    	return true;
	}

	public void DrawChannelAnnotations(int iNChannels)
	{
        	double dManualMinYVal = PeGrid.Configure.ManualMinY;
        	double dManualMaxYVal = PeGrid.Configure.ManualMaxY;
        	double dManualMinXVal = PeGrid.Configure.ManualMinX;
        	double dManualMaxXVal = PeGrid.Configure.ManualMaxX;


    	PeFont.GraphAnnotationTextSize = SUGGESTED_NROWS;
        // Each channel gets an equal share of the X range; with an X range of 0 to 109 and 13
        // channels that is about 8.38.
        double dLabelRange = (dManualMaxXVal - dManualMinXVal) / (double)iNChannels;
        // Steps between successive labels: the first sits 0.55 of a share past the half-share
        // start, the next ones 0.9, 0.94 and then 0.96 of a share past the previous label. With a
        // share of 8.38 the first three labels land near 8.8, 16.4 and 24.2. The array has 13
        // entries, so iNChannels may not exceed 13.
        double[] dPeAnnotationOffsets = new double[] { 
            dLabelRange * 0.55, 
            dLabelRange * 0.9, 
            dLabelRange * 0.94, 
            dLabelRange * 0.96,
            dLabelRange * 0.96, 
            dLabelRange * 0.96, 
            dLabelRange * 0.96, 
            dLabelRange * 0.96,
            dLabelRange * 0.96, 
            dLabelRange * 0.96, 
            dLabelRange * 0.96, 
            dLabelRange * 0.96, 
            dLabelRange * 0.96
        };

        double dXCol = dManualMinXVal + (dLabelRange / 2);
        for (int i = 0; i < iNChannels; i++)
        {
            PeAnnotation.Graph.X[i] = dXCol + dPeAnnotationOffsets[i];
            PeAnnotation.Graph.Y[i] = -8.0;		//  Note used by default 3d model
            // NoSymbol draws only the text, with no marker.
            PeAnnotation.Graph.Type[i] = Convert.ToInt32(GraphAnnotationType.NoSymbol);
            PeAnnotation.Graph.Color[i] = Color.FromArgb(255, 255, 255); 	//  Strongest Color ... Not Used by 3DModel

            // The label text is the channel number from the current mode's list; an unknown mode
            // is reset to ISM_24X before labelling.
            switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
            {
                case CalvaTro.IsmMode.ISM_24X:
                    PeAnnotation.Graph.Text[i] = CalvaTro.IsmBand.AvailableChannels24X[i].ToString();
                    break;
                case CalvaTro.IsmMode.ISM_5X:
                    PeAnnotation.Graph.Text[i] = CalvaTro.IsmBand.AvailableChannels5X[i].ToString();
                    break;
                default:
                    CalvaTro.IsmBand.Instance.CurrentIsmMode = CalvaTro.IsmMode.ISM_24X;
                    PeAnnotation.Graph.Text[i] = CalvaTro.IsmBand.AvailableChannels24X[i].ToString();
                    break;
            }
            // The next label is placed relative to this one, so the offsets accumulate across the
            // row.
            dXCol = PeAnnotation.Graph.X[i];
        }
        // Applies the annotation changes to the control.
        CommitProperties();
    }
}
}
