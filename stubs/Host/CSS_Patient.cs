// Stand-in for the host's CSS_Patient type library: the patient context object of the session.
using System.Linq;
using System.Windows.Forms;
using Stubs;

namespace CSS_Patient
{
    public interface ICSS_Patient
    {
        int Handle { get; set; }
        string Name { get; }
        string HRN { get; }
        void Select();
    }

    public interface ICSS_PatientEvents
    {
        void Canceled();
        void Committed();
        string Pending(bool Silent);
    }

    /// <summary>The current patient; setting Handle takes that patient's name and HRN from the server.</summary>
    [System.Runtime.InteropServices.Guid("3C5B7282-AC62-53EA-8EC4-67B8A5BFE348")] // distinct class ids for FindServiceByCLSID
    public class PatientClass : ICSS_Patient
    {
        public int Handle { get; set; }
        public string Name => MServer.Field("patients", Handle.ToString(), 2);
        public string HRN => MServer.Field("patients", Handle.ToString(), 3);

        /// <summary>The host's patient picker (a plain stand-in): the patient chosen from the server's list becomes the context patient; Cancel leaves it as it is.</summary>
        public void Select()
        {
            var ids = MServer.Rows("patients").Select(r => MServer.Piece(r, 1)).ToList();
            var list = new ListBox { Name = "lstPatients", Dock = DockStyle.Fill };
            list.Items.AddRange(ids.Select(id => MServer.Field("patients", id, 2)).ToArray());
            var ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            using (var form = new Form { Text = "Select Patient", ClientSize = new System.Drawing.Size(300, 200), AcceptButton = ok, StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(list);
                form.Controls.Add(ok);
                if (form.ShowDialog() == DialogResult.OK && list.SelectedIndex >= 0) Handle = int.Parse(ids[list.SelectedIndex]);
            }
        }
    }
}

namespace CSS_Patient.PATIENTArray
{
    /// <summary>Placeholder so the using line of the type library's namespace compiles.</summary>
    public static class PatientArrayNamespace { }
}
