/*
 * Builds a printable filled with each field's sample value, with a fixed label and no header or
 * footer.
 */
namespace EvneZo.Templates
{
    using System.Collections.Generic;

    public class SamplePrintable : IPrintable
    {
        public string Label
        {
            get { return "SAMPLE"; }
        }

        public Header Header
        {
            get { return null; }
        }

        public Footer Footer
        {
            get { return null; }
        }

        private Dictionary<string, IFieldInstance> _map = new Dictionary<string, IFieldInstance>();

        public Dictionary<string, IFieldInstance> FieldDictionary
        {
            get { return _map; }
        }

        public IEnumerable<IFieldInstance> Fields
        {
            get { return _map.Values; }
            // Fields cannot be replaced; assigned values are discarded.
            set { /* no op */ }
        }

        public IFieldInstance this[string fieldId]
        {
            get
            {
                IFieldInstance result;
                // An unknown id gives null instead of throwing.
                return _map.TryGetValue(fieldId, out result) ? result : null;
            }
        }

        public SamplePrintable(IEnumerable<Field> fields)
        {
            foreach (var f in fields)
            {
                // Fields sharing an id overwrite one another, so the last one wins.
                _map[f.Id] = new FieldInstance(f.Id, f.SampleValue);
            }
        }
    }
}
