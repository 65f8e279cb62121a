// Stand-in for the FileMan side of the hospital's M server as the data-access library IHSCMDAOLib
// reaches it: files, fields, multiples, cross-references and set-of-codes definitions, held in the
// M server stand-in's data (Stubs.MServer) and seeded from seed.txt ([fm.files], [fm.dd]).
// A flat file keeps one record a line (piece 1 the IEN, its fields at the pieces [fm.files] names);
// any other file keeps one value a line, IENS^FIELD^VALUE, with the IENS written from the top entry
// down ("5,2" is entry 2 of a multiple of record 5) and FIELD the path of field numbers split by "!".
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace IHSCMDAOLib
{
    internal static class FileMan
    {
        /// <summary>The [fm.files] record of a file: FILE^SECTION^FIELD=PIECE;... or null.</summary>
        private static string FileRow(string file) =>
            MServer.Rows("fm.files").FirstOrDefault(r => string.Equals(MServer.Piece(r, 1), file, StringComparison.OrdinalIgnoreCase));

        public static bool Exists(string file) => FileRow(file) != null;

        private static string Section(string file) => MServer.Piece(FileRow(file), 2);

        /// <summary>Field number to piece for a flat file, null for a file of IENS^FIELD^VALUE lines.</summary>
        private static Dictionary<string, int> FlatFields(string file)
        {
            string map = MServer.Piece(FileRow(file), 3);
            if (map == "") return null;
            return map.Split(';').Select(f => f.Split('=')).ToDictionary(f => f[0], f => int.Parse(f[1]));
        }

        /// <summary>The [fm.dd] definition of a field or cross-reference: TYPE^DETAIL ("" when plain).</summary>
        public static string Definition(string file, string field)
        {
            string row = MServer.Rows("fm.dd").FirstOrDefault(r =>
                string.Equals(MServer.Piece(r, 1), file, StringComparison.OrdinalIgnoreCase) && MServer.Piece(r, 2) == field);
            return row == null ? "" : row.Substring(MServer.Piece(row, 1).Length + MServer.Piece(row, 2).Length + 2);
        }

        private static string Value(string row) => string.Join("^", row.Split('^').Skip(2));

        /// <summary>The IENs of the file's records in numeric order.</summary>
        public static List<string> Records(string file) =>
            MServer.Rows(Section(file)).Select(r => MServer.Piece(r, 1).Split(',')[0]).Distinct().OrderBy(Num).ToList();

        public static double Num(string ien) => double.TryParse(ien, out var n) ? n : double.MaxValue;

        /// <summary>The internal value of a field of an entry (iens from the top down), "" when empty.</summary>
        public static string Get(string file, string iens, string field)
        {
            var flat = FlatFields(file);
            if (flat != null)
                return flat.TryGetValue(field, out int piece) ? MServer.Field(Section(file), iens, piece) : "";
            string row = MServer.Rows(Section(file)).FirstOrDefault(r => MServer.Piece(r, 1) == iens && MServer.Piece(r, 2) == field);
            return row == null ? "" : Value(row);
        }

        /// <summary>The value as users read it: a pointer gives the .01 of the entry it points to.</summary>
        public static string External(string file, string field, string value)
        {
            string def = Definition(file, field);
            return MServer.Piece(def, 1) == "P" && value != "" ? Get(MServer.Piece(def, 2), value, ".01") : value;
        }

        /// <summary>The text of a code in a set-of-codes field (the code itself when it has none).</summary>
        public static string CodeText(string file, string field, string code)
        {
            foreach (string pair in MServer.Piece(Definition(file, field), 2).Split(';'))
                if (pair.Split(':')[0] == code && pair.Contains(":")) return pair.Substring(pair.IndexOf(':') + 1);
            return code;
        }

        /// <summary>The entries of a multiple (field path such as "1101!1101") under a record, in order.</summary>
        public static List<string> Entries(string file, string record, string multiple)
        {
            int depth = multiple.Split('!').Length + 1;
            return MServer.Rows(Section(file))
                .Where(r => MServer.Piece(r, 2).StartsWith(multiple + "!") && MServer.Piece(r, 2).Split('!').Length == depth)
                .Select(r => MServer.Piece(r, 1)).Where(i => i.Split(',').Length == depth && i.Split(',')[0] == record)
                .Distinct().OrderBy(i => i, Comparer<string>.Create(CompareIens)).ToList();
        }

        private static int CompareIens(string a, string b)
        {
            var x = a.Split(',').Select(Num).ToArray();
            var y = b.Split(',').Select(Num).ToArray();
            for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
                if (x[i] != y[i]) return x[i].CompareTo(y[i]);
            return x.Length.CompareTo(y.Length);
        }

        /// <summary>The next free entry number under parent (null for a record of the file) in a multiple.</summary>
        public static int NextIen(string file, string parent, string multiple, ICollection<string> taken)
        {
            IEnumerable<string> used = parent == null ? Records(file)
                : MServer.Rows(Section(file)).Where(r => MServer.Piece(r, 2).StartsWith(multiple + "!"))
                    .Select(r => MServer.Piece(r, 1)).Where(i => i.StartsWith(parent + ",") && i.Split(',').Length == parent.Split(',').Length + 1);
            int next = used.Select(i => (int)Num(i.Split(',').Last())).DefaultIfEmpty(0).Max() + 1;
            while (taken.Contains((parent == null ? "" : parent + ",") + next)) next++;
            return next;
        }

        /// <summary>Stores a value ("" removes it); a flat file is not written here.</summary>
        public static void Set(string file, string iens, string field, string value)
        {
            var rows = MServer.Rows(Section(file));
            int at = rows.FindIndex(r => MServer.Piece(r, 1) == iens && MServer.Piece(r, 2) == field);
            if (at >= 0) rows.RemoveAt(at);
            if (value != "") rows.Insert(at >= 0 ? at : rows.Count, iens + "^" + field + "^" + value);
        }

        /// <summary>Removes an entry of a multiple with the entries below it, or a whole record (multiple null).</summary>
        public static void Remove(string file, string iens, string multiple) =>
            MServer.Rows(Section(file)).RemoveAll(r =>
                (MServer.Piece(r, 1) == iens || MServer.Piece(r, 1).StartsWith(iens + ","))
                && (multiple == null || MServer.Piece(r, 2).StartsWith(multiple + "!")));
    }
}
