/*
 * Prompts for an imported template's name. OK runs the optional validator and closes the dialog
 * only when the name passes; otherwise the refusal text appears in red below the box. Cancel
 * closes through its DialogResult.
 */
namespace EvneZo.Templates.Swf
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using EvneZo.Validation;

    /// <summary>
    /// Asks for the name of an imported template. OK checks the name with the validator and, when
    /// it is refused, shows why and keeps the dialog open for a correction.
    /// </summary>
    internal class ImportedTemplateNameDialog : Form
    {
        private TextBox nameTextBox;
        private System.Windows.Forms.Label messageLabel;
        private Button okButton;
        private Button cancelButton;

        public string TemplateName
        {
            get { return nameTextBox.Text; }
            set { nameTextBox.Text = value; }
        }

        public Func<string, ValidationResult> Validator { get; set; }

        public ImportedTemplateNameDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// okButton has no DialogResult, so a click or Enter only runs this handler, and the form
        /// closes only when the name passes.
        /// </summary>
        private void OnOkClicked(object sender, EventArgs e)
        {
            // With no validator every name passes. ValidationResult converts from bool here, and
            // to bool and string below, so its text is what the label shows.
            var result = Validator == null ? (ValidationResult)true : Validator(TemplateName);
            if (!result)
            {
                messageLabel.Text = result;
                nameTextBox.Focus();
                return;
            }
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            var nameLabel = new System.Windows.Forms.Label { Text = "&Name of the imported template:", AutoSize = true, Location = new Point(12, 12) };
            nameTextBox = new TextBox { Name = "nameTextBox", Location = new Point(12, 31), Size = new Size(360, 20), TabIndex = 0 };
            messageLabel = new System.Windows.Forms.Label { Name = "messageLabel", ForeColor = Color.Firebrick, Location = new Point(12, 56), Size = new Size(360, 20) };
            okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(216, 82), TabIndex = 1 };
            okButton.Click += OnOkClicked;
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(297, 82), TabIndex = 2, DialogResult = DialogResult.Cancel };

            Text = "Import Template";
            ClientSize = new Size(384, 117);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { nameLabel, nameTextBox, messageLabel, okButton, cancelButton });
        }
    }
}
