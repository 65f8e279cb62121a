// Stand-in for the vendor library Bramelio.FMDateTime: parsers of typed dates (12/18/2026, T, T+3,
// N, 3261218.1430 ...), FileMan date conversion and the date text box.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CIA_CSS;
using Bramelio.FMDateTime.VC;

namespace Bramelio.FMDateTime
{
    public interface IDateTimeParser
    {
        /// <summary>The date the text names, or null when it names none.</summary>
        DateTime? Parse(string text);
    }

    /// <summary>
    /// Typed dates relative to today: T/TODAY, N/NOW, +n, T+3, T-2W, T+1M (days, weeks, months),
    /// each with an optional @time; FileMan dates; and dates in the culture's or invariant format.
    /// </summary>
    public class StandardDateTimeParser : IDateTimeParser
    {
        private static readonly Regex RELATIVE = new Regex(@"^(T|TODAY|N|NOW)?\s*(([+-])\s*(\d+)\s*([DWM]?))?\s*(@\s*(\S+))?$", RegexOptions.IgnoreCase);
        private static readonly FMDateTimeParser FM = new FMDateTimeParser();

        protected virtual DateTime Now => DateTime.Now;

        public DateTime? Parse(string text)
        {
            text = (text ?? "").Trim();
            if (text == "") return null;
            Match m = RELATIVE.Match(text);
            if (m.Success && (m.Groups[1].Success || m.Groups[2].Success))
            {
                bool now = m.Groups[1].Value.ToUpper().StartsWith("N");
                DateTime d = now ? Now : Now.Date;
                if (m.Groups[2].Success)
                {
                    int n = int.Parse(m.Groups[4].Value) * (m.Groups[3].Value == "-" ? -1 : 1);
                    string unit = m.Groups[5].Value.ToUpper();
                    d = unit == "W" ? d.AddDays(7 * n) : unit == "M" ? d.AddMonths(n) : d.AddDays(n);
                }
                if (!m.Groups[6].Success) return d;
                TimeSpan? time = ParseTime(m.Groups[7].Value);
                return time.HasValue ? d.Date + time.Value : (DateTime?)null;
            }
            if (Regex.IsMatch(text, @"^\d{7}(\.\d+)?$")) return FM.Parse(text);
            string[] parts = text.Split('@');
            DateTime result;
            if (parts.Length > 2 ||
                !DateTime.TryParse(parts[0], CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out result) &&
                !DateTime.TryParse(parts[0], CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result))
                return null;
            if (parts.Length == 1) return result;
            TimeSpan? t = ParseTime(parts[1]);
            return t.HasValue ? result.Date + t.Value : (DateTime?)null;
        }

        /// <summary>1430, 14:30, 2:30PM, 0800 ...; 24 or 2400 is the midnight ending the day.</summary>
        internal static TimeSpan? ParseTime(string text)
        {
            Match m = Regex.Match(text.Trim().ToUpper(), @"^(\d{1,2}):?(\d{2})?(:?(\d{2}))?\s*(AM|PM|A|P)?$");
            if (!m.Success) return null;
            int h = int.Parse(m.Groups[1].Value), min = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
            int s = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0;
            string ampm = m.Groups[5].Value;
            if (ampm.StartsWith("P") && h < 12) h += 12;
            if (ampm.StartsWith("A") && h == 12) h = 0;
            if (h > 24 || min > 59 || s > 59 || h == 24 && (min > 0 || s > 0)) return null;
            return new TimeSpan(h, min, s);
        }
    }

    /// <summary>The first of its parsers that names a date wins.</summary>
    public class CompoundDateTimeParser : IDateTimeParser
    {
        private readonly IDateTimeParser[] parsers;
        public CompoundDateTimeParser(IDateTimeParser[] parsers) { this.parsers = parsers; }

        public DateTime? Parse(string text)
        {
            foreach (IDateTimeParser p in parsers)
            {
                DateTime? d = p.Parse(text);
                if (d.HasValue) return d;
            }
            return null;
        }
    }

