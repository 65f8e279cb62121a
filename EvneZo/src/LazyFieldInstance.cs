/*
 * Wraps a text-producing delegate as a field instance, so the value is computed each time Text is
 * read. The factory uses it to expose the current date and time as a field. Its delegate captures
 * the factory's ICurrentDateTime, so each read gives the time of that read, not the time of
 * Create.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace EvneZo
{
    internal class LazyFieldInstance : IFieldInstance
    {
        private readonly Func<string> _text_func;

        public string FieldId { get; private set; }
        /// <summary>
        /// Assignments are ignored; every read calls the delegate again.
        /// </summary>
        public string Text { get { return _text_func(); } set { } }

        public LazyFieldInstance(string fieldId, Func<string> textFunc)
        {
            // An empty fieldId is rejected with ArgumentNullException, just as null is.
            if (string.IsNullOrEmpty(fieldId))
                throw new ArgumentNullException("fieldId");
            if (textFunc == null)
                throw new ArgumentNullException("textFunc");

            FieldId = fieldId;
            _text_func = textFunc;
        }
    }

    public class CurrentDateTimeFieldInstanceFactory
    {
        private readonly string _field_id;
        private ICurrentDateTime _current_dt;

        public IFieldInstance Create()
        {
            return new LazyFieldInstance(_field_id, () => _current_dt.GetCurrentDateTime().ToString());
        }

        public CurrentDateTimeFieldInstanceFactory(string fieldId, ICurrentDateTime currentDateTime)
        {
            _field_id = fieldId;
            _current_dt = currentDateTime;
        }
    }
}
