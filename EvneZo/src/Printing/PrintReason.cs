/*
 * Pairs a chosen reason item with an optional free-text comment and formats them as one line.
 */
using System.Diagnostics.CodeAnalysis;

namespace EvneZo.Printing
{
    public class PrintReason
    {
        public PrintReasonItem ReasonItem { get; private set; }
        public string Comment { get; set; }

        public PrintReason(PrintReasonItem reasonItem)
        {
            ReasonItem = reasonItem;
        }

        public override string ToString()
        {
            // For example, label "Damaged" and comment "torn" give "Print Reason: Damaged,
            // Comment: torn"; a null or empty comment drops the second part.
            var printReason = "Print Reason: " + ReasonItem.Label;
            if (!string.IsNullOrEmpty(Comment))
                printReason += ", Comment: " + Comment;
            return printReason;
        }
    }
}
