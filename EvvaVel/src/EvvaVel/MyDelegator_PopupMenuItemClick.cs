using System;

namespace EvvaVel
{
    /// <summary>
    /// Click handler of the chart pop-up menu items (PopupMenus wraps it in an EventHandler).
    /// </summary>
    public delegate void MyDelegator_PopupMenuItemClick(object sender, EventArgs e);
}
