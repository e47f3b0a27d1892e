using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace OtherForms
{
    /// <summary>
    /// A fixed dialog with a message and one button per answer; the button pressed is the
    /// DialogResult. The licence and device dialogs are built on it.
    /// </summary>
    public class frmMessage : KryptonForm
    {
        public frmMessage(string strTitle, string strText, params DialogResult[] aeAnswers)
        {
            Text = strTitle;
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;

            KryptonLabel lblText = new KryptonLabel();
            lblText.Text = strText;
            lblText.SetBounds(12, 12, 396, 90);
            Controls.Add(lblText);

            int iLeft = ClientSize.Width - 92 * aeAnswers.Length;
            foreach (DialogResult eAnswer in aeAnswers)
            {
                KryptonButton btn = new KryptonButton();
                btn.Text = eAnswer.ToString();
                btn.DialogResult = eAnswer;
                btn.SetBounds(iLeft, 112, 80, 26);
                Controls.Add(btn);
                iLeft += 92;
            }
        }
    }
}
