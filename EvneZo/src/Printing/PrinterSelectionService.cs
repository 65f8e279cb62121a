using EvneZo.Parameters;
using EvneZo.Templates;

namespace EvneZo.Printing
{
    internal class PrinterSelectionService : IPrinterSelectionService
    {
        public PrinterSelectionService(
            IPrintSelector selector,
            IParameterSettingRepository<DefaultPrinterParameter, Target> defaultPrinterSettingsRepository,
            IParameterSettingRepository<PrintPromptParameter> prompt_prefs_repo)
        {
            _selector = selector;
            _printer_settings_repo = defaultPrinterSettingsRepository;
            _prompt_prefs_repo = prompt_prefs_repo;
        }

        public Printer? GetPrinterForTarget(Target target)
        {
            // A stored printer is returned directly only when the prompt setting is false; an
            // unset Prompt counts as false here. In every other case, including when no printer is
            // stored, the selector is given the stored printer or null, and its result is
            // returned.
            DefaultPrinterParameter param = _printer_settings_repo.Get(ParameterLevel.All, target) ?? new DefaultPrinterParameter();
            Printer? printer = param.Printer;
            if (printer != null)
            {
                if (_prompt_prefs_repo.Get(ParameterLevel.All).Prompt.GetValueOrDefault() == false)
                {
                    return printer;
                }
            }
            return _selector.Select(printer);
        }

        private IPrintSelector _selector;
        private IParameterSettingRepository<DefaultPrinterParameter, Target> _printer_settings_repo;
        private IParameterSettingRepository<PrintPromptParameter> _prompt_prefs_repo;
    }
}
