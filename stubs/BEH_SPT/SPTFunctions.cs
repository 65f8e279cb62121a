// Stand-in for the maker's sensitive-patient library BEH_SPT: whether a patient's record is marked
// sensitive, read through the FileMan data access from the PATIENT file.
using IHSCMDAOLib;

namespace BEH_SPT
{
    public class SPTFunctions
    {
        public bool PatientIsSensitive(ref IServer server, string patientIen)
        {
            IMFile file = (IMFile)server.CreateFileObject();
            file.File = "PATIENT";
            file.IEN = patientIen;
            file.set_Field("SENSITIVE", "SENSITIVE");
            bool sensitive = file.OpenFile() && file.RecordCount == 1 && file.get_Value("SENSITIVE") == "1";
            file.CloseFile();
            return sensitive;
        }
    }
}
