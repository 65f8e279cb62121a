/*
 * Holds four display strings about a printer, each starting as the same placeholder until a caller
 * overwrites it.
 */
namespace EvneZo.Printing
{
    public class PrinterDetails
    {
        /// <summary>
        /// Stays in place for any detail that is never filled in.
        /// </summary>
        private const string DEFAULT_VALUE = "Unavailable";

        public string Status { get; set; }
        public string Type { get; set; }
        public string Where { get; set; }
        public string Comment { get; set; }

        public PrinterDetails()
        {
            Status = DEFAULT_VALUE;
            Type = DEFAULT_VALUE;
            Where = DEFAULT_VALUE;
            Comment = DEFAULT_VALUE;
        }
    }
}
