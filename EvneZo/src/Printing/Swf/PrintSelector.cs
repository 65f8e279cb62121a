/*
 * Shows the Windows Forms print dialog preset to a default printer and returns the user's choice.
 */
namespace EvneZo.Printing.Swf
{
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public class PrintSelector : IPrintSelector
    {
        public Printer? Select(Printer? @default)
        {
            var dlg = new PrintDialog
                          {
                              PrinterSettings = new PrinterSettings {PrinterName = @default.HasValue ? @default.Value.Name : string.Empty},
                              AllowSomePages = false,
                              AllowCurrentPage = false,
                              AllowSelection = false,
                              UseEXDialog = true
                          };
            var result = dlg.ShowDialog();
            // Any result other than OK, such as Cancel, gives null.
            if (result != DialogResult.OK)
            {
                return null;
            }
            // The chosen printer name fills both constructor arguments.
            return new Printer(dlg.PrinterSettings.PrinterName, dlg.PrinterSettings.PrinterName);
        }
    }
}
