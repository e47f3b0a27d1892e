using System.Windows.Forms;
using OtherForms;

namespace EagleBRAVATIX
{
    /// <summary>
    /// The engine could not initialise the adapter.
    /// </summary>
    public class frmFailedToInitializeDevice : frmMessage
    {
        public frmFailedToInitializeDevice()
            : base("Failed to Initialize Device", "The wireless adapter could not be initialized.\n\nCheck that the adapter is plugged in and not in use by another application.",
                DialogResult.OK)
        {
        }
    }
}
