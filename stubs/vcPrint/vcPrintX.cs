// Stand-in for the vendor's text printing library vcPrint: a print preview of plain text under a
// title, with a footer (&l left, &r right, &d date, &t time, &p page), and printing it to the
// default printer from the preview.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace vcPrint
{
    public interface IvcPrintX
    {
        void Preview2(string text, string title, string footer, object header, object font, int rightMargin, bool wordWrap, bool allowPrint);
    }

    public class vcPrintXClass : IvcPrintX
    {
        /// <summary>Shows the text as pages (lines cut at rightMargin characters when wordWrap) in a modal preview.</summary>
        public void Preview2(string text, string title, string footer, object header, object font, int rightMargin, bool wordWrap, bool allowPrint)
        {
            var lines = new System.Collections.Generic.List<string>();
            foreach (string line in (text ?? "").Replace("\r\n", "\n").TrimEnd('\n').Split('\n'))
                for (string rest = line; ; rest = rest.Substring(rightMargin))
                {
                    if (!wordWrap || rest.Length <= rightMargin) { lines.Add(rest); break; }
                    lines.Add(rest.Substring(0, rightMargin));
                }
            using (var document = new PrintDocument { DocumentName = title })
            using (var body = new Font(FontFamily.GenericMonospace, 9))
            using (var bold = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
            using (var form = new Form { Text = "Print Preview - " + title, ClientSize = new Size(700, 800), StartPosition = FormStartPosition.CenterScreen })
            {
                int next = 0, page = 0;
                document.BeginPrint += (s, e) => { next = 0; page = 0; };
                document.PrintPage += (s, e) =>
                {
                    var m = e.MarginBounds;
                    page++;
                    e.Graphics.DrawString(title, bold, Brushes.Black, m.Left, m.Top);
                    float y = m.Top + bold.GetHeight(e.Graphics) * 2, h = body.GetHeight(e.Graphics);
                    for (; next < lines.Count && y + h < m.Bottom - h * 2; next++, y += h)
                        e.Graphics.DrawString(lines[next], body, Brushes.Black, m.Left, y);
                    string[] foot = Footer(footer, page).Split('\t');
                    e.Graphics.DrawString(foot[0], body, Brushes.Black, m.Left, m.Bottom - h);
                    var right = e.Graphics.MeasureString(foot[1], body);
                    e.Graphics.DrawString(foot[1], body, Brushes.Black, m.Right - right.Width, m.Bottom - h);
                    e.HasMorePages = next < lines.Count;
                };
                var preview = new PrintPreviewControl { Name = "ppcPreview", Document = document, Dock = DockStyle.Fill, Zoom = 0.9 };
                var bar = new Panel { Dock = DockStyle.Top, Height = 32 };
                var btnPrint = new Button { Name = "btnPrint", Text = "&Print", Location = new Point(4, 4), Enabled = allowPrint };
                var btnClose = new Button { Name = "btnClose", Text = "&Close", Location = new Point(84, 4) };
                // Mono's preview leaves its own controller on the document: print through the standard one.
                btnPrint.Click += (s, e) => { document.PrintController = new StandardPrintController(); document.Print(); };
                btnClose.Click += (s, e) => form.Close();
                bar.Controls.AddRange(new Control[] { btnPrint, btnClose });
                form.Controls.Add(preview);
                form.Controls.Add(bar);
                form.ShowDialog();
            }
        }

        /// <summary>The footer's left and right parts, split by a tab, with date, time and page put in.</summary>
        private static string Footer(string footer, int page)
        {
            string s = (footer ?? "").Replace("&d", DateTime.Now.ToString("MM/dd/yyyy")).Replace("&t", DateTime.Now.ToString("HH:mm"))
                .Replace("&p", page.ToString()).Replace("&l", "");
            int r = s.IndexOf("&r", StringComparison.Ordinal);
            return r < 0 ? s.Trim() + "\t" : s.Substring(0, r).Trim() + "\t" + s.Substring(r + 2).Trim();
        }
    }
}
