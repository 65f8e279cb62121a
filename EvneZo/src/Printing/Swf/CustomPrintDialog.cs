/*
 * Runs a modal print dialog as a passive view. A presenter fills the printer list, the three
 * template lists, their captions and enabled states, the printer details and the per-page check
 * box, and each user action goes out to the observer. Each combo box has a list field kept in the
 * same order as its items, so Report can turn a selected index back into a Printer or
 * TemplateEntry. Both Select calls and user picks end in Report, which calls the observer without
 * a null check, so SetObserver must come before Run or any Select call. Preview turns a
 * PrintCommand into a PrintDocument through the injected mapper and shows it in a standard preview
 * window.
 */
namespace EvneZo.Printing.Swf
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;
    using EvneZo.Mapping;
    using EvneZo.Templates;

    /// <summary>
    /// The print dialog: a printer with its details, one template list per kind of item
    /// (non-controlled, CII, C3-5), several orders per page, and Print, Preview and Cancel. Each
    /// selection, whether by the user or by a Select call, is reported to the observer at once.
    /// </summary>
    internal class CustomPrintDialog : Form, ICustomPrintDialog
    {
        private readonly IMapper<PrintCommand, PrintDocument> _mapper;
        /// <summary>
        /// Set by SetObserver. Report and the three button handlers use it without testing for
        /// null.
        /// </summary>
        private ICustomPrintDialogObserver _observer;

        /// <summary>
        /// Each list below matches its combo box item for item, because Fill returns the same
        /// sequence it loaded into the box. Report indexes these lists with SelectedIndex.
        /// </summary>
        private List<Printer> _printers = new List<Printer>();
        private List<TemplateEntry> _normal_templates = new List<TemplateEntry>();
        private List<TemplateEntry> _cii_templates = new List<TemplateEntry>();
        private List<TemplateEntry> _c35_templates = new List<TemplateEntry>();

        private ComboBox printerComboBox;
        private Label statusValue;
        private Label typeValue;
        private Label whereValue;
        private Label commentValue;
        private Label normalTemplateLabel;
        private Label controlledTemplateLabel;
        private Label c35TemplateLabel;
        private ComboBox normalTemplateComboBox;
        private ComboBox controlledTemplateComboBox;
        private ComboBox c35TemplateComboBox;
        private CheckBox multiplePerPageCheckBox;
        private Button printButton;
        private Button previewButton;
        private Button cancelButton;

        public CustomPrintDialog(IMapper<PrintCommand, PrintDocument> mapper)
        {
            _mapper = mapper;
            InitializeComponent();
        }

        public void Run()
        {
            ShowDialog();
        }

        public void WarnUserPrinterRequired()
        {
            MessageBox.Show(this, "Please select a printer.", "Printer Required");
        }

        public void WarnUserTemplatesRequired()
        {
            MessageBox.Show(this, "Please select a template for each kind of item being printed.", "Template Required");
        }

        public void ShowPreview(PrintCommand command)
        {
            // The using block disposes the preview window once it closes. ShowDialog(this) keeps
            // it modal over this dialog.
            using (var preview = new PrintPreviewDialog { Document = _mapper.Map(command), Text = "Print Preview" })
            {
                preview.ClientSize = new Size(850, 950);
                preview.ShowDialog(this);
            }
        }

        public void SetTemplateLabels(string label, string controlled_label, string controlled35_label)
        {
            normalTemplateLabel.Text = label;
            controlledTemplateLabel.Text = controlled_label;
            c35TemplateLabel.Text = controlled35_label;
        }

        public void SetTemplateSensitivity(bool normal_sensitive, bool controlled_sensitive, bool controlled35_sensitive)
        {
            normalTemplateComboBox.Enabled = normal_sensitive;
            controlledTemplateComboBox.Enabled = controlled_sensitive;
            c35TemplateComboBox.Enabled = controlled35_sensitive;
        }

        /// <summary>
        /// Fill replaces the box items and this list together, so an earlier index no longer refers
        /// to the same entry. A selection is set and reported only through SelectControlledTemplate
        /// or by the user.
        /// </summary>
        public void SetControlledTemplates(IEnumerable<TemplateEntry> templates)
        {
            _cii_templates = Fill(controlledTemplateComboBox, templates, t => t.Name);
        }

        public void SetNonControlledTemplates(IEnumerable<TemplateEntry> templates)
        {
            _normal_templates = Fill(normalTemplateComboBox, templates, t => t.Name);
        }

        public void SetC35Templates(IEnumerable<TemplateEntry> templates)
        {
            _c35_templates = Fill(c35TemplateComboBox, templates, t => t.Name);
        }

        public void SetObserver(ICustomPrintDialogObserver observer)
        {
            _observer = observer;
        }

        public void SetPrinters(IEnumerable<Printer> printers)
        {
            _printers = Fill(printerComboBox, printers, p => p.Name);
        }

        /// <summary>
        /// CheckedChanged fires only when the value differs, so a new value is echoed to the
        /// observer and an unchanged one raises nothing.
        /// </summary>
        public void SetMultiplePerPage(bool multiplePerPage)
        {
            multiplePerPageCheckBox.Checked = multiplePerPage;
        }

        public void SelectNonControlledTemplate(int index)
        {
            Select(normalTemplateComboBox, index);
        }

        public void SelectControlledTemplate(int index)
        {
            Select(controlledTemplateComboBox, index);
        }

        public void SelectC35Template(int index)
        {
            Select(c35TemplateComboBox, index);
        }

        public void SelectPrinter(int index)
        {
            Select(printerComboBox, index);
        }

        public void SetPrinterStatus(string status)
        {
            statusValue.Text = status;
        }

        public void SetPrinterType(string type)
        {
            typeValue.Text = type;
        }

        public void SetPrinterWhere(string where)
        {
            whereValue.Text = where;
        }

        public void SetPrinterComment(string comment)
        {
            commentValue.Text = comment;
        }

        /// <summary>
        /// Items are materialized once, so the box text and the returned list come from the same
        /// enumeration in the same order. For example, printers A and B give the items "A" and "B"
        /// and a list whose index 1 is B.
        /// </summary>
        private static List<T> Fill<T>(ComboBox box, IEnumerable<T> items, Func<T, string> text)
        {
            var list = items.ToList();
            box.Items.Clear();
            box.Items.AddRange(list.Select(i => (object)text(i)).ToArray());
            return list;
        }

        /// <summary>
        /// Sets the selection (-1 for none) and reports it even when the index stays the same.
        /// </summary>
        private void Select(ComboBox box, int index)
        {
            // Detaching the handler keeps the assignment below from raising a report of its own.
            // The explicit Report call then gives exactly one report, whether or not the index
            // changed.
            box.SelectedIndexChanged -= OnSelectedIndexChanged;
            // An index at or past the item count becomes -1, for example 3 with three items, which
            // Report sends as an unselect. Values below -1 reach SelectedIndex unchanged.
            box.SelectedIndex = index < box.Items.Count ? index : -1;
            box.SelectedIndexChanged += OnSelectedIndexChanged;
            Report(box);
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            Report((ComboBox)sender);
        }

        /// <summary>
        /// Dispatches on which box changed. A SelectedIndex of -1 maps to the matching Unselected
        /// call; any other index picks an element from the parallel list.
        /// </summary>
        private void Report(ComboBox box)
        {
            int i = box.SelectedIndex;
            if (box == printerComboBox)
            {
                if (i < 0) _observer.PrinterUnselected(); else _observer.PrinterSelected(_printers[i]);
            }
            else if (box == normalTemplateComboBox)
            {
                if (i < 0) _observer.NormalTemplateUnselected(); else _observer.NormalTemplateSelected(_normal_templates[i]);
            }
            else if (box == controlledTemplateComboBox)
            {
                if (i < 0) _observer.ControlledTemplateUnselected(); else _observer.ControlledTemplateSelected(_cii_templates[i]);
            }
            else if (i < 0)
                _observer.Controlled35TemplateUnselected();
            else
                _observer.Controlled35TemplateSelected(_c35_templates[i]);
        }

        /// <summary>
        /// Builds every control in code and wires one SelectedIndexChanged handler to all four
        /// combo boxes. Only the check-box handler tests for a missing observer, so
        /// SetMultiplePerPage may run before SetObserver. Enter activates Print through
        /// AcceptButton, and Escape activates Cancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            var printerGroup = new GroupBox { Text = "Printer", Location = new Point(12, 12), Size = new Size(460, 150) };
            printerComboBox = new ComboBox { Name = "printerComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(80, 20), Size = new Size(365, 21), TabIndex = 0 };
            printerGroup.Controls.Add(new Label { Text = "Name:", AutoSize = true, Location = new Point(10, 23) });
            printerGroup.Controls.Add(printerComboBox);
            statusValue = AddDetail(printerGroup, "Status:", 52, "statusValue");
            typeValue = AddDetail(printerGroup, "Type:", 75, "typeValue");
            whereValue = AddDetail(printerGroup, "Where:", 98, "whereValue");
            commentValue = AddDetail(printerGroup, "Comment:", 121, "commentValue");

            var templateGroup = new GroupBox { Text = "Templates", Location = new Point(12, 170), Size = new Size(460, 110) };
            normalTemplateLabel = new Label { Name = "normalTemplateLabel", AutoSize = true, Location = new Point(10, 23) };
            normalTemplateComboBox = new ComboBox { Name = "normalTemplateComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(230, 20), Size = new Size(215, 21), TabIndex = 1 };
            controlledTemplateLabel = new Label { Name = "controlledTemplateLabel", AutoSize = true, Location = new Point(10, 50) };
            controlledTemplateComboBox = new ComboBox { Name = "controlledTemplateComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(230, 47), Size = new Size(215, 21), TabIndex = 2 };
            c35TemplateLabel = new Label { Name = "c35TemplateLabel", AutoSize = true, Location = new Point(10, 77) };
            c35TemplateComboBox = new ComboBox { Name = "c35TemplateComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(230, 74), Size = new Size(215, 21), TabIndex = 3 };
            templateGroup.Controls.AddRange(new Control[] { normalTemplateLabel, normalTemplateComboBox, controlledTemplateLabel, controlledTemplateComboBox, c35TemplateLabel, c35TemplateComboBox });
            foreach (var box in new[] { printerComboBox, normalTemplateComboBox, controlledTemplateComboBox, c35TemplateComboBox })
                box.SelectedIndexChanged += OnSelectedIndexChanged;

            multiplePerPageCheckBox = new CheckBox { Name = "multiplePerPageCheckBox", Text = "Multiple orders per page", AutoSize = true, Location = new Point(12, 292), TabIndex = 4 };
            multiplePerPageCheckBox.CheckedChanged += (s, e) => { if (_observer != null) _observer.MultipleOrdersPerPageChanged(multiplePerPageCheckBox.Checked); };
            previewButton = new Button { Name = "previewButton", Text = "Preview", Location = new Point(235, 320), TabIndex = 5 };
            previewButton.Click += (s, e) => _observer.PreviewActivated();
            printButton = new Button { Name = "printButton", Text = "Print", Location = new Point(316, 320), TabIndex = 6 };
            printButton.Click += (s, e) => _observer.PrintActivated();
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(397, 320), TabIndex = 7 };
            cancelButton.Click += (s, e) => _observer.CancelActivated();

            Text = "Print";
            ClientSize = new Size(484, 355);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = printButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { printerGroup, templateGroup, multiplePerPageCheckBox, previewButton, printButton, cancelButton });
        }

        /// <summary>
        /// Adds a caption at x 10 and a value label at x 80 on the same row y. It returns the value
        /// label so the SetPrinter methods can change its text; for example, Status sits at y 52,
        /// and each later row is 23 pixels lower.
        /// </summary>
        private static Label AddDetail(GroupBox group, string caption, int y, string name)
        {
            var value = new Label { Name = name, AutoSize = true, Location = new Point(80, y) };
            group.Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(10, y) });
            group.Controls.Add(value);
            return value;
        }
    }
}
