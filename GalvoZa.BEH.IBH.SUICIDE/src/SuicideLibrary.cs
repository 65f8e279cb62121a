/*
 * Groups the value types that carry a suicidal-act report through the module. One class instance
 * holds three lookup structs (methods, contributing factors and code sets) as public fields, and
 * two more struct types describe a row in the list of reports and the full set of form fields.
 * Nothing here loads, checks or saves data: callers read and write every public string or string
 * array directly. Because these are structs, assigning one to a variable copies it, so a change
 * made on the copy must be written back to the field to take effect.
 */
using System;

namespace GalvoZa.BEH.IBH.SUICIDE

{
    public class SuicideLibrary
    {
        private const string ModuleName = "GalvoZa.BEH.SUICIDE.SuicideLibrary";

        // Create the Instance of the Methods_Definition structure
        public Methods_Definition SuicideMethods = new Methods_Definition();
        // Create the Instance of the Contributing_Factors_Definition structure
        public Contributing_Factors_Definition SuicideContributingFactors = new Contributing_Factors_Definition();
        // Create the Instance of the MHSS_SUICIDE_CODESETS_Definition structure
        public MHSS_SUICIDE_CODESETS_Definition SuicideCodeSets = new MHSS_SUICIDE_CODESETS_Definition();


        // Define Suicide Recent Methods structure
        public struct Methods_Definition
        {
            /// <summary>
            /// These fields, like every string field below, are null when the struct is made with
            /// new or left at its default value, as SuicideMethods is, until a caller assigns them.
            /// </summary>
            public string Gunshot;
            public string Hanging;
            public string MotorVehicle;
            public string Jumping;
            public string StabbingLaceration;
            public string CarbonMonoxide;
            public string Overdose;
            public string Unknown;
            public string Other;
        }

        // Define Suicide Contributing Factors structure
        public struct Contributing_Factors_Definition
        {
            public string DeathOfFriendOrRelative;
            public string DivorceSeparationBreakupOfRelationship;
            public string FinancialStress;
            public string HistoryOfMentalIllness;
            public string HistoryOfPhysicalIllness;
            public string HistoryOfSubstanceAbuseDependence;
            public string Legal;
            public string OccupationalEducationalProblem;
            public string Other;
            public string SuicideOfFriendOrRelative;
            public string Unknown;
            public string VictimOfAbuseCurrent;
            public string VictimOfAbusePast;
        }

        // Define MHSS SUIDCIDE CODESETS structure
        public struct MHSS_SUICIDE_CODESETS_Definition
        {
            /// <summary>
            /// Each code set is held whole in one string, and this struct does nothing to split it
            /// into individual codes.
            /// </summary>
            public string RelationshipStatusCodes;
            public string EducationLevelCodes;
            public string EmploymentStatusCodes;
            public string ActCodes;
            public string ActLocationCodes;
            public string PreviousAttemptsCodes;
            public string LethalityCodes;
        }

        // Define SUICIDE LISTVIEW structure
        public struct SuicideListView_Record_Definition
        {
            public string IEN; // Index Entry NUmber for ^MHSS(131.8.  SUICIDE file
            /// <summary>
            /// PatientIEN holds the patient's identifier apart from the display name in Patient, so
            /// two rows with the same name still stay distinct.
            /// </summary>
            public string Patient;
            public string PatientIEN;
            /// <summary>
            /// Dates here and in the form struct are plain strings, so their format is whatever the
            /// filling code supplies, and these types do no parsing or validation.
            /// </summary>
            public string DateOfAct;
            public string Provider;
            public string DateCreated;
            public string Act;
        }

        // Define SUICIDE FILE DataFields structure
        public struct MHSS_SUICIDE_FORMS_DataFields_Definition
        {
            /// <summary>
            /// Used in the retrieval of data
            /// </summary>
            public string strSuicideFormIEN;

            /// <summary>
            /// Patient's name
            /// </summary>
            public string strPatientName;

            /// <summary>
            /// Date record was created
            /// </summary>
            public string strDateCreated;

            public string strCaseNumber;

            public string strLocalCaseNumber;

            /// <summary>
            /// Provider
            /// </summary>
            public string strProvider;

            /// <summary>
            /// EDP Status Code at Time of Act
            /// </summary>
            public string strEmployedCode;

            public string strDateOfAct;

            public string strActCommunity;

            /// <summary>
            /// Each Code field that has a matching IfOther field pairs a coded answer with free
            /// text, and nothing here checks that the text is set only when the code means other.
            /// </summary>
            public string strRelationshipStatusCode;

            public string strRelationIfOther;

            public string strEducationCode;

            public string strHighestGradeCompleted;

            public string strActCode;

            public string strPreviousAttemptsCode;

            public string strLocationOfActCode;

            public string strLocationIfOther;

            public string strLethalityCode;

            public string strDisposition;

            public string strDispositionIfOther;

            public string strSubstanceUse;

            /// <summary>
            /// Array fields start as null, not empty, so readers must check for null before
            /// iterating. The struct keeps no count or link between related arrays, so pairing a
            /// code with its text by index is up to the code that fills them.
            /// </summary>
            public string[] strMethodsCodes;

            public string[] strMethodOverdosedCodes;

            public string[] strMethodOverdosedText;

            public string[] strMethodOverdosedOtherText;

            public string strMethodIfOther;

            /// <summary>
            /// The same null default and lack of index pairing apply to the drugs-abused arrays.
            /// </summary>
            public string[] strDrugsAbusedCodes;

            public string[] strDrugsAbusedText;

            public string[] strDrugsAbusedOtherText;

            public string[] strContributingFactorsCodes;

            public string strContribFactorIfOther;

            /// <summary>
            /// The narrative is a single string with no length limit in this type.
            /// </summary>
            public string strNarrative;
        }
    }
}
