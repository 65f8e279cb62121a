// Stand-in for the vendor's common library MSC.VC.Common (FENLEVEL.VC.Common is its older name):
// VCInit reaches the host session and its context objects and calls RPCs through it.
using System.Collections;
using CIA_CSS;

namespace MSC.VC.Common
{
    public static class VCInit
    {
        public static ICSS_Session VCSession() => CSS_Session.Current;
        public static CSS_Patient.ICSS_Patient VCPatient() => CSS_Session.Current.Patient;
        public static CSS_User.ICSS_User VCUser() => CSS_Session.Current.User;
        public static CSS_Encounter.ICSS_Encounter VCEncounter() => CSS_Session.Current.Encounter;

        public static string CallRPCStr(string RPCName, params object[] args) => VCSession().CallRPCStr(RPCName, args);

        public static int CallRPCInt(string RPCName, params object[] args) => int.TryParse(CallRPCStr(RPCName, args), out int n) ? n : 0;

        /// <summary>True when the reply is 1.</summary>
        public static bool CallRPCBool(string RPCName, params object[] args) => CallRPCStr(RPCName, args) == "1";

        /// <summary>Runs the call and hands its reply (or error) to the callback; returns the call's handle.</summary>
        public static int CallRPCAsync(string RPCName, ICSS_SessionEvents callback, params object[] args)
        {
            int handle = System.Threading.Interlocked.Increment(ref asyncHandle);
            try { callback.RPCCallback(handle, CallRPCStr(RPCName, args)); }
            catch (System.Exception ex) { callback.RPCCallbackError(handle, -1, ex.Message); }
            return handle;
        }
        private static int asyncHandle;

        public static void CallRPC(string RPCName, params object[] args) => CallRPCStr(RPCName, args);

        /// <summary>Fills list with the reply's lines.</summary>
        public static void CallRPCList(string RPCName, ArrayList list, params object[] args)
        {
            list.Clear();
            list.AddRange(Stubs.MServer.Call(RPCName, args) as ICollection);
        }

        /// <summary>The references are held by the one session; nothing to release.</summary>
        public static void ReleaseAll() { }
    }
}
