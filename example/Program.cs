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
                case "008": Start008(rest); break;
                default:
                    Console.Error.WriteLine("usage: example PART [--patient N] [--user N] [--location N] [--site N] [arguments]");
                    return 2;
            }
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
