/*
 * Lets the user edit two printing settings at a chosen parameter level: whether the print dialog
 * is shown first, and the default printer for each template type. It acts as a passive view. User
 * changes go out to the observer, and the observer sends state back through the Set methods, which
 * raise _updating so the values they show are not reported back. Choosing a printer level asks the
 * entity repository for a loader. With a loader, an entity must be picked from the lookup list
 * before a target exists; without one, the level alone is the target. The handlers call the
 * observer without a null check, so SetObserver must come before Run.
 */
namespace EvneZo.Printing
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Windows.Forms;
    using Bramelio.LongList;
    using Bramelio.LongList.Swf;
    using EvneZo.Parameters;
    using EvneZo.Templates;

    /// <summary>
    /// Edits the default printer per template type and the print prompt, by parameter level. For
    /// a level with entities (location, division) the entity is chosen from the server's list
    /// through a lookup list; the printers are the installed ones.
    /// </summary>
    internal class PrinterPreferencesDialog : Form, IPrinterPreferencesDialog
    {
        private const string NO_PRINTER = "(none)";

        private IParameterEntityRepository _entity_repo;
        private IPrinterPreferencesDialogObserver _observer;
        private Model _entity_model;
        private ParameterTarget _target;
        private bool _updating;

        private ComboBox promptLevelComboBox;
        private CheckBox promptCheckBox;
        private GroupBox printerGroupBox;
        private ComboBox printerLevelComboBox;
        private Label entityLabel;
        private EntryTextBox entityTextBox;
        private ListBoxView entityListBox;
        private ComboBox templateTypeComboBox;
        private ComboBox printerComboBox;
        private Button okButton;
        private Button cancelButton;
        private Button applyButton;

        public PrinterPreferencesDialog(IParameterEntityRepository entityRepository)
        {
            _entity_repo = entityRepository;
            InitializeComponent();
            // The lookup list's Model drives the entity text box and list, and its
            // SelectionChanged is what sets a target that carries an entity.
            _entity_model = new Model(new FormsScheduler(), entityTextBox, entityListBox);
            _entity_model.SelectionChanged += OnEntitySelectionChanged;
            // The "(none)" string at index 0 stands for no printer; every other item is a Printer
            // built from an installed printer name, which serves as both its id and its name.
            printerComboBox.Items.Add(NO_PRINTER);
            printerComboBox.Items.AddRange(PrinterSettings.InstalledPrinters.Cast<string>().Select(p => (object)new Printer(p, p)).ToArray());
        }

        public void Run()
        {
            ShowDialog();
        }

        public bool ConfirmOkToClearPrinter()
        {
            return MessageBox.Show(this,
                string.Format("No printer is chosen for {0}. Clear the default printer at this level?", templateTypeComboBox.Text),
                "Clear Default Printer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public void SetObserver(IPrinterPreferencesDialogObserver observer)
        {
            _observer = observer;
        }

        public void SetDefaultOrderPrinterSensitivity(bool sensitive)
        {
            printerGroupBox.Enabled = sensitive;
        }

        public void SetOrderPrinterTargetSensitivity(bool sensitive)
        {
            templateTypeComboBox.Enabled = sensitive;
        }

        public void SetOrderPrinterSensitivity(bool sensitive)
        {
            printerComboBox.Enabled = sensitive;
        }

        public void SetOrderPrinterTemplateTypes(IEnumerable<TemplateType> templateTypes)
        {
            templateTypeComboBox.Items.Clear();
            templateTypeComboBox.Items.AddRange(templateTypes.Cast<object>().ToArray());
        }

        public void SetOrderPrinterLevels(IEnumerable<ParameterLevel> levels)
        {
            printerLevelComboBox.Items.Clear();
            printerLevelComboBox.Items.AddRange(levels.Select(l => (object)new LevelItem(l)).ToArray());
        }

        /// <summary>
        /// Shows the printer without reporting it back; a stored printer that is not installed is
        /// added to the list.
        /// </summary>
        public void SetDefaultOrderPrinter(Printer? printer)
        {
            // Setting SelectedIndex or SelectedItem raises SelectedIndexChanged; with _updating
            // up, OnPrinterChanged returns without telling the observer.
            _updating = true;
            if (!printer.HasValue)
            {
                printerComboBox.SelectedIndex = 0;
            }
            else
            {
                // Contains and SelectedItem match through Printer.Equals, which compares names
                // ignoring case, so a stored printer whose name differs only in case picks the
                // installed entry instead of adding a second one.
                if (!printerComboBox.Items.Contains(printer.Value)) printerComboBox.Items.Add(printer.Value);
                printerComboBox.SelectedItem = printer.Value;
            }
            _updating = false;
        }

        public void SetPrintPromptLevels(IEnumerable<ParameterLevel> levels)
        {
            promptLevelComboBox.Items.Clear();
            promptLevelComboBox.Items.AddRange(levels.Select(l => (object)new LevelItem(l)).ToArray());
        }

        public void SetPrintPromptSensitivity(bool sensitive)
        {
            promptCheckBox.Enabled = sensitive;
        }

        public void SetPrintPrompt(bool? prompt)
        {
            _updating = true;
            // Null maps to the third, indeterminate state, and OnPromptChanged maps that state
            // back to null.
            promptCheckBox.CheckState = !prompt.HasValue ? CheckState.Indeterminate : prompt.Value ? CheckState.Checked : CheckState.Unchecked;
            _updating = false;
        }

        #region Event Handlers

        private void OnPromptLevelChanged(object sender, EventArgs e)
        {
            var item = promptLevelComboBox.SelectedItem as LevelItem;
            // With no item selected, for instance after the list is cleared, the observer hears
            // that no level is chosen.
            if (item == null) _observer.PrintPromptLevelUnselected();
            else _observer.PrintPromptLevelSelected(item.Level);
        }

        private void OnPromptChanged(object sender, EventArgs e)
        {
            if (_updating) return;
            _observer.PrintPromptChanged(promptCheckBox.CheckState == CheckState.Indeterminate ? (bool?)null : promptCheckBox.Checked);
        }

        /// <summary>
        /// A level without entities is the target at once; a level with entities waits for one to
        /// be chosen from its list.
        /// </summary>
        private void OnPrinterLevelChanged(object sender, EventArgs e)
        {
            var item = printerLevelComboBox.SelectedItem as LevelItem;
            // A null loader means the level has no entities, so the entity label, box and list are
            // hidden.
            var loader = item == null ? null : _entity_repo.GetLoader(item.Level);
            entityLabel.Visible = entityTextBox.Visible = entityListBox.Visible = loader != null;
            // The entity model is cleared on every level change, whether or not the new level has
            // entities.
            _entity_model.Clear();
            if (loader != null)
            {
                entityLabel.Text = item.Level.ToLabel() + ":";
                _entity_model.SearchDelegate = loader;
            }
            // For example, a level with a loader leaves the target null until an entity is picked;
            // a level without one becomes the target by itself; no selected level also gives null.
            SetTarget(item == null || loader != null ? null : ParameterTarget.Create(item.Level));
        }

        private void OnEntitySelectionChanged(object sender, ModelItemEventArgs e)
        {
            var item = printerLevelComboBox.SelectedItem as LevelItem;
            // The target pairs the current level with the id and name of the chosen row; a null
            // Item, meaning nothing is selected, unsets the target.
            SetTarget(item == null || e.Item == null ? null
                : ParameterTarget.CreateWithEntity(item.Level, new ParameterEntity(e.Item.ID, e.Item.Name)));
        }

        private void SetTarget(ParameterTarget target)
        {
            // _target is kept so OnTemplateTypeChanged can tell whether any target is set.
            _target = target;
            if (target == null)
            {
                _observer.OrderPrinterTargetUnselected();
                return;
            }
            _observer.OrderPrinterTargetSelected(target);
        }

        private void OnTemplateTypeChanged(object sender, EventArgs e)
        {
            var type = templateTypeComboBox.SelectedItem as TemplateType;
            // Without a target, a chosen template type is still reported as unselected.
            if (type == null || _target == null) _observer.OrderPrinterTemplateTypeUnselected();
            else _observer.OrderPrinterTemplateTypeSelected(type);
        }

        private void OnPrinterChanged(object sender, EventArgs e)
        {
            if (_updating) return;
            // The "(none)" entry is a string, not a Printer, so choosing it reports that no
            // printer is chosen.
            if (printerComboBox.SelectedItem is Printer) _observer.OrderPrinterSelected((Printer)printerComboBox.SelectedItem);
            else _observer.OrderPrinterUnselected();
        }

        #endregion

        /// <summary>
        /// A level in a list, shown by its label.
        /// </summary>
        private class LevelItem
        {
            public ParameterLevel Level { get; private set; }
            public LevelItem(ParameterLevel level) { Level = level; }
            /// <summary>
            /// The level combo boxes have no DisplayMember, so they show this text.
            /// </summary>
            public override string ToString() { return Level.ToLabel(); }
        }

        /// <summary>
        /// Builds the controls in code. The entity widgets start hidden until a level with a loader
        /// is picked, and the template type and printer lists start disabled until the observer
        /// enables them through the sensitivity setters.
        /// </summary>
        private void InitializeComponent()
        {
            var promptGroupBox = new GroupBox { Text = "Print Prompt", Location = new Point(12, 12), Size = new Size(400, 80) };
            promptLevelComboBox = new ComboBox { Name = "promptLevelComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 20), Size = new Size(278, 21), TabIndex = 0 };
            promptLevelComboBox.SelectedIndexChanged += OnPromptLevelChanged;
            promptCheckBox = new CheckBox { Name = "promptCheckBox", Text = "&Show the print dialog before printing", ThreeState = true, CheckState = CheckState.Indeterminate, Location = new Point(110, 48), Size = new Size(278, 24), TabIndex = 1 };
            promptCheckBox.CheckStateChanged += OnPromptChanged;
            promptGroupBox.Controls.AddRange(new Control[] {
                new Label { Text = "Setting &level:", Location = new Point(10, 23), AutoSize = true }, promptLevelComboBox, promptCheckBox });

            printerGroupBox = new GroupBox { Text = "Default Printer", Location = new Point(12, 100), Size = new Size(400, 250) };
            printerLevelComboBox = new ComboBox { Name = "printerLevelComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 20), Size = new Size(278, 21), TabIndex = 0 };
            printerLevelComboBox.SelectedIndexChanged += OnPrinterLevelChanged;
            entityLabel = new Label { Name = "entityLabel", Location = new Point(10, 51), AutoSize = true, Visible = false };
            entityTextBox = new EntryTextBox { Name = "entityTextBox", Location = new Point(110, 48), Size = new Size(278, 20), TabIndex = 1, Visible = false };
            entityListBox = new ListBoxView { Name = "entityListBox", Location = new Point(110, 70), Size = new Size(278, 95), TabIndex = 2, Visible = false, IntegralHeight = false };
            templateTypeComboBox = new ComboBox { Name = "templateTypeComboBox", DisplayMember = "Name", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 180), Size = new Size(278, 21), TabIndex = 3, Enabled = false };
            templateTypeComboBox.SelectedIndexChanged += OnTemplateTypeChanged;
            printerComboBox = new ComboBox { Name = "printerComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 212), Size = new Size(278, 21), TabIndex = 4, Enabled = false };
            printerComboBox.SelectedIndexChanged += OnPrinterChanged;
            printerGroupBox.Controls.AddRange(new Control[] {
                new Label { Text = "Setting l&evel:", Location = new Point(10, 23), AutoSize = true }, printerLevelComboBox,
                entityLabel, entityTextBox, entityListBox,
                new Label { Text = "&Template type:", Location = new Point(10, 183), AutoSize = true }, templateTypeComboBox,
                new Label { Text = "&Printer:", Location = new Point(10, 215), AutoSize = true }, printerComboBox });

            okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(175, 362), TabIndex = 2 };
            okButton.Click += (s, e) => _observer.OkActivated();
            cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(256, 362), TabIndex = 3 };
            cancelButton.Click += (s, e) => _observer.CancelActivated();
            applyButton = new Button { Name = "applyButton", Text = "&Apply", Location = new Point(337, 362), TabIndex = 4 };
            applyButton.Click += (s, e) => _observer.ApplyActivated();

            Text = "Printer Preferences";
            ClientSize = new Size(424, 397);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { promptGroupBox, printerGroupBox, okButton, cancelButton, applyButton });
        }
    }
}
