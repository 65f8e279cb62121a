// M server stand-in: the calls of part 002's editors (print templates, printer preferences): the
// hospital locations (BEHORXF1 HOSPLOC) and the user's divisions (CIANBRPC DIVGET).
// Rpc002Base below repeats, as they stand in stubs/MServer/Rpc002.cs of the print branch, the
// parameter, template and print-log calls the editors rest on; drop it where Rpc002.cs is present.
using System;
using System.Collections.Generic;
using System.Linq;
using CIA_CSS;

namespace Stubs
{
    internal static class Rpc002Editors
    {
        // [locations]: IEN^NAME (base seed); [divisions]: IEN^NAME.

        /// <summary>
        /// start text, direction: locations IEN^NAME from the text onward (1) in name order, or
        /// before it (-1) nearest first; at most 44.
        /// </summary>
        [Rpc("BEHORXF1 HOSPLOC")]
        private static IEnumerable<string> HospitalLocations(object[] args)
        {
            string start = MServer.Arg(args, 0).ToUpper();
            bool back = MServer.Arg(args, 1) == "-1";
            var rows = MServer.Rows("locations").Select(r => MServer.Piece(r, 1) + "^" + MServer.Piece(r, 2))
                .Where(r => string.CompareOrdinal(MServer.Piece(r, 2).ToUpper(), start) is int c && (back ? c < 0 : c >= 0));
            return (back ? rows.OrderByDescending(r => MServer.Piece(r, 2).ToUpper(), StringComparer.Ordinal)
                         : rows.OrderBy(r => MServer.Piece(r, 2).ToUpper(), StringComparer.Ordinal)).Take(44).ToList();
        }

        /// <summary>The divisions: a count line, then IEN^NAME of each.</summary>
        [Rpc("CIANBRPC DIVGET")]
        private static IEnumerable<string> Divisions(object[] args)
        {
            var rows = MServer.Rows("divisions");
            return new[] { rows.Count.ToString() }.Concat(rows.Select(r => MServer.Piece(r, 1) + "^" + MServer.Piece(r, 2))).ToList();
        }
    }

    internal static class Rpc002Base
    {
        // [parameters]: NAME^ENTITY^INSTANCE^VALUE, entity as SYS, PKG, DIV.`n, LOC.`n, USR.`n.
        // [templates]: NAME^TARGET CODE^ACTIVE FM DATE^INACTIVE FM DATE; [templatelines]: NAME^XML LINE.
        // [printlog]: ORDER^PRINTER^ACTION^COMMENT^USER^FM DATE.

        /// <summary>The entity a level names for the session's user, location and division.</summary>
        private static string Entity(string entity)
        {
            var s = CSS_Session.Current;
            switch (entity.ToUpper())
            {
                case "USR": return "USR.`" + s.User.Handle;
                case "LOC": return "LOC.`" + s.Encounter.Location;
                case "DIV": return "DIV.`" + s.Site.Handle;
                case "": return "SYS";
                default: return entity.ToUpper();
            }
        }

        /// <summary>ALL (or "") looks at user, location, division, system, package in turn.</summary>
        private static string Value(string name, string entity, string instance)
        {
            var order = entity == "" || entity.ToUpper() == "ALL" ? new[] { "USR", "LOC", "DIV", "SYS", "PKG" } : new[] { entity };
            return order.Select(e => MServer.Rows("parameters").FirstOrDefault(r =>
                    MServer.Piece(r, 1) == name && MServer.Piece(r, 2) == Entity(e) && MServer.Piece(r, 3) == instance))
                .Where(r => r != null).Select(r => MServer.Piece(r, 4)).FirstOrDefault();
        }

        /// <summary>name, entity[, instance, format]: the value; format B gives internal^external.</summary>
        [Rpc("CIAVMRPC GETPAR")]
        private static string GetParameter(object[] args)
        {
            string value = Value(MServer.Arg(args, 0), MServer.Arg(args, 1), MServer.Arg(args, 2));
            if (value == null) return "";
            return MServer.Arg(args, 3).ToUpper() == "B" ? value + "^" + value : value;
        }

