/*
 * Derives the WMI server name from a printer name: names like \\server\queue yield the server
 * part, and any other name yields ".", the local machine.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace EvneZo.Printing.Swf
{
    public static class ExtensionsForPrinter
    {
        private static readonly Regex REMOTE_PRINTER_REGEX =
            new Regex(@"^\\\\(?<Server>.*)\\.*", RegexOptions.Compiled);

        public static string GetWmiServerName(this Printer printer)
        {
            var match = REMOTE_PRINTER_REGEX.Match(printer.Name);
            if (!match.Success)
                return ".";
            // Server is greedy up to the last backslash, so "\\a\b\c" gives "a\b".
            return match.Groups["Server"].Captures[0].Value;
        }
    }
}
