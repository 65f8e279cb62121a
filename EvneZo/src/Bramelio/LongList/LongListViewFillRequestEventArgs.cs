/*
 * Carries the text a fill should start from and whether the view should scroll to the closest
 * match. The one-argument constructor leaves scrolling off.
 */
using System;

namespace Bramelio.LongList
{
    public class LongListViewFillRequestEventArgs : EventArgs
    {
        private readonly string _text;
        public string FillText
        {
            get { return _text; }
        }

        private readonly bool _do_scroll;
        public bool ScrollToClosestMatch
        {
            get { return _do_scroll; }
        }

        public LongListViewFillRequestEventArgs(String text)
            : this(text, false)
        {
        }

        public LongListViewFillRequestEventArgs(String text, Boolean do_scroll)
        {
            _text = text;
            _do_scroll = do_scroll;
        }

    }
}
