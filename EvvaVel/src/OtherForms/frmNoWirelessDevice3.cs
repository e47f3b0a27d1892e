using System.Windows.Forms;

namespace OtherForms
{
    /// <summary>
    /// No VeraLink adapter: the application exits.
    /// </summary>
    public class frmNoWirelessDevice3 : frmMessage
    {
        public frmNoWirelessDevice3()
            : base("No Wireless Device", "No VeraLink wireless adapter was found on this computer.\n\nThe application will now exit.",
                DialogResult.OK)
        {
        }
    }
}
