using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// The start: example PART [--patient N] [--user N] [--location N] [--site N] [part arguments].
    /// Creates the part's own class as the host does and shows or calls it.
    /// </summary>
    public static partial class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var rest = new List<string>();
            Host.SetContext(Host.Options(args, rest));
            Application.EnableVisualStyles();
            string part = rest.Count > 0 ? rest[0] : "";
            if (rest.Count > 0) rest.RemoveAt(0);
            switch (part)
            {
                case "001": Start001(); break;
                case "006": Start006(rest); break;
                case "005": Start005(rest); break;
                case "004": Start004(rest); break;
                case "002": if (Start002(rest) != 0) return 2; break;
                case "008": Start008(rest); break;
                default:
                    Console.Error.WriteLine("usage: example PART [--patient N] [--user N] [--location N] [--site N] [arguments]");
                    return 2;
            }
            // What the host saw: the calls made to the server and the events fired.
            foreach (string call in Stubs.MServer.Log) Console.WriteLine("rpc: " + call);
            foreach (string evt in Host.Session.EventLog) Console.WriteLine("event: " + evt);
            return 0;
        }

        /// <summary>001: the designated-provider dialog, modal, for the current patient.</summary>
        private static void Start001()
        {
            using (var form = new BEHPCP.frmAddPCP())
                Console.WriteLine("frmAddPCP: " + form.ShowDialog());
        }
    }
}
