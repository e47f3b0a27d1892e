/*
 * A plain user control holding one Krypton data grid that fills it, with an empty mouse-up handler
 * wired to the grid's cells.
 */
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace PelmeTec
{
    public class TestGridCtrl : UserControl
    {
        protected System.ComponentModel.IContainer components;
        protected KryptonDataGridView kryptonDataGridView1;

        public TestGridCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired in InitializeComponent, but it does nothing, so mouse-up events on cells have no
        /// effect here.
        /// </summary>
        protected void kryptonDataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        protected void InitializeComponent()
        {
            this.kryptonDataGridView1 = new KryptonDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView1.Dock = DockStyle.Fill;
            this.kryptonDataGridView1.Location = new Point(0, 0);
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.PaletteMode = PaletteMode.SparkleOrange;
            this.kryptonDataGridView1.Size = new Size(150, 150);
            this.kryptonDataGridView1.TabIndex = 0;
            this.kryptonDataGridView1.CellMouseUp += new DataGridViewCellMouseEventHandler(this.kryptonDataGridView1_CellMouseUp);
            // 
            // TestGridCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonDataGridView1);
            this.Name = "TestGridCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
