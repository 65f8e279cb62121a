/*
 * Reads a template name from caret-separated text, using the second field: "x^Letter" gives
 * "Letter", while "x" or null gives an empty name. Serialize writes the name alone.
 */
using System;
using EvneZo.Serialization;

namespace EvneZo.Templates
{
  internal class DefaultTemplateEntryParameterSerializer : ISerializer<DefaultTemplateEntryParameter>
  {
    public DefaultTemplateEntryParameter Deserialize(string str)
    {
      str = str ?? string.Empty;
      var parts = str.Split('^');

      return new DefaultTemplateEntryParameter
      {
        TemplateName = parts.Length >= 2 ? parts[1] : string.Empty
      };
    }

    public string Serialize(DefaultTemplateEntryParameter t)
    {
      return t.TemplateName;
    }
  }
}
