/*
 * Declares the callback type matching FormClosed handlers, which OpenwrtGlobals stores.
 */
using System.Windows.Forms;

namespace MiriLor
{
    public delegate void Delegate_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e);
}
