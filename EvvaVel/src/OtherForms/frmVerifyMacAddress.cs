using System.Windows.Forms;

namespace OtherForms
{
    /// <summary>
    /// The registered adapter address is not on this computer.
    /// </summary>
    public class frmVerifyMacAddress : frmMessage
    {
        public frmVerifyMacAddress(string strMacAddress)
            : base("Adapter Not Found", "The adapter registered with this code (MAC address " + strMacAddress +
                ") is not present on this computer.\n\nPlug in the registered adapter and start the application again.",
                DialogResult.OK)
        {
        }
    }
}
