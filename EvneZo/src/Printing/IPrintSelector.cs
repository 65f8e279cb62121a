/*
 * Declares a printer choice that starts from an optional default and may yield no printer.
 */
namespace EvneZo.Printing
{
    public interface IPrintSelector
    {
        Printer? Select(Printer? @default);
    }
}
