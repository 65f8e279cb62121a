/*
 * Turns a print command into a System.Drawing PrintDocument. The page size and margins come from
 * the first item's template, in hundredths of an inch. A PrintPage handler then walks a shared
 * index across pages. It draws each item through the renderer and shrinks the remaining margin
 * area by the item's measured height. When the command allows several items per page, the next
 * item is placed only if its measured height fits what is left. An optional callback runs when a
 * real print run ends, but not after a preview.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace EvneZo.Swf
{
    class PrintCommandToPrintDocumentMapper : EvneZo.Mapping.IMapper<PrintCommand, PrintDocument>
    {
        /// <summary>
        /// Shared by the drawing calls, the measuring calls and NextItemFitsOnPage.
        /// </summary>
        private PrintableRenderer _renderer = new PrintableRenderer();

        public PrintDocument Map(PrintCommand input)
        {
            // Template sizes are scaled by 100 and rounded, so a PageHeight of 11.0 gives 1100.
            // With no items, no template or a non-positive size, the paper falls back to 1100 by
            // 850.
            PrintDocument doc = new PrintDocument()
            {
                PrinterSettings = new System.Drawing.Printing.PrinterSettings()
                {
                    PrinterName = input.Printer.Name
                },
                DefaultPageSettings = new PageSettings()
                {
                    PaperSize = new PaperSize()
                    {
                        Height = input.Items.Count() > 0 && input.Items.First().Template != null && input.Items.First().Template.PageHeight > 0.0f ? (int)Math.Round(100.0 * input.Items.First().Template.PageHeight) : 1100,
                        Width = input.Items.Count() > 0 && input.Items.First().Template != null && input.Items.First().Template.PageWidth > 0.0f ? (int)Math.Round(100.0 * input.Items.First().Template.PageWidth) : 850
                    }
                }
            };

            PageSettings settings = doc.DefaultPageSettings;

            // Each non-positive margin falls back to its own default. For example, a LeftMargin of
            // 0.5 gives 50, while a LeftMargin of 0 gives 150.
            if (input.Items.Count() > 0 && input.Items.First().Template != null)
            {
                Templates.Template template = input.Items.First().Template;

                // if any of the margins are 0, the paper at that corner won't render
                settings.Margins = new Margins(
                    template.LeftMargin > 0.0f ? (int)Math.Round(100.0 * template.LeftMargin) : 150, // left
                    template.RightMargin > 0.0f ? (int)Math.Round(100.0 * template.RightMargin) : 100, // right
                    template.TopMargin > 0.0f ? (int)Math.Round(100.0 * template.TopMargin) : 150, // top
                    template.BottomMargin > 0.0f ? (int)Math.Round(100.0 * template.BottomMargin) : 100); // bottom
            }
            else
            {
                settings.Margins = new Margins(150, 100, 150, 100); // left, right, top, bottom
            }

            PrintItem[] items = input.Items.ToArray();
            // With no items, no PrintPage handler is attached, so the document carries only its
            // settings.
            if (items.Length == 0) return doc;

            // The handler captures this index, so it keeps its value between PrintPage calls and
            // marks where the next page resumes.
            int index = 0;
            doc.PrintPage += delegate(object o, PrintPageEventArgs e)
            {
                Rectangle area = e.MarginBounds;
                // Only the first item drawn on each page is rendered and measured with the first
                // flag set.
                bool first = true;
                do
                {
                    PrintItem item = items[index];

                    if (items[index].Item.Footer != null)
                    {
                        bool lastItem = true;
                        // The next item's fit is tested against the area left below this item,
                        // with this item measured as not last.
                        if (index + 1 < items.Length)
                        {
                            int height = (int)Math.Ceiling(_renderer.DetermineHeight(
                                e.Graphics, item.Item, item.Template, first, false));

                            Rectangle thisArea = new Rectangle(
                                area.X, area.Y + height, area.Width, area.Height - height);

                            lastItem = !input.MultiplePerPage || index >= items.Length
                                || !NextItemFitsOnPage(e.Graphics, items, index+1, thisArea);
                        }

                        _renderer.Render(e.Graphics, area, item.Item, item.Template, first, lastItem);

                        // The height is measured again with the same lastItem flag that was passed
                        // to Render, so the area shrinks by the height of what was drawn.
                        int renderHeight = (int)Math.Ceiling(_renderer.DetermineHeight(
                            e.Graphics, item.Item, item.Template, first, lastItem));

                        area = new Rectangle(area.X, area.Y + renderHeight,
                            area.Width, area.Height - renderHeight);
                    }
                    else
                    {
                        _renderer.Render(e.Graphics, area, item.Item, item.Template, first, false);

                        int renderHeight = (int)Math.Ceiling(_renderer.DetermineHeight(
                            e.Graphics, item.Item, item.Template, first, false));

                        area = new Rectangle(area.X, area.Y + renderHeight,
                            area.Width, area.Height - renderHeight);
                    }

                    index++;
                    first = false;
                } while (input.MultiplePerPage && index < items.Length
                    && NextItemFitsOnPage(e.Graphics, items, index, area));

                // Another page is requested while items remain, and the next PrintPage call
                // resumes at index.
                e.HasMorePages = index < items.Length;
            };

            Action cb = input.PrintedCallback;
            if (cb != null)
            {
                doc.EndPrint += delegate(object o, PrintEventArgs e)
                {
                    // Preview runs also raise EndPrint, so this check limits the callback to real
                    // print runs.
                    if (doc.PrintController.IsPreview) return;
                    cb();
                };
            }

            return doc;
        }

        /// <summary>
        /// Measures the item at index as neither first nor last and compares that height with the
        /// remaining area. A height exactly equal to the area counts as fitting.
        /// </summary>
        private bool NextItemFitsOnPage(System.Drawing.Graphics g, PrintItem[] items, int index, Rectangle area)
        {
            float height = _renderer.DetermineHeight(g, items[index].Item, items[index].Template, false, false);
            return height <= area.Height;
        }
    }
}
