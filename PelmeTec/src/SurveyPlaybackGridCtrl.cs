/*
 * Playback version of the survey grid. After the base setup it hides the mWatt beacon strength and
 * Active columns. UpdateDataView_BeaconStrengths then rewrites three signal cells in each existing
 * row from one sample point of a recorded table.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using CalvaTro;

namespace PelmeTec
{
    public class SurveyPlaybackGridCtrl : SurveyGridCtrl
    {
        private System.ComponentModel.IContainer components;

        public SurveyPlaybackGridCtrl()
            : base()
        {
            InitializeComponent();
            this.CustomInitialization_I();
            this.OurDataView.Columns["Beacon Strength (mWatt x 10^6)"].Visible = false;
            this.OurDataView.Columns["Active"].Visible = false;
        }

        protected override void CustomInitialization_I()
        { this.ConstructorHelper_I(PelmeTec.TelraLia.Survey_Playback); }


	    /// <summary>
	    /// Reads the array as [row, sample point]. The grid's rows are not rebuilt; only three
	    /// cells in each row are overwritten.
	    /// </summary>
	    public void UpdateDataView_BeaconStrengths(int[,] aaiListOfBeaconStrengthArrays2, int iWhichPt)
        {

            if (this.IsDisposed)
                return;

            //don't update during 1-second refresh interval
            if (this.OurDataView.Tag != null)
            {
                if (DateTime.Now.Subtract((DateTime)this.OurDataView.Tag).TotalSeconds < 1.0)
                    return;
            }

            //...otherwise commence update
            try
            {
                // Returns without refreshing when the array has fewer rows than the grid, or when
                // iWhichPt lies outside 0 to its width minus one. For example, with a 5-by-20
                // array and 5 rows, point 20 is rejected and point 7 reads column 7.
                int iListOfBeaconStrengthArrays_NumRows = aaiListOfBeaconStrengthArrays2.GetLength(0);
                int numRows = this.OurDataView.Rows.Count;
                if (numRows > iListOfBeaconStrengthArrays_NumRows)
                    return;

                int iDimSize = aaiListOfBeaconStrengthArrays2.GetLength(1);
                if (iWhichPt >= iDimSize)
                    return;

                if (iWhichPt < 0)
                    return;

                for (int i = 0; i < this.OurDataView.Rows.Count; i++)
                {
                    DataGridViewRow dgvr = this.OurDataView.Rows[i];

                    int iBeaconStrength = aaiListOfBeaconStrengthArrays2[i, iWhichPt];
                    // The quality percentage and the signal quality text are both derived from the
                    // same dBm value.
                    int iBeaconQuality = BssidInfo.Convert_dBm_To_Percent(iBeaconStrength);

                    dgvr.Cells["Beacon Strength (dBm)"].Value = iBeaconStrength.ToString();

	                dgvr.Cells["Beacon Quality (%)"].Value = iBeaconQuality.ToString();

	                dgvr.Cells["Signal Quality"].Value = BssidInfo.Convert_dBm_To_SignalQualityString(iBeaconStrength);
                }

            }
            catch (Exception) { }

            // Runs even after an exception in the loop, so rows already updated are still
            // repainted.
            try
            {
                this.OurDataView.Invalidate();
                this.OurDataView.Refresh();
            }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
