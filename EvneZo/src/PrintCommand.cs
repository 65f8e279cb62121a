namespace EvneZo
{
    using System;
    using System.Collections.Generic;
    using EvneZo.Printing;

    /// <summary>
    /// One print job: the items to print on a given printer.
    /// </summary>
    internal class PrintCommand
    {
        /// <summary>
        /// Cannot Be Null
        /// </summary>
        public Printer Printer { get; private set; }

        /// <summary>
        /// Must have Valid Items (Templates)
        /// </summary>
        public IEnumerable<PrintItem> Items { get; private set; }

        /// <summary>
        /// Can be Null
        /// </summary>
        public Action PrintedCallback { get; set; }

        /// <summary>
        /// When true, items may share a page instead of one per page.
        /// </summary>
        public bool MultiplePerPage { get; set; }

        public PrintCommand(Printer printer, IEnumerable<PrintItem> items)
        {
            Printer = printer;
            Items = items;
        }
    }
}
