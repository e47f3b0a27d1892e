/*
 * Draws a site-survey chart with one parabola per access point, placed by channel and sized by
 * signal percentage, plus an SSID annotation at each. The constructor and Recreate set titles and
 * subset count and then call CreateChart, which rebuilds the base chart, blanks the annotation
 * text slots below NCHANNELS, redraws channel annotations and zeroes the data. UpdateData_Real
 * sizes the chart to the BSSID list, draws each entry, and then calls UpdateData_Labels_I to set
 * legend labels, line types and colors from the grid's checked and selected state.
 */
namespace RaldaVan
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;
    using CalvaTro;
    using PelmeTec;

    public class Scanner_BssidParabolas : BasicParabolas
    {
        public Scanner_BssidParabolas() : base()
        {
            PeString.MainTitle = BRAVATIX_ChartTitle = "AP Site Survey";
            PeString.SubTitle = BRAVATIX_ChartSubtitle = "";
            PeString.XAxisLabel = BRAVATIX_XAxisLabel = "Channel";
            PeString.YAxisLabel = BRAVATIX_YAxisLabel = "Beacon Quality (%)";
            BRAVATIX_NSubsets = 6;

            m_oListSubsetLabels = new ArrayList();
            this.SubsetLabels.Clear();
            // Loops over PeData.Subsets, not BRAVATIX_NSubsets, so the labels follow whatever the
            // base chart currently holds.
            for (int ii = 0; ii < base.PeData.Subsets; ii++)
                this.SubsetLabels.Add("SSID_" + (ii + 1).ToString());

            CreateChart();
        }

        /// <summary>
        /// Unlike the playback chart, this only copies titles, point count and subset count. Labels
        /// and Y scale are left alone, and the chart is rebuilt at the end.
        /// </summary>
        public virtual void Recreate(InitialProperties props)
        {
            if (props.PropChartingMode != ChartingMode.NoChange)
                ThisChartingMode = props.PropChartingMode;
            if (!props.PropChartTitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartTitle = props.PropChartTitle;
            if (!props.PropChartSubtitle.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_ChartSubtitle = props.PropChartSubtitle;
            if (!props.PropXAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_XAxisLabel = props.PropXAxisLabel;
            if (!props.PropYAxisLabel.Equals("<empty>", StringComparison.OrdinalIgnoreCase))
                BRAVATIX_YAxisLabel = props.PropYAxisLabel;
            if (props.PropNDataPoints != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NDataPoints = props.PropNDataPoints;
            if (props.PropNSubsets != DataGlobals.PROP_NOT_SPECIFIED_INTEGER)
                BRAVATIX_NSubsets = props.PropNSubsets;
            CreateChart();
        }
        ///////////////////////////////////////////////////////////////////////
        public void UpdateData_SubsetColors(ArrayList astrBssid)
        {
            // Subset i takes the color tied to the i-th BSSID string, so the list must be in the
            // same order as the drawn parabolas.
            for (int i = 0; i < astrBssid.Count; i++)
            {
                base.PeColor.SubsetColors[i] =
                    Helpers.GetColorAssociatedWithBssid(astrBssid[i].ToString());
            }
        }
        /// <summary>
        /// The SSID, BSSID, checked and selected lists are all built in the order of aoBssidInfos,
        /// so index i refers to the same entry throughout.
        /// </summary>
        protected void UpdateData_Labels_I(ArrayList aoBssidInfos, SurveyGridCtrl gl)
        {
            ArrayList aSsid = new ArrayList();
            aSsid.Clear();
            Helpers.BssidInfosToSsidList((ArrayList)aoBssidInfos, ref aSsid);
            
            ArrayList aBssid = new ArrayList();
            aBssid.Clear();
            Helpers.BssidInfosToBssidList((ArrayList)aoBssidInfos, ref aBssid);
            
            ArrayList abChecked = new ArrayList();
            abChecked.Clear();
            ArrayList abSelected = new ArrayList();
            abSelected.Clear();
            foreach (BssidInfo ss in aoBssidInfos)
            {
                if (SurveyGridCtrl.IsCurrentlyChecked(ss, gl))
                    abChecked.Add(true);
                else
                    abChecked.Add(false);
                if (SurveyGridCtrl.IsBssidSelected(ss, gl))
                    abSelected.Add(true);
                else
                    abSelected.Add(false);
            }


            // With no SSIDs it returns before clearing anything, so the previous labels, line
            // types and colors stay.
            if (aSsid.Count == 0)
                return;

            this.PeString.SubsetLabels.Clear();
            this.PeLegend.SubsetLineTypes.Clear();
            this.PeColor.SubsetColors.Clear();
            // A single SSID is shown as a bracketed Courier New subtitle instead of a legend
            // label.
            if (aSsid.Count == 1)
            {
                PeString.SubTitle = "[" + aSsid[0].ToString() + "]";
                PeFont.SubTitle.Font = "Courier New";
                PeFont.SubTitle.Bold = false;

                this.PeLegend.SubsetLineTypes[0] = LineType.Dot;
            }
            else
            {
                for (int i = 0; i < aSsid.Count; i++)
                {
                    this.PeString.SubsetLabels[i] = aSsid[i].ToString();
                }
            }
            // Unchecked entries are dotted and checked ones are ThinSolid. Checked and selected
            // entries take ExtraExtraThinSolid.
            for (int i = 0; i < aSsid.Count; i++)
            {
                if ((bool)abChecked[i])
                {
                    this.PeLegend.SubsetLineTypes[i] = LineType.ThinSolid;
                    if ((bool)abSelected[i])
                        this.PeLegend.SubsetLineTypes[i] = LineType.ExtraExtraThinSolid;
                }
                else
                {
                    this.PeLegend.SubsetLineTypes[i] = LineType.Dot;
                }
                PeLegend.Style = LegendStyle.OneLine;
            }

            // Every BSSID is registered in the color table before colors are applied.
            foreach (BssidInfo oo in aoBssidInfos)
            {
                Helpers.AddBssidToColorTable(oo);
            }
            
            UpdateData_SubsetColors(aBssid);
        }
        public override bool UpdateData_Test()
        {
            return base.UpdateData_Test();
        }
        public override bool UpdateData_Zero()
        {
            return base.UpdateData_Zero();
        }
        /// <summary>
        /// Returns false on a disposed control or on any exception, which is swallowed.
        /// </summary>
        public bool UpdateData_Real(ArrayList aoBssidInfos, SurveyGridCtrl gl)
        {
            try
            {
                if (IsDisposed)
                    return false;
                
                // The chart is redimensioned to at least the configured subset count and 10
                // points, then trimmed to exactly one subset per BSSID and 3 points.
                if (aoBssidInfos.Count > base.PeData.Subsets)
                    base.PeData.Subsets = aoBssidInfos.Count;

                base.ReDimension(Math.Max(aoBssidInfos.Count, BRAVATIX_NSubsets), 10);

                base.PeData.Subsets = aoBssidInfos.Count;
                base.PeData.Points = 3;

                for (int i = 0; i < aoBssidInfos.Count; i++)
                {
                    int dBeaconQualityPercent =
                        Convert.ToInt32(((BssidInfo)aoBssidInfos[i]).RssiPercent.ToString());
                    int dChannel =
                        Convert.ToInt32(((BssidInfo)aoBssidInfos[i]).Channel.ToString());
                    // Parabola height is floored at 5, so a 2% signal is drawn at 5. SSID
                    // annotations use ids 100+i with the same channel and height.
                    DrawParabola(
                        i,
                        (int)dChannel,
                        Math.Max(5, (int)dBeaconQualityPercent)
                        );
                    DrawSsidAnnotation(
                        100 + i,
                        ((BssidInfo)aoBssidInfos[i]).Ssid,
                        (int)dChannel,
                        Math.Max(5, (int)dBeaconQualityPercent),
                        true
                        );
                }
                // Labels come after drawing, and the reset image is reinitialized last so the
                // finished chart is captured.
                UpdateData_Labels_I(aoBssidInfos, gl);
                base.PeFunction.ReinitializeResetImage();
            }
            catch (Exception)
            {
                return false;                
            }
            return true;
        }
        ///////////////////////////////////////////////////////////////////////
        public void CreateChart()
        {
            if (IsDisposed)
                return;
            CreateChartCommon_I();
            for (int i = 0; i < NCHANNELS; i++)
            {
                base.PeAnnotation.Graph.Text[i] = "";
            }
            DrawChannelAnnotations(NCHANNELS);
            UpdateData_Zero();
        }
    }
}
