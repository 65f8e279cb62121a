/*
 * Records a print of an order by sending the order ID, printer name, an action code and a reason
 * comment in one remote call on the session. A printable without a non-empty OrderID field is not
 * logged. The action code is "2" when the printable needs a reason. Otherwise it is the code
 * mapped for the target, or empty for targets that are not mapped.
 */
namespace EvneZo.VC
{
    using System.Collections.Generic;
    using CIA_CSS;

    using EvneZo.Templates;
    using EvneZo.Printing;

    internal class RxPrintLog : IRxPrintLog
    {
        private const string LOG_RPC = "BEHORXFN PRINTLOG";

        /// <summary>
        /// Prescription targets map to "0" and order-for-signature targets to "2"; any other target
        /// gets an empty action.
        /// </summary>
        private static readonly Dictionary
            <Target, string> _target_action_map =
                new Dictionary<Target, string>
                    () {
                            {Target.Prescription, "0"},
                            {Target.ControlledPrescription, "0"},
                            {Target.Controlled35Prescription, "0"},
                            {Target.OrderForSignature, "2"},
                            {Target.ControlledOrderForSignature, "2"},
                            {Target.Controlled35OrderForSignature, "2"},
                    };

        private ICSS_Session _session;

        public void LogPrint(
            IPrintable printable,
            Target target,
            Printer printer,
            PrintReason print_reason)
        {
            var order_number = printable["OrderID"];
            // Both a missing field and a blank text stop the call, so no remote call is sent for
            // them.
            if (order_number == null || string.IsNullOrEmpty(order_number.Text))
                return;

            var action = GetAction(printable, target);
            var comment = GetComment(print_reason);

            // The remote call receives the values in this order: order ID, printer name, action,
            // comment.
            object[] @params = { order_number.Text, printer.Name, action, comment };
            this._session.CallRPCStr(LOG_RPC, @params);
        }

        public RxPrintLog(ICSS_Session session)
        {
            _session = session;
        }

        private static string GetAction(IPrintable printable, Target target)
        {
            // NeedsReason is checked before the target map and takes priority over it: a
            // prescription that needs a reason logs "2", not "0".
            if (printable.NeedsReason())
            {
                return "2";
            }
            else if (_target_action_map.ContainsKey(target))
            {
                return _target_action_map[target];
            }

            return string.Empty;
        }

        private static string GetComment(PrintReason reason)
        {
            // A null reason is sent as an empty comment.
            if (reason == null)
            {
                return string.Empty;
            }

            // Any other reason is sent as whatever its ToString returns.
            return reason.ToString();
        }
    }
}
