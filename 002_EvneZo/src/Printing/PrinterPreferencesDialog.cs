namespace EvneZo.Printing
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using EvneZo.Parameters;
    using EvneZo.Templates;

    /// <summary>
    /// Edits the default printer per template type and the print prompt, by parameter level.
    /// </summary>
    internal class PrinterPreferencesDialog : Form, IPrinterPreferencesDialog
    {
        private IParameterEntityRepository _entity_repo;

        public PrinterPreferencesDialog(IParameterEntityRepository entityRepository)
        {
            _entity_repo = entityRepository;
        }

        public void Run() { }
        public bool ConfirmOkToClearPrinter() { return false; }
        public void SetObserver(IPrinterPreferencesDialogObserver observer) { }
        public void SetDefaultOrderPrinterSensitivity(bool sensitive) { }
        public void SetOrderPrinterTargetSensitivity(bool sensitive) { }
        public void SetOrderPrinterSensitivity(bool sensitive) { }
        public void SetOrderPrinterTemplateTypes(IEnumerable<TemplateType> templateTypes) { }
        public void SetOrderPrinterLevels(IEnumerable<ParameterLevel> levels) { }
        public void SetDefaultOrderPrinter(Printer? printer) { }
        public void SetPrintPromptLevels(IEnumerable<ParameterLevel> levels) { }
        public void SetPrintPromptSensitivity(bool sensitive) { }
        public void SetPrintPrompt(bool? prompt) { }
    }
}
