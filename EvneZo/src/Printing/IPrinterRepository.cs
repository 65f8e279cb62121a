/*
 * Declares listing all printers and fetching the details for one printer.
 */
namespace EvneZo.Printing
{
    using System.Collections.Generic;

    public interface IPrinterRepository
    {
        IEnumerable<Printer> GetAll();
        PrinterDetails GetDetails(Printer printer);
    }
}
