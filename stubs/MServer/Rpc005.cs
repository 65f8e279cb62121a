// M server stand-in: the calls of part 005 (chart review marks of a visit).
using System.Collections.Generic;
using System.Linq;

namespace Stubs
{
    internal static class Rpc005
    {
        private static string Action(string number) => MServer.Find("pamactions", number);

        /// <summary>The actions of the lists asked for ("PAM" = all): NUMBER^TEXT.</summary>
        [Rpc("BGOVUPD2 GETTYP")]
        private static IEnumerable<string> GetTypes(object[] args) =>
            MServer.Rows("pamactions").Where(r => MServer.Arg(args, 0).Contains(MServer.Piece(r, 3)))
                .Select(r => MServer.Piece(r, 1) + "^" + MServer.Piece(r, 2));

        /// <summary>
        /// For VISIT^DUZ^LISTS^DFN, each list's marks stored for the visit (its NEED REVIEW action
        /// when there are none) as LIST^IEN^ACTION TEXT^ACTIVE, ACTIVE 1 when the patient has an
        /// active entry on that list; -1 ends the reply.
        /// </summary>
        [Rpc("BGOVUPD2 REVIEW")]
        private static IEnumerable<string> Review(object[] args)
        {
            string param = MServer.Arg(args, 0), visit = MServer.Piece(param, 1), dfn = MServer.Piece(param, 4);
            foreach (char list in MServer.Piece(param, 3))
            {
                string l = list.ToString();
                string active = MServer.Rows("pamentries").Any(r => MServer.Piece(r, 1) == dfn && MServer.Piece(r, 2) == l && MServer.Piece(r, 4) == "1") ? "1" : "0";
                var marks = MServer.Rows("pammarks").Where(m => MServer.Piece(m, 2) == dfn && MServer.Piece(m, 3) == visit
                    && MServer.Piece(Action(MServer.Piece(m, 4)), 3) == l).ToList();
                foreach (string m in marks)
                    yield return l + "^" + MServer.Piece(m, 1) + "^" + MServer.Piece(Action(MServer.Piece(m, 4)), 2) + "^" + active;
                if (marks.Count == 0)
                    yield return l + "^0^" + MServer.Piece(MServer.Rows("pamactions").FirstOrDefault(r => MServer.Piece(r, 3) == l && MServer.Piece(r, 2).Contains("NEED")), 2) + "^" + active;
            }
            yield return "-1";
        }

        /// <summary>
        /// Stores ACTION^VFILEIEN^DFN^VISIT^FMDATE^PROVIDER^STATUS^IEN as the visit's mark of that
        /// action (replacing the entry VFILEIEN or the visit's earlier one); replies with its IEN.
        /// </summary>
        [Rpc("BGOVUPD SET")]
        private static string Set(object[] args)
        {
            string[] p = MServer.Arg(args, 0).Split('^');
            string action = p[0], ien = p.ElementAtOrDefault(1), dfn = p.ElementAtOrDefault(2), visit = p.ElementAtOrDefault(3) ?? "";
            string[] v = visit.Split(';');
            if (Action(action) == null || MServer.Piece(Action(action), 2).Contains("NEED")) return "-1^Invalid action: " + action;
            if (MServer.Find("patients", dfn) == null) return "-1^Invalid patient: " + dfn;
            if (v.Length < 2 || MServer.Find("locations", v[0]) == null || v[1] == "") return "-1^Invalid visit: " + visit;
            var rows = MServer.Rows("pammarks");
            string old = rows.FirstOrDefault(r => ien != "0" && MServer.Piece(r, 1) == ien)
                ?? rows.FirstOrDefault(r => MServer.Piece(r, 2) == dfn && MServer.Piece(r, 3) == visit && MServer.Piece(r, 4) == action);
            if (old != null) rows.Remove(old);
            string newIen = old != null ? MServer.Piece(old, 1) : (rows.Select(r => int.Parse(MServer.Piece(r, 1))).DefaultIfEmpty(0).Max() + 1).ToString();
            rows.Add(newIen + "^" + dfn + "^" + visit + "^" + action + "^" + p.ElementAtOrDefault(4) + "^" + p.ElementAtOrDefault(5));
            return newIen;
        }
    }
}
