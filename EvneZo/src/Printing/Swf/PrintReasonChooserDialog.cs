/*
 * Shows a modal list of print reasons with a comment box, OK and Cancel, and forwards each
 * selection, comment edit and button click to the observer. _reasons matches the list box items in
 * order, so a SelectedIndex maps back to a PrintReasonItem. The handlers use the observer
 * unchecked, so SetObserver must come before Run.
 */
namespace EvneZo.Printing.Swf
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Modal choice of a print reason with an optional comment; every action goes to the observer.
    /// </summary>
    internal class PrintReasonChooserDialog : Form, IPrintReasonChooserDialog
    {
        private IPrintReasonChooserDialogObserver _observer;
        private List<PrintReasonItem> _reasons = new List<PrintReasonItem>();

        private ListBox reasonListBox;
        private TextBox commentTextBox;
        private Button okButton;
        private Button cancelButton;

        public PrintReasonChooserDialog()
        {
            InitializeComponent();
        }

        public void Run()
        {
            ShowDialog();
        }

        public void SetObserver(IPrintReasonChooserDialogObserver observer)
        {
            _observer = observer;
        }

        public void SetReasons(IEnumerable<PrintReasonItem> reasons)
        {
            // The sequence is materialized before the box is filled, so positions in _reasons and
            // in the list items stay aligned.
            _reasons = reasons.ToList();
            reasonListBox.Items.Clear();
            reasonListBox.Items.AddRange(_reasons.Select(r => (object)r.Label).ToArray());
        }

        public void SetOkSensitivity(bool sensitive)
        {
            okButton.Enabled = sensitive;
        }

        /// <summary>
        /// A ListBox selects one row by default, so SelectedIndex is either that row or -1.
        /// </summary>
        private void OnReasonSelectedIndexChanged(object sender, EventArgs e)
        {
            if (reasonListBox.SelectedIndex < 0)
                _observer.ReasonUnselected();
            else
                _observer.ReasonSelected(_reasons[reasonListBox.SelectedIndex]);
        }

        /// <summary>
        /// The comment box reports its whole text to the observer on every keystroke.
        /// </summary>
        private void InitializeComponent()
        {
            var reasonLabel = new Label { Text = "Reason for printing:", AutoSize = true, Location = new Point(12, 9) };
            reasonListBox = new ListBox { Name = "reasonListBox", Location = new Point(12, 28), Size = new Size(360, 134), TabIndex = 0 };
            reasonListBox.SelectedIndexChanged += OnReasonSelectedIndexChanged;
            var commentLabel = new Label { Text = "Comment:", AutoSize = true, Location = new Point(12, 170) };
            commentTextBox = new TextBox { Name = "commentTextBox", Location = new Point(12, 189), Size = new Size(360, 20), TabIndex = 1 };
            commentTextBox.TextChanged += (s, e) => _observer.CommentsChanged(commentTextBox.Text);
            okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(216, 222), TabIndex = 2 };
            okButton.Click += (s, e) => _observer.OkActivated();
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(297, 222), TabIndex = 3 };
            cancelButton.Click += (s, e) => _observer.CancelActivated();

            Text = "Print Reason";
            ClientSize = new Size(384, 257);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { reasonLabel, reasonListBox, commentLabel, commentTextBox, okButton, cancelButton });
        }
    }
}
