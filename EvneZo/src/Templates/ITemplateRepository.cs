/*
 * Storage contract that lists template entries for a Target, loads the Template behind an entry,
 * saves it and marks entries inactive.
 */
using System.Collections.Generic;

namespace EvneZo.Templates
{
	public interface ITemplateRepository
	{
		IEnumerable<TemplateEntry> GetAll(Target target);
		Template Get(TemplateEntry entry);
		void Save(TemplateEntry entry, Template template);
		void MarkInactive(TemplateEntry entry);
	}

	/// <summary>
	/// The document kinds that GetAll takes as its filter argument.
	/// </summary>
	public enum Target
	{
		Prescription,
		ControlledPrescription,
		Controlled35Prescription,
		OrderForSignature,
		ControlledOrderForSignature,
		Controlled35OrderForSignature,
		Receipt,
		ControlledReceipt,
	}
}
