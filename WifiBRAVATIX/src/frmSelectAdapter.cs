using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace WifiBRAVATIX
{
    /// <summary>
    /// Asks which Wi-Fi interface to scan with, when more than one is usable.
    /// </summary>
    public class frmSelectAdapter : KryptonForm
    {
        private ListBox lstAdapters;
        private KryptonButton btnOK;
        private KryptonButton btnCancel;
        private ArrayList m_aoInterfaces = new ArrayList();

        public frmSelectAdapter()
        {
            InitializeComponent();
        }

        // Lists the interfaces (NativeWrapper.WlanInterface) and selects the first
        public void Prepare(ArrayList aoInterfaces)
        {
            m_aoInterfaces = aoInterfaces;
            lstAdapters.Items.Clear();
            foreach (NativeWrapper.WlanInterface iface in aoInterfaces)
            {
                lstAdapters.Items.Add(iface.InterfaceGuid);
            }
            if (lstAdapters.Items.Count > 0)
            {
                lstAdapters.SelectedIndex = 0;
            }
        }

        // True, with the chosen interface, when the dialog was closed with OK
        public bool GetResult(ref NativeWrapper.WlanInterface iface)
        {
            if ((DialogResult != DialogResult.OK) || (lstAdapters.SelectedIndex < 0))
            {
                return false;
            }
            iface = (NativeWrapper.WlanInterface)m_aoInterfaces[lstAdapters.SelectedIndex];
            return true;
        }

        private void InitializeComponent()
        {
            this.lstAdapters = new ListBox();
            this.btnOK = new KryptonButton();
            this.btnCancel = new KryptonButton();
            this.SuspendLayout();

            this.lstAdapters.Location = new Point(12, 12);
            this.lstAdapters.Size = new Size(360, 95);
            this.btnOK.Location = new Point(216, 118);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Values.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.Location = new Point(297, 118);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Values.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 155);
            this.Controls.Add(this.lstAdapters);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Wi-Fi Adapter";
            this.ResumeLayout(false);
        }
    }
}
