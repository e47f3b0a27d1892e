/*
 * Renders a bar chart in which each group of points is a channel and each subset row is a signal
 * level. Cells are coloured by how often that level was hit relative to the average.
 * UpdateData_Test builds synthetic levels for each channel and counts hits in m_aiTopoData,
 * indexed [level, channel]. It ranks those counts into colour indices through
 * UpdateColorRankings_I, then spreads each channel over adjacent points of MyYData and
 * PeColor.PointColors before pushing MyYData with Api.PEvset. UpdateData_Zero resets the X
 * spacing, both grids and MyYData, and redraws the channel number labels. The constructor
 * allocates the grids before CreateChart, and CreateChart builds m_aoColorTable before any test
 * update reads it.
 */
using System;
 
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.Drawing;

namespace RaldaVan
{
	public class BasicTopographicChannels: MyPesgo
	{
		#region data members

		/// <summary>
		/// Number of rows in the hit grid. A channel level of 200 or more is skipped rather than
		/// stored.
		/// </summary>
		protected const int MAX_YVALUES = 200;
		protected const int MAX_XVALUES = 120;

        /// <summary>
        /// Size of the colour table, so rankings run from 0 to 11. It is also the amount each hit
        /// adds to a grid cell.
        /// </summary>
        protected const int MAX_COLORS = 12;
        /// <summary>
        /// Y axis minimum. It is below zero so the channel labels drawn at Y = -8 fit under the
        /// bars.
        /// </summary>
        protected const int MIN_YVALUE_ANNOTATIONS = -12;

        private const int PEP_faYDATA = 2140;


		private bool	m_bIsChannelLinesVisible;
        private bool m_bIsAccessPointsVisible;

        protected bool m_bRemoveRoiAnnotation;

		/// <summary>
		/// Hit grid indexed [level, channel]. Cells keep growing across test updates until
		/// UpdateData_Zero clears them.
		/// </summary>
		protected int[,] m_aiTopoData;
		/// <summary>
		/// Colour index for each grid cell, used to index m_aoColorTable: 0 for empty cells, 1 to
		/// 11 otherwise.
		/// </summary>
		protected int[,] m_aiTopoColorRanking;

		protected System.Drawing.Color[] m_aoColorTable;


        protected System.Random Rand_Num;
        protected int m_nSinCounter;
		

		#endregion


		#region externally used data members
		public bool IsChannelLinesVisible
		{
			get {return m_bIsChannelLinesVisible;}
			set {m_bIsChannelLinesVisible = value;}
		}
        public bool IsAccessPointsVisible
		{
            get { return m_bIsAccessPointsVisible; }
            set { m_bIsAccessPointsVisible = value; }
		}
        protected bool RemoveRoiAnnotation
		{
			get {return m_bRemoveRoiAnnotation;}
			set {m_bRemoveRoiAnnotation = value;}
		}

		#endregion

		#region construction

		public BasicTopographicChannels():
		base()
		{
			m_bIsChannelLinesVisible = true;	
			m_bIsAccessPointsVisible = true;	

			m_bRemoveRoiAnnotation = true;	 

 
			
			DateTime dtNow = DateTime.Now;
            Rand_Num = new System.Random((int)dtNow.Ticks);
			m_nSinCounter = 1;
            PeString.MainTitle = BRAVATIX_ChartTitle = "BasicTopographicSpectrum";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "Chart's Subtitle";
			

			BRAVATIX_NSubsets = MAX_YVALUES;
			BRAVATIX_NDataPoints = CalvaTro.DataGlobals.FullPointsPerScan;
            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Channel";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Signal Strength (dBm)";

			RemoveRoiAnnotation = true;
			 

			MaxYCoordinate = (int) (byte.MaxValue);  //255
			MinYCoordinate = (int) MIN_YVALUE_ANNOTATIONS; 


			// Allocated before CreateChart, because CreateChart calls UpdateData_Zero, which
			// writes into both grids.
			if(m_aiTopoData == null)
			{
				m_aiTopoData = new int[MAX_YVALUES, MAX_XVALUES];
			}
			if(m_aiTopoColorRanking == null)
			{
				m_aiTopoColorRanking = new int[MAX_YVALUES,MAX_XVALUES];
			}

			CreateChart();
		}
		#endregion

		#region ProcessData 

