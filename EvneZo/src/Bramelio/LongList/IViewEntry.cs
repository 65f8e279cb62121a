/*
 * The text entry above a lookup list: its text and the keys the model reacts to.
 */
using System;

namespace Bramelio.LongList
{
    public interface IViewEntry
    {
        String Text { get; set; }

        event EventHandler Activated;
        event EventHandler UpPressed;
        event EventHandler DownPressed;
        event EventHandler TextChanged;
    }
}
