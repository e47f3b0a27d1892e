/*
 * Places, moves and hides annotations on ProEssentials chart controls, either a Pesgo or a Pego,
 * depending on which constructor built the instance. The drawing methods write straight into the
 * control's annotation arrays at fixed index blocks. These blocks include 0 to 5 for baseline and
 * threshold lines, 11 to 13 for the region of interest, 21 to 23 for the alert threshold, 100
 * upward for white-space spans, 300 upward for transmitter hotspots, 500 upward for hotspot and
 * max-hold markers, 700 upward for bar labels, 1000 and 1100 upward for lockout ranges, and 2000
 * upward for density dots. Hiding rewrites a slot with type 0 and empty text rather than removing
 * it. After writing, a method either calls Refresh at once, posts a redraw to the main UI
 * synchronization context, or leaves the repaint to its caller.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using System.ComponentModel;

using CalvaTro;

namespace RaldaVan
{
    /// <summary>
    /// Methods that touch m_pesgo need an instance built with the Pesgo constructor, and those that
    /// touch m_pego need one built with the Pego constructor.
    /// </summary>
    public  class Annotations
    {
        /// <summary>
        /// Set only by the constructors, so exactly one of m_pesgo and m_pego is non-null for the
        /// life of the instance.
        /// </summary>
        private Pesgo m_pesgo;
        private Pego m_pego;
        /// <summary>
        /// Number of start/end pairs DrawLockoutRegions resets from index 1000; each pair takes two
        /// consecutive annotation slots.
        /// </summary>
        const int MAX_LOCKOUT_RANGES = 100;
        /// <summary>
        /// Number of start/end pairs DrawLockoutRegions resets from index 1100 for DTV channels,
        /// again two slots per pair.
        /// </summary>
        const int MAX_DTV_CHANNELS = 100;
        /// <summary>
        /// Size of the rotating hotspot block from index 500. The wrap checks compare against 500 +
        /// this - 1, so with 100 the ids handed out run from 500 to 598. RemoveAllHotspotMarkers
        /// clears that same span.
        /// </summary>
        int m_iMaxHotspotMarkers = 100;
		/// <summary>
		/// Same pattern for bar labels from index 700: with 100 the ids used are 700 to 798.
		/// </summary>
		int m_iMaxBarAnnotations = 100;
        /// <summary>
        /// Binds this instance to a Pesgo; m_pego stays null, so Pego-only methods such as
        /// DrawHotspotText cannot be used on it.
        /// </summary>
        public Annotations(Pesgo pesgo)
        {
            m_pesgo = pesgo;
            m_pego = null;
        }

        /// <summary>
        /// Binds this instance to a Pego; m_pesgo stays null, so methods that read m_pesgo,
        /// including ComputeMinMaxY_I and the channel drawing, cannot be used on it.
        /// </summary>
        public Annotations(Pego pego)
        {
            m_pesgo = null;
            m_pego = pego;
        }
        /// <summary>
        /// Draws line annotation 0 at DataGlobals.BaselineThreshold with a label. It also places
        /// graph annotations 1 and 2 on the same Y, each inset 1.5 percent of the manual X range
        /// from its edge. Requires the Pesgo constructor. The repaint is a direct Refresh call, so
        /// it happens on the calling thread instead of through the posted redraw most other methods
        /// use.
        /// </summary>
        public void DrawSubtractedBaseline()
        {
            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeFont.LineAnnotationTextSize = 110;
            m_pesgo.PeAnnotation.Line.YAxis[0] = DataGlobals.BaselineThreshold;
            m_pesgo.PeAnnotation.Line.YAxisType[0] = LineAnnotationType.ThinSolid;
			m_pesgo.PeAnnotation.Line.YAxisColor[0] = System.Drawing.Color.FromArgb(198,0,0); ;
            // The leading spaces are part of the label string; the other line labels in this class
            // use the same padding.
            m_pesgo.PeAnnotation.Line.YAxisText[0] =  "               Subtracted Baseline";
            m_pesgo.PeAnnotation.Line.YAxisAxis[0] = 0;

            m_pesgo.PeAnnotation.Graph.Y[1] = DataGlobals.BaselineThreshold;
            // Inset of 1.5 percent of the manual X span from the left edge. With ManualMinX
            // 2,400,000,000 and ManualMaxX 2,500,000,000 the span is 100,000,000 and the inset
            // 1,500,000, so X[1] is 2,401,500,000.
            m_pesgo.PeAnnotation.Graph.X[1] = m_pesgo.PeGrid.Configure.ManualMinX + 0.015 * ((double)(m_pesgo.PeGrid.Configure.ManualMaxX) - m_pesgo.PeGrid.Configure.ManualMinX)  ;
            m_pesgo.PeAnnotation.Graph.Type[1] = 20;
            m_pesgo.PeAnnotation.Graph.Color[1] = System.Drawing.Color.FromArgb(198, 0, 0); ;
            m_pesgo.PeAnnotation.Graph.Text[1] =  "";

            m_pesgo.PeAnnotation.Graph.Y[2] = DataGlobals.BaselineThreshold;
            // Mirror of the left marker: with the same range, X[2] is 2,500,000,000 - 1,500,000 =
            // 2,498,500,000.
            m_pesgo.PeAnnotation.Graph.X[2] = m_pesgo.PeGrid.Configure.ManualMaxX - 0.015 * ((double)(m_pesgo.PeGrid.Configure.ManualMaxX) - m_pesgo.PeGrid.Configure.ManualMinX)  ;
            m_pesgo.PeAnnotation.Graph.Type[2] = 20;
			m_pesgo.PeAnnotation.Graph.Color[2] = System.Drawing.Color.FromArgb(198, 0, 0); ;

            if (m_pesgo != null)
            {
                m_pesgo.Refresh();
            }

            if (m_pego != null)
            {
                m_pego.Refresh();
            }
        }
        /// <summary>
        /// Shows or hides the threshold at DataGlobals.WhiteSpaceThreshold using line index 3 and
        /// graph slots 4 and 5, the same layout as the baseline on the next indices. The line's
        /// color and label depend on DataGlobals.ThisApp. Requires the Pesgo constructor.
        /// </summary>
        public void DrawWhitespaceThreshold(bool bShow)
        {
            m_pesgo.PeAnnotation.Show = true;
            if (!bShow)
            {
                // Hiding parks all three slots at Y -150 with no line type, white color and empty
                // text; the graph slots get X 0 and 1.
                m_pesgo.PeAnnotation.Line.YAxis[3] = -150;
                m_pesgo.PeAnnotation.Line.YAxisType[3] = LineAnnotationType.None;
                m_pesgo.PeAnnotation.Line.YAxisColor[3] =  System.Drawing.Color.FromArgb(255, 255, 255); ;
                m_pesgo.PeAnnotation.Line.YAxisText[3] =  "";
                m_pesgo.PeAnnotation.Line.YAxisAxis[3] = 0;

                m_pesgo.PeAnnotation.Graph.Y[4] = -150;
                m_pesgo.PeAnnotation.Graph.X[4] = 0;
                m_pesgo.PeAnnotation.Graph.Type[4] = 0;
				m_pesgo.PeAnnotation.Graph.Color[4] =  System.Drawing.Color.FromArgb(255, 255, 255); ;
                m_pesgo.PeAnnotation.Graph.Text[4] =  "";

                m_pesgo.PeAnnotation.Graph.Y[5] = -150;
                m_pesgo.PeAnnotation.Graph.X[5] = 1;
                m_pesgo.PeAnnotation.Graph.Type[5] = 0;
                m_pesgo.PeAnnotation.Graph.Color[5] = System.Drawing.Color.FromArgb(255, 255, 255); ;
                m_pesgo.PeAnnotation.Graph.Text[5] =  "";
                // Returns before the Refresh at the end, so the hidden state appears only when
                // other code next redraws the chart.
                return;
            }
            else
            {
                m_pesgo.PeFont.LineAnnotationTextSize = 110;

                m_pesgo.PeAnnotation.Line.YAxis[3] = DataGlobals.WhiteSpaceThreshold;
                m_pesgo.PeAnnotation.Line.YAxisType[3] = LineAnnotationType.ThinSolid;
                switch (DataGlobals.ThisApp)
                {
                    case WhichAppIsRunning.WifiSleuth:
						m_pesgo.PeAnnotation.Line.YAxisColor[3] = System.Drawing.Color.FromArgb(255, 255, 255);
                        m_pesgo.PeAnnotation.Line.YAxisText[3] = "               Threshold Trace";
                        break;
                    case WhichAppIsRunning.SPR:
                        m_pesgo.PeAnnotation.Line.YAxisColor[3] = System.Drawing.Color.FromArgb(255, 255, 0);
                        m_pesgo.PeAnnotation.Line.YAxisText[3] = "               Threshold Trace";
                        break;
                    case WhichAppIsRunning.Monitor:
                        break;
					default:
						m_pesgo.PeAnnotation.Line.YAxisColor[3] = System.Drawing.Color.FromArgb(255, 255, 255);
						m_pesgo.PeAnnotation.Line.YAxisText[3] = "               White Space Threshold";
						break;
                }
                m_pesgo.PeAnnotation.Line.YAxisAxis[3] = 0;

                m_pesgo.PeAnnotation.Graph.Y[4] = DataGlobals.WhiteSpaceThreshold;
                m_pesgo.PeAnnotation.Graph.X[4] = m_pesgo.PeGrid.Configure.ManualMinX + 0.015 * ((double)(m_pesgo.PeGrid.Configure.ManualMaxX) - m_pesgo.PeGrid.Configure.ManualMinX);
                // Unlike the baseline's end markers, slots 4 and 5 use type 0 in both branches;
                // only the line annotation's type differs between showing and hiding.
                m_pesgo.PeAnnotation.Graph.Type[4] = 0;
				m_pesgo.PeAnnotation.Graph.Color[4] = System.Drawing.Color.FromArgb(255, 255, 255); ;
                m_pesgo.PeAnnotation.Graph.Text[4] =  "";

                m_pesgo.PeAnnotation.Graph.Y[5] = DataGlobals.WhiteSpaceThreshold;
                m_pesgo.PeAnnotation.Graph.X[5] = m_pesgo.PeGrid.Configure.ManualMaxX - 0.015 * ((double)(m_pesgo.PeGrid.Configure.ManualMaxX) - m_pesgo.PeGrid.Configure.ManualMinX);
                m_pesgo.PeAnnotation.Graph.Type[5] = 0;
				m_pesgo.PeAnnotation.Graph.Color[5] = System.Drawing.Color.FromArgb(255, 255, 255); ;
                m_pesgo.PeAnnotation.Graph.Text[5] =  "";

            }
            if (m_pesgo != null)
            {
                m_pesgo.Refresh();
            }
        }

        public void DrawAlertThresholdForMonitoredFrequencies(int iThresholdValue)
        {
            m_pego.PeAnnotation.Show = true;
            m_pego.PeFont.LineAnnotationTextSize = 110;

            m_pego.PeAnnotation.Line.YAxis[21] = iThresholdValue;
            m_pego.PeAnnotation.Line.YAxisType[21] = LineAnnotationType.ThinSolid;
            m_pego.PeAnnotation.Line.YAxisColor[21] = System.Drawing.Color.FromArgb(255, 0, 0); ;
            m_pego.PeAnnotation.Line.YAxisText[21] =  "               Alert Threshold";
            m_pego.PeAnnotation.Line.YAxisAxis[21] = 0;

            m_pego.PeAnnotation.Graph.Y[22] = iThresholdValue;
            m_pego.PeAnnotation.Graph.X[22] = 1;
            m_pego.PeAnnotation.Graph.Type[22] = 0;
            m_pego.PeAnnotation.Graph.Color[22] = System.Drawing.Color.FromArgb(255, 0, 0); ;
            m_pego.PeAnnotation.Graph.Text[22] =  "";

            m_pego.PeAnnotation.Graph.Y[23] = iThresholdValue;
            m_pego.PeAnnotation.Graph.X[23] = 10;
            m_pego.PeAnnotation.Graph.Type[23] = 0;
            m_pego.PeAnnotation.Graph.Color[23] = System.Drawing.Color.FromArgb(255, 0, 0);
            m_pego.PeAnnotation.Graph.Text[23] =  "";

            if (m_pego != null)
            {
                DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pego), m_pego);
            }
        }
        /// <summary>
        /// Undoes DrawAlertThresholdForMonitoredFrequencies on the same slots 21 to 23: the line
        /// type becomes None, and the graph slots return to 0 with empty text. Show is still set
        /// true; hiding relies only on the slot values.
        /// </summary>
        public void HideAlertThresholdForMonitoredFrequencies()
        {
            m_pego.PeAnnotation.Show = true;
            m_pego.PeFont.LineAnnotationTextSize = 110;

            m_pego.PeAnnotation.Line.YAxis[21] = 0;
            m_pego.PeAnnotation.Line.YAxisType[21] = LineAnnotationType.None;
            m_pego.PeAnnotation.Line.YAxisColor[21] = System.Drawing.Color.FromArgb(255, 0, 0);
            m_pego.PeAnnotation.Line.YAxisText[21] =  "";
            m_pego.PeAnnotation.Line.YAxisAxis[21] = 0;

            m_pego.PeAnnotation.Graph.Y[22] = 0;
            m_pego.PeAnnotation.Graph.X[22] = 0;
            m_pego.PeAnnotation.Graph.Type[22] = 0;
            m_pego.PeAnnotation.Graph.Color[22] = System.Drawing.Color.FromArgb(255, 0, 0);
            m_pego.PeAnnotation.Graph.Text[22] =  "";

            m_pego.PeAnnotation.Graph.Y[23] = 0;
            m_pego.PeAnnotation.Graph.X[23] = 0;
            m_pego.PeAnnotation.Graph.Type[23] = 0;
            m_pego.PeAnnotation.Graph.Color[23] = System.Drawing.Color.FromArgb(255, 0, 0);
            m_pego.PeAnnotation.Graph.Text[23] = "";

            if (m_pego != null)
            {
                DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pego), m_pego);
            }
        }
        /// <summary>
        /// Lets callers name the first slot with an AnnotationId; the enum value is cast to int,
        /// and the int overload does all the work.
        /// </summary>
        public void DrawChannelLines(AnnotationId eBeginAnnotationId, System.Drawing.Color oColor, int iLineThickness, bool bShow, float fVerticalScaleFactor)
        {
            int iBeginAnnotationId = (int)eBeginAnnotationId;
            DrawChannelLines(iBeginAnnotationId, oColor, iLineThickness, bShow, fVerticalScaleFactor);
        }

        /// <summary>
        /// Fills fMinYVal and fMaxYVal from the Pesgo's Y scaling, then multiplies only the maximum
        /// by fVerticalScaleFactor. Manual Max mode takes the manual max and leaves the min at 1.
        /// MinMax takes both manual values. Any other mode scans for the largest Y starting from 0.
        /// Example: MinMax with ManualMinY -120, ManualMaxY -20 and factor 0.5 gives min -120 and
        /// max -10.
        /// </summary>
        private void ComputeMinMaxY_I(ref float fMinYVal, ref float fMaxYVal, float fVerticalScaleFactor)
        {
            // The incoming ref values are overwritten here, so the values callers initialise them
            // with have no effect.
            fMaxYVal = 0;
            fMinYVal = 1;

            if (m_pesgo.PeGrid.Configure.ManualScaleControlY == ManualScaleControl.Max)
            {
                fMaxYVal = (float)(m_pesgo.PeGrid.Configure.ManualMaxY);
            }
            else if (m_pesgo.PeGrid.Configure.ManualScaleControlY == ManualScaleControl.MinMax)
            {
                fMinYVal = (float)(m_pesgo.PeGrid.Configure.ManualMinY);
                fMaxYVal = (float)(m_pesgo.PeGrid.Configure.ManualMaxY);
            }
            else
            {
                // Scans every subset and point for the maximum only, so all-negative data leaves
                // the maximum at 0 and the minimum stays 1 in this mode.
                for(int iSubset = 0; iSubset < m_pesgo.PeData.Subsets; iSubset++)
                {
                    for(int iPoint = 0; iPoint < m_pesgo.PeData.Points; iPoint++)
                    {
                        if (m_pesgo.PeData.Y[iSubset, iPoint] > fMaxYVal)
                        {
                            fMaxYVal = (float)(m_pesgo.PeData.Y[iSubset, iPoint]);
                        }
                    }
                }
            }
            fMaxYVal = fMaxYVal * fVerticalScaleFactor;
        }

        /// <summary>
        /// Lays out Wi-Fi channel bars from graph slot iBeginAnnotationId, five consecutive slots
        /// per channel: left end marker, line start, line end, right end marker and a centered
        /// label. The bars sit in the Y band from ComputeMinMaxY_I, staggered over five heights.
        /// The switch on iChannel handles indices 0 to 13; if the loop reaches index 14 it returns,
        /// which also skips the posted redraw. With bShow false the same slots get type 0 and empty
        /// text.
        /// </summary>
        public void DrawChannelLines(int iBeginAnnotationId, System.Drawing.Color oColor, int iLineThickness, bool bShow, float fVerticalScaleFactor)
        {

            int iAnnotation = 0;
            string strText = "";
            float fMinYVal = 1;
            float fMaxYVal = 0;
            ComputeMinMaxY_I(ref fMinYVal, ref fMaxYVal, fVerticalScaleFactor);
            // The Y range is split into 11 sections for the bar heights. With min -120 and max -20
            // a section is about 9.09, so channel index 0 sits at -120 + 3.5 * 9.09 = -88.2 and
            // index 4 at -120 + 1.5 * 9.09 = -106.4.
            float fSection = (float)(fMaxYVal - fMinYVal) / 11;
            
            float fChannelCenterFreq = 0;
            float fChannelStartFreq = 0;
            float fChannelEndFreq = 0;
            float fChannelY = 0;
            float fChannelTextY = 0;
            float fChannelTextX = 0;

            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeAnnotation.Graph.TextSize = 100;

            iAnnotation = iBeginAnnotationId;
            float fChannelWidth = 0;
            float fChannelHeight = 0;

            // Slots grow by five per channel, so 14 channels starting at slot s occupy s to s +
            // 69, and the caller must leave that span free.
            for (int iChannel = 0; iChannel < IsmBand.COUNT_WIFICHANNELS_24X_5X; iChannel++)
            {
                switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        // 2.4 GHz bars start 5 MHz apart and are 22 MHz wide; channel index 2
                        // spans 2,411,000,000 to 2,433,000,000 Hz. fChannelCenterFreq holds the
                        // bar's lower edge here, not its middle.
                        float f2_4_Ghz_fBaseMHz = 2401000000;    // 2401 MHz
                        fChannelWidth = 22000000;                 // 22 MHz
                        fChannelHeight = 5000000;                // 5 Mhz
                        fChannelCenterFreq = f2_4_Ghz_fBaseMHz + iChannel * fChannelHeight;
                        fChannelStartFreq = fChannelCenterFreq;
                        fChannelEndFreq = fChannelCenterFreq + fChannelWidth;
                        // The first bar's left edge moves in by a twentieth of its width, 1.1 MHz,
                        // so channel index 0 starts at 2,402,100,000 Hz.
                        if (iChannel == 0)
                        {
                            fChannelStartFreq = fChannelStartFreq + fChannelWidth / 20;
                        }
                        break;
                    case IsmMode.ISM_5X:
                        // 5 GHz bars take their lower edge from IsmBand.ChannelStartFreqHZ for the
                        // table entry and are a fixed 20 MHz wide; the first one is also moved in
                        // by a twentieth, 1 MHz.
                        float f5_Ghz_fStartFreq = CalvaTro.IsmBand.ChannelStartFreqHZ(CalvaTro.IsmBand.AvailableChannels5X[iChannel]);
                        
                        fChannelWidth = 20000000;                 // 20 MHz
                        fChannelHeight = 20000000;                // 20 Mhz
                        fChannelCenterFreq = f5_Ghz_fStartFreq;
                        fChannelStartFreq = fChannelCenterFreq;
                        fChannelEndFreq = fChannelCenterFreq + fChannelWidth;
                        if (iChannel == 0)
                        {
                            fChannelStartFreq = fChannelStartFreq + fChannelWidth/20;
                        }
                        break;
                }

                // Heights cycle every five channels at 3.5, 3.0, 2.5, 2.0 and 1.5 sections above
                // the minimum, so 2.4 GHz bars that overlap in frequency are drawn at different
                // heights.
                switch (iChannel)
                {
                    case 0:
                    case 5:
                    case 10:
                        fChannelY = fMinYVal + 3.5f * fSection;
                        break;
                    case 1:
                    case 6:
                    case 11:
                        fChannelY = fMinYVal + 3.0f * fSection;
                        break;
                    case 2:
                    case 7:
                    case 12:
                        fChannelY = fMinYVal + 2.5f * fSection;
                        break;
                    case 3:
                    case 8:
                    case 13:
                        fChannelY = fMinYVal + 2.0f * fSection;
                        break;
                    case 4:
                    case 9:
                        fChannelY = fMinYVal + 1.5f * fSection;
                        break;
                    default:
                        return;
                }

                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = fChannelStartFreq;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fChannelY;
                // End markers are drawn only in the 2.4 GHz mode; in 5 GHz mode both marker slots
                // get type 0 and only the line between them is given a visible type.
                if (CalvaTro.IsmBand.Instance.CurrentIsmMode == IsmMode.ISM_24X)
                {
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = bShow == true ? 98 : 0;
                }
                else
                {
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                }
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = oColor;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                iAnnotation = iAnnotation + 1;
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = fChannelStartFreq;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fChannelY;
                // The caller's line thickness value goes straight into the annotation type of the
                // line's start point.
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = bShow == true ? (int)iLineThickness : 0;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] =  oColor;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                iAnnotation = iAnnotation + 1;
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = fChannelEndFreq;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fChannelY;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = bShow == true ? 45 : 0;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = oColor;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                iAnnotation = iAnnotation + 1;
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = fChannelEndFreq;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fChannelY;
                if (CalvaTro.IsmBand.Instance.CurrentIsmMode == IsmMode.ISM_24X)
                {
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = bShow == true ? 94 : 0;
                }
                else
                {
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                }
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = oColor;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                iAnnotation = iAnnotation + 1;
                // The label sits at the bar's midpoint and one fiftieth of the Y span above it,
                // which is 2 units for a span of 100.
                fChannelTextX = fChannelStartFreq + (fChannelEndFreq - fChannelStartFreq) / 2;
                fChannelTextY = fChannelY + (fMaxYVal - fMinYVal) / 50;
                switch (CalvaTro.IsmBand.Instance.CurrentIsmMode)
                {
                    case IsmMode.ISM_24X:
                        // Channel numbers come from the available-channel table for the current
                        // mode, indexed by the loop counter, so that table must have at least as
                        // many entries as the loop runs.
                        strText = "Ch " + CalvaTro.IsmBand.AvailableChannels24X[iChannel].ToString();
                        break;
                    case IsmMode.ISM_5X:
                        strText = "Ch " + CalvaTro.IsmBand.AvailableChannels5X[iChannel].ToString();
                        break;
                }

                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = fChannelTextX;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fChannelTextY;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = oColor;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] = bShow == true ? strText : "";

                iAnnotation = iAnnotation + 1;
            }
            if (m_pesgo != null)
            {
                // The redraw is only queued on the main UI context; all slot values above are
                // already written when this returns.
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), m_pesgo);
            }

        }

        /// <summary>
        /// C#'s % keeps the sign of the dividend, so -3 % 2 is -1 and a negative odd number still
        /// counts as odd.
        /// </summary>
        private static bool IsEvenNumber(int number)
        {
            return number % 2 == 0;
        }

        /// <summary>
        /// Labels access points with their SSID above their 2.4 GHz channel, starting at
        /// iBeginAnnotationId with one slot per label. A copy of aoBssidInfos is sorted with
        /// Helpers.SortBssidInfos_Rssi; that sort decides which access points get the
        /// s_iNToDisplayPerChannel places on each channel. Channels outside 1 to
        /// COUNT_WIFICHANNELS_24X_5X and access points past the limit get no slot. Only X, Y, color
        /// and text are written, and each slot's type is left as it was. Slots past the last one
        /// written keep earlier contents.
        /// </summary>
        public void DrawChannelAccessPoints(int iBeginAnnotationId, System.Drawing.Color oColor, int iLineThickness, ArrayList aoBssidInfos, bool bShow)
        {
            int iAnnotation = 0;
            // One counter per channel number, indexed by channel - 1, counting the labels already
            // placed on that channel.
            int[] aiFilledTimes = new int[IsmBand.COUNT_WIFICHANNELS_24X_5X + 1];
            Array.Clear(aiFilledTimes, 0, IsmBand.COUNT_WIFICHANNELS_24X_5X + 1);

            if (aoBssidInfos == null)
            {
                return;
            }

            // A shallow copy: the list is new, so sorting leaves the caller's order alone, but it
            // holds the same BssidInfo objects.
            System.Collections.ArrayList oClonedList = new System.Collections.ArrayList();
            oClonedList.Clear();
            oClonedList.AddRange(aoBssidInfos);
            Helpers.SortBssidInfos_Rssi(ref oClonedList);

            float fMinYVal = 1;
            float fMaxYVal = 0;
            ComputeMinMaxY_I(ref fMinYVal, ref fMaxYVal, 1);

            float f2_4_Ghz_fBaseMHz = 2401000000;    // 2401 MHz
            float fChannelWidth = 22000000;          // 22 MHz
            float fChannelHeight = 5000000;          // 5 Mhz
            // The Y span is divided into s_iMaxPossibleDisplayPerChannel equal steps; a span of
            // 100 gives steps of about 5.56.
            float fOneFreqHz = (float)(fMaxYVal - fMinYVal) / s_iMaxPossibleDisplayPerChannel;
            float fChannelAccessPointX = 0, fChannelAccessPointY = 0;
            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeAnnotation.Graph.TextSize = 100;

            iAnnotation = iBeginAnnotationId;
            // A fixed shift of 5 Y units downward applied to every label.
            float fVerticalAijust = 5;
            foreach (BssidInfo tmpBi in oClonedList)
            {
                // The channel is parsed from its string form; a value that does not parse as an
                // integer throws out of this method, since no try block surrounds it.
                int channel = Convert.ToInt32(tmpBi.Channel.ToString());
                int iChannelIndex = channel - 1;
                // Let's put the last one at the bottom, then put the next one one above
                int WhichSlot = s_iMaxPossibleDisplayPerChannel - 0;        // We use zero based arrays in coding, but users are used to 
                // seeing the 1st element at 1, and the last at count.

                if (channel >= 1 && channel <= IsmBand.COUNT_WIFICHANNELS_24X_5X)
                {
                    if (aiFilledTimes[iChannelIndex] < s_iNToDisplayPerChannel)
                    {
                        // Compute the X axis pos (freq, not screen pos)
                        fChannelAccessPointX = f2_4_Ghz_fBaseMHz + iChannelIndex * fChannelHeight + fChannelWidth/2;
                        // Channel 14 is moved a further 22/3 MHz, about 7.33 MHz, to the right.
                        if (channel == 14)
                        {
                            fChannelAccessPointX = fChannelAccessPointX + fChannelWidth / 3;
                        }

                        // Compute the Y axis pos (not screen pos)
                        if (!IsEvenNumber(channel))
                        {
                            WhichSlot = s_iMaxPossibleDisplayPerChannel - 1;

                            fChannelAccessPointY = fMinYVal + WhichSlot * fOneFreqHz - fVerticalAijust;
                            fChannelAccessPointY = fChannelAccessPointY - fOneFreqHz * 2 * aiFilledTimes[iChannelIndex];
                        }
                        else
                        {
                            fChannelAccessPointY = fMinYVal + WhichSlot * fOneFreqHz - fVerticalAijust;
                            if (aiFilledTimes[iChannelIndex] > 0)
                            {
                                fChannelAccessPointY = fChannelAccessPointY - fOneFreqHz * 2 * aiFilledTimes[iChannelIndex];
                            }
                        }

                        m_pesgo.PeAnnotation.Graph.X[iAnnotation] = fChannelAccessPointX;
                        m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fChannelAccessPointY;
                        m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = oColor;
                        m_pesgo.PeAnnotation.Graph.Text[iAnnotation] = bShow == true ? tmpBi.Ssid.ToString() : "";

                        aiFilledTimes[iChannelIndex] = aiFilledTimes[iChannelIndex] + 1;

                        iAnnotation = iAnnotation + 1;
                    }
                }
            }
            if (m_pesgo != null)
            {   
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), m_pesgo);
            }
        }
        /// <summary>
        /// Resets hotspot slots 500 to 598 on whichever control this instance holds, preferring the
        /// Pesgo, and sets the shared static counter back to 0. Because the counter is static, this
        /// also restarts numbering for markers placed through other Annotations instances. A redraw
        /// is queued for each non-null control.
        /// </summary>
        public void RemoveAllHotspotMarkers()
        {
            int iBeginAnnotationId = 500;
            for (int iAnnotation = iBeginAnnotationId; iAnnotation < iBeginAnnotationId + m_iMaxHotspotMarkers - 1; iAnnotation++)
            {
                if (m_pesgo != null)
                {
                    m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = 0;
                    m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 0;
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                    m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(225, 162, 30);
                    m_pesgo.PeAnnotation.Graph.Text[iAnnotation] = "";
                }
                else if (m_pego != null)
                {
                    m_pego.PeAnnotation.Graph.Y[iAnnotation] = 0;
                    m_pego.PeAnnotation.Graph.X[iAnnotation] = 0;
                    m_pego.PeAnnotation.Graph.Type[iAnnotation] = 0;
                    m_pego.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(225, 162, 30);
                    m_pego.PeAnnotation.Graph.Text[iAnnotation] = "";
                }
            }

            m_iCount_MarkersCurrentlyInUse = 0;
            if (m_pesgo != null)
            {
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), m_pesgo);
            }
            if (m_pego != null)
            {
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pego), m_pego);
            }
        }

        /// <summary>
        /// Static, so every Annotations instance shares it. DrawHotspotText, DrawHotspotMarker and
        /// SleuthDrawHotspotMarker each use slot 500 plus this value and then advance it, wrapping
        /// to 0 at m_iMaxHotspotMarkers.
        /// </summary>
        private static int m_iCount_MarkersCurrentlyInUse = 0;

        /// <summary>
        /// Puts caller-supplied text at (dXPos, dYPos) in the next rotating hotspot slot on the
        /// Pego. Counter 0 gives slot 500 and counter 98 gives 598. Counter 99 gives 599, which is
        /// at the limit and is replaced by 500, overwriting the oldest marker; the counter then
        /// wraps to 0, so the next call uses 500 again. Requires the Pego constructor.
        /// </summary>
        public void DrawHotspotText(double dXPos, double dYPos, string strText)
        {
			int iHotSpotId = 500 + m_iCount_MarkersCurrentlyInUse;
            if (iHotSpotId >= 500 + m_iMaxHotspotMarkers - 1)
            {
                iHotSpotId = 500;
            }

			m_pego.PeAnnotation.Show = true;
			m_pego.PeFont.LineAnnotationTextSize = 110;

			m_pego.PeAnnotation.Graph.Y[iHotSpotId] = dYPos;
			m_pego.PeAnnotation.Graph.X[iHotSpotId] = dXPos;
			m_pego.PeAnnotation.Graph.Type[iHotSpotId] = 16;
			m_pego.PeAnnotation.Graph.Color[iHotSpotId] = System.Drawing.Color.FromArgb(225, 162, 30);
			m_pego.PeAnnotation.Graph.Text[iHotSpotId] = strText;

			m_iCount_MarkersCurrentlyInUse = m_iCount_MarkersCurrentlyInUse + 1;
			if (m_iCount_MarkersCurrentlyInUse >= m_iMaxHotspotMarkers)
			{
				m_iCount_MarkersCurrentlyInUse = 0;
			}

			if (m_pego != null)
			{
				CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pego), m_pego);
			}
        }

        /// <summary>
        /// Pesgo version of the hotspot marker: it uses the same rotating slot from 500, labeled
        /// with frequency and signal level, for example "[2437.123 MHz, -65 dBm]".
        /// </summary>
        public void DrawHotspotMarker(double dXPos, double dYPos)
        {
            string strRssi = "";
            string strFreq = "";
            string strBoth = "";


			int iHotSpotId = 500 + m_iCount_MarkersCurrentlyInUse;
            if (iHotSpotId >= 500 + m_iMaxHotspotMarkers - 1)
            {
                iHotSpotId = 500;
            }

            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeFont.LineAnnotationTextSize = 110;

            // The long cast drops fractional hertz before the MHz text is formed; 2437123456.7
            // becomes 2437123456 and prints as 2437.123 MHz.
            long freq = (long)dXPos;
            // A non-negative Y is treated as a raw reading and converted with
            // Helpers.SignalStrength_RawToDbm_IW1800, while a negative Y is printed as it is. The
            // "#" format rounds to a whole number and prints no digits for zero.
            if (dYPos >= 0)
            {
                double dm = Helpers.SignalStrength_RawToDbm_IW1800((float)dYPos);
                strRssi = String.Format("{0:#} dBm", dm);
            }
            else
            {
                strRssi = String.Format("{0:#} dBm", dYPos);
            }
            strFreq = String.Format("{0:#.###} MHz", (double)(freq / 1000000.0));

            strBoth = "[" + strFreq + ", " + strRssi + "]";

            m_pesgo.PeAnnotation.Graph.Y[iHotSpotId] = dYPos;
            m_pesgo.PeAnnotation.Graph.X[iHotSpotId] = dXPos;
            m_pesgo.PeAnnotation.Graph.Type[iHotSpotId] = 16;
            m_pesgo.PeAnnotation.Graph.Color[iHotSpotId] = System.Drawing.Color.FromArgb(225, 162, 30);
            m_pesgo.PeAnnotation.Graph.Text[iHotSpotId] = strBoth;

			m_iCount_MarkersCurrentlyInUse = m_iCount_MarkersCurrentlyInUse + 1;
			if (m_iCount_MarkersCurrentlyInUse >= m_iMaxHotspotMarkers)
			{
				m_iCount_MarkersCurrentlyInUse = 0;
			}

            if (m_pesgo != null)
            {
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), m_pesgo);
            }

            // m_pego is null in a Pesgo-built instance, so in practice only the Pesgo redraw is
            // queued.
            if (m_pego != null)
            {
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pego), m_pego);
            }
        }
        /// <summary>
        /// Resets Pego slots 500 to 659, one per monitored-frequency index, to position 0 and type
        /// 0. It leaves their text unchanged and queues no redraw. This block overlaps the hotspot
        /// block that also starts at 500, so both kinds of marker share those slots on a Pego.
        /// </summary>
        public void MonitoredFrequencies_ClearMaxHoldMarkers()
        {
            int iAnnotation = 500;

            for (int iPp = 0;  iPp < (160); iPp++)
            {
                iAnnotation = 500 + iPp;

                m_pego.PeAnnotation.Graph.Y[iAnnotation] = 0;
                m_pego.PeAnnotation.Graph.X[iAnnotation] = 0;
                m_pego.PeAnnotation.Graph.Type[iAnnotation] = 0;
                m_pego.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(225, 162, 30);
            }
        }

        /// <summary>
        /// Places the max-hold marker for monitored frequency iFavIndex at X iFavIndex and Y iYPos,
        /// in slot 500 + iFavIndex. Index 158 gives slot 658; 159 or more would reach 659 and falls
        /// back to slot 500. The slot is zeroed before the new values are set. No redraw is queued,
        /// and any exception is discarded.
        /// </summary>
        public void MonitoredFrequencies_DrawMaxHoldMarker(int iFavIndex, int iYPos)
        {
            try
            {
            int iHotSpotId = 500 + iFavIndex;
            if (iHotSpotId >= (500 + 160) - 1)
            {
                iHotSpotId = 500;
            }

            m_pego.PeAnnotation.Show = true;

            m_pego.PeAnnotation.Graph.Y[iHotSpotId] = 0;
            m_pego.PeAnnotation.Graph.X[iHotSpotId] = 0;
            m_pego.PeAnnotation.Graph.Type[iHotSpotId] = 0;
            m_pego.PeAnnotation.Graph.Color[iHotSpotId] = System.Drawing.Color.FromArgb(225, 162, 30);

            m_pego.PeAnnotation.Graph.Y[iHotSpotId] = iYPos;
            m_pego.PeAnnotation.Graph.X[iHotSpotId] = iFavIndex;
            m_pego.PeAnnotation.Graph.Type[iHotSpotId] = 24;
            m_pego.PeAnnotation.Graph.Color[iHotSpotId] = System.Drawing.Color.FromArgb(225, 162, 30);

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Resets the dot slots from 2000, for DataGlobals.SPECTRUM_DENSITY_MAX_DOTS entries, to
        /// type 0 and empty text. Exceptions are discarded and no redraw is queued.
        /// </summary>
        public void SpectrumDensity_ClearDots()
        {
            try
            {
                int iBase = 2000;
                int iAnnotation = iBase;
                for (int iPp = 0; iPp < DataGlobals.SPECTRUM_DENSITY_MAX_DOTS; iPp++)
                {
                    iAnnotation = iBase + iPp;
                    m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = 0;
                    m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 0;
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                    m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(0, 148, 255);
                    m_pesgo.PeAnnotation.Graph.Text[iAnnotation] = "";
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Plots one density dot at (dFreqHz, iSignalDbm) and picks its slot from a grid cell. The
        /// X percent is the bucket's share of iTotalBuckets. The Y percent maps -118 dBm to 0 and
        /// -30 dBm to 100. Both are capped at 100. The slot is 2000 + whole Y percent * 100 + whole
        /// X percent, so two dots in the same cell reuse one slot and the later one replaces the
        /// earlier.
        /// </summary>
        public void SpectrumDensity_DrawDot(int iWhichBucket, int iTotalBuckets, double dFreqHz, int iSignalDbm)
        {
            try
            {
                float dXpercent = ((float)iWhichBucket / iTotalBuckets) * 100;

                if (dXpercent > 100)
                {
                    dXpercent = 100;
                }

                // Example: bucket 25 of 100 gives an X percent of 25, and -74 dBm gives (44 / 88)
                // * 100 = 50, so the slot is 2000 + 5000 + 25 = 7025.
                float dYpercent = ((float)(iSignalDbm - (-118)) / 88) * 100;
                if (dYpercent > 100)
                {
                    dYpercent = 100;
                }

                float fSelfMagnitude = dYpercent;

                float dComputed = (float)((int)fSelfMagnitude) * 100 + (int)dXpercent;
                int iAnnotation = 2000 + Convert.ToInt32(dComputed);

                // Cells whose slot would pass 2000 + SPECTRUM_DENSITY_MAX_DOTS are dropped without
                // drawing anything.
                if (iAnnotation > 2000 + DataGlobals.SPECTRUM_DENSITY_MAX_DOTS)
                {
                    return;
                }

                m_pesgo.PeAnnotation.Show = true;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(0, 148, 255);
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] = "";

                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = iSignalDbm;
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = dFreqHz;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 16;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(0, 148, 255);
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] = "";

                if (m_pesgo != null)
                {
                    CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), m_pesgo);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Uses the same rotating hotspot slot as DrawHotspotMarker, but always converts the raw Y
        /// with Helpers.SignalStrength_RawToDbm_Sleuth. The text has one MHz decimal and up to two
        /// dBm decimals without brackets, for example "2437.1 MHz,   -65.25 dBm".
        /// </summary>
        public void SleuthDrawHotspotMarker(double dXPos, double dYPos)
        {
			int iHotSpotId = 500 + m_iCount_MarkersCurrentlyInUse;
            if (iHotSpotId >= 500 + m_iMaxHotspotMarkers - 1)
            {
                iHotSpotId = 500;
            }

            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeFont.LineAnnotationTextSize = 110;

            long freq = (long)dXPos;

            string strFreq = String.Format("{0:#.#} MHz", (double)(freq / 1000000.0));
            string strRssi = String.Format("{0:#.##} dBm", CalvaTro.Helpers.SignalStrength_RawToDbm_Sleuth((float)dYPos));

            string strBoth = strFreq + ",   " + strRssi;

            m_pesgo.PeAnnotation.Graph.Y[iHotSpotId] = dYPos;
            m_pesgo.PeAnnotation.Graph.X[iHotSpotId] = dXPos;
            m_pesgo.PeAnnotation.Graph.Type[iHotSpotId] = 16;
            m_pesgo.PeAnnotation.Graph.Color[iHotSpotId] = System.Drawing.Color.FromArgb(225, 162, 30);
            m_pesgo.PeAnnotation.Graph.Text[iHotSpotId] = strBoth;

			m_iCount_MarkersCurrentlyInUse = m_iCount_MarkersCurrentlyInUse + 1;
			if (m_iCount_MarkersCurrentlyInUse >= m_iMaxHotspotMarkers)
			{
				m_iCount_MarkersCurrentlyInUse = 0;
			}

            if (m_pesgo != null)
            {
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), m_pesgo);
            }

            if (m_pego != null)
            {
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pego), m_pego);
            }
        }

        /// <summary>
        /// Marks transmitter iWhichTransmitter in slot 300 + iWhichTransmitter. The color is the
        /// default orange unless DataGlobals.OurIMDStrictness is anything other than Custom, in
        /// which case IWIntermodTrace.GetStrictnessColor supplies it. bShow false writes the same
        /// position, color and text with type 0. No redraw is queued, so callers repaint
        /// afterwards.
        /// </summary>
        public void DrawTransmitterHotspot(int iWhichTransmitter, double dXPos, double dYPos, bool bShow)
        {
            int iHotSpotId = 300 + iWhichTransmitter;
            System.Drawing.Color c;
            c = new System.Drawing.Color();
            c = System.Drawing.Color.FromArgb(225, 162, 30);
            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeFont.LineAnnotationTextSize = 20;


            long freq = (long)dXPos;

            // Shows up to ten MHz decimals, so 433920000 Hz prints as 433.92 MHz;
            // DataGlobals.NoTextHotSpot blanks this text.
            string strFreq = String.Format("{0:#.##########} MHz", (double)(freq / 1000000.0));

            if (DataGlobals.NoTextHotSpot == true)
            {
                strFreq = "";
            }

            if (DataGlobals.OurIMDStrictness != IntermodStrictness.Custom)
            {
                c = IWIntermodTrace.GetStrictnessColor(DataGlobals.OurIMDStrictness);
            }

            if (bShow == false)
            {
                m_pesgo.PeAnnotation.Graph.Y[iHotSpotId] = dYPos;
                m_pesgo.PeAnnotation.Graph.X[iHotSpotId] = dXPos;
                m_pesgo.PeAnnotation.Graph.Type[iHotSpotId] = 0;
                m_pesgo.PeAnnotation.Graph.Color[iHotSpotId] = c;
                m_pesgo.PeAnnotation.Graph.Text[iHotSpotId] = strFreq;
            }
            else
            {
                m_pesgo.PeAnnotation.Graph.Y[iHotSpotId] = dYPos;
                m_pesgo.PeAnnotation.Graph.X[iHotSpotId] = dXPos;
                m_pesgo.PeAnnotation.Graph.Type[iHotSpotId] = 16;
                m_pesgo.PeAnnotation.Graph.Color[iHotSpotId] = c;
                m_pesgo.PeAnnotation.Graph.Text[iHotSpotId] = strFreq;
            }
        }

        /// <summary>
        /// Rebuilds white-space markers from slot 100. It first resets 100 start/end pairs, slots
        /// 100 to 299, at the threshold Y with type 0. Then, if regions are given and bShow is
        /// true, it writes each region's start and end frequency into consecutive slots from 100.
        /// DataGlobals.ShowWhiteSpaces chooses between the drawn types and type 0. No redraw is
        /// queued; exceptions, such as a list element that is not a WhiteSpaceRegion, are
        /// discarded.
        /// </summary>
        public void DrawWhiteSpaceSpans(ArrayList arrWhiteSpaceRegions, bool bShow)
        {
            try
            {
            int iBegin = 100;
            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeFont.LineAnnotationTextSize = 110;

            int iAnnotation = iBegin;
            for (int iWs = 0; iWs < 100; iWs++)
            {
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = DataGlobals.WhiteSpaceThreshold;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
				m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(0, 0, 120); ;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                iAnnotation = iAnnotation + 1;
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 1;
				m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = DataGlobals.WhiteSpaceThreshold;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.Black;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                iAnnotation = iAnnotation + 1;
            }

            if ((arrWhiteSpaceRegions != null) && (bShow == true))
            {
                iAnnotation = iBegin;
                foreach (WhiteSpaceRegion ws in arrWhiteSpaceRegions)
                {
                    m_pesgo.PeAnnotation.Graph.X[iAnnotation] = ws.StartFreqHz;
                    m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = DataGlobals.WhiteSpaceThreshold;
                    if (DataGlobals.ShowWhiteSpaces)
                    {
                        m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 43;
                    }
                    else
                    {
                        m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                    }
                    m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(255, 255, 255); ;
                    m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                    iAnnotation = iAnnotation + 1;
                    m_pesgo.PeAnnotation.Graph.X[iAnnotation] = ws.EndFreqHz;
                    m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = DataGlobals.WhiteSpaceThreshold;
                    if (DataGlobals.ShowWhiteSpaces)
                    {
                        m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 45;
                    }
                    else
                    {
                        m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                    }
                    m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                    iAnnotation = iAnnotation + 1;

                }
            }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Resets and redraws lockout markers: lockout ranges in pairs from slot 1000 and DTV
        /// channels in pairs from slot 1100, all at one shared Y. Start and end points get
        /// different marker types when shown and are left at type 0 when hidden. Frequencies arrive
        /// in MHz and are converted with a scaling factor of 1,000,000. No redraw is queued, and
        /// exceptions are discarded.
        /// </summary>
        public void DrawLockoutRegions(bool bShow)
        {
            try
            {
            m_pesgo.PeAnnotation.Show = true;
            m_pesgo.PeFont.LineAnnotationTextSize = 110;

            // The shared Y defaults to 5 above the manual minimum. It is replaced by the lowest
            // value of subset 0 over DataGlobals.FullPointsPerScan points when that value is
            // strictly between -118 and -30. For example, a lowest point of -95 puts every marker
            // at -95, while -10 or -120 keeps ManualMinY + 5.
            double fLockoutY = m_pesgo.PeGrid.Configure.ManualMinY + 5;
            float lowestY = 9999;
            for(int si = 0; si < DataGlobals.FullPointsPerScan;si++)
            {
                if (m_pesgo.PeData.Y[0, si] < lowestY)
                {
                    lowestY = m_pesgo.PeData.Y[0, si];
                }
            }

            if( ((lowestY < -30) && (lowestY > -118)))
            {
                fLockoutY = lowestY;
            }

            int iAnnotation = 1000;

            for (int iLockout = 0; iLockout < MAX_LOCKOUT_RANGES; iLockout++)
            {
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fLockoutY;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(0, 0, 120);
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";
                iAnnotation = iAnnotation + 1;

                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 1;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fLockoutY;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.Black;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                iAnnotation = iAnnotation + 1;
            }

            iAnnotation = 1100;
            for (int iLockout = 0; iLockout < MAX_DTV_CHANNELS; iLockout++)
            {
                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fLockoutY;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(0, 0, 120);
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";
                iAnnotation = iAnnotation + 1;

                m_pesgo.PeAnnotation.Graph.X[iAnnotation] = 1;
                m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fLockoutY;
                m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 0;
                m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.Black;
                m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                iAnnotation = iAnnotation + 1;
            }

            if (bShow == true)
            {
                iAnnotation = 1000;
                // Each configured range takes the next start/end pair from 1000 upward; the count
                // comes from DataGlobals.LockoutRanges, and the DTV loop below follows the same
                // pattern from 1100.
                foreach (LockoutRange lr in DataGlobals.LockoutRanges)
                {
                    m_pesgo.PeAnnotation.Graph.X[iAnnotation] = Helpers.ConvertDecimalToLongUsingScalingFactor(lr.StartFreqMHz, 1000000);
                    m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fLockoutY;
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 89;
                    m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(255, 0, 0); ;
                    m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";
                    iAnnotation = iAnnotation + 1;

                    m_pesgo.PeAnnotation.Graph.X[iAnnotation] = Helpers.ConvertDecimalToLongUsingScalingFactor(lr.EndFreqMHz, 1000000);
                    m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fLockoutY;
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                    iAnnotation = iAnnotation + 1;
                }

                iAnnotation = 1100;
                foreach (DTVChannel dtvCh in DataGlobals.DTVLockoutChannels)
                {
                    m_pesgo.PeAnnotation.Graph.X[iAnnotation] = Helpers.ConvertDecimalToLongUsingScalingFactor(dtvCh.StartFreqMHz, 1000000);
                    m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fLockoutY;
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 89;
                    m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(255, 0, 0); ;
                    m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";
                    iAnnotation = iAnnotation + 1;

                    m_pesgo.PeAnnotation.Graph.X[iAnnotation] = Helpers.ConvertDecimalToLongUsingScalingFactor(dtvCh.EndFreqMHz, 1000000);
                    m_pesgo.PeAnnotation.Graph.Y[iAnnotation] = fLockoutY;
                    m_pesgo.PeAnnotation.Graph.Type[iAnnotation] = 45;
                    m_pesgo.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.Black;
                    m_pesgo.PeAnnotation.Graph.Text[iAnnotation] =  "";

                    iAnnotation = iAnnotation + 1;
                }
            }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Draws the source chart's current zoom window onto pesgDst, with markers in slots 11 and
        /// 12 near its upper-left and lower-right corners and a title in slot 13. The markers are
        /// shifted 2 X units right and 1 X unit left respectively. It works on the two controls
        /// passed in, not on this instance's fields. Exceptions are logged through
        /// DbgView_Exception instead of being rethrown.
        /// </summary>
        public void DrawROI(Pesgo pesgSrc, Pesgo pesgDst, bool bShow, string strTitle)
        {
            if (pesgDst != null && pesgSrc != null)
            {
                try
                {
                pesgDst.PeAnnotation.Show = true;
                
                pesgDst.PeAnnotation.Graph.Color[11] = System.Drawing.Color.Yellow;
                pesgDst.PeAnnotation.Graph.Color[12] = System.Drawing.Color.Yellow;
                pesgDst.PeAnnotation.Graph.Color[13] = System.Drawing.Color.Yellow;

                pesgDst.PeAnnotation.Graph.X[11] = pesgSrc.PeGrid.Zoom.MinX+2;
                pesgDst.PeAnnotation.Graph.Y[11] = ((double)(pesgSrc.PeGrid.Zoom.MaxY));
                if (bShow == true)
                {
                    pesgDst.PeAnnotation.Graph.Type[11] = 46;
                }
                else
                {
                    pesgDst.PeAnnotation.Graph.Type[11] = 0;
                }

                pesgDst.PeAnnotation.Graph.X[12] = ((double)(pesgSrc.PeGrid.Zoom.MaxX))-1;
                pesgDst.PeAnnotation.Graph.Y[12] = ((double)(pesgSrc.PeGrid.Zoom.MinY));
                if (bShow == true)
                {
                    pesgDst.PeAnnotation.Graph.Type[12] = 47;
                }
                else
                {
                    pesgDst.PeAnnotation.Graph.Type[12] = 0;
                }

                pesgDst.PeAnnotation.Graph.X[13] = pesgSrc.PeGrid.Zoom.MinX+2;
                pesgDst.PeAnnotation.Graph.Y[13] = ((double)(pesgSrc.PeGrid.Zoom.MaxY))+0;
                if (bShow == true)
                {
                    pesgDst.PeAnnotation.Graph.Type[13] = 61;
                }
                else
                {
                    pesgDst.PeAnnotation.Graph.Type[13] = 0;
                }

                // These writes are the ones that remain for slot 13: it ends 5 Y units above the
                // zoom's top with strTitle as its text, and the text is written whether bShow is
                // true or false.
                pesgDst.PeAnnotation.Graph.X[13] = pesgSrc.PeGrid.Zoom.MinX + 2;
                pesgDst.PeAnnotation.Graph.Y[13] = ((double)(pesgSrc.PeGrid.Zoom.MaxY)) + 5;
                pesgDst.PeAnnotation.Graph.Text[13] = strTitle;

                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), pesgDst);
                }
                catch (System.Exception ex)
                {
                    CalvaTro.DataGlobals.DbgView_PrintFileAndLineNumber("");
                    CalvaTro.DataGlobals.DbgView_Exception(ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Resets bar label slots 700 to 798 on the Pego. It returns at once when
        /// DataGlobals.IsDesignMode is set, and otherwise requires the Pego constructor.
        /// </summary>
        public void RemoveAllBarAnnotations()
        {
            if (DataGlobals.IsDesignMode)
            {
                return;
            }

            int iBeginAnnotationId = 700;
            for (int iAnnotation = iBeginAnnotationId; iAnnotation < iBeginAnnotationId + m_iMaxBarAnnotations - 1; iAnnotation++)
            {
                m_pego.PeAnnotation.Graph.Y[iAnnotation] = 0;
                m_pego.PeAnnotation.Graph.X[iAnnotation] = 0;
                m_pego.PeAnnotation.Graph.Type[iAnnotation] = 0;
                m_pego.PeAnnotation.Graph.Color[iAnnotation] = System.Drawing.Color.FromArgb(225, 162, 30);
                m_pego.PeAnnotation.Graph.Text[iAnnotation] = "";
            }


            // A second design-time check: when LicenseManager reports Designtime use, the slots
            // are still reset but no redraw is queued.
            bool bDesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;

            if (m_pesgo != null && bDesignMode==false)
            {
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pesgo), m_pesgo);
            }
            if (m_pego != null && bDesignMode == false)
            {
                CalvaTro.DataGlobals.OurMainUiContext.Post(new System.Threading.SendOrPostCallback(UpdateGui.FastRedrawEx_Pego), m_pego);
            }
        }
        /// <summary>
        /// Labels bar iXPos with its level in dBm, converted from the raw iYPos by
        /// Helpers.SignalStrength_RawToDbm_IW1800 and truncated to an integer. The label goes in
        /// slot 700 + iXPos, falling back to 700 for iXPos 99 or above. It is placed at X iXPos +
        /// 1, 10 units above the bar. Example: iXPos 5 and iYPos 120 use slot 705 at (6, 130).
        /// Refresh is called directly.
        /// </summary>
        public void DrawBarAnnotation(int iXPos, int iYPos, bool bShow)
        {
			int iGraphId = 700 + iXPos;
			if (iGraphId >= 700 + m_iMaxBarAnnotations - 1)
			{
                iGraphId = 700;
            }

			m_pego.PeAnnotation.Show = true;
			m_pego.PeFont.LineAnnotationTextSize = 20;

			int iDbm = (int)Helpers.SignalStrength_RawToDbm_IW1800((float)iYPos);
			// The "###" format prints nothing for 0, so a 0 dBm reading shows only " dBm".
			string aString = String.Format("{0:###} dBm", iDbm);
			m_pego.PeAnnotation.Graph.Y[iGraphId] = 0;
			m_pego.PeAnnotation.Graph.X[iGraphId] = 0;
			m_pego.PeAnnotation.Graph.Type[iGraphId] = 0;
			m_pego.PeAnnotation.Graph.Color[iGraphId] = System.Drawing.Color.FromArgb(225, 162, 30);
			m_pego.PeAnnotation.Graph.Text[iGraphId] = "";

			m_pego.PeAnnotation.Graph.Y[iGraphId] = iYPos + 10;
			m_pego.PeAnnotation.Graph.X[iGraphId] = iXPos + 1;
			m_pego.PeAnnotation.Graph.Type[iGraphId] = 0;
			m_pego.PeAnnotation.Graph.Color[iGraphId] = System.Drawing.Color.FromArgb(225, 162, 30);
			m_pego.PeAnnotation.Graph.Text[iGraphId] = aString;

			if (m_pego != null)
			{
				m_pego.Refresh();
			}
        }

        /// <summary>
        /// Writes strText in white into cell [0, 1] of table annotation 0, on the Pesgo if present
        /// and otherwise on the Pego. It then draws that table with DrawTable(0) and refreshes the
        /// control at once.
        /// </summary>
        public void UpdateGridCoordinates(string strText)
        {
            if (m_pesgo != null)
            {
                m_pesgo.PeAnnotation.Table.Working = 0;
                m_pesgo.PeAnnotation.Table.Color[0, 1] = System.Drawing.Color.White;
                m_pesgo.PeAnnotation.Table.Text[0, 1] =  strText;
                m_pesgo.PeFunction.DrawTable(0);
            }
            else if (m_pego != null)
            {
                m_pego.PeAnnotation.Table.Working = 0;
                m_pego.PeAnnotation.Table.Color[0, 1] = System.Drawing.Color.White;
                m_pego.PeAnnotation.Table.Text[0, 1] =  strText;
                m_pego.PeFunction.DrawTable(0);
            }

            if (m_pesgo != null)
            {
                m_pesgo.Refresh();
            }
            if (m_pego != null)
            {
                m_pego.Refresh();
            }
        }

        /// <summary>
        /// Number of equal Y steps DrawChannelAccessPoints divides the chart height into for its
        /// label rows.
        /// </summary>
        static int s_iMaxPossibleDisplayPerChannel = 18;
        /// <summary>
        /// Most labels DrawChannelAccessPoints places on one channel; at 2 steps per extra label, 8
        /// labels need 14 of the 18 steps.
        /// </summary>
        static int s_iNToDisplayPerChannel = 8;
    }
}
