/*
 * Translates a ParameterLevel into the short code that names its parameter entity, by lookup in a
 * fixed static map.
 */
namespace EvneZo.Parameters.VC
{
    using System.Collections.Generic;

    public static class ExtensionsForParameterLevel
    {
        public static string ToParameterEntity(this ParameterLevel level)
        {
            string result;
            // A level missing from the map yields null, which differs from the empty string stored
            // for All; for example Division gives "DIV" and an unlisted level gives null.
            return _level_map.TryGetValue(level, out result) ? result : null;
        }

        /// <summary>
        /// Static and readonly, so one shared table serves every call; it covers six levels, and
        /// any level added to the enum later is absent until listed here.
        /// </summary>
        private static readonly Dictionary<ParameterLevel, string> _level_map = new Dictionary<ParameterLevel, string>
                                                                                    {
                                                                                        {ParameterLevel.All, ""},
                                                                                        {ParameterLevel.System, "SYS"},
                                                                                        {ParameterLevel.Division, "DIV"},
                                                                                        {ParameterLevel.Location, "LOC"},
                                                                                        {ParameterLevel.Package, "PKG"},
                                                                                        {ParameterLevel.CurrentUser, "USR"}
                                                                                    };
    }
}
