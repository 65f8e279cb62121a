/*
 * Maps a print Target to a two-letter code from a fixed table of eight targets; a target missing
 * from the table maps to an empty string rather than throwing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using EvneZo.Mapping;

namespace EvneZo.Templates.VC
{
    internal class TargetToAbbreviationStringMapper : IMapper<Target, string>
    {
        /// <summary>
        /// The table is static and shared by every instance; a Target added without an entry here
        /// maps to "".
        /// </summary>
        private static readonly Dictionary<Target, string> _instance_map = new Dictionary<Target, string>
        {
            { Target.Prescription, "PN" },
            { Target.ControlledPrescription, "PC" },
            { Target.Controlled35Prescription, "PF" },
            { Target.OrderForSignature, "ON" },
            { Target.ControlledOrderForSignature, "OC" },
            { Target.Controlled35OrderForSignature, "OF" },
            { Target.Receipt, "RN" },
            { Target.ControlledReceipt, "RC" },
        };

        public string Map(Target input)
        {
            string ret;
            if (!_instance_map.TryGetValue(input, out ret))
                return string.Empty;
            return ret;
        }
    }
}
