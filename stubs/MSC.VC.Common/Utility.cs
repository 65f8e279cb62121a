// Stand-in for the vendor's common library MSC.VC.Common: the Utility helpers the parts call.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MSC.VC.Common
{
    public static partial class Utility
    {
        /// <summary>Splits comma text (items joined by commas, quoted with "" where needed) into list.</summary>
        public static void CommaTextToList(string text, ArrayList list)
        {
            list.Clear();
            var item = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < (text ?? "").Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') item.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') item.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = any = true;
                else if (c == ',') { list.Add(item.ToString()); item.Clear(); any = false; }
                else { item.Append(c); any = true; }
            }
            if (any || item.Length > 0 || (text ?? "").EndsWith(",")) list.Add(item.ToString());
        }

        public static void ShowError(string message) =>
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

        public static string ChrString(int code) => ((char)code).ToString();

        /// <summary>Splits data at delim into a collection; line breaks (crlf) are taken out of each piece, empty pieces kept only when asked.</summary>
        public static StringCollection ParseData(string data, string delim, string crlf, bool keepEmpty)
        {
            var list = new StringCollection();
            foreach (string piece in (data ?? "").Split(new[] { delim }, StringSplitOptions.None))
            {
                string s = string.IsNullOrEmpty(crlf) ? piece : piece.Replace(crlf, "");
                if (keepEmpty || s != "") list.Add(s);
            }
            return list;
        }

        /// <summary>The pairs of a set of codes (code:text;code:text;).</summary>
        private static string[][] CodePairs(string codeSet) =>
            (codeSet ?? "").Split(';').Where(p => p.Contains(":")).Select(p => new[] { p.Substring(0, p.IndexOf(':')), p.Substring(p.IndexOf(':') + 1) }).ToArray();

        /// <summary>The text of a code in a set of codes, "" when the code is not in it.</summary>
        public static string GetCodeValue(string codeSet, string code) =>
            CodePairs(codeSet).FirstOrDefault(p => p[0] == code)?[1] ?? "";

        /// <summary>The code of a text in a set of codes, null when the text is not in it.</summary>
        public static string GetCode(string codeSet, string text) =>
            CodePairs(codeSet).FirstOrDefault(p => string.Equals(p[1], (text ?? "").Trim(), StringComparison.OrdinalIgnoreCase))?[0];

        /// <summary>The texts of a set of codes in order, null when it has none.</summary>
        public static StringCollection GetCodeValueList(string codeSet)
        {
            var pairs = CodePairs(codeSet);
            if (pairs.Length == 0) return null;
            var list = new StringCollection();
            list.AddRange(pairs.Select(p => p[1]).ToArray());
            return list;
        }

        public static bool IsNumeric(string s) => double.TryParse(s, out _);

        public static string PadStringLeft(string s, int length, string pad) => (s ?? "").PadLeft(length, pad[0]);

        public static string StrDup(int count, string s) => string.Concat(Enumerable.Repeat(s, count));

        /// <summary>The text with spaces before it so that it stands in the middle of a line of width characters.</summary>
        public static string CenterPrintLine(string s, int width) => new string(' ', Math.Max(0, (width - s.Length) / 2)) + s;
    }
}
