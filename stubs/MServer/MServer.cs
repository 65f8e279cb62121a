// Stand-in for the hospital's M server: answers each RPC by name from in-memory data loaded from
// seed.txt; the calls that store change that data, so later reads return what was stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Stubs
{
    /// <summary>Marks a static method of this assembly as the answer to the RPC of that name.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RpcAttribute : Attribute
    {
        public readonly string Name;
        public RpcAttribute(string name) { Name = name; }
    }

    public static class MServer
    {
        private static readonly Dictionary<string, MethodInfo> handlers =
            typeof(MServer).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .SelectMany(m => m.GetCustomAttributes<RpcAttribute>().Select(a => new { a.Name, m }))
                .ToDictionary(x => x.Name, x => x.m);

        /// <summary>The files of the server: section name to its records, pieces split by ^.</summary>
        public static Dictionary<string, List<string>> Data;

        /// <summary>Every call made, as RPC NAME^arg^arg..., in order.</summary>
        public static readonly List<string> Log = new List<string>();

        static MServer() { Load(); }

        /// <summary>(Re)loads the seed data; what was stored since is dropped.</summary>
        public static void Load()
        {
            Data = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            List<string> section = null;
            string path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(MServer).Assembly.CodeBase).LocalPath), "seed.txt");
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.TrimEnd();
                if (line == "" || line.StartsWith("#")) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = Rows(line.Substring(1, line.Length - 2)); // a section named again adds to it
                else
                    section.Add(line);
            }
            Log.Clear();
        }

        public static List<string> Rows(string section)
        {
            if (!Data.TryGetValue(section, out var rows)) Data[section] = rows = new List<string>();
            return rows;
        }

        public static string Piece(string s, int n) =>
            (s ?? "").Split('^').ElementAtOrDefault(n - 1) ?? "";

        /// <summary>The record of a section whose first piece is key, or null.</summary>
        public static string Find(string section, string key) =>
            Rows(section).FirstOrDefault(r => Piece(r, 1) == key);

        public static string Field(string section, string key, int piece) => Piece(Find(section, key), piece);

        /// <summary>Argument i as text ("" when absent).</summary>
        public static string Arg(object[] args, int i) =>
            args != null && i < args.Length && args[i] != null ? args[i].ToString() : "";

        public static IList<string> Call(string rpc, object[] args)
        {
            Log.Add(rpc + "^" + string.Join("^", (args ?? new object[0]).Select(a => a is Array l ? string.Join("|", l.Cast<object>()) : a?.ToString())));
            if (!handlers.TryGetValue(rpc, out var handler))
                throw new InvalidOperationException("Remote procedure '" + rpc + "' doesn't exist on the server.");
            object result = handler.Invoke(null, new object[] { args ?? new object[0] });
            return result as IList<string> ?? (result as IEnumerable<string>)?.ToList() ?? new List<string> { result?.ToString() ?? "" };
        }
    }
}