		/// <summary>
		/// Ranks each non-zero cell by its ratio to the mean of all non-zero cells, scaled by 11
		/// and clamped to 1 to 11. With a mean of 24, a cell of 12 gives 0.5·11 = 5.5, which
		/// becomes 5. A cell of 48 gives 22, clamped to 11. A cell of 1 gives 0, raised to 1, so 0
		/// stays reserved for empty cells.
		/// </summary>
		public void UpdateColorRankings_I()
		{
			int iS, iP;
			int iMaxYVal = 0;
			int iCount = 0;
			double dMean = 0;

			for(iS =0;iS<PeData.Subsets;iS++)
				for(iP = 0;iP<PeData.Points;iP++)
				{
					if(m_aiTopoData[iS,iP]>iMaxYVal)
						iMaxYVal = m_aiTopoData[iS,iP];
					if(m_aiTopoData[iS,iP] == 0)
						m_aiTopoColorRanking[iS,iP] = 0;
					if(m_aiTopoData[iS,iP] > 0)
					{
						iCount++;
						dMean += m_aiTopoData[iS,iP];
					}
				}
			// If every cell is zero iCount is 0 and dMean becomes NaN; no cell is then ranked.
			dMean = dMean/(double)iCount;

			for(iS =0;iS<PeData.Subsets;iS++)
				for(iP = 0;iP<PeData.Points;iP++)
				{
					if(m_aiTopoData[iS,iP] != 0)
					{
						int iColor = (int)( (float)(m_aiTopoData[iS,iP]/dMean) * (float)(MAX_COLORS - 1));
						if(iColor>MAX_COLORS-1)
						{
							iColor = MAX_COLORS-1;
						}
						if(iColor == 0)
						{
							iColor = 1;
						}
						if(iColor < MAX_COLORS){
							m_aiTopoColorRanking[iS,iP] = iColor;
						}else{
							m_aiTopoColorRanking[iS,iP]=0;
						}


					}
				}

		}
		#endregion

