// M server stand-in: the calls of part 002's editors (print templates, printer preferences): the
// hospital locations (BEHORXF1 HOSPLOC) and the user's divisions (CIANBRPC DIVGET).
using System;
using System.Collections.Generic;
using System.Linq;
using CIA_CSS;

namespace Stubs
{
    internal static class Rpc002Editors
    {
        // [locations]: IEN^NAME (base seed); [divisions]: IEN^NAME.

        /// <summary>
        /// start text, direction: locations IEN^NAME from the text onward (1) in name order, or
        /// before it (-1) nearest first; at most 44.
        /// </summary>
        [Rpc("BEHORXF1 HOSPLOC")]
        private static IEnumerable<string> HospitalLocations(object[] args)
        {
            string start = MServer.Arg(args, 0).ToUpper();
            bool back = MServer.Arg(args, 1) == "-1";
            var rows = MServer.Rows("locations").Select(r => MServer.Piece(r, 1) + "^" + MServer.Piece(r, 2))
                .Where(r => string.CompareOrdinal(MServer.Piece(r, 2).ToUpper(), start) is int c && (back ? c < 0 : c >= 0));
            return (back ? rows.OrderByDescending(r => MServer.Piece(r, 2).ToUpper(), StringComparer.Ordinal)
                         : rows.OrderBy(r => MServer.Piece(r, 2).ToUpper(), StringComparer.Ordinal)).Take(44).ToList();
        }

        /// <summary>The divisions: a count line, then IEN^NAME of each.</summary>
        [Rpc("CIANBRPC DIVGET")]
        private static IEnumerable<string> Divisions(object[] args)
        {
            var rows = MServer.Rows("divisions");
            return new[] { rows.Count.ToString() }.Concat(rows.Select(r => MServer.Piece(r, 1) + "^" + MServer.Piece(r, 2))).ToList();
        }
    }
}
