// M server stand-in: the calls of part 006 (web reference sites).
using System.Collections.Generic;
using System.Linq;

namespace Stubs
{
    internal static class Rpc006
    {
        /// <summary>The default site's base URL ("" when none is marked default).</summary>
        [Rpc("BEHWEB DEFSURL")]
        private static string DefaultSite(object[] args) =>
            MServer.Piece(MServer.Rows("websites").FirstOrDefault(r => MServer.Piece(r, 4) == "1"), 3);

        /// <summary>The reference sites: SITE NAME^IEN^BASE URL.</summary>
        [Rpc("BEHWEB GETSITES")]
        private static IEnumerable<string> Sites(object[] args) =>
            MServer.Rows("websites").Select(r => string.Join("^", r.Split('^').Take(3)));
    }
}
