/*
 * Describes a template's XML shape, with page size, margins, font and positioned fields,
 * serialized under the element names Template and Field.
 */
namespace EvneZo.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType("Template")]
    public class TemplateDto
    {
        #region Public Properties

        public PageSizeDto PageSize { get; set; }

        public PageMarginsDto PageMargins { get; set; }

        public FontDto Font { get; set; }

        public List<FieldConfigDto> Fields { get; set; }

        #endregion Public Properties

        public TemplateDto()
        {
            // Starts with an empty list so fields can be added without a null check.
            Fields = new List<FieldConfigDto>();
        }
    }

    [Serializable]
    public struct FontDto
    {
        #region Public Properties

        public string Name { get; set; }

        public float EmSize { get; set; }

        public static FontDto Empty
        {
            // A new default struct: null Name and an EmSize of 0.
            get { return new FontDto(); }
        }

        #endregion Public Properties
    }

    [Serializable]
    [XmlType("Field")]
    public class FieldConfigDto
    {
        #region Public Properties

        public string Id { get; set; }

        public string Label { get; set; }

        public int Line { get; set; }

        public int Column { get; set; }

        #endregion Public Properties
    }
}
