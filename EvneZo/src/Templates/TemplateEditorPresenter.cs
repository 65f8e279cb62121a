/*
 * Mediates between the template editor dialog and the template, field and file services, keeping
 * all edit state here rather than in the dialog. Execute registers this presenter as the dialog's
 * observer, lists one template type per Target value and runs the dialog, which then calls back
 * the public methods. Choosing a type clears the editor and loads its entries, and choosing an
 * entry loads or keeps a template. Edits change _template or the field rows, and BuildTemplate
 * turns them into a fresh template for save, preview and export. UpdateSensitivity is rerun after
 * state changes so controls track which of _type, _entry and _template are set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvneZo.Mapping;
using EvneZo.Serialization;
using EvneZo.Validation;

namespace EvneZo.Templates
{
    /// <summary>
    /// Drives the template editor dialog over the template and field repositories. The grid holds
    /// every field the field repository offers for the type, enabled where the template places
    /// it, then the template's free-text fields; the template is built back from the enabled rows.
    /// </summary>
    internal class TemplateEditorPresenter : ITemplateEditorDialogObserver
    {
        /// <summary>
        /// Font and size given to the blank template created when a new name is chosen with nothing
        /// loaded.
        /// </summary>
        private const string DEFAULT_FONT = "Courier New";
        private const float DEFAULT_EM_SIZE = 10;

        private ITemplateEditorDialog _dlg;
        private IFieldRepository _field_repo;
        private ISerializer<Template> _serializer;
        private IMapper<Target, TemplateType> _type_mapper;
        private ITemplateRepository _template_repo;
        private IPreviewer _previewer;

        private TemplateType _type;
        private TemplateEntry _entry;
        /// <summary>
        /// The Active On date is held here while editing and copied onto the entry only when OK
        /// saves it.
        /// </summary>
        private DateTime? _active_on;
        private Template _template;
        /// <summary>
        /// Parallel to _enabled: row i of the dialog is _fields[i], and _enabled[i] decides whether
        /// it goes into the built template. Both lists are replaced together and appended together,
        /// so their lengths always match.
        /// </summary>
        private List<Field> _fields = new List<Field>();
        private List<bool> _enabled = new List<bool>();

        public TemplateEditorPresenter(
            ITemplateEditorDialog dialog,
            IFieldRepository fieldRepository,
            ISerializer<Template> serializer,
            IMapper<Target, TemplateType> targetToTemplateTypeMapper,
            ITemplateRepository templateRepository,
            IPreviewer previewer)
        {
            _dlg = dialog;
            _field_repo = fieldRepository;
            _serializer = serializer;
            _type_mapper = targetToTemplateTypeMapper;
            _template_repo = templateRepository;
            _previewer = previewer;
        }

        public void Execute()
        {
            // The observer is set before Run so dialog events reach this presenter, and with no
            // type chosen yet UpdateSensitivity disables the entry list, import and the template
            // controls.
            _dlg.SetObserver(this);
            _dlg.SetTemplateTypes(Enum.GetValues(typeof(Target)).Cast<Target>().Select(t => _type_mapper.Map(t)).ToArray());
            UpdateSensitivity();
            _dlg.Run();
        }

        public void PreviewActivated()
        {
            // _template is set only by ShowTemplate, which itself reads _type.Target, and
            // unselecting the type clears it, so _type is set here.
            if (_template == null) return;
            _previewer.Preview(_type.Target, BuildTemplate());
        }

        /// <summary>
        /// Saves the template under the entry with its Active On date, which is required, then
        /// closes.
        /// </summary>
        public void OkActivated()
        {
            // With no entry chosen nothing is saved and the dialog just closes; a missing date
            // keeps the dialog open instead.
            if (_entry != null)
            {
                if (!_active_on.HasValue)
                {
                    _dlg.ShowActiveOnRequiredErrorMessage();
                    return;
                }
                _entry.ActiveOn = _active_on;
                _template_repo.Save(_entry, BuildTemplate());
            }
            _dlg.Close();
        }

        public void CancelActivated()
        {
            _dlg.Close();
        }

        /// <summary>
        /// Reads a template file and adds it as a new template of the chosen type, under a name the
        /// user gives that no template on the server has yet.
        /// </summary>
        public void ImportActivated()
        {
            var file = _dlg.SelectImportFile();
            if (file == null) return;
            // A null result from the serializer abandons the import without a message.
            var template = _serializer.Deserialize(File.ReadAllText(file));
            if (template == null) return;
            // The validator goes to the prompt for the dialog's own checking, and the result is
            // checked again because the returned name may still be empty or taken;
            // ValidationResult converts to bool here.
            var name = _dlg.PromptForImportedTemplateName(Path.GetFileNameWithoutExtension(file), ValidateNewName);
            if (!ValidateNewName(name)) return;

            // The entry gets the trimmed name, the same form ValidateNewName checked.
            var entry = TemplateEntry.CreateNew(_type.Target, name.Trim());
            _entry = entry;
            _active_on = null;
            // The template is shown and _entry set before the entry is selected in the dialog, so
            // if that selection comes back through TemplateEntrySelected, its Equals check returns
            // early and the imported template stays.
            ShowTemplate(template);
            _dlg.AddAndSelectTemplateEntry(entry);
            UpdateSensitivity();
        }

        public void ExportActivated()
        {
            if (_template == null) return;
            var file = _dlg.SelectExportFile();
            if (file == null) return;
            // Exports what the editor shows now, including unsaved edits, because BuildTemplate
            // reads the current rows.
            File.WriteAllText(file, _serializer.Serialize(BuildTemplate()));
        }

        public void MarkInactiveActivated()
        {
            // Only an entry already saved can be marked inactive, and only after the user
            // confirms.
            if (_entry == null || _entry.IsNew || !_dlg.VerifyMarkInactive(_entry)) return;
            _template_repo.MarkInactive(_entry);
            ClearTemplate();
            LoadEntries();
        }

        public void AddFreeTextActivated()
        {
            if (_template == null) return;
            var label = _dlg.PromptForFreeTextFieldLabel();
            // A null or empty label cancels; a label of only spaces is accepted.
            if (string.IsNullOrEmpty(label)) return;
            var field = CreateFreeText(label);
            _fields.Add(field);
            // The new free text row is enabled and appended last, so its dialog row is
            // _fields.Count - 1.
            _enabled.Add(true);
            _dlg.AppendField(field);
            _dlg.FocusField(_fields.Count - 1);
        }

        public void TemplateTypeUnselected()
        {
            _type = null;
            ClearTemplate();
            UpdateSensitivity();
        }

        public void TemplateTypeSelected(TemplateType template)
        {
            _type = template;
            ClearTemplate();
            LoadEntries();
        }

        public void TemplateEntryUnselected()
        {
            ClearTemplate();
        }

        /// <summary>
        /// An existing entry is loaded from the server. A new name keeps what the editor shows (a
        /// blank template when nothing is loaded) to be saved under that name, with a new Active
        /// On date.
        /// </summary>
        public void TemplateEntrySelected(TemplateEntry entry)
        {
            // Reselecting the current entry does nothing, which keeps unsaved edits.
            if (entry.Equals(_entry)) return;
            if (!entry.IsNew)
            {
                _entry = entry;
                _active_on = entry.ActiveOn;
                ShowTemplate(_template_repo.Get(entry));
            }
            else
            {
                // Moving from a saved entry or from none to a new name clears the date; moving
                // between new names keeps the date already entered.
                if (_entry == null || !_entry.IsNew)
                {
                    _active_on = null;
                    _dlg.SetActiveOn(null);
                }
                _entry = entry;
                // A loaded template is kept, so choosing a new name while a saved template shows
                // gives a copy to save under that name.
                if (_template == null)
                {
                    var blank = new Template { PageWidth = 8.5f, PageHeight = 11 };
                    blank.UpdateFont(DEFAULT_FONT, DEFAULT_EM_SIZE);
                    ShowTemplate(blank);
                }
            }
            UpdateSensitivity();
        }

        public void ActiveOnChanged(DateTime? active_on)
        {
            _active_on = active_on;
        }

        public void FontChanged(string font, float emSize)
        {
            if (_template == null) return;
            // The new font is echoed back to the dialog after the template is updated.
            _template.UpdateFont(font, emSize);
            _dlg.SetFont(font, emSize);
        }

        public void PageWidthChanged(float newWidth) { if (_template != null) _template.PageWidth = newWidth; }
        public void PageHeightChanged(float newHeight) { if (_template != null) _template.PageHeight = newHeight; }
        public void TopMarginChanged(float newVal) { if (_template != null) _template.TopMargin = newVal; }
        public void BottomMarginChanged(float newVal) { if (_template != null) _template.BottomMargin = newVal; }
        public void LeftMarginChanged(float newVal) { if (_template != null) _template.LeftMargin = newVal; }
        public void RightMarginChanged(float newVal) { if (_template != null) _template.RightMargin = newVal; }

        /// <summary>
        /// The index the dialog sends may be stale after sorting; IndexOf resolves the row.
        /// </summary>
        public void FieldEnabled(int index, string fieldId) { _enabled[IndexOf(index, fieldId)] = true; }
        public void FieldDisabled(int index, string fieldId) { _enabled[IndexOf(index, fieldId)] = false; }
        public void FieldLabelChanged(int index, string label, string fieldId) { _fields[IndexOf(index, fieldId)].Label = label; }
        public void FieldLineChanged(int index, int line, string fieldId) { _fields[IndexOf(index, fieldId)].Line = line; }
        public void FieldColumnChanged(int index, int column, string fieldId) { _fields[IndexOf(index, fieldId)].Column = column; }

        #region Private Methods

        /// <summary>
        /// As the dialog addresses its rows: free text by index, any other field by its id (the
        /// grid's sorting moves rows without telling).
        /// </summary>
        private int IndexOf(int index, string fieldId)
        {
            // Every free text field shares FREE_TEXT_ID, so only the index tells them apart. An
            // unknown id also falls back to the index. Example: with rows [A, B, free text] shown
            // sorted as B first, FieldDisabled(0, "B") finds B at 1 and clears _enabled[1].
            if (fieldId == Field.FREE_TEXT_ID) return index;
            int i = _fields.FindIndex(f => f.Id == fieldId);
            return i < 0 ? index : i;
        }

        private static Field CreateFreeText(string label)
        {
            var field = Field.CreateFreeText(label);
            // The id is set to FREE_TEXT_ID so IndexOf and ShowTemplate recognise this field as
            // free text.
            field.Id = Field.FREE_TEXT_ID;
            field.Label = label;
            return field;
        }

        private void LoadEntries()
        {
            _dlg.SetTemplateEntries(_template_repo.GetAll(_type.Target).ToArray());
            UpdateSensitivity();
        }

        private void ClearTemplate()
        {
            _entry = null;
            _template = null;
            _active_on = null;
            _fields = new List<Field>();
            _enabled = new List<bool>();
            _dlg.SetActiveOn(null);
            _dlg.SetFields(_fields);
            UpdateSensitivity();
        }

        /// <summary>
        /// Fills the dialog from the template: the fields of the type first, each set as the
        /// template places it, then the template's other fields (free text among them).
        /// </summary>
        private void ShowTemplate(Template template)
        {
            _template = template;
            _fields = new List<Field>();
            _enabled = new List<bool>();
            // A copy of the items, so each matched configuration can be removed, leaving only
            // unmatched ones for the second loop. If two items share an id, only the first matches
            // an offered field and the second becomes an extra row.
            var configs = template.Items.ToList();
            foreach (var offered in _field_repo.GetAll(_type.Target))
            {
                var field = Field.CreateStandard(offered.Id, offered.Description, offered.SampleValue);
                var config = configs.FirstOrDefault(c => c.TemplateItemID == offered.Id);
                if (config != null)
                {
                    configs.Remove(config);
                    SetPlace(field, config);
                }
                _fields.Add(field);
                // Offered fields the template does not place stay disabled, with the repository's
                // description and sample value.
                _enabled.Add(config != null);
            }
            foreach (var config in configs)
            {
                // An item whose id the repository no longer offers is kept as a standard field
                // using its id as description, so it is not lost when the template is built again.
                var field = config.TemplateItemID == Field.FREE_TEXT_ID
                    ? CreateFreeText(config.Label)
                    : Field.CreateStandard(config.TemplateItemID, config.TemplateItemID, null);
                SetPlace(field, config);
                _fields.Add(field);
                _enabled.Add(true);
            }

            // Callers set _active_on before calling, so the dialog shows the date for the entry
            // now being shown.
            _dlg.SetActiveOn(_active_on);
            _dlg.SetFont(template.FontFamily, template.FontEmSize);
            _dlg.SetPageSize(template.PageWidth, template.PageHeight);
            _dlg.SetMarginSize(template.TopMargin, template.LeftMargin, template.BottomMargin, template.RightMargin);
            _dlg.SetFields(_fields);
            // Enabled flags are pushed after SetFields, row by row by index.
            for (int i = 0; i < _fields.Count; i++)
            {
                _dlg.SetFieldEnabled(i, _enabled[i]);
            }
        }

        private static void SetPlace(Field field, FieldConfiguration config)
        {
            field.Label = config.Label;
            field.Line = config.Line;
            field.Column = config.Column;
        }

        private Template BuildTemplate()
        {
            // Page size, margins and font come from a deep copy of _template, and the items are
            // replaced by the enabled rows in grid order. Example: rows [A on, B off, free text
            // on] build items A then free text.
            var template = _template.DeepCopy();
            template.ReplaceItemConfigurations(_fields.Where((f, i) => _enabled[i]).Select(
                f => new FieldConfiguration(f.Id) { Label = f.Label, Line = f.Line, Column = f.Column }));
            return template;
        }

        /// <summary>
        /// A name is required and must be free: the server keeps templates by name alone.
        /// </summary>
        private ValidationResult ValidateNewName(string name)
        {
            // A name of only spaces is rejected like an empty one.
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
            {
                return ValidationResult.CreateForFailure("A template name is required.");
            }
            // Every type is checked, comparing trimmed names without case, so " Invoice " clashes
            // with an existing "invoice" of any type.
            foreach (Target target in Enum.GetValues(typeof(Target)))
            {
                if (_template_repo.GetAll(target).Any(e => string.Equals(e.Name, name.Trim(), StringComparison.OrdinalIgnoreCase)))
                {
                    return ValidationResult.CreateForFailure(string.Format("A template named '{0}' already exists.", name.Trim()));
                }
            }
            // The bool converts to a successful ValidationResult.
            return true;
        }

        private void UpdateSensitivity()
        {
            _dlg.SetTemplateEntriesSensitivity(_type != null);
            _dlg.SetImportActionSensitivity(_type != null);
            _dlg.SetActiveOnSensitivity(_entry != null);
            _dlg.SetTemplateSensitivity(_template != null);
            // Matches the guard in MarkInactiveActivated: a new, unsaved entry cannot be marked
            // inactive.
            _dlg.SetMarkInactiveSensitivity(_entry != null && !_entry.IsNew);
        }

        #endregion Private Methods
    }
}
