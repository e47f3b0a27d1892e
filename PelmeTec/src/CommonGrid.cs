#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

#endregion


namespace PelmeTec
{
    /// <summary>
    /// Base of the grids: one docked KryptonDataGridView bound to the DataTable of the grid kind
    /// that ConstructorHelper_I chooses. Rows are filled by the subclasses through OurDataTable.
    /// </summary>
    public class CommonGrid : UserControl
    {
        #region Variables

        protected KryptonDataGridView kryptonDataGridView1;
        protected DataSet dataSet1;
        protected DataTable dtSurvey;
        protected DataTable dtSurvey_Playback;
        protected DataTable dtEagle;
        protected DataTable dtEagle_Playback;
        protected DataTable dtGauge;
        protected DataTable dtGauge_Playback;
        protected DataTable dtBestChannel;
        protected DataTable dtNetStress;
        protected DataTable dtNetSurveyor24X;

        private DataTable m_dtOurDataTable = null;
        private TelraLia m_eOurGridType = TelraLia.Survey_Main;

        // Column layouts, in the order the grids add their row values
        private static readonly string[] s_astrNetSurveyor24X = { "SSID", "BSSID (MAC)", "Channel", "Signal (dBm)", "Quality (%)", "Stations", "Utilization (%)", "Security", "Active" };
        private static readonly string[] s_astrSurvey = { "SSID", "BSSID (MAC)", "Channel", "Beacon Strength (dBm)", "Beacon Strength (mWatt x 10^6)", "Beacon Quality (%)", "Signal Quality", "Radio Type", "Encryption", "Active" };
        private static readonly string[] s_astrEagle = { "Channel", "Current", "Average", "High", "Low", "Std Dev", "Elapsed Time" };
        private static readonly string[] s_astrGauge = { "Device", "Name", "Channel", "SSID", "RSSI (dBm)", "Current", "Average", "High", "Low", "Std Dev", "Elapsed Time" };

        #endregion

        #region Construction

        public CommonGrid()
        {
            InitializeComponent();
        }

        // Binds the grid to the table of this grid kind (a second call rebinds it)
        protected void ConstructorHelper_I(TelraLia eGridType)
        {
            m_eOurGridType = eGridType;
            switch (eGridType)
            {
                case TelraLia.Survey_Main: m_dtOurDataTable = dtSurvey; break;
                case TelraLia.Survey_Playback: m_dtOurDataTable = dtSurvey_Playback; break;
                case TelraLia.Eagle_Main: m_dtOurDataTable = dtEagle; break;
                case TelraLia.Eagle_Playback: m_dtOurDataTable = dtEagle_Playback; break;
                case TelraLia.Gauge_Main: m_dtOurDataTable = dtGauge; break;
                case TelraLia.Gauge_Playback: m_dtOurDataTable = dtGauge_Playback; break;
                case TelraLia.BestChannel: m_dtOurDataTable = dtBestChannel; break;
                case TelraLia.NetStress: m_dtOurDataTable = dtNetStress; break;
                default: m_dtOurDataTable = dtNetSurveyor24X; break;
            }
            kryptonDataGridView1.DataSource = m_dtOurDataTable;
        }

        // A table named strName: an optional leading bool "Visible" column, then string columns
        // (an int "Channel" in the survey layouts, whose rows add the channel as a number)
        private DataTable NewTable_I(string strName, bool bVisible, params string[][] aastrColumns)
        {
            DataTable dt = new DataTable(strName);
            if (bVisible)
            {
                dt.Columns.Add("Visible", typeof(bool));
            }
            foreach (string[] astrColumns in aastrColumns)
            {
                foreach (string strColumn in astrColumns)
                {
                    bool bNumber = bVisible && ((strColumn == "Channel") || (strColumn == "Beacon Strength (dBm)" && strName == "dtSurvey"));
                    dt.Columns.Add(strColumn, bNumber ? typeof(int) : typeof(string));
                }
            }
            dataSet1.Tables.Add(dt);
            return dt;
        }

        #endregion

        #region Properties

        public KryptonDataGridView OurDataView
        {
            get { return kryptonDataGridView1; }
        }

        public DataTable OurDataTable
        {
            get { return m_dtOurDataTable; }
        }

        public TelraLia OurGridType
        {
            get { return m_eOurGridType; }
            set
            {
                if (value != m_eOurGridType)
                {
                    ConstructorHelper_I(value);
                }
            }
        }

        public int WhichRowWasSelected { get; set; } = -1;

