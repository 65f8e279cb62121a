/*
 * Holds only a template name as a settable property.
 */
namespace EvneZo.Templates
{
    public class DefaultTemplateEntryParameter
    {
        public string TemplateName { get; set; }
    }
}
