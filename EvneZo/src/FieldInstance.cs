/*
 * Holds the text entered for one field, tied to the id of that field, which is fixed once the
 * object is built.
 */
namespace EvneZo {
    using System.Runtime.CompilerServices;

    public class FieldInstance : IFieldInstance {
        public FieldInstance(string fieldId, string text) {
            this.FieldId = fieldId;
            this.Text = text;
        }

        public string FieldId { get; private set; }
        public string Text { get; set; }
    }
}
