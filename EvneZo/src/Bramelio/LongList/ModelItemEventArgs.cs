/*
 * Carries the item an event refers to, which may be null.
 */
using System;

namespace Bramelio.LongList 
{
    public class ModelItemEventArgs : EventArgs 
    {
        public IItem Item { get; private set; }

        public ModelItemEventArgs(IItem item) 
        {
            Item = item;
        }
    }
}
