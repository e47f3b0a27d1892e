/*
 * A dialog that compares the running version with the latest one published online and, when a
 * newer one exists, offers a download link. Load shows a wait message and starts a timer. The
 * timer's tick stops the timer and runs the check through Online, so the form is painted before
 * the network call blocks the UI thread. The result decides which text, labels, link and button
 * the user sees. Clicking the link closes the form and opens the installation URL in a browser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using ComponentFactory.Krypton.Toolkit;

namespace CalvaTro
{
    public partial class frmCheckForNewVersion : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
	private string	m_strAppName;
	private bool	m_bResult;
	private Version m_oLatestVersion;
	private Version	m_oCurrentVersion;

        public frmCheckForNewVersion(string strAppName, Version curVersion)
        {
	    m_strAppName = strAppName;
            m_oLatestVersion = null;
	    m_oCurrentVersion = curVersion;
            InitializeComponent();
	    this.Text = strAppName + " Updates";
	    // The button stays hidden until the check has finished.
	    btnFinished.Visible = false;
        }

        private void frmCheckForNewVersion_Load(object sender, EventArgs e)
        {
	    textBox1.Text = m_strAppName + " is checking to see if a more recent version of the application is available for online download..." + Environment.NewLine + Environment.NewLine;
	    textBox1.Text += "Please wait...";
	    textBox1.Refresh();
	    timerCheckProductVersion.Interval = 4000;
            timerCheckProductVersion.Enabled = true;
        }

	private void timerCheckProductVersion_Tick(object sender, EventArgs e)
	{
	    // Disabling the timer first makes the check run once instead of every four seconds.
	    timerCheckProductVersion.Enabled = false;

	    // m_oLatestVersion is filled by reference. When the call returns false it is not read.
	    m_bResult = Online.GetLatestProductVersionFromWebsite(Online.DefaultUrlXmlVersionFile, ref m_oLatestVersion);

	    if (m_bResult == false)
	    {
		btnFinished.Text = "Cancel";
		btnFinished.Visible = true;
	        textBox1.Text = "ATTENTION:" + Environment.NewLine;
	        textBox1.Text += "We're sorry -- the application could not connect to the online server in order to check for updates.  Please verify your Internet connection and check that your firewall settings will allow this application to access the Internet.";
	        textBox1.Refresh();
	    }
	    else
	    {
		btnFinished.Text = "Cancel";
		btnFinished.Visible = true;

		lblInstalledVersion.Text = m_oCurrentVersion.ToString();
		lblLatestVersion.Text    = m_oLatestVersion.ToString();

		// Version.CompareTo compares component by component numerically. For example, installed
		// 1.2.0 against latest 1.10.0 compares 2 with 10, so the update branch runs. An equal or
		// newer installed version falls through to the no-update message.
		if (m_oCurrentVersion.CompareTo(m_oLatestVersion) < 0)
		{
		    string url = Online.DefaultUrlInstallationFile;
		    // The link is shown only when the installation URL is reported to exist. Otherwise the
		    // URL is printed in the error text instead.
		    bool bFileExists = Online.DoesFileUrlExist(url);

		    if (bFileExists == true)
		    {
	  		linklblFileUrl.Visible = true;
			linklblFileUrl.Text = "Link to latest version of " + m_strAppName + " ...";
			textBox1.ForeColor = Color.Black;
		        textBox1.Text = "A new version of " + m_strAppName + " is available. If you would like to download it then click on the link below." + Environment.NewLine + Environment.NewLine;
		        textBox1.Text += "When the download has completed, exit " + m_strAppName + ", run the new installation program that was copied to your machine and relaunch " + m_strAppName + ".";
			textBox1.Refresh();
		    }
		    else
		    {
	  		textBox1.Text = "ATTENTION:" + Environment.NewLine;
	  		textBox1.Text += "We're sorry -- the request could not be completed.  The file" + Environment.NewLine;
	    		textBox1.Text += url + Environment.NewLine;
	    		textBox1.Text += "does not exist. Please contact the authors at www.BrineTec.com to fix this problem." + Environment.NewLine;
			textBox1.Refresh();
		    }
		}
	        else
	        {
			textBox1.ForeColor = Color.Black;
		    textBox1.Text = "There are no updates available.  The installed version of " + m_strAppName + " is the most current.";
		    textBox1.Refresh();
	        }
	    }
	}

	private void linklblFileUrl_Click(object sender, EventArgs e)
	{
	    String strCompleteUrl = Online.DefaultUrlInstallationFile;

	    // The form closes before the browser starts, so a launch failure appears in a message box
	    // with no dialog behind it.
	    this.Close();

	    try
	    {
		// Internet Explorer is started by name with the URL as its argument, rather than the URL
		// being opened through the default browser.
		ProcessStartInfo startinfo = new ProcessStartInfo("IExplore.exe");
		startinfo.WindowStyle = ProcessWindowStyle.Normal;
		startinfo.UseShellExecute = true;
		startinfo.Arguments = strCompleteUrl;
		System.Diagnostics.Process.Start(startinfo);
	    }
	    catch (System.Exception except)
	    {
		String strMessage = except.Message.ToString() + "...\n\n";

		strMessage += "No application is associated with the specified file for this operation (" + strCompleteUrl + ").";

		KryptonMessageBox.Show(
		    strMessage,
		    "ERROR :: Internet Browser",
		    MessageBoxButtons.OK,
		    MessageBoxIcon.Exclamation);
	    }
	}

	private void btnFinished_Click(object sender, EventArgs e)
	{
	    // Both the no-update path and the failure path end here, since the button reads Cancel in
	    // every outcome.
	    this.Hide();
	    this.Close();
	}
    }
}
