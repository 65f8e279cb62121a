// Stand-in for the vendor's MSC.VC.ActiveForms library: the base of the host's user controls.
using System.Windows.Forms;

namespace MSC.VC.ActiveForms
{
    public class TvcBaseForm : UserControl
    {
        public string HelpFile { get; set; }
    }
}
