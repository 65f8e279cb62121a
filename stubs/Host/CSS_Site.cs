// Stand-in for the host's CSS_Site type library: the site (facility) the session is signed in to.
using Stubs;

namespace CSS_Site
{
    public interface ICSS_Site
    {
        int Handle { get; }
        string FacilityID { get; }
        string AgencyCode { get; }
    }

    /// <summary>The signed-in site; facility id and agency code come from the server's sites.</summary>
    [System.Runtime.InteropServices.Guid("6D6EF2B0-7E87-5807-A800-1EDE9EE16968")] // distinct class ids for FindServiceByCLSID
    public class SiteClass : ICSS_Site
    {
        public int Handle { get; set; }
        public string FacilityID => MServer.Field("sites", Handle.ToString(), 3);
        public string AgencyCode => MServer.Field("sites", Handle.ToString(), 4);
    }
}

namespace CSS_Site.HOSPITAL_LOCN
{
    /// <summary>Placeholder so the using line of the type library's namespace compiles.</summary>
    public static class HospitalLocationNamespace { }
}
