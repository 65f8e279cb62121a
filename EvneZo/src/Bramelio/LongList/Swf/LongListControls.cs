/*
 * WinForms parts of a lookup list for the Model: the text entry (EntryTextBox), the list of rows
 * (ListBoxView) and a scheduler on the form's thread (FormsScheduler).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Bramelio.LongList.Swf
{
    /// <summary>
    /// The entry box: Enter activates, the arrow keys move the list's selection.
    /// </summary>
    public class EntryTextBox : TextBox, IViewEntry
    {
        public event EventHandler Activated = delegate { };
        public event EventHandler UpPressed = delegate { };
        public event EventHandler DownPressed = delegate { };

        /// <summary>
        /// Return counts as an input key, so the box itself gets it in OnKeyDown instead of the
        /// form treating it as a dialog key such as the accept button.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Return || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Only Return, Up and Down are taken over; any other key returns before Handled is
            // set, so typing works as in a plain text box.
            switch (e.KeyCode)
            {
                case Keys.Return: Activated(this, EventArgs.Empty); break;
                case Keys.Up: UpPressed(this, EventArgs.Empty); break;
                case Keys.Down: DownPressed(this, EventArgs.Empty); break;
                default: return;
            }
            // Marking the key handled and suppressing it keeps the text box from also acting on
            // it, for example moving the caret on Up or Down.
            e.Handled = e.SuppressKeyPress = true;
        }
    }

    /// <summary>
    /// The rows of the model's list, kept in step with it item by item (not bound, so nothing is
    /// selected unless the model or the user selects it).
    /// </summary>
    public class ListBoxView : ListBox, IView
    {
        private BindingList<LongListEntry> _model;

        public event EventHandler SelectionChanged = delegate { };
        public event EventHandler<LongListRowsActivatedEventArgs> RowsActivated = delegate { };
        public event EventHandler ListScrolled = delegate { };

        public BindingList<LongListEntry> Model
        {
            set
            {
                // The handler is detached from the previous list so a replaced list stops changing
                // the rows; the Reset call then fills the rows from the new list at once.
                if (_model != null) _model.ListChanged -= OnListChanged;
                _model = value;
                _model.ListChanged += OnListChanged;
                OnListChanged(_model, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        public int[] SelectedIndexes
        {
            get { return SelectedIndices.Cast<int>().ToArray(); }
        }

        public void UnselectAll() { ClearSelected(); }
        public bool IndexIsSelected(int index) { return index >= 0 && index < Items.Count && GetSelected(index); }
        public void SelectIndex(int? index) { if (index.HasValue) SelectedIndex = index.Value; else ClearSelected(); }
        public void ScrollToTop() { if (Items.Count > 0) TopIndex = 0; }
        /// <summary>
        /// The index is clamped into the rows, so index 12 with 5 rows scrolls row 4 to the top.
        /// </summary>
        public void ScrollToIndex(int index) { if (Items.Count > 0) TopIndex = Math.Max(0, Math.Min(index, Items.Count - 1)); }

        public bool GetVisibleRange(out int? first, out int? last)
        {
            first = last = null;
            if (Items.Count == 0) return false;
            first = TopIndex;
            // The rows that fit are the client height divided by the row height, at least one.
            // Example: height 95, rows 13 high, TopIndex 3 and 20 rows give 95/13 = 7, so last =
            // min(19, 3 + 7 - 1) = 9.
            last = Math.Min(Items.Count - 1, TopIndex + Math.Max(1, ClientSize.Height / Math.Max(1, ItemHeight)) - 1);
            return true;
        }

        public void ActivateSelection()
        {
            if (SelectedIndices.Count > 0) RowsActivated(this, new LongListRowsActivatedEventArgs(new List<int[]> { SelectedIndexes }));
        }

        public void MoveSelection(Direction direction)
        {
            if (Items.Count == 0) return;
            // With no selection, SelectedIndex is -1, so Forward gives 0 and Backward gives -2,
            // which the clamp below turns into 0; at either end the selection stays put.
            int i = SelectedIndex + (direction == Direction.Forward ? 1 : -1);
            SelectedIndex = Math.Max(0, Math.Min(Items.Count - 1, i));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectionChanged(this, e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            ActivateSelection();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ListScrolled(this, e);
        }

        /// <summary>
        /// Single adds, deletes and changes are copied by index; every other kind of change, Reset
        /// included, rebuilds all rows inside BeginUpdate and EndUpdate, so the box redraws once.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded: Items.Insert(e.NewIndex, _model[e.NewIndex].Text); break;
                case ListChangedType.ItemDeleted: Items.RemoveAt(e.NewIndex); break;
                case ListChangedType.ItemChanged: Items[e.NewIndex] = _model[e.NewIndex].Text; break;
                default:
                    BeginUpdate();
                    Items.Clear();
                    Items.AddRange(_model.Select(r => (object)r.Text).ToArray());
                    EndUpdate();
                    break;
            }
        }
    }

    /// <summary>
    /// Runs actions on the thread of the forms through one-shot timers; the returned action stops
    /// one that has not run yet.
    /// </summary>
    public class FormsScheduler : IScheduler
    {
        public Action Schedule(Action action)
        {
            return Schedule(action, 1);
        }

        public Action Schedule(Action action, int delayMs)
        {
            // This is the Windows Forms timer, whose Tick runs on the thread that pumps the form's
            // messages; its interval must be positive, hence at least 1 ms.
            var timer = new Timer { Interval = Math.Max(1, delayMs) };
            timer.Tick += (s, e) =>
            {
                // Disposing before running the action makes the timer fire only once.
                timer.Dispose();
                action();
            };
            timer.Start();
            // Calling the returned Dispose before the first Tick stops the timer, so the action
            // never runs.
            return timer.Dispose;
        }
    }
}
