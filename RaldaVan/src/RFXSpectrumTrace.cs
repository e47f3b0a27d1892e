using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System;
using System.Collections;
using System.Drawing;
using System.Linq;

namespace RaldaVan
{
	/// <summary>
	/// RFX Specific chart functions for the Spectrum/Passive trace chart.
	/// </summary>
	public class RFXSpectrumTrace : BasicTracesRFX
	{
		/// <summary>Chart property id of the custom X data buffer</summary>
		private const int PEP_faCustomXBuffer = 2135;
		/// <summary>Chart property id of the custom Y data buffer</summary>
		private const int PEP_faCustomYBuffer = 2140;

		/// <summary>Internal storage information about the current data for the current/fresh to us the max-hold/current data</summary>
		private float[] MyXData_Saved = null;

		/// <summary>Internal storage information about the current data for the reference trace in frequecy</summary>
		static protected Int64[] m_ai64ReferenceTraceFrequenciesHz = null;
		/// <summary>Internal storage information about the current data for the reference trace in amplitude</summary>
		static protected int[] m_aiTraceAmplitudes_dBm = null;
		/// <summary>Internal storage information about the current data point count for the reference trace</summary>
		static protected int m_iCount_DataPoints_Trace = 0;
		private int m_MAX_TRANSMITTER_ANNOTATIONS = 200;
		static private int m_iCount_PreviousTransmitters = 0;

		/// <summary>
		/// Scales the data into the range min..max
		/// </summary>
		public static float[] NormalizeData(decimal[] data, decimal min, decimal max)
		{
			// The data must not be empty, because Max and Min throw on an empty sequence. If every
			// value is equal, the divisor is zero and DivideByZeroException is thrown.
			decimal RangedData_Max = data.Max();
			decimal RangedData_Min = data.Min();

			decimal tmpDataMin = 0 - RangedData_Min;
			decimal tmpDataMax = RangedData_Max - RangedData_Min;

			decimal tmpMin = 0 - min;
			decimal tmpMax = max - min;

			float[] result = new float[data.Length];

			for (int i = 0; i < data.Length; i++)
			{
				// This maps the data minimum to min and the maximum to max, e.g. data 10..30 into
				// 0..1 maps 20 to 0.5.
				decimal num = (((tmpDataMin + data[i]) / tmpDataMax) * tmpMax) - tmpMin;
				result[i] = (float)num;
			}

			return result;
		}

		/// <summary>
		/// Add some data to a previously defined chart
		/// </summary>
		/// <param name="iCountDataCharts">How many traces are there</param>
		/// <param name="iCountPointsPerChart">How many points in each trace</param>
		/// <param name="DataArrays">The x,y values</param>
		/// <returns>Success/Failure</returns>
		public bool PlotForexData(int iCountDataCharts, int iCountPointsPerChart, decimal[][] DataArrays)
		{
			if (iCountDataCharts < 1 || iCountPointsPerChart < 1)
			{
				return false;
			}

			try
			{
				float[] af_Custom_XSubset1 = new float[iCountPointsPerChart];
				float[] af_Custom_YSubset1 = new float[iCountPointsPerChart];
				float fValue = 0f;

				// Only the first series is plotted, and it must hold at least iCountPointsPerChart
				// values; X is simply the index.
				float[] PreYData = NormalizeData(DataArrays[0], Decimal.Zero, Decimal.One);
				for (int i = 0; i < iCountPointsPerChart; i++)
				{
					af_Custom_XSubset1[i] = i;
					af_Custom_YSubset1[i] = (float)PreYData[i];
				}

				m_pesgo.PeData.Subsets = 3;
				// Three subsets are declared, but only the first block of the custom buffers is
				// written here.
				m_pesgo.PeData.Points = m_pesgo.PeData.Subsets * iCountPointsPerChart;

				pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);

				m_pesgo.PeColor.SubsetColors[0] = Color.FromArgb(0x17, 0xFF, 0x0C);
				m_pesgo.PeColor.SubsetColors[1] = Color.FromArgb(0x17, 0xFF, 0x0C);
				m_pesgo.PeColor.SubsetColors[2] = Color.FromArgb(0xC6, 0x00, 0x00);

				// Custom Data (buffered)
				Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomXBuffer, 0, iCountPointsPerChart, af_Custom_XSubset1, ref fValue);
				Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomYBuffer, 0, iCountPointsPerChart, af_Custom_YSubset1, ref fValue);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		public void CreateFxChart(int iNBuckets)
		{
			if (iNBuckets < 1)
			{
				iNBuckets = 1000;
			}

			// Create a default scaling mode.
			pecommon.SetXScalingMode(ManualScaleControl.MinMax, 0, iNBuckets);
			pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0, 1);

