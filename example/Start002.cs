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
        /// XML of the file named after it.
        /// </summary>
        private static int Start002(List<string> args)
        {
            if (args.Count < 2)
            {
                Console.Error.WriteLine("usage: example 002 PrintPrescription|PrintOrderForSignature|PrintReceipt|PrintOrders FILE.xml");
                return 2;
            }
            string xml = File.ReadAllText(args[1]);
            using (var service = new EvneZo.EvneZoService())
            {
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
                foreach (string e in Host.Session.EventLog) Console.WriteLine("event " + e);
            }
            return 0;
        }
    }
}
