// Stand-in for the host's CSS_Encounter type library: the current visit of the session.
using Stubs;

namespace CSS_Encounter
{
    public interface ICSS_Encounter
    {
        bool Prepared { get; }
        string VisitStr { get; }
        int Provider { get; }
        string ProviderName { get; }
        int Location { get; }
        string LocationName { get; }
    }

    public interface ICSS_EncounterEvents
    {
        void Canceled();
        void Committed();
        string Pending(bool Silent);
    }

    /// <summary>The current encounter: location;FM date;service category, and its provider.</summary>
    [System.Runtime.InteropServices.Guid("7EB7A0A7-A462-5085-B379-5CAC97296609")] // distinct class ids for FindServiceByCLSID
    public class EncounterClass : ICSS_Encounter
    {
        public int Location { get; set; }
        public string DateTime { get; set; } = "";
        public string Category { get; set; } = "A";
        public int Provider { get; set; }
        public bool Prepared => Location > 0 && DateTime != "";
        public string VisitStr => Prepared ? Location + ";" + DateTime + ";" + Category : "";
        public string ProviderName => MServer.Field("users", Provider.ToString(), 2);
        public string LocationName => MServer.Field("locations", Location.ToString(), 2);
    }
}
