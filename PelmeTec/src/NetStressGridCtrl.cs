namespace PelmeTec
{
    #region using
    //-----------------------------------------------------------------------

    using System.Data;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
 
    #endregion

    

 


    /* +--------------------------------+
     * | NetStressGridCtrl              |
     * |                                |
     * |                                |
     * +--------------------------------+
     */
    public class NetStressGridCtrl : CommonGrid
    {

        #region Variables
        //--------------------------------------------------------------------

        // Windows Form Designer required
        private System.ComponentModel.IContainer components = null;

        #endregion  //  Variables



        #region Constructor
        //--------------------------------------------------------------------

        public NetStressGridCtrl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();


            //
            // Do any local UI Control setup
            //
            CustomInitialization_I();

            //
            // Compute some stuff
            //
            KryptonDataGridView 
                myDataView_o = OurDataView;
            DataTable 
                myDataTable_o = OurDataTable;
            // Sorting is off on every column so rows stay in the order they were filled.
            myDataView_o.Columns["Adapter Name"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Description"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["Physical Address (MAC)"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
            myDataView_o.Columns["IP Address"].SortMode = DataGridViewColumnSortMode.NotSortable;     // Disable sort
     

            // Row headers are hidden; rows are not selected through a header.
            myDataView_o.RowHeadersVisible = false;

        }//NetStressGridCtrl()

        #endregion  //  Constructor


        #region Winforms code
        //--------------------------------------------------------------------


        protected virtual void CustomInitialization_I()
        {
            //overall layout
            ConstructorHelper_I(TelraLia.NetStress);
        }//CustomInitialization_I()





        /// <summary>
        /// components is disposed only on an explicit Dispose, not from a finalizer. base.Dispose
        /// always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//Dispose()



        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
       
        }//InitializeComponent()
        #endregion //Component Designer generated code
        #endregion //Winforms code



 


    }//class
}//namespace
