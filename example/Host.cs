using System;
using System.Collections.Generic;
using CIA_CSS;
using Stubs;

namespace Example
{
    /// <summary>The host's part: the session's context, set from the seed data and the options.</summary>
    public static class Host
    {
        public static CSS_Session Session => CSS_Session.Current;

        /// <summary>
        /// Sets patient, user, encounter and site from the server's [context] record; the options
        /// --patient, --user, --location and --site override its pieces (0 for none).
        /// </summary>
        public static void SetContext(IDictionary<string, string> options)
        {
            string context = MServer.Rows("context")[0];
            string Option(string name, int piece) => options.TryGetValue(name, out var v) ? v : MServer.Piece(context, piece);
            Session.Patient.Handle = int.Parse(Option("patient", 1));
            Session.User.Handle = int.Parse(Option("user", 2));
            Session.Encounter.Location = int.Parse(Option("location", 3));
            Session.Encounter.DateTime = MServer.Piece(context, 4);
            Session.Encounter.Provider = Session.User.IsProvider ? Session.User.Handle : 0;
            Session.Site.Handle = int.Parse(Option("site", 5));
        }

        /// <summary>Splits "--name value" options from the other arguments.</summary>
        public static Dictionary<string, string> Options(string[] args, List<string> rest)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < args.Length; i++)
                if (args[i].StartsWith("--") && i + 1 < args.Length) options[args[i].Substring(2)] = args[++i];
                else rest.Add(args[i]);
            return options;
        }
    }
}
