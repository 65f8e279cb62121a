/*
 * Keeps option values in one static cache, shared by every caller in the process, keyed by a
 * derived parameter name. Both getters look in the cache first. On a miss they fetch the value
 * with GETPARM, cache it and write it back with SETPARM. The setter updates the cache and then
 * writes to the server.
 */
using System;
using System.Collections.Generic;

namespace VELRIREN
{
    public class OptParams
    {
        private static Dictionary<string, string> OptCache = new Dictionary<string, string>();

        /// <summary>
        /// Get an option parameter from VistA.
        /// Requested parameters are cached for the active user.
        /// A result that isn't a string is converted with ToString().
        /// </summary>
        public static string get_Param(string key)
        {
            string s;
            // For example, the key "Show-All" becomes "BGO_ParamShow_All". This means "Show-All"
            // and "Show_All" share one entry.
            string param = "BGO_Param" + key.Replace('-', '_');
            if (!OptCache.TryGetValue(param, out s))
            {
                object o = RPCs.CallRPCStr("BGOUTL GETPARM", new object[] { param });
                s = o.GetType() != typeof(string) ? o.ToString() : (string)o;
                // Add cannot meet an existing key here, because the lookup just missed.
                OptCache.Add(param, s);
                // Set the value automatically so it's available for future processes.
                RPCs.CallRPCStr("BGOUTL SETPARM", new object[] { param + "^" + s });
            }
            return s;
        }

        /// <summary>
        /// Get an option parameter from VistA.
        /// Requested parameters are cached for the active user.
        /// If the parameter isn't specified, then the value is set to the given default string.
        /// </summary>
        public static string get_Param(string key, string dflt)
        {
            string s;
            string param = "BGO_Param" + key.Replace('-', '_');
            if (!OptCache.TryGetValue(param, out s))
            {
                object o = RPCs.CallRPCStr("BGOUTL GETPARM", new object[] { param });
                // A non-string or empty result falls back to dflt, whereas the one-argument
                // overload caches an empty string as it is. For example, with "" returned and dflt
                // "1", "1" is cached and sent back as "BGO_Param...^1".
                s = o.GetType() != typeof(string) || ((string)o).Length == 0 ? dflt : (string)o;
                OptCache.Add(param, s);
                // Set the value automatically so it's available for future processes.
                RPCs.CallRPCStr("BGOUTL SETPARM", new object[] { param + "^" + s });
            }
            return s;
        }

        /// <summary>
        /// Locally set an option parameter.
        /// </summary>
        public static void set_Param(string key, string value)
        {
            string cached;
            string param = "BGO_Param" + key.Replace('-', '_');
            if (!OptCache.TryGetValue(param, out cached))
                OptCache.Add(param, value);
            else
                OptCache[param] = value;
            // This runs on every call, even when the value is unchanged.
            RPCs.CallRPCStr("BGOUTL SETPARM", new object[] { param + "^" + value });
        }
    }
}