    /// <summary>
    /// FileMan writes midnight as hour 24 of the day before: a result that falls on 24:00 is kept
    /// on the day the user typed, one second before the next day begins.
    /// </summary>
    public class MidnightQuirkFMDateTimeParser : IDateTimeParser
    {
        private readonly IDateTimeParser inner;
        public MidnightQuirkFMDateTimeParser(IDateTimeParser inner) { this.inner = inner; }

        public DateTime? Parse(string text)
        {
            DateTime? d = inner.Parse(text);
            bool midnight24 = Regex.IsMatch(text ?? "", @"(@\s*24(:?00)?|\.24)\s*$");
            return d.HasValue && midnight24 && d.Value.TimeOfDay == TimeSpan.Zero ? d.Value.AddSeconds(-1) : d;
        }
    }

    /// <summary>A text box for a date: DateTime is what its parser makes of the text.</summary>
    public class FMDateTimeTextBox : TextBox
    {
        public IDateTimeParser DateTimeParser { get; set; } = new StandardDateTimeParser();

        public DateTime? DateTime => DateTimeParser?.Parse(Text);

        /// <summary>A date once typed is shown in full, so the user sees what was understood.</summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            DateTime? d = DateTime;
            if (d.HasValue) Text = d.Value.TimeOfDay == TimeSpan.Zero ? d.Value.ToShortDateString() : d.Value.ToString("g");
            base.OnValidating(e);
        }
    }
}

namespace Bramelio.FMDateTime.VC
{
    public interface IFMDateTimeParser
    {
        /// <summary>The date of a FileMan date (YYYMMDD[.HHMMSS], YYY = year - 1700); null for "".</summary>
        DateTime? Parse(string fmDate);
    }

    public interface IFMDateTimeFormatter
    {
        string Format(DateTime dt);
    }

    public class FMDateTimeParser : IFMDateTimeParser
    {
        public DateTime? Parse(string fmDate)
        {
            Match m = Regex.Match((fmDate ?? "").Trim(), @"^(\d{3})(\d{2})(\d{2})(\.(\d{1,6}))?$");
            if (!m.Success) return null;
            int year = 1700 + int.Parse(m.Groups[1].Value), month = int.Parse(m.Groups[2].Value), day = int.Parse(m.Groups[3].Value);
            // Imprecise dates (month or day 00) stand for the first of the period.
            if (month == 0) month = 1;
            if (day == 0) day = 1;
            if (month > 12 || day > System.DateTime.DaysInMonth(year, month)) return null;
            var date = new DateTime(year, month, day);
            if (!m.Groups[5].Success) return date;
            string t = m.Groups[5].Value.PadRight(6, '0');
            int h = int.Parse(t.Substring(0, 2)), min = int.Parse(t.Substring(2, 2)), s = int.Parse(t.Substring(4, 2));
            if (h > 24 || min > 59 || s > 59) return null;
            return date.AddHours(h).AddMinutes(min).AddSeconds(s);
        }
    }

    public class FMDateTimeFormatter : IFMDateTimeFormatter
    {
        /// <summary>YYYMMDD, with .HHMMSS (trailing zeros dropped) when the time is not midnight.</summary>
        public string Format(DateTime dt) => MSC.VC.Common.DateFunctions.DateToFMDateStr(dt);
    }

    /// <summary>
    /// Parses typed text as the server would: relative dates count from the server's date
    /// (the session's HostDateTime); FileMan dates go through the FileMan parser.
    /// </summary>
    public class ServerFMDateTimeParser : StandardDateTimeParser, IDateTimeParser
    {
        private readonly ICSS_Session session;
        private readonly IFMDateTimeParser parser;

        public ServerFMDateTimeParser(ICSS_Session session, IFMDateTimeParser parser)
        {
            this.session = session;
            this.parser = parser;
        }

        protected override DateTime Now => session.HostDateTime;

        public new DateTime? Parse(string text) => parser.Parse(text) ?? base.Parse(text);
    }
}
