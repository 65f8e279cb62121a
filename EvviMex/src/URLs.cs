/*
 * Read-only pair of a reference site's display name and base URL, bound to IEForm's site box
 * through SiteName and URL.
 */
using System.Windows.Forms;

namespace EvviMex
{
    public class URLs
    {
        private string aSiteName;
        private string aURL;

        public URLs(string sSiteName, string sURL)
        {
            aSiteName = sSiteName;
            aURL = sURL;
        }
        public string SiteName
        {
            get { return aSiteName; }
        }
        public string URL
        {
            get { return aURL; }
        }
    }
}
