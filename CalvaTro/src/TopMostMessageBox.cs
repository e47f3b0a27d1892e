using System.Drawing;
using System.Windows.Forms;

namespace CalvaTro
{
    // A message box above all other windows: its owner is a tiny topmost form placed off the screen.
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string strText, string strCaption, MessageBoxButtons eButtons, MessageBoxIcon eIcon)
        {
            Rectangle rcScreens = SystemInformation.VirtualScreen;
            using (Form oOwner = new Form())
            {
                oOwner.FormBorderStyle = FormBorderStyle.None;
                oOwner.ShowInTaskbar = false;
                oOwner.StartPosition = FormStartPosition.Manual;
                oOwner.Size = new Size(1, 1);
                oOwner.Location = new Point(rcScreens.Right + 10, rcScreens.Bottom + 10);
                oOwner.TopMost = true;
                oOwner.Show();
                return MessageBox.Show(oOwner, strText, strCaption, eButtons, eIcon);
            }
        }
    }
}
