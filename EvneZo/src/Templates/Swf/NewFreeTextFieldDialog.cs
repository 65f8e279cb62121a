/*
 * Collects the text for a new free-text field. OK starts disabled, and TextChanged enables it only
 * while the box holds at least one character; both buttons close the dialog through their
 * DialogResult.
 */
namespace EvneZo.Templates.Swf
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the text of a new free-text field; OK only with some text.
    /// </summary>
    internal class NewFreeTextFieldDialog : Form
    {
        private TextBox labelTextBox;
        private Button okButton;
        private Button cancelButton;

        public string Label
        {
            get { return labelTextBox.Text; }
            set { labelTextBox.Text = value; }
        }

        public NewFreeTextFieldDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var textLabel = new System.Windows.Forms.Label { Text = "&Text to print:", AutoSize = true, Location = new Point(12, 12) };
            labelTextBox = new TextBox { Name = "labelTextBox", Location = new Point(12, 31), Size = new Size(360, 20), TabIndex = 0 };
            labelTextBox.TextChanged += (s, e) => okButton.Enabled = labelTextBox.Text.Length > 0;
            okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(216, 64), TabIndex = 1, DialogResult = DialogResult.OK, Enabled = false };
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(297, 64), TabIndex = 2, DialogResult = DialogResult.Cancel };

            Text = "Add Free Text";
            ClientSize = new Size(384, 99);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { textLabel, labelTextBox, okButton, cancelButton });
        }
    }
}
