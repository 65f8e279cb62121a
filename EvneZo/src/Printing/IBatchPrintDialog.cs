/*
 * Declares the batch print dialog and its observer. The dialog shows items and printers, sets the
 * multiple-per-page choice and warns when required selections are missing. The observer hears each
 * change of that choice.
 */
namespace EvneZo.Printing
{
    using System.Collections.Generic;

    internal interface IBatchPrintDialog
        : EvneZo.UI.IObservableDialog<IBatchPrintDialogObserver>,
        EvneZo.UI.IDialog
    {
        void ShowSelectionsRequired();

        void SetItems(
            IEnumerable<BatchPrintItem> items, IEnumerable<Printer> printers);

        void SetMultiplePerPage(bool multiplePerPage);
    }

    internal interface IBatchPrintDialogObserver
        : EvneZo.UI.IDialogObserver
    {
        void OnMultiplePerPageChanged(bool multiplePerPage);
    }
}
