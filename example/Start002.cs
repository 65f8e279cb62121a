using System;
using System.Collections.Generic;
using System.IO;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// 002: as the pharmacy screens do, creates the EvneZoService COM object and calls its
        /// method (PrintPrescription, PrintOrderForSignature, PrintReceipt or PrintOrders) with the
        /// XML of the file named after it, or opens its template editor (EditTemplates) or its
        /// printer preferences (EditPrinterPreferences).
        /// </summary>
        private static int Start002(List<string> args)
        {
            using (var service = new EvneZo.EvneZoService())
            {
                string method = args.Count > 0 ? args[0] : "";
                if (method == "EditTemplates") { service.EditTemplates(); return 0; }
                if (method == "EditPrinterPreferences") { service.EditPrinterPreferences(); return 0; }
                if (args.Count < 2)
                {
                    Console.Error.WriteLine("usage: example 002 PrintPrescription|PrintOrderForSignature|PrintReceipt|PrintOrders FILE.xml | EditTemplates | EditPrinterPreferences");
                    return 2;
                }
                string xml = File.ReadAllText(args[1]);
                bool printed;
                switch (args[0])
                {
                    case "PrintPrescription": printed = service.PrintPrescription(xml); break;
                    case "PrintOrderForSignature": printed = service.PrintOrderForSignature(xml); break;
                    case "PrintReceipt": printed = service.PrintReceipt(xml); break;
                    case "PrintOrders": printed = service.PrintOrders(xml); break;
                    default: Console.Error.WriteLine("unknown method: " + args[0]); return 2;
                }
                Console.WriteLine(args[0] + ": " + printed);
            }
            return 0;
        }
    }
}
