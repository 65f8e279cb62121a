// M server stand-in: the calls of part 004 (suicide forms); the forms themselves are read and
// written through the FileMan data access (IHSCMDAOLib) over the same data.
using System.Collections.Generic;
using System.Linq;
using IHSCMDAOLib;

namespace Stubs
{
    internal static class Rpc004
    {
        private const string Forms = "MHSS SUICIDE FORMS";

        /// <summary>A field's value as read on paper: code texts, pointed-to names, dates as MM/DD/YYYY.</summary>
        private static string Text(string iens, string field)
        {
            string value = FileMan.Get(Forms, iens, field), def = FileMan.Definition(Forms, field);
            switch (MServer.Piece(def, 1))
            {
                case "S": return value == "" ? "" : FileMan.CodeText(Forms, field, value);
                case "D": return value == "" ? "" : MSC.VC.Common.DateFunctions.FMDateStrToDate(value).ToString("MM/dd/yyyy");
                default: return FileMan.External(Forms, field, value);
            }
        }

        private static string Other(string text, string other) => other == "" ? text : text + ": " + other;

        /// <summary>
        /// The display of a stored suicide form (args: its IEN): a status line (1^IEN, or -1^why),
        /// then the form's fields, methods with their overdose substances, substances used,
        /// contributing factors and narrative, one line each, blank lines between the parts.
        /// </summary>
        [Rpc("AMHBH SUICIDE FORM DSP")]
        private static IEnumerable<string> Display(object[] args)
        {
            string ien = MServer.Arg(args, 0);
            if (!FileMan.Records(Forms).Contains(ien)) return new[] { "-1^No suicide form " + ien };
            string patient = FileMan.Get(Forms, ien, ".04");
            var lines = new List<string>
            {
                "1^" + ien,
                "Case Number: " + Text(ien, ".01"), "Local Case Number: " + Text(ien, ".02"),
                "Patient: " + Text(ien, ".04") + "   HRN: " + MServer.Field("patients", patient, 3),
                "Provider: " + Text(ien, ".03"),
                "Date of Act: " + Text(ien, ".06") + "   Date Entered: " + Text(ien, ".18"),
                "Community Where Act Occurred: " + Text(ien, ".07"),
                "",
                "Relationship Status: " + Text(ien, ".08"),
                "Education Level: " + Other(Text(ien, ".11"), Text(ien, ".12")),
                "Employment Status: " + Text(ien, ".05"),
                "Self Destructive Act: " + Text(ien, ".13"),
                "Previous Attempts: " + Text(ien, ".14"),
                "Location of Act: " + Other(Text(ien, ".15"), Text(ien, "1401")),
                "Disposition: " + Other(Text(ien, ".25"), Text(ien, "1402")),
                "",
                "Method(s):"
            };
            foreach (string method in FileMan.Entries(Forms, ien, "1101"))
            {
                var overdoses = FileMan.Entries(Forms, ien, "1101!1101").Where(o => o.StartsWith(method + ","))
                    .Select(o => Text(o, "1101!1101!.01") + (Text(o, "1101!1101!.01") == Text(o, "1101!1101!.02") ? "" : " (" + Text(o, "1101!1101!.02") + ")"));
                string substances = string.Join(", ", overdoses);
                lines.Add("  " + Other(Text(method, "1101!.01"), Text(method, "1101!.02")) + (substances == "" ? "" : " - " + substances));
            }
            lines.Add("");
            lines.Add("Substance Use: " + Text(ien, ".26"));
            foreach (string drug in FileMan.Entries(Forms, ien, "1501"))
                lines.Add("  " + Text(drug, "1501!.01") + (Text(drug, "1501!.01") == Text(drug, "1501!.02") ? "" : " (" + Text(drug, "1501!.02") + ")"));
            lines.Add("");
            lines.Add("Contributing Factor(s):");
            foreach (string factor in FileMan.Entries(Forms, ien, "1301"))
                lines.Add("  " + Other(Text(factor, "1301!.01"), Text(factor, "1301!.02")));
            lines.Add("");
            lines.Add("Narrative:");
            lines.AddRange(FileMan.Entries(Forms, ien, "4100").Select(l => "  " + Text(l, "4100!.01")));
            return lines;
        }
    }
}
