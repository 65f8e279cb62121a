/*
 * Which way a lookup list pages or moves its selection.
 */
namespace Bramelio.LongList
{
    public enum Direction
    {
        Forward,
        Backward
    }
}
