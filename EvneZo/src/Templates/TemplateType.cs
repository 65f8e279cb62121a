/*
 * Immutable pairing of a Target with its display name.
 */
using EvneZo.Mapping;

namespace EvneZo.Templates
{
	public class TemplateType
	{
		public Target Target { get; private set; }
		public string Name { get; private set; }
		public TemplateType(Target target, string name)
		{
			Target = target;
			Name = name;
		}
	}
}