			// Update the chart and then allow things to start flowing after we have satisfied the creation
			CalvaTro.DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);

			if (TracesUseAutoScaling)
			{
				// Reset the baseline auto setting to allow new values to prevail
				pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
			}
			else
			{
				pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
			}

			// Markers for the specific signals we want to look at
			m_pesgo.PePlot.Methods[(int)Subsets.InSignalConnectedDots] = SGraphPlottingMethods.Line;
			m_pesgo.PePlot.Methods[(int)Subsets.GreenDashed] = SGraphPlottingMethods.Line;
			m_pesgo.PePlot.Methods[(int)Subsets.RedTriangles] = SGraphPlottingMethods.Line;
			m_pesgo.PePlot.Methods[(int)Subsets.BlueBar] = SGraphPlottingMethods.Line;


			// When in the Disabled mode, the legend contracts to only show the main series
			m_pesgo.PeLegend.SubsetLineTypes[(int)Subsets.InSignalConnectedDots] = LineType.Solid4Width2;
			m_pesgo.PeLegend.SubsetLineTypes[(int)Subsets.GreenDashed] = LineType.Solid4Width2;
			m_pesgo.PeLegend.SubsetLineTypes[(int)Subsets.RedTriangles] = LineType.Solid4Width2;
			m_pesgo.PeLegend.SubsetLineTypes[(int)Subsets.BlueBar] = LineType.Solid4Width2;
			m_pesgo.PeColor.SubsetColors[(int)Subsets.InSignalConnectedDots] = Color.FromArgb(160, 160, 160);
			m_pesgo.PeColor.SubsetColors[(int)Subsets.GreenDashed] = Color.FromArgb(0x17, 0xFF, 0x0C);
			m_pesgo.PeColor.SubsetColors[(int)Subsets.RedTriangles] = Color.FromArgb(0xC6, 0x00, 0x00);
			m_pesgo.PeColor.SubsetColors[(int)Subsets.BlueBar] = Color.FromArgb(0x00, 0x00, 0xFF);

			m_pesgo.PeGrid.WorkingAxis = 0;

			pecommon.SetCursorPrompting(false, CursorPromptLocation.NotShown);
			pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);

			m_pesgo.PeAnnotation.Table.Working = 0;
			m_pesgo.PeAnnotation.Table.Rows = 1;
			m_pesgo.PeAnnotation.Table.Columns = 6;
			m_pesgo.PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.RightBottomPercentage;
			m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(0x49, 0x58, 0x6c);
			m_pesgo.PeAnnotation.Table.Text[0, 1] = "";

			m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
			m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;

			m_pesgo.PeAnnotation.Table.Show = true;
			m_pesgo.PeAnnotation.Table.Location = SGraphTALocation.CenterBottom;
			m_pesgo.PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.LeftAxis;
			m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb(0x49, 0x58, 0x6c);
			m_pesgo.PeAnnotation.Table.Border = TABorder.Solid;
		}

		/// <summary>
		/// Frequencies of the reference trace
		/// </summary>
		public static Int64[] ReferenceTraceFrequenciesHz
		{
			get { return m_ai64ReferenceTraceFrequenciesHz; }
			set { m_ai64ReferenceTraceFrequenciesHz = value; }
		}

		/// <summary>
		/// Amplitudes of the reference trace
		/// </summary>
		public static int[] ReferenceTraceAmplitudes_dBm
		{
			get { return m_aiTraceAmplitudes_dBm; }
			set { m_aiTraceAmplitudes_dBm = value; }
		}

		/// <summary>
		/// Number of data points of the reference trace
		/// </summary>
		public static int ReferenceCount_DataPoints_Trace
		{
			get { return m_iCount_DataPoints_Trace; }
			set { m_iCount_DataPoints_Trace = value; }
		}

		/// <summary>
		/// Use this when we want to use the chart class to manipulate the "common" elements of the chart that are done elsewhere in actual user code (aome chart functions already overridden
		/// are called and just redirected to here)
		/// </summary>
		public RFXSpectrumTrace(Pesgo pesgo, string strTitle, string strSubTitle) : base(pesgo, strTitle, strSubTitle, PeCommon.DefaultFontSize.Medium)
		{
		}

		/// <summary>
		/// Very temporary until we force everyone to get off the old chart versions.  Mainly because it was rarely updated and is now a hybrid
		/// of the old version
		/// </summary>
		public virtual void Recreate(SpectrumType eSpectrumType, InitialProperties props)
		{
			// The literal "<empty>" and -99 mean that the property is not given, so the current
			// value is kept.
			if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				m_strTitle = props.PropChartTitle;
			}
			if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				m_strSubTitle = props.PropChartSubtitle;
			}
			if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				XAxisLabel = props.PropXAxisLabel;
			}
			if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
			{
				YAxisLabel = props.PropYAxisLabel;
			}
			// A value of -99 keeps the current point count, and the same rule applies to the
			// subset count below.
			if (props.PropNDataPoints != CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				NDataPoints = props.PropNDataPoints;
			}
			if (props.PropNSubsets != CalvaTro.DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
			{
				NSubsets = props.PropNSubsets;
			}

			CreateChart(eSpectrumType, NDataPoints);
		}

		/// <summary>
		/// Update the subtitle
		/// </summary>
		/// <param name="strNewSubtitle"></param>
		public void ChangeSubtitle(string strNewSubtitle)
		{
			m_strSubTitle = strNewSubtitle;
			m_pesgo.PeString.SubTitle = strNewSubtitle;
			m_pesgo.Refresh();
		}

		public void ClearSpectrumDensityDots()
		{
			if (!CalvaTro.DataGlobals.ENABLE_SPECTRUM_DENSITY_DOTS)
			{
				return;
			}

			Annotations clsAnn = new Annotations(m_pesgo);
			clsAnn.SpectrumDensity_ClearDots();
		}

		/// <summary>
		/// Removes the frequencies from the graph
		/// </summary>
		public bool UpdateChart_RemoveChannelAssignments()
		{
			if (m_pesgo.IsDisposed)
			{
				return false;
			}

			if (TypeOfSpectrum != SpectrumType.WhiteSpectrum && TypeOfSpectrum != SpectrumType.IntermodTransmitters)
			{
				return false;
			}

			try
			{
				UpdateChart_HideTrace(m_pesgo.PeData.Points, (int)Subsets.GreenDashed, CalvaTro.DataGlobals.ScanBaselineValue_dBm);

				// The first 100 transmitter hotspots are hidden; any drawn beyond that remain
				// until UpdateChart_HidePreviousAnnotations runs.
				for (int iWhichTransmitter = 0; iWhichTransmitter < 100; iWhichTransmitter++)
				{
					Annotations clsAnn = new Annotations(m_pesgo);
					clsAnn.DrawTransmitterHotspot(iWhichTransmitter, 0, 0, false);
					UpdateTransmitterAnnotation(iWhichTransmitter, 0, 0, false);
				}
			}
			catch (Exception e)
			{
				string strMsg = e.Message;
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(strMsg);

				return false;
			}
			return true;
		}

		public void UpdateChart_HidePreviousAnnotations()
		{
			int iHotSpotStartAnnotIndex = 700;
			int iRadiusHotSpotGreenDot = 300;

			try
			{
				// At least m_MAX_TRANSMITTER_ANNOTATIONS markers are always cleared, even when
				// fewer were drawn before.
				int iHowManyToClear = (int)Math.Max((double)m_iCount_PreviousTransmitters, (double)m_MAX_TRANSMITTER_ANNOTATIONS);
				for (int i = 0; i < iHowManyToClear; i++)
				{
					UpdateTransmitterAnnotation(i, 0, 0, false);

					// Each transmitter uses two graph annotations from index 700 upward, as
					// written by UpdateChart_ChannelAssignments_FromFreqSet; a second slot from
					// index 300 upward is cleared alongside them.
					m_pesgo.PeAnnotation.Graph.X[iHotSpotStartAnnotIndex] = 0;
					m_pesgo.PeAnnotation.Graph.Y[iHotSpotStartAnnotIndex] = 0;
					m_pesgo.PeAnnotation.Graph.Type[iHotSpotStartAnnotIndex] = 0;
					m_pesgo.PeAnnotation.Graph.Color[iHotSpotStartAnnotIndex] = Color.Black;
					m_pesgo.PeAnnotation.Graph.Text[iHotSpotStartAnnotIndex] = "";
					m_pesgo.PeAnnotation.Graph.Y[iRadiusHotSpotGreenDot] = 0;
					m_pesgo.PeAnnotation.Graph.X[iRadiusHotSpotGreenDot] = 0;
					m_pesgo.PeAnnotation.Graph.Type[iRadiusHotSpotGreenDot] = 0;
					m_pesgo.PeAnnotation.Graph.Color[iRadiusHotSpotGreenDot] = Color.Black;
					m_pesgo.PeAnnotation.Graph.Text[iRadiusHotSpotGreenDot] = "";

					iHotSpotStartAnnotIndex++;
					m_pesgo.PeAnnotation.Graph.X[iHotSpotStartAnnotIndex] = 0;
					m_pesgo.PeAnnotation.Graph.Y[iHotSpotStartAnnotIndex] = 0;
					m_pesgo.PeAnnotation.Graph.Type[iHotSpotStartAnnotIndex] = 0;
					m_pesgo.PeAnnotation.Graph.Color[iHotSpotStartAnnotIndex] = Color.Black;
					m_pesgo.PeAnnotation.Graph.Text[iHotSpotStartAnnotIndex] = "";
					iHotSpotStartAnnotIndex++;
					iRadiusHotSpotGreenDot++;
				}
				m_iCount_PreviousTransmitters = 0;

				// Remove the signal threshold line
				m_pesgo.PeAnnotation.Line.YAxis[3] = 0;
				m_pesgo.PeAnnotation.Line.YAxisType[3] = LineAnnotationType.NotVisible;
				m_pesgo.PeAnnotation.Line.YAxisColor[3] = Color.Black;
				m_pesgo.PeAnnotation.Line.YAxisAxis[3] = 0;

				// Remove the Circle annotation
				m_pesgo.PeAnnotation.Graph.Y[4] = 0;
				m_pesgo.PeAnnotation.Graph.X[4] = 0;
				m_pesgo.PeAnnotation.Graph.Type[4] = 0;
				m_pesgo.PeAnnotation.Graph.Color[4] = Color.Black;
				m_pesgo.PeAnnotation.Graph.Text[4] = "";

				// Remove the text annotation at the bottom of unwanted circle
				m_pesgo.PeAnnotation.Graph.Y[5] = 0;
				m_pesgo.PeAnnotation.Graph.X[5] = 0;
				m_pesgo.PeAnnotation.Graph.Type[5] = 0;
				m_pesgo.PeAnnotation.Graph.Color[5] = Color.Black;
				m_pesgo.PeAnnotation.Graph.Text[5] = "";
			}
			catch (Exception e)
			{
				string strMsg = e.Message;
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(strMsg);
			}
		}

		/// <summary>
		/// Update the chart from a set frequencies 
		/// </summary>
		public bool UpdateChart_ChannelAssignments_FromFreqSet(ArrayList aoFreqSet)
		{
			try
			{
				if (m_pesgo.IsDisposed)
				{
					return false;
				}

				int NewFreqsCount = aoFreqSet.Count;
				// The count is recorded before the spectrum-type check, so it changes even when
				// this method returns false.
				m_iCount_PreviousTransmitters  = NewFreqsCount;
				Int64[] TransmitterFrequenciesHz = new Int64[NewFreqsCount];
				int iHotSpotStartAnnotIndex = 700;

				if (TypeOfSpectrum != SpectrumType.WhiteSpectrum && TypeOfSpectrum != SpectrumType.IntermodTransmitters)
				{
					return false;
				}

				int iCount = 0;
				foreach (CalvaTro.SmartFreq clsSF in aoFreqSet)
				{
					TransmitterFrequenciesHz[iCount++] = clsSF.m_i64FreqHz;
				}

				// Update the view
				Color PlotColor = System.Drawing.Color.White;

				// Each frequency takes two annotations: one at the bottom of the manual Y range
				// and one 5 dB below its top.
				for (int i = 0; i < NewFreqsCount; i++)
				{
					m_pesgo.PeAnnotation.Graph.X[iHotSpotStartAnnotIndex] = (float)TransmitterFrequenciesHz[i];
					m_pesgo.PeAnnotation.Graph.Y[iHotSpotStartAnnotIndex] = m_pesgo.PeGrid.Configure.ManualMinY;
					m_pesgo.PeAnnotation.Graph.Type[iHotSpotStartAnnotIndex] = 38;
					m_pesgo.PeAnnotation.Graph.Color[iHotSpotStartAnnotIndex] = PlotColor;
					m_pesgo.PeAnnotation.Graph.Text[iHotSpotStartAnnotIndex] = "";
					iHotSpotStartAnnotIndex++;

					m_pesgo.PeAnnotation.Graph.X[iHotSpotStartAnnotIndex] = (float)TransmitterFrequenciesHz[i];
					double y = m_pesgo.PeGrid.Configure.ManualMaxY - 5;
					// The upper marker is held at -98 dBm or above, so a very low manual maximum
					// does not push it further down.
					if (y < -98)
					{
						y = -98;
					}
					m_pesgo.PeAnnotation.Graph.Y[iHotSpotStartAnnotIndex] = y;
					m_pesgo.PeAnnotation.Graph.Type[iHotSpotStartAnnotIndex] = 45;
					m_pesgo.PeAnnotation.Graph.Color[iHotSpotStartAnnotIndex] = Color.Black;
					m_pesgo.PeAnnotation.Graph.Text[iHotSpotStartAnnotIndex] = "";
					iHotSpotStartAnnotIndex++;

					if (m_eSpectrumType == SpectrumType.IntermodTransmitters || m_eSpectrumType == SpectrumType.WhiteSpectrum)
					{
						UpdateTransmitterAnnotation(i, TransmitterFrequenciesHz[i], m_pesgo.PeGrid.Configure.ManualMaxY - 5, true);
					}
				}
			}
			catch (Exception e)
			{
				string strMsg = e.Message;
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(strMsg);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Updates the chart with the latest from the device
		/// </summary>
		/// <param name="iNBuckets">How many total data points</param>
		/// <param name="adScannedFrequencies">X coordinates</param>
		/// <param name="aiBestVals">Y Coordinates</param>
		public bool UpdateChart_Current(int iNBuckets, double[] adScannedFrequencies, int[] aiBestVals)
		{
			try
			{
				if (m_pesgo.IsDisposed)
				{
					return false;
				}

				if (TracesUseAutoScaling)
				{
					// Reset the baseline auto setting to allow new values to prevail
					pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
				}
				else
				{
					pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
				}

				// Clears any existing data in the current trace if it exists
				UpdateChart_HideTrace(iNBuckets, (int)Subsets.InSignalConnectedDots, CalvaTro.DataGlobals.ScanBaselineValue_dBm);

				for (int i = 0; i < iNBuckets; i++)
				{
					m_pesgo.PeData.X[(int)Subsets.InSignalConnectedDots, i] = (float)adScannedFrequencies[i];
					m_pesgo.PeData.Y[(int)Subsets.InSignalConnectedDots, i] = (float)aiBestVals[i];
				}
			}
			catch (Exception e)
			{
				string strMsg = e.Message;
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(strMsg);
				return false;
			}
			return true;
		}

		public bool UpdateChart_HideTrace(int iNBuckets, int iWhichSubset, float fBaseline_dBm)
		{
			try
			{
				// A change in bucket count rebuilds the whole chart before the subset is cleared,
				// so the loop runs over the new Points value.
				if (iNBuckets != m_pesgo.PeData.Points)
				{
					CreateChart_I(TypeOfSpectrum, true, iNBuckets);
				}

				// Clears any existing data in the current trace if it exists
				for (int i = 0; i < m_pesgo.PeData.Points; i++)
				{
					// An X value of -1 with Y at the baseline hides the point instead of removing
					// it.
					m_pesgo.PeData.X[iWhichSubset, i] = -1;
					m_pesgo.PeData.Y[iWhichSubset, i] = fBaseline_dBm;
				}
			}
			catch (Exception e)
			{
				string strMsg = e.Message;
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(strMsg);

				// Unlike the other update methods, this one throws on failure, so callers such as
				// UpdateChart_Current and UpdateChart_RemoveChannelAssignments report it by
				// catching it.
				throw new ArgumentException("*** ERROR: UpdateChart_HideTrace: Internal error");
			}
			return true;
		}

		/// <summary>
		/// Run after the trace updates
		/// </summary>
		public void RescaleYAxis()
		{
			float[] afYData_i = new float[(m_pesgo.PeData.Subsets * m_pesgo.PeData.Points)];
			float[] afXData_i = new float[(m_pesgo.PeData.Subsets * m_pesgo.PeData.Points)];

			for (int i = 0; i < m_pesgo.PeData.Subsets; i++)
			{
				for (int j = 0; j < m_pesgo.PeData.Points; j++)
				{
					// The names are crossed: afYData_i collects the X values and afXData_i the Y
					// values, and they are written to the X and Y buffers in that order below.
					afYData_i[(i * m_pesgo.PeData.Points) + j] = m_pesgo.PeData.X[i, j];
					afXData_i[(i * m_pesgo.PeData.Points) + j] = m_pesgo.PeData.Y[i, j];
				}

				// Only subset 1, the max-hold trace, is rewritten; every other subset keeps the
				// values copied above.
				for (int j = 0; j < m_pesgo.PeData.Points; j++)
				{
					switch (i)
					{
						// Max Hold
						case 1:
							break;
						default:
							continue;
					}

					if (!CalvaTro.DataGlobals.FULL_IsMaximaTraceVisible)
					{
						afYData_i[(i * m_pesgo.PeData.Points) + j] = -1;
						afXData_i[(i * m_pesgo.PeData.Points) + j] = CalvaTro.DataGlobals.ScanBaselineValue_dBm;
					}
					else
					{
						if (MyXData_Saved != null)
						{
							// MyXData_Saved is sized from an earlier Points value, so this index
							// assumes the chart has not grown since the last trace update.
							afYData_i[(i * m_pesgo.PeData.Points) + j] = (float)MyXData_Saved[(i * m_pesgo.PeData.Points) + j];
						}
						else
						{
							afYData_i[(i * m_pesgo.PeData.Points) + j] = -1;
						}
						afXData_i[(i * m_pesgo.PeData.Points) + j] = CalvaTro.DataGlobals.PeakHoldSignalStrengths[j];
					}
				}
			}

			if (TracesUseAutoScaling)
			{
				// Reset the baseline auto setting to allow new values to prevail
				pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
			}
			else
			{
				pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
			}

			// Plot it
			Gigasoft.ProEssentials.Api.PEvset(m_pesgo.PeSpecial.HObject, PEP_faCustomXBuffer, afYData_i, (m_pesgo.PeData.Subsets * m_pesgo.PeData.Points));
			Gigasoft.ProEssentials.Api.PEvset(m_pesgo.PeSpecial.HObject, PEP_faCustomYBuffer, afXData_i, (m_pesgo.PeData.Subsets * m_pesgo.PeData.Points));
		}

		public bool InitialReferenceTrace(Int64[] ai64ReferenceTraceFrequenciesHz, int[] aiReferenceTraceAmplitudes_dBm, int Count_DataPoints_ReferenceTrace)
		{
			try
			{
				if (Count_DataPoints_ReferenceTrace > 0)
				{
					var afYData_i = new float[Count_DataPoints_ReferenceTrace];
					var afXData_i = new float[Count_DataPoints_ReferenceTrace];
					float fValue = 0f;

					for (int i = 0; i < Count_DataPoints_ReferenceTrace; i++)
					{
						afYData_i[i] = ai64ReferenceTraceFrequenciesHz[i];
						afXData_i[i] = aiReferenceTraceAmplitudes_dBm[i];
					}
					// This writes the reference block after the three subset blocks of the chart's
					// bucket count.
					Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomXBuffer, (3 * m_pesgo.PeData.Points), Count_DataPoints_ReferenceTrace, afYData_i, ref fValue);
					Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomYBuffer, (3 * m_pesgo.PeData.Points), Count_DataPoints_ReferenceTrace, afXData_i, ref fValue);
				}
			}
			catch (Exception e)
			{
				string strMsg = e.Message;
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(strMsg);

				return false;
			}
			return true;
		}

		/// <summary>
		/// Hide the maxima trace when called
		/// </summary>
		/// <param name="bTrueFalse">true to hide the trace from the chart</param>
		public void HideMaximaTrace(bool bTrueFalse)
		{
			// Get our trace ready for update
			float fValue = 0f;
			// The chart must already match the bucket count, and the shared max-hold arrays must
			// hold at least this many entries.
			int iNBuckets = m_pesgo.PeData.Points;	// Warning - we EXPECT maxima trace data to be set for us already (or not) onENTRY

			// Nothing is available yet from the radio
			if (CalvaTro.DataGlobals.Count_UpdateTraces_WithReference < 1)
			{
				return;
			}

			// bTrueFalse = true to HIDE trace from chart
			float[] afYData_i = new float[iNBuckets];
			float[] afXData_i = new float[iNBuckets];

			for (int i = 0; i < iNBuckets; i++)
			{
				if (bTrueFalse == true)
				{
					afYData_i[i] = 0;
					afXData_i[i] = CalvaTro.DataGlobals.ScanBaselineValue_dBm;
				}
				else
				{
					afYData_i[i] = CalvaTro.DataGlobals.PeakHoldFreqsHZ[i];
					afXData_i[i] = CalvaTro.DataGlobals.PeakHoldSignalStrengths[i];
				}
			}

			// Offset 2 * iNBuckets selects the max-hold subset, the same block
			// UpdateTraces_WithReference writes.
			Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomXBuffer, (2 * iNBuckets), iNBuckets, afYData_i, ref fValue);
			Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomYBuffer, (2 * iNBuckets), iNBuckets, afXData_i, ref fValue);
		}

		public bool UpdateTraces_WithReference(int iNBuckets, double[] adCurrentFreqsHz, int[] aiCurrentVals, int[] aiMaxHoldVals, Int64[] ai64ReferenceTraceFrequenciesHz, int[] aiReferenceTraceAmplitudes_dBm, int Count_DataPoints_ReferenceTrace)
		{
			// Get our trace ready for update
			float fValue = 0f;

			try
			{
				if (m_pesgo.IsDisposed)
				{
					return false;
				}

				CalvaTro.DataGlobals.ResetRealTime();

				CalvaTro.DataGlobals.RealTimeSuggestedNBuckets = iNBuckets;

				// Max Hold Trace for UL DL chart
				double x_MH_offset = (adCurrentFreqsHz[iNBuckets - 1] - adCurrentFreqsHz[0]) / 500;

				m_pesgo.PeData.Subsets = 3;
				if (CalvaTro.DataGlobals.IsReferenceTraceVisible && Count_DataPoints_ReferenceTrace > 0)
				{
					++m_pesgo.PeData.Subsets;
				}

				// We will ALWAYS have 3, but maybe not a 4th for a reference trace
				m_pesgo.PeData.Points = (m_pesgo.PeData.Subsets * iNBuckets) + Count_DataPoints_ReferenceTrace;

				// Save the frequencies per trace we show
				MyXData_Saved = new float[m_pesgo.PeData.Points];

				// The work arrays must hold either the bucket count or the reference count,
				// whichever is larger, because the reference copy below can write up to
				// Count_DataPoints_ReferenceTrace values.
				int iMaxValue = Math.Max(iNBuckets, Count_DataPoints_ReferenceTrace);
				float[] afYData_i = new float[iMaxValue];
				float[] afXData_i = new float[iMaxValue];

				if (TracesUseAutoScaling)
				{
					// Reset the baseline auto setting to allow new values to prevail
					pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
				}
				else
				{
					pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
				}

				// A new acquisition session rebuilds the chart once for this bucket count and then
				// clears the flag so later updates keep the chart.
				if (NewDaqSession)
				{
					CreateChart_I(TypeOfSpectrum, true, iNBuckets);
					NewDaqSession = false;
				}

				// Dump all traces as we did not know if they were already "loaded" with the data from hardware or not (if not we don't really care)
				for (int i = 0; i < iNBuckets; i++)
				{
					afYData_i[i] = 0;
					afXData_i[i] = 0;
				}
				// The custom buffers are laid out subset after subset, so the offset of a subset's
				// block is its subset index times iNBuckets; this write zeroes the block at offset
				// iNBuckets.
				Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomXBuffer, iNBuckets, iNBuckets, afYData_i, ref fValue);
				Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomYBuffer, iNBuckets * 1, iNBuckets, afXData_i, ref fValue);

				if (CalvaTro.DataGlobals.ENABLE_SPECTRUM_DENSITY_DOTS)
				{
					Annotations clsAnn = new Annotations(m_pesgo);
					for (int iWhichPointOOB = 0; iWhichPointOOB < iNBuckets; iWhichPointOOB++)
					{
						clsAnn.SpectrumDensity_DrawDot(iWhichPointOOB, iNBuckets, adCurrentFreqsHz[iWhichPointOOB], aiCurrentVals[iWhichPointOOB]);
					}
				}

				// Current Trace 
				for (int i = 0; i < iNBuckets; i++)
				{
					afYData_i[i] = (float)adCurrentFreqsHz[i];
					afXData_i[i] = aiCurrentVals[i];
					MyXData_Saved[i] = (float)adCurrentFreqsHz[i];
					// The frequencies of the current trace are copied into the shared max-hold
					// frequencies, which HideMaximaTrace reads back when it shows the trace again.
					CalvaTro.DataGlobals.PeakHoldFreqsHZ[i] = (long)adCurrentFreqsHz[i];
				}
				Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomXBuffer, iNBuckets, iNBuckets, afYData_i, ref fValue);
				Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomYBuffer, iNBuckets * 1, iNBuckets, afXData_i, ref fValue);

				// 2nd Subset: Max Hold
				for (int i = 0; i < iNBuckets; i++)
				{
					MyXData_Saved[iNBuckets + i] = (float)(adCurrentFreqsHz[i] + x_MH_offset);
					if (!CalvaTro.DataGlobals.FULL_IsMaximaTraceVisible)
					{
						afYData_i[i] = 0;
						afXData_i[i] = CalvaTro.DataGlobals.ScanBaselineValue_dBm;
					}
					else
					{
						afYData_i[i] = (float)(adCurrentFreqsHz[i] + x_MH_offset);
						afXData_i[i] = aiMaxHoldVals[i];
					}
				}
				// The max-hold block starts at offset 2 * iNBuckets, which matches the start used
				// by HideMaximaTrace.
				Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomXBuffer, 2 * iNBuckets, iNBuckets, afYData_i, ref fValue);
				Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomYBuffer, 2 * iNBuckets * 1, iNBuckets, afXData_i, ref fValue);

				// Reference Trace
				if (CalvaTro.DataGlobals.IsReferenceTraceVisible && Count_DataPoints_ReferenceTrace > 0)
				{
					int iDataPoints = 0;

					// Check the values to see if we need to "bucket" the data down into bigger chunks
					if (Count_DataPoints_ReferenceTrace > iNBuckets)
					{
						int[] aiAmpVals_Returned = new int[iNBuckets];
						Int64[] ai64FreqVals_Returned = new Int64[iNBuckets];
						// These rounding results are not stored, so the calls do not change the
						// arrays passed to CondenseRawData.
						CalvaTro.Statistics.RoundDown(ai64ReferenceTraceFrequenciesHz[0], 25000);
						CalvaTro.Statistics.RoundUp(ai64ReferenceTraceFrequenciesHz[Count_DataPoints_ReferenceTrace - 1], 25000);

						// Get the condensed values; the condensed data was put into buckets what was more or less the high value for each bucket
						int iPointCountReceived = CalvaTro.Helpers.CondenseRawData(aiReferenceTraceAmplitudes_dBm,
																			ai64ReferenceTraceFrequenciesHz,
																			Count_DataPoints_ReferenceTrace,
																			ref aiAmpVals_Returned,
																			ref ai64FreqVals_Returned,
																			iNBuckets);
						iDataPoints = Math.Max(0, Math.Min(iPointCountReceived, iNBuckets));
						if (iDataPoints > 0)
						{
							// Change the working data
							for (int i = 0; i < iDataPoints; i++)
							{
								afYData_i[i] = ai64FreqVals_Returned[i];
								afXData_i[i] = aiAmpVals_Returned[i];
							}
						}
					}
					else
					{
						if (Count_DataPoints_ReferenceTrace == iNBuckets)
						{
							for (int i = 0; i < iNBuckets; i++)
							{
								afYData_i[i] = ai64ReferenceTraceFrequenciesHz[i];
								afXData_i[i] = aiReferenceTraceAmplitudes_dBm[i];
							}
							iDataPoints = Count_DataPoints_ReferenceTrace;
						}
						else
						{
							for (int i = 0; i < Count_DataPoints_ReferenceTrace; i++)
							{
								afYData_i[i] = ai64ReferenceTraceFrequenciesHz[i];
								afXData_i[i] = aiReferenceTraceAmplitudes_dBm[i];
							}
							iDataPoints = Count_DataPoints_ReferenceTrace;
						}
					}

					// The reference block starts at 3 * iNBuckets and holds iDataPoints values,
					// which never exceeds the length of the work arrays.
					Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomXBuffer, 3 * iNBuckets, iDataPoints, afYData_i, ref fValue);
					Api.PEvsetEx(m_pesgo.PeSpecial.HObject, PEP_faCustomYBuffer, 3 * iNBuckets * 1, iDataPoints, afXData_i, ref fValue);
				}

				return true;
			}
			catch (Exception e)
			{
				string strMsg = e.Message;
				CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
				CalvaTro.DataGlobals.DbgView_Exception(strMsg);
				return false;
			}
			finally
			{
				// The finally block always resets Points to iNBuckets, so the enlarged count set
				// above lasts only while the custom buffers are written, and the update counter
				// rises even when the method returns false.
				m_pesgo.PeData.Points = iNBuckets;
				CalvaTro.DataGlobals.Count_UpdateTraces_WithReference++;
			}
		}

		public void UpdateSubtractedBaselineAnnotation()
		{
			Annotations clsAnn = new Annotations(m_pesgo);
			clsAnn.DrawSubtractedBaseline();
		}

		public void UpdateWhitespaceThresholdAnnotation(bool bShow)
		{
			Annotations clsAnn = new Annotations(m_pesgo);
			clsAnn.DrawWhitespaceThreshold(bShow);
		}

		public void RemoveRegionOfInterest()
		{
			Annotations clsAnn = new Annotations(m_pesgo);
			clsAnn.DrawROI(m_pesgo, m_pesgo, false, "");
			RemoveRoiAnnotation = true;
		}

		public void UpdateTransmitterAnnotation(int iWhichTransmitter, double dXPos, double dYPos, bool bShow)
		{
			Annotations clsAnn = new Annotations(m_pesgo);
			clsAnn.DrawTransmitterHotspot(iWhichTransmitter, dXPos, dYPos, bShow);
		}

		public void UpdateWhiteSpaceSpans(ArrayList arrWhiteSpaceRegions)
		{
			Annotations clsAnn = new Annotations(m_pesgo);
			switch (TypeOfSpectrum)
			{
				case SpectrumType.FullSpectrum:
				case SpectrumType.WhiteSpectrum:
					clsAnn.DrawWhiteSpaceSpans(arrWhiteSpaceRegions, true);
					break;
			}
		}

		public void UpdateChart_LockoutRegions(bool bShow)
		{
			Annotations clsAnn = new Annotations(m_pesgo);
			// The bShow argument is ignored; the lockout regions are always drawn.
			clsAnn.DrawLockoutRegions(true);
			CalvaTro.DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);
		}

		private void CreateChart_I(SpectrumType eSpectrumType, bool bIsNewDaqSession, int iNBuckets)
		{
			CreateChart(eSpectrumType, iNBuckets);
		}

		public void CreateChart(SpectrumType eSpectrumType, int iNBuckets)
		{
			ThisChart = this;

			// We are changing the number of results shown in the chart
			NDataPoints = iNBuckets;
			base.CreateChart(eSpectrumType);

			// This app gets the separate normalised-data layout and skips every spectrum setting
			// below.
			if ((int)CalvaTro.DataGlobals.ThisApp == (int)CalvaTro.WhichAppIsRunning.RFX_APP_851_FX2)
			{
				CreateFxChart(iNBuckets);
				return;
			}

			// Markers from an earlier scan are cleared before the axes are rebuilt.
			if (eSpectrumType == SpectrumType.WhiteSpectrum || eSpectrumType == SpectrumType.IntermodTransmitters)
			{
				UpdateChart_RemoveChannelAssignments();
				UpdateChart_HidePreviousAnnotations();
			}

			Annotations clsAnn = new Annotations(m_pesgo);
			clsAnn.DrawWhiteSpaceSpans(null, false);
			switch (eSpectrumType)
			{
				case SpectrumType.FullSpectrum:
				case SpectrumType.WhiteSpectrum:
				case SpectrumType.IntermodTransmitters:
					// Create a default static scaling mode.
					pecommon.SetXScalingMode(ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_StartFrequency,
																		CalvaTro.DataGlobals.SpectrumTrace_EndFrequency);
					break;

				case SpectrumType.RoiSpectrum:
					pecommon.SetXScalingMode(ManualScaleControl.MinMax, CalvaTro.DataGlobals.SpectrumTrace_RoiStartFrequency,
																		CalvaTro.DataGlobals.SpectrumTrace_RoiEndFrequency);
					break;
			}

			// Create a default static scaling mode.
			pecommon.SetYScalingMode(ManualScaleControl.MinMax, -118, -30);

			// Update the chart and then allow things to start flowing after we have satisfied the creation
			CalvaTro.DataGlobals.OurMainUiContext.Post(UpdateGui.FastRedrawEx_Pesgo, m_pesgo);

			if (TracesUseAutoScaling)
			{
				// Reset the Y-Coordinate to our default
				pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
			}
			else
			{
				// Reset the Y-Coordinate to our default
				pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
			}

			switch (eSpectrumType)
			{
				case SpectrumType.IntermodTransmitters:
					// Subsets 0 and 1 are each placed on their own axis, and the two axes are
					// overlapped; axis 1 shows a fixed 0..100 range.
					m_pesgo.PeGrid.MultiAxesSubsets[0] = 1;
					m_pesgo.PeGrid.MultiAxesSubsets[1] = 1;
					m_pesgo.PeGrid.OverlapMultiAxes[0] = 2;

					m_pesgo.PeGrid.WorkingAxis = 0;
					pecommon.SetYScalingMode(ManualScaleControl.MinMax, -118, -30);

					m_pesgo.PeGrid.WorkingAxis = 1;
					pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0, 100);
					m_pesgo.PeGrid.Option.ShowYAxis = ShowAxis.BothWithTitle;
					m_pesgo.PeGrid.WorkingAxis = 0;

					// Different scatter plot shape for spectrum (spikes) vs. other graphs (dots)
					m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
					m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.PointsPlusLine;
					m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
					break;

				case SpectrumType.WhiteSpectrum:
					m_pesgo.PeGrid.MultiAxesSubsets[0] = 1;
					m_pesgo.PeGrid.MultiAxesSubsets[1] = 1;
					m_pesgo.PeGrid.OverlapMultiAxes[0] = 2;

					m_pesgo.PeGrid.WorkingAxis = 0;
					if (TracesUseAutoScaling)
					{
						pecommon.SetYScalingMode(ManualScaleControl.None, MinYCoordinate, MaxYCoordinate);
					}
					else
					{
						pecommon.SetYScalingMode(ManualScaleControl.MinMax, MinYCoordinate, MaxYCoordinate);
					}

					m_pesgo.PeGrid.WorkingAxis = 1;
					pecommon.SetYScalingMode(ManualScaleControl.MinMax, 0, 100);
					m_pesgo.PeGrid.Option.ShowYAxis = ShowAxis.BothWithTitle;
					m_pesgo.PeGrid.WorkingAxis = 0;

					// Different scatter plot shape for spectrum (spikes) vs. other graphs (dots)
					m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
					m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.PointsPlusLine;
					m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
					break;

				case SpectrumType.RoiSpectrum:
				case SpectrumType.MonitoredFrequencies:
					m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
					m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Line;
					m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
					m_pesgo.PePlot.Methods[3] = SGraphPlottingMethods.Line;
					break;

				default:
					m_pesgo.PePlot.Methods[0] = SGraphPlottingMethods.Line;
					m_pesgo.PePlot.Methods[1] = SGraphPlottingMethods.Line;
					m_pesgo.PePlot.Methods[2] = SGraphPlottingMethods.Line;
					break;
			}

			// When in the Disabled mode, the legend contracts to only show the main series
			m_pesgo.PeLegend.SubsetLineTypes[(int)Subsets.InSignalConnectedDots] = LineType.Solid4Width2;
			m_pesgo.PeLegend.SubsetLineTypes[(int)Subsets.GreenDashed] = LineType.Solid4Width2;
			m_pesgo.PeLegend.SubsetLineTypes[(int)Subsets.RedTriangles] = LineType.Solid4Width2;
			m_pesgo.PeLegend.SubsetLineTypes[(int)Subsets.BlueBar] = LineType.Solid4Width2;

			// Map out what we show on the chart with the legend
			string strValue = "";

			switch (eSpectrumType)
			{
				case SpectrumType.FullSpectrum:
				case SpectrumType.WhiteSpectrum:
				case SpectrumType.IntermodTransmitters:
					// The frequencies are in Hz and are shown in MHz with at most one decimal,
					// e.g. 470000000 becomes "470 MHz"; "||" separates the start and stop labels.
					strValue = "Start: " + string.Format("{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_StartFrequency / 1000000.0) + "||" + "Stop: " + string.Format("{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_EndFrequency / 1000000.0);
					break;

				case SpectrumType.RoiSpectrum:
					strValue = "Start: " + string.Format("{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_RoiStartFrequency / 1000000.0) + "||" + "Stop: " + string.Format("{0:#.#} MHz", CalvaTro.DataGlobals.SpectrumTrace_RoiEndFrequency / 1000000.0);
					break;

				default:
					strValue = "||";
					break;
			}

			m_pesgo.PeString.MultiBottomTitles[0] = strValue;
			m_pesgo.PeString.MultiBottomTitles[1] = " ";

			m_pesgo.PeGrid.WorkingAxis = 0;
			m_pesgo.PeGrid.Option.CustomGridNumbersY = true;
			m_pesgo.PeGrid.Option.CustomGridNumbersX = true;
			pecommon.SetCursorPrompting(false, CursorPromptLocation.NotShown);

			// Super critical to disable the zooming mechanism otherwise we will have to handle resetting/forwarding all the annotations
			// (which we really don't want to do becuase that will clutter our code considerably)
			switch (eSpectrumType)
			{
				case SpectrumType.WhiteSpectrum:
				case SpectrumType.IntermodTransmitters:
					pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
					break;
			}
			switch (CalvaTro.DataGlobals.ThisApp)
			{
				case CalvaTro.WhichAppIsRunning.RFX_APP_005:
				case CalvaTro.WhichAppIsRunning.WSM_CONFIG_6GHZ:
				case CalvaTro.WhichAppIsRunning.WIFI_ANALYZER_24GHZ:
					pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
					break;
			}

			// The only time to show the annotations is when there is an ROI active or an intermod analysis scan is on.
			switch (eSpectrumType)
			{
				case SpectrumType.WhiteSpectrum:
				case SpectrumType.IntermodTransmitters:
				case SpectrumType.RoiSpectrum:
				case SpectrumType.MonitoredFrequencies:
					m_pesgo.PeAnnotation.Table.Working = 0;
					m_pesgo.PeAnnotation.Table.Rows = 1;
					m_pesgo.PeAnnotation.Table.Columns = 6;
					m_pesgo.PeAnnotation.Table.Type[0, 0] = LegendAnnotationType.RightBottomPercentage;
					m_pesgo.PeAnnotation.Table.Color[0, 0] = Color.FromArgb(0x49, 0x58, 0x6c);
					m_pesgo.PeAnnotation.Table.Text[0, 1] = "";

					m_pesgo.PeAnnotation.Table.ColumnWidth[0] = 0;
					m_pesgo.PeAnnotation.Table.ColumnWidth[1] = 25;

					m_pesgo.PeAnnotation.Table.Show = true;
					m_pesgo.PeAnnotation.Table.Location = SGraphTALocation.CenterBottom;
					m_pesgo.PeAnnotation.Table.AxisLocation = SGraphTAAxisLocation.LeftAxis;
					m_pesgo.PeAnnotation.Table.BackColor = Color.FromArgb(0x49, 0x58, 0x6c);
					m_pesgo.PeAnnotation.Table.Border = TABorder.Solid;
					break;

				default:
					break;
			}

			switch (CalvaTro.DataGlobals.ThisApp)
			{
				case CalvaTro.WhichAppIsRunning.WIFI_ANALYZER_24GHZ:
					// Lines marking common wifi channel boundaries
					clsAnn.DrawChannelLines(AnnotationId.WifiChannelLines_Base, Color.FromArgb(0xFF, 0xFF, 0xFF), 38, true, 1.0f);
					break;
			}
		}
	}
}
