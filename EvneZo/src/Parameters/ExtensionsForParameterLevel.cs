/*
 * Converts a ParameterLevel to a display label: CurrentUser gets "Current User", and every other
 * level passes its enum name as the fallback.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace EvneZo.Parameters
{
    public static class ExtensionsForParameterLevel
    {
        private static Dictionary<ParameterLevel, string> _label_map = new Dictionary<ParameterLevel, string>
		{
			{ ParameterLevel.CurrentUser, "Current User" }
		};

        public static string ToLabel(this ParameterLevel level)
        {
            return _label_map.GetOrDefault(level, level.ToString());
        }

    }
}
