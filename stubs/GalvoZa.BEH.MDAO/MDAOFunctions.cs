// Stand-in for the maker's data-access helper library GalvoZa.BEH.MDAO: the chooser kinds (which
// FileMan file each lists), the most-recently-used lookup kinds, and RPC calls whose reply comes
// back as collections of lines.
using System;
using System.Collections.Specialized;
using CIA_CSS;

namespace GalvoZa.BEH.MDAO
{
    public class CommonFormFunctions
    {
        public enum ChooserDataType { NONE, MON_COMM, USER, SubstanceName, SubstanceType }

        /// <summary>The FileMan file a chooser kind lists (its .01 shown, looked up by "B").</summary>
        public static string ChooserFile(ChooserDataType type)
        {
            switch (type)
            {
                case ChooserDataType.MON_COMM: return "COMMUNITY";
                case ChooserDataType.USER: return "NEW PERSON";
                case ChooserDataType.SubstanceName: return "SUBSTANCE NAME";
                case ChooserDataType.SubstanceType: return "SUBSTANCE TYPE";
                default: return null;
            }
        }
    }
}

namespace GalvoZa.BEH.MDAO.FORMS
{
    public class MRUFunctions
    {
        public enum MRULookupType { nativeFormatEntries }
    }

    public class MDAOFunctions
    {
        public enum ChooserDataType { NONE, MON_COMM, USER }

        /// <summary>
        /// Calls an RPC through the host session with the parameters in param split at delimiter,
        /// and returns its reply split into lines at crlf, as one collection.
        /// </summary>
        public StringCollection[] RPCGlobal(string rpcName, string param, string delimiter, string crlf)
        {
            object[] args = (param ?? "").Split(new[] { delimiter }, StringSplitOptions.None);
            string reply = new CSS_ServerClass().Session.CallRPCStr(rpcName, args);
            var lines = new StringCollection();
            lines.AddRange(reply.Split(new[] { crlf }, StringSplitOptions.None));
            return new[] { lines };
        }
    }
}
