/*
 * Serves a fixed in-memory list of sample fields. Each entry passes Field.CreateStandard three
 * strings that read as an ID, a display name and a sample value. GetAll looks the target up in a
 * map filled once by the static constructor, where both receipt targets point at the order fields,
 * and falls back to the order fields for any other target. With the map as built, every target
 * therefore gets the same list. The separate receipt array is empty and is reachable only through
 * Receipt_Fields.
 */
namespace EvneZo.Templates.Mock
{
    using System.Collections.Generic;

    public class FieldRepository : IFieldRepository
    {
        private const string MISSING_SAMPLE_VALUE = "?";

        /// <summary>
        /// Filled once by the static constructor; targets that are not keys fall back to the order
        /// fields in GetAll.
        /// </summary>
        private static readonly Dictionary<Target, IEnumerable<Field>> _map;
        /// <summary>
        /// A zero-length array that is never put in the map, so GetAll never returns it.
        /// </summary>
        private static readonly Field[] _receipt_fields = new Field[0];
        /// <summary>
        /// Sample order fields in listed order. The same array object is returned for every target,
        /// not a copy.
        /// </summary>
        private static readonly Field[] _order_fields = new[]
            {
                Field.CreateStandard("Allergies", "Allergies", "None"),
                Field.CreateStandard("BMI", "BMI", "BMI: 31.38 on 04/13/2011"),
                Field.CreateStandard("Chronic", "Chronic", "NO"),
                Field.CreateStandard("Date_Time", "Date/Time Transmitted", "12 Mar 2011"),
                Field.CreateStandard("DAW", "DAW", "No"),
                Field.CreateStandard("DaysSupply", "Days Supply", "12"),
                Field.CreateStandard("DrugName", "Drug Name", "IBUPROFEN 400MG TAB"),
                Field.CreateStandard("EnteredBy", "Entered By", "USER,DEMO"),
                Field.CreateStandard("Height", "Height", "HT: 57.00 in [144.78 cm] on 04/13/2011"),
                Field.CreateStandard("IndCode", "Ind Code", "250.00"),
                Field.CreateStandard("IndText", "Ind Text", "DIABETES"),
                Field.CreateStandard("InstitutionName", "Institution Name", "CVS"),
                Field.CreateStandard("InstitutionAddr1", "Institution Address", "123 HOSPITAL LANE"),
                Field.CreateStandard("InstitutionCity", "Institution City", "HOSPITALITY"),
                Field.CreateStandard("InstitutionState", "Institution State", "MA"),
                Field.CreateStandard("InstitutionZip", "Institution Zip", "00001"),
                Field.CreateStandard("InstitutionFax", "Institution Fax", "888-555-1928"),
                Field.CreateStandard("InstitutionPhone", "Institution Phone", "555-330-2020"),
                Field.CreateStandard("Instruct", "Instruct", "TAKE ONE DAILY"),
                Field.CreateStandard("IssueDate", "Issue Date", "24 Mar 2011"),
                Field.CreateStandard("RxRefNum", "Rx Ref#", "06122012"),
                Field.CreateStandard("NotesToPharmacist", "Notes to Pharmacist", "Take with water."),
                Field.CreateStandard("OrderID", "Order ID", "745"),
                Field.CreateStandard("OrderLocation", "Order Location", "DEMO CLINIC"),
                Field.CreateStandard("PatientDOB", "Patient DOB", "10 Aug 1982"),
                Field.CreateStandard("PatientGender", "Patient Gender", "Male"),
                Field.CreateStandard("PatientHRN", "Patient HRN", "1234"),
                Field.CreateStandard("PatientLastFour", "Patient Last 4", "XXX-XX-1234"),
                Field.CreateStandard("PatientName", "Patient Name", "JEURGENSEN, SVEN"),
                Field.CreateStandard("PatientPhone", "Patient Phone #", "888-555-6789"),
                Field.CreateStandard("PatientAddress1", "Patient Address 1", "10 Pinegrove Ave"),
                Field.CreateStandard("PatientAddress2", "Patient Address 2", "Suite 210"),
                Field.CreateStandard("PatientAddress3", "Patient Address 3", "Cube 123"),
                Field.CreateStandard("PatientCity", "Patient City", "Allentown"),
                Field.CreateStandard("PatientState", "Patient State", "PA"),
                Field.CreateStandard("PatientZipCode", "Patient Zip Code", "12345"),
                Field.CreateStandard("PharmacyName", "Pharmacy Name", "ABC PHARMACY"),
                Field.CreateStandard("PharmacyAddr1", "Pharmacy Address 1", "123 PHARMACY LANE"),
                Field.CreateStandard("PharmacyAddr2", "Pharmacy Address 2", "SUITE 100"),
                Field.CreateStandard("PharmacyCity", "Pharmacy City", "HOSPITALITY"),
                Field.CreateStandard("PharmacyState", "Pharmacy State", "MA"),
                Field.CreateStandard("PharmacyZip", "Pharmacy Zip", "00001"),
                Field.CreateStandard("PharmacyPhone", "Pharmacy Phone", "888-555-6789"),
                Field.CreateStandard("PharmSite", "Pharmacy Site", "Pharmacy One"),
                Field.CreateStandard("PrintDateTime", "Print Date/Time", "07:00 12 Mar 2011"),
                Field.CreateStandard("Provider", "Provider", "JOHANSON, LUFT"),
                Field.CreateStandard("ProviderDEA", "Provider DEA#", "XX123456789"),
                Field.CreateStandard("ProviderESig", "Provider Electronic Signature", "/ES/ JOHANSON, LUFT"),
                Field.CreateStandard("ProviderESigTitle", "Provider Title", "MD"),
                Field.CreateStandard("ProviderFax", "Provider Fax #", "888.555.1234"),
                Field.CreateStandard("ProviderNPI", "Provider NPI", "3392010021"),
                Field.CreateStandard("ProviderPhone", "Provider Phone #", "888.555.4321"),
                Field.CreateStandard("Quantity", "Quantity", "12 (twelve)"),
                Field.CreateStandard("DispensedUnits", "Dispensed Units", "ML"),
                Field.CreateStandard("Refills", "Refills", "2"),
                Field.CreateStandard("RxNorm", "Rx Norm", "321987"),
                Field.CreateStandard("TransmittedDrugName", "Transmitted Drug Name", "IBUPROFEN"),
                Field.CreateStandard("Weight", "Weight", "WT: 145.00 lb [65.83 kg] on 04/13/2011"),
                Field.CreateStandard("C2Msg", "C2Msg", "XXX"),
            };

        public IEnumerable<Field> GetAll(Target target)
        {
            // With the map as built, both branches yield the same order field array.
            if (_map.ContainsKey(target))
                return _map[target];

            return _order_fields;
        }

        /// <summary>
        /// Runs once before the type is first used. The static field initializers above run before
        /// this body, so _order_fields is already built when it is stored in the map.
        /// </summary>
        static FieldRepository()
        {
            _map = new Dictionary<Target, IEnumerable<Field>>();
            _map[Target.Receipt] = _order_fields;
            _map[Target.ControlledReceipt] = _order_fields;
        }

        /// <summary>
        /// Returns the shared empty array itself, not a copy.
        /// </summary>
        public static Field[] Receipt_Fields { get { return _receipt_fields; } }
    }
}
