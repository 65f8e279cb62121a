// Stand-in for the host's CSS_Patient type library: the patient context object of the session.
using Stubs;

namespace CSS_Patient
{
    public interface ICSS_Patient
    {
        int Handle { get; set; }
        string Name { get; }
        string HRN { get; }
        void Select();
    }

    public interface ICSS_PatientEvents
    {
        void Canceled();
        void Committed();
        string Pending(bool Silent);
    }

    /// <summary>The current patient; setting Handle takes that patient's name and HRN from the server.</summary>
    [System.Runtime.InteropServices.Guid("3C5B7282-AC62-53EA-8EC4-67B8A5BFE348")] // distinct class ids for FindServiceByCLSID
    public class PatientClass : ICSS_Patient
    {
        public int Handle { get; set; }
        public string Name => MServer.Field("patients", Handle.ToString(), 2);
        public string HRN => MServer.Field("patients", Handle.ToString(), 3);

        /// <summary>The host's patient picker is not here: the context patient stays as it is.</summary>
        public void Select() { }
    }
}

namespace CSS_Patient.PATIENTArray
{
    /// <summary>Placeholder so the using line of the type library's namespace compiles.</summary>
    public static class PatientArrayNamespace { }
}
