// M server stand-in: the calls of parts 007/008 (sign-on token of the document repository, option parameters).
using System;
using System.Collections.Generic;
using System.Linq;
using CIA_CSS;

namespace Stubs
{
    internal static class Rpc008
    {
        private static string Duz => CSS_Session.Current.User.Handle.ToString();

        /// <summary>A fresh token for the signed-in user, kept as TOKEN^DUZ; "" when nobody is signed in.</summary>
        [Rpc("XUS GET TOKEN")]
        private static string GetToken(object[] args)
        {
            if (MServer.Find("users", Duz) == null) return "";
            string token = "XUS" + Guid.NewGuid().ToString("N").ToUpper();
            MServer.Rows("tokens").Add(token + "^" + Duz);
            return token;
        }

        /// <summary>The user's value of the parameter ("" when none is stored).</summary>
        [Rpc("BGOUTL GETPARM")]
        private static string GetParameter(object[] args) =>
            string.Join("^", (MServer.Rows("optparams").FirstOrDefault(r => Owns(r, MServer.Arg(args, 0))) ?? "^^").Split('^').Skip(2));

        /// <summary>Stores NAME^VALUE as the user's value of the parameter.</summary>
        [Rpc("BGOUTL SETPARM")]
        private static string SetParameter(object[] args)
        {
            string arg = MServer.Arg(args, 0), name = MServer.Piece(arg, 1);
            if (name == "") return "-1^Invalid parameter";
            var rows = MServer.Rows("optparams");
            rows.RemoveAll(r => Owns(r, name));
            rows.Add(Duz + "^" + arg);
            return "";
        }

        private static bool Owns(string row, string name) => MServer.Piece(row, 1) == Duz && MServer.Piece(row, 2) == name;
    }
}
