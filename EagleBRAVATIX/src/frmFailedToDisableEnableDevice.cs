using System.Windows.Forms;
using OtherForms;

namespace EagleBRAVATIX
{
    /// <summary>
    /// The adapter could not be restarted (disabled and enabled) before initialisation.
    /// </summary>
    public class frmFailedToDisableEnableDevice : frmMessage
    {
        public frmFailedToDisableEnableDevice()
            : base("Failed to Restart Device", "The wireless adapter could not be disabled and re-enabled.\n\nUnplug the adapter, plug it in again and restart the application.",
                DialogResult.OK)
        {
        }
    }
}
