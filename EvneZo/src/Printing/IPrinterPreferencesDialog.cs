/*
 * Declares the printer preferences dialog and its observer. The view shows the parameter levels
 * for the print prompt and the order printer, the template types and a default order printer. It
 * also enables or disables each part and asks the user to confirm clearing a printer. The observer
 * hears OK, Apply and Cancel, plus each selection and deselection of prompt level, printer target,
 * template type and printer. The print prompt is a nullable bool, so it can be true, false or
 * unset.
 */
namespace EvneZo.Printing
{
    using System.Collections.Generic;

    using EvneZo.Parameters;
    using EvneZo.Templates;

    internal interface IPrinterPreferencesDialog
    {
        void Run();
        void Close();
        bool ConfirmOkToClearPrinter();

        void SetObserver(IPrinterPreferencesDialogObserver observer);

        void SetDefaultOrderPrinterSensitivity(bool sensitive);
        void SetOrderPrinterTargetSensitivity(bool sensitive);
        void SetOrderPrinterSensitivity(bool sensitive);

        void SetOrderPrinterTemplateTypes(
            IEnumerable<TemplateType> templateTypes);

        void SetOrderPrinterLevels(IEnumerable<ParameterLevel> levels);
        void SetDefaultOrderPrinter(Printer? printer);

        void SetPrintPromptLevels(IEnumerable<ParameterLevel> levels);
        void SetPrintPromptSensitivity(bool sensitive);
        void SetPrintPrompt(bool? prompt);
    }

    internal interface IPrinterPreferencesDialogObserver
    {
        void OkActivated();
        void ApplyActivated();
        void CancelActivated();

        void PrintPromptLevelSelected(ParameterLevel level);
        void PrintPromptLevelUnselected();
        void PrintPromptChanged(bool? prompt);

        void OrderPrinterTargetSelected(ParameterTarget target);
        void OrderPrinterTargetUnselected();
        void OrderPrinterTemplateTypeSelected(TemplateType template);
        void OrderPrinterTemplateTypeUnselected();
        void OrderPrinterSelected(Printer printer);
        void OrderPrinterUnselected();
    }
}
