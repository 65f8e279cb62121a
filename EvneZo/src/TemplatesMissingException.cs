/*
 * Exception carrying the XML nodes tied to missing templates, with no message passed to the base
 * Exception.
 */
namespace EvneZo
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class TemplatesMissingException : Exception
    {
        public IEnumerable<XmlNode> Nodes { get; private set; }

        public TemplatesMissingException(IEnumerable<XmlNode> nodes)
        {
            Nodes = nodes;
        }
    }
}
