/*
 * Declares one method that returns the available print reasons.
 */
namespace EvneZo.Printing
{
    using System.Collections.Generic;

    internal interface IPrintReasonRepository
    {
        IEnumerable<PrintReasonItem> GetReasons();
    }
}
