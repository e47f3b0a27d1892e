/*
 * Sets up a read-only grid of per-channel statistics. The constructor loads a layout into
 * CommonGrid through CustomInitialization_I, which calls ConstructorHelper_I with
 * TelraLia.Eagle_Main. It then makes the seven named columns non-sortable and hides row headers. A
 * subclass can override CustomInitialization_I to load a different layout, but the constructor
 * still looks up these column names afterwards, so every such layout must contain all seven.
 */
#region Using Directives

using ComponentFactory.Krypton;
using ComponentFactory.Krypton.Toolkit;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using CalvaTro;



#endregion


namespace PelmeTec
{
    //==============================================================================
    [ToolboxItem(true)]
    public class EagleGridCtrl : CommonGrid
    {
        private System.ComponentModel.IContainer components;

        public EagleGridCtrl()
        {
            InitializeComponent();
            // Must run before the column lookups below, because the columns come from the layout
            // it loads; being virtual, it runs a subclass override before that subclass's
            // constructor body has run.
            CustomInitialization_I();

            KryptonDataGridView _oGrid_ = OurDataView;
            DataTable _dt_ = OurDataTable;

            // Sorting is turned off on every statistics column, so rows stay in the order they
            // were added.
            _oGrid_.Columns["Channel"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Current"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Average"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["High"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Low"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Std Dev"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            _oGrid_.Columns["Elapsed Time"].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            _oGrid_.RowHeadersVisible = false;
            // Cells cannot be edited, but rows can still be selected.
            _oGrid_.ReadOnly = true;
        }
        //---------------------------------------------------------------------------------
        #region Construction

        //---------------------------------------------------------------------------------
        protected virtual void CustomInitialization_I()
        {
            ConstructorHelper_I(TelraLia.Eagle_Main);

        }
        #endregion

        //==============================================================================
        #region Disposal
        //---------------------------------------------------------------------------------
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //---------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EagleGridCtrl";
            this.ResumeLayout(false);
        }
        #endregion
    }
    //---------------------------------------------------------------------------------
}
