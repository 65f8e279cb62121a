/*
 * Defines a print reason as an id and a label, and a repository that hands out a fixed list of
 * them.
 */
namespace EvneZo.Printing
{
    using System.Collections.Generic;

    /// <summary>
    /// Id and label are set once in the constructor and cannot change afterwards.
    /// </summary>
    public class PrintReasonItem
    {
        public string Id { get; private set; }

        public string Label { get; private set; }

        public PrintReasonItem(string id, string label)
        {
            Id = id;
            Label = label;
        }
    }

    /// <summary>
    /// Basic print reasons
    /// </summary>
    internal class BasicPrintReasonRepository : IPrintReasonRepository
    {
        /// <summary>
        /// Returns the same static array on every call, so all callers share one set of instances.
        /// </summary>
        public IEnumerable<PrintReasonItem> GetReasons()
        {
            return _reasons;
        }

        /// <summary>
        /// Nine reasons, with ids "1" to "9" in display order and "Other" last; printer problems
        /// come first, then patient-side losses, then the failed transmission.
        /// </summary>
        private static readonly PrintReasonItem[] _reasons = new PrintReasonItem[]
                                                                 {
                                                                     new PrintReasonItem("1","Printer: Printer unavailable in location"), 
                                                                     new PrintReasonItem("2","Printer: Rx paper unavailable in location"),
                                                                     new PrintReasonItem("3","Printer: Print error"), 
                                                                     new PrintReasonItem("4","Printer: Printer jam"),
                                                                     new PrintReasonItem("5","Pt: Rx lost"), 
                                                                     new PrintReasonItem("6","Pt: Rx destroyed"),
                                                                     new PrintReasonItem("7","Pt: Rx stolen"), 
                                                                     new PrintReasonItem("8","Failed eRx transmission"), 
                                                                     new PrintReasonItem("9","Other")
                                                                 };
    }
}
