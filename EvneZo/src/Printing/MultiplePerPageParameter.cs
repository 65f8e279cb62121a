/*
 * Holds whether several orders may be printed on one page.
 */
using VistA.CIA.Utility;
using EvneZo.Templates;
using EvneZo.Parameters;

namespace EvneZo.Printing
{
    public class MultiplePerPageParameter
    {
        public bool MultiplePerPage { get; set; }
    }
}
