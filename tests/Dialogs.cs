using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Answers the modal windows a test runs into: while it is in use, each form that opens over
    /// the ones there before is handed to the answer (which clicks, types or closes), and its
    /// caption and text are recorded.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly HashSet<Form> known;
        public readonly List<string> Seen = new List<string>();

        public Dialogs(Action<Form> answer = null)
        {
            known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // Mono's file dialogs open on the desktop folder and warn, modally, where there is none
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !known.Contains(f)).ToList())
                {
                    known.Add(form);
                    Seen.Add(form.Text + ": " + string.Join(" ", Texts(form)));
                    Action<Form> reply = answer ?? (f => f.Close());
                    // a window that another thread opened (a service call's callback) is answered on that thread
                    if (form.InvokeRequired) form.BeginInvoke(reply, form); else reply(form);
                }
            };
            timer.Start();
        }

        public static IEnumerable<string> Texts(Control control) =>
            All(control).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t));

        /// <summary>A control's controls, all levels down.</summary>
        public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        public static T Find<T>(Control parent, string name) where T : Control =>
            (T)parent.Controls.Find(name, true).Single();

        public void Dispose() => timer.Dispose();
    }
}
