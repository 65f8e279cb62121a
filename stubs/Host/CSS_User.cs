// Stand-in for the host's CSS_User type library: the signed-in user of the session.
using System;
using System.Linq;
using Stubs;

namespace CSS_User
{
    public interface ICSS_User
    {
        int Handle { get; }
        string Name { get; }
        bool IsProvider { get; }
        bool HasKey(string key);
    }

    public interface ICSS_UserEvents
    {
        void Canceled();
        void Committed();
        string Pending(bool Silent);
    }

    /// <summary>The signed-in user; name, provider flag and keys come from the server's users.</summary>
    [System.Runtime.InteropServices.Guid("6C993FE1-E5F6-5375-994E-C645A1BD39B6")] // distinct class ids for FindServiceByCLSID
    public class UserClass : ICSS_User
    {
        public int Handle { get; set; }
        public string Name => MServer.Field("users", Handle.ToString(), 2);
        public bool IsProvider => MServer.Field("users", Handle.ToString(), 3) == "1";

        public bool HasKey(string key) =>
            MServer.Field("users", Handle.ToString(), 4).Split(',').Contains(key, StringComparer.OrdinalIgnoreCase);
    }
}

namespace CSS_User.USERArray
{
    /// <summary>Placeholder so the using line of the type library's namespace compiles.</summary>
    public static class UserArrayNamespace { }
}
