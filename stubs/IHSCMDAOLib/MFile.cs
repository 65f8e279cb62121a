// Stand-in for the FileMan data-access library IHSCMDAOLib (a COM server): the server connection
// and the file object that reads, adds, edits and deletes FileMan entries, over the FileMan store
// of the M server stand-in (FileMan.cs). Only the members the parts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace IHSCMDAOLib
{
    public interface IServer
    {
        bool Connect();
        string LastError { get; }
        object CreateFileObject();
    }

    public class ServerClass : IServer
    {
        public string LastError { get; private set; } = "";
        public bool Connect() => true;
        public object CreateFileObject() => new MFile();
    }

    public interface IMFile
    {
        string File { get; set; }
        string IEN { get; set; }
        int Max { get; set; }
        bool FieldAttributes { get; set; }
        string XRef { get; set; }
        string Start { get; set; }
        string Finish { get; set; }
        string LastError { get; }
        int RecordCount { get; }
        void set_Field(string name, string field);
        bool OpenFile();
        void CloseFile();
        bool GetMore();
        void MoveFirst();
        void MoveNext();
        string get_Value(string name, object iens = null);
        void set_Value(string name, object iens, string value);
        int get_ValueCount(string name);
        string get_IENS(string name);
        int CreateFieldSet(string name);
        string get_FieldSetVal(int index);
        string get_FieldSetIENs(int index);
        string get_FieldDef(string name);
        void AddNew();
        void Edit();
        void Delete();
        void DeleteNode(string name, string iens);
        void Update();
    }

    /// <summary>
    /// A file opened by IEN, by a cross-reference range (XRef, Start..Finish) or whole, fetched Max
    /// records at a time (GetMore fetches the next ones). Field names given by set_Field map to field
    /// paths ("1101!.01" is field .01 of multiple 1101); a name ending "-P" reads the internal value.
    /// set_Value, DeleteNode and Delete are held until Update, which files them all or none; in an
    /// IENS "+n" names a new entry, the same n the same entry, and the value "@" deletes a field.
    /// </summary>
    public class MFile : IMFile
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Action<Dictionary<string, string>>> pending = new List<Action<Dictionary<string, string>>>();
        private List<string> matches = new List<string>();
        private List<KeyValuePair<string, string>> fieldSet = new List<KeyValuePair<string, string>>();
        private int fetched, current;
        private string ien;
        private bool adding;

        public string File { get; set; }
        public int Max { get; set; }
        public bool FieldAttributes { get; set; }
        public string XRef { get; set; }
        public string Start { get; set; }
        public string Finish { get; set; }
        public string LastError { get; private set; } = "";
        public int RecordCount => fetched;

        /// <summary>The IEN the file is opened by, or else the current record's.</summary>
        public string IEN
        {
            get => ien ?? Current;
            set => ien = value;
        }

        private string Current => current < fetched ? matches[current] : null;

        public void set_Field(string name, string field) => fields[name] = field;

        public bool OpenFile()
        {
            if (!FileMan.Exists(File)) return Fail("File '" + File + "' does not exist.");
            var records = FileMan.Records(File);
            if (!string.IsNullOrEmpty(ien))
                matches = records.Where(r => r == ien).ToList();
            else if (!string.IsNullOrEmpty(XRef))
            {
                string def = FileMan.Definition(File, XRef), field = XRef == "B" ? ".01" : Piece(def, 2);
                if (XRef != "B" && Piece(def, 1) != "X") return Fail("Cross-reference " + XRef + " does not exist.");
                matches = records.Select(r => new { r, v = FileMan.Get(File, r, field) })
                    .Where(x => x.v != "" && string.CompareOrdinal(x.v, Start ?? "") >= 0 && (string.IsNullOrEmpty(Finish) || string.CompareOrdinal(x.v, Finish) <= 0))
                    .OrderBy(x => x.v, StringComparer.Ordinal).ThenBy(x => FileMan.Num(x.r)).Select(x => x.r).ToList();
            }
            else matches = records;
            fetched = Max > 0 ? Math.Min(Max, matches.Count) : matches.Count;
            current = 0;
            LastError = "";
            return true;
        }

        private static string Piece(string s, int n) => Stubs.MServer.Piece(s, n);

        private bool Fail(string error)
        {
            LastError = error;
            return false;
        }

        public void CloseFile()
        {
            matches = new List<string>();
            fetched = current = 0;
            pending.Clear();
        }

        public bool GetMore()
        {
            if (fetched >= matches.Count) return false;
            fetched = Max > 0 ? Math.Min(fetched + Max, matches.Count) : matches.Count;
            return true;
        }

        public void MoveFirst() => current = 0;
        public void MoveNext() => current++;

        /// <summary>The field path of a name, and whether the internal value ("-P") is asked for.</summary>
        private string Field(string name, out bool internalValue)
        {
            internalValue = name.EndsWith("-P", StringComparison.OrdinalIgnoreCase);
            if (internalValue) name = name.Substring(0, name.Length - 2);
            if (!fields.TryGetValue(name, out var field)) throw new ArgumentException("Field '" + name + "' is not defined.");
            return field;
        }

        private static string Multiple(string field) => field.Contains("!") ? field.Substring(0, field.LastIndexOf('!')) : "";

        /// <summary>
        /// The value of a field of the current record, or of the entry iens names; a field of a
        /// multiple read without iens gives its first entry's value. Pointers read as the .01 of
        /// the entry they point to (internal with "-P"), codes and dates as stored.
        /// </summary>
        public string get_Value(string name, object iens = null)
        {
            string field = Field(name, out bool internalValue), entry = iens?.ToString().Trim(',');
            if (field == "IEN") return entry == null ? Current : entry.Split(',').Last();
            string multiple = Multiple(field);
            if (entry == null)
                entry = multiple == "" ? Current : FileMan.Entries(File, Current, multiple).FirstOrDefault();
            if (entry == null) return "";
            string value = FileMan.Get(File, entry, field);
            return internalValue ? value : FileMan.External(File, field, value);
        }

        public int get_ValueCount(string name) => FileMan.Entries(File, Current, Multiple(Field(name, out _))).Count;

        public string get_IENS(string name) => string.Join("^", FileMan.Entries(File, Current, Multiple(Field(name, out _))));

        public int CreateFieldSet(string name)
        {
            fieldSet = FileMan.Entries(File, Current, Multiple(Field(name, out _)))
                .Select(e => new KeyValuePair<string, string>(e, get_Value(name, e))).ToList();
            return fieldSet.Count;
        }

        public string get_FieldSetVal(int index) => fieldSet[index - 1].Value;
        public string get_FieldSetIENs(int index) => fieldSet[index - 1].Key;

        /// <summary>A set-of-codes field's codes as code:text;code:text; ("" for other fields).</summary>
        public string get_FieldDef(string name)
        {
            string def = FileMan.Definition(File, Field(name, out _));
            return Piece(def, 1) == "S" ? Piece(def, 2) : "";
        }

        public void AddNew()
        {
            adding = true;
            pending.Clear();
            LastError = "";
        }

        public void Edit()
        {
            adding = false;
            LastError = "";
        }

        public void set_Value(string name, object iens, string value)
        {
            string field = Field(name, out _), entry = iens?.ToString().Trim(',');
            string main = adding ? "+1" : Current;
            if (entry == null) entry = main;
            value = value ?? "";
            string def = FileMan.Definition(File, field.Split('!')[0]);
            pending.Add(plus =>
            {
                if (Piece(def, 1) == "W" && field.Contains("!"))
                {
                    // a word-processing field is set whole for its record: one entry a line
                    string record = Resolve(entry, "", plus);
                    FileMan.Remove(File, record, field.Split('!')[0]);
                    string[] lines = value == "@" ? new string[0] : value.Split(new[] { "\x1e", "\r\n" }, StringSplitOptions.None);
                    for (int i = 0; i < lines.Length; i++)
                        FileMan.Set(File, record + "," + (i + 1), field, lines[i] == "" ? " " : lines[i]);
                    return;
                }
                string target = Resolve(entry, Multiple(field), plus);
                FileMan.Set(File, target, field, value == "@" ? "" : value);
            });
            string error = Check(field, value);
            if (error != null) pending.Add(plus => throw new ArgumentException(error));
        }

        /// <summary>Why a value cannot be filed in a field (a pointer to no entry, a code not in the set), or null.</summary>
        private string Check(string field, string value)
        {
            string def = FileMan.Definition(File, field);
            if (value == "" || value == "@") return null;
            if (Piece(def, 1) == "P" && !FileMan.Records(Piece(def, 2)).Contains(value))
                return "The value '" + value + "' for field " + field + " in file " + File + " is not valid.";
            if (Piece(def, 1) == "S" && !Piece(def, 2).Split(';').Any(p => p.Split(':')[0] == value))
                return "The value '" + value + "' for field " + field + " in file " + File + " is not a valid code.";
            return null;
        }

        /// <summary>Turns an IENS with "+n" parts into entry numbers, giving each new n the next free one.</summary>
        private string Resolve(string iens, string multiple, Dictionary<string, string> plus)
        {
            string[] parts = iens.Split(',');
            string[] levels = multiple == "" ? new string[0] : multiple.Split('!');
            string done = null;
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (part.StartsWith("+"))
                {
                    if (!plus.TryGetValue(part, out var n))
                        plus[part] = n = FileMan.NextIen(File, done, string.Join("!", levels.Take(i)), plus.Values.ToList()).ToString();
                    part = n.Split(',').Last();
                    if (done != null) plus[parts[i]] = done + "," + part;
                }
                done = done == null ? part : done + "," + part;
            }
            return done;
        }

        public void DeleteNode(string name, string iens)
        {
            string multiple = Multiple(Field(name, out _));
            pending.Add(plus => FileMan.Remove(File, iens.Trim(','), multiple));
        }

        public void Delete()
        {
            string record = Current;
            LastError = record == null ? "No current record to delete." : "";
            if (record != null) pending.Add(plus => FileMan.Remove(File, record, null));
        }

        /// <summary>Files what was held since Edit/AddNew: all of it, or nothing with LastError set.</summary>
        public void Update()
        {
            var rows = Stubs.MServer.Data.ToDictionary(d => d.Key, d => d.Value.ToList());
            var plus = new Dictionary<string, string>();
            try
            {
                foreach (var action in pending) action(plus);
                LastError = "";
                if (adding && plus.TryGetValue("+1", out var added))
                {
                    matches = new List<string> { added };
                    fetched = 1;
                    current = 0;
                    ien = added;
                }
            }
            catch (Exception e)
            {
                foreach (var d in rows) { Stubs.MServer.Data[d.Key].Clear(); Stubs.MServer.Data[d.Key].AddRange(d.Value); }
                LastError = e.Message;
            }
            pending.Clear();
            adding = false;
        }
    }
}
