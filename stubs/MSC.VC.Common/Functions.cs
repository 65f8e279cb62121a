// Stand-in for the vendor's common library MSC.VC.Common: M string pieces, FileMan dates, and the
// error check of server replies.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MSC.VC.Common
{
    public static class MFunctions
    {
        public const string U = "^";

        public static string Piece(string s, string delim) => Piece(s, delim, 1);

        /// <summary>The n-th (1-based) piece of s split by delim, "" past the last.</summary>
        public static string Piece(string s, string delim, int n)
        {
            string[] pieces = (s ?? "").Split(new[] { delim }, StringSplitOptions.None);
            return n >= 1 && n <= pieces.Length ? pieces[n - 1] : "";
        }
    }

    /// <summary>FileMan dates: YYYMMDD.HHMMSS with YYY the year less 1700.</summary>
    public static class DateFunctions
    {
        public static string DateToFMDateStr(DateTime date)
        {
            string s = ((date.Year - 1700) * 10000 + date.Month * 100 + date.Day).ToString();
            string time = date.ToString("HHmmss").TrimEnd('0');
            return time == "" ? s : s + "." + time;
        }

        public static double DateToFMDate(DateTime date) => double.Parse(DateToFMDateStr(date), CultureInfo.InvariantCulture);

        public static DateTime FMDateStrToDate(string fmDate)
        {
            string[] parts = fmDate.Split('.');
            int d = int.Parse(parts[0]);
            var date = new DateTime(d / 10000 + 1700, Math.Max(1, d / 100 % 100), Math.Max(1, d % 100));
            string t = parts.Length > 1 ? parts[1].PadRight(6, '0') : "000000";
            return date.AddHours(int.Parse(t.Substring(0, 2))).AddMinutes(int.Parse(t.Substring(2, 2))).AddSeconds(int.Parse(t.Substring(4, 2)));
        }
    }

    public static class ModShared
    {
        /// <summary>A reply beginning "-" is an error: its text (after the code) is shown and false returned.</summary>
        public static bool ErrorCheck(string data, string caption)
        {
            if (data == null || !data.StartsWith("-")) return true;
            string text = MFunctions.Piece(data, MFunctions.U, 2);
            MessageBox.Show(text == "" ? data : text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
