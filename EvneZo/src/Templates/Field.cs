/*
 * Describes a template field by id, description, sample value, line, column and label. The
 * constructor is private, so fields are made only through the two factories. A free-text field
 * uses its label as both id and description and gets no sample value. A standard field takes its
 * id, description and sample value as given.
 */
namespace EvneZo.Templates
{
    public class Field
    {
        public const string FREE_TEXT_ID = "FreeText";
        public const string FREE_TEXT_DESC = "Free Text";

        public string Id { get; set; }
        public string Description { get; set; }
        public string SampleValue { get; set; }
        public bool IsFreeText { get; set; }
        public int Line { get; set; }
        public int Column { get; set; }
        public string Label { get; set; }
        
        public static Field CreateFreeText(string label)
        {
            return new Field()
            {
                Id = label,
                Description = label,
                IsFreeText = true
            };
        }

        public static Field CreateStandard(string id, string description, string sampleValue)
        {
            return new Field()
            {
                Id = id,
                Description = description,
                SampleValue = sampleValue
            };
        }

        private Field()
        {
        }
    }
}
