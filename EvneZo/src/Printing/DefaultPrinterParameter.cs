/*
 * Stores an optional printer as a plain settable property, with null meaning no printer is set.
 */
namespace EvneZo.Printing
{
    public class DefaultPrinterParameter : IPrinterParameter
    {
        public Printer? Printer { get; set; }
    }
}
