/*
 * Declares a settable optional printer value, where null stands for no printer.
 */
namespace EvneZo.Printing
{
    internal interface IPrinterParameter
    {
        Printer? Printer { get; set; }
    }
}
