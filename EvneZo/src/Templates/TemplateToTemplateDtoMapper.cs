/*
 * Converts a template into a DTO by copying its font, page size and margins into nested DTOs. Each
 * template item is then appended, in order, to the DTO's existing Fields collection as a
 * FieldConfigDto carrying the item's id, label, line and column.
 */
namespace EvneZo.Templates
{
    using EvneZo.Mapping;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class TemplateToTemplateDtoMapper : IMapper<Template, TemplateDto>
    {
        public TemplateDto Map(Template input)
        {
            TemplateDto dto = new TemplateDto
            {
                Font = new FontDto { Name = input.FontFamily, EmSize = input.FontEmSize },
                PageSize = new PageSizeDto { Height = input.PageHeight, Width = input.PageWidth },
                PageMargins = new PageMarginsDto { Left = input.LeftMargin, Right = input.RightMargin, Top = input.TopMargin, Bottom = input.BottomMargin }
            };
            IEnumerable<FieldConfigDto> enumerable = from c in input.Items select new FieldConfigDto { Id = c.TemplateItemID, Label = c.Label, Line = c.Line, Column = c.Column };
            foreach (FieldConfigDto current in enumerable)
            {
                dto.Fields.Add(current);
            }
            return dto;
        }
    }
}
