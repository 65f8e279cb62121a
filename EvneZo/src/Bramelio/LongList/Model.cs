/*
 * Drives a type-ahead lookup list. It keeps a bindable list of entries, fills it page by page from
 * a search callback, and keeps the entry box text and the view selection in step. Typing schedules
 * a delayed match, which either selects a loaded entry that starts with the text or reloads the
 * list around the text. After each reload, EnsureItems reschedules itself through the scheduler
 * until entries within 20 rows of the visible range are loaded or both ends are marked. The
 * updating and immediate_text_update flags and the cancel actions returned by the scheduler stop
 * the entry and the view from feeding changes back into each other, and they drop stale pending
 * work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bramelio.LongList
{
    public class Model
    {
        public bool IsEmpty
        {
            get
            {
                return list.Count == 0;
            }
        }

        public bool HasSelection
        {
            get
            {
                int[] rows = _ll_view.SelectedIndexes;
                return rows != null && rows.Length > 0;
            }
        }

        /// <summary>
        /// Gives an item only when exactly one row is selected; no selection or several selected
        /// rows give null.
        /// </summary>
        public IItem SelectedItem
        {
            get
            {
                int[] rows = _ll_view.SelectedIndexes;
                if (rows != null && rows.Length == 1)
                {
                    return list[rows[0]].Item;
                }
                else
                    return null;
            }
            // Null clears the text and the selection with updating set, so the resulting entry and
            // view callbacks neither start a search nor rewrite the text. Otherwise the first
            // loaded entry whose item Equals the value is selected. An item that is not loaded is
            // ignored.
            set
            {
                if (value == null)
                {
                    updating = true;
                    _entry.Text = String.Empty;
                    _ll_view.UnselectAll();
                    updating = false;
                }
                else
                {
                    for (var i = 0; i < list.Count; i++)
                    {
                        var item = list[i].Item;
                        if (value.Equals(item))
                        {
                            if (!_ll_view.IndexIsSelected(i))
                            {
                                _ll_view.SelectIndex(i);
                            }
                            break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// ToArray takes a snapshot, so the result does not follow later list changes.
        /// </summary>
        public IEnumerable<IItem> SelectedItems
        {
            get
            {
                return (from i in _ll_view.SelectedIndexes
                        select list[i].Item).ToArray();
            }
        }

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check.
        /// </summary>
        public event EventHandler<ModelItemEventArgs> SelectionChanged = delegate { };

        public event EventHandler<ModelItemEventArgs> RowActivated = delegate { };


        public bool AllowEmpty { get; set; }

        /// <summary>
        /// A non-null callback at once clears the list and refills it from an empty term. Null is
        /// only stored, which switches off all fetching.
        /// </summary>
        public Func<string, Direction, IEnumerable<IItem>> SearchDelegate
        {
            get
            { return request_delegate; }
            set
            {
                request_delegate = value;
                if (value != null)
                    InitialFill(string.Empty);
            }
        }

        public String EntryText
        {
            get
            {
                return _entry.Text;
            }
            // The immediate flag around the assignment makes OnEntryChanged, if the assignment
            // triggers it, match at once instead of after the delay. Null is stored as empty.
            set
            {
                immediate_text_update = true;
                _entry.Text = value ?? String.Empty;
                immediate_text_update = false;
            }
        }

        /// <summary>
        /// When set, its result is appended to a row's text each time that row is written into the
        /// entry box.
        /// </summary>
        public Func<IItem, String> ExtraEntryTextDelegate;

        private IScheduler _scheduler;
        private IViewEntry _entry;
        private IView _ll_view;

        /// <summary>
        /// The view is bound to the internal list, so rows inserted by Fill show up without further
        /// calls.
        /// </summary>
        public Model(IScheduler scheduler, IViewEntry entry, IView ll_view)
        {
            _scheduler = scheduler;
            _entry = entry;
            _ll_view = ll_view;

            entry.Activated += OnEntryActivated;
            entry.UpPressed += OnEntryUpPressed;
            entry.DownPressed += OnEntryDownPressed;
            entry.TextChanged += OnEntryChanged;
            _ll_view.SelectionChanged += OnListSelectionChanged;
            _ll_view.RowsActivated += OnListRowsActivated;
            _ll_view.Model = list;
            _ll_view.ListScrolled += OnScrolled;
        }

        /// <summary>
        /// Only loaded rows are searched, and no refill happens, so an ID outside the loaded page
        /// is not found.
        /// </summary>
        public bool SelectItemByID(String id)
        {
            return SelectItemByString(id, i => i.ID, false);
        }

        /// <summary>
        /// The list is refilled from the name first, so the matching row is normally among the
        /// loaded rows.
        /// </summary>
        public bool SelectItemByName(String name)
        {
            return SelectItemByString(name, i => i.Name, true);
        }

        public IItem SelectFirstItem()
        {
            // A reload is skipped only when the first loaded row already carries the Start marker,
            // so the row returned is the first row of the results. The method gives null when the
            // list is still empty.
            if (!FirstLongListIndex.HasValue || list[FirstLongListIndex.Value].TerminusType != TerminusType.Start)
                InitialFill(string.Empty);

            if (FirstLongListIndex.HasValue)
            {
                IItem item = list[FirstLongListIndex.Value].Item;
                _ll_view.SelectIndex(FirstLongListIndex);
                return item;
            }

            return null;
        }

        /// <summary>
        /// Runs matching on the current entry text synchronously instead of after the timer.
        /// </summary>
        public void Reselect()
        {
            immediate_text_update = true;
            OnEntryChanged(null, null);
            immediate_text_update = false;
        }

        /// <summary>
        /// Because the callback is dropped, no fetching happens until SearchDelegate is set again.
        /// The updating flag stops the text clear from starting a match.
        /// </summary>
        public void Clear()
        {
            updating = true;
            list.Clear();
            _entry.Text = String.Empty;
            request_delegate = null;
            updating = false;
        }

        /// <summary>
        /// Clear drops the callback, so it is saved first and set back, and setting it back reloads
        /// the list from an empty term.
        /// </summary>
        public void Reset()
        {
            var temp_request_delegate = request_delegate;
            Clear();
            SearchDelegate = temp_request_delegate;
        }

        public void UnselectAll()
        {
            _ll_view.UnselectAll();
        }

        public void SelectNearestMatch(String text)
        {
            // The saved flag is restored rather than cleared, so a call made during an immediate
            // update leaves that mode on.
            var save = immediate_text_update;
            immediate_text_update = true;
            // The text is written with updating set, so matching runs once, below, on that text.
            updating = true;
            _entry.Text = text ?? String.Empty;
            updating = false;
            OnEntryChanged(null, null);
            immediate_text_update = save;
        }

        /// <summary>
        /// Set while the model itself writes to the entry or the list, so the callbacks this causes
        /// return early.
        /// </summary>
        private bool updating = false;
        /// <summary>
        /// Set by InitialFill and cleared when EnsureItems stops loading; while it is set,
        /// IdleSelect keeps retrying.
        /// </summary>
        private bool filling = false;
        /// <summary>
        /// Rows keep the order the callback returns them in. The first and last rows get Start or
        /// End once that end of the results has been reached.
        /// </summary>
        private BindingList<LongListEntry> list = new BindingList<LongListEntry>();
        private Func<string, Direction, IEnumerable<IItem>> request_delegate = null;

        private bool IsLongList
        {
            get
            {
                return request_delegate != null;
            }
        }

        private int[] SelectedIndexes
        {
            get
            {
                return _ll_view.SelectedIndexes;
            }
        }

        private int? FirstLongListIndex
        {
            get
            {
                int? index = null;
                if (list.Count > 0) index = 0;

                return index;
            }
        }

        private int? LastLongListIndex
        {
            get
            {
                return list.Count <= 0 ? null : (int?)(list.Count - 1);
            }
        }

        /// <summary>
        /// Pending matches and deferred selects are cancelled even while updating, so only the
        /// latest text is ever acted on.
        /// </summary>
        private void OnEntryChanged(Object o, EventArgs e)
        {
            if (cancel_entry_changed != null)
            {
                cancel_entry_changed.Invoke();
                cancel_entry_changed = null;
            }

            if (cancel_select != null)
            {
                cancel_select.Invoke();
                cancel_select = null;
            }

            if (updating)
                return;

            // Text that extends a prefix already not found is always delayed, even in immediate
            // mode. For example, after "ASPX" was not found, "ASPXY" waits TIMER_INTERVAL before
            // matching.
            if (last_unfound_string != String.Empty && EntryText.StartsWith(last_unfound_string))
            {
                cancel_entry_changed = _scheduler.Schedule(EntryChangedTimeout, TIMER_INTERVAL);
            }
            else
            {
                last_unfound_string = String.Empty;
                if (immediate_text_update)
                {
                    EntryChangedTimeout();
                }
                else
                {
                    cancel_entry_changed = _scheduler.Schedule(EntryChangedTimeout, TIMER_INTERVAL);
                }
            }
        }

        private bool immediate_text_update = false;
        private Action cancel_select = null;
        private Action cancel_entry_changed = null;
        private Action cancel_ensure_items = null;
        private String last_unfound_string = String.Empty;
        private String previous_entry_text = String.Empty;

        /// <summary>
        /// Compares the new text with the text from the previous match. If the new text extends the
        /// old one, case-insensitively, and a loaded row starts with it, that row is selected
        /// without a fetch. Otherwise the list is reloaded around the text. For example, going from
        /// "AM" to "AMO" with "AMOXICILLIN" loaded selects that row directly.
        /// </summary>
        private void EntryChangedTimeout()
        {
            if (updating) return;

            cancel_entry_changed = null;

            var save = previous_entry_text;
            previous_entry_text = EntryText;

            // With AllowEmpty set, an empty box drops the selection and reloads from the top
            // without selecting anything.
            if (AllowEmpty && EntryText == String.Empty)
            {
                _ll_view.UnselectAll();
                InitialFill(String.Empty, false);
            }
            else
            {
                updating = true;
                int? item_index;
                if (StringStartMatches(save, EntryText) && ContainsRoot(EntryText, out item_index) && item_index.HasValue)
                {
                    // A row that is already selected has its full text written back into the entry
                    // here.
                    if (_ll_view.IndexIsSelected(item_index.Value))
                        UpdateEntryText(item_index.Value);
                    _ll_view.SelectIndex(item_index);
                }
                else
                {
                    InitialFill(EntryText, true);
                }

                updating = false;
            }
        }

        /// <summary>
        /// Returns the first loaded row whose text starts with the given text, ignoring case. Null
        /// or empty text matches the first row and gives true even when the list is empty, with a
        /// null index.
        /// </summary>
        private bool ContainsRoot(String text, out int? index)
        {
            index = null;
            if (String.IsNullOrEmpty(text))
            {
                index = FirstLongListIndex;
                return true;
            }

            if (list.Count == 0)
                return false;

            for (var i = 0; i < list.Count; i++)
            {
                var test_str = list[i].Text;
                if (StringStartMatches(text, test_str))
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when test_str begins with start, compared through ToUpper. A shorter test_str is
        /// compared over its whole length, so "AMOX" against "AMO" compares "AMOX" with "AMO" and
        /// fails. An empty start matches any non-null string.
        /// </summary>
        private static bool StringStartMatches(String start, String test_str)
        {
            if (start == null || test_str == null)
            {
                return false;
            }
            return start.ToUpper() == 
                test_str.Substring(0, Math.Min(start.Length, test_str.Length)).ToUpper();
        }

        /// <summary>
        /// With nothing selected, matching runs once at once to pick a row from the typed text
        /// before activating.
        /// </summary>
        private void OnEntryActivated(Object o, EventArgs e)
        {
            if (!HasSelection)
            {
                Reselect();
            }
            if (HasSelection)
            {
                _ll_view.ActivateSelection();
            }
        }

        private void OnEntryUpPressed(Object o, EventArgs e)
        {
            _ll_view.MoveSelection(Direction.Backward);
        }

        private void OnEntryDownPressed(Object o, EventArgs e)
        {

            _ll_view.MoveSelection(Direction.Forward);
        }

        /// <summary>
        /// A single selection writes that row into the entry. Otherwise the entry is cleared,
        /// unless the model is itself updating, so a model-driven change doesn't wipe text being
        /// matched. Listeners always get SelectedItem, which is null unless exactly one row is
        /// selected.
        /// </summary>
        private void OnListSelectionChanged(Object o, EventArgs e)
        {
            var items = SelectedItems.ToArray();
            if (items != null && items.Length == 1)
            {
                UpdateEntryText(SelectedIndexes[0]);
            }
            else
            {
                if (!updating)
                {
                    updating = true;
                    _entry.Text = String.Empty;
                    updating = false;
                }
            }

            this.SelectionChanged(this, new ModelItemEventArgs(SelectedItem));
        }

        /// <summary>
        /// The caller's updating value is saved and restored, so nested calls made while the model
        /// is updating leave the flag set.
        /// </summary>
        private void UpdateEntryText(int index)
        {
            var save = updating;
            updating = true;
            var add = list[index].Text;
            if (ExtraEntryTextDelegate != null)
                add += ExtraEntryTextDelegate(list[index].Item);
            _entry.Text = add ?? String.Empty;
            updating = save;
        }

        private void OnListRowsActivated(Object o, LongListRowsActivatedEventArgs args)
        {
            foreach (var indexes in args.Rows)
            {
            }
        }

        private void InitialFill(String search_term)
        {
            InitialFill(search_term, false);
        }

        /// <summary>
        /// Cancels pending loading and deferred selects. With a callback, it reloads around the
        /// term: first a forward fetch from the term. If that returns nothing, a backward fetch
        /// fills the list and its last row is marked End. Otherwise rows before the first loaded
        /// row are fetched backward. EnsureItems is then scheduled. Without a callback, the
        /// existing rows are only unselected and scrolled to the top.
        /// </summary>
        private void InitialFill(String search_term, bool select)
        {
            if (cancel_ensure_items != null)
            {
                cancel_ensure_items.Invoke();
                cancel_ensure_items = null;
            }

            if (cancel_select != null)
            {
                cancel_select.Invoke();
                cancel_select = null;
            }

            if (IsLongList)
            {
                list.Clear();
                _ll_view.ScrollToTop();

                filling = true;
                // The index is null here, so the forward page is inserted from position 0 (offset
                // -1 plus 1).
                Fill(Direction.Forward, FirstLongListIndex, search_term.ToUpper());
                if (!FirstLongListIndex.HasValue)
                {
                    Fill(Direction.Backward, FirstLongListIndex, search_term.ToUpper());

                    if (LastLongListIndex.HasValue)
                    {
                        list[LastLongListIndex.Value].TerminusType = TerminusType.End;
                    }
                }
                else
                {
                    Fill(Direction.Backward);
                }

                cancel_ensure_items = _scheduler.Schedule(EnsureItems);
            }
            else
            {
                _ll_view.UnselectAll();
                _ll_view.ScrollToTop();
            }

            if (select)
            {
                int? item_index;
                if (ContainsRoot(search_term, out item_index))
                {
                    _ll_view.SelectIndex(item_index);
                }
                else
                {
                    // No loaded row matches yet, so the term is kept and IdleSelect retries it
                    // later.
                    idle_select_text = search_term;
                    cancel_select = _scheduler.Schedule(IdleSelect);
                }
            }
        }

        private String idle_select_text = String.Empty;
        /// <summary>
        /// Selects the first loaded row starting with the pending text. Failing that, it scrolls
        /// near where the text would sort and records the text as not found, which delays typing
        /// that extends it. While loading continues, it reschedules itself.
        /// </summary>
        private void IdleSelect()
        {
            cancel_select = null;
            int? item_index;
            if (ContainsRoot(idle_select_text, out item_index))
            {
                _ll_view.SelectIndex(item_index);
            }
            else
            {
                if (TryScrollToText(idle_select_text))
                {
                    last_unfound_string = idle_select_text;
                }
                if (filling)
                    cancel_select = _scheduler.Schedule(IdleSelect);
            }
        }


        /// <summary>
        /// Walks the loaded rows comparing upper-cased names ordinally with the text. It returns
        /// the first row equal to the text, the first row where the text falls between two
        /// neighbours, or a marked row that sorts below it. For rows "ALPHA", "BETA", "DELTA" and
        /// the text "C", i=2 returns, since "BETA" is below the text and "DELTA" above. At i=0 both
        /// neighbours are the same row.
        /// </summary>
        private int? FindNearestMatchPath(String text)
        {
            int? index = FirstLongListIndex;
            if (!index.HasValue) return index;

            text = text.ToUpper();
            IItem val0 = null;
            IItem val1 = list[index.Value].Item;
            if (val1 == null)
            {
                return null;
            }

            // A Start-marked first row that already sorts after the text is the nearest position.
            if (list[index.Value].TerminusType == TerminusType.Start && 
                String.CompareOrdinal(val1.Name.ToUpper(), text) > 0)
                return index;

            for (var i = index.Value; i < list.Count; i++)
            {
                val0 = val1;
                LongListEntry le = list[i];
                val1 = le.Item;
                int val0_cmp = String.CompareOrdinal(val0.Name.ToUpper(), text);
                int val1_cmp = String.CompareOrdinal(val1.Name.ToUpper(), text);
                if (val0_cmp == 0 || val1_cmp == 0 || 
                    le.TerminusType != TerminusType.None && val1_cmp < 0 || 
                    val0_cmp < 0 && val1_cmp > 0)
                {
                    return i;
                }
            }

            return null;
        }

        /// <summary>
        /// Scrolls to the row just before the nearest match. It gives false when no position is
        /// found.
        /// </summary>
        private bool TryScrollToText(String text)
        {
            var path = FindNearestMatchPath(text);

            if (path == null) return false;

            path = path - 1;
            _ll_view.ScrollToIndex(path.Value);

            return true;
        }

        /// <summary>
        /// Loads a backward page when the first row isn't Start and the first visible row is within
        /// 20 rows of it. For example, visible row 15 with first row 0 gives 15, which is within
        /// 20, so it loads. Forward works the same way near an unmarked last row. Loading stops and
        /// clears filling when nothing was loaded, the view reports no range, or there is no
        /// callback. Otherwise it reschedules itself.
        /// </summary>
        private void EnsureItems()
        {
            cancel_ensure_items = null;

            int? first_visible_index, last_visible_index;
            if (!_ll_view.GetVisibleRange(out first_visible_index, out last_visible_index) || !IsLongList)
            {
                filling = false;
                return;
            }

            var filled = false;
            // Inserting rows may scroll the view; updating makes OnScrolled ignore that, so
            // loading doesn't re-enter itself.
            updating = true;
            var first_index = FirstLongListIndex;
            if (first_index.HasValue &&
                list[first_index.Value].TerminusType != TerminusType.Start &&
                (!first_visible_index.HasValue || first_visible_index.Value - first_index.Value <= 20))
            {
                Fill(Direction.Backward);
                filled = true;
            }

            var last_index = LastLongListIndex;
            if (last_index.HasValue &&
                list[last_index.Value].TerminusType != TerminusType.End &&
                (!last_visible_index.HasValue || last_index.Value - last_visible_index.Value <= 20))
            {
                Fill(Direction.Forward);
                filled = true;
            }
            updating = false;

            if (!filled)
            {
                filling = false;
                return;
            }

            cancel_ensure_items = _scheduler.Schedule(EnsureItems);
        }

        /// <summary>
        /// Continues from the loaded end in that direction, using that row's text as the search
        /// term, with newlines replaced by spaces.
        /// </summary>
        private void Fill(Direction dir)
        {
            int? index = dir == Direction.Forward ? LastLongListIndex : FirstLongListIndex;
            var search_text = GetSearchText(index).Replace("\n", " ");

            Fill(dir, index, search_text);
        }

        /// <summary>
        /// Asks the callback for a page at the upper-cased term, cut to MAX_SEARCH_TERM_LENGTH
        /// characters. The page is inserted in returned order after index when going forward and
        /// before it when going backward.
        /// </summary>
        private void Fill(Direction dir, int? index, string search_term)
        {
            // An empty backward term is skipped; a forward fetch from an empty term already marks
            // its first row as Start.
            if (dir == Direction.Backward && search_term == String.Empty)
            {
                return;
            }

            var fetch_term = String.Empty;
            if (search_term.Length > MAX_SEARCH_TERM_LENGTH)
            {
                fetch_term = search_term.ToUpper().Substring(0, MAX_SEARCH_TERM_LENGTH);
            }
            else
            {
                fetch_term = search_term.ToUpper();
            }

            var values = request_delegate(fetch_term, dir)?.ToArray();
            if (values == null) return;

            // An empty page means that end of the results is reached, so the row the fetch started
            // from is marked.
            if (values.Length == 0)
            {
                var terminus = (dir == Direction.Backward) ? TerminusType.Start : TerminusType.End;
                SetTerminus(index, terminus);
            }

            // A first or last value with the same ID and Name as the starting row is that row
            // again. It is not inserted twice, and if it is the only value, that end is marked.
            IItem terminus_item = index == null ? null : list[index.Value].Item;

            // Forward from row 4, rows go to 5, 6 and so on. Backward from row 0, rows go to 0, 1
            // and so on, ahead of the old first row. With no index, inserting starts at 0.
            var offset = index.GetValueOrDefault(-1);
            if (dir == Direction.Forward) offset = offset + 1;

            for (int i = 0; i < values.Length; i++)
            {
                if ((i == 0 || i == values.Length - 1) &&
                    (terminus_item != null && terminus_item.ID == values[i].ID) &&
                    terminus_item.Name == values[i].Name)
                {
                    if (values.Length == 1)
                    {
                        var terminus = dir == Direction.Backward ? TerminusType.Start : TerminusType.End;
                        SetTerminus(index, terminus);
                    }
                }
                else
                {
                    var ll_entry = LongListEntry.Create(values[i]);
                    // A fetch from an empty term starts at the top of the results, so its first
                    // row is marked Start.
                    if (i == 0 && string.IsNullOrEmpty(search_term))
                        ll_entry.TerminusType = TerminusType.Start;
                    list.Insert(offset++, ll_entry);
                }
            }
        }

        private void SetTerminus(int? index, TerminusType type)
        {
            if (index == null) return;

            list[index.Value].TerminusType = type;
        }

        private String GetSearchText(int? index)
        {
            if (index == null)
                return String.Empty;

            return list[index.Value].Text;
        }

        /// <summary>
        /// Scrolling caused by model updates is ignored; other scrolling loads more rows when an
        /// end comes near.
        /// </summary>
        private void OnScrolled(Object o, EventArgs e)
        {
            if (updating)
                return;

            EnsureItems();
        }

        /// <summary>
        /// Compares the whole field, upper-cased, with the string, and the first equal row wins. So
        /// "amoxicillin" selects "AMOXICILLIN", but "amox" selects nothing. Null is treated as
        /// empty.
        /// </summary>
        private bool SelectItemByString(String str, Func<IItem, String> func, Boolean do_fill)
        {
            if (str == null)
            {
                str = String.Empty;
            }

            if (do_fill) InitialFill(str);

            str = str.ToUpper();

            int? i = FirstLongListIndex;

            if (i.HasValue)
            {
                do
                {
                    IItem item = list[i.Value].Item;
                    if (item != null)
                    {
                        String item_label = func(item).ToUpper();
                        if (str == item_label)
                        {
                            _ll_view.SelectIndex(i);
                            return true;
                        }
                    }
                    i = i.HasValue ? (int?)(i.Value + 1) : null;
                }
                while (i != null && i < list.Count);
            }

            return false;
        }

        /// <summary>
        /// Delay handed to the scheduler before a typed change is matched.
        /// </summary>
        private const int TIMER_INTERVAL = 300;

        /// <summary>
        /// Longest term passed to the search callback; longer terms are cut after upper-casing.
        /// </summary>
        private static readonly int MAX_SEARCH_TERM_LENGTH = 64;

    }
}
