using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BEHChartReview;
using CSS_Encounter;

namespace Example
{
    public static partial class Program
    {
        /// <summary>005: ChartReview in the host's window for the current patient and visit.</summary>
        private static void Start005(List<string> args)
        {
            using (var form = ChartReviewWindow(args.FirstOrDefault()))
                Application.Run(form);
        }

        /// <summary>
        /// The host's window: ChartReview, and the host's buttons that call its encounter events
        /// (Save encounter: Pending, Commit: Committed), sign the e-signature queue (SIGN events),
        /// fire REFRESH and, when a stub is given, fire it as a CHARTREVIEW event.
        /// </summary>
        public static Form ChartReviewWindow(string chartReviewStub)
        {
            var form = new Form { Text = "Chart review - " + Host.Session.Patient.Name + " - " + Host.Session.Encounter.VisitStr, Width = 560, Height = 160 };
            var control = new ChartReview { Name = "chartReview", Top = 4, Left = 4 };
            control.Disposed += (s, e) =>
            {
                foreach (string name in new[] { "CHARTREVIEW", "SIGN", "CONTEXT", "REFRESH" })
                    Host.Session.EventUnsubscribe(name, control);
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            void Add(string name, string text, System.Action click)
            {
                var button = new Button { Name = name, Text = text, AutoSize = true };
                button.Click += (s, e) => click();
                buttons.Controls.Add(button);
            }
            Add("btnSave", "Save encounter", () => ((ICSS_EncounterEvents)control).Pending(false));
            Add("btnCommit", "Commit", () => ((ICSS_EncounterEvents)control).Committed());
            Add("btnSign", "Sign", () => new BEHESigService.ESigServiceClass().Sign());
            Add("btnRefresh", "Refresh", () => Host.Session.EventFireLocal("REFRESH", ""));
            if (!string.IsNullOrEmpty(chartReviewStub))
                Add("btnChartReview", "CHARTREVIEW " + chartReviewStub, () => Host.Session.EventFireLocal("CHARTREVIEW", chartReviewStub));
            form.Controls.Add(control);
            form.Controls.Add(buttons);
            return form;
        }
    }
}
