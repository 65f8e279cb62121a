/*
 * Tests drive EvneZoService's modal template editor and printer preference dialogs from a Dialogs
 * watcher. EditTemplate and EditPreferences start the service call and recognize the editor form
 * by type name. They post the test's steps to it with BeginInvoke, close it if it is still open,
 * and hand every other window to an optional second answer. After the service call returns,
 * results are read back from MServer through GETTEMPL text, GETPAR values, table rows and the call
 * log. Each test reloads the stub data, so edits never carry over between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EvneZo;
using Example;
using Stubs;
using Xunit;
using static Tests.Dialogs;

namespace Tests
{
    /// <summary>
    /// Editing the print templates and the printer preferences through EvneZoService, as the
    /// example calls it.
    /// </summary>
    public class EvneZoEditorTests
    {
        public EvneZoEditorTests()
        {
            MServer.Load();
            Host.SetContext(new Dictionary<string, string>());
        }

        /// <summary>
        /// A control Name match is tried first; otherwise a button is matched by caption with
        /// '&amp;' removed, which is how message box buttons such as "OK" or "No" are reached.
        /// First throws if neither matches.
        /// </summary>
        private static Button Button(Control parent, string text) =>
            parent.Controls.Find(text, true).OfType<Button>().Concat(All(parent).OfType<Button>().Where(b => b.Text.Replace("&", "") == text)).First();

        /// <summary>
        /// Looks up the protected handler on the control's runtime type by its exact (EventArgs)
        /// signature and raises it.
        /// </summary>
        private static void Raise(Control control, string method) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null)
                .Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>
        /// Lines are joined with "\n" so the asserts can match several XML lines at once.
        /// </summary>
        private static string Template(string name) => string.Join("\n", MServer.Call("BEHORXFM GETTEMPL", new object[] { name }));

        /// <summary>
        /// The fourth argument is "B" only when an instance is given; the returned lines are
        /// concatenated without a separator.
        /// </summary>
        private static string GetPar(string name, string entity, string instance = "") =>
            string.Join("", MServer.Call("CIAVMRPC GETPAR", new object[] { name, entity, instance, instance == "" ? "" : "B" }));

        /// <summary>
        /// Selects by displayed text rather than by item object, since items may be any type.
        /// </summary>
        private static void Pick(ComboBox box, string text) =>
            box.SelectedIndex = box.Items.Cast<object>().Select(box.GetItemText).ToList().IndexOf(text);

        /// <summary>Opens the template editor on a type and one of its templates, then does the rest.</summary>
        private static Dialogs EditTemplate(string type, string template, Action<Form> rest, Action<Form> others = null)
        {
            var dialogs = new Dialogs(form =>
            {
                // Windows other than the editor go to others, or are closed when none is given.
                if (form.GetType().Name != "TemplateEditorDialog") { (others ?? (f => f.Close()))(form); return; }
                // Run after the answer returns: the answers' timer does not tick while it runs.
                form.BeginInvoke((Action)(() =>
                {
                    Pick(Find<ComboBox>(form, "templateTypeComboBox"), type);
                    Pick(Find<ComboBox>(form, "templateComboBox"), template);
                    // The steps run only after the type and template are selected, so they act on
                    // that template's rows.
                    rest(form);
                    // Closing the editor ends its modal loop, which lets EditTemplates return and
                    // the using blocks finish.
                    if (form.Visible) form.Close();
                }));
            });
            // Both objects are disposed before returning; the caller only reads Seen, which stays
            // filled after the timer stops.
            using (dialogs)
            using (var service = new EvneZoService())
                service.EditTemplates();
            return dialogs;
        }

        private static void SetCell(Form form, string description, int column, object value)
        {
            var grid = Find<DataGridView>(form, "dataGridView");
            // Column 1 holds the field description; First throws if no row has it.
            var row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == description);
            row.Cells[column].Value = value;
        }

        private static void SetActiveOn(Form form, string text)
        {
            var box = Find<TextBox>(form, "activeOnDateTimeTextBox");
            box.Text = text;
            // Raising OnValidated after the text change is the step the tests rely on for the
            // editor to take the date.
            Raise(box, "OnValidated");
        }

        [Fact]
        public void EditedTemplateIsWhatGettemplReturns()
        {
            var seen = EditTemplate("Prescription (Non-C)", "RX COMPACT", form =>
            {
                SetCell(form, "Drug Name", 3, 5);
                SetCell(form, "Provider", 0, true);
                SetCell(form, "Provider", 3, 7);
                Button(form, "addFreeTextButton").PerformClick();
                Button(form, "previewButton").PerformClick();
                Button(form, "okButton").PerformClick();
            }, f =>
            {
                // The free-text dialog is filled and confirmed; the preview and any other window
                // are just closed, still recorded in Seen.
                if (f.GetType().Name == "NewFreeTextFieldDialog")
                {
                    Find<TextBox>(f, "labelTextBox").Text = "NO REFILLS WITHOUT A VISIT";
                    Button(f, "okButton").PerformClick();
                }
                else f.Close();
            }).Seen;

            Assert.Contains(seen, s => s.StartsWith("Template Preview"));
            // Removing double spaces strips the indentation, e.g. "    <Line>5</Line>" becomes
            // "<Line>5</Line>", so the asserts can compare element sequences.
            string xml = Template("RX COMPACT").Replace("  ", "");
            Assert.Contains("<Id>DrugName</Id>\n<Label />\n<Line>5</Line>", xml);
            Assert.Contains("<Id>Provider</Id>\n<Line>7</Line>", xml);
            Assert.Contains("<Id>FreeText</Id>\n<Label>NO REFILLS WITHOUT A VISIT</Label>", xml);
            // The fourth piece of the templates row must still be empty; it is the piece that
            // marking a template inactive fills.
            Assert.Contains("RX COMPACT^PN^3260101^", MServer.Rows("templates"));

            // Reopened, the editor shows the change.
            var shown = new List<object>();
            // A second service call opens a fresh editor, so the values shown come from the stored
            // template.
            EditTemplate("Prescription (Non-C)", "RX COMPACT", form =>
            {
                var rows = Find<DataGridView>(form, "dataGridView").Rows.Cast<DataGridViewRow>();
                shown.Add(rows.First(r => (string)r.Cells[1].Value == "Drug Name").Cells[3].Value);
                // The added free-text field is expected as the last row, with column 0 true and
                // its label in column 2.
                shown.AddRange(new[] { rows.Last().Cells[0].Value, rows.Last().Cells[2].Value });
            });
            Assert.Equal(new object[] { 5, true, "NO REFILLS WITHOUT A VISIT" }, shown);
        }

        [Fact]
        public void OkWithoutActiveOnShowsTheMessageAndStoresNothing()
        {
            bool open = false;
            var seen = EditTemplate("Prescription (Non-C)", "RX STANDARD", form =>
            {
                SetActiveOn(form, "");
                Button(form, "okButton").PerformClick();
                // Read inside the steps because the editor is closed afterwards; true means OK
                // left it open.
                open = form.Visible;
            }).Seen;

            Assert.True(open);
            Assert.Contains(seen, s => s.StartsWith("Active On Required"));
            Assert.DoesNotContain(MServer.Log, c => c.StartsWith("BEHORXFM SETTEMPL"));
        }

        [Fact]
        public void ExportThenImportNeedsAFreeNameAndListsTheCopy()
        {
            // A fresh file name keeps runs apart. Export and import are both answered with this
            // same path, taken from the queue.
            string file = Path.Combine(Path.GetTempPath(), "template-" + Guid.NewGuid().ToString("N") + ".ptxml");
            // The first name is expected to be refused because it already exists, the second
            // accepted.
            var names = new Queue<string>(new[] { "RX STANDARD", "RX COPY" });
            var files = new Queue<string>(new[] { file, file });
            string refused = null;
            var seen = EditTemplate("Prescription (CII)", "RX CONTROLLED CII", form =>
            {
                Button(form, "exportButton").PerformClick();
                Button(form, "importButton").PerformClick();
                SetActiveOn(form, "12/18/2026");
                Button(form, "okButton").PerformClick();
            }, f =>
            {
                if (f.GetType().Name == "ImportedTemplateNameDialog")
                {
                    Find<TextBox>(f, "nameTextBox").Text = names.Dequeue();
                    Button(f, "okButton").PerformClick();
                    // The refusal text is read only while the name dialog stays open after OK.
                    refused = f.Visible ? Find<Label>(f, "messageLabel").Text : null;
                    if (f.Visible) { Find<TextBox>(f, "nameTextBox").Text = names.Dequeue(); Button(f, "okButton").PerformClick(); }
                }
                else if (f.GetType().Name.Contains("FileDialog") || All(f).OfType<Button>().Any(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open"))
                {
                    // The first editable combo box takes the path.
                    All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = files.Dequeue();
                    All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
                }
                else f.Close();
            }).Seen;

            Assert.Contains("SCHEDULE II - NO REFILLS", File.ReadAllText(file));
            Assert.Equal("A template named 'RX STANDARD' already exists.", refused);
            Assert.Empty(names);
            Assert.Equal("RX COPY^PC^3261218^", MServer.Find("templates", "RX COPY"));
            Assert.Contains("<Label>SCHEDULE II - NO REFILLS WITHOUT A NEW PRESCRIPTION</Label>", Template("RX COPY"));
            File.Delete(file);
        }

        [Fact]
        public void MarkInactiveOnceConfirmedDropsTheTemplateFromTheList()
        {
            List<string> listed = null;
            EditTemplate("Prescription (Non-C)", "RX STANDARD", form =>
            {
                // The confirmation box is answered with OK; the list read afterwards must hold
                // only the other template.
                Button(form, "markInactiveButton").PerformClick();
                listed = Find<ComboBox>(form, "templateComboBox").Items.Cast<object>().Select(Find<ComboBox>(form, "templateComboBox").GetItemText).ToList();
            }, f => Button(f, "OK").PerformClick());

            Assert.Equal(new[] { "RX COMPACT" }, listed);
            // The inactive template's row stays on the server with a non-empty fourth piece.
            Assert.NotEqual("", MServer.Piece(MServer.Find("templates", "RX STANDARD"), 4));
        }

        [Fact]
        public void TemplateWithoutAFontIsSaved()
        {
            // A stored template that names no font: the editor keeps it unset.
            MServer.Rows("templatelines").RemoveAll(r => r.StartsWith("RX STANDARD^<Font>"));
            Exception error = null;
            // Record.Exception catches a throw from OK inside the posted steps, so the test can
            // assert on it after the editor closes.
            EditTemplate("Prescription (Non-C)", "RX STANDARD", form => error = Record.Exception(() => Button(form, "okButton").PerformClick()));

            Assert.Null(error);
            Assert.Contains(MServer.Log, c => c.StartsWith("BEHORXFM SETTEMPL^RX STANDARD^"));
        }

        /// <summary>Runs the printer preferences as the given user; the answer works the dialog.</summary>
        private static Dialogs EditPreferences(string user, Action<Form> answer, Action<Form> others = null)
        {
            // The user is set in the host context before the service is created.
            Host.SetContext(new Dictionary<string, string> { ["user"] = user });
            var dialogs = new Dialogs(form =>
            {
                if (form.GetType().Name != "PrinterPreferencesDialog") { (others ?? (f => f.Close()))(form); return; }
                form.BeginInvoke((Action)(() =>
                {
                    answer(form);
                    if (form.Visible) form.Close();
                }));
            });
            using (dialogs)
            using (var service = new EvneZoService())
                service.EditPrinterPreferences();
            return dialogs;
        }

        [Fact]
        public void UserPrinterAndPromptAreStoredAndUsedByTheNextPrint()
        {
            // Only the user's own settings can make this print silent and send it to PDF.
            MServer.Rows("parameters").RemoveAll(r => r.StartsWith("BEHORX PRINT FORMAT TYPE^SYS^PN^") || r.StartsWith("BEHORX PRINT PROMPT^SYS^"));
            EditPreferences("102", form =>
            {
                Pick(Find<ComboBox>(form, "promptLevelComboBox"), "Current User");
                // Unchecked is expected to be stored as "0" at the user level.
                Find<CheckBox>(form, "promptCheckBox").CheckState = CheckState.Unchecked;
                Pick(Find<ComboBox>(form, "printerLevelComboBox"), "Current User");
                Pick(Find<ComboBox>(form, "templateTypeComboBox"), "Prescription (Non-C)");
                Pick(Find<ComboBox>(form, "printerComboBox"), "PDF");
                Button(form, "okButton").PerformClick();
            });

            Assert.Equal("PDF^PDF", GetPar("BEHORX PRINT FORMAT TYPE", "USR", "PN"));
            Assert.Equal("0", GetPar("BEHORX PRINT PROMPT", "USR"));

            using (var dialogs = new Dialogs())
            using (var service = new EvneZoService())
            {
                // The print must succeed without any window opening, and the printlog row is
                // expected to start with 745, PDF, 0, an empty piece and user 102.
                Assert.True(service.PrintPrescription("<Prescriptions><Prescription><OrderID>745</OrderID><DEA></DEA>" +
                    "<DrugName>IBUPROFEN 400MG TAB</DrugName><PatientName>DEMO,PATIENT ONE</PatientName></Prescription></Prescriptions>"));
                Assert.Empty(dialogs.Seen);
            }
            Assert.StartsWith("745^PDF^0^^102^", MServer.Rows("printlog").Single());
        }

        [Fact]
        public void LocationPrinterIsChosenFromTheServersLocations()
        {
            string chosen = null;
            EditPreferences("101", form =>
            {
                Pick(Find<ComboBox>(form, "printerLevelComboBox"), "Location");
                var entry = Find<TextBox>(form, "entityTextBox");
                entry.Text = "PH";
                // Enter in the entity box runs the location lookup, which must expand "PH" to
                // "PHARMACY" and log BEHORXF1 HOSPLOC.
                entry.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(entry, new object[] { new KeyEventArgs(System.Windows.Forms.Keys.Return) });
                chosen = entry.Text;
                Pick(Find<ComboBox>(form, "templateTypeComboBox"), "Prescription (Non-C)");
                Pick(Find<ComboBox>(form, "printerComboBox"), "PDF");
                Button(form, "okButton").PerformClick();
            });

            Assert.Equal("PHARMACY", chosen);
            Assert.Contains(MServer.Log, c => c.StartsWith("BEHORXF1 HOSPLOC^"));
            // The printer is stored under the chosen location's entity rather than the user's.
            Assert.Equal("PDF^PDF", GetPar("BEHORX PRINT FORMAT TYPE", "LOC.`13", "PN"));
        }

        [Fact]
        public void ANewLevelShowsItsOwnPrinterForTheChosenType()
        {
            string shown = null;
            EditPreferences("101", form =>
            {
                Pick(Find<ComboBox>(form, "printerLevelComboBox"), "Current User");
                Pick(Find<ComboBox>(form, "templateTypeComboBox"), "Prescription (Non-C)");
                // Switching the level after choosing a type must show the new level's printer for
                // that type, here the system's PDF.
                Pick(Find<ComboBox>(form, "printerLevelComboBox"), "System");
                shown = Find<ComboBox>(form, "printerComboBox").Text;
            });
            Assert.Equal("PDF", shown);
        }

        [Theory]
        [InlineData("101", "System,Division,Location,Current User", "System,Division,Current User")]
        [InlineData("102", "Current User", "Current User")]
        public void OnlyHoldersOfTheKeyGetLevelsAboveTheUser(string user, string printerLevels, string promptLevels)
        {
            string shown = null;
            // Item lists are joined with commas and the two combos are separated by "|", so one
            // string compares both.
            EditPreferences(user, form => shown = string.Join(",", Find<ComboBox>(form, "printerLevelComboBox").Items.Cast<object>())
                + "|" + string.Join(",", Find<ComboBox>(form, "promptLevelComboBox").Items.Cast<object>()));
            Assert.Equal(printerLevels + "|" + promptLevels, shown);
        }

        [Fact]
        public void ClearingAPrinterAsksFirst()
        {
            bool open = false;
            var seen = EditPreferences("101", form =>
            {
                Pick(Find<ComboBox>(form, "printerLevelComboBox"), "System");
                Pick(Find<ComboBox>(form, "templateTypeComboBox"), "Prescription (Non-C)");
                Pick(Find<ComboBox>(form, "printerComboBox"), "(none)");
                // Choosing "(none)" and pressing OK is expected to ask for confirmation. The
                // answer is No, so the editor stays open, no SETPAR is sent and the system value
                // is kept.
                Button(form, "okButton").PerformClick();
                open = form.Visible;
            }, f => Button(f, "No").PerformClick()).Seen;

            Assert.True(open);
            Assert.Contains(seen, s => s.StartsWith("Clear Default Printer"));
            Assert.DoesNotContain(MServer.Log, c => c.StartsWith("CIAVMRPC SETPAR"));
            Assert.Equal("PDF^PDF", GetPar("BEHORX PRINT FORMAT TYPE", "SYS", "PN"));
        }

        [Fact]
        public void EnterInAnEmptyListAndApplyWithoutATemplateTypeChangeNothing()
        {
            // With no divisions, Enter finds nothing to pick, and Apply is pressed with no
            // template type chosen; the test expects no exception, no confirmation and no SETPAR,
            // although a confirmation would be answered Yes.
            MServer.Rows("divisions").Clear();
            Exception error = null;
            var seen = EditPreferences("101", form => error = Record.Exception(() =>
            {
                Pick(Find<ComboBox>(form, "printerLevelComboBox"), "Division");
                var entry = Find<TextBox>(form, "entityTextBox");
                entry.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(entry, new object[] { new KeyEventArgs(System.Windows.Forms.Keys.Return) });
                Pick(Find<ComboBox>(form, "printerLevelComboBox"), "System");
                Button(form, "applyButton").PerformClick();
            }), f => Button(f, "Yes").PerformClick()).Seen;

            Assert.Null(error);
            Assert.DoesNotContain(seen, s => s.StartsWith("Clear Default Printer"));
            Assert.DoesNotContain(MServer.Log, c => c.StartsWith("CIAVMRPC SETPAR"));
        }
    }
}