        public DataSet DataSet_Eagle { get; set; }
        public DataSet DataSet_EaglePlayback { get; set; }
        public DataSet DataSet_Gauge { get; set; }
        public DataSet DataSet_GaugePlayback { get; set; }
        public DataSet DataSet_Survey { get; set; }
        public DataSet DataSet_SurveyPlayback { get; set; }

        public GridDelegate_CellClick Callback_CellClick { get; set; }
        public GridDelegate_CellContentClick Callback_CellContentClick { get; set; }
        public GridDelegate_CellFormatting Callback_CellFormatting { get; set; }
        public GridDelegate_CellMouseUp Callback_CellMouseUp { get; set; }
        public GridDelegate_CellValueChanged Callback_CellValueChanged { get; set; }
        public GridDelegate_ColumnHeaderMouseClick Callback_ColumnHeaderMouseClick { get; set; }
        public GridDelegate_ColumnSortModeChanged Callback_ColumnSortModeChanged { get; set; }
        public GridDelegate_RowHeaderMouseClick Callback_RowHeaderMouseClick { get; set; }

        #endregion

        public void ClearTable()
        {
            m_dtOurDataTable.Rows.Clear();
        }

        #region Grid events

        public virtual void kryptonDataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (Callback_ColumnHeaderMouseClick != null)
            {
                Callback_ColumnHeaderMouseClick(sender, e);
            }
        }

        public virtual void kryptonDataGridView1_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            WhichRowWasSelected = e.RowIndex;
            if (Callback_RowHeaderMouseClick != null)
            {
                Callback_RowHeaderMouseClick(sender, e);
            }
        }

        public virtual void kryptonDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            WhichRowWasSelected = e.RowIndex;
            if (Callback_CellClick != null)
            {
                Callback_CellClick(sender, e);
            }
        }

        public virtual void kryptonDataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (Callback_CellMouseUp != null)
            {
                Callback_CellMouseUp(sender, e);
            }
        }

        #endregion

        #region Component Designer generated code

        protected void InitializeComponent()
        {
            this.kryptonDataGridView1 = new KryptonDataGridView();
            this.dataSet1 = new DataSet("dataSet1");
            ((ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            this.SuspendLayout();

            this.dtSurvey = NewTable_I("dtSurvey", true, s_astrSurvey);
            this.dtSurvey_Playback = NewTable_I("dtSurvey_Playback", true, s_astrNetSurveyor24X,
                new string[] { "Beacon Strength (dBm)", "Beacon Strength (mWatt x 10^6)", "Beacon Quality (%)", "Signal Quality" });
            this.dtEagle = NewTable_I("dtEagle", false, s_astrEagle);
            this.dtEagle_Playback = NewTable_I("dtEagle_Playback", false, s_astrEagle);
            this.dtGauge = NewTable_I("dtGauge", false, s_astrGauge);
            this.dtGauge_Playback = NewTable_I("dtGauge_Playback", false, s_astrGauge);
            this.dtBestChannel = NewTable_I("dtBestChannel", false, new string[] { "Channel", "Relative Best Units" });
            this.dtNetStress = NewTable_I("dtNetStress", false, new string[] { "Adapter Name", "Description", "Physical Address (MAC)", "IP Address" });
            this.dtNetSurveyor24X = NewTable_I("dtNetSurveyor24X", true, s_astrNetSurveyor24X);

            // kryptonDataGridView1: a display; ticks and selection are changed by the handlers
            this.kryptonDataGridView1.Dock = DockStyle.Fill;
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.kryptonDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView1.ColumnHeaderMouseClick += (s, e) => kryptonDataGridView1_ColumnHeaderMouseClick(s, e);
            this.kryptonDataGridView1.RowHeaderMouseClick += (s, e) => kryptonDataGridView1_RowHeaderMouseClick(s, e);
            this.kryptonDataGridView1.CellClick += (s, e) => kryptonDataGridView1_CellClick(s, e);
            this.kryptonDataGridView1.CellMouseUp += (s, e) => kryptonDataGridView1_CellMouseUp(s, e);
            this.kryptonDataGridView1.CellContentClick += (s, e) => Callback_CellContentClick?.Invoke(s, e);
            this.kryptonDataGridView1.CellFormatting += (s, e) => Callback_CellFormatting?.Invoke(s, e);
            this.kryptonDataGridView1.CellValueChanged += (s, e) => Callback_CellValueChanged?.Invoke(s, e);
            this.kryptonDataGridView1.ColumnSortModeChanged += (s, e) => Callback_ColumnSortModeChanged?.Invoke(s, e);

            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonDataGridView1);
            this.Name = "CommonGrid";
            ((ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
