/*
 * The list part of a lookup list: shows the model's rows and reports selection, activation and
 * scrolling.
 */
using System;
using System.ComponentModel;

namespace Bramelio.LongList
{
    public interface IView
    {
        BindingList<LongListEntry> Model { set; }
        int[] SelectedIndexes { get; }

        event EventHandler SelectionChanged;
        event EventHandler<LongListRowsActivatedEventArgs> RowsActivated;
        event EventHandler ListScrolled;

        void UnselectAll();
        bool IndexIsSelected(int index);
        void SelectIndex(int? index);
        void ScrollToTop();
        void ScrollToIndex(int index);
        /// <summary>
        /// False when no row is visible.
        /// </summary>
        bool GetVisibleRange(out int? first, out int? last);
        void ActivateSelection();
        void MoveSelection(Direction direction);
    }
}
