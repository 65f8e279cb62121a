/*
 * Embedded browser window for reference sites. Construction loads the site list from two RPCs into
 * cboSite. Choosing a site, calling SetURI or typing sets txtURL, whose TextChanged handler starts
 * navigation. A 100-slot history array, with count as the current position, grows on each
 * completed page and is walked by Back and Forward. Closing the form fires INFOBUTTON.CLOSE with
 * the text given to SetNotifyInfo.
 */
using System;
using System.Windows.Forms;

namespace EvviMex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class IEForm : Form
    {
        /// <summary>
        /// History of visited URLs; count is the index of the current page and starts at 0.
        /// </summary>
        string[] SiteMemoryArray = new string[100];
        int count = 0;
        private string m_sNotifyInfo = "";

        public IEForm()
        {
            InitializeComponent();
            LoadSites();
        }

        private void IEForm_Load(object sender, EventArgs e)
        {
            // Navigates to the selected site plus search term only when SetURI left the URL box
            // empty. Slot 0 of the history then holds whatever the box contains at load.
            if (txtURL.Text == "")
                WebBrowser.Navigate(cboSite.SelectedValue.ToString() + txtSearch.Text);
            SiteMemoryArray[count] = txtURL.Text;
        }

        private void txtURL_TextChanged(object sender, EventArgs e)
        {
            // Any assignment to txtURL.Text runs this handler and starts a navigation, including
            // assignments from SetURI, the site box, Back, Forward or the Navigated handler.
            if (string.IsNullOrEmpty(txtURL.Text)) return;
            if (txtURL.Text.Equals("about:blank")) return;
            if (!txtURL.Text.StartsWith("http://") &&
                !txtURL.Text.StartsWith("https://"))
            {
                txtURL.Text = "http://" + txtURL.Text;
            }
            try
            {
                WebBrowser.Navigate(new Uri(txtURL.Text));
            }
            catch (UriFormatException) { } // didn't type a valid uri
        }

        public void SetURI(string uri)
        {
            txtURL.Text = uri;
        }

        /// <summary>
        /// The stored text is sent with INFOBUTTON.CLOSE when the form closes; it stays empty if
        /// this is never called.
        /// </summary>
        public void SetNotifyInfo(string notifyInfo)
        {
            m_sNotifyInfo = notifyInfo;
        }

        private void txtURL_Click(object sender, EventArgs e)
        {
            txtURL.SelectAll();
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            WebBrowser.Navigate(txtURL.Text);
        }
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Steps back one slot and navigates there; Forward is enabled because a later slot now
            // exists.
            if (count > 0)
            {
                count--;
                txtURL.Text = SiteMemoryArray[count];
                WebBrowser.Navigate(txtURL.Text);
                btnForward.Enabled = true;
            }

        }
        private void btnForward_Click(object sender, EventArgs e)
        {
            // Moves to the next slot, then briefly advances count again to test whether the slot
            // after it is empty or past the end, disabling Forward if so. Example: from count 2 it
            // shows slot 3 and tests slot 4, leaving count at 3.
            if (count < 99)
            {
                count++;
                txtURL.Text = SiteMemoryArray[count];
                WebBrowser.Navigate(txtURL.Text);
                btnBack.Enabled = true;
                count++;
                if (count == 100 || SiteMemoryArray[count] == null)
                {
                    btnForward.Enabled = false;
                }
                count--;
            }
        }


        /// <summary>
        /// Progress reaches 10 here, 90 after Navigated and 100 at DocumentCompleted.
        /// </summary>
        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            lblDone.Visible = false;
            tsProgressBar.Visible = true;
            tsProgressBar.Value = 0;
            tsProgressBar.Minimum = 0;
            tsProgressBar.Maximum = 100;
            tsProgressBar.Step = 10;
            tsProgressBar.PerformStep();
        }

        private void WebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            tsProgressBar.Step = 80;
            tsProgressBar.PerformStep();
            txtURL.Text = WebBrowser.Url.ToString();
            lblOpening.Text = "Openning: " + txtURL.Text;
            lblOpening.Visible = true;
        }

        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            tsProgressBar.Step = 10;
            tsProgressBar.PerformStep();
            tsProgressBar.Visible = false;
            lblOpening.Visible = false;
            lblDone.Visible = true;

            // A completed page that differs from the current slot is appended as the next slot, so
            // reloading the same URL adds no entry; with all 100 slots used it replaces the last.
            // The slots after it (pages left by Back) are cleared, so Forward has none to go to.
            if (SiteMemoryArray[count].ToString() != WebBrowser.Url.ToString())
            {
                if (count < 99)
                    count++;
                SiteMemoryArray[count] = txtURL.Text;
                Array.Clear(SiteMemoryArray, count + 1, 99 - count);
                btnForward.Enabled = false;
            }

            if (count > 0)
            {
                btnBack.Enabled = true;
            }
            else
            {
                btnBack.Enabled = false;
            }
        }

        internal void SetSearch(string searchData)
        {
            txtSearch.Text = searchData;
        }

        private void IEForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //IEForm_FormClosing when user close the form directly (eg clicking 'x')
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        /// <summary>
        /// Each comma-separated entry is split by MFunctions.U, with piece 1 as the site name and
        /// piece 3 as the base URL. Reading stops at the first empty entry. If an entry contains
        /// the default site text, the default becomes that entry's name.
        /// </summary>
        private void LoadSites()
        {
            System.Collections.ArrayList Sites = new System.Collections.ArrayList();
            string[] a;
            string DefaultSURL, S;

            cboSite.Items.Clear();

            DefaultSURL = MSC.VC.Common.VCInit.CallRPCStr("BEHWEB DEFSURL", "");

            S = MSC.VC.Common.VCInit.VCSession().CallRPCList("BEHWEB GETSITES", "");
            var Lines = new System.Collections.ArrayList();
            MSC.VC.Common.Utility.CommaTextToList(S, Lines);
            a = (string[])Lines.ToArray(typeof(string));
            foreach (string x in a)
            {
                if (x == "")
                {
                    break;
                }
                if (x.Contains(DefaultSURL))
                    DefaultSURL = MSC.VC.Common.MFunctions.Piece(x, MSC.VC.Common.MFunctions.U); //if exists, replace with the default, else keep the old
                Sites.Add(new URLs(
                    MSC.VC.Common.MFunctions.Piece(x, MSC.VC.Common.MFunctions.U),
                    MSC.VC.Common.MFunctions.Piece(x, MSC.VC.Common.MFunctions.U,3))
                    );
            }

            cboSite.DataSource = Sites;
            cboSite.DisplayMember = "SiteName";
            cboSite.ValueMember = "URL";
            int DefaultIndex = cboSite.FindStringExact(DefaultSURL);
            if (DefaultIndex >= 0)
                cboSite.SelectedIndex = DefaultIndex;
        }

        private void cboSite_SelectedValueChanged(object sender, EventArgs e)
        {
            // Joins the site's base URL and the search term; assigning txtURL.Text starts the
            // navigation through txtURL_TextChanged.
            txtURL.Text = cboSite.SelectedValue.ToString() + txtSearch.Text;
        }

        /// <summary>
        /// DoEvents lets pending messages run before the close event goes to the session.
        /// </summary>
        private void IEForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //IEForm_FormClosed when closed by caller (direct close not triggered)
            Application.DoEvents();
            MSC.VC.Common.VCInit.VCSession().EventFireLocal("INFOBUTTON.CLOSE", m_sNotifyInfo);
        }

    }
}
