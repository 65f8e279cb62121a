/*
 * Tests open frmAddPCP directly against the MServer stub. Each one types into the category and
 * provider boxes, raising OnKeyUp through reflection to drive the lookups, then presses Save and
 * checks the "designatedproviders" rows, the server call log and the host's last event. Every test
 * reloads the stub data and resets the host context first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BEHPCP;
using Example;
using Stubs;
using Xunit;
using static Tests.Dialogs;

namespace Tests
{
    /// <summary>Add a designated provider for the patient (frmAddPCP as the example opens it).</summary>
    public class DesignatedProviderDialogTests
    {
        public DesignatedProviderDialogTests()
        {
            MServer.Load();
            Host.SetContext(new Dictionary<string, string>());
        }

        /// <summary>
        /// The text is set before OnKeyUp is raised so the handler sees it. Keys.None stands for an
        /// ordinary keystroke and Keys.Return for choosing.
        /// </summary>
        private static void Type(TextBox box, string text, Keys key = Keys.None)
        {
            box.Text = text;
            typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(box, new object[] { new KeyEventArgs(key) });
        }

        private static void PickBoth(frmAddPCP form)
        {
            // Each box is typed once plainly and once with Return; after Return the tests expect
            // the full names, e.g. "DOC" becomes "DOCTOR,CAROL".
            Type(Find<TextBox>(form, "txtCategory"), "DESIGNATED MENTAL");
            Type(Find<TextBox>(form, "txtCategory"), "DESIGNATED MENTAL", Keys.Return);
            Type(Find<TextBox>(form, "txtProvider"), "DOC");
            Type(Find<TextBox>(form, "txtProvider"), "DOC", Keys.Return);
        }

        [Fact]
        public void SavePicksStoreThePairAndFireRefresh()
        {
            using (var form = new frmAddPCP())
            {
                form.Show();
                PickBoth(form);
                Assert.Equal("DESIGNATED MENTAL HEALTH PROVIDER", Find<TextBox>(form, "txtCategory").Text);
                Assert.Equal("DOCTOR,CAROL", Find<TextBox>(form, "txtProvider").Text);
                form.btnSave.PerformClick();
            }
            // After Save the row must hold the category as picked, and the last host event must be
            // the refresh with Add.
            Assert.Contains("1^DESIGNATED MENTAL HEALTH PROVIDER^103", MServer.Rows("designatedproviders"));
            Assert.Equal("BEHPCP.REFRESH^Add", Host.Session.EventLog.Last());
        }

        [Fact]
        public void SaveStaysDisabledUntilBothArePicked()
        {
            using (var form = new frmAddPCP())
            {
                form.Show();
                Assert.False(form.btnSave.Enabled);
                Type(Find<TextBox>(form, "txtCategory"), "DESIGNATED", Keys.Return);
                Assert.False(form.btnSave.Enabled);
                Type(Find<TextBox>(form, "txtProvider"), "NURSE", Keys.Return);
                Assert.True(form.btnSave.Enabled);
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(Find<TextBox>(form, "txtProvider"), new object[] { System.EventArgs.Empty });
                Assert.False(form.btnSave.Enabled);
                Type(Find<TextBox>(form, "txtProvider"), "NURSE", Keys.Return);
                Assert.True(form.btnSave.Enabled);
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(Find<TextBox>(form, "txtCategory"), new object[] { System.EventArgs.Empty });
                Assert.False(form.btnSave.Enabled);
            }
        }

        [Fact]
        public void WithNoCategoriesFromTheServerThePrimaryProviderIsOffered()
        {
            // With the category rows cleared, the grid must hold only the primary provider entry.
            MServer.Rows("pcpcategories").Clear();
            using (var form = new frmAddPCP())
                Assert.Equal(new object[] { "DESIGNATED PRIMARY PROVIDER" },
                    Find<DataGridView>(form, "dgvCategory").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
        }

        [Fact]
        public void NothingIsStoredWithoutAPatient()
        {
            // Patient "0" in the context must stop Save before any row or BEHOPTPC SETBDP call.
            Host.SetContext(new Dictionary<string, string> { ["patient"] = "0" });
            using (var form = new frmAddPCP())
            {
                form.Show();
                PickBoth(form);
                form.btnSave.PerformClick();
            }
            Assert.Empty(MServer.Rows("designatedproviders"));
            Assert.DoesNotContain(MServer.Log, c => c.StartsWith("BEHOPTPC SETBDP"));
        }

        [Fact]
        public void AnErrorReplyIsShownByErrorCheck()
        {
            // User 999 exists only while the form opens. The lookup must still offer GONE after
            // the row is removed, and the save is then expected to be rejected with a message
            // caught by Dialogs.
            MServer.Rows("users").Add("999^GONE,PROVIDER^1^");
            using (var dialogs = new Dialogs())
            using (var form = new frmAddPCP())
            {
                form.Show();
                MServer.Rows("users").RemoveAll(r => r.StartsWith("999^"));
                Type(Find<TextBox>(form, "txtCategory"), "DESIGNATED", Keys.Return);
                Type(Find<TextBox>(form, "txtProvider"), "GONE");
                Type(Find<TextBox>(form, "txtProvider"), "GONE", Keys.Return);
                form.btnSave.PerformClick();
                Assert.Contains(dialogs.Seen, s => s.Contains("Invalid provider: 999"));
            }
            Assert.Empty(MServer.Rows("designatedproviders"));
        }
    }
}
