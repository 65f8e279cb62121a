/*
 * Lists installed printers through the .NET printer settings API and reads a printer's comment,
 * status, port and driver through a WMI query against the printer's server. Lookup failures leave
 * the placeholder values from PrinterDetails in place. Unexpected errors are also written to the
 * session trace when tracing is on.
 */
namespace EvneZo.Printing.Swf
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.Linq;
    using System.Management;
    using CIA_CSS;

    public class PrinterRepository : IPrinterRepository
    {
        private const string QUERY_STRING = "SELECT * FROM Win32_Printer WHERE Name = '{0}'";

        private ICSS_Session _session;

        public IEnumerable<Printer> GetAll()
        {
            // Reverses the installed order and passes each name as both Printer constructor
            // arguments.
            var printer_names = PrinterSettings.InstalledPrinters.Cast<string>().Reverse();

            return printer_names.Select(s => new Printer(s, s)).ToArray();
        }

        public PrinterDetails GetDetails(Printer printer)
        {
            var computer_name = printer.GetWmiServerName();
            var path = "\\\\" + computer_name + "\\root\\cimv2";
            // Backslashes are doubled first and each quote then gets a backslash, so the added
            // backslash is not doubled again. For example, a'b becomes a\'b and \\srv\p becomes
            // \\\\srv\\p. A null name becomes empty.
            var printer_name = (printer.Name ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");

            var details = new PrinterDetails();
            try
            {
                // If several objects match, the last one's values win; if none match, all four
                // details keep the placeholder.
                using (var searcher = new ManagementObjectSearcher(path, string.Format(QUERY_STRING, printer_name)))
                using (var results = searcher.Get())
                foreach (ManagementBaseObject mgmt_obj in results)
                {
                    details.Comment = GetPropertyString(mgmt_obj, "Comment");
                    details.Status = GetPropertyString(mgmt_obj, "Status");
                    details.Where = GetPropertyString(mgmt_obj, "PortName");
                    details.Type = GetPropertyString(mgmt_obj, "DriverName");
                }
            }
            catch (UnauthorizedAccessException) { }
            catch (ManagementException) { }
            catch (Exception ex)
            {
                // Only exceptions other than access and WMI errors reach here; those two kinds are
                // dropped without any trace.
                LogException(ex);
            }

            return details;
        }

        public PrinterRepository(ICSS_Session session)
        {
            _session = session;
        }

        private static string GetPropertyString(ManagementBaseObject mgmt_obj, string property)
        {
            try
            {
                // The as cast yields null when the value is not a string, so a detail can end up
                // null rather than the placeholder.
                return mgmt_obj.GetPropertyValue(property) as string;
            }
            catch (ManagementException) { return string.Empty; }
        }

        private void LogException(Exception ex)
        {
            if (!_session.TraceMode)
                return;

            // All three later calls use the handle returned here, so TraceEnd must come after both
            // adds.
            var trace_handle = _session.TraceBegin("PrinterRepository", "Printer Load Exception");
            _session.TraceAdd(trace_handle, "Exception encountered while fetching printer details", true);
            _session.TraceAdd(trace_handle, ex.ToString(), false);
            _session.TraceEnd(trace_handle);
        }
    }
}
