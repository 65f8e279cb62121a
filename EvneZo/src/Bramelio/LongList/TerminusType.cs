/*
 * Marks a row as the first (Start) or last (End) the search delegate can give, or neither.
 */
namespace Bramelio.LongList
{
    public enum TerminusType
    {
        None,
        Start,
        End
    }
}
