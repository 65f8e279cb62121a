/*
 * Edits print templates as a passive view over a presenter. The presenter pushes template types,
 * entries, fields, font, page size and margins, and enables or disables groups of controls, while
 * each user action becomes an observer call. Field rows live in _fields, a BindingList of
 * FieldConfig bound to the grid, so setter calls change grid cells, and grid edits reach the
 * observer through OnCellValueChanged with the row index. Template entries sit in a second bound
 * list behind an editable combo box, where typed text can stand for a new entry. Sorting by a
 * column header reorders _fields itself, so later row indexes follow the sorted order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Bramelio.FMDateTime;
using EvneZo.Validation;
using FontDialog = System.Windows.Forms.FontDialog;
using Font = System.Drawing.Font;

namespace EvneZo.Templates.Swf
{
    /// <summary>
    /// Passive view: every user action is forwarded to the observer from SetObserver. Most handlers
    /// dereference it without a null check, so SetObserver must be called before Run.
    /// </summary>
    internal class TemplateEditorDialog : Form, ITemplateEditorDialog
    {
        /// <summary>
        /// Becomes the rows of the template box once SetTemplateEntries binds it. Because it is a
        /// BindingList, an added entry appears in the box at once.
        /// </summary>
        private BindingList<TemplateEntry> _templates = new BindingList<TemplateEntry>();

        /// <summary>
        /// The grid's data source for the life of the form. It is cleared and refilled but never
        /// replaced, so the binding set in the constructor stays valid and grid row i is element i
        /// here.
        /// </summary>
        private BindingList<FieldConfig> _fields = new BindingList<FieldConfig>();

        /// <summary>
        /// AutoGenerateColumns is off so only the five designer columns show. The parser passed in
        /// replaces the designer's StandardDateTimeParser.
        /// </summary>
        internal TemplateEditorDialog(IDateTimeParser parser)
        {
            InitializeComponent();
            dataGridView.AutoGenerateColumns = false;
            dataGridView.DataSource = _fields;
            dataGridView.CellValueChanged += OnCellValueChanged;
            dataGridView.CurrentCellDirtyStateChanged += OnCurrentCellDirtyStateChanged;
            // Handling DataError shows this form's own message in place of the grid's default
            // error dialog.
            dataGridView.DataError += OnGridDataError;
            activeOnDateTimeTextBox.DateTimeParser = parser;
        }

        /// <summary>
        /// Returns when the form closes, through Close or through cancelButton, whose DialogResult
        /// is Cancel.
        /// </summary>
        public void Run()
        {
            ShowDialog();
        }

        /// <summary>
        /// Explicit implementation that maps the interface's Close to Form.Close; for the modal
        /// form this ends ShowDialog in Run.
        /// </summary>
        void ITemplateEditorDialog.Close()
        {
            Close();
        }

        /// <summary>
        /// Focus returns to the date box after the message, so the user can type the missing value.
        /// </summary>
        public void ShowActiveOnRequiredErrorMessage()
        {
            MessageBox.Show(
                this,
                "Active On is required to continue.",
                "Active On Required");
            activeOnDateTimeTextBox.Focus();
        }

        public bool VerifyMarkInactive(TemplateEntry entry)
        {
            // True only when OK is pressed. Closing the box counts as Cancel.
            return MessageBox.Show(this,
                                   string.Format("Mark the template '{0}' as inactive, effective immediately?", entry.Name),
                                   "Confirm Mark Inactive", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Cancel returns an empty string, so callers cannot tell a cancel from an empty label.
        /// </summary>
        public string PromptForFreeTextFieldLabel()
        {
            // Starting with an empty Label leaves OK disabled until the user types something.
            var dlg = new NewFreeTextFieldDialog { Label = string.Empty };
            var result = dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dlg.Label : string.Empty;
            // A form shown with ShowDialog is not disposed on close, so it is disposed here after
            // Label is read.
            dlg.Dispose();
            return result;
        }

        /// <summary>
        /// Cancel returns null. If the user did not edit the name, OK returns the suggested name.
        /// </summary>
        public string PromptForImportedTemplateName(string suggestedName, Func<string, ValidationResult> validationCb)
        {
            // The validator runs inside the child dialog on each OK, so when a validator is given,
            // any returned name has already passed it.
            var dlg = new ImportedTemplateNameDialog { TemplateName = suggestedName, Validator = validationCb };
            var result = dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dlg.TemplateName : null;
            // Disposed after TemplateName is read, as with the free-text prompt.
            dlg.Dispose();
            return result;
        }

        /// <summary>
        /// Shared by both file pickers, so export and import offer the same filter and title.
        /// </summary>
        private const string PTXML_EXT = "ptxml";
        private const string PTXML_FILTER = "Prescription XML (*.ptxml)|*.ptxml";
        private const string FILE_DLG_TITLE = "Select Template...";

        /// <summary>
        /// Returns null on cancel. AddExtension with DefaultExt turns "rx" into "rx.ptxml".
        /// CheckFileExists is off so a new file can be named.
        /// </summary>
        public string SelectExportFile()
        {
            var dlg = new SaveFileDialog
            {
                CheckFileExists = false,
                AutoUpgradeEnabled = true,
                ValidateNames = true,
                AddExtension = true,
                Filter = PTXML_FILTER,
                DefaultExt = PTXML_EXT,
                Title = FILE_DLG_TITLE
            };
            var result = dlg.ShowDialog(this);
            return result != System.Windows.Forms.DialogResult.OK ? null : dlg.FileName;
        }

        /// <summary>
        /// Returns null on cancel. Only an existing file can be chosen.
        /// </summary>
        public string SelectImportFile()
        {
            var dlg = new OpenFileDialog
            {
                CheckFileExists = true,
                AutoUpgradeEnabled = true,
                ValidateNames = true,
                Filter = PTXML_FILTER,
                Title = FILE_DLG_TITLE
            };
            var result = dlg.ShowDialog(this);
            return result != System.Windows.Forms.DialogResult.OK ? null : dlg.FileName;
        }

        /// <summary>
        /// The six page and margin TextChanged handlers are the only ones that test for null, so
        /// SetPageSize and SetMarginSize may be called before this.
        /// </summary>
        public void SetObserver(ITemplateEditorDialogObserver observer)
        {
            _observer = observer;
        }

        public void SetTemplateTypes(IEnumerable<TemplateType> templates)
        {
            // Appends. Calling this again adds the types a second time.
            templateTypeComboBox.Items.AddRange(templates.ToArray());
        }

        /// <summary>
        /// Replaces the bound list rather than clearing it. AddAndSelectTemplateEntry adds to
        /// whichever list was bound last. Rebinding can raise SelectedIndexChanged and report a
        /// selection to the observer.
        /// </summary>
        public void SetTemplateEntries(IEnumerable<TemplateEntry> entries)
        {
            _templates = new BindingList<TemplateEntry>();
            foreach (var entry in entries)
            {
                _templates.Add(entry);
            }

            templateComboBox.DataSource = _templates;
        }

        public void AddAndSelectTemplateEntry(TemplateEntry entry)
        {
            _templates.Add(entry);
            // Setting SelectedItem raises SelectedIndexChanged when the index changes, so
            // OnTemplateEntrySelected reports the new entry to the observer.
            templateComboBox.SelectedItem = entry;
        }

        public void SetTemplateEntriesSensitivity(bool sensitive)
        {
            // settingLevelTable holds the template box and the Active On box, so both are enabled
            // or disabled together.
            settingLevelTable.Enabled = sensitive;
        }

        public void SetImportActionSensitivity(bool sensitive)
        {
            importButton.Enabled = sensitive;
        }

        public void SetTemplateSensitivity(bool sensitive)
        {
            // previewButton, exportButton, addFreeTextButton and markInactiveButton sit in
            // tableLayoutPanel6, outside templateTable, so each is switched here by name.
            // importButton is left to SetImportActionSensitivity.
            templateTable.Enabled = sensitive;
            previewButton.Enabled = sensitive;
            exportButton.Enabled = sensitive;
            addFreeTextButton.Enabled = sensitive;
            markInactiveButton.Enabled = sensitive;
            dataGridView.Enabled = sensitive;
        }

        public void SetMarkInactiveSensitivity(bool sensitive)
        {
            // When called after SetTemplateSensitivity, this overrides the Mark Inactive state
            // that it set.
            markInactiveButton.Enabled = sensitive;
        }

        public void SetActiveOnSensitivity(bool sensitive)
        {
            activeOnDateTimeTextBox.Enabled = sensitive;
        }

        /// <summary>
        /// A null date gives an empty string, which clears the box.
        /// </summary>
        public void SetActiveOn(DateTime? active_on)
        {
            activeOnDateTimeTextBox.Text = active_on.ToString();
        }

        /// <summary>
        /// MapField marks every row enabled. Disabled state must be applied afterwards through
        /// SetFieldEnabled.
        /// </summary>
        public void SetFields(IEnumerable<Field> items)
        {
            // _fields is cleared rather than replaced, so the grid binding stays intact, and the
            // rows keep the order of items.
            _fields.Clear();
            foreach (var item in items.Select(f=>MapField(f)))
            {
                _fields.Add(item);
            }
        }

        public void AppendField(Field field)
        {
            // The new row goes last, so its index is the old Count, and that index is what later
            // observer calls use for it.
            _fields.Add(MapField(field));
        }

        /// <summary>
        /// Scrolls the row to the top of the grid without selecting it. index must be a valid row.
        /// </summary>
        public void FocusField(int index)
        {
            dataGridView.FirstDisplayedScrollingRowIndex = index;
        }

        /// <summary>
        /// Only the face name is applied. The button keeps its current point size.
        /// </summary>
        public void SetFont(string font, float emSize)
        {
            this.fontButton.Font = new System.Drawing.Font(font, this.fontButton.Font.Size);
            // The caption shows the face name, while fontButtonClicked seeds its dialog from the
            // button's Font.
            this.fontButton.Text = font;
        }

        /// <summary>
        /// Zero or negative sizes fall back to 8.50 by 11.00 inches. Setting Text raises
        /// TextChanged, so the shown value, default or not, is pushed back to the observer. For
        /// example, 8.5f shows as "8.50".
        /// </summary>
        public void SetPageSize(float pageWidth, float pageHeight)
        {
            try
            {
                if (pageWidth > 0)
                {
                    this.PageWidth.Text = pageWidth.ToString("f2");
                }
                else
                {
                    this.PageWidth.Text = "8.50";
                }

                // Width and height are checked separately. For example, 7f and 0f show "7.00" and
                // "11.00".
                if (pageHeight > 0)
                {
                    this.PageHeight.Text = pageHeight.ToString("f2");
                }
                else
                {
                    this.PageHeight.Text = "11.00";
                }
            }
            catch (Exception exp)
            {
                // A failure is shown to the user and not rethrown, so the values written before it
                // stay in their boxes.
                System.Windows.Forms.MessageBox.Show("Exception: " + exp.Message, "Unexpected exception.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Unlike page size, a zero or negative margin leaves the box's previous text unchanged.
        /// Only positive values are written and echoed to the observer.
        /// </summary>
        public void SetMarginSize(float topMargin, float leftMargin, float bottomMargin, float rightMargin)
        {
            try
            {
                // Each margin is checked on its own. For (0.5, 0, 1, -1), only Top and Bottom
                // change, to "0.50" and "1.00".
                if (topMargin > 0)
                {
                    this.TopMargin.Text = topMargin.ToString("f2");
                }

                if (leftMargin > 0)
                {
                    this.LeftMargin.Text = leftMargin.ToString("f2");
                }

                if (bottomMargin > 0)
                {
                    this.BottomMargin.Text = bottomMargin.ToString("f2");
                }

                if (rightMargin > 0)
                {
                    this.RightMargin.Text = rightMargin.ToString("f2");
                }
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show("Exception: " + exp.Message, "Unexpected exception.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Ignored while the list is empty. Otherwise index must be a valid row.
        /// </summary>
        public void SetFieldEnabled(int index, bool enabled)
        {
            if (this._fields.Count > 0)
            {
                _fields[index].Enabled = enabled;
            }
        }

        /// <summary>
        /// Free-text rows are always addressed by index. Other rows are matched by FieldId, so the
        /// label goes to the row holding that id even when index points elsewhere. index is used
        /// only when no row has the id.
        /// </summary>
        public void SetFieldLabel(int index, string label, string fieldId)
        {
            int i = 0;
            if (fieldId == Keys.FreeText.Description)
            {
                _fields[index].Label = label;
                return;
            }
            bool found = false;
            // The first row whose FieldId matches wins, and i counts rows so the match can be
            // written back by position. For example, with ids a, b and c and a fieldId of c, i
            // stops at 2 whatever index was passed.
            foreach (FieldConfig f in _fields)
            {
                if (f.FieldId == fieldId)
                {
                    this._fields[i].Label = label;
                    found = true;
                    break;
                }
                i++;
            }
            if (!found)
            {
                this._fields[index].Label = label;
            }
        }

        public void SetFieldLine(int index, int line)
        {
            _fields[index].Line = line;
        }

        public void SetFieldColumn(int index, int column)
        {
            _fields[index].Column = column;
        }

        #region Private Members and Event Handlers

        private ITemplateEditorDialogObserver _observer;

        private void OnPreviewClicked(object sender, EventArgs e)
        {
            _observer.PreviewActivated();
        }

        /// <summary>
        /// cancelButton's DialogResult closes the modal form after this returns. Escape reaches
        /// here through CancelButton.
        /// </summary>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            _observer.CancelActivated();
        }

        /// <summary>
        /// Only fixed-pitch fonts are offered, since fields are placed by line and column.
        /// </summary>
        private void fontButtonClicked(object sender, EventArgs e)
        {
            var fontDlg = new FontDialog();
            fontDlg.FixedPitchOnly = true;
            fontDlg.AllowVectorFonts = false;
            fontDlg.AllowScriptChange = false;
            fontDlg.ShowApply = false;
            fontDlg.FontMustExist = true;
            fontDlg.ShowEffects = false;

            fontDlg.ShowColor = false;
            // Seeding the dialog with the button's font makes it open on the current face and
            // size.
            fontDlg.Font = this.fontButton.Font;

            // The dialog result is not checked. On Cancel, Font still holds the button's font, so
            // the observer is re-sent the current one.
            fontDlg.ShowDialog();
            _observer.FontChanged(fontDlg.Font.Name, fontDlg.Font.Size);
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        { var rowIdx = e.RowIndex;
            // e.RowIndex indexes _fields directly. This holds because the grid is bound to _fields
            // and header sorting rebuilds _fields itself.
            var field = _fields[rowIdx];
            switch (e.ColumnIndex)
            {
                // Column indexes follow the order of Columns.AddRange: 0 Enabled, 1 Description, 2
                // Label, 3 Line, 4 Column. Description is read-only, so index 1 falls to default.
                case 0:
                    // Re-enabling a row also re-sends its line and column, so the observer gets
                    // the position along with the enable.
                    if (field.Enabled)
                    {
                        _observer.FieldEnabled(rowIdx, field.FieldId);
                        _observer.FieldLineChanged(rowIdx, field.Line, field.FieldId);
                        _observer.FieldColumnChanged(rowIdx, field.Column, field.FieldId);
                    }
                    else
                    {
                        // Disabling sends only the index and id; line and column are not re-sent.
                        _observer.FieldDisabled(rowIdx, field.FieldId);
                    }
                    break;
                case 2:
                    _observer.FieldLabelChanged(rowIdx, field.Label, field.FieldId);
                    break;
                case 3:
                    _observer.FieldLineChanged(rowIdx, field.Line, field.FieldId);
                    break;
                case 4:
                    _observer.FieldColumnChanged(rowIdx, field.Column, field.FieldId);
                    break;
                default:
                    break;
            }
        }

        private void OnTemplateTypeSelectionChanged(object sender, EventArgs e)
        {
            // The type box is a DropDownList, so SelectedItem is null only when nothing is
            // selected.
            if (templateTypeComboBox.SelectedItem == null)
            {
                // For example, this happens before SetTemplateTypes has added any types, or when
                // SelectedIndex is set to -1.
                _observer.TemplateTypeUnselected();
                return;
            }

            // Items hold the TemplateType objects added by SetTemplateTypes, so the cast matches
            // what was put in.
            _observer.TemplateTypeSelected((TemplateType) templateTypeComboBox.SelectedItem);
        }

        private void OnTemplateEntrySelected(object sender, EventArgs e)
        {
            // List picks and typing both go through UpdateTemplateEntrySelection, so a chosen
            // entry and a typed name are reported the same way.
            UpdateTemplateEntrySelection();
        }

        private void OnImportButtonClicked(object sender, EventArgs e)
        {
            _observer.ImportActivated();
        }

        private void OnExportButtonClicked(object sender, EventArgs e)
        {
            _observer.ExportActivated();
        }

        /// <summary>
        /// This is wired to TextUpdate, so it runs on every keystroke. Typing "Ab" first reports a
        /// new entry named "A", then one named "Ab".
        /// </summary>
        private void OnTemplateEntryNameTextUpdate(object sender, EventArgs e)
        {
            UpdateTemplateEntrySelection();
        }

        private void UpdateTemplateEntrySelection()
        {
            // Null here means the box text is empty.
            var entry = GetSelectedTemplateEntry();
            if (entry == null)
            {
                _observer.TemplateEntryUnselected();
                return;
            }

            _observer.TemplateEntrySelected(entry);
        }

        /// <summary>
        /// The template box is editable. Text matching the selected item's name returns that entry.
        /// Any other non-empty text returns a new entry for the current template type, so a
        /// template type must be selected. Empty text returns null.
        /// </summary>
        private TemplateEntry GetSelectedTemplateEntry()
        {
            var name = templateComboBox.Text;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Name comparison uses ==, which is ordinal and case-sensitive, so "rx" typed over a
            // selected "Rx" yields a new entry.
            if (templateComboBox.SelectedItem != null && 
                ((TemplateEntry)templateComboBox.SelectedItem).Name == name)
            {
                return (TemplateEntry)templateComboBox.SelectedItem;
            }

            return TemplateEntry.CreateNew(GetCurrentTemplateType().Target, name);
        }

        private TemplateType GetCurrentTemplateType()
        {
            // A direct cast: it returns null when no type is selected and the item object
            // otherwise.
            return (TemplateType) templateTypeComboBox.SelectedItem;
        }

        /// <summary>
        /// Copies each shown property from the Field. FieldId keeps the link that SetFieldLabel and
        /// the observer calls use.
        /// </summary>
        private TemplateEditorDialog.FieldConfig MapField(Field f)
        {
            return new FieldConfig
            {
                FieldId = f.Id,
                Description = f.Description,
                Line = f.Line,
                Column = f.Column,
                Enabled = true,
                Label = f.Label
            };
        }

        private void OnActiveOnValidated(object sender, EventArgs e)
        {
            // Validated fires after the box loses focus and passes validation, so the observer
            // gets the date once per edit rather than per keystroke.
            _observer.ActiveOnChanged(activeOnDateTimeTextBox.DateTime);
        }

        private void OnMarkInactiveClicked(object sender, EventArgs e)
        {
            _observer.MarkInactiveActivated();
        }

        private void OnAddFreeTextClicked(object sender, EventArgs e)
        {
            _observer.AddFreeTextActivated();
        }

        /// <summary>
        /// Each setter returns early on an equal value, so PropertyChanged fires only on real
        /// changes. The BindingList relays it to the grid as an item change.
        /// </summary>
        private class FieldConfig : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields hold null, 0 and false until MapField sets them. The grid reaches
            /// them through the public properties named in each column's DataPropertyName.
            /// </summary>
            private string fieldId;
            private string desc;
            private string label;
            private int line;
            private int column;
            private bool enabled;

            public string FieldId
            {
                get { return fieldId; }
                set
                {
                    // Strings compare by value with ==, so assigning an equal copy raises nothing.
                    if (fieldId == value)
                    {
                        return;
                    }
                    fieldId = value;
                    FireChanged("FieldId");
                }
            }

            public bool Enabled
            {
                get { return enabled; }
                set
                {
                    if (enabled == value)
                    {
                        return;
                    }
                    enabled = value;
                    FireChanged("Enabled");
                }
            }

            public string Description
            {
                get { return desc; }
                set
                {
                    if (desc == value)
                    {
                        return;
                    }
                    desc = value;
                    FireChanged("Description");
                }
            }

            public string Label
            {
                get { return label; }
                set
                {
                    if (label == value)
                    {
                        return;
                    }
                    label = value;
                    FireChanged("Label");
                }
            }

            public int Line
            {
                get { return line; }
                set
                {
                    if (line == value)
                    {
                        return;
                    }
                    line = value;
                    FireChanged("Line");
                }
            }

            public int Column
            {
                get { return column; }
                set
                {
                    if (column == value)
                    {
                        return;
                    }
                    column = value;
                    FireChanged("Column");
                }
            }

            /// <summary>
            /// Copying the delegate to a local means the null test and the call see the same
            /// delegate, even if a handler is removed in between.
            /// </summary>
            private void FireChanged(string propertyName)
            {
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// Raised when a cell value cannot be converted, such as text typed into Line. Cancel keeps
        /// the cell in edit mode until a valid value is entered.
        /// </summary>
        private void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(this, "Values must be positive numbers", "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            e.Cancel = true;
        }

        //this is a work-around to commit the check-box value changed event
        private void OnCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Without committing here, a check-box toggle stays as a pending edit and
            // CellValueChanged (case 0 below) fires only after focus leaves the cell. Committing
            // on the dirty event reports each click at once.
            if (this.dataGridView.IsCurrentCellDirty && this.dataGridView.CurrentCell != null && this.dataGridView.CurrentCell.OwningColumn is DataGridViewCheckBoxColumn)
            { //commit checkbox change immediately
                this.dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Null sorts before any string and two nulls compare equal. For example, cmpIt(null, "A")
        /// is -1 and cmpIt("B", null) is 1. Non-null strings use culture-sensitive CompareTo.
        /// </summary>
        private int cmpIt(string item1, string item2)
        {
            var cmp = 0;
            if (item1 != null || item2 != null)
            {
                if (item1 == null) 
                {
                    cmp = -1;
                }
                else if (item2 == null) 
                {
                    cmp = 1;
                }
                else
                {
                    cmp = item1.CompareTo(item2);
                }
            }
            return cmp;
        }

        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The previous cursor is restored in finally, even when the sort throws.
            var currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            try
            {
                // Column 0 is the Enabled check box, so clicks on its header do nothing; nor does
                // any click while the list is empty.
                if (e.ColumnIndex != 0 && _fields.Count > 0)
                {
                    // Clear the glyphs on the other sortable columns. Only one column shows a
                    // direction, and the next click on any other column starts ascending.
                    switch (e.ColumnIndex)
                    {
                        case 1:
                            dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                            dataGridView.Columns[3].HeaderCell.SortGlyphDirection = SortOrder.None;
                            dataGridView.Columns[4].HeaderCell.SortGlyphDirection = SortOrder.None;
                            break;
                        case 2:
                            dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                            dataGridView.Columns[3].HeaderCell.SortGlyphDirection = SortOrder.None;
                            dataGridView.Columns[4].HeaderCell.SortGlyphDirection = SortOrder.None;
                            break;
                        case 3:
                            dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                            dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                            dataGridView.Columns[4].HeaderCell.SortGlyphDirection = SortOrder.None;
                            break;
                        case 4:
                            dataGridView.Columns[1].HeaderCell.SortGlyphDirection = SortOrder.None;
                            dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                            dataGridView.Columns[3].HeaderCell.SortGlyphDirection = SortOrder.None;
                            break;
                    }
                    System.Windows.Forms.SortOrder sortOrder;
                    // A column with no glyph or a descending glyph sorts ascending. Clicking the
                    // same header again flips the direction.
                    if (dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                    {
                        sortOrder = SortOrder.Descending;
                    }
                    else
                    {
                        sortOrder = SortOrder.Ascending;
                    }
                    // Exchange sort. After the inner loop, anArray[i] holds the smallest (or
                    // largest, when descending) of the rows not yet placed, so it is appended at
                    // once. The last row is appended after the loop. Row indexes sent to the
                    // observer later refer to this new order.
                    var anArray = _fields.ToArray();
                    // _fields is cleared rather than replaced, so the grid binding set in the
                    // constructor survives the sort.
                    _fields.Clear();
                    // With one row, this loop body never runs, and the single row is added after
                    // the loop. The Count check above keeps anArray non-empty for that final add.
                    for (int i = 0; i < anArray.Length - 1; i++)
                    {
                        for (int j = i + 1; j < anArray.Length; j++)
                        {
                            // Every column from 1 to 4 sets cmp below, so the starting -1 is
                            // always overwritten.
                            int cmp = -1;
                            switch (e.ColumnIndex)
                            {
                                case 1:
                                    // cmpIt places rows with null text first when ascending and
                                    // last when descending.
                                    cmp = cmpIt(anArray[i].Description, anArray[j].Description);
                                    break;
                                case 2:
                                    cmp = cmpIt(anArray[i].Label, anArray[j].Label);
                                    break;
                                case 3:
                                    // Three-way comparison that yields only -1, 0 or 1, matching
                                    // what cmpIt returns.
                                    cmp = anArray[i].Line < anArray[j].Line ? -1 : anArray[i].Line > anArray[j].Line ? 1 : 0;
                                    break;
                                case 4:
                                    cmp = anArray[i].Column < anArray[j].Column ? -1 : anArray[i].Column > anArray[j].Column ? 1 : 0;
                                    break;
                            }
                            if ((sortOrder == SortOrder.Ascending && cmp > 0) || (sortOrder == SortOrder.Descending && cmp < 0))
                            {
                                var tmp = anArray[i];
                                anArray[i] = anArray[j];
                                anArray[j] = tmp;
                            }
                        }
                        _fields.Add(anArray[i]);
                    }
                    _fields.Add(anArray[anArray.Length - 1]);
                    // The glyph is set last, so the next click on this header sees the direction
                    // just applied and flips it.
                    dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = sortOrder;
                }
            }
            catch (Exception exc)
            {
                // Errors are shown in a message box rather than passed on to the caller.
                System.Windows.Forms.MessageBox.Show("Exception: " + exc.Message, "Unexpected Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor = currentCursor;
            }
        }

        /// <summary>
        /// Text that does not parse, such as "" or "abc", is ignored, so the observer keeps its
        /// last value. The null check covers TextChanged raised before SetObserver. Parsing and the
        /// "f2" formatting above both use the current culture, so shown values round-trip.
        /// </summary>
        private void PageWidth_TextChanged(object sender, EventArgs e)
        {
            float value;
            if (float.TryParse(this.PageWidth.Text, out value))
            {
                if (_observer != null)
                {
                    _observer.PageWidthChanged(value);
                }
            }
        }

        /// <summary>
        /// Same pattern as PageWidth_TextChanged, for the height box. The four margin handlers
        /// below follow it too, each calling its own observer method.
        /// </summary>
        private void PageHeight_TextChanged(object sender, EventArgs e)
        {
            float value;
            if (float.TryParse(this.PageHeight.Text, out value))
            {
                if (_observer != null)
                {
                    _observer.PageHeightChanged(value);
                }
            }
        }

        private void TopMargin_TextChanged(object sender, EventArgs e)
        {
            float value;
            if (float.TryParse(this.TopMargin.Text, out value))
            {
                if (_observer != null)
                {
                    _observer.TopMarginChanged(value);
                }
            }
        }

        private void LeftMargin_TextChanged(object sender, EventArgs e)
        {
            float value;
            if (float.TryParse(this.LeftMargin.Text, out value))
            {
                if (_observer != null)
                {
                    _observer.LeftMarginChanged(value);
                }
            }
        }

        private void BottomMargin_TextChanged(object sender, EventArgs e)
        {
            float value;
            if (float.TryParse(this.BottomMargin.Text, out value))
            {
                if (_observer != null)
                {
                    _observer.BottomMarginChanged(value);
                }
            }
        }

        private void RightMargin_TextChanged(object sender, EventArgs e)
        {
            float value;
            if (float.TryParse(this.RightMargin.Text, out value))
            {
                if (_observer != null)
                {
                    _observer.RightMarginChanged(value);
                }
            }
        }

        /// <summary>
        /// This does not close the form, since okButton has no DialogResult. Closing is left to the
        /// observer through ITemplateEditorDialog.Close.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            _observer.OkActivated();
        }

        private void btnTemplateSave_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container that owns the tooltip. Dispose below releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Button okButton;
        private Button cancelButton;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label templateTypeLabel;
        private ComboBox templateTypeComboBox;
        private TableLayoutPanel settingLevelTable;
        private System.Windows.Forms.Label templateLabel;
        private ComboBox templateComboBox;
        private System.Windows.Forms.Label label1;
        private FMDateTimeTextBox activeOnDateTimeTextBox;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel6;
        private Button previewButton;
        private Button importButton;
        private Button exportButton;
        private Button markInactiveButton;
        private Button addFreeTextButton;
        private TableLayoutPanel templateTable;
        private DataGridView dataGridView;
        private System.Windows.Forms.Label fieldsLabel;
        private TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label fontLabel;
        private Button fontButton;
        private ToolTip tooltip;
        /// <summary>
        /// The grid's columns, in the order AddRange gives them; their indexes 0 to 4 are what
        /// OnCellValueChanged and the header sort switch on.
        /// </summary>
        private DataGridViewCheckBoxColumn EnabledColumn;
        private DataGridViewTextBoxColumn DescriptionColumn;
        private DataGridViewTextBoxColumn PrintLabelColumn;
        private DataGridViewTextBoxColumn LineColumn;
        private DataGridViewTextBoxColumn ColumnColumn;
        private TableLayoutPanel tableLayoutPanel7;
        private GroupBox groupBox1;
        /// <summary>
        /// These boxes hold text that the TextChanged handlers parse as float, using the same
        /// current culture as the "f2" formatting in SetPageSize and SetMarginSize.
        /// </summary>
        private TextBox PageHeight;
        private TextBox PageWidth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private GroupBox groupBox2;
        private TextBox RightMargin;
        private TextBox BottomMargin;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private TextBox LeftMargin;
        private TextBox TopMargin;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// The designer container is disposed only when disposing is true, that is, from Dispose()
        /// and not from a finalizer. Form then disposes its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. templateComboBox gets no DropDownStyle, so it stays the editable
        /// DropDown and TextUpdate fires as the user types, while templateTypeComboBox is a
        /// DropDownList. cancelButton carries DialogResult.Cancel and okButton carries none, so
        /// only Cancel or Escape closes the form by itself. Each grid column's DataPropertyName
        /// binds it to the FieldConfig property of the same name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            StandardDateTimeParser standardDateTimeParser = new StandardDateTimeParser();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.templateTypeLabel = new System.Windows.Forms.Label();
            this.templateTypeComboBox = new ComboBox();
            this.settingLevelTable = new TableLayoutPanel();
            this.templateLabel = new System.Windows.Forms.Label();
            this.templateComboBox = new ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.activeOnDateTimeTextBox = new FMDateTimeTextBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.previewButton = new Button();
            this.importButton = new Button();
            this.exportButton = new Button();
            this.markInactiveButton = new Button();
            this.addFreeTextButton = new Button();
            this.templateTable = new TableLayoutPanel();
            this.dataGridView = new DataGridView();
            this.EnabledColumn = new DataGridViewCheckBoxColumn();
            this.DescriptionColumn = new DataGridViewTextBoxColumn();
            this.PrintLabelColumn = new DataGridViewTextBoxColumn();
            this.LineColumn = new DataGridViewTextBoxColumn();
            this.ColumnColumn = new DataGridViewTextBoxColumn();
            this.fieldsLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.groupBox1 = new GroupBox();
            this.PageHeight = new TextBox();
            this.PageWidth = new TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new GroupBox();
            this.RightMargin = new TextBox();
            this.BottomMargin = new TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.LeftMargin = new TextBox();
            this.TopMargin = new TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.fontLabel = new System.Windows.Forms.Label();
            this.fontButton = new Button();
            this.tooltip = new ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.settingLevelTable.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.templateTable.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            this.tableLayoutPanel7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.okButton, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cancelButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(632, 567);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.AutoSize = true;
            this.okButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.okButton.Dock = DockStyle.Right;
            this.okButton.Location = new System.Drawing.Point(473, 541);
            this.okButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AutoSize = true;
            this.cancelButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = DockStyle.Fill;
            this.cancelButton.Location = new System.Drawing.Point(554, 541);
            this.cancelButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.OnCancelClicked);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 3);
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.settingLevelTable, 0, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(626, 66);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.templateTypeLabel, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.templateTypeComboBox, 1, 0);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(620, 27);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // templateTypeLabel
            // 
            this.templateTypeLabel.AutoSize = true;
            this.templateTypeLabel.Dock = DockStyle.Fill;
            this.templateTypeLabel.Location = new System.Drawing.Point(3, 0);
            this.templateTypeLabel.Name = "templateTypeLabel";
            this.templateTypeLabel.Size = new System.Drawing.Size(81, 27);
            this.templateTypeLabel.TabIndex = 0;
            this.templateTypeLabel.Text = "&Template Type:";
            this.templateTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // templateTypeComboBox
            // 
            this.templateTypeComboBox.DisplayMember = "Name";
            this.templateTypeComboBox.Dock = DockStyle.Fill;
            this.templateTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.templateTypeComboBox.FormattingEnabled = true;
            this.templateTypeComboBox.Location = new System.Drawing.Point(90, 3);
            this.templateTypeComboBox.Name = "templateTypeComboBox";
            this.templateTypeComboBox.Size = new System.Drawing.Size(527, 21);
            this.templateTypeComboBox.TabIndex = 1;
            this.templateTypeComboBox.SelectedIndexChanged += new EventHandler(this.OnTemplateTypeSelectionChanged);
            // 
            // settingLevelTable
            // 
            this.settingLevelTable.AutoSize = true;
            this.settingLevelTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.settingLevelTable.ColumnCount = 4;
            this.settingLevelTable.ColumnStyles.Add(new ColumnStyle());
            this.settingLevelTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.settingLevelTable.ColumnStyles.Add(new ColumnStyle());
            this.settingLevelTable.ColumnStyles.Add(new ColumnStyle());
            this.settingLevelTable.Controls.Add(this.templateLabel, 0, 0);
            this.settingLevelTable.Controls.Add(this.templateComboBox, 1, 0);
            this.settingLevelTable.Controls.Add(this.label1, 2, 0);
            this.settingLevelTable.Controls.Add(this.activeOnDateTimeTextBox, 3, 0);
            this.settingLevelTable.Dock = DockStyle.Fill;
            this.settingLevelTable.Location = new System.Drawing.Point(3, 36);
            this.settingLevelTable.Name = "settingLevelTable";
            this.settingLevelTable.RowCount = 1;
            this.settingLevelTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.settingLevelTable.Size = new System.Drawing.Size(620, 27);
            this.settingLevelTable.TabIndex = 4;
            // 
            // templateLabel
            // 
            this.templateLabel.AutoSize = true;
            this.templateLabel.Dock = DockStyle.Fill;
            this.templateLabel.Location = new System.Drawing.Point(3, 0);
            this.templateLabel.Name = "templateLabel";
            this.templateLabel.Size = new System.Drawing.Size(54, 27);
            this.templateLabel.TabIndex = 0;
            this.templateLabel.Text = "T&emplate:";
            this.templateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // templateComboBox
            // 
            this.templateComboBox.DisplayMember = "Name";
            this.templateComboBox.Dock = DockStyle.Fill;
            this.templateComboBox.FormattingEnabled = true;
            this.templateComboBox.Location = new System.Drawing.Point(63, 3);
            this.templateComboBox.Name = "templateComboBox";
            this.templateComboBox.Size = new System.Drawing.Size(323, 21);
            this.templateComboBox.TabIndex = 1;
            this.templateComboBox.SelectedIndexChanged += new EventHandler(this.OnTemplateEntrySelected);
            this.templateComboBox.TextUpdate += new EventHandler(this.OnTemplateEntryNameTextUpdate);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(392, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 27);
            this.label1.TabIndex = 2;
            this.label1.Text = "&Active On:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // activeOnDateTimeTextBox
            // 
            this.activeOnDateTimeTextBox.DateTimeParser = standardDateTimeParser;
            this.activeOnDateTimeTextBox.Dock = DockStyle.Fill;
            this.activeOnDateTimeTextBox.Location = new System.Drawing.Point(455, 3);
            this.activeOnDateTimeTextBox.MinimumSize = new System.Drawing.Size(70, 4);
            this.activeOnDateTimeTextBox.Name = "activeOnDateTimeTextBox";
            this.activeOnDateTimeTextBox.Size = new System.Drawing.Size(162, 20);
            this.activeOnDateTimeTextBox.TabIndex = 3;
            this.activeOnDateTimeTextBox.Validated += new EventHandler(this.OnActiveOnValidated);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel3, 3);
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.templateTable, 1, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 75);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(626, 460);
            this.tableLayoutPanel3.TabIndex = 4;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.previewButton, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.importButton, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.exportButton, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.markInactiveButton, 0, 4);
            this.tableLayoutPanel6.Controls.Add(this.addFreeTextButton, 0, 3);
            this.tableLayoutPanel6.Dock = DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 5;
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(113, 454);
            this.tableLayoutPanel6.TabIndex = 7;
            // 
            // previewButton
            // 
            this.previewButton.Dock = DockStyle.Fill;
            this.previewButton.Location = new System.Drawing.Point(3, 3);
            this.previewButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.previewButton.Name = "previewButton";
            this.previewButton.Size = new System.Drawing.Size(107, 23);
            this.previewButton.TabIndex = 4;
            this.previewButton.Text = "&Preview";
            this.tooltip.SetToolTip(this.previewButton, "Preview how the current template will look");
            this.previewButton.UseVisualStyleBackColor = true;
            this.previewButton.Click += new EventHandler(this.OnPreviewClicked);
            // 
            // importButton
            // 
            this.importButton.AutoSize = true;
            this.importButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.importButton.Dock = DockStyle.Fill;
            this.importButton.Location = new System.Drawing.Point(3, 32);
            this.importButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(107, 23);
            this.importButton.TabIndex = 5;
            this.importButton.Text = "&Import";
            this.tooltip.SetToolTip(this.importButton, "Import a file into a new template");
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new EventHandler(this.OnImportButtonClicked);
            // 
            // exportButton
            // 
            this.exportButton.AutoSize = true;
            this.exportButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.exportButton.Dock = DockStyle.Fill;
            this.exportButton.Location = new System.Drawing.Point(3, 61);
            this.exportButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(107, 23);
            this.exportButton.TabIndex = 6;
            this.exportButton.Text = "&Export";
            this.tooltip.SetToolTip(this.exportButton, "Export the current template to a file");
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new EventHandler(this.OnExportButtonClicked);
            // 
            // markInactiveButton
            // 
            this.markInactiveButton.AutoSize = true;
            this.markInactiveButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.markInactiveButton.Dock = DockStyle.Top;
            this.markInactiveButton.Location = new System.Drawing.Point(3, 119);
            this.markInactiveButton.Name = "markInactiveButton";
            this.markInactiveButton.Size = new System.Drawing.Size(107, 23);
            this.markInactiveButton.TabIndex = 7;
            this.markInactiveButton.Text = "&Mark Inactive";
            this.tooltip.SetToolTip(this.markInactiveButton, "Mark the current template as inactive");
            this.markInactiveButton.UseVisualStyleBackColor = true;
            this.markInactiveButton.Click += new EventHandler(this.OnMarkInactiveClicked);
            // 
            // addFreeTextButton
            // 
            this.addFreeTextButton.AutoSize = true;
            this.addFreeTextButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.addFreeTextButton.Dock = DockStyle.Fill;
            this.addFreeTextButton.Location = new System.Drawing.Point(3, 90);
            this.addFreeTextButton.Name = "addFreeTextButton";
            this.addFreeTextButton.Size = new System.Drawing.Size(107, 23);
            this.addFreeTextButton.TabIndex = 8;
            this.addFreeTextButton.Text = "Add &Free Text";
            this.tooltip.SetToolTip(this.addFreeTextButton, "Add a new free text field to the template");
            this.addFreeTextButton.UseVisualStyleBackColor = true;
            this.addFreeTextButton.Click += new EventHandler(this.OnAddFreeTextClicked);
            // 
            // templateTable
            // 
            this.templateTable.AutoSize = true;
            this.templateTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.templateTable.ColumnCount = 2;
            this.templateTable.ColumnStyles.Add(new ColumnStyle());
            this.templateTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 501F));
            this.templateTable.Controls.Add(this.dataGridView, 1, 3);
            this.templateTable.Controls.Add(this.fieldsLabel, 1, 2);
            this.templateTable.Controls.Add(this.tableLayoutPanel7, 1, 1);
            this.templateTable.Controls.Add(this.tableLayoutPanel5, 1, 0);
            this.templateTable.Dock = DockStyle.Fill;
            this.templateTable.Location = new System.Drawing.Point(122, 3);
            this.templateTable.Name = "templateTable";
            this.templateTable.RowCount = 4;
            this.templateTable.RowStyles.Add(new RowStyle());
            this.templateTable.RowStyles.Add(new RowStyle());
            this.templateTable.RowStyles.Add(new RowStyle());
            this.templateTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.templateTable.Size = new System.Drawing.Size(501, 454);
            this.templateTable.TabIndex = 6;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.EnabledColumn,
            this.DescriptionColumn,
            this.PrintLabelColumn,
            this.LineColumn,
            this.ColumnColumn});
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(3, 215);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 24;
            this.dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridView.Size = new System.Drawing.Size(495, 236);
            this.dataGridView.TabIndex = 3;
            this.dataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            // 
            // EnabledColumn
            // 
            this.EnabledColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.EnabledColumn.DataPropertyName = "Enabled";
            this.EnabledColumn.HeaderText = "";
            this.EnabledColumn.Name = "EnabledColumn";
            this.EnabledColumn.Width = 5;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.DescriptionColumn.DataPropertyName = "Description";
            this.DescriptionColumn.HeaderText = "Description";
            this.DescriptionColumn.MinimumWidth = 60;
            this.DescriptionColumn.Name = "DescriptionColumn";
            this.DescriptionColumn.ReadOnly = true;
            this.DescriptionColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // PrintLabelColumn
            // 
            this.PrintLabelColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.PrintLabelColumn.DataPropertyName = "Label";
            this.PrintLabelColumn.HeaderText = "Print Label";
            this.PrintLabelColumn.Name = "PrintLabelColumn";
            this.PrintLabelColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // LineColumn
            // 
            this.LineColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.LineColumn.DataPropertyName = "Line";
            this.LineColumn.HeaderText = "Line";
            this.LineColumn.Name = "LineColumn";
            this.LineColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.LineColumn.Width = 52;
            // 
            // ColumnColumn
            // 
            this.ColumnColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColumnColumn.DataPropertyName = "Column";
            this.ColumnColumn.HeaderText = "Column";
            this.ColumnColumn.Name = "ColumnColumn";
            this.ColumnColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ColumnColumn.Width = 67;
            // 
            // fieldsLabel
            // 
            this.fieldsLabel.AutoSize = true;
            this.fieldsLabel.Dock = DockStyle.Left;
            this.fieldsLabel.Location = new System.Drawing.Point(3, 199);
            this.fieldsLabel.Name = "fieldsLabel";
            this.fieldsLabel.Size = new System.Drawing.Size(37, 13);
            this.fieldsLabel.TabIndex = 2;
            this.fieldsLabel.Text = "Fields;";
            this.fieldsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.AutoSize = true;
            this.tableLayoutPanel7.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel7.ColumnCount = 1;
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel7.Dock = DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(3, 38);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel7.Size = new System.Drawing.Size(495, 158);
            this.tableLayoutPanel7.TabIndex = 4;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.PageHeight);
            this.groupBox1.Controls.Add(this.PageWidth);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(489, 56);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Page:";
            // 
            // PageHeight
            // 
            this.PageHeight.Location = new System.Drawing.Point(284, 17);
            this.PageHeight.Name = "PageHeight";
            this.PageHeight.Size = new System.Drawing.Size(140, 20);
            this.PageHeight.TabIndex = 3;
            this.PageHeight.TextChanged += new EventHandler(this.PageHeight_TextChanged);
            // 
            // PageWidth
            // 
            this.PageWidth.Location = new System.Drawing.Point(91, 17);
            this.PageWidth.Name = "PageWidth";
            this.PageWidth.Size = new System.Drawing.Size(140, 20);
            this.PageWidth.TabIndex = 2;
            this.PageWidth.TextChanged += new EventHandler(this.PageWidth_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(237, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Height:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Width (inches):";
            // 
            // groupBox2
            // 
            this.groupBox2.AutoSize = true;
            this.groupBox2.Controls.Add(this.RightMargin);
            this.groupBox2.Controls.Add(this.BottomMargin);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.LeftMargin);
            this.groupBox2.Controls.Add(this.TopMargin);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 65);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(489, 90);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Margins:";
            // 
            // RightMargin
            // 
            this.RightMargin.Location = new System.Drawing.Point(284, 51);
            this.RightMargin.Name = "RightMargin";
            this.RightMargin.Size = new System.Drawing.Size(140, 20);
            this.RightMargin.TabIndex = 11;
            this.RightMargin.TextChanged += new EventHandler(this.RightMargin_TextChanged);
            // 
            // BottomMargin
            // 
            this.BottomMargin.Location = new System.Drawing.Point(91, 51);
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Size = new System.Drawing.Size(140, 20);
            this.BottomMargin.TabIndex = 10;
            this.BottomMargin.TextChanged += new EventHandler(this.BottomMargin_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(237, 54);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Right:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 51);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Bottom:";
            // 
            // LeftMargin
            // 
            this.LeftMargin.Location = new System.Drawing.Point(284, 23);
            this.LeftMargin.Name = "LeftMargin";
            this.LeftMargin.Size = new System.Drawing.Size(140, 20);
            this.LeftMargin.TabIndex = 7;
            this.LeftMargin.TextChanged += new EventHandler(this.LeftMargin_TextChanged);
            // 
            // TopMargin
            // 
            this.TopMargin.Location = new System.Drawing.Point(91, 23);
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Size = new System.Drawing.Size(140, 20);
            this.TopMargin.TabIndex = 6;
            this.TopMargin.TextChanged += new EventHandler(this.TopMargin_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(237, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Left:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Top:";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.fontLabel, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.fontButton, 1, 0);
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(495, 29);
            this.tableLayoutPanel5.TabIndex = 1;
            // 
            // fontLabel
            // 
            this.fontLabel.AutoSize = true;
            this.fontLabel.Dock = DockStyle.Fill;
            this.fontLabel.Location = new System.Drawing.Point(3, 0);
            this.fontLabel.Name = "fontLabel";
            this.fontLabel.Size = new System.Drawing.Size(31, 29);
            this.fontLabel.TabIndex = 0;
            this.fontLabel.Text = "&Font:";
            this.fontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fontButton
            // 
            this.fontButton.AutoSize = true;
            this.fontButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.fontButton.Dock = DockStyle.Fill;
            this.fontButton.Location = new System.Drawing.Point(40, 3);
            this.fontButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.fontButton.Name = "fontButton";
            this.fontButton.Size = new System.Drawing.Size(452, 23);
            this.fontButton.TabIndex = 1;
            this.fontButton.Text = "Courier New";
            this.fontButton.UseVisualStyleBackColor = true;
            this.fontButton.Click += new EventHandler(this.fontButtonClicked);
            // 
            // TemplateEditorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(632, 567);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(400, 399);
            this.Name = "TemplateEditorDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Med Order Templates";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.settingLevelTable.ResumeLayout(false);
            this.settingLevelTable.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.templateTable.ResumeLayout(false);
            this.templateTable.PerformLayout();
            ((ISupportInitialize)(this.dataGridView)).EndInit();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
