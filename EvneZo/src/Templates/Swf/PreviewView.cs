/*
 * Shows a preview by opening a new preview dialog for the printable and template, then disposing
 * of that dialog.
 */
namespace EvneZo.Templates.Swf
{
    public class PreviewView : IPreviewView
    {
        public void ShowPreview(IPrintable printable, Template template)
        {
            var dialog = new PreviewDialog();
            dialog.ShowPreview(printable, template);
            dialog.Dispose();
        }
    }
}
