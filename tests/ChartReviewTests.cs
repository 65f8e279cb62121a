/*
 * Tests the chart review window built by Program.ChartReviewWindow against the MServer stub. Each
 * test loads fresh server rows and opens the window. It then works the list buttons and their
 * popup menu as a user would, and checks three things: the button captions, the "pammarks" rows
 * and the count of logged BGOVUPD SET calls. A bracketed caption such as "[R]" is expected while a
 * mark is only queued, and the plain caption once it is stored. The ESigServiceClass queue is
 * static, and a Dialogs watcher closes every new window except the chart window itself, recording
 * what each one showed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BEHChartReview;
using BEHESigService;
using Example;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>Chart review marks (ChartReview in the host window as the example joins it).</summary>
    public class ChartReviewTests : IDisposable
    {
        /// <summary>
        /// Visit key that every stored mark is expected to carry; rows under any other key must not
        /// affect the buttons.
        /// </summary>
        private const string Visit = "11;3261218.09;A";
        private readonly Dialogs dialogs;
        /// <summary>
        /// Read by the Dialogs answer each time a window appears, so the answer skips whichever
        /// window Open stored last.
        /// </summary>
        private Form form;

        public ChartReviewTests()
        {
            // Reset before every test so rows, context and queued signatures from an earlier test
            // cannot change this one's results.
            MServer.Load();
            Host.SetContext(new Dictionary<string, string>());
            // The signing queue is static and outlives the window, so it must be emptied here or a
            // previous test's entry would be signed by this test's btnSign.
            ESigServiceClass.Queue.Clear();
            // The Dialogs instance records the open forms before Open runs, so the chart window
            // would count as new and be closed without this check.
            dialogs = new Dialogs(f => { if (f != form) f.Close(); });
        }

        /// <summary>The message boxes seen (the host window aside).</summary>
        private IEnumerable<string> Messages => dialogs.Seen.Where(s => !s.StartsWith("Chart review"));

        public void Dispose()
        {
            // Null when a test never called Open.
            form?.Dispose();
            dialogs.Dispose();
        }

        private void Open(string stub = null)
        {
            // A null stub means the window gets no stub data.
            form = Program.ChartReviewWindow(stub);
            form.Show();
        }

        /// <summary>
        /// Single throws on zero or several matches, so a renamed or duplicated button fails the
        /// test at once.
        /// </summary>
        private Button Button(string name) => (Button)form.Controls.Find(name, true).Single();

        private string Text(string name) => Button(name).Text.Trim();

        /// <summary>
        /// Only one popupMenu field is read whatever button was pressed, which is why the keyboard
        /// test checks the menu's item text to tell which list it serves.
        /// </summary>
        private ContextMenuStrip Menu() => (ContextMenuStrip)typeof(ChartReview)
            .GetField("popupMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.Controls["chartReview"]);

        /// <summary>Hovers over and clicks the list's button, as the mouse does, then opens its menu.</summary>
        private ContextMenuStrip Click(string name)
        {
            // Raises the protected OnMouseEnter before the click, as a real pointer would; the
            // keyboard test presses without it to cover the other path.
            typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Button(name), new object[] { EventArgs.Empty });
            Button(name).PerformClick();
            return Menu();
        }

        private void Choose(string name, int item)
        {
            // The menu is closed explicitly after the item click so the next Click starts from a
            // closed menu.
            Click(name).Items[item].PerformClick();
            Menu().Close();
        }

        /// <summary>
        /// Pieces are counted from 1. The row "1^1^" + Visit + "^7^3261218.1^101" gives "7^" +
        /// Visit + "^101", so the first piece of each entry is the mark kind.
        /// </summary>
        private IEnumerable<string> Marks => MServer.Rows("pammarks").Select(r => MServer.Piece(r, 4) + "^" + MServer.Piece(r, 3) + "^" + MServer.Piece(r, 6));

        /// <summary>
        /// Counts store attempts that reached the server, whether or not they succeeded.
        /// </summary>
        private int Stores => MServer.Log.Count(c => c.StartsWith("BGOVUPD SET^"));

        [Fact]
        public void TheButtonsShowTheServersMarksForTheVisit()
        {
            // Only this row matches Visit; the next row, for another visit key, must leave the
            // captions untouched.
            MServer.Rows("pammarks").Add("1^1^" + Visit + "^7^3261218.1^101");
            MServer.Rows("pammarks").Add("2^1^11;3261217.1;A^1^3261217.1^101");
            Open();
            Assert.Equal("Nds Rvwd", Text("btnPL"));
            Assert.Equal("Nds Rvwd", Text("btnAR"));
            Assert.Equal("R", Text("btnME"));
            Assert.Empty(Messages);
        }

        [Fact]
        public void ReviewedIsStoredWhenTheHostSigns()
        {
            Open();
            // Item 0 only queues the mark: the caption is bracketed and pammarks stays empty until
            // btnSign.
            Choose("btnPL", 0);
            Assert.Equal("[R]", Text("btnPL"));
            Assert.Empty(Marks);
            Button("btnSign").PerformClick();
            Assert.Equal(new[] { "1^" + Visit + "^101" }, Marks);
            Assert.Equal("R", Text("btnPL"));
            Assert.Empty(Messages);
        }

        [Fact]
        public void NoActiveIsStoredWithReviewedWhenTheHostSigns()
        {
            Open();
            Choose("btnAR", 1);
            Assert.Equal("[RN]", Text("btnAR"));
            Button("btnSign").PerformClick();
            // Two rows are stored, kinds 4 and 6; they are sorted because the order they are
            // written in is not fixed.
            Assert.Equal(new[] { "4", "6" }, Marks.Select(m => MServer.Piece(m, 1)).OrderBy(a => a));
            Assert.Equal("R N", Text("btnAR"));
        }

        [Fact]
        public void UpdatedFromChartReviewEventIsStoredAtPending()
        {
            // The stub string is passed to the window unread by the test; btnChartReview applies
            // it, and it is Save rather than Sign that stores it.
            Open("M^U^1");
            Button("btnChartReview").PerformClick();
            Assert.Equal("[U]", Text("btnME"));
            Assert.Empty(Marks);
            Button("btnSave").PerformClick();
            Assert.Equal(new[] { "8^" + Visit + "^101" }, Marks);
            Assert.Equal("U", Text("btnME"));
            Assert.Empty(Messages);
        }

        [Fact]
        public void CommitReloadsEveryMarkFromTheServerAndDropsUnsavedOnes()
        {
            Open();
            Choose("btnPL", 0);
            // The server row appears after the unsaved choice, so Commit must show the server's
            // state for every button and forget the queued PL mark.
            MServer.Rows("pammarks").Add("1^1^" + Visit + "^9^3261218.1^101");
            Button("btnCommit").PerformClick();
            Assert.Equal("Nds Rvwd", Text("btnPL"));
            Assert.Equal("N", Text("btnME"));
        }

        [Fact]
        public void ReviewedIsOfferedOnlyForAListWithActiveEntriesNoActiveOnlyWithoutAny()
        {
            Open();
            // Item 0 must be enabled for the problem list and item 1 disabled; for btnAR the
            // reverse is expected.
            var menu = Click("btnPL");
            Assert.True(menu.Items[0].Enabled);
            Assert.False(menu.Items[1].Enabled);
            Assert.Equal("No Active Problems", menu.Items[1].Text);
            menu.Close();
            menu = Click("btnAR");
            Assert.False(menu.Items[0].Enabled);
            Assert.True(menu.Items[1].Enabled);
            menu.Close();
        }

        [Fact]
        public void ASignedEntryLeavesTheQueueSoASecondSignStoresNothing()
        {
            Open();
            Choose("btnPL", 0);
            Button("btnSign").PerformClick();
            Button("btnSave").PerformClick();
            // After Save, the earlier Sign must have removed the entry from the queue, so exactly
            // one store is logged.
            Button("btnSign").PerformClick();
            Assert.Equal(1, Stores);
            Assert.Empty(Messages);
        }

        [Fact]
        public void AReviewedMarkKeepsItsDataThroughPendingUntilTheHostSigns()
        {
            Open();
            Choose("btnPL", 0);
            Button("btnSave").PerformClick();
            Button("btnSign").PerformClick();
            Assert.Equal(new[] { "1^" + Visit + "^101" }, Marks);
            Assert.Empty(Messages);
        }

        [Fact]
        public void AButtonPressedByKeyboardOpensTheMenuOfItsOwnList()
        {
            Open();
            // PerformClick without the hover simulates a keyboard press; item 1's text shows which
            // list the menu was built for.
            Button("btnAR").PerformClick();
            Assert.Equal("No Active Allergies", Menu().Items[1].Text);
            Menu().Close();
            // A mouse press on btnPL comes between the two keyboard presses, so the second btnAR
            // press must not reuse the PL menu.
            Click("btnPL").Close();
            Button("btnAR").PerformClick();
            Menu().Items[1].PerformClick();
            Menu().Close();
            Assert.Equal("[RN]", Text("btnAR"));
        }

        [Fact]
        public void AStoredUpdatedMarkIsNotSentAgainAtTheNextPending()
        {
            Open("P^U^1");
            Button("btnChartReview").PerformClick();
            Button("btnSave").PerformClick();
            // The second Save must find nothing new to send, leaving one logged store.
            Button("btnSave").PerformClick();
            Assert.Equal(1, Stores);
            Assert.Empty(Messages);
        }

        [Fact]
        public void AnEntryMarkedInactiveIsQueuedUnsignedAndNotStored()
        {
            // The test expects this stub's mark to be queued and shown as "[R]" while Sign stores
            // nothing.
            Open("P^R^1^^^1");
            Button("btnChartReview").PerformClick();
            Assert.Equal("[R]", Text("btnPL"));
            Button("btnSign").PerformClick();
            Assert.Empty(Marks);
        }

        [Fact]
        public void AMinusReplyIsShownAndTheMarkStaysUnsaved()
        {
            Open();
            Choose("btnPL", 0);
            // With the locations rows gone, the store is expected to fail. The only expected box
            // is captioned BGOVUPD SET with OK as its only other text, and the mark stays queued
            // and bracketed.
            MServer.Rows("locations").Clear();
            Button("btnSign").PerformClick();
            Assert.Equal(new[] { "BGOVUPD SET: OK" }, Messages);
            Assert.Empty(Marks);
            Assert.Equal("[R]", Text("btnPL"));
            Assert.Single(ESigServiceClass.Queue);
        }
    }
}
