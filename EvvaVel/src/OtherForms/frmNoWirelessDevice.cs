using System.Windows.Forms;

namespace OtherForms
{
    /// <summary>
    /// No supported wireless adapter: OK goes on in demo mode, Cancel leaves.
    /// </summary>
    public class frmNoWirelessDevice : frmMessage
    {
        public frmNoWirelessDevice()
            : base("No Wireless Device", "No supported wireless adapter was found on this computer.\n\nOK runs in demo mode; Cancel exits the application.",
                DialogResult.OK, DialogResult.Cancel)
        {
        }
    }
}
