/*
 * Drives the batch print dialog: Execute builds one BatchPrintItem per (printable, target) pair,
 * preselects the stored default printer and template, and then either prints at once or shows the
 * dialog. The dialog reports back through the observer methods registered in the constructor.
 * OkActivated checks every item's selections and issues print commands grouped by printer and
 * target. Execute sets _batch_items, _callback and _multiple_per_page, and OkActivated reads them,
 * so Execute must run first. The multiple-per-page flag starts from the stored setting and then
 * follows changes reported by the dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using EvneZo.Parameters;
using EvneZo.Templates;
using EvneZo.UI;
using CIA_CSS;

namespace EvneZo.Printing
{
    internal class BatchPrintDialogPresenter : IBatchPrintDialogObserver, IDialogObserver
    {
        private BatchPrintItem[] _batch_items;
        private bool _multiple_per_page;
        private Action<Printer, IEnumerable<PrintItem>> _callback;
        private readonly ICSS_Session _session;

        private readonly IBatchPrintDialog _dlg;
        private readonly IPrintService _print_svc;
        private readonly IPrinterRepository _printer_repo;
        private readonly ITemplateRepository _template_repo;
        private readonly IParameterSettingRepository<DefaultPrinterParameter, Target> _dflt_printer_repo;
        private readonly IParameterSettingRepository<DefaultTemplateEntryParameter, Target> _dflt_template_repo;
        private readonly IParameterSettingRepository<PrintPromptParameter> _print_prompt_repo;
        private readonly IParameterSettingRepository<MultiplePerPageParameter> _multi_per_page_settings_repo;

        public void OkActivated()
        {
            // If any item lacks a printer or template, nothing prints and the dialog stays open;
            // this is also what keeps the later pg.Key.Value from reading a missing printer.
            if (_batch_items.Any(i => !i.SelectedPrinter.HasValue || i.SelectedTemplate == null))
            {
                _dlg.ShowSelectionsRequired();
                return;
            }

            _dlg.Close();

            // One PrintCommand is issued per printer and template-target pair; for example, two
            // items on printer A with targets X and Y plus one item on printer B give three
            // commands.
            foreach (var pg in _batch_items.GroupBy(i => i.SelectedPrinter))
            {
                var printer = pg.Key.Value;

                foreach (var it in pg.GroupBy(i => i.SelectedTemplate.Target))
                {
                    // This query is deferred: each enumeration, including one made through the
                    // callback, builds new PrintItem objects and calls _template_repo.Get again.
                    var print_items = it.Select(bi => new PrintItem(bi.Printable, _template_repo.Get(bi.SelectedTemplate), bi.SelectedTemplate.Target));
                    try
                    {
                        // The callback given to Execute is wrapped so that it receives only this
                        // group's printer and items.
                        _print_svc.Execute(new PrintCommand(printer, print_items) { MultiplePerPage = _multiple_per_page, PrintedCallback = () => _callback(printer, print_items) });
                    }
                    catch (Exception e)
                    {
                        // Logs the exception to the session trace and rethrows; commands already
                        // issued for earlier groups stay issued, and the remaining groups are
                        // skipped.
                        var err = _session.TraceBegin("EvneZo", "Error");
                        _session.TraceAdd(err, "Error", true);
                        _session.TraceAdd(err, e.ToString(), false);
                        _session.TraceEnd(err);

                        throw;
                    }
                }
            }
        }

        public void CancelActivated()
        {
            _dlg.Close();
        }

        public void OnMultiplePerPageChanged(bool multiplePerPage)
        {
            _multiple_per_page = multiplePerPage;
        }

        public BatchPrintDialogPresenter(IBatchPrintDialog dialog, ICSS_Session session, IPrintService printService, IPrinterRepository printerRepository, ITemplateRepository templateRepository,
            IParameterSettingRepository<DefaultPrinterParameter, Target> defaultPrinterSettingsRepository,
            IParameterSettingRepository<DefaultTemplateEntryParameter, Target> defaultTemplateSettingsRepository,
            IParameterSettingRepository<PrintPromptParameter> printPromptSettingsRepository,
            IParameterSettingRepository<MultiplePerPageParameter> multiplePerPageSettingsRepository)
        {
            _dlg = dialog;
            _session = session;
            _print_svc = printService;
            _printer_repo = printerRepository;
            _template_repo = templateRepository;
            _dflt_printer_repo = defaultPrinterSettingsRepository;
            _dflt_template_repo = defaultTemplateSettingsRepository;
            _print_prompt_repo = printPromptSettingsRepository;
            _multi_per_page_settings_repo = multiplePerPageSettingsRepository;

            // Registering here routes the dialog's OK, cancel and multiple-per-page events to this
            // presenter.
            _dlg.SetObserver(this);
        }

        public void Execute(IEnumerable<Tuple<IPrintable, Target>> print_items, Action<Printer, IEnumerable<PrintItem>> callback)
        {
            // Defaults come from settings stored at ParameterLevel.All for each target, and each
            // item is offered every template the repository holds for its target.
            _batch_items =
                print_items.Select<Tuple<IPrintable, Target>, BatchPrintItem>(i => new BatchPrintItem(i.Item1, _template_repo.GetAll(i.Item2))
                {
                    SelectedPrinter = GetDefaultPrinter(i.Item2),
                    SelectedTemplate = GetDefaultTemplate(i.Item2)
                }).ToArray();
            _callback = callback;
            _multiple_per_page = _multi_per_page_settings_repo.Get(ParameterLevel.All).MultiplePerPage;

            // The dialog is skipped only when every item has both defaults and the prompt setting
            // is explicitly false; a null prompt value counts as true and shows the dialog.
            if (_batch_items.All(i => i.SelectedPrinter.HasValue && i.SelectedTemplate != null))
                if (!_print_prompt_repo.Get(ParameterLevel.All).Prompt.GetValueOrDefault(true))
                {
                    OkActivated();
                    return;
                }

            _dlg.SetMultiplePerPage(_multiple_per_page);
            // The printer list is fetched fresh each time the dialog is shown.
            _dlg.SetItems(_batch_items, _printer_repo.GetAll());
            _dlg.Run();
        }

        private TemplateEntry GetDefaultTemplate(Target target)
        {
            var param = _dflt_template_repo.Get(ParameterLevel.All, target);
            // A missing setting or an empty template name leaves the item without a preselected
            // template.
            if (param == null || string.IsNullOrEmpty(param.TemplateName))
                return null;

            var template_name = param.TemplateName;
            return TemplateEntry.CreateExisting(template_name, target, template_name);
        }

        private Printer? GetDefaultPrinter(Target target)
        {
            var param = _dflt_printer_repo.Get(ParameterLevel.All, target);
            // A stored printer is used only if a printer with the same name is still in the
            // repository, so a removed printer leaves the selection empty and forces the dialog.
            if (param == null || !param.Printer.HasValue || !_printer_repo.GetAll().Any(p => p.Name == param.Printer.Value.Name))
                return null;

            return param.Printer;
        }
    }
}
