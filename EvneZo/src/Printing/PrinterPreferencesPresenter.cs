/*
 * Drives the printer preferences dialog. The dialog reports each user choice through the observer
 * callbacks, and the presenter keeps the chosen prompt level, prompt value, order-printer target,
 * template type and printer in its fields. Selecting a level or a template loads the stored value
 * back into the dialog and switches the dependent controls on or off. On OK or Apply it writes the
 * prompt and printer settings to the two repositories. The constructor fills the dialog's lists
 * and registers itself, so Execute must come after construction.
 */
namespace EvneZo.Printing
{
    using System.Linq;
    using EvneZo.Authorization;
    using EvneZo.Mapping;
    using EvneZo.Parameters;
    using EvneZo.Templates;

    internal class PrinterPreferencesPresenter : IPrinterPreferencesDialogObserver
    {
        private IParameterSettingRepository<DefaultPrinterParameter, Target> _printer_settings_repo;
        private IParameterSettingRepository<PrintPromptParameter> _prompt_repo;
        private IPrinterPreferencesDialog _dlg;
        private ParameterLevel? _prompt_level;
        private bool? _print_prompt;
        private ParameterTarget _rx_target;
        private TemplateType _printer_template;
        private Printer? _rx_printer;

        public PrinterPreferencesPresenter(
            IPrinterPreferencesDialog dlg, 
            IMapper<Target, TemplateType> target_to_tt_mapper, 
            IParameterSettingRepository<DefaultPrinterParameter, Target> printer_settings_repo, 
            IParameterSettingRepository<PrintPromptParameter> print_prompt_repo,
            IAuthorizationService authorization_service)
        {
            _dlg = dlg;
            _printer_settings_repo = printer_settings_repo;
            _prompt_repo = print_prompt_repo;

            // Administrators may edit every level; everyone else sees only CurrentUser in both
            // lists.
            var isAdmin = authorization_service.IsAdministrator();

            var systemDivision = new[] { ParameterLevel.System, ParameterLevel.Division };
            var userLevel = new[] { ParameterLevel.CurrentUser };
            var locationLevel = new[] { ParameterLevel.Location };
            // Order shown is System, Division, Location, CurrentUser.
            var allParameterLevel = systemDivision.Concat(locationLevel).Concat(userLevel).ToArray();
            _dlg.SetOrderPrinterLevels(isAdmin ? allParameterLevel : userLevel);
            // Print-prompt levels leave out Location even for administrators.
            _dlg.SetPrintPromptLevels(isAdmin ? systemDivision.Concat(userLevel) : userLevel);
            // One template type per Target enum value, mapped in enum order.
            _dlg.SetOrderPrinterTemplateTypes(System.Enum.GetValues(typeof(Target)).Cast<Target>().Select(t => target_to_tt_mapper.Map(t)));
            _dlg.SetDefaultOrderPrinterSensitivity(true);

            _dlg.SetObserver(this);
            
            // Nothing is selected yet, so every field is null and the prompt, target and printer
            // controls start insensitive.
            UpdatePromptSensitivity();
            UpdateRxSensitivity();
        }

        public void Execute()
        {
            _dlg.Run();
        }

        public void OkActivated()
        {
            // The dialog stays open when the user declines to clear the printer.
            if (!DoApply())
            {
                return;
            }
            _dlg.Close();
        }

        public void ApplyActivated()
        {
            // Apply ignores whether saving happened and leaves the dialog open either way.
            DoApply();
        }

        public void CancelActivated()
        {
            _dlg.Close();
        }

        public void PrintPromptLevelSelected(ParameterLevel level)
        {
            _prompt_level = level;
            UpdatePromptSensitivity();
            // With no stored setting for the level the prompt becomes null and the dialog shows it
            // as unset.
            _print_prompt = _prompt_repo.Get(level)?.Prompt;
            _dlg.SetPrintPrompt(_print_prompt);
        }

        public void PrintPromptLevelUnselected()
        {
            _prompt_level = null;
            UpdatePromptSensitivity();
        }

        public void OrderPrinterTargetSelected(ParameterTarget target)
        {
            _rx_target = target;
            UpdateRxSensitivity();
            // A chosen template type shows the printer stored at the new target.
            if (_printer_template != null)
            {
                OrderPrinterTemplateTypeSelected(_printer_template);
            }
        }

        public void OrderPrinterTargetUnselected()
        {
            _rx_target = null;
            UpdateRxSensitivity();
        }

        public void OrderPrinterTemplateTypeSelected(TemplateType template)
        {
            _printer_template = template;
            // Loads the printer stored for the current target and this template's Target,
            // replacing any printer the user picked earlier; no stored setting gives null.
            _rx_printer = _printer_settings_repo.Get(_rx_target, template.Target)?.Printer;
            _dlg.SetDefaultOrderPrinter(_rx_printer);
            UpdateRxSensitivity();
        }

        public void OrderPrinterTemplateTypeUnselected()
        {
            _printer_template = null;
            // Dropping the template also forgets the printer, so nothing is saved for it.
            _rx_printer = null;
            _dlg.SetDefaultOrderPrinter(_rx_printer);
            UpdateRxSensitivity();
        }

        public void OrderPrinterSelected(Printer printer)
        {
            // Only the field changes; the dialog already shows the user's own pick.
            _rx_printer = printer;
        }

        public void OrderPrinterUnselected()
        {
            _rx_printer = null;
        }

        public void PrintPromptChanged(bool? prompt)
        {
            _print_prompt = prompt;
        }

        #region Private Methods

        private bool DoApply()
        {
            // Confirmation comes before both saves, so declining saves nothing, not even the
            // prompt setting.
            if (!ConfirmChanges())
            {
                return false;
            }
            // Prompt is saved first, then the printer.
            SavePrintPromptSetting();
            SaveRxSetting();
            return true;
        }

        private bool ConfirmChanges()
        {
            // The user is asked only when a clear is pending; any other apply passes straight
            // through.
            return !IsClearingPrescriptionPrinter() || ConfirmOkToClearPrinter();
        }

        private bool ConfirmOkToClearPrinter()
        {
            return _dlg.ConfirmOkToClearPrinter();
        }

        private bool IsClearingPrescriptionPrinter()
        {
            // With a target and a template type chosen but no printer, saving stores an empty
            // printer and removes the default, so the user is asked first.
            return _rx_target != null && _printer_template != null && !_rx_printer.HasValue;
        }

        private void UpdatePromptSensitivity()
        {
            _dlg.SetPrintPromptSensitivity(_prompt_level != null);
        }

        private void UpdateRxSensitivity()
        {
            _dlg.SetOrderPrinterTargetSensitivity(_rx_target != null);
            _dlg.SetOrderPrinterSensitivity(_printer_template != null);
        }

        private void SavePrintPromptSetting()
        {
            if (_prompt_level == null)
            {
                return;
            }
            // A null prompt is stored as is when the user left it unset.
            _prompt_repo.Set(_prompt_level.Value,
                             new PrintPromptParameter
                                 {
                                     Prompt = _print_prompt
                                 });
        }

        private void SaveRxSetting()
        {
            // Without a target or a template type there is no printer setting to save.
            if (_rx_target == null || _printer_template == null)
            {
                return;
            }

            _printer_settings_repo.Set(_rx_target, _printer_template.Target,
                                       new DefaultPrinterParameter
                                           {
                                               Printer = _rx_printer
                                           });
        }

        #endregion Private Methods
    }
}
