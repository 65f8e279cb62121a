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
    /// <remarks>Its own class id, so FindServiceByCLSID finds it (Mono gives an empty GUID to classes without one).</remarks>
    [System.Runtime.InteropServices.Guid("402F6CF0-FE1B-4232-89CD-B41B18E1B58A")]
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
