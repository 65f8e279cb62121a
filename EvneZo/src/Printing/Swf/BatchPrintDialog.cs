/*
 * Shows the items of a batch print in a grid and lets the user set each item's printer and
 * template, several rows at a time. Grid row i and _items entry i are kept parallel. So are the
 * printer and template lists and their combo boxes, so indexes pass directly between them. Choices
 * in the combo boxes are written onto the selected items, whose PropertyChanged events redraw
 * their rows. OK, Cancel and the per-page box go to the observer.
 */
namespace EvneZo.Printing.Swf
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using EvneZo.Templates;
    using EvneZo.UI;

    /// <summary>
    /// Batch print: one row per item with its printer and template. The printer and template
    /// lists below the grid set the chosen values on every selected row.
    /// </summary>
    internal class BatchPrintDialog : Form, IBatchPrintDialog
    {
        private IBatchPrintDialogObserver _observer;
        private List<BatchPrintItem> _items = new List<BatchPrintItem>();
        private List<Printer> _printers = new List<Printer>();
        private List<TemplateEntry> _templates = new List<TemplateEntry>();
        private bool _updating;

        private DataGridView itemGridView;
        private ComboBox printerComboBox;
        private ComboBox templateComboBox;
        private CheckBox multiplePerPageCheckBox;
        private Button okButton;
        private Button cancelButton;

        public BatchPrintDialog()
        {
            InitializeComponent();
        }

        public void Run()
        {
            ShowDialog();
        }

        public void SetObserver(IBatchPrintDialogObserver observer)
        {
            _observer = observer;
        }

        public void ShowSelectionsRequired()
        {
            MessageBox.Show(this, "Please select a printer and a template for every item.", "Selections Required");
        }

        public void SetItems(IEnumerable<BatchPrintItem> items, IEnumerable<Printer> printers)
        {
            _items = items.ToList();
            _printers = printers.ToList();
            printerComboBox.Items.Clear();
            printerComboBox.Items.AddRange(_printers.Select(p => (object)p.Name).ToArray());
            itemGridView.Rows.Clear();
            foreach (var item in _items)
            {
                itemGridView.Rows.Add();
                ShowRow(item);
                // This handler redraws an item's row whenever the item reports a property change,
                // such as the printer or template set below.
                item.PropertyChanged += (s, e) => ShowRow((BatchPrintItem)s);
            }
            itemGridView.ClearSelection();
            // Selecting the first row raises SelectionChanged, which fills the template list for
            // that row.
            if (itemGridView.Rows.Count > 0) itemGridView.Rows[0].Selected = true;
        }

        public void SetMultiplePerPage(bool multiplePerPage)
        {
            multiplePerPageCheckBox.Checked = multiplePerPage;
        }

        private void ShowRow(BatchPrintItem item)
        {
            // The row is found by the item's place in _items.
            var cells = itemGridView.Rows[_items.IndexOf(item)].Cells;
            cells[0].Value = item.Printable.Label;
            cells[1].Value = item.SelectedPrinter.HasValue ? item.SelectedPrinter.Value.Name : string.Empty;
            cells[2].Value = item.SelectedTemplate != null ? item.SelectedTemplate.Name : string.Empty;
        }

        private IEnumerable<BatchPrintItem> SelectedItems
        {
            get { return itemGridView.SelectedRows.Cast<DataGridViewRow>().Select(r => _items[r.Index]); }
        }

        /// <summary>
        /// The template list offers the templates that every selected item has, showing the
        /// printer and template the selected items share.
        /// </summary>
        private void OnRowSelectionChanged(object sender, EventArgs e)
        {
            var selected = SelectedItems.ToList();
            _updating = true;
            // Only the templates every selected item offers are kept. Example: A offers T1, T2,
            // T3, B offers T2, T3 and C offers T3, T4, which leaves T3 alone. No selection gives
            // an empty list.
            _templates = selected.Count == 0 ? new List<TemplateEntry>() :
                selected.Skip(1).Aggregate(selected[0].Templates.ToList(), (all, i) => all.Where(t => i.Templates.Contains(t)).ToList());
            templateComboBox.Items.Clear();
            templateComboBox.Items.AddRange(_templates.Select(t => (object)t.Name).ToArray());
            var printers = selected.Select(i => i.SelectedPrinter).Distinct().ToList();
            // A printer is shown only when all selected items share one. Distinct and IndexOf
            // match printers by name through Printer.Equals, and a mixed or empty choice gives -1,
            // a blank box.
            printerComboBox.SelectedIndex = printers.Count == 1 && printers[0].HasValue ? _printers.IndexOf(printers[0].Value) : -1;
            var templates = selected.Select(i => i.SelectedTemplate).Distinct().ToList();
            // Likewise, a template is shown only when every selected item has the same one.
            templateComboBox.SelectedIndex = templates.Count == 1 ? _templates.IndexOf(templates[0]) : -1;
            _updating = false;
        }

        private void OnPrinterChosen(object sender, EventArgs e)
        {
            // The _updating flag raised by OnRowSelectionChanged keeps the values it shows from
            // being written back to the items; -1 means nothing is chosen.
            if (_updating || printerComboBox.SelectedIndex < 0) return;
            foreach (var item in SelectedItems)
                item.SelectedPrinter = _printers[printerComboBox.SelectedIndex];
        }

        private void OnTemplateChosen(object sender, EventArgs e)
        {
            if (_updating || templateComboBox.SelectedIndex < 0) return;
            foreach (var item in SelectedItems)
                item.SelectedTemplate = _templates[templateComboBox.SelectedIndex];
        }

        private void InitializeComponent()
        {
            itemGridView = new DataGridView
            {
                Name = "itemGridView", Location = new Point(12, 12), Size = new Size(560, 200), TabIndex = 0,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            itemGridView.Columns.Add("ItemColumn", "Item");
            itemGridView.Columns.Add("PrinterColumn", "Printer");
            itemGridView.Columns.Add("TemplateColumn", "Template");
            itemGridView.SelectionChanged += OnRowSelectionChanged;
            printerComboBox = new ComboBox { Name = "printerComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(80, 222), Size = new Size(200, 21), TabIndex = 1 };
            printerComboBox.SelectedIndexChanged += OnPrinterChosen;
            templateComboBox = new ComboBox { Name = "templateComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(372, 222), Size = new Size(200, 21), TabIndex = 2 };
            templateComboBox.SelectedIndexChanged += OnTemplateChosen;
            multiplePerPageCheckBox = new CheckBox { Name = "multiplePerPageCheckBox", Text = "Multiple orders per page", AutoSize = true, Location = new Point(12, 256), TabIndex = 3 };
            multiplePerPageCheckBox.CheckedChanged += (s, e) => { if (_observer != null) _observer.OnMultiplePerPageChanged(multiplePerPageCheckBox.Checked); };
            okButton = new Button { Name = "okButton", Text = "Print", Location = new Point(416, 280), TabIndex = 4 };
            okButton.Click += (s, e) => _observer.OkActivated();
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(497, 280), TabIndex = 5 };
            cancelButton.Click += (s, e) => _observer.CancelActivated();

            Text = "Batch Print";
            ClientSize = new Size(584, 315);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] {
                itemGridView,
                new Label { Text = "Printer:", AutoSize = true, Location = new Point(12, 225) }, printerComboBox,
                new Label { Text = "Template:", AutoSize = true, Location = new Point(300, 225) }, templateComboBox,
                multiplePerPageCheckBox, okButton, cancelButton });
        }
    }
}
