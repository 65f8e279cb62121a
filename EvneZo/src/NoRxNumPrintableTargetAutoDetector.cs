/*
 * Picks a print target for a printable. A non-empty "RxNum" field means no target is detected
 * (null); otherwise it returns the order-for-signature target, or its controlled variant when the
 * printable reports IsControlled.
 */
using System.Diagnostics.CodeAnalysis;
using EvneZo.Templates;

namespace EvneZo
{
    public class NoRxNumPrintableTargetAutoDetector : IPrintableTargetAutoDetector
    {
        private const string RX_NUM_FIELD = "RxNum";

        public Target? Detect(IPrintable printable)
        {
            IFieldInstance fi = printable[RX_NUM_FIELD];
            if (fi != null && !string.IsNullOrEmpty(fi.Text))
                return null;

            return GetOrderForSignatureTarget(printable);
        }

        private static Target? GetOrderForSignatureTarget(IPrintable printable)
        {
            return printable.IsControlled() ? Target.ControlledOrderForSignature : Target.OrderForSignature;
        }
    }
}
