/*
 * Lets the user pick a print reason and enter comments in a dialog, then passes them to a
 * callback. OK stays disabled until a reason is selected. Cancel closes the dialog without calling
 * the callback. Execute must supply a non-null callback before the dialog runs.
 */
using System;

using VistA.CIA.Utility;

using EvneZo.Printing;

namespace EvneZo.Printing
{
    internal class PrintReasonChooserPresenter : IPrintReasonChooserDialogObserver
    {
        public PrintReasonChooserPresenter(IPrintReasonChooserDialog dialog, IPrintReasonRepository reason_repository)
        {
            _dlg = dialog;
            // The reasons are loaded and OK is disabled before the observer is attached, so no
            // selection can come in before setup.
            _dlg.SetReasons(reason_repository.GetReasons());
            _dlg.SetOkSensitivity(false);
            _dlg.SetObserver(this);
        }

        public void OkActivated()
        {
            _dlg.Close();
            // The dialog closes first. The comments are null if the user never changed them.
            _cb(new PrintReason(_reason) { Comment = _comments });
        }

        public void CancelActivated()
        {
            _dlg.Close();
        }

        public void ReasonSelected(PrintReasonItem reason)
        {
            _reason = reason;
            _dlg.SetOkSensitivity(true);
        }

        public void ReasonUnselected()
        {
            _reason = null;
            _dlg.SetOkSensitivity(false);
        }

        public void CommentsChanged(string comments)
        {
            _comments = comments;
        }

        public void Execute(Action<PrintReason> callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            _cb = callback;
            _dlg.Run();
        }

        private Action<PrintReason> _cb;
        private PrintReasonItem _reason;
        private string _comments;
        private IPrintReasonChooserDialog _dlg;
    }
}
