/*
 * Renders channel utilization as a decaying heat map, with columns as bins per channel and rows as
 * percent levels. UpdateData expands per-channel percentages into column bins (PrepareChannelData)
 * and fills X and Z grid coordinates (PrepareXZData_I). PrepareYData_I then decays every cell and
 * adds a peak around each column's current percentage. Spacer columns are zeroed, the three flat
 * arrays are handed to ProEssentials, and channel-number annotations are redrawn under the plot.
 * MyYData persists between calls, so brightness builds up under steady readings and fades when
 * they move.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalvaTro;

namespace RaldaVan
{
	public class ChannelProfiler_TopographicChannels2 : BasicHeatmap2
	{
		// Optimal values for charting heat maps.
		private int SUGGESTED_NCOLS;
		/// <summary>
		/// Row count handed to the base class; PrepareYData_I clamps any percentage at or above it
		/// to the top row.
		/// </summary>
		private const int SUGGESTED_NROWS = 100;
		// Don't know why, but forms choose to skip drawing 5 columns
		private const int LHS_SPACING = 5;

		public static int GetSuggestedNColumns()
		{
			// Both bands give 104 + 5 = 109 columns. 104 is 13 channels × (7 bins + 1 spacer),
			// matching PrepareChannelData. The default branch also switches the shared band mode
			// to 2.4 GHz as a side effect.
			int nRet = 0;
			switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
			{
				case IsmMode.ISM_24X:
					nRet = 104;
					nRet += LHS_SPACING;
					break;
				case IsmMode.ISM_5X:
					nRet = 104;
					nRet += LHS_SPACING;
					break;
				default:
					CalvaTro.IsmBand.Instance.CurrentIsmMode = IsmMode.ISM_24X;
					nRet = 104;
					nRet += LHS_SPACING;
					break;
			}
			return nRet;
		}

		public ChannelProfiler_TopographicChannels2() : base("Topographic Channels", "", GetSuggestedNColumns(), SUGGESTED_NROWS)
		{
			// This constructor sets SUGGESTED_NCOLS from the band; the other uses the passed
			// column count.
			this.SUGGESTED_NCOLS = GetSuggestedNColumns();
		}

		public ChannelProfiler_TopographicChannels2(string strTitle, string strSubTitle, int iSuggestedNCols, int iSuggestedNRows) : base(strTitle, strSubTitle, iSuggestedNCols, iSuggestedNRows)
		{
			this.SUGGESTED_NCOLS = iSuggestedNCols;
		}

		public override void Recreate(InitialProperties props)
		{
			// The base settings are applied first so that the axis, grid and range settings below
			// override them.
			base.Recreate(props);

			int nSupportedChannels = 0;

			BRAVATIX_XAxisLabel = PeString.XAxisLabel = "Channel";

			this.PeData.Points = SUGGESTED_NCOLS;

			//
			// Overwrite any parent property settings
			//
			this.PeGrid.Configure.ManualMinY = 0.0;
			this.PeGrid.Configure.ManualMaxY = 100.0;
			this.PeGrid.Configure.ManualMinX = 0.0;
			this.PeGrid.Configure.ManualMaxX = SUGGESTED_NCOLS;
			this.PeGrid.Configure.ManualScaleControlY = Gigasoft.ProEssentials.Enums.ManualScaleControl.MinMax;
			//
			// Following 2 lines overwrite the above MinY/MaxY for rendering heatmap annotations
			//
			this.PeGrid.Configure.ManualMinY = BasicHeatmap2.MIN_YVALUE_ANNOTATIONS;
			this.PeGrid.Configure.ManualMaxY = 100;
			// Explicit coordinates in props win over the fixed ranges set just above.
			if (props.PropMinYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				this.PeGrid.Configure.ManualMinY = MinYCoordinate = props.PropMinYCoordinate;
			}
			if (props.PropMaxYCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				this.PeGrid.Configure.ManualMaxY = MaxYCoordinate = props.PropMaxYCoordinate;
			}
			if (props.PropMinXCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				this.PeGrid.Configure.ManualMinX = MinXCoordinate = props.PropMinXCoordinate;
			}
			if (props.PropMaxXCoordinate != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				this.PeGrid.Configure.ManualMaxX = MaxXCoordinate = props.PropMaxXCoordinate;
			}

			this.PeColor.SubsetColors[0] = Color.FromArgb(0, 0, 0);
			this.PeGrid.WorkingAxis = 0;
			this.PeGrid.Option.CustomGridNumbersY = true;
			this.PeGrid.Option.CustomGridNumbersX = false;
			//
			this.PeGrid.LineControl = Gigasoft.ProEssentials.Enums.GridLineControl.None;
			this.PeGrid.Option.ShowXAxis = Gigasoft.ProEssentials.Enums.ShowAxis.Empty;
			this.PeAnnotation.Line.XAxisShow = true;

			this.PeAnnotation.Line.TextSize = 120;

			// Annotation texts are blanked for every supported channel before
			// DrawChannelAnnotations writes new ones.
			nSupportedChannels = CalvaTro.IsmBand.Instance.GetCountSupportedChannels();
			for (int ii = 0; ii < nSupportedChannels; ii++)
			{
				this.PeAnnotation.Graph.Text[ii] = "";
			}
			this.DrawChannelAnnotations(nSupportedChannels);

			this.ClearoutDefaultData(0, 0);
			this.CommitProperties();
		}

		private void PrepareXZData_I()
		{
			// The arrays are flat and row-major: index = column + row × columns. With 109 columns,
			// row 2 column 3 is 3 + 218 = 221. X is shifted right by LHS_SPACING, and Z holds row
			// + 1, running from 1 to 100.
			this.CountTargetCols = SUGGESTED_NCOLS;
			int nColumnOffs = 0;
			for (int yy = 0; yy < CountTargetRows; yy++)
			{
				nColumnOffs = 0;
				for (int xx = 0; xx < CountTargetCols; xx++)
				{
					int nOffs = (nColumnOffs + (yy * CountTargetCols));
					MyXData[nOffs] = (float)xx + LHS_SPACING;
					MyZData[nOffs] = (float)yy + 1;
					nColumnOffs += 1;
				}
			}
		}

		private void PrepareYData_I(float[] afPercentUtilizationsEx)
		{
			// Each call first decays every cell at or above 1 by 1. Then, for each column, it adds
			// 4 at the utilization row, 3/2/1 at one to three rows above, and 3/2/1 at one to
			// three rows below, skipping rows off the grid. Each touched cell is capped at 63.
			// Example: 50.7% truncates to row 50, so rows 49 and 51 get +3. A cell fed +4 every
			// call gains a net 3 per call until the cap.
			this.CountTargetCols = SUGGESTED_NCOLS;
			int nColumnOffs = 0;
			int iPercentUtilEx = 0;
			for (int yy = 0; yy < CountTargetRows; yy++)
			{
				nColumnOffs = 0;
				for (int xx = 0; xx < CountTargetCols; xx++)
				{
					// Some decay
					int nOffs = (nColumnOffs + (yy * CountTargetCols));
					if (MyYData[nOffs] >= 1) MyYData[nOffs] -= 1;
					nColumnOffs += 1;
				}
			}
			nColumnOffs = 0;
			iPercentUtilEx = 0;
			for (int xx = 0; xx < CountTargetCols; xx++)
			{
				iPercentUtilEx = (int)afPercentUtilizationsEx[xx];
				if (iPercentUtilEx >= CountTargetRows)
				{
					iPercentUtilEx = CountTargetRows - 1;
				}
				int nOffs = (nColumnOffs + (iPercentUtilEx * CountTargetCols));
				MyYData[nOffs] += 4;
				if (MyYData[nOffs] > 63) MyYData[nOffs] = 63;
				if (iPercentUtilEx + 1 < CountTargetRows)
				{
					nOffs = (nColumnOffs + ((iPercentUtilEx + 1) * CountTargetCols));
					MyYData[nOffs] += 3;
					if (MyYData[nOffs] > 63) MyYData[nOffs] = 63;
				}
				if (iPercentUtilEx + 2 < CountTargetRows)
				{
					nOffs = (nColumnOffs + ((iPercentUtilEx + 2) * CountTargetCols));
					MyYData[nOffs] += 2;
					if (MyYData[nOffs] > 63) MyYData[nOffs] = 63;
				}
				if (iPercentUtilEx + 3 < CountTargetRows)
				{
					nOffs = (nColumnOffs + ((iPercentUtilEx + 3) * CountTargetCols));
					MyYData[nOffs] += 1;
					if (MyYData[nOffs] > 63) MyYData[nOffs] = 63;
				}
				if (iPercentUtilEx - 1 >= 0)
				{
					nOffs = (nColumnOffs + ((iPercentUtilEx - 1) * CountTargetCols));
					MyYData[nOffs] += 3;
					if (MyYData[nOffs] > 63) MyYData[nOffs] = 63;
				}
				if (iPercentUtilEx - 2 >= 0)
				{
					nOffs = (nColumnOffs + ((iPercentUtilEx - 2) * CountTargetCols));
					MyYData[nOffs] += 2;
					if (MyYData[nOffs] > 63) MyYData[nOffs] = 63;
				}
				if (iPercentUtilEx - 3 >= 0)
				{
					nOffs = (nColumnOffs + ((iPercentUtilEx - 3) * CountTargetCols));
					MyYData[nOffs] += 1;
					if (MyYData[nOffs] > 63) MyYData[nOffs] = 63;
				}
				nColumnOffs += 1;
			}
		}

		private void PrepareChannelData(float[] afPercentUtilizationRaw, int iNChannels, ref float[] afPercentUtilizationEx, ref bool[] abIsSpaceBins)
		{
			int jj;
			// Both outputs are reset because the loop below fills them only up to iBucketBias.
			for (jj = 0; jj < SUGGESTED_NCOLS; jj++)
			{
				afPercentUtilizationEx[jj] = 0.0f;
				abIsSpaceBins[jj] = false;
			}
			int[] aiBarMultiplier_Csharp = null;
			int iSpacingBinsCount = 0;
			IsmMode curmode = CalvaTro.IsmBand.Instance.CurrentIsmMode;
			switch (curmode)
			{
				case IsmMode.ISM_24X:
					aiBarMultiplier_Csharp = new int[] { 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7};
					iSpacingBinsCount = 1;
					break;
				case IsmMode.ISM_5X:
					aiBarMultiplier_Csharp = new int[] { 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7 };
					iSpacingBinsCount = 1;
					break;
			}
			int iBucketBias = 0;
			// Each channel fills 7 consecutive columns with its value, followed by one spacer
			// column. Filling stops when columns run out, and any remaining columns are marked as
			// spacers. Example: 13 channels in 109 columns give channel 0 columns 0–6, a spacer at
			// 7, channel 1 at 8–14, and spacers at 103 and 104–108.
			for (int ii = 0; ii < iNChannels; ii++)
			{
				for (int ll = 0; ll < aiBarMultiplier_Csharp[ii]; ll++)
				{
					if (iBucketBias < SUGGESTED_NCOLS)
					{
						abIsSpaceBins[iBucketBias] = false;
						afPercentUtilizationEx[iBucketBias++] = afPercentUtilizationRaw[ii];
					}
				}
				for (int kk = 0; kk < iSpacingBinsCount; kk++)
				{
					if (iBucketBias < SUGGESTED_NCOLS)
					{
						abIsSpaceBins[iBucketBias++] = true;
					}
				}
				if (iBucketBias >= SUGGESTED_NCOLS)
				{
					break;
				}
			}
			for (jj = iBucketBias; jj < SUGGESTED_NCOLS; jj++)
			{
				abIsSpaceBins[jj] = true;
			}
		}

        public void UpdateData(int[] aiPercentUtilizationRaw, int iNChannels)
        {
            // Converts each int to float and forwards to the float overload.
            float[] afPercentUtilizationRaw = new float[iNChannels];
            // Heatmap2 assumes float, but we have ints
            for (int ii = 0; ii < iNChannels; ii++)
            {
                afPercentUtilizationRaw[ii] = (float)(aiPercentUtilizationRaw[ii]);
            }
            this.UpdateData(afPercentUtilizationRaw, iNChannels);
        }

        public void UpdateData(float[] afPercentUtilizationRaw, int iNChannels)
        {
			if (this.IsDisposed)
			{
				return;
			}
			try
			{
				// A changed point count, for example after a base-class change, rebuilds the chart
				// before the arrays are written.
				if (this.SUGGESTED_NCOLS != this.PeData.Points)
				{
					this.PeData.Points = SUGGESTED_NCOLS;
					this.CreateChart();
				}
				float fMinY = (float)(this.PeGrid.Configure.ManualMinY);
				float fMaxY = (float)(this.PeGrid.Configure.ManualMaxY);
				float fMinX = (float)(this.PeGrid.Configure.ManualMinX);
				float fMaxX = (float)(this.PeGrid.Configure.ManualMaxX);
				bool[] abIsSpaceBins = new bool[SUGGESTED_NCOLS];
				float[] afPercentUtilizationEx = new float[SUGGESTED_NCOLS];
				PrepareChannelData(afPercentUtilizationRaw, iNChannels, ref afPercentUtilizationEx, ref abIsSpaceBins);
				this.PrepareXZData_I();
				this.PrepareYData_I(afPercentUtilizationEx);

				// Clean-up yData given specific spacing
				int iColumnOffs = 0;
				// Spacer columns are zeroed in every row after the bump, so gaps between channels
				// stay dark whatever the decay or peaks left there.
				for (int yy = 0; yy < CountTargetRows; yy++)
				{
					iColumnOffs = 0;
					for (int xx = 0; xx < CountTargetCols; xx++)
					{
						if (abIsSpaceBins[xx])
						{
							int nOffs = (iColumnOffs + (yy * CountTargetCols));
							MyYData[nOffs] = 0.0f;
						}
						iColumnOffs += 1;
					}
				}

				// Heat map X array, Z data and heat map Z array
				Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2135, MyXData, (int)m_nTotalPoints);
				// All three arrays are passed with m_nTotalPoints as their length.
				Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2900, MyYData, (int)m_nTotalPoints);
				Gigasoft.ProEssentials.Api.PEvset(this.PeSpecial.HObject, 2140, MyZData, (int)m_nTotalPoints);

				// Realtime updated
				DrawChannelAnnotations(iNChannels);
			}
			catch (Exception exMain)
			{
				// Errors are logged and swallowed, so the caller sees no failure.
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(exMain.Message.ToString());
			}
		}

        public void DrawChannelAnnotations(int iNChannels)
        {
            int ii;
            double deltax;
            double[] afDeltas = null;
            double someX;
            double fMinY = (double)(this.PeGrid.Configure.ManualMinY);
            double fMaxY = (double)(this.PeGrid.Configure.ManualMaxY);
            double fMinX = (double)(this.PeGrid.Configure.ManualMinX);
            double fMaxX = (double)(this.PeGrid.Configure.ManualMaxX);
            this.PeFont.GraphAnnotationTextSize = SUGGESTED_NROWS;

            // The labels are spread by the X range divided by channel count. Example: range 0–109
            // with 13 channels gives deltax ≈ 8.385.
            deltax = (double)(fMaxX - fMinX) / iNChannels;

            // Only 13 offsets exist, so iNChannels must not exceed 13.
            afDeltas = new double[] { deltax * 0.55, deltax * 0.9, deltax * 0.94, deltax * 0.96, deltax * 0.96, deltax * 0.96, deltax * 0.96, deltax * 0.96, deltax * 0.96, deltax * 0.96, deltax * 0.96, deltax * 0.96, deltax * 0.96 };

            // Each label X is the previous X plus that channel's offset, starting at MinX +
            // deltax/2. Example: 4.19 + 0.55 × 8.385 ≈ 8.80, then 8.80 + 0.9 × 8.385 ≈ 16.35.
            someX = fMinX + deltax / 2.0;
            for (ii = 0; ii < iNChannels; ii++)
            {
                this.PeAnnotation.Graph.X[ii] = someX + afDeltas[ii];
                // All labels sit at a fixed Y of −8, drawn in white with no symbol.
                this.PeAnnotation.Graph.Y[ii] = -8.0;
                this.PeAnnotation.Graph.Type[ii] = Convert.ToInt32(Gigasoft.ProEssentials.Enums.GraphAnnotationType.NoSymbol);
                this.PeAnnotation.Graph.Color[ii] = Color.FromArgb(0xff, 0xFF, 0xFF);
                switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        this.PeAnnotation.Graph.Text[ii] = IsmBand.AvailableChannels24X[ii].ToString();
                        break;
                    case IsmMode.ISM_5X:
                        this.PeAnnotation.Graph.Text[ii] = IsmBand.AvailableChannels5X[ii].ToString();
                        break;
                    default:
                        // An unknown mode is switched to 2.4 GHz in the shared band state, not
                        // just for labelling.
                        CalvaTro.IsmBand.Instance.CurrentIsmMode = IsmMode.ISM_24X;
                        this.PeAnnotation.Graph.Text[ii] = IsmBand.AvailableChannels24X[ii].ToString();
                        break;
                }
                someX = this.PeAnnotation.Graph.X[ii];
            }
            // Commits the annotation changes to the chart.
            this.CommitProperties();
        }
	}
}
