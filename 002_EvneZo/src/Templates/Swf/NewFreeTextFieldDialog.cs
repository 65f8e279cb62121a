namespace EvneZo.Templates.Swf
{
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the text of a new free-text field.
    /// </summary>
    internal class NewFreeTextFieldDialog : Form
    {
        public string Label { get; set; }
    }
}
