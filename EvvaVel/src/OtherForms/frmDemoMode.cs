using System;
using System.Windows.Forms;

namespace OtherForms
{
    /// <summary>
    /// No licensed adapter was found: asks whether to run in demo mode (Yes) or not (No).
    /// </summary>
    public class frmDemoMode : frmMessage
    {
        /// <summary>
        /// An answer given beforehand (unattended runs, tests): when not None the dialog closes with
        /// it as soon as it is shown.
        /// </summary>
        public static DialogResult PresetAnswer = DialogResult.None;

        public frmDemoMode()
            : base("Demo Mode", "No licensed wireless adapter was found.\n\nRun the application in demo mode, with simulated data?",
                DialogResult.Yes, DialogResult.No)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (PresetAnswer != DialogResult.None)
            {
                DialogResult = PresetAnswer;
            }
        }
    }
}
