using System;
using System.Collections.Generic;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// 002e: as the pharmacy screens do, creates the EvneZoService COM object and opens its
        /// template editor (EditTemplates) or its printer preferences (EditPrinterPreferences).
        /// </summary>
        private static int Start002Editors(List<string> args)
        {
            using (var service = new EvneZo.EvneZoService())
            {
                switch (args.Count > 0 ? args[0] : "")
                {
                    case "EditTemplates": service.EditTemplates(); break;
                    case "EditPrinterPreferences": service.EditPrinterPreferences(); break;
                    default:
                        Console.Error.WriteLine("usage: example 002e EditTemplates|EditPrinterPreferences");
                        return 2;
                }
            }
            foreach (string call in Stubs.MServer.Log) Console.WriteLine("rpc: " + call);
            return 0;
        }
    }
}
