namespace EvneZo.Templates.Swf
{
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using EvneZo.Printing;
    using EvneZo.Swf;

    /// <summary>
    /// Shows one printable laid out by a template on its page, as it would print; modal.
    /// </summary>
    internal class PreviewDialog : Form
    {
        private PrintPreviewControl previewControl;
        private Button closeButton;

        public PreviewDialog()
        {
            InitializeComponent();
        }

        public void ShowPreview(IPrintable printable, Template template)
        {
            // Laid out by the same mapper as printing, for the default printer; nothing is logged
            // since a preview never ends a real print.
            var printer = new PrinterSettings().PrinterName;
            var command = new PrintCommand(new Printer(printer, printer), new[] { new PrintItem(printable, template, default(Target)) });
            previewControl.Document = new PrintCommandToPrintDocumentMapper().Map(command);
            ShowDialog();
        }

        private void InitializeComponent()
        {
            previewControl = new PrintPreviewControl { Name = "previewControl", Dock = DockStyle.Fill, Zoom = 0.75, UseAntiAlias = true };
            closeButton = new Button { Name = "closeButton", Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Text = "Template Preview";
            ClientSize = new Size(700, 900);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            CancelButton = closeButton;
            Controls.Add(previewControl);
            Controls.Add(closeButton);
        }
    }
}
