/*
 * Wraps an XML node as a printable: each child node becomes a field keyed by its node name and
 * holding its inner text, followed by any extra instances. Lookup by ID gives null for unknown
 * IDs, and Label reads the field named at construction.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace EvneZo
{
  public class XmlNodePrintable : IPrintable
  {
    private const string MISSING_LABEL_VALUE = "Unknown Item";
    private readonly string _label_node_name;

    public string Label
    {
      get
      {
        IFieldInstance label_field = this[_label_node_name];

        if (label_field == null || string.IsNullOrEmpty(label_field.Text))
        {
          // A missing or empty label field falls back to a fixed placeholder.
          return MISSING_LABEL_VALUE;
        }

        return label_field.Text;
      }
    }
    public Header Header { get; set; }
    public Footer Footer { get; set; }
    public Dictionary<string, IFieldInstance> FieldDictionary { get { return _fields; } }
    public IEnumerable<IFieldInstance> Fields { get { return _fields.Values; } }
    public IFieldInstance this[string fieldId]
    {
      get
      {
        IFieldInstance result = null;

        if (_fields.TryGetValue(fieldId, out result))
        {
          return result;
        }

        return null;
      }
    }

    private Dictionary<string, IFieldInstance> _fields = new Dictionary<string, IFieldInstance>();

    public XmlNodePrintable(XmlNode node, string labelNodeName, params IFieldInstance[] extraInstances)
    {
      if (node == null)
      {
        throw new ArgumentNullException("node");
      }

      _label_node_name = labelNodeName;

      IEnumerable<IFieldInstance> fields_x_xtra = 
        node.ChildNodes.
             Cast<XmlNode>().
             Select(n => (IFieldInstance)new FieldInstance(n.Name, n.InnerText)).
             Concat(extraInstances);

      foreach (IFieldInstance field in fields_x_xtra)
      {
        // Assigning by key, not Add, lets a later entry with the same ID replace an earlier one,
        // so an extra instance overrides a child node of that name.
        _fields[field.FieldId] = field;
      }
    }
  }
}
