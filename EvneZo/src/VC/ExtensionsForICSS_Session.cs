/*
 * Calls a list RPC and splits its multiline reply into an array of lines; a null reply gives an
 * empty array.
 */
using System.Collections.Generic;
using System.Linq;
using CIA_CSS;

namespace EvneZo.VC
{
  public static class ExtensionsForICSS_Session
  {
    public static IList<string> CallRpcIList(this ICSS_Session session, string rpc, params object[] args)
    {
      string result = session.CallRPCList(rpc, args);

      if (result == null)
      {
        return new string[] { };
      }

      return result.ParseMultilineToEnumerable().ToArray();
    }
  }
}
