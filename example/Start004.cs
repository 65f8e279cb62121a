using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalvoZa.BEH.IBH.SUICIDE.CONTROLS;
using Stubs;

namespace Example
{
    public static partial class Program
    {
        /// <summary>004: the suicide forms list for the current patient; with an argument, all patients' forms by date.</summary>
        private static void Start004(List<string> args)
        {
            using (var window = Window004(args.Count > 0, out _))
                Application.Run(window);
        }

        /// <summary>
        /// The host's window around ctlSUICIDE_FORM (PatientCentric false for all patients), with the
        /// host's patient box: a patient picked there becomes the context patient and is committed
        /// to the control through ICSS_PatientEvents, as the host does.
        /// </summary>
        public static Form Window004(bool allPatients, out ctlSUICIDE_FORM control)
        {
            var window = new Form { Text = "Suicide Forms", ClientSize = new Size(840, 330) };
            var suicide = control = new ctlSUICIDE_FORM { Dock = DockStyle.Fill };
            if (allPatients) suicide.PatientCentric = false;
            var patients = new ComboBox { Name = "cboPatient", DropDownStyle = ComboBoxStyle.DropDownList, Width = 300, Location = new Point(60, 4) };
            var ids = new[] { "0" }.Concat(MServer.Rows("patients").Select(p => MServer.Piece(p, 1))).ToList();
            patients.Items.AddRange(ids.Select(id => id == "0" ? "(none)" : MServer.Field("patients", id, 2)).ToArray());
            patients.SelectedIndex = System.Math.Max(0, ids.IndexOf(Host.Session.Patient.Handle.ToString()));
            patients.SelectedIndexChanged += (s, e) =>
            {
                Host.Session.Patient.Handle = int.Parse(ids[patients.SelectedIndex]);
                ((CSS_Patient.ICSS_PatientEvents)suicide).Committed();
            };
            var bar = new Panel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(new Label { Text = "Patient:", Location = new Point(4, 8), AutoSize = true });
            bar.Controls.Add(patients);
            window.Controls.Add(suicide);
            window.Controls.Add(bar);
            return window;
        }
    }
}
