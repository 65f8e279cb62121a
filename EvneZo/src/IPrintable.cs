/*
 * Describes a printable item as a label, an optional header and footer, and field instances
 * reachable by field ID. A separate detector picks a target for a printable, and a null result
 * means no target was found.
 */
namespace EvneZo
{
    using System.Collections.Generic;

    using EvneZo.Templates;

    public interface IPrintable
    {
        string Label { get; }

        Header Header { get; }

        Footer Footer { get; }

        Dictionary<string, IFieldInstance> FieldDictionary { get; }
        IEnumerable<IFieldInstance> Fields { get; }
        IFieldInstance this[string fieldId] { get; }
    }

    public interface IPrintableTargetAutoDetector
    {
        Target? Detect(IPrintable printable);
    }

    public interface IFieldInstance
    {
        string FieldId { get; }
        string Text { get; set; }
    }
}
