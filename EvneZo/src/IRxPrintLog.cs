/*
 * Declares how one print of a printable is recorded, with target, printer and reason.
 */
namespace EvneZo
{
    using EvneZo.Templates;
    using EvneZo.Printing;

    internal interface IRxPrintLog
    {
        void LogPrint(
            IPrintable printable, Target target, Printer printer, PrintReason print_reason);
    }
}
