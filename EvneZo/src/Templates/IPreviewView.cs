namespace EvneZo.Templates
{
    public interface IPreviewView
    {
        /// <summary>
        /// Shows a printable laid out by the template.
        /// </summary>
        void ShowPreview(IPrintable printable, Template template);
    }
}
