/*
 * Bundles a printable with its resolved template and target; the batch print presenter builds one
 * per selected item and hands them to PrintCommand.
 */
using System.Diagnostics.CodeAnalysis;
using EvneZo.Templates;

namespace EvneZo
{
    public class PrintItem
    {
        public IPrintable Item { get; private set; }
        public Template Template { get; private set; }
        public Target Target { get; private set; }

        public PrintItem(IPrintable item, Template template, Target target)
        {
            Item = item;
            Template = template;
            Target = target;
        }
    }
}
