namespace EvneZo.Templates.Swf
{
    using System;
    using System.Windows.Forms;
    using EvneZo.Validation;

    /// <summary>
    /// Asks for the name of an imported template, checked by the validator.
    /// </summary>
    internal class ImportedTemplateNameDialog : Form
    {
        public string TemplateName { get; set; }

        public Func<string, ValidationResult> Validator { get; set; }
    }
}
