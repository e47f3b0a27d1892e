// Stand-in for IPAddressControlLib.IPAddressControl, an IPv4 address entry box: here one TextBox that takes
// digits and dots, with Tab stepping between the address fields when AllowInternalTab is set.
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        public bool AllowInternalTab { get; set; }

        public bool AutoHeight
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }

        public IPAddressControl()
        {
            MaxLength = 15;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Only digits, dots and control keys (backspace, copy, paste) go in
            e.Handled = !(char.IsDigit(e.KeyChar) || e.KeyChar == '.' || char.IsControl(e.KeyChar));
            base.OnKeyPress(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Tab selects the next field while there is one, then leaves the control
            int iDot = Text.IndexOf('.', SelectionStart);
            if (keyData == Keys.Tab && AllowInternalTab && iDot >= 0)
            {
                int iEnd = Text.IndexOf('.', iDot + 1);
                Select(iDot + 1, (iEnd < 0 ? Text.Length : iEnd) - iDot - 1);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
