namespace RaldaVan {
    using CalvaTro;
    using Gigasoft.ProEssentials;
    using Gigasoft.ProEssentials.Enums;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base class for bar charts. It keeps the title, labels and colours in fields so that
    /// CreateChart can apply them to the chart again.
    /// </summary>
    public class BasicBarsRFX
    {
        protected bool m_bIsNewDaqSession;
        protected string m_strSubTitle = "";
        protected string m_strTitle = "";
        protected string m_strXAxisLabel = "";
        protected string m_strYAxisLabel = "";
        public Pego m_pego;
        protected ArrayList m_oListPointLabels;
        protected ArrayList m_oListSubsetColors;
        protected ArrayList m_oListSubsetLabels;
        protected PeCommon pecommon;
        protected Random Rand_Num = new Random((int) DateTime.Now.Ticks);

        private void CommonConstructor_I(Pego pego, string strTitle, string strSubTitle, PeCommon.DefaultFontSize eDefaultFontSize)
        {
            this.m_pego = pego;
            this.m_bIsNewDaqSession = false;
            this.m_strTitle = strTitle;
            this.m_strSubTitle = strSubTitle;
            this.m_oListSubsetColors = new ArrayList();
            this.m_oListSubsetColors.Clear();
            this.m_oListSubsetLabels = new ArrayList();
            this.m_oListSubsetLabels.Clear();
            this.m_oListPointLabels = new ArrayList();
            this.m_oListPointLabels.Clear();
            this.pecommon = new PeCommon(this.m_pego, eDefaultFontSize);
        }

        public BasicBarsRFX(Pego pego, string strTitle, string strSubTitle, PeCommon.DefaultFontSize eDefaultFontSize)
        {
            this.CommonConstructor_I(pego, strTitle, strSubTitle, eDefaultFontSize);
        }

        public BasicBarsRFX(Pego pego, string strTitle, string strSubTitle)
        {
            PeCommon.DefaultFontSize eDefaultFontSize = PeCommon.DefaultFontSize.Medium;
            this.CommonConstructor_I(pego, strTitle, strSubTitle, eDefaultFontSize);
        }

        public virtual void AddHotspotText(double dXPos, double dYPos, string strText)
        {
            Annotations annotations = new Annotations(this.m_pego);
            annotations.DrawHotspotText(dXPos, dYPos, strText);
        }

        /// <summary>
        /// Applies labels, colours, titles and style, then commits. Labels and colours are copied
        /// only when the lists hold at least one entry per subset.
        /// </summary>
        public virtual void CreateChart()
        {
            if (this.m_oListSubsetLabels.Count >= this.m_pego.PeData.Subsets)
            {
                for (int i = 0; i < this.m_pego.PeData.Subsets; i++)
                {
                    this.m_pego.PeString.SubsetLabels[i] = (string) this.m_oListSubsetLabels[i];
                }
            }
            if (this.m_oListSubsetColors.Count >= this.m_pego.PeData.Subsets)
            {
                for (int j = 0; j < this.m_pego.PeData.Subsets; j++)
                {
                    this.m_pego.PeColor.SubsetColors[j] = (Color) this.m_oListSubsetColors[j];
                }
            }
            // Each point takes its subset's colour as the chart holds it, whether or not the
            // list above supplied one.
            for (int k = 0; k < this.m_pego.PeData.Subsets; k++)
            {
                for (int m = 0; m < this.m_pego.PeData.Points; m++)
                {
                    this.m_pego.PeColor.PointColors[k, m] = this.m_pego.PeColor.SubsetColors[k];
                }
            }
            this.ResetPointLabels();
            this.ClearoutDefaultData();
            new Annotations(this.m_pego).RemoveAllBarAnnotations();
            this.m_pego.PeString.MainTitle = this.m_strTitle;
            this.m_pego.PeString.SubTitle = this.m_strSubTitle;
            this.m_pego.PeString.YAxisLabel = this.m_strYAxisLabel;
            this.m_pego.PeString.XAxisLabel = this.m_strXAxisLabel;
            this.pecommon.SetQuickStyle(PeCommon.BackgroundStyle.SimpleBars);
            this.pecommon.PlotOptions(true);
            this.pecommon.SetFonts();
            this.pecommon.SetLegendStyle(LegendStyle.OneLine);
            this.pecommon.SetCursorPrompting(false, CursorPromptLocation.ToolTip);
            this.pecommon.SetUserInterfaceAllow(PeCommon.ZoomMode.AllowNone);
            this.m_pego.PeString.MultiBottomTitles[0] = "  ";
            // Changes to the chart only take effect once they are committed.
            this.CommitProperties();
        }

        public void RemoveAllHotspotMarkers()
        {
            Annotations annotations = new Annotations(this.m_pego);
            annotations.RemoveAllHotspotMarkers();
        }