		public override bool UpdateData_Test()
		{
            try
            {
                if (IsDisposed) return false;

				// Holds the summed level for each channel. aiTemp_ChannelArray is a scratch mask
				// reused for each bin.
				float[] afAPbins = new float[CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X];

				int[] aiTemp_ChannelArray = new int[CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X];
	
                Array.Clear(afAPbins, 0, CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X);
                Array.Clear(aiTemp_ChannelArray, 0, CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X);

                //classify channels/bins

				for (int i = 0; i < CalvaTro.DataGlobals.FullPointsPerScan; i++)
				{
				    
                    // Cleared for every bin because BinToWifiChannels fills it by ref, and any
                    // non-zero entry counts as a marked channel.
                    Array.Clear(aiTemp_ChannelArray, 0, CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X);

				    // Only when the call returns a positive count does each marked channel gain
				    // one synthetic sample. A channel that covers more bins therefore builds a
				    // larger sum.
				    if (CalvaTro.Helpers.BinToWifiChannels(i, ref aiTemp_ChannelArray) > 0)
				    {
				        for (int j = 0; j < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; j++)
				        {
				            if (aiTemp_ChannelArray[j] == 0) continue;
				            afAPbins[j] += (float)(50 + Math.Sin(m_nSinCounter * .075) * 30 + Rand_Num.NextDouble() * 15);
				        }
				    }
				}


			 


                //scale down data returned - example 18 channels (for 5x band:5180510530-5805600)
                //assuming that all 18 nics are identicals
                float fScaleBy = 18f; 
				// Dividing by 18 turns the summed samples into one level per channel. For example,
				// 18 samples near 60 give about 60, which becomes the row index below.
				for (int i=0; i< CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
					afAPbins[i]=afAPbins[i]/fScaleBy;

				//copy new Y-Values to a double dimentional array
				for(int i=0; i<CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; i++)
				{
					// Truncated to an int so the level picks a grid row; 60.9 lands in row 60.
					int nAPbinValue = (int) (afAPbins[i]);

					if(nAPbinValue>=MAX_YVALUES)continue; // prevents over-running array bounds

					// Each hit adds MAX_COLORS, so a cell hit three times holds 36. Only the
					// ratios between cells matter for the ranking.
					m_aiTopoData[nAPbinValue,i] = m_aiTopoData[nAPbinValue,i] + MAX_COLORS;

				}

				UpdateColorRankings_I();

				// One blank point separates neighbouring channel groups.
				int nWhiteBars = 1;

				// Each group gets Points/channelCount points, one of them left blank. For example,
				// 500 points and 40 channels give groups of 12, with 11 drawn and 1 blank. The 20
				// leftover points give an offset capped at 4.
				int nGapBars = (PeData.Points/CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X) - nWhiteBars;
				int nOffest = Math.Min(4, PeData.Points - (CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X * (nGapBars + nWhiteBars)));

				for (int j=0; j<PeData.Subsets; j++)
				{
					for (int k=0; k<PeData.Points;k++)
					{
						// Grid columns are channels here, so k selects the channel whose group
						// starts at point k*(nGapBars+nWhiteBars)+nOffest.
						if(m_aiTopoData[j,k] >= 1 )
						{
							for(int l=0;l<nGapBars; l++)
							{   
								int nCombinedChannel = ((k*(nGapBars+nWhiteBars)) + l); 
								 
								// The Y value is the row number itself, so each hit level becomes
								// a bar at that height. Points that are not hit keep whatever
								// MyYData already held.
								MyYData[(j*PeData.Points) + nCombinedChannel + nOffest] = (j);
								{
								    int nCombinedColor = (m_aiTopoColorRanking[j, k]);
								    // A ranking above 11 falls back to index 0 so the table lookup
								    // stays in range.
								    if (nCombinedColor > MAX_COLORS - 1)
								    {
								        nCombinedColor = 0;
								    }

                                    PeColor.PointColors[j, nCombinedChannel + nOffest] = m_aoColorTable[nCombinedColor];
								}
							}
						}
					}
				}

                // Only MyYData is pushed, because the point colours were set directly on PeColor
                // above.
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyYData, PeData.Subsets * PeData.Points);
			}
			catch (Exception ex)
			{
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// The mode argument is ignored, so every mode clears the same way.
		/// </summary>
		public override bool UpdateData_Zero(int iWhichMode)
		{  
			return UpdateData_Zero();
		}


		public override bool UpdateData_Zero()
		{
			try
			{
                if (IsDisposed) return false;


                double dMinYAxis = ((ConfigureGridItems)PeGrid.Configure).ManualMinY;
                double dMaxYAxis = ((ConfigureGridItems)PeGrid.Configure).ManualMaxY;
                double dConfigMinX = PeGrid.Configure.ManualMinX;
                double dConfigMaxX = PeGrid.Configure.ManualMaxX;
                // Points are spread evenly from ManualMinX. For example, 2400 to 2500 over 100
                // points gives a step of 1 and X values from 2400 to 2499.
                double dXincr = (dConfigMaxX - dConfigMinX) / PeData.Points;		 


				for (int j=0; j<PeData.Subsets; j++)
				{
					for (int i=0; i<PeData.Points;i++)
                    {
						PeData.X[j, i] = (float) (dConfigMinX + (i * dXincr));

						// Resetting both grids here is what ends the accumulation done by
						// UpdateData_Test.
						m_aiTopoData[j,i] = 0;
						m_aiTopoColorRanking[j,i] = 0;
					}
				}

                for (int j = 0; j < PeData.Subsets; j++)
                {
                    for (int i = 0; i < PeData.Points; i++)
                    {
                        MyYData[(j * PeData.Points) + i] = 0;
                    }
                }
				
                // The zeroed array is pushed so the chart itself is cleared, not only the local
                // copy.
                Api.PEvset(PeSpecial.HObject, PEP_faYDATA, MyYData, PeData.Subsets * PeData.Points);

				DrawChannelAnnotations(NCHANNELS);

			}
			catch (Exception ex)
			{
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
				return false;
			}
			return true;
		}
		public override bool UpdateData_Real()
		{

			return true;

		}
		/// <summary>
		/// [p332 prog guide]
		/// 
		/// annotation tutorial:
		/// https://wiki-01.gigasoft.com/ProgressOfficeStds/Programming_Guide/Chapter_19_Graph_Annotations/Annotation_Tutorials/Simple_Annotation_Tutorial
		/// </summary>
		public virtual void DrawChannelAnnotations(int iNChannels)
		{  
            double dMinYAxis = ((ConfigureGridItems)PeGrid.Configure).ManualMinY;
            double dMaxYAxis = ((ConfigureGridItems)PeGrid.Configure).ManualMaxY;
            double dConfigMinX = PeGrid.Configure.ManualMinX;
            double dConfigMaxX = PeGrid.Configure.ManualMaxX;



            PeFont.GraphAnnotationTextSize = 100;
            // Labels start 6% into the X range and step by the range divided by (channels + 1.2),
            // both truncated to int. For a range of 0 to 1000 with 14 channels, the first label is
            // at 60, the step is 65 and the last label is at 905.
            int nOffSet = (int)(dConfigMinX + ((dConfigMaxX - dConfigMinX) * 0.06));

            int nGapSize = (int)((dConfigMaxX - dConfigMinX) / (double)(iNChannels + 1.2));
       

            for (int i=0; i< iNChannels; i++)
            { 
                PeAnnotation.Graph.X[i] = (nOffSet + (double)(i * nGapSize));
                // Y = -8 lies between zero and the axis minimum of -12, so the numbers sit under
                // the bars.
                PeAnnotation.Graph.Y[i] = -8;
                PeAnnotation.Graph.Type[i] = (Convert.ToInt32(GraphAnnotationType.NoSymbol));
                PeAnnotation.Graph.Color[i] = System.Drawing.Color.FromArgb(255, 255, 255);

				// Labels are 1-based channel numbers.
				PeAnnotation.Graph.Text[i] = (i + 1).ToString("##");
			}
		}

		/// <summary>
		/// [p108 prog guide]
		/// </summary>
		public void CreateChart()
		{
			if (IsDisposed) return;
			
			CreateChartCommon_I();


			//remove the '1' displayed for subset 0 annotation	
			for (int i=0; i< PeData.Points; i++)
			{
				PeAnnotation.Graph.Text[i] = "";
			}

			pecommon.SetXScalingMode ((ManualScaleControl)ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency, CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);

			// With the constructor's maximum of 255 the MinMax branch is taken, giving a range of
			// -12 to 255. The Min-only branch covers a maximum of zero or less.
			if(MaxYCoordinate > 0)
				pecommon.SetYScalingMode ((ManualScaleControl)ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
			else
				pecommon.SetYScalingMode ((ManualScaleControl)ManualScaleControl.Min, MinYCoordinate, MaxYCoordinate);



			PePlot.Method = (SGraphPlottingMethod)SGraphPlottingMethod.Bar;
            PePlot.PointSize = PointSize.Large;

			//actual value/point for each y; must be set for each subset
			for (int i=0; i< PeData.Subsets; i++)
			{
				PeLegend.SubsetPointTypes[i] = (PointType)PointType.Plus;

				for (int j=0; j< PeData.Points; j++)
				{
					// Every point starts black, and UpdateData_Test recolours only the points it
					// hits.
					PeColor.PointColors[i, j] = System.Drawing.Color.FromArgb(0, 0, 0);
				}
			}



			//colors
			m_aoColorTable = new Color[MAX_COLORS];
			// Filled from the top index down. Rankings 1 to 11 from UpdateColorRankings_I select
			// these entries, and index 0, set last, is black for empty or out-of-range cells.
			m_aoColorTable[MAX_COLORS-1] = System.Drawing.Color.FromArgb(255, 25,26);
			m_aoColorTable[MAX_COLORS-2] = System.Drawing.Color.FromArgb(255, 150,26);
			m_aoColorTable[MAX_COLORS-3] = System.Drawing.Color.FromArgb(250, 167,26);
			m_aoColorTable[MAX_COLORS-4] = System.Drawing.Color.FromArgb(225, 255,26);
			m_aoColorTable[MAX_COLORS-5] = System.Drawing.Color.FromArgb(117, 255,26);
			m_aoColorTable[MAX_COLORS-6] = System.Drawing.Color.FromArgb(26, 255,122);
			m_aoColorTable[MAX_COLORS-7] = System.Drawing.Color.FromArgb(26, 247,141);
			m_aoColorTable[MAX_COLORS-8] = System.Drawing.Color.FromArgb(26, 223,198);
			m_aoColorTable[MAX_COLORS-9] = System.Drawing.Color.FromArgb(26, 198,254);
			m_aoColorTable[MAX_COLORS-10] = System.Drawing.Color.FromArgb(35, 169,254);
			m_aoColorTable[MAX_COLORS-11] = System.Drawing.Color.FromArgb(83, 26,255);
			m_aoColorTable[MAX_COLORS-12] = System.Drawing.Color.FromArgb(0, 0,0); 


            //WORKING AXIS!!!
            //     activate back config only and ONLY EXECUTED AT START
            PeGrid.WorkingAxis = 0;
            PeGrid.Option.CustomGridNumbersY = true;
            PeGrid.Option.CustomGridNumbersX = false;

            PeGrid.LineControl = (GridLineControl)GridLineControl.None;
            PeGrid.Option.ShowXAxis = (ShowAxis)ShowAxis.Numbers;

            //annotations on bar        
            PeAnnotation.Line.XAxisShow = true;
            PeAnnotation.Line.TextSize = MAX_XVALUES;

 			 
			//turn off cursor - no tooltips
			pecommon.SetCursorPrompting (false, (CursorPromptLocation)CursorPromptLocation.OnLocation);

			
			pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
			 
			// Runs last so the grids, colours and labels start cleared with all the settings above
			// in place.
			UpdateData_Zero();
		 

		}
		#region events

		#endregion
 	}
}
