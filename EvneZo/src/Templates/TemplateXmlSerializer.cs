/*
 * Converts templates to and from XML by way of TemplateDto: the injected mappers translate between
 * the two forms, and one XmlSerializer built per instance handles the DTO text.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using EvneZo.Serialization;
using EvneZo.Mapping;
using EvneZo.Validation;


namespace EvneZo.Templates
{
  public class TemplateXmlSerializer : ISerializer<Template>
  {
    private IMapper<Template, TemplateDto> _t_to_dto_mapper;
    private IMapper<TemplateDto, Template> _dto_to_t_mapper;
    private XmlSerializer _dto_serializer = new XmlSerializer(typeof(TemplateDto));

    public Template Deserialize(string str)
    {
      // Null or empty text, or XML that yields no DTO, gives null rather than an exception.
      if (string.IsNullOrEmpty(str)) { return null; }

      // DTDs are prohibited and no resolver is set, so a document carrying a DOCTYPE throws
      // instead of loading outside content.
      XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
      TemplateDto dto = _dto_serializer.Deserialize(XmlReader.Create(new StringReader(str), settings)) as TemplateDto;

      if (dto == null) { return null; }

      return _dto_to_t_mapper.Map(dto);
    }

    public string Serialize(Template t)
    {
      TemplateDto dto = _t_to_dto_mapper.Map(t);
      StringWriter writer = new StringWriter();
      _dto_serializer.Serialize(writer, dto);
      return writer.GetStringBuilder().ToString();
    }

    public TemplateXmlSerializer(IMapper<Template, TemplateDto> template_to_dto_mapper,
      IMapper<TemplateDto, Template> dto_to_template_mapper)
    {
      _t_to_dto_mapper = template_to_dto_mapper;
      _dto_to_t_mapper = dto_to_template_mapper;
    }
  }
}
