/*
 * Calls the print methods of the service by reflection with the sample XML files, then checks
 * three results: the PDFs the PDF queue writes, the first four fields of each print-log row on the
 * server, and the status events on the session. The constructor reloads the server data, resets
 * the context and clears the event log before each test, so every count starts from this test
 * alone. The tests edit server rows first to take away a template, a default or a printer. A
 * Dialogs handler answers each window the call shows. Clicks that open another modal window are
 * posted with BeginInvoke, so that window runs in its own loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EvneZo;
using Example;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// EvneZoService's print methods as the example calls them, with the example's input files, printing
    /// to the CUPS queue PDF (cups-pdf writes ~/PDF; pdftotext reads the pages back).
    /// </summary>
    public class EvneZoPrintingTests
    {
        /// <summary>
        /// With HOME unset, the path is just "PDF", so it resolves against the working directory.
        /// </summary>
        private static readonly string PdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "", "PDF");

        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one. The
        /// event log has to be empty because the tests count status events in it.
        /// </summary>
        public EvneZoPrintingTests()
        {
            MServer.Load();
            Host.SetContext(new Dictionary<string, string>());
            Host.Session.EventLog.Clear();
        }

        /// <summary>
        /// Climbs parent directories from the build output until one holds example/002, then reads
        /// the named file there. If no ancestor has that folder, Parent eventually gives null and
        /// the loop throws.
        /// </summary>
        private static string Input(string name)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "example", "002"))) dir = dir.Parent;
            return File.ReadAllText(Path.Combine(dir.FullName, "example", "002", name));
        }

        /// <summary>
        /// Finds the public method by name and passes the XML as its only argument. The cast
        /// requires the method to return bool. The service is disposed after each call. An
        /// exception thrown inside the method comes back wrapped in TargetInvocationException.
        /// </summary>
        private static bool Call(string method, string xml)
        {
            using (var service = new EvneZoService())
                return (bool)typeof(EvneZoService).GetMethod(method).Invoke(service, new object[] { xml });
        }

        /// <summary>
        /// Runs the call and returns the text of each PDF it printed, oldest first (other parts
        /// print to the same queue: only pages with an order on them count).
        /// </summary>
        private static List<string> Printed(Action call, int expected)
        {
            // The folder may not exist yet, and GetFiles on a missing folder would throw.
            Directory.CreateDirectory(PdfDir);
            // Only names missing from this snapshot count as output of the call.
            var before = new HashSet<string>(Directory.GetFiles(PdfDir));
            call();
            // Polls once a second for up to 60 seconds and stops early once the expected number of
            // pages is found. For example, with expected 3 and only two matching PDFs after five
            // passes, the loop runs again.
            var watch = Stopwatch.StartNew();
            List<string> texts;
            do
            {
                Thread.Sleep(1000);
                // Empty files are skipped, so they are picked up on a later pass once they have
                // content. Files are sorted by write time so the result is oldest first. pdftotext
                // writes each file's text to standard output ("-"), and only texts containing
                // "Order" are kept.
                texts = Directory.GetFiles(PdfDir).Where(f => !before.Contains(f) && new FileInfo(f).Length > 0)
                    .OrderBy(f => File.GetLastWriteTimeUtc(f)).Select(f => Run("pdftotext", "\"" + f + "\" -")).Where(t => t.Contains("Order")).ToList();
            } while (texts.Count < expected && watch.Elapsed.TotalSeconds < 60);
            // After the timeout this can hold fewer than expected, and the callers assert the
            // count.
            return texts;
        }

        /// <summary>
        /// Reads all of standard output before WaitForExit, so a full pipe cannot block the child
        /// while the test waits on it.
        /// </summary>
        private static string Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true, UseShellExecute = false }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }

        /// <summary>
        /// Splits each printlog row on '^' and keeps the first four fields. For example, a row
        /// "745^PDF^0^^x" becomes "745^PDF^0^", with its fourth field empty.
        /// </summary>
        private static List<string> PrintLog => MServer.Rows("printlog").Select(r => string.Join("^", r.Split('^').Take(4))).ToList();

        /// <summary>
        /// Find searches nested controls. Single throws unless exactly one control has that name.
        /// </summary>
        private static void Click(Form form, string button) => ((Button)form.Controls.Find(button, true).Single()).PerformClick();

        /// <summary>
        /// The click is queued on the form's thread, so the Dialogs handler returns first and the
        /// form's modal loop performs the click.
        /// </summary>
        private static void Post(Form form, string button) => form.BeginInvoke((Action)(() => Click(form, button)));

        /// <summary>
        /// Each case gives the method, its input file, the texts expected on the one PDF separated
        /// by '|', and the print-log rows expected separated by '|'. The number of rows also sets
        /// how many "STATUS^Order " events are expected. The prescriptions case gives two rows, so
        /// two events.
        /// </summary>
        [Theory]
        [InlineData("PrintPrescription", "prescriptions.xml", "Rx: IBUPROFEN 400MG TAB|Rx Ref#: 26121801|SCHEDULE II -|DEA#: AP1234563", "745^PDF^0^|746^PDF^0^")]
        [InlineData("PrintOrderForSignature", "orders.xml", "In-house pharmacy use only.|Order: LORAZEPAM 1MG TAB|SCHEDULE III-V", "801^PDF^2^")]
        [InlineData("PrintReceipt", "receipts.xml", "Dispensed: AMOXICILLIN 500MG CAP|Patient: SAMPLE,MARY ANN|Dispensed: LISINOPRIL 10MG TAB", "901^PDF^^|902^PDF^^")]
        public void PrintsSilentlyWithTheTemplatesLogsAndFiresStatus(string method, string file, string texts, string log)
        {
            string xml = Input(file);
            bool printed = false;
            // One PDF is expected even when two rows are logged, as in the prescriptions case.
            var pdf = Printed(() => printed = Call(method, xml), 1);

            Assert.True(printed);
            Assert.Single(pdf);
            foreach (string text in texts.Split('|'))
                Assert.Contains(text, pdf[0]);
            Assert.Equal(log.Split('|'), PrintLog);
            Assert.Equal(log.Split('|').Length, Host.Session.EventLog.Count(e => e.StartsWith("STATUS^Order ")));
        }

        [Fact]
        public void PreviewShowsThePagesAndLogsNothing()
        {
            // With a user whose prompt is on, the print dialog appears instead of a silent print.
            Host.SetContext(new Dictionary<string, string> { ["user"] = "103" });   // prompt on
            int pages = -1;
            bool printed = true;
            Form print = null;
            // Clicks are posted, so that the windows they open are answered in their own loops.
            using (var dialogs = new Dialogs(form =>
            {
                // The first window is the print dialog: it is kept in print, and its preview
                // button is posted. The second window is the preview. Refresh makes the control
                // lay out its pages, and the page array is counted. The preview is then closed and
                // cancel is posted on the print dialog, so the call returns without printing.
                if (form is PrintPreviewDialog preview)
                {
                    var control = preview.Controls.Cast<Control>().OfType<PrintPreviewControl>().Single();
                    control.Refresh();
                    // The rendered pages are held in a non-public field, found by its type. Single
                    // requires exactly one field of that type.
                    var rendered = control.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Single(f => f.FieldType == typeof(PreviewPageInfo[]));
                    pages = ((PreviewPageInfo[])rendered.GetValue(control)).Length;
                    preview.Close();
                    Post(print, "cancelButton");
                }
                else
                    Post(print = form, "previewButton");
            }))
            {
                printed = Call("PrintPrescription", Input("prescriptions.xml"));
                // The dialog's recorded entry must name both prescription templates and the PDF
                // printer.
                Assert.Contains(dialogs.Seen, s => s.StartsWith("Print: ") && s.Contains("RX STANDARD") && s.Contains("RX CONTROLLED CII") && s.Contains("PDF"));
            }
            Assert.Equal(2, pages);
            // Cancelling after the preview makes the call return false and leaves the print log
            // empty.
            Assert.False(printed);
            Assert.Empty(PrintLog);
        }

        [Fact]
        public void BatchPrintsOneDocumentPerPrinterAndKind()
        {
            string xml = Input("batch.xml");
            bool printed = false;
            // The batch holds a prescription, an order and a receipt, and each prints as its own
            // document, read back in write order.
            var pdf = Printed(() => printed = Call("PrintOrders", xml), 3);

            Assert.True(printed);
            Assert.Equal(3, pdf.Count);
            Assert.Contains("Rx: METFORMIN 500MG TAB", pdf[0]);
            Assert.Contains("Order: MORPHINE 15MG TAB", pdf[1]);
            Assert.Contains("SCHEDULE II", pdf[1]);
            Assert.Contains("Dispensed: ATORVASTATIN 20MG TAB", pdf[2]);
            Assert.Contains("Patient: DEMO,PATIENT ONE", pdf[2]);
            // Each item is logged under its own kind: prescription 0, order 2, receipt none.
            Assert.Equal(new[] { "1001^PDF^0^", "1002^PDF^2^", "1003^PDF^^" }, PrintLog);
            // One status event is expected for each of the three logged items.
            Assert.Equal(3, Host.Session.EventLog.Count(e => e.StartsWith("STATUS^")));
        }

        [Fact]
        public void ANeededReasonIsAskedAndLoggedWithItsComment()
        {
            // Only the 745 item's flag is switched, so only that item asks for a reason. Its log
            // row then shows 2 in the third field instead of the 0 seen without a reason, with the
            // reason and comment in the fourth field.
            string xml = Input("prescriptions.xml").Replace("<OrderID>745</OrderID><RxRefNum>26121801</RxRefNum><DEA></DEA><NeedsReason>False",
                "<OrderID>745</OrderID><RxRefNum>26121801</RxRefNum><DEA></DEA><NeedsReason>True");
            bool printed = false;
            using (var dialogs = new Dialogs(form =>
            {
                // IndexOf returns -1 when the text is absent, which leaves the list with no
                // selection.
                var list = (ListBox)form.Controls.Find("reasonListBox", true).Single();
                list.SelectedIndex = list.Items.IndexOf("Pt: Rx lost");
                form.Controls.Find("commentTextBox", true).Single().Text = "lost in the mail";
                Click(form, "okButton");
            }))
                Printed(() => printed = Call("PrintPrescription", xml), 1);

            Assert.True(printed);
            Assert.Equal(new[] { "745^PDF^2^Print Reason: Pt: Rx lost, Comment: lost in the mail", "746^PDF^0^" }, PrintLog);
        }

        [Fact]
        public void CancellingTheReasonPrintsNothing()
        {
            // Every NeedsReason is switched to True, and every reason dialog is cancelled. The
            // call returns false and logs nothing.
            string xml = Input("prescriptions.xml").Replace("<NeedsReason>False", "<NeedsReason>True");
            using (new Dialogs(form => Click(form, "cancelButton")))
                Assert.False(Call("PrintPrescription", xml));
            Assert.Empty(PrintLog);
        }

        /// <summary>
        /// Each case breaks one condition for a silent print. The print dialog must then show once,
        /// the call must return false, and nothing may be logged. The method and file default to
        /// the prescription call.
        /// </summary>
        [Theory]
        [InlineData("user", "103")]                                  // prompt on for this user
        [InlineData("default", "BEHORX PRINT FORMATS^SYS^PC^")]      // no default CII template
        [InlineData("default", "BEHORX PRINT FORMATS^SYS^OF^", "PrintOrderForSignature", "orders.xml")]   // no default C35 template
        [InlineData("printer", "BEHORX PRINT FORMAT TYPE^SYS^PN^")]  // the default printer is not installed
        [InlineData("prompt", "System")]                             // the prompt saved unset, no level holding it
        public void SilentOnlyWithTheDefaultsAndThePromptOff(string change, string value, string method = "PrintPrescription", string file = "prescriptions.xml")
        {
            // Rows gives the list the server answers from, so editing it changes what the service
            // reads.
            var rows = MServer.Rows("parameters");
            if (change == "user") Host.SetContext(new Dictionary<string, string> { ["user"] = value });
            else if (change == "printer")
            {
                // Appending GONE to that row leaves the stored printer name matching no installed
                // printer. FindIndex gives -1, and the indexer throws, if no row has that prefix.
                rows[rows.FindIndex(r => r.StartsWith(value))] = value + "GONE";
                // nor a printer chosen at an earlier print of this process
                typeof(EvneZoService).Assembly.GetType("EvneZo.Printing.CustomPrintDialogPresenter")
                    .GetField("session_printer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            else if (change == "prompt")
            {
                // After the prompt rows are removed, the preferences editor is opened and saved
                // with the level given by value.
                rows.RemoveAll(r => r.StartsWith("BEHORX PRINT PROMPT^"));
                // Posting the selection and the OK click lets the editor finish showing before it
                // is answered.
                using (new Dialogs(form => form.BeginInvoke((Action)(() =>
                {
                    var level = (ComboBox)form.Controls.Find("promptLevelComboBox", true).Single();
                    // Items are matched by their displayed text through GetItemText, since the
                    // combo's items need not be strings.
                    level.SelectedIndex = level.Items.Cast<object>().Select(level.GetItemText).ToList().IndexOf(value);
                    Click(form, "okButton");
                }))))
                using (var service = new EvneZoService())
                    service.EditPrinterPreferences();
            }
            else rows.RemoveAll(r => r.StartsWith(value));
            // This Dialogs has no handler.
            using (var dialogs = new Dialogs())
            {
                Assert.False(Call(method, Input(file)));
                Assert.Single(dialogs.Seen, s => s.StartsWith("Print: "));
            }
            Assert.Empty(PrintLog);
        }

        [Fact]
        public void NoTemplatesForAKindGivesTheWarning()
        {
            // Removes every template row containing "^PC^", leaving the prescription print with no
            // template of that kind.
            MServer.Rows("templates").RemoveAll(r => r.Contains("^PC^"));
            Form print = null;
            using (var dialogs = new Dialogs(form =>
            {
                // The print dialog's print button is posted. The next window, the warning, is
                // closed, and then cancel is posted on the print dialog so the call can return
                // false.
                if (form.Text == "Print") Post(print = form, "printButton");
                else { form.Close(); Post(print, "cancelButton"); }
            }))
            {
                Assert.False(Call("PrintPrescription", Input("prescriptions.xml")));
                Assert.Contains(dialogs.Seen, s => s.StartsWith("Template Required: "));
            }
            Assert.Empty(PrintLog);
        }

        [Fact]
        public void AStoredTemplateThatCannotBeLoadedFailsThePrint()
        {
            // The template row stays but its lines are removed, so the template is found yet
            // cannot be loaded, and a "Print Failed" message is shown.
            MServer.Rows("templatelines").RemoveAll(r => r.StartsWith("RX STANDARD^"));
            using (var dialogs = new Dialogs())
            {
                Assert.False(Call("PrintPrescription", Input("prescriptions.xml")));
                Assert.Contains(dialogs.Seen, s => s.StartsWith("Print Failed: "));
            }
            Assert.Empty(PrintLog);
        }
    }
}
