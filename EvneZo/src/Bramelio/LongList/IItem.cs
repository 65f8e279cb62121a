/*
 * An entry of a lookup list: its identifier and the name the list shows and matches.
 */
using System;

namespace Bramelio.LongList
{
    public interface IItem
    {
        String ID { get; }
        String Name { get; }
    }
}
