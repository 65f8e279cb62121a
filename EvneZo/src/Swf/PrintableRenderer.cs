/*
 * Draws a printable's fields on a Graphics surface at the positions a template gives, and predicts
 * how tall that drawing is. Positions are counted in character cells: the width and height of the
 * letter M in the template's font set the column and line pitch. Render draws an optional gray
 * header, then each field as its label followed by its text, grouped by line and sorted by column,
 * then an optional centered gray footer below the last line. DetermineHeight adds up the same line
 * count with fixed header and footer heights.
 */
namespace EvneZo.Swf
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using EvneZo.Templates;

    public class PrintableRenderer
    {
        public void Render(
            Graphics g,
            Rectangle area,
            IPrintable printable,
            Template template,
            bool print_header,
            bool print_footer)
        {
            // The font made here is used for all drawing and disposed at the end of the method.
            var font = this.GetFont(template);

            var em_size = this.GetEmSize(g, font);

            var line_x = (float)area.X;
            var line_y = (float)area.Y;

            // A drawn header pushes every field down by two line heights.
            if (print_header && printable.Header != null)
                line_y += this.PrintHeader(printable.Header, g, area, font, em_size);

            var max_line_index = 0;
            // Enumerate has already dropped fields with no instance unless their template item ID
            // contains FreeText, so dropped fields take no space.
            foreach (var line in this.Enumerate(printable, template).GroupBy(p => p.Item1.Line))
            {
                var current_column_end = 0;
                foreach (var item in line.OrderBy(p => p.Item1.Column))
                {
                    var instance = item.Item2;
                    var config = item.Item1;
                    // A FreeText item with no instance prints its label alone.
                    var text = config.Label + (instance == null ? string.Empty : instance.Text);

                    // A field starts at its configured column or just past the previous field on
                    // the same line, whichever is later, so text does not overlap. Example: a
                    // 10-character field at column 0 ends at column 11, so a next field set for
                    // column 5 starts at column 11.
                    var start_column = Math.Max(current_column_end, config.Column);
                    current_column_end = start_column + text.Length + 1;

                    var x = em_size.Width * start_column + line_x;
                    // Vertical position depends only on the configured line number, not on how
                    // many lines were drawn before.
                    var y = em_size.Height * config.Line + line_y;
                    // The layout box runs to the area's right and bottom edges, so long text wraps
                    // inside the area.
                    var end_x = area.Right;
                    var end_y = area.Bottom;

                    g.DrawString(
                        text,
                        font,
                        Brushes.Black,
                        RectangleF.FromLTRB(x, y, end_x, end_y));

                    // Tracks the highest line index so the footer can be placed below it.
                    max_line_index = Math.Max(max_line_index, config.Line);
                }
            }

            if (print_footer && printable.Footer != null)
            {
                var x = line_x;
                var y = (em_size.Height * (max_line_index + 4)) + line_y;
                var end_x = area.Right;
                var end_y = area.Bottom;

                var layout_rect = RectangleF.FromLTRB(x, y, end_x, end_y);
                using (var format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Center;
                    layout_rect.Offset(0.0f, (float)Math.Ceiling(-em_size.Height));
                    g.DrawString(printable.Footer.Text, font, Brushes.Gray, layout_rect, format);
                }
            }

            font.Dispose();
        }

        public float DetermineHeight(
            Graphics g,
            IPrintable printable,
            Template template,
            bool include_header,
            bool include_footer)
        {
            // Uses the same Enumerate filter as Render, so both count the same lines.
            var indexes = this.Enumerate(printable, template).Select(t => t.Item1.Line).ToArray();
            SizeF em_size;
            using (var font = this.GetFont(template))
                em_size = this.GetEmSize(g, font);

            // Line indexes are zero-based, so the body height is the highest index plus one; with
            // no fields it is still one line. Example: highest index 5 gives 6 line heights.
            var max_line_index = 1;
            if (indexes.Length > 0)
                max_line_index += indexes.Max();

            var height = max_line_index * em_size.Height;
            if (include_header && printable.Header != null)
                height += this.GetHeaderHeight(em_size);

            // Unlike the header, the footer height is added whether or not the printable has a
            // footer.
            if (include_footer)
                height += this.GetFooterHeight(em_size);

            return height;
        }

        private float PrintHeader(Header header, Graphics g, Rectangle area, Font font, SizeF em_size)
        {
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                // Rectangle is a struct passed by value, so this upward shift of one em height
                // (fraction dropped) affects only this drawing, not the caller's area.
                area.Offset(0, (int)Math.Ceiling(-em_size.Height));

                g.DrawString(
                    header.Text,
                    font,
                    Brushes.Gray,
                    area,
                    format);
            }

            return this.GetHeaderHeight(em_size);
        }

        private float GetHeaderHeight(SizeF em_size)
        {
            return 2.0f * em_size.Height;
        }

        private float GetFooterHeight(SizeF em_size)
        {
            return 4.0f * em_size.Height;
        }

        private SizeF GetEmSize(Graphics g, Font font)
        {
            // Measures one M with typographic format and no width limit, which leaves out the
            // padding of default formatting and gives the size of one character cell.
            return g.MeasureString("M", font, int.MaxValue, StringFormat.GenericTypographic);
        }

        private Font GetFont(Template template)
        {
            return new Font(template.FontFamily, template.FontEmSize);
        }

        private IEnumerable<Tuple<FieldConfiguration, IFieldInstance>> Enumerate(
            IPrintable printable,
            Template template)
        {
            foreach (var config in template.Items)
            {
                // Copies the loop variable before the lambda below captures it.
                var field = config;
                // SingleOrDefault throws if more than one field instance shares the item's ID, and
                // gives null if none does.
                var instance =
                    printable.Fields.SingleOrDefault(s => s.FieldId == field.TemplateItemID);
                if (!this.Include(instance, config))
                    continue;

                yield return Tuple.Create(config, instance);
            }
        }

        private bool Include(IFieldInstance instance, FieldConfiguration config)
        {
            // Example: an item ID of FreeText1 is kept even with no matching instance. Contains is
            // case-sensitive, so freetext1 would not be kept.
            return instance != null || config.TemplateItemID.Contains("FreeText");
        }
    }
}
