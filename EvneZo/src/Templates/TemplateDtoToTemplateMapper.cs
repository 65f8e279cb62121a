/*
 * Builds a Template from its DTO, copying page size and margins and turning each field DTO into a
 * FieldConfiguration, in input order.
 */
using EvneZo.Mapping;

namespace EvneZo.Templates
{
  public class TemplateDtoToTemplateMapper : IMapper<TemplateDto, Template>
  {
    public Template Map(TemplateDto input)
    {
      Template result = new Template();

      // Font goes through UpdateFont, so a non-empty font with a blank name or a size at or below
      // zero throws; an empty font is skipped.
      if (!input.Font.Equals(FontDto.Empty))
      {
        result.UpdateFont(input.Font.Name, input.Font.EmSize);
      }

      result.PageHeight = input.PageSize.Height;
      result.PageWidth = input.PageSize.Width;
      result.LeftMargin = input.PageMargins.Left;
      result.RightMargin = input.PageMargins.Right;
      result.TopMargin = input.PageMargins.Top;
      result.BottomMargin = input.PageMargins.Bottom;

      foreach (FieldConfigDto configuration in input.Fields)
      {
        FieldConfiguration item = new FieldConfiguration(configuration.Id) 
        {
          Label = configuration.Label,
          Line = configuration.Line,
          Column = configuration.Column
        };

        result.AddItemConfiguration(item);
      }

      return result;
    }
  }
}
