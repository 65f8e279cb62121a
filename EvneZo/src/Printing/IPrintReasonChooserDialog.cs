/*
 * Declares a dialog for choosing a print reason and its observer. The view lists reasons and
 * enables or disables its OK button, and it reports OK, cancel, reason selection or deselection
 * and comment edits to the observer.
 */
namespace EvneZo.Printing
{
    using System.Collections.Generic;

    internal interface IPrintReasonChooserDialog
    {
        void Run();
        void Close();

        void SetObserver(IPrintReasonChooserDialogObserver observer);
        void SetReasons(IEnumerable<PrintReasonItem> reasons);
        void SetOkSensitivity(bool sensitive);
    }

    internal interface IPrintReasonChooserDialogObserver
    {
        void OkActivated();
        void CancelActivated();
        void ReasonSelected(PrintReasonItem reason);
        void ReasonUnselected();
        void CommentsChanged(string comments);
    }
}
