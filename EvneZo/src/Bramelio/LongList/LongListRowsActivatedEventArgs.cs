/*
 * Carries the activated rows as a list of index arrays. The outer list is copied at construction,
 * but the index arrays inside it are shared.
 */
using System;
using System.Collections.Generic;

namespace Bramelio.LongList
{
    public class LongListRowsActivatedEventArgs : EventArgs
    {
        private readonly IList<int[]> _rows;
        public IList<int[]> Rows
        {
            get { return _rows; }
        }

        public LongListRowsActivatedEventArgs(IList<int[]> rows)
        {
            _rows = new List<int[]>(rows);
        }
    }
}
