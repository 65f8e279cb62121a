/*
 * Dialog for choosing a reference site and searching it in Internet Explorer. The site list is
 * loaded from the BEHWEB RPCs on the first activation, into cboSite and the parallel Sites array.
 * Search opens the chosen site's URL with the search term appended, URL-encoded.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace EvviMex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class WebSearch : Form
    {
        public WebSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every activation; the list is loaded on the first only, so returning to the
        /// dialog keeps the chosen site.
        /// </summary>
        private void WebSearch_Activated(object sender, EventArgs e)
        {
            if (Sites == null)
                LoadSites();
        }
        public struct TSite
        {
            public string Name;
            public int IEN;
            public string URL;
        }

        TSite[] Sites;
        private void LoadSites()
        {
            string[] a;
            string DefaultSURL, S;

            cboSite.Items.Clear();
            DefaultSURL = MSC.VC.Common.VCInit.CallRPCStr("BEHWEB DEFSURL", "");

            S = MSC.VC.Common.VCInit.VCSession().CallRPCList("BEHWEB GETSITES", "");

            var Lines = new System.Collections.ArrayList();
            MSC.VC.Common.Utility.CommaTextToList(S, Lines);
            a = (string[])Lines.ToArray(typeof(string));

            Array.Resize<TSite>(ref Sites, a.Length);
            int i = 0;

            foreach (string x in a)
            {
                if (x != "")
                {
                    if (x.Contains(DefaultSURL))
                        DefaultSURL = MSC.VC.Common.MFunctions.Piece(x, MSC.VC.Common.MFunctions.U); //if exists, replace with the default, else keep the old

                    // The index returned by Add stores each site in Sites at the same position as
                    // its combo entry, and empty entries are skipped. Piece 2 must be numeric for
                    // Convert.ToInt16.
                    i = cboSite.Items.Add(MSC.VC.Common.MFunctions.Piece(x, MSC.VC.Common.MFunctions.U));
                    Sites[i].IEN = Convert.ToInt16(MSC.VC.Common.MFunctions.Piece(x, MSC.VC.Common.MFunctions.U, 2));
                    Sites[i].Name = MSC.VC.Common.MFunctions.Piece(x, MSC.VC.Common.MFunctions.U);
                    Sites[i].URL = MSC.VC.Common.MFunctions.Piece(x, MSC.VC.Common.MFunctions.U, 3);
                }
            }
            cboSite.SelectedItem = DefaultSURL;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Does nothing without a selection, although the button's DialogResult still closes
            // the dialog.
            if (cboSite.SelectedIndex < 0)
                return;
            Process.Start("iexplore", "\"" + (Sites[cboSite.SelectedIndex].URL + Uri.EscapeDataString(txtSearch.Text)).Replace("\"", "%22") + "\"");
        }

    }
}
