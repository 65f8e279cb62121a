/*
 * Declares the custom print dialog as a view and its observer as the listener for user actions.
 * The view's setters fill in printers, three template lists (normal, controlled and controlled
 * 35), their labels and which of them are enabled, and Run and Close open and close it. Each list
 * and the printer list have a matching Select method that takes an index, and printer details
 * arrive as four separate strings. The view reports each selection and deselection, each
 * multiple-per-page change, and print, preview or cancel back through the observer given to
 * SetObserver.
 */
namespace EvneZo.Printing
{
    using System.Collections.Generic;

    using EvneZo.Templates;

    internal interface ICustomPrintDialog
    {
        void Run();
        void Close();

        void WarnUserPrinterRequired();
        void WarnUserTemplatesRequired();
        void ShowPreview(PrintCommand command);

        void SetTemplateLabels(
            string label,
            string controlled_label,
            string controlled35_label);

        void SetTemplateSensitivity(
            bool normal_sensitive,
            bool controlled_sensitive,
            bool controlled35_sensitive);

        void SetControlledTemplates(IEnumerable<TemplateEntry> templates);
        void SetNonControlledTemplates(IEnumerable<TemplateEntry> templates);
        void SetC35Templates(IEnumerable<TemplateEntry> templates);

        void SetObserver(ICustomPrintDialogObserver observer);

        void SetPrinters(IEnumerable<Printer> printers);

        void SetMultiplePerPage(bool multiplePerPage);

        void SelectNonControlledTemplate(int index);
        void SelectControlledTemplate(int index);
        void SelectC35Template(int index);
        void SelectPrinter(int index);

        void SetPrinterStatus(string status);
        void SetPrinterType(string type);
        void SetPrinterWhere(string where);
        void SetPrinterComment(string comment);
    }

    public interface ICustomPrintDialogObserver
    {
        void PrintActivated();
        void PreviewActivated();
        void CancelActivated();

        void PrinterSelected(Printer printer);
        void PrinterUnselected();

        void NormalTemplateSelected(TemplateEntry template);
        void NormalTemplateUnselected();

        void ControlledTemplateSelected(TemplateEntry template);
        void ControlledTemplateUnselected();

        void Controlled35TemplateSelected(TemplateEntry template);
        void Controlled35TemplateUnselected();

        void MultipleOrdersPerPageChanged(bool multiplePerPage);
    }
}
