using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace MyEncryption
{
    /// <summary>
    /// The registration dialog the frmMain_* forms share: shows the adapter addresses, takes the
    /// registration code the user types and checks it; the outcome is left in Authorizor.Value.
    /// </summary>
    public class frmRegistration : KryptonForm
    {
        private readonly string m_strMacAddr;
        private readonly ArrayList m_astrListOfSerialNumbers = new ArrayList();
        private readonly KryptonLabel m_lblAddresses = new KryptonLabel();
        private readonly TextBox m_txtCode = new TextBox();

        public frmRegistration(string strProduct, string strMacAddr)
        {
            m_strMacAddr = strMacAddr;
            Text = strProduct + " Registration";
            ClientSize = new Size(420, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;

            KryptonLabel lblCode = new KryptonLabel();
            lblCode.Text = "Registration code:";
            lblCode.SetBounds(12, 80, 120, 20);
            m_lblAddresses.SetBounds(12, 12, 396, 60);
            m_txtCode.SetBounds(136, 78, 272, 20);

            KryptonButton btnOK = new KryptonButton();
            btnOK.Text = "OK";
            btnOK.SetBounds(236, 130, 80, 26);
            btnOK.Click += delegate { CheckRegistrationCode(m_txtCode.Text); DialogResult = DialogResult.OK; };
            KryptonButton btnCancel = new KryptonButton();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(328, 130, 80, 26);
            btnCancel.Click += delegate { Authorizor.Value = AuthorizationResult.ExitApplication; DialogResult = DialogResult.Cancel; };

            Controls.AddRange(new Control[] { m_lblAddresses, lblCode, m_txtCode, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public ArrayList ListOfSerialNumbers
        {
            get { return m_astrListOfSerialNumbers; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_lblAddresses.Text = "Adapter: " + m_strMacAddr + "\nSerial numbers: " +
                String.Join(", ", (string[])m_astrListOfSerialNumbers.ToArray(typeof(string)));
        }

        /// <summary>
        /// Checks the code against the serial numbers (the adapter address when there are none):
        /// Authorizor.Value becomes Success or Failed.
        /// </summary>
        public void CheckRegistrationCode(string strCode)
        {
            Authorizor oAuthorizor = Authorizor.Instance;
            Authorizor.ListOfSerialNumbers = new ArrayList(m_astrListOfSerialNumbers);
            Authorizor.SerialNumber = m_strMacAddr;
            string strComputedWithHyphens = "";
            bool bValid = Authorizor.AuthorizeSerialNumber_AES(strCode, ref strComputedWithHyphens);
            Authorizor.Value = bValid ? AuthorizationResult.Success : AuthorizationResult.Failed;
        }
    }
}
