/*
 * Declares a lookup of the printer for a print target, yielding null when none is found.
 */
namespace EvneZo.Printing
{
    using EvneZo.Templates;

    internal interface IPrinterSelectionService
    {
        Printer? GetPrinterForTarget(Target target);
    }
}
