/*
 * Wraps one item as a list row. It holds a Start, End or None marker, set by the model, and an
 * optional text override. Text falls back to the item's name when no override is set, and
 * ClearTextOverride brings that fallback back.
 */
using System;

namespace Bramelio.LongList
{
    public class LongListEntry
    {
        public TerminusType TerminusType { get; set; }
        public IItem Item { get; private set; }
        public bool IsQuickItem { get; private set; }

        public String Text
        {
            get
            {
                // Only null counts as no override, so an empty override still hides the name.
                return _text ?? Item.Name;
            }
        }

        public static LongListEntry Create(IItem item)
        {
            return new LongListEntry(item);
        }

        public static LongListEntry CreateQuickItem(IItem item)
        {
            return new LongListEntry(item)
            {
                IsQuickItem = true
            };
        }

        public void OverrideText(String text)
        {
            _text = text;
        }

        public void ClearTextOverride()
        {
            _text = null;
        }

        private String _text = null;

        private LongListEntry(IItem item)
        {
            this.Item = item;
        }
    }
}
