/*
 * Describes a named template entry for a Target, with optional active and inactive times. Two
 * factories split entries into unsaved ones, which have no Id, and stored ones. Equality and
 * hashing look only at Id and Name.
 */
using System;

namespace EvneZo.Templates
{
	public class TemplateEntry
	{
		public bool IsNew
		{
			// CreateNew leaves Id null, so any entry made by it reports true here.
			get { return string.IsNullOrEmpty(Id); }
		}
		public string Id
		{
			get;
			private set;
		}

		public Target Target
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		public DateTime? ActiveOn
		{
			get;
			set;
		}
		 
		public DateTime? InactiveOn
		{
			get;
			set;
		}

		#region Create Methods
		public static TemplateEntry CreateNew(Target target, string name)
		{
			return new TemplateEntry()
			{
				Target = target,
				Name = name
			};
		}

		public static TemplateEntry CreateExisting(string id, Target target, string name)
		{
			return new TemplateEntry()
			{
				Id = id,
				Target = target,
				Name = name
			};
		}

		/// <summary>
		/// Being private, it forces callers through the two factories, which are the only places
		/// Id, Target and Name get set.
		/// </summary>
		private TemplateEntry()
		{
		}
		#endregion

		#region Equality

		public override bool Equals(object obj)
		{
			return Equals(obj as TemplateEntry);
		}

		public bool Equals(TemplateEntry entry)
		{
			if (entry == null)
			{
				return false;
			}
			// Target and the dates are ignored, so two new entries named "A" are equal because
			// both Ids are null.
			return entry.Id == Id &&
				   entry.Name == Name;
		}

		/// <summary>
		/// Made of Id and Name, as Equals is; a null or empty Id or Name adds nothing to the hash.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = 0;
			if (!string.IsNullOrEmpty(Id))
			{
				hashCode ^= Id.GetHashCode();
			}
			if (!string.IsNullOrEmpty(Name))
			{
				hashCode ^= Name.GetHashCode();
			}
			return hashCode;
		}
		#endregion
	}
}
