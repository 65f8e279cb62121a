/*
 * Runs the custom print dialog for a batch of printables, choosing separate templates for
 * non-controlled, CII and C35 items and then a printer. Execute loads the templates and stored
 * defaults and preselects them in the dialog. It either prints at once, when every requirement is
 * met and the stored prompt setting is false, or runs the dialog. The dialog reports the user's
 * choices back through the observer methods, which store them in fields. Print and Preview both go
 * through ValidateAndAct, which checks those fields and builds a PrintCommand from them. The last
 * printer that passed validation is kept in a static field and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VistA.CIA.Utility;
using EvneZo.Templates;
using EvneZo.Printing;
using EvneZo.Parameters;

namespace EvneZo.Printing
{
    internal class CustomPrintDialogPresenter : ICustomPrintDialogObserver
    {
        /// <summary>
        /// The presenter registers itself as the dialog's observer before anything else. It loads
        /// the printer list only here, so every later Execute on this instance indexes into the
        /// same list.
        /// </summary>
        public CustomPrintDialogPresenter(
            ICustomPrintDialog dialog,
            IPrintService printService,
            IPrinterRepository printerRepository,
            ITemplateRepository templateRepository,
            IParameterSettingRepository<PrintPromptParameter> promptSettingRepository,
            IParameterSettingRepository<DefaultTemplateEntryParameter, Target> defaultTemplateSettingsRepository,
            IParameterSettingRepository<DefaultPrinterParameter, Target> defaultPrinterSettingsRepository,
            IParameterSettingRepository<MultiplePerPageParameter> multiplePerPageSettingsRepository)
        {
            _dlg = dialog;
            _dlg.SetObserver(this);

            _print_svc = printService;
            _printer_repo = printerRepository;
            _template_repo = templateRepository;
            _template_settings_repo = defaultTemplateSettingsRepository;
            _prompt_setting_repo = promptSettingRepository;
            _dflt_printer_settings_repo = defaultPrinterSettingsRepository;
            _multi_per_page_settings_repo = multiplePerPageSettingsRepository;

            _printers = new List<Printer>(_printer_repo.GetAll());
            _dlg.SetPrinters(_printers);
        }

        /// <summary>
        /// Execute must run before any activation handler, because validation and the Required
        /// properties read _printables and _callback. Each call reloads the template lists for the
        /// three targets.
        /// </summary>
        public void Execute(IEnumerable<IPrintable> printables, Target target, Target cii_target, Target c35_target, Action<Printer, IEnumerable<PrintItem>> callback)
        {
            _printables = new List<IPrintable>(printables);
            _callback = callback;
            _normal_templates = new List<TemplateEntry>(_template_repo.GetAll(target));
            _cii_templates = new List<TemplateEntry>(_template_repo.GetAll(cii_target));
            _c35_templates = new List<TemplateEntry>(_template_repo.GetAll(c35_target));
            DefaultTemplateEntryParameter normal_template = _template_settings_repo.Get(ParameterLevel.All, target);
            DefaultTemplateEntryParameter cii_template = _template_settings_repo.Get(ParameterLevel.All, cii_target);
            DefaultTemplateEntryParameter c35_template = _template_settings_repo.Get(ParameterLevel.All, c35_target);
            // FindIndex returns -1 when the stored default template name is not in the list. That
            // -1 is passed on to the dialog and also rules out printing without the dialog.
            int normal_entry = _normal_templates.FindIndex(t => t.Name == normal_template.TemplateName);
            int cii_entry = _cii_templates.FindIndex(t => t.Name == cii_template.TemplateName);
            int c35_entry = _c35_templates.FindIndex(t => t.Name == c35_template.TemplateName);
            Printer? printer = GetDefaultPrinter(target);
            // For example, a target whose string is T gives the labels "T-Non-CII", "T-CII" and
            // "T-C35".
            _dlg.SetTemplateLabels(target.ToString() + "-Non-CII", target.ToString() + "-CII", target.ToString() + "-C35");
            // The sensitivity comes from which kinds of printable are present, so it depends on
            // _printables having been assigned above.
            _dlg.SetTemplateSensitivity(NonControlledRequired, ControlledRequired, Controlled35Required);
            _dlg.SetNonControlledTemplates(_normal_templates);
            _dlg.SetControlledTemplates(_cii_templates);
            _dlg.SetC35Templates(_c35_templates);
            _multiple_per_page = _multi_per_page_settings_repo.Get(ParameterLevel.All).MultiplePerPage;
            _dlg.SetMultiplePerPage(_multiple_per_page);
            _dlg.SelectControlledTemplate(cii_entry);
            _dlg.SelectNonControlledTemplate(normal_entry);
            _dlg.SelectC35Template(c35_entry);
            // The index is the default printer's position in the list loaded by the constructor,
            // and it is -1 when that printer is not in the list.
            _dlg.SelectPrinter(_printers.IndexOf(printer.GetValueOrDefault()));
            // Printing without the dialog needs a default printer that is installed, both normal
            // and CII templates found, and a C35 template found when C35 printables exist.
            if (
                (printer.HasValue) &&
                (_current_printer != null) &&
                (normal_entry != -1) &&
                (cii_entry != -1) &&
                !Controlled35TemplateSelectionMissing())
            {
                // An unset prompt setting counts as true, so the dialog is shown. Only an explicit
                // false skips it.
                bool prompt_pref = _prompt_setting_repo.Get(ParameterLevel.All).Prompt.GetValueOrDefault(true);
                if (prompt_pref == false)
                {
                    // Printing without the dialog still goes through the same validation as the
                    // Print button.
                    PrintActivated();
                    return;
                }
            }
            _dlg.Run();
        }

        public void PrintActivated()
        {
            // The dialog is closed before the command is handed to the print service.
            ValidateAndAct((c) =>
            {
                _dlg.Close();
                _print_svc.Execute(c);
            });
        }

        public void PreviewActivated()
        {
            // Preview leaves the dialog open, so the user can still change the selections and then
            // print.
            ValidateAndAct((c) =>
            {
                _dlg.ShowPreview(c);
            });
        }

        public void CancelActivated()
        {
            _dlg.Close();
        }

        public void PrinterSelected(Printer printer)
        {
            _current_printer = printer;
            // The details are fetched again on every selection and fill the status, comment, type
            // and location shown in the dialog.
            PrinterDetails dets = _printer_repo.GetDetails(printer);
            _dlg.SetPrinterStatus(dets.Status);
            _dlg.SetPrinterComment(dets.Comment);
            _dlg.SetPrinterType(dets.Type);
            _dlg.SetPrinterWhere(dets.Where);
        }

        public void PrinterUnselected()
        {
            // Clearing the printer blocks validation until a printer is selected again, and blanks
            // all four detail fields.
            _current_printer = null;
            _dlg.SetPrinterStatus(string.Empty);
            _dlg.SetPrinterType(string.Empty);
            _dlg.SetPrinterWhere(string.Empty);
            _dlg.SetPrinterComment(string.Empty);
        }

        public void NormalTemplateSelected(TemplateEntry template)
        {
            _current_normal_template = template;
        }

        public void NormalTemplateUnselected()
        {
            _current_normal_template = null;
        }

        public void ControlledTemplateSelected(TemplateEntry template)
        {
            _current_cii_template = template;
        }

        public void ControlledTemplateUnselected()
        {
            _current_cii_template = null;
        }

        public void Controlled35TemplateSelected(TemplateEntry template)
        {
            _current_c35_template = template;
        }

        public void Controlled35TemplateUnselected()
        {
            _current_c35_template = null;
        }

        public void MultipleOrdersPerPageChanged(bool multiplePerPage)
        {
            _multiple_per_page = multiplePerPage;
        }


        /// <summary>
        /// The printer is checked before the templates, so only the first failing check is warned
        /// about and nothing is built. On success, the printer is saved in the static
        /// session_printer, so every later Execute, in any instance, defaults to it instead of the
        /// stored setting. The PrintedCallback passes the printer and the print items on to the
        /// callback given to Execute.
        /// </summary>
        private void ValidateAndAct(Action<PrintCommand> action)
        {
            if (_current_printer == null)
            {
                _dlg.WarnUserPrinterRequired();
                return;
            }
            if (TemplateSelectionMissing())
            {
                _dlg.WarnUserTemplatesRequired();
                return;
            }
            IEnumerable<PrintItem> print_items = GetPrintItems();
            PrintCommand pc = new PrintCommand(_current_printer.Value, GetPrintItems())
            {
                MultiplePerPage = _multiple_per_page,
                PrintedCallback = () => _callback(_current_printer.Value, print_items)
            };
            session_printer = _current_printer;
            action(pc);
        }

        /// <summary>
        /// A template counts as missing only when its kind is required. For example, if every
        /// printable is non-controlled, an empty CII or C35 selection does not block printing.
        /// </summary>
        private bool TemplateSelectionMissing()
        {
            return (
                NonControlledTemplateSelectionMissing() ||
                ControlledTemplateSelectionMissing() ||
                Controlled35TemplateSelectionMissing());
        }

        private bool Controlled35TemplateSelectionMissing()
        {
            return (Controlled35Required && _current_c35_template == null);
        }

        private bool ControlledTemplateSelectionMissing()
        {
            return (ControlledRequired && _current_cii_template == null);
        }

        private bool NonControlledTemplateSelectionMissing()
        {
            return (NonControlledRequired && _current_normal_template == null);
        }

        /// <summary>
        /// The session printer takes precedence over the stored per-target setting. When no setting
        /// is stored, the Printer of a new DefaultPrinterParameter is returned.
        /// </summary>
        private Printer? GetDefaultPrinter(Target target)
        {
            if (session_printer == null)
            {
                DefaultPrinterParameter param =
                    _dflt_printer_settings_repo.Get(ParameterLevel.All, target);
                if (param == null)
                {
                    param = new DefaultPrinterParameter();
                }

                return param.Printer;
            }
            return session_printer;
        }

        /// <summary>
        /// Each printable is matched to a template in a fixed order: IsControlled takes the CII
        /// template, otherwise IsControlled35 takes the C35 template, otherwise the normal template
        /// applies. So a printable that reports both flags gets the CII template. Each chosen entry
        /// is resolved through the template repository and paired with the entry's target.
        /// </summary>
        private IEnumerable<PrintItem> GetPrintItems()
        {
            return _printables
                .Select(p => new
                {
                    Printable = p,
                    Template = p.IsControlled() ? _current_cii_template : p.IsControlled35() ? _current_c35_template : _current_normal_template
                })
                .Select(a =>
                    new PrintItem(
                        a.Printable,
                        _template_repo.Get(a.Template),
                        a.Template.Target));
        }

        /// <summary>
        /// The three Required properties scan _printables again on every access, so they follow the
        /// list set by the latest Execute.
        /// </summary>
        private bool Controlled35Required
        {
            get
            {
                return _printables.Any(p => p.IsControlled35());
            }
        }

        private bool ControlledRequired
        {
            get
            {
                return _printables.Any(p => p.IsControlled());
            }
        }

        private bool NonControlledRequired
        {
            get
            {
                return _printables.Any(p => p.IsControlled() == false && p.IsControlled35() == false);
            }
        }

        private ICustomPrintDialog _dlg;
        private Action<Printer, IEnumerable<PrintItem>> _callback;
        private Printer? _current_printer;
        private IEnumerable<IPrintable> _printables;
        private TemplateEntry _current_normal_template;
        private TemplateEntry _current_cii_template;
        private TemplateEntry _current_c35_template;
        private bool _multiple_per_page;

        private IPrintService _print_svc;
        private IPrinterRepository _printer_repo;
        private ITemplateRepository _template_repo;
        private IParameterSettingRepository<DefaultTemplateEntryParameter, Target> _template_settings_repo;
        private IParameterSettingRepository<DefaultPrinterParameter, Target> _dflt_printer_settings_repo;
        private IParameterSettingRepository<MultiplePerPageParameter> _multi_per_page_settings_repo;

        private List<Printer> _printers;
        /// <summary>
        /// This field is static, so the printer chosen in one dialog becomes the default for the
        /// next one in the same process.
        /// </summary>
        private static Printer? session_printer = null;

        private List<Templates.TemplateEntry> _normal_templates;
        private List<Templates.TemplateEntry> _cii_templates;
        private List<Templates.TemplateEntry> _c35_templates;

        private IParameterSettingRepository<PrintPromptParameter> _prompt_setting_repo;
    }
}
