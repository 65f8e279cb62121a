/*
 * Drives the suicide-form list in the example's window, and the form it opens, through one dialog
 * handler (Answer) that replies to every modal window. Its replies come from state fields the test
 * sets before clicking. Picks and typed are queues used in order, onForm runs once the form is
 * shown before the form is closed, answer picks the message-box button, and spell picks the
 * spell-check reply. A click that opens a modal window only returns after that window closes, so
 * these fields must be set before the click. Open has to run first: it builds and shows the
 * window, then starts the handler. Dispose releases both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Example;
using GalvoZa.BEH.IBH.SUICIDE;
using GalvoZa.BEH.IBH.SUICIDE.CONTROLS;
using GalvoZa.BEH.MDAO.FORMS;
using MSC.VC.Common;
using Stubs;
using Xunit;
using static Tests.Dialogs;

namespace Tests
{
    /// <summary>
    /// The suicide forms list (ctlSUICIDE_FORM in the example's window) and
    /// the form it opens (frmSuicideInfo): list, record, view/edit and delete.
    /// </summary>
    public class SuicideFormTests : IDisposable
    {
        /// <summary>
        /// Both fields are set by Open from the example's window factory.
        /// </summary>
        protected Form window;
        protected ctlSUICIDE_FORM ctl;
        /// <summary>Filter texts for the choosers (or entries to pick, split by |) and answers for the free-text prompts, in order.</summary>
        protected readonly Queue<string> picks = new Queue<string>(), typed = new Queue<string>();
        /// <summary>What the test does in the suicide form once it is shown; the form is closed after.</summary>
        protected Action<frmSuicideInfo> onForm;
        /// <summary>The button a message box is answered with.</summary>
        protected string answer = "Yes";
        protected Dialogs dialogs;
        /// <summary>The suggestion the spell check is answered with (Change), or null (Cancel).</summary>
        protected string spell;
        /// <summary>Each message box shown: caption: text.</summary>
        protected readonly List<string> messages = new List<string>();

        /// <summary>
        /// xUnit creates an instance for each test, so the server data and context are reset before
        /// each one.
        /// </summary>
        public SuicideFormTests()
        {
            MServer.Load();
            Host.SetContext(new Dictionary<string, string>());
        }

        /// <summary>
        /// The ?. operator covers tests that fail before Open has run.
        /// </summary>
        public void Dispose()
        {
            dialogs?.Dispose();
            window?.Dispose();
        }

        /// <summary>
        /// The context is set before the window is built, so the window is created for that user.
        /// DoEvents lets the shown window handle its pending messages before controls are used.
        /// </summary>
        protected void Open(bool allPatients = false, string user = null)
        {
            if (user != null) Host.SetContext(new Dictionary<string, string> { ["user"] = user });
            window = Program.Window004(allPatients, out ctl);
            window.Show();
            Application.DoEvents();
            dialogs = new Dialogs(Answer);
        }

        /// <summary>
        /// Cases are tried in order. Form types come first, then window titles, and any other
        /// window is treated as a message box.
        /// </summary>
        private void Answer(Form form)
        {
            switch (form)
            {
                case frmSuicideInfo f:
                    // Posted so the test action runs inside the form's own modal loop after it
                    // shows. The form is closed only if it is still open, since saving or deleting
                    // may already have closed it.
                    f.BeginInvoke((Action)(() => { onForm?.Invoke(f); if (!f.IsDisposed && f.Visible) f.Close(); }));
                    break;
                case frmMChooser c:
                    // One name goes into the filter. Several names, such as "OTHER DRUG|TOBACCO",
                    // clear the filter and select every item whose second column matches. Dequeue
                    // throws if the test queued nothing for this chooser.
                    string[] names = picks.Dequeue().Split('|');
                    Find<TextBox>(c, "txtFilter").Text = names.Length > 1 ? "" : names[0];
                    if (names.Length > 1)
                        foreach (ListViewItem item in Find<ListView>(c, "lvItems").Items) item.Selected = names.Contains(item.SubItems[1].Text);
                    Click(c, "btnOK");
                    break;
                case frmInputFreeText t:
                    Find<TextBox>(t, "txtInput").Text = typed.Dequeue();
                    Click(t, "btnOK");
                    break;
                // Prints from the preview, then closes it.
                case Form p when p.Text.StartsWith("Print Preview"):
                    Click(p, "btnPrint");
                    p.Close();
                    break;
                case Form picker when picker.Text == "Select Patient":
                    // Always takes the third patient in the picker.
                    Find<ListBox>(picker, "lstPatients").SelectedIndex = 2;
                    Click(picker, "btnOK");
                    break;
                case Form c when c.Text == "Spell Check":
                    var suggestions = Find<ListBox>(c, "lstSuggestions");
                    // A null spell answer selects nothing and presses Cancel, which leaves the
                    // text unchanged.
                    suggestions.SelectedItem = spell;
                    Click(c, spell == null ? "btnCancel" : "btnChange");
                    break;
                default:
                    // Records the caption and the non-public message text. The button whose text,
                    // with '&' removed, equals answer is clicked, so "&Yes" matches "Yes". With no
                    // such button, the window is closed.
                    messages.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form));
                    var button = All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                    if (button != null) button.PerformClick(); else form.Close();
                    break;
            }
        }

        /// <summary>
        /// Returns the first control with that name anywhere below parent. The cast throws if it is
        /// of another type.
        /// </summary>
        protected static T Find<T>(Control parent, string name) where T : Control =>
            (T)parent.Controls.Find(name, true).First();

        /// <summary>Clicks a control (also one on a tab page not shown) as the user would.</summary>
        protected static void Click(Control parent, string name) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find<Control>(parent, name), new object[] { EventArgs.Empty });

        /// <summary>
        /// Opens the chooser of a data selector. A pick must already be queued for Answer to use.
        /// </summary>
        protected static void Choose(Control form, string selector) => Click(Find<ctlDataSelector>(form, selector), "btnChoose");

        /// <summary>The list's rows in view order: date of act|patient|provider|act.</summary>
        protected List<string> Rows()
        {
            // The grid's source is read as a DataView. When the grid is unbound, this gives an
            // empty list.
            var view = Find<DataGrid>(ctl, "grdSuicide").DataSource as DataView;
            return view == null ? new List<string>() : view.Cast<DataRowView>()
                .Select(r => ((DateTime)r["DATEOFACT"]).ToString("MM/dd/yyyy") + "|" + r["PATIENT"] + "|" + r["PROVIDER"] + "|" + r["ACT"]).ToList();
        }

        /// <summary>Selects the list's row of that date of act and opens it with Edit/View.</summary>
        protected void Edit(string dateOfAct)
        {
            // The row index is taken from the same view order that Rows uses, so the current cell
            // lands on the first row with that date.
            Find<DataGrid>(ctl, "grdSuicide").CurrentCell = new DataGridCell(Rows().FindIndex(r => r.StartsWith(dateOfAct)), 0);
            Click(ctl, "btnEdit");
        }

        /// <summary>What the form shows: provider, community, date, combos, disposition, methods, overdose rows, factors, narrative.</summary>
        protected static string Shown(frmSuicideInfo f) => string.Join("|", new[]
        {
            Find<ctlDataSelector>(f, "cdsProvider").Text, Find<ctlDataSelector>(f, "cdsCommunity").Text,
            Find<CtlMaskedDatePicker>(f, "mdpDateOfAct").DateValue.ToString("MM/dd/yyyy"),
            Find<ComboBox>(f, "cboRelationshipStatus").Text, Find<ComboBox>(f, "cboEducation").Text, Find<ComboBox>(f, "cboEmploymentStatus").Text,
            Find<ComboBox>(f, "cboSelfDestructiveAct").Text, Find<ComboBox>(f, "cboPreviousAttempts").Text, Find<ComboBox>(f, "cboLocationOfAct").Text,
            Find<ctlDataSelector>(f, "cdsDisposition").Text,
            string.Join(",", All(f).OfType<CheckBox>().Where(c => c.Checked).Select(c => c.Name).OrderBy(n => n)),
            string.Join(",", Find<ListView>(f, "lvODUsing").Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text + ":" + i.SubItems[5].Text)),
            Find<TextBox>(f, "txtNarrative").Text
        });

        /// <summary>
        /// IndexOf gives -1 for missing text, which clears the selection.
        /// </summary>
        protected static void Select(Control f, string combo, string text)
        {
            var box = Find<ComboBox>(f, combo);
            box.SelectedIndex = box.Items.IndexOf(text);
        }

        /// <summary>Fills every required field of a new form, with choosers and an OTHER overdose substance.</summary>
        protected void Fill(frmSuicideInfo f)
        {
            // Each pick is queued before its click, because Choose blocks until Answer has
            // dequeued it and closed the chooser.
            picks.Enqueue("DOC"); Choose(f, "cdsProvider");
            picks.Enqueue("LAKE"); Choose(f, "cdsCommunity");
            Select(f, "cboRelationshipStatus", "MARRIED");
            Select(f, "cboEducation", "SOME COLLEGE");
            Select(f, "cboEmploymentStatus", "STUDENT");
            Select(f, "cboSelfDestructiveAct", "SUICIDE ATTEMPT");
            Select(f, "cboPreviousAttempts", "ONE");
            Select(f, "cboLocationOfAct", "SCHOOL");
            picks.Enqueue("OUTPATIENT"); Choose(f, "cdsDisposition");
            Find<CheckBox>(f, "chkMethodOverdose").Checked = true;
            picks.Enqueue("ASPIRIN"); Click(f, "btnODUsingAdd");
            // The second add picks the OTHER entry and answers the free-text prompt. This is how
            // the later Shown text gets "OTHER MEDICATION:HOUSEHOLD CLEANER".
            picks.Enqueue("OTHER MED"); typed.Enqueue("HOUSEHOLD CLEANER"); Click(f, "btnODUsingAdd");
            Find<CheckBox>(f, "chkSANone").Checked = true;
            Find<CheckBox>(f, "chkCFFinancial").Checked = true;
            Find<TextBox>(f, "txtNarrative").Text = "Taken to the clinic by a friend.";
        }

        [Fact]
        public void ListsThePatientsFormsAndFollowsAPatientChange()
        {
            Open();
            Assert.Equal(new[] { "11/05/2026|DEMO,PATIENT ONE|PROVIDER,ALICE|IDEATION WITH PLAN", "09/10/2026|DEMO,PATIENT ONE|DOCTOR,CAROL|SUICIDE ATTEMPT" }, Rows());
            // Changing the patient reloads the list for that patient. Index 0 gives no rows and
            // hides Add.
            Find<ComboBox>(window, "cboPatient").SelectedIndex = 3;
            Assert.Equal(new[] { "07/15/2026|SAMPLE,MARY ANN|PROVIDER,ALICE|SELF-HARM WITHOUT INTENT" }, Rows());
            Find<ComboBox>(window, "cboPatient").SelectedIndex = 0;
            Assert.Empty(Rows());
            Assert.False(Find<Button>(ctl, "btnAdd").Visible);
        }

        /// <summary>
        /// User 101 sees all four forms, including the sensitive patient's. User 103 sees three
        /// without that patient.
        /// </summary>
        [Theory]
        [InlineData("101", 4)]
        [InlineData("103", 3)]
        public void AllPatientsByDateHidesSensitivePatientsWithoutAKey(string user, int count)
        {
            Open(true, user);
            Find<DateTimePicker>(ctl, "dtpStartDate").Value = new DateTime(2026, 1, 1);
            Click(ctl, "btnDisplay");
            Assert.Equal(count, Rows().Count);
            Assert.Equal(count == 4, Rows().Any(r => r.Contains("TEST,SENSITIVE")));
        }

        [Fact]
        public void AllPatientsByDateShowsTheFormsAfterAFetchOfHiddenOnes()
        {
            // five forms of the sensitive patient, dated before the others: the server's first fetch (five) holds only them
            for (int ien = 5; ien <= 9; ien++)
                MServer.Rows("suicide.forms").AddRange(new[] { ien + "^.01^471101" + ien.ToString("00") + "20260000000002", ien + "^.03^101", ien + "^.04^2",
                    ien + "^.06^32601" + ien.ToString("00"), ien + "^.13^I", ien + "^.18^32601" + ien.ToString("00") });
            // User 103 may not see the added forms, so a first fetch holding only them yields
            // nothing visible. The three visible forms must still appear.
            Open(true, "103");
            Find<DateTimePicker>(ctl, "dtpStartDate").Value = new DateTime(2026, 1, 1);
            Click(ctl, "btnDisplay");
            Assert.Equal(new[] { "11/05/2026|DEMO,PATIENT ONE|PROVIDER,ALICE|IDEATION WITH PLAN", "09/10/2026|DEMO,PATIENT ONE|DOCTOR,CAROL|SUICIDE ATTEMPT",
                "07/15/2026|SAMPLE,MARY ANN|PROVIDER,ALICE|SELF-HARM WITHOUT INTENT" }, Rows());
        }

        [Fact]
        public void AddSavesTheFormAndEditShowsWhatWasSaved()
        {
            Open();
            string entered = null, shown = null;
            // The form's contents are captured before saving, so they can be compared with what
            // Edit shows later.
            onForm = f => { Fill(f); entered = Shown(f); Click(f, "btnSave"); };
            Click(ctl, "btnAdd");
            string today = DateTime.Today.ToString("MM/dd/yyyy");
            Assert.Contains(today + "|DEMO,PATIENT ONE|DOCTOR,CAROL|SUICIDE ATTEMPT", Rows());
            // The new form's .01 value holds today's date without slashes. For example, 03/04/2026
            // gives "4711030420260000000001".
            Assert.Contains("5^.01^4711" + today.Replace("/", "") + "0000000001", MServer.Rows("suicide.forms"));
            onForm = f => shown = Shown(f);
            Edit(today);
            Assert.Equal("DOCTOR,CAROL|LAKEVIEW|" + today + "|MARRIED|SOME COLLEGE|STUDENT|SUICIDE ATTEMPT|ONE|SCHOOL|OUTPATIENT REFERRAL|"
                + "chkCFFinancial,chkMethodOverdose,chkSANone|ASPIRIN:,OTHER MEDICATION:HOUSEHOLD CLEANER|Taken to the clinic by a friend.", entered);
            Assert.Equal(entered, shown);
        }

        [Fact]
        public void EditShowsTheStoredFormAndSavesAChange()
        {
            Open();
            string shown = null;
            onForm = f =>
            {
                // The stored values are captured before the change and save.
                shown = Shown(f);
                Select(f, "cboSelfDestructiveAct", "SELF-HARM WITHOUT INTENT");
                Find<CheckBox>(f, "chkCFLegal").Checked = true;
                Click(f, "btnSave");
            };
            Edit("09/10/2026");
            Assert.Equal("DOCTOR,CAROL|ANYTOWN|09/10/2026|SINGLE|HIGH SCHOOL GRADUATE OR GED|UNEMPLOYED|SUICIDE ATTEMPT|NONE|HOME|OUTPATIENT REFERRAL|"
                + "chkCFFinancial,chkCFMental,chkMethodHanging,chkSANone||Found by a family member and taken to the clinic.\r\nSafety plan made with the patient.", shown);
            Assert.Contains("09/10/2026|DEMO,PATIENT ONE|DOCTOR,CAROL|SELF-HARM WITHOUT INTENT", Rows());
            onForm = f => shown = Shown(f);
            Edit("09/10/2026");
            Assert.Contains("|chkCFFinancial,chkCFLegal,chkCFMental,chkMethodHanging,chkSANone||", shown);
            // After the save, form 1 must have exactly one "^1101!" row, not a second copy.
            Assert.Single(MServer.Rows("suicide.forms"), r => r.StartsWith("1,") && r.Contains("^1101!"));
        }

        [Fact]
        public void EditThatCannotBeFiledKeepsTheStoredFormAndStaysOpen()
        {
            Open();
            bool? open = null;
            onForm = f =>
            {
                // the form's community is taken out of the community file while the form is open
                MServer.Rows("suicide.communities").RemoveAll(r => r.StartsWith("1^"));
                Find<CheckBox>(f, "chkCFLegal").Checked = true;
                Click(f, "btnSave");
                // The form stays open because the save could not be filed.
                open = f.Visible;
            };
            Edit("09/10/2026");
            Assert.Contains(messages, s => s.Contains("The value '1' for field .07"));
            Assert.True(open);
            // Apart from its "^4100!" rows, form 1's stored rows must be unchanged.
            Assert.Equal(new[] { "1,1^1101!.01^2", "1,1^1301!.01^9", "1,2^1301!.01^8" },
                MServer.Rows("suicide.forms").Where(r => r.StartsWith("1,") && !r.Contains("^4100!")));
        }

        [Fact]
        public void SubstanceAddKeepsTheTypedNameOnItsOtherRow()
        {
            // The new type lets one chooser pick two substances at once.
            MServer.Rows("suicide.substancetypes").Add("8^TOBACCO");
            Open();
            string[] rows = null;
            onForm = f =>
            {
                Find<CheckBox>(f, "chkSAAlcoholAndDrugs").Checked = true;
                picks.Enqueue("OTHER DRUG|TOBACCO"); typed.Enqueue("KRATOM"); Click(f, "btnSAAdd");
                rows = Find<ListView>(f, "lvSASubstances").Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text + ":" + i.SubItems[5].Text).ToArray();
            };
            Edit("09/10/2026");
            Assert.Equal(new[] { "OTHER DRUG:KRATOM", "TOBACCO:" }, rows);
        }

        [Fact]
        public void AddFromTheAllPatientsListConfirmsOrPicksThePatient()
        {
            Open(true);
            Find<DateTimePicker>(ctl, "dtpStartDate").Value = new DateTime(2026, 1, 1);
            Click(ctl, "btnDisplay");
            // "No" rejects the current patient, which brings up the patient picker. The form's
            // action resets answer to "Yes" before filling.
            answer = "No";
            onForm = f => { answer = "Yes"; Fill(f); Click(f, "btnSave"); };
            Click(ctl, "btnAdd");
            Assert.Contains("Confirm Patient: The current patient context is 'DEMO,PATIENT ONE', is this the patient you wish to enter a suicide form for?", messages);
            Assert.Contains(DateTime.Today.ToString("MM/dd/yyyy") + "|SAMPLE,MARY ANN|DOCTOR,CAROL|SUICIDE ATTEMPT", Rows());
        }

        [Fact]
        public void DeleteWithTheKeyRemovesTheForm()
        {
            Open();
            // answer is still "Yes", which confirms the delete.
            onForm = f => Click(f, "btnDelete");
            Edit("09/10/2026");
            Assert.Contains("Confirm Delete: Really delete the displayed suicide form?", messages);
            Assert.Equal(new[] { "11/05/2026|DEMO,PATIENT ONE|PROVIDER,ALICE|IDEATION WITH PLAN" }, Rows());
            Assert.DoesNotContain(MServer.Rows("suicide.forms"), r => r.StartsWith("1^") || r.StartsWith("1,"));
            // Once the modal form has closed, the main window must take input again.
            Assert.True(AcceptsInput(window));
            var grid = Find<DataGrid>(ctl, "grdSuicide");
            // A left mouse-down just inside row 0's cell selects that row, the way a user's click
            // would. Edit must then open the other remaining form.
            var cell = grid.GetCellBounds(0, 2);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0) });
            string shown = null;
            onForm = f => shown = Shown(f);
            Click(ctl, "btnEdit");
            Assert.StartsWith("PROVIDER,ALICE|", shown);
        }

        /// <summary>Whether the window takes input, as the windowing layer keeps it (a modal form disables its owner).</summary>
        protected static bool AcceptsInput(Form form) =>
            (bool)typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("IsEnabled", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { form.Handle });

        [Fact]
        public void DeleteIsNotOfferedWithoutTheKey()
        {
            Open(false, "103");
            bool? offered = null;
            // User 103 lacks the key.
            onForm = f => offered = Find<Button>(f, "btnDelete").Visible;
            Edit("09/10/2026");
            Assert.False(offered);
        }

        [Theory]
        [InlineData("provider", "Provider is required")]
        [InlineData("date", "Date of act is required")]
        [InlineData("grade", "highest grade completed is required")]
        [InlineData("grade 12", "between 1 and 11")]
        [InlineData("location", "you must enter a text description of the location")]
        [InlineData("disposition", "you must enter a text description of the disposition")]
        [InlineData("overdose", "you must list the Substance Used to overdose")]
        [InlineData("method", "you must enter a description of the method")]
        [InlineData("factor", "you must enter a description of the contributing factor")]
        [InlineData("community", "All of the fields on the Suicide Report Form")]
        public void SaveNeedsTheRequiredFields(string missing, string message)
        {
            Open();
            // "No" answers the validation message. answer is reset to "Yes" after Save, for
            // whatever is asked when the form is closed. The list keeps its two rows, since
            // nothing was saved.
            answer = "No";
            onForm = f =>
            {
                Fill(f);
                if (missing == "provider") Click(Find<ctlDataSelector>(f, "cdsProvider"), "btnClear");
                if (missing == "date") Find<CtlMaskedDatePicker>(f, "mdpDateOfAct").ClearDate();
                // "grade" leaves the grade box empty ("grade".Substring(5) is ""). "grade 12" puts
                // "12" there, outside the allowed 1 to 11.
                if (missing.StartsWith("grade")) { Select(f, "cboEducation", "LESS THAN 12 YEARS"); Find<TextBox>(f, "txtEduOther").Text = missing.Substring(5).Trim(); }
                if (missing == "location") Select(f, "cboLocationOfAct", "OTHER");
                if (missing == "disposition") { picks.Enqueue("OTHER"); Choose(f, "cdsDisposition"); }
                if (missing == "overdose") Find<ListView>(f, "lvODUsing").Items.Clear();
                if (missing == "method") Find<CheckBox>(f, "chkMethodOther").Checked = true;
                if (missing == "factor") Find<CheckBox>(f, "chkCFOther").Checked = true;
                if (missing == "community") Find<ctlDataSelector>(f, "cdsCommunity").Clear();
                Click(f, "btnSave");
                answer = "Yes";
            };
            Click(ctl, "btnAdd");
            Assert.Contains(messages, s => s.Contains(message));
            Assert.Equal(2, Rows().Count);
        }

        [Fact]
        public void UnknownClearsTheOtherChoicesOnlyWhenConfirmed()
        {
            Open();
            string after = null;
            onForm = f =>
            {
                // The method's Unknown is refused, so Hanging stays checked. The factors' Unknown
                // is confirmed, which clears Financial and Mental.
                answer = "No";
                Find<CheckBox>(f, "chkMethodUnknown").Checked = true;
                answer = "Yes";
                Find<CheckBox>(f, "chkCFUnknown").Checked = true;
                after = Shown(f);
            };
            Edit("09/10/2026");
            Assert.Equal(2, messages.Count(s => s.StartsWith("Confirm 'UNKNOWN'")));
            Assert.Contains("|chkCFUnknown,chkMethodHanging,chkSANone|", after);
        }

        /// <summary>The text of each PDF the PDF printer writes from now on (other programs may print to it too).</summary>
        private static Func<List<string>> PdfsFromNow()
        {
            // The returned function lists the folder on each call and converts with pdftotext only
            // the files missing from this snapshot.
            string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            var before = System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder) : new string[0];
            return () => (System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder) : new string[0]).Except(before).Select(pdf =>
            {
                var info = new System.Diagnostics.ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false };
                using (var run = System.Diagnostics.Process.Start(info)) { string text = run.StandardOutput.ReadToEnd(); run.WaitForExit(); return text; }
            }).ToList();
        }

        [Fact]
        public void PrintShowsAndPrintsTheStoredForm()
        {
            var pdfs = PdfsFromNow();
            Open();
            onForm = f => Click(f, "btnPrint");
            Edit("09/10/2026");
            Assert.Contains(dialogs.Seen, s => s.StartsWith("Print Preview - IHS STANDARD SUICIDE FORM"));
            string text = null;
            // Tries 180 times at half-second steps, up to 90 seconds in all, for a PDF holding the
            // form's stored number.
            for (int i = 0; i < 180 && text == null; i++, System.Threading.Thread.Sleep(500))
                text = pdfs().FirstOrDefault(t => t.Contains("4711091020260000000001"));
            Assert.NotNull(text);
            foreach (string value in new[] { "*** CONFIDENTIAL PATIENT INFORMATION ***", "IHS STANDARD SUICIDE FORM", "Patient: DEMO,PATIENT ONE", "Provider: DOCTOR,CAROL",
                "Date of Act: 09/10/2026", "Self Destructive Act: SUICIDE ATTEMPT", "HANGING", "HISTORY OF MENTAL ILLNESS", "Safety plan made with the patient." })
                Assert.Contains(value, text);
        }

        [Fact]
        public void PrintWarnsAboutUnsavedEdits()
        {
            Open();
            answer = "No";
            // The edit is unsaved, so Print warns. Answering "No" means no preview is shown.
            onForm = f => { Find<TextBox>(f, "txtNarrative").Text = "Changed."; Click(f, "btnPrint"); answer = "Yes"; };
            Edit("09/10/2026");
            Assert.Contains(messages, s => s.StartsWith("Print Warning: You have not saved your changes."));
            Assert.DoesNotContain(dialogs.Seen, s => s.StartsWith("Print Preview"));
        }

        [Theory]
        [InlineData("unconscious", "The patient was fond unconscious at home.")]
        [InlineData(null, "The patient was fond unconscous at home.")]
        public void SpellCheckReplacesAMisspeltWordUnlessCancelled(string choice, string expected)
        {
            // A null choice cancels the spell check and leaves the misspelling. A word choice
            // replaces it.
            Open();
            spell = choice;
            string narrative = null;
            onForm = f =>
            {
                Find<TextBox>(f, "txtNarrative").Text = "The patient was fond unconscous at home.";
                Click(f, "btnSpellCheckNarrative");
                narrative = Find<TextBox>(f, "txtNarrative").Text;
            };
            Edit("09/10/2026");
            Assert.Contains(dialogs.Seen, s => s.StartsWith("Spell Check: Not in dictionary: unconscous"));
            Assert.Equal(expected, narrative);
        }
    }
}
