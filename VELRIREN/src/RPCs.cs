/*
 * Static pass-throughs that forward a server procedure name and its arguments to VCInit, so
 * callers in this namespace share one entry point. Only CallRPCList does work of its own: it
 * creates the list that VCInit fills.
 */
using System.Collections;
using MSC.VC.Common;
using CIA_CSS;

namespace VELRIREN
{
	public class RPCs
	{
		// Calls the RPC and hands back its result lines in a new ArrayList.
		public static void CallRPCList(string RPCName, out ArrayList retList, params object[] args)
		{
			// A fresh list is made on every call, so retList never shares contents with an earlier
			// result.
			ArrayList al = new ArrayList();
			VCInit.CallRPCList(RPCName, al, args);
			retList = al;
		}

		public static int CallRPCInt(string RPCName, params object[] args)
		{
			return VCInit.CallRPCInt(RPCName, args);
		}

		public static string CallRPCStr(string RPCName, params object[] args)
		{
			return VCInit.CallRPCStr(RPCName, args);
		}
		/// <summary>
		/// Calls the RPC, and returns TRUE/FALSE values.
		/// </summary>
		/// <param name="RPCName">Name of the RPC to call that returns a bool value ( 1 | 0 )</param>
		/// <param name="args">Arguments to send to RPC</param>
		/// <returns>TRUE if RPC returns '1', FALSE if RPC returns '0'</returns>
		public static bool CallRPCBool(string RPCName, params object[] args)
		{
			return VCInit.CallRPCBool(RPCName, args);
		}

		/// <summary>
		/// Passes the callback through unchanged and returns whatever int VCInit yields.
		/// </summary>
		public static int CallRPCAsync(string RPCName, ICSS_SessionEvents callback, params object[] args)
		{
			return VCInit.CallRPCAsync(RPCName, callback, args);
		}

		// Use this when you don't care what the response is.
		public static void CallRPC(string RPCName, params object[] args)
		{
			VCInit.CallRPC(RPCName, args);
		}
	}
}