        /// <summary>name, value, entity[, instance]: stores the value; "@" deletes it.</summary>
        [Rpc("CIAVMRPC SETPAR")]
        private static string SetParameter(object[] args)
        {
            string name = MServer.Arg(args, 0), value = MServer.Arg(args, 1), entity = Entity(MServer.Arg(args, 2)), instance = MServer.Arg(args, 3);
            if (name == "" || entity.EndsWith(".`0") || entity.EndsWith(".`")) return "-1^Invalid parameter or entity";
            var rows = MServer.Rows("parameters");
            rows.RemoveAll(r => MServer.Piece(r, 1) == name && MServer.Piece(r, 2) == entity && MServer.Piece(r, 3) == instance);
            if (value != "@") rows.Add(name + "^" + entity + "^" + instance + "^" + value);
            return "1";
        }

        /// <summary>target code: the templates of that target, NAME^CODE^ACTIVE^INACTIVE.</summary>
        [Rpc("BEHORXFM GETLIST")]
        private static IEnumerable<string> GetTemplateList(object[] args) =>
            MServer.Rows("templates").Where(r => MServer.Piece(r, 2) == MServer.Arg(args, 0)).OrderBy(r => MServer.Piece(r, 1)).ToList();

        /// <summary>name: the lines of the template's XML.</summary>
        [Rpc("BEHORXFM GETTEMPL")]
        private static IEnumerable<string> GetTemplate(object[] args) =>
            MServer.Rows("templatelines").Where(r => MServer.Piece(r, 1) == MServer.Arg(args, 0))
                .Select(r => r.Substring(r.IndexOf('^') + 1)).ToList();

        /// <summary>
        /// name, line count, header fields (.02 target code, .03 active date), numbered lines:
        /// stores the template; name with count 0 marks it inactive as of now.
        /// </summary>
        [Rpc("BEHORXFM SETTEMPL")]
        private static string SetTemplate(object[] args)
        {
            string name = MServer.Arg(args, 0);
            var templates = MServer.Rows("templates");
            int index = templates.FindIndex(r => MServer.Piece(r, 1) == name);
            if (name == "") return "-1^Template name required";
            if (MServer.Arg(args, 1) == "0")
            {
                if (index < 0) return "-1^No template " + name;
                string[] p = templates[index].Split('^');
                templates[index] = p[0] + "^" + p[1] + "^" + p[2] + "^" + Fm(CSS_Session.Current.HostDateTime);
                return "1";
            }
            var header = ((IEnumerable<string>)args[2]).Select(h => h.Split('\x01')).ToDictionary(h => h[0], h => h[1]);
            var lines = ((IEnumerable<string>)args[3]).Select(l => l.Substring(l.IndexOf('\x01') + 1));
            string row = name + "^" + header[".02"] + "^" + header[".03"] + "^";
            if (index < 0) templates.Add(row); else templates[index] = row;
            var stored = MServer.Rows("templatelines");
            stored.RemoveAll(r => MServer.Piece(r, 1) == name);
            stored.AddRange(lines.Select(l => name + "^" + l));
            return "1";
        }

        /// <summary>order, printer, action, comment: records the print for the session's user.</summary>
        [Rpc("BEHORXFN PRINTLOG")]
        private static string PrintLog(object[] args)
        {
            if (MServer.Arg(args, 0) == "") return "-1^Order required";
            MServer.Rows("printlog").Add(string.Join("^", Enumerable.Range(0, 4).Select(i => MServer.Arg(args, i)))
                + "^" + CSS_Session.Current.User.Handle + "^" + Fm(CSS_Session.Current.HostDateTime));
            return "1";
        }

        private static string Fm(DateTime d) => new Bramelio.FMDateTime.VC.FMDateTimeFormatter().Format(d);
    }
}