        /// <summary>
        /// Sends zeroed data sized Subsets * Points, so the chart shows nothing until real data
        /// arrives.
        /// </summary>
        public void ClearoutDefaultData()
        {
            float[] arr = new float[this.m_pego.PeData.Subsets * this.m_pego.PeData.Points];
            float[] yData = new float[this.m_pego.PeData.Subsets * this.m_pego.PeData.Points];
            for (int i = 0; i < this.m_pego.PeData.Subsets; i++)
            {
                for (int j = 0; j < this.m_pego.PeData.Points; j++)
                {
                    arr[(i * this.m_pego.PeData.Points) + j] = 0f;
                    yData[(i * this.m_pego.PeData.Points) + j] = 0f;
                }
            }
            Api.PEvset(this.m_pego.PeSpecial.HObject, 0x857, arr, this.m_pego.PeData.Subsets * this.m_pego.PeData.Points);
            Api.PEvset(this.m_pego.PeSpecial.HObject, 0x85c, yData, this.m_pego.PeData.Subsets * this.m_pego.PeData.Points);
        }

        /// <summary>
        /// A disposed control is skipped. A failed reinitialise is logged and not rethrown.
        /// </summary>
        public void CommitProperties()
        {
            if (!this.m_pego.IsDisposed)
            {
                try
                {
                    this.m_pego.PeFunction.Reinitialize();
                }
                catch (Exception exception)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                }
            }
        }

        public void EnableMarkerHotspots(bool bEnable)
        {
            if (bEnable)
            {
                this.m_pego.PeUserInterface.HotSpot.Graph = true;
                this.m_pego.PeUserInterface.HotSpot.Data = true;
                this.m_pego.PeUserInterface.HotSpot.Size = HotSpotSize.Large;
            }
            else
            {
                this.m_pego.PeUserInterface.HotSpot.Graph = false;
                this.m_pego.PeUserInterface.HotSpot.Data = false;
            }
        }

        public void ResetPointLabels()
        {
            if (this.m_oListPointLabels.Count >= this.m_pego.PeData.Points)
            {
                for (int i = 0; i < this.m_pego.PeData.Points; i++)
                {
                    this.m_pego.PeString.PointLabels[i] = (string) this.m_oListPointLabels[i];
                }
            }
        }

        /// <summary>
        /// The setter clears the old list before replacing it, so anyone else holding the old list
        /// sees it emptied.
        /// </summary>
        public ArrayList SubsetColors
        {
            get
            {
                return this.m_oListSubsetColors;
            }
            set
            {
                if (!object.ReferenceEquals(value, this.m_oListSubsetColors))
                {
                    this.m_oListSubsetColors.Clear();
                }
                this.m_oListSubsetColors = value;
            }
        }

        public ArrayList SubsetLabels
        {
            get
            {
                return this.m_oListSubsetLabels;
            }
            set
            {
                if (!object.ReferenceEquals(value, this.m_oListSubsetLabels))
                {
                    this.m_oListSubsetLabels.Clear();
                }
                this.m_oListSubsetLabels = value;
            }
        }

        public ArrayList PointLabels
        {
            get
            {
                return this.m_oListPointLabels;
            }
            set
            {
                if (!object.ReferenceEquals(value, this.m_oListPointLabels))
                {
                    this.m_oListPointLabels.Clear();
                }
                this.m_oListPointLabels = value;
            }
        }

        public int NSubsets
        {
            get
            {
                return this.m_pego.PeData.Subsets;
            }
            set
            {
                this.m_pego.PeData.Subsets = value;
            }
        }

        public int NDataPoints
        {
            get
            {
                return this.m_pego.PeData.Points;
            }
            set
            {
                this.m_pego.PeData.Points = value;
            }
        }

        public string Title
        {
            get
            {
                return this.m_pego.PeString.MainTitle;
            }
            set
            {
                // Sets the stored field as well, so a later CreateChart shows the same title
                // again.
                this.m_pego.PeString.MainTitle = this.m_strTitle = value;
            }
        }

        public string SubTitle
        {
            get
            {
                return this.m_pego.PeString.SubTitle;
            }
            set
            {
                this.m_pego.PeString.SubTitle = this.m_strSubTitle = value;
            }
        }

        public string XAxisLabel
        {
            get
            {
                return this.m_pego.PeString.XAxisLabel;
            }
            set
            {
                this.m_pego.PeString.XAxisLabel = this.m_strXAxisLabel = value;
            }
        }

        public string YAxisLabel
        {
            get
            {
                return this.m_pego.PeString.YAxisLabel;
            }
            set
            {
                this.m_pego.PeString.YAxisLabel = this.m_strYAxisLabel = value;
            }
        }

        /// <summary>
        /// Starting a new session also marks the scan as not yet begun, in global state.
        /// </summary>
        public bool NewDaqSession
        {
            get
            {
                return this.m_bIsNewDaqSession;
            }
            set
            {
                this.m_bIsNewDaqSession = value;
                if (this.m_bIsNewDaqSession)
                {
                    // This applies only when the value is set to true; setting it to false leaves
                    // the global flag unchanged.
                    DataGlobals.HasScanOfficiallyBegun = false;
                }
            }
        }
    }
}
