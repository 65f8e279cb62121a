// M server stand-in: the calls of part 001 (designated providers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stubs
{
    internal static class Rpc001
    {
        [Rpc("BEHOPTPC GETCATS")]
        private static IEnumerable<string> GetCategories(object[] args) => MServer.Rows("pcpcategories");

        /// <summary>Persons IEN^NAME from the start text onward (direction 1), at most the count asked.</summary>
        [Rpc("BEHOUSCX NEWPERS")]
        private static IEnumerable<string> NewPerson(object[] args)
        {
            string start = MServer.Arg(args, 0).TrimEnd('~');
            int count = int.TryParse(MServer.Arg(args, 5), out var n) ? n : 44;
            return MServer.Rows("users").Select(r => MServer.Piece(r, 1) + "^" + MServer.Piece(r, 2))
                .Where(r => string.CompareOrdinal(MServer.Piece(r, 2), start) >= 0)
                .OrderBy(r => MServer.Piece(r, 2), StringComparer.Ordinal).Take(count);
        }

        /// <summary>Stores the category's designated provider for the patient: DFN^CATEGORY^PROVIDER.</summary>
        [Rpc("BEHOPTPC SETBDP")]
        private static string SetDesignatedProvider(object[] args)
        {
            string dfn = MServer.Arg(args, 0), category = MServer.Arg(args, 1), provider = MServer.Arg(args, 2);
            if (MServer.Find("patients", dfn) == null) return "-1^Invalid patient: " + dfn;
            if (MServer.Find("users", provider) == null) return "-1^Invalid provider: " + provider;
            if (category == "") return "-1^Invalid category";
            var rows = MServer.Rows("designatedproviders");
            rows.RemoveAll(r => MServer.Piece(r, 1) == dfn && MServer.Piece(r, 2) == category);
            rows.Add(dfn + "^" + category + "^" + provider);
            return "";
        }
    }
}
