/*
 * Turns a Target into a TemplateType carrying a fixed display label from a static table. Only the
 * eight targets listed have labels; any other Target makes the dictionary indexer throw
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using EvneZo.Mapping;

namespace EvneZo.Templates
{
	public class TargetToTemplateTypeMapper
		: IMapper<Target, TemplateType>
	{
		static readonly Dictionary<Target, string> _labels = new Dictionary<Target, string>
		{
      {	Target.Prescription, "Prescription (Non-C)" },
			{ Target.ControlledPrescription, "Prescription (CII)" },
      { Target.Controlled35Prescription, "Prescription (C35)" },
			{ Target.OrderForSignature, "Order For Signature (Non-C)" },
			{ Target.ControlledOrderForSignature, "Order For Signature (CII)" },
			{ Target.Controlled35OrderForSignature, "Order For Signature (C35)" },
			{ Target.Receipt, "Receipt (Non-C)" },
			{ Target.ControlledReceipt, "Receipt (CII)" },
		};

		#region IMapper implementation

		public TemplateType Map(Target input)
		{
			return new TemplateType(input, _labels[input]);
		}

		#endregion
	}
}
