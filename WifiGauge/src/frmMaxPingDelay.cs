/*
 * Lets the user pick the maximum ping delay from ten fixed millisecond values. The constructor
 * shows the shared DataGlobals.MaxPingDelayMsec setting by checking the matching radio button. The
 * OK handler writes the chosen value back to that setting, passes it to IfxEagleEngine, and closes
 * the form, so the engine is only updated through OK.
 */
using System;
using System.Windows.Forms;

using CalvaTro;
using EvvaVel;

namespace WifiGauge
{
    public partial class frmMaxPingDelay : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        public frmMaxPingDelay()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that it overrides the designer's default check on
            // 3500. The buttons share one group box, so checking one clears the others.
            switch (DataGlobals.MaxPingDelayMsec)
            {
                case 500:
                    rdo500Msec.Checked = true;
                    break;
                case 1000:
                    rdo1000Msec.Checked = true;
                    break;
                case 1500:
                    rdo1500Msec.Checked = true;
                    break;
                case 2000:
                    rdo2000Msec.Checked = true;
                    break;
                case 2500:
                    rdo2500Msec.Checked = true;
                    break;
                case 3000:
                    rdo3000Msec.Checked = true;
                    break;
                case 3500:
                    rdo3500Msec.Checked = true;
                    break;
                case 4000:
                    rdo4000Msec.Checked = true;
                    break;
                case 5000:
                    rdo5000Msec.Checked = true;
                    break;
                case 6000:
                    rdo6000Msec.Checked = true;
                    break;
                // Any value not among the ten offered, e.g. 750, is replaced in the global with
                // 1000 at once, before the user confirms anything.
                default:
                    DataGlobals.MaxPingDelayMsec = 1000;
                    rdo1000Msec.Checked = true;
                    break;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Mirrors the switch above, so a new option needs a button, a case there and a branch
            // here.
            if (rdo500Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 500;
            }
            else if (rdo1000Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 1000;
            }
            else if (rdo1500Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 1500;
            }
            else if (rdo2000Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 2000;
            }
            else if (rdo2500Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 2500;
            }
            else if (rdo3000Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 3000;
            }
            else if (rdo3500Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 3500;
            }
            else if (rdo4000Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 4000;
            }
            else if (rdo5000Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 5000;
            }
            else if (rdo6000Msec.Checked)
            {
                DataGlobals.MaxPingDelayMsec = 6000;
            }

            // The engine receives the value even when it is unchanged.
            IfxEagleEngine.SetMaxPingDelayMsec((int)DataGlobals.MaxPingDelayMsec);

            this.Hide();
            this.Close();
        }
    }
}
