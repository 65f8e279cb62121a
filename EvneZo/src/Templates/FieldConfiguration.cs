/*
 * Holds a field's line, column and label for one template item, whose id is fixed by the
 * constructor. Copy gives a separate instance with the same four values, and Equals needs all four
 * to match.
 */
namespace EvneZo.Templates
{
	public class FieldConfiguration
	{
		public string TemplateItemID
		{
			get;
			private set;
		}

		public int Line
		{
			get;
			set;
		}

		public int Column
		{
			get;
			set;
		}

		public string Label
		{
			get;
			set;
		}

		public FieldConfiguration(string templateItemId)
		{
			TemplateItemID = templateItemId;
		}

		public FieldConfiguration Copy()
		{
			// The private setter means the id can only be carried over through the constructor, so
			// Copy passes it there and sets the rest.
			return new FieldConfiguration(TemplateItemID) { Line = Line, Column = Column, Label = Label };
		}

		#region Equality

		public override bool Equals(object obj)
		{
			return Equals(obj as FieldConfiguration);
		}

		public bool Equals(FieldConfiguration configuration)
		{
			if (configuration == null)
			{
				return false;
			}
			// Labels compare with string ==, so the match is case-sensitive and two null labels
			// count as equal.
			return configuration.TemplateItemID == TemplateItemID &&
				   configuration.Label == Label &&
				   configuration.Line == Line &&
				   configuration.Column == Column;
		}
		#endregion
	}
}
