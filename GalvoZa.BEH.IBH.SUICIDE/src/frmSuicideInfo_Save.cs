/*
 * Turns the suicide event form's controls into a record and writes that record to the MHSS SUICIDE
 * FORMS file over a server connection. LoadOutputRecord copies every control into
 * NEW_MHSS_SUICIDE_FORMS_RECORD, changing combo text into codes and checked boxes into ordered
 * code arrays, and for ADD it builds a case number with GenerateCaseNumber. UpdateRecord then
 * reads that record, opens its own connection, sets each top-level field and each nested multiple
 * entry, and commits everything with one Update. On EDIT it first calls DeleteMethods,
 * DeleteFactors and DeleteSubstances, each of which reads the old multiple entries through a
 * separate connection to the same record and stages their removal on UpdateRecord's file object,
 * so the one Update replaces them with the new ones, or changes nothing. strOp must be ADD or EDIT
 * and steers both phases. Failures are shown with Utility.ShowError and become a false or null return
 * rather than a thrown exception.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using MSC.VC.Common;

using GalvoZa.BEH.MDAO.FUNCTIONS;

using GalvoZa.BEH.MDAO.FORMS;

using IHSCMDAOLib;

namespace GalvoZa.BEH.IBH.SUICIDE
{
	public partial class frmSuicideInfo : Form
	{
		/// <summary>
		/// Builds a fresh NEW_MHSS_SUICIDE_FORMS_RECORD from the form controls, and UpdateRecord
		/// later reads it field by field. Any exception, such as an invalid strOp or a missing case
		/// number, is shown with Utility.ShowError and becomes a false return. Fields copied before
		/// the failure stay set on the new record.
		/// </summary>
		private bool LoadOutputRecord()
		{
			// Write index for whichever array is being filled, shared by the method, factor and
			// list-view blocks in turn.
			int i;
			// Holds the free text of rows marked Other, in row order. It is cleared before each
			// list view so the substance and overdose passes never mix.
			StringCollection scOtherSubstances = new StringCollection();
   
			try
			{
				// Clear out field structure
				NEW_MHSS_SUICIDE_FORMS_RECORD = new SuicideLibrary.MHSS_SUICIDE_FORMS_DataFields_Definition();
     
				// Set the status fields
				switch (strOp)
				{
					// ADD has no record yet, so the IEN stays null and a new case number is built
					// from the site, the date of act and the patient.
					case "ADD":
						NEW_MHSS_SUICIDE_FORMS_RECORD.strSuicideFormIEN = null;
       
						NEW_MHSS_SUICIDE_FORMS_RECORD.strCaseNumber = GenerateCaseNumber();

						// GenerateCaseNumber has already shown its own error when it returns null,
						// so a null or whitespace value here stops the load with a second message.
						if ( (NEW_MHSS_SUICIDE_FORMS_RECORD.strCaseNumber == null) || (NEW_MHSS_SUICIDE_FORMS_RECORD.strCaseNumber.Trim() == "") )
						{
							throw new Exception("Cannot continue due to case number not being generated");
						} // if... error, no case number

						break;
					// EDIT carries the IEN and case number over from MHSS_SUICIDE_FORMS_RECORD,
					// the record being edited. UpdateRecord later checks that case number against
					// the server copy.
					case "EDIT":
						NEW_MHSS_SUICIDE_FORMS_RECORD.strSuicideFormIEN = MHSS_SUICIDE_FORMS_RECORD.strSuicideFormIEN;
						NEW_MHSS_SUICIDE_FORMS_RECORD.strCaseNumber = MHSS_SUICIDE_FORMS_RECORD.strCaseNumber;
						break;
					default:
						// Any other strOp aborts before a single form field is copied.
						throw new Exception("strOp (" + strOp + ") is invalid");
				} // switch

				// Combo boxes are stored as codes, not display text. Utility.GetCode looks up the
				// shown text in the named code set.
				NEW_MHSS_SUICIDE_FORMS_RECORD.strActCode = Utility.GetCode(SuiLib.SuicideCodeSets.ActCodes, cboSelfDestructiveAct.Text);
				NEW_MHSS_SUICIDE_FORMS_RECORD.strActCommunity = cdsCommunity.Text;
				// Set from the text box whatever the checkboxes say; the Other factor branch below
				// assigns the same text again.
				NEW_MHSS_SUICIDE_FORMS_RECORD.strContribFactorIfOther = txtCFOther.Text;
				if (strOp == "ADD")
				{
					// The date created field
					NEW_MHSS_SUICIDE_FORMS_RECORD.strDateCreated = DateFunctions.DateToFMDateStr(DateTime.Today);
				}
				else
				{
					// Editing keeps the original creation date instead of stamping today.
					NEW_MHSS_SUICIDE_FORMS_RECORD.strDateCreated = MHSS_SUICIDE_FORMS_RECORD.strDateCreated;
				} // if... else the ADD operation
    
				// The same date of act also feeds the date part of the case number.
				NEW_MHSS_SUICIDE_FORMS_RECORD.strDateOfAct = DateFunctions.DateToFMDateStr(mdpDateOfAct.DateValue);

				NEW_MHSS_SUICIDE_FORMS_RECORD.strDisposition = cdsDisposition.Text;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strDispositionIfOther = txtDisposition2.Text;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strEducationCode = Utility.GetCode(SuiLib.SuicideCodeSets.EducationLevelCodes, cboEducation.Text);
				NEW_MHSS_SUICIDE_FORMS_RECORD.strEmployedCode = Utility.GetCode(SuiLib.SuicideCodeSets.EmploymentStatusCodes, cboEmploymentStatus.Text);
				NEW_MHSS_SUICIDE_FORMS_RECORD.strHighestGradeCompleted = txtEduOther.Text;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strLethalityCode = Utility.GetCode(SuiLib.SuicideCodeSets.LethalityCodes, cboLethality.Text);

				NEW_MHSS_SUICIDE_FORMS_RECORD.strLocalCaseNumber = txtCaseNumber.Text;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strLocationIfOther = txtActLocation.Text;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strLocationOfActCode = Utility.GetCode(SuiLib.SuicideCodeSets.ActLocationCodes, cboLocationOfAct.Text);
				NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodIfOther = txtMethodOther.Text;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strNarrative = txtNarrative.Text;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strPatientName = ePatient.Name;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strPreviousAttemptsCode = Utility.GetCode(SuiLib.SuicideCodeSets.PreviousAttemptsCodes, cboPreviousAttempts.Text);
				NEW_MHSS_SUICIDE_FORMS_RECORD.strProvider = cdsProvider.Text;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strRelationIfOther = null;
				NEW_MHSS_SUICIDE_FORMS_RECORD.strRelationshipStatusCode = Utility.GetCode(SuiLib.SuicideCodeSets.RelationshipStatusCodes, cboRelationshipStatus.Text);
				// The checks run in order, so when several boxes are ticked the last one wins:
				// Unknown beats Alcohol and drugs, which beats None. With none ticked the value
				// stays null and UpdateRecord writes no SubstanceUse.
				if (chkSANone.Checked)
				{
					NEW_MHSS_SUICIDE_FORMS_RECORD.strSubstanceUse = "1";
				}
				if (chkSAAlcoholAndDrugs.Checked)
				{
					NEW_MHSS_SUICIDE_FORMS_RECORD.strSubstanceUse = "2";
				}
				if (chkSAUnknown.Checked)
				{
					NEW_MHSS_SUICIDE_FORMS_RECORD.strSubstanceUse = "U";
				}
    
				// Transfer the methods
				int iMethodCount = GetMethodCount();
				// With no method ticked, strMethodsCodes stays null and UpdateRecord writes no
				// Method entries.
				if (iMethodCount > 0)
				{
					// Must reset i to 0 because it is used for the substance codes/text readers
					i = 0;

					// The array is sized by GetMethodCount and filled in the fixed checkbox order
					// below, not the order the user ticked. For example, Overdose and Gunshot
					// ticked give [Gunshot, Overdose] at slots 0 and 1.
					NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes = new string[iMethodCount];
					if (chkMethodCarbonMonoxide.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.CarbonMonoxide;
						i++;
					} // if... the carbon monoxide method was present
					if (chkMethodGunshot.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.Gunshot;
						i++;
					} // if... gunshot
					if (chkMethodHanging.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.Hanging;
						i++;
					} // if... hanging
					if (chkMethodJumping.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.Jumping;
						i++;
					} // if... jumping
					if (chkMethodMotorVehicle.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.MotorVehicle;
						i++;
					} // if... motor vehicle
					if (chkMethodOther.Checked)
					{
						// The Other method also copies its free text, which UpdateRecord writes as
						// MethodIfOther under the Other entry.
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.Other;
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodIfOther = txtMethodOther.Text;
						i++;
					} // if... other
					if (chkMethodOverdose.Checked)
					{
						// The drugs behind an overdose come from lvODUsing further down, and are
						// read only while this box stays ticked.
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.Overdose;
						i++;
					} // if... overdose
					if (chkMethodStabbing.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.StabbingLaceration;
						i++;
					} // if... stabbing
					if (chkMethodUnknown.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[i] = SuiLib.SuicideMethods.Unknown;
						i++;
					} // if... unknown
				} // if... count > 0

				// Transfer the contributing factors
				int iCFCount = GetCFCount();
				// With no factor ticked, strContributingFactorsCodes stays null and no
				// ContributingFactors entries are written.
				if (iCFCount > 0)
				{
					// Must reset i to 0 because it is used for the substance codes/text readers
					i = 0;
      
					// Filled in the fixed checkbox order. For example, Legal, Divorce and Unknown
					// ticked give [Divorce, Legal, Unknown].
					NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes = new string[iCFCount];
					if (chkCFDeathOfFriendOrRelative.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.DeathOfFriendOrRelative;
						i++;
					} // if... death of a friend or relative
					if (chkCFDivorce.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.DivorceSeparationBreakupOfRelationship;
						i++;
					} // if... divorce
					if (chkCFFinancial.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.FinancialStress;
						i++;
					} // if... financial
					if (chkCFLegal.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.Legal;
						i++;
					} // if... legal
					if (chkCFMental.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.HistoryOfMentalIllness;
						i++;
					} // if... mental
					if (chkCFOccEduProblem.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.OccupationalEducationalProblem;
						i++;
					} // if... occupational educational
					if (chkCFOther.Checked)
					{
						// Only the Other factor carries free text, which UpdateRecord writes as
						// ContributingFactorOther under that entry.
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.Other;
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContribFactorIfOther = txtCFOther.Text;
						i++;
					} // if... other
					if (chkCFPhysical.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.HistoryOfPhysicalIllness;
						i++;
					} // if... physical
					if (chkCFSubstanceAbuse.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.HistoryOfSubstanceAbuseDependence;
						i++;
					} // if... substance abuse
					if (chkCFSuicideFriendOrRelative.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.SuicideOfFriendOrRelative;
						i++;
					} // if... sucide of a friend or relative
					if (chkCFUnknown.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.Unknown;
						i++;
					} // if... unknown
					if (chkCFVictimCurrent.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.VictimOfAbuseCurrent;
						i++;
					} // if... victim of abuse current
					if (chkCFVictimPast.Checked)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[i] = SuiLib.SuicideContributingFactors.VictimOfAbusePast;
						i++;
					} // if... victim of abuse past
				} // if... count > 0

				// Transfer the substances
				scOtherSubstances.Clear();
				// Substance rows are copied only while Alcohol and drugs is ticked and the list
				// has rows. Otherwise the three DrugsAbused arrays stay null.
				if ( (chkSAAlcoholAndDrugs.Checked) && (lvSASubstances.Items.Count > 0) )
				{
					NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes = new string[lvSASubstances.Items.Count];
					NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText = new string[lvSASubstances.Items.Count];
					for (i = 0; i <= (lvSASubstances.Items.Count - 1); i++)
					{
						// Each row gives its code in sub-item 1 and its display text in sub-item
						// 2. Rows whose text starts with Other also give free text in sub-item 5.
						NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes[i] = lvSASubstances.Items[i].SubItems[1].Text;
						NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[i] = lvSASubstances.Items[i].SubItems[2].Text;
       
						// The length test runs first so Substring(0, 5) cannot throw on short
						// text. The match ignores case, so "Other: tea" and "OTHER" match but
						// "Oth" does not.
						if ( (NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[i].Length >= 5) && (NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[i].Substring(0, 5).ToUpper() == "OTHER") )
						{
							// Free texts are collected in row order, so the k-th Other row's text
							// lands in slot k-1 of the OtherText array. UpdateRecord relies on
							// that order when it walks the array with iSubstance.
							scOtherSubstances.Add(lvSASubstances.Items[i].SubItems[5].Text);
						} // if.. we have to add the other substances
					} // for... i...

					// Check to see if we have any other substances to store
					if (scOtherSubstances.Count > 0)
					{
						// When no row is marked Other, strDrugsAbusedOtherText stays null.
						NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedOtherText = new string[scOtherSubstances.Count];
						for (int j = 0; j <= (scOtherSubstances.Count - 1); j++)
						{
							NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedOtherText[j] = scOtherSubstances[j];
						} // for... j...
					} // if... there were some other substance records
				} // if... alcohol and drugs checked && items in list box

				// Transfer the overdosed methods
				scOtherSubstances.Clear();
				// Overdose drugs follow the same pattern as the substances, taken from lvODUsing
				// only when the Overdose method is ticked.
				if ( (chkMethodOverdose.Checked) && (lvODUsing.Items.Count > 0) )
				{
					NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes = new string[lvODUsing.Items.Count];
					NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText = new string[lvODUsing.Items.Count];
					for (i = 0; i <= (lvODUsing.Items.Count - 1); i++)
					{
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes[i] = lvODUsing.Items[i].SubItems[1].Text;
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[i] = lvODUsing.Items[i].SubItems[2].Text;
       
						// The prefix test is the same as the one for substances, so short or
						// non-Other texts are stored by name.
						if ( (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[i].Length >= 5) && (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[i].Substring(0, 5).ToUpper() == "OTHER") )
						{
							scOtherSubstances.Add(lvODUsing.Items[i].SubItems[5].Text);
						} // if.. we have to add the other substances
					} // for... i...

					// Check to see if we have any other substances to store
					if (scOtherSubstances.Count > 0)
					{
						// When no overdose row is marked Other, strMethodOverdosedOtherText stays
						// null.
						NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedOtherText = new string[scOtherSubstances.Count];
						for (int j = 0; j <= (scOtherSubstances.Count - 1); j++)
						{
							NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedOtherText[j] = scOtherSubstances[j];
						} // for... j...
					} // if... there were some other substance records
				} // if... overdose checked && items in list box

				// True means only that the record object is filled; nothing has been written to
				// the server yet.
				return true;
			} 
			catch (Exception e)
			{
				Utility.ShowError(e.Message);
				return false;
			} // try... catch
		}

		/// <summary>
		/// Joins the facility ID, the date of act and the zero-padded patient handle. For example,
		/// facility "123", an act on 03/14/2020 and handle 4567 give "123" + "03142020" +
		/// "0000004567" = "123031420200000004567". Any failed step shows an error and returns null.
		/// </summary>
		private string GenerateCaseNumber()
		{
			// Set up the local variables used
			string strFacilityID;       // The IEN of the facility (Location)
			string strActDate;          // The 8 character value     MMDDYYYY of the date of the act
			string strPatientIEN;       // The 10 character zero padded value    The IEN of the patient
			string strReturn = null;    // The returned generated case number


			try
			{
				// Get the facility id
				strFacilityID = eSite.FacilityID;

				// sanity check
				if ( (strFacilityID == null) || (strFacilityID.Trim() == "") )
				{
					// A blank facility ID stops generation, since it leads the case number.
					throw new Exception("Case number generation failed because the location ID in the site context was not set");
				} // if... no facility ID


				// Get the act date string
				strActDate = FormatDateMMDDYYYY(mdpDateOfAct.DateValue, false);

				// Sanity check
				if ( (strActDate == null) || (strActDate.Trim() == "") )
				{
					// An empty date string stops generation, so no case number is ever built
					// without its date part.
					throw new Exception("Case number generation failed because the MMDDYYYY date format function failed");
				} // if... the date string is not set


				// Zero pad the patient IEN
				strPatientIEN = Utility.PadStringLeft(ePatient.Handle.ToString().Trim(), 10, "0");

				// Sanity check
				if ( (strPatientIEN == null) || (strPatientIEN.Trim() == "") )
				{
					// A blank padded handle stops generation before the parts are joined.
					throw new Exception("Case number generation failed because the patient IEN is invalid");
				} // if... dirty patient ien


				// Concatenate the facility Id, the act date, and the patient IEN together to create the case number
				strReturn = strFacilityID + strActDate + strPatientIEN;

				return strReturn;
			} 
			catch (Exception e)
			{
				// Clean up the error string.  This is used instead of a call to HandleError
				// because the record is considered not saved.  In this case there is no need
				// to make that call.
				Utility.ShowError(e.Message);
				// Null is the failure signal that both LoadOutputRecord and UpdateRecord test for.
				return null;
			} // try... catch
		}

		/// <summary>
		/// Writes NEW_MHSS_SUICIDE_FORMS_RECORD to the server, so LoadOutputRecord must have filled
		/// it first. All field and multiple-entry values, and on EDIT the removal of the old
		/// entries, are staged on one file object and committed by a single Update at the end.
		/// Errors show a message and return false, and the finally block releases both COM
		/// objects on every path.
		/// </summary>
		private bool UpdateRecord()
		{
			string strError = null;
			// Stands in for the CRLF sequences in the narrative when the Description field is stored.
			string strLineSeparator = Utility.ChrString(30);
			string strMainIEN = null;
   
			string strCaseNumber = null;
			string strMultIENS = null;
   
			// These variables are used for the nested multiple IENS
			int i = 1;
			// Running placeholder number for nested overdose entries under an Overdose method.
			int iMethod = -1;
			// Starts at -1 so the first increment reads slot 0 of the matching OtherText array.
			int iSubstance = -1;
			string iNestedMethodOverdoseIENS = null;

			// This connection is separate from the ones the Delete helpers open.
			IServer objGARRALINServer = new ServerClass();
			IMFile objIFile = null;


			try
			{
				if (!(objGARRALINServer.Connect()))
				{
					throw new Exception("Unable to connect to the server: " + objGARRALINServer.LastError);
				} // if... error connecting

				// Fields must be defined by Define_MHSS_SUICIDE_FORM_FIELDS before OpenFile, or
				// the method stops.
				objIFile = (MFile) objGARRALINServer.CreateFileObject();
				objIFile.File = "MHSS SUICIDE FORMS";
				objIFile.Max = 1;


				// Set up the field structure
				if (!(Define_MHSS_SUICIDE_FORM_FIELDS(ref objIFile)))
				{
					throw new Exception("Error defining file structure, unable to continue");
				} // if... error creating field structre


				if(strOp == "EDIT")
				{
					// On EDIT the IEN is set before OpenFile so the open targets that record. ADD
					// opens without one.
					objIFile.IEN = IEN;
				}
				
				if (!(objIFile.OpenFile()))
				{
					strError = objIFile.LastError;
					throw new Exception("Error opening the MHSS SUICIDE FORMS file: " + strError); 
				} // if... error adding
     
				// At this point we only need one record, the new one we are adding
				if (strOp == "EDIT")
				{
					// Exactly one record must come back. Zero or several abort before anything is
					// changed.
					if ( (objIFile.RecordCount > 1) || (objIFile.RecordCount <= 0) )
					{
						throw new Exception("On opening MHSS SUICIDE FORMS file for edit, " + objIFile.RecordCount.ToString() + " records were returned for IEN " + IEN);
					} 	// if.. not enough or too many records

					// Positions on the single record before Edit is called.
					objIFile.MoveFirst();
				} // if.. in edit mode

				switch (strOp)
				{
					// ADD uses "+1" as the main record's address, and every nested entry below is
					// addressed under it. The case number is computed again from the current
					// controls rather than taken from NEW_MHSS_SUICIDE_FORMS_RECORD.
					case "ADD":
						// Add the new record and get it to save
						objIFile.AddNew();

						// +1 is used to indicate that a new record will be created
						strMainIEN = "+1";

						// Generate the new case number
						strCaseNumber = GenerateCaseNumber();
						break;
					// The Convert.ToInt32 call below throws a FormatException for a non-numeric
					// IEN. The catch turns that into a false return before any field is written.
					case "EDIT":
						objIFile.Edit();

						// For EDIT, the main ien is equal to the IEN parameter
						strMainIEN = IEN;

						// To be sure, convert it into an integer in order to strip out spaces and such
						// Because we are never going to use it, we just throw it away, we just want to sanity check it.
						Convert.ToInt32(strMainIEN);
      
						// Verify that the retrieved case number matches the case number originally read from the object
						// currently being edited.  This step is crucial as a final step to avoid overwriting
						// the wrong record
						strCaseNumber = objIFile.get_Value("CaseNumber", null);
						// The case number stored on the server must equal the one in
						// MHSS_SUICIDE_FORMS_RECORD. A mismatch aborts before any value is set.
						if (strCaseNumber != MHSS_SUICIDE_FORMS_RECORD.strCaseNumber)
						{
							throw new Exception("The case number returned does not match the case number from the original document");
						} // if... case number problem
						break;
					default:
						throw new Exception("Operation '" + strOp + "' is invalid");
				} // switch


				// Sanity check
				if ( (strCaseNumber == null) || (strCaseNumber == "") )
				{
					// This covers an ADD whose regenerated case number came back null.
					throw new Exception("Case number is missing");
				} // if... no case number


				// Patient
				if (strOp == "ADD")
				{
					// Patient and DateCreated are written only on ADD, so an edit never changes
					// them.
					objIFile.set_Value("Patient", null, ePatient.Handle.ToString().Trim());
				
					objIFile.set_Value("DateCreated", null, DateFunctions.DateToFMDateStr(DateTime.Today));
				} // if.. add


				// Case number
				if (strCaseNumber != null)
				{
					objIFile.set_Value("CaseNumber", null, strCaseNumber);
				} // if... not null

				// Local case number
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strLocalCaseNumber != null)
				{
					objIFile.set_Value("LocalCaseNumber", null, GetFieldValue(NEW_MHSS_SUICIDE_FORMS_RECORD.strLocalCaseNumber));
				} // if... there is a local case number

				// Provider
				objIFile.set_Value("Provider", null, GetFieldValue(FormIENs.ProviderIEN));

				// Employed
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strEmployedCode != null)
				{
					// Optional codes are set only when non-null. A null from GetCode simply leaves
					// that field unset.
					objIFile.set_Value("Employed", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strEmployedCode);
 				} // if... best known employment status is available

				// DateOfAct
				objIFile.set_Value("DateOfAct", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strDateOfAct);
		
				// ActCommunity
				if (FormIENs.CommunityIEN != null)
				{
					// Community, Provider and Disposition use IENs from FormIENs, not the display
					// text saved in the record.
					objIFile.set_Value("ActCommunity", null, GetFieldValue(FormIENs.CommunityIEN));
				} // if... the community IEN is available

				// RelationshipStatus
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strRelationshipStatusCode != null)
				{
					objIFile.set_Value("RelationshipStatus", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strRelationshipStatusCode);
				} // if... the relationship code is available

				// RelationIfOther
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strRelationIfOther != null)
				{
					objIFile.set_Value("RelationIfOther", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strRelationIfOther);
				} // if... we have a relation

				// Education
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strEducationCode != null)
				{
					objIFile.set_Value("Education", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strEducationCode);
				} // if... education code is available

				// HighestGradeCompleted
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strHighestGradeCompleted != null)
				{ 
					objIFile.set_Value("HighestGradeCompleted", null, GetFieldValue(NEW_MHSS_SUICIDE_FORMS_RECORD.strHighestGradeCompleted));
				} // if... education other is available

				// Act
				if ( NEW_MHSS_SUICIDE_FORMS_RECORD.strActCode != null )
				{
					objIFile.set_Value("Act", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strActCode);
				} // if... the act code is available

				// PreviousAttempts
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strPreviousAttemptsCode != null)
				{
					objIFile.set_Value("PreviousAttempts", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strPreviousAttemptsCode);
				} // if... the previous attempt field is valid

				// LocationOfAct
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strLocationOfActCode != null)
				{
					objIFile.set_Value("LocationOfAct", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strLocationOfActCode);
				} // if... there is a known location of act code

				// Lethality
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strLethalityCode != null)
				{
					objIFile.set_Value("Lethality", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strLethalityCode);
				} // if... a lethality code is known

				// Disposition
				if (FormIENs.DispositionIEN != null)
				{
					objIFile.set_Value("Disposition", null, GetFieldValue(FormIENs.DispositionIEN));
				} // if... the disposition IEN is available

				// DispositionIfOther
				if (txtDisposition2.Text != null  && txtDisposition2.Text != "") 
				{
					// DispositionIfOther and ActLocationOther are read straight from their text
					// boxes. Empty text writes nothing.
					objIFile.set_Value("DispositionIfOther", null, GetFieldValue(txtDisposition2.Text));
				} // if... custom disposition text

				// SubstanceUse
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strSubstanceUse != null)
				{
					objIFile.set_Value("SubstanceUse", null, NEW_MHSS_SUICIDE_FORMS_RECORD.strSubstanceUse);
				} // if... substance use choices is available

				// ActLocationOther
				if (txtActLocation.Text != null && txtActLocation.Text != "")
				{
					objIFile.set_Value("ActLocationOther", null, GetFieldValue(txtActLocation.Text));
				} // if... there is other location information

				// Description
				if (NEW_MHSS_SUICIDE_FORMS_RECORD.strNarrative != null && NEW_MHSS_SUICIDE_FORMS_RECORD.strNarrative != "")
				{
					// Unlike the other top-level fields, Description is addressed with strMainIEN
					// instead of null.
					string strDecodedNarrative = NEW_MHSS_SUICIDE_FORMS_RECORD.strNarrative.Replace(CRLF, strLineSeparator);
					objIFile.set_Value("Description", strMainIEN, strDecodedNarrative);
				} // if... there is narrative to store


				// Reset the overall index to 1
				i = 1;

				// Delete all of the methods if in edit mode
				if (strOp == "EDIT")
				{
					// DeleteMethods stages the removal of the old methods on objIFile, so the final
					// Update commits it together with the new entries staged here.
					if (!(DeleteMethods(strMainIEN, objIFile)))
					{
						return false;
					} // if... error deleting the methods
				} // if... in edit mode
  
				// METHODS
				if ( (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes != null) && (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes.GetUpperBound(0) >= 0) )
				{
					// Because of how its nested, we will need these values multiple times
					for(int m = 0; m <= NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes.GetUpperBound(0); m++)
					{
						// First time called, 2 will the first value received by the caller
						i++;
						// Each entry gets its own "+n" placeholder, with i starting at 2. For
						// example, ADD with [Gunshot, Overdose with 2 drugs, Other] gives "+1,+2",
						// then "+1,+3", then nested "+1,+3,+4" and "+1,+3,+5", then "+1,+6".
						strMultIENS = strMainIEN + ",+" + i.ToString().Trim();
						objIFile.set_Value("Method", strMultIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[m]);

						// Store any nested values
						if (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[m] == SuiLib.SuicideMethods.Overdose)
						{
							// Nested numbers continue from the method's own number. Setting i =
							// iMethod afterwards makes the next method or factor continue past
							// them, so no placeholder repeats within one save.
							iMethod = i;
							// strMethodOverdosedCodes is filled by LoadOutputRecord only when
							// Overdose is ticked and lvODUsing has rows.
							for (int j = 0; j <= (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes.GetUpperBound(0)); j++)
							{
								iMethod++;
								iNestedMethodOverdoseIENS = strMultIENS + ",+" + iMethod.ToString().Trim();
       
								// First the codes:
								objIFile.set_Value("MethodOverdosed", iNestedMethodOverdoseIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes[j]);

								// Is there something in the other text, or is this actually a name
								if ( (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[j].Length >= 5) && (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[j].Substring(0, 5).ToUpper() == "OTHER") )
								{
									// iSubstance moves only on Other rows, walking
									// strMethodOverdosedOtherText in the order LoadOutputRecord
									// collected it.
									iSubstance++;
									objIFile.set_Value("MethodOverdosedText", iNestedMethodOverdoseIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedOtherText[iSubstance]);
								}
								else
								{
									// Rows not marked Other store their display text as the drug
									// name.
									objIFile.set_Value("MethodOverdosedText", iNestedMethodOverdoseIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[j]);
								} // if... else we have to write out the drug name
							} // for... j
   						
							// More housekeeping
							i = iMethod;
						} // if... overdose

						// Other code?
						if (NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[m] == SuiLib.SuicideMethods.Other)
						{
							// The method's free text is stored under the Other method entry's own
							// address.
							objIFile.set_Value("MethodIfOther", strMultIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strMethodIfOther);
						} // if.. the method is other
					} // for... m
				} // if... we have array entries


				// Delete all of the contributing factors if in edit mode
				// Because of how the MM customized the OBJ, they will just be appended to the ones that are already there.
				// They aren't cleaning out all of the previously (prior to the update) factors.
				if (strOp == "EDIT")
				{
					// Old factors are cleared the same way as methods, staged by DeleteFactors.
					if (!(DeleteFactors(strMainIEN, objIFile)))
					{
						return false;
					} // if... error deleting the factors
				} // if... in edit mode
  
				// CONTRIBUTING FACTORS
				if ( (NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes != null) && (NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes.GetUpperBound(0) >= 0) )
				{
					// Because of how its nested, we will need these values multiple times
					for(int m = 0; m <= (NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes.GetUpperBound(0)); m++)
					{
						i++;
						// Factor placeholders continue from the last method number. In the example
						// above, the first factor would be "+1,+7".
						strMultIENS = strMainIEN + ",+" + i.ToString().Trim();
						objIFile.set_Value("ContributingFactors", strMultIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[m]);

						// Store any nested values
						if (NEW_MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[m] == SuiLib.SuicideContributingFactors.Other)
						{
							// The free text is stored only under the Other factor entry.
							objIFile.set_Value("ContributingFactorOther", strMultIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strContribFactorIfOther);
						} // if.. the factor is other
					} // for... m
				} // if... we have array entries


				// Reset the other substance index
				iSubstance = -1;

				// Delete all of the substances if in edit mode
				if (strOp == "EDIT")
				{
					// DeleteSubstances is called only on EDIT, with the same main IEN and file
					// object as the other delete helpers.
					if (!(DeleteSubstances(strMainIEN, objIFile)))
					{
						return false;
					} // if... error deleting the substances
				} // if... in edit mode
  
				// SUBSTANCES USED
				if ( (chkSAAlcoholAndDrugs.Checked) && (lvSASubstances.Items.Count > 0) && ( (NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes != null) && (NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes.GetUpperBound(0) >= 0) ) )
				{
					// Because of how its nested, we will need these values multiple times
					for(int n = 0; n <= (NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes.GetUpperBound(0)); n++)
					{
						// Substance placeholders continue after the factors, sharing the same i.
						i++;
						strMultIENS = strMainIEN + ",+" + i.ToString().Trim();

						// First the codes:
						objIFile.set_Value("DrugsAbused", strMultIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes[n]);

						// Is there something in the other text, or is this actually a name
						if ( (NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[n].Length >= 5) && (NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[n].Substring(0, 5).ToUpper() == "OTHER") )
						{
							iSubstance++;
							// iSubstance was reset to -1 after the methods, so substance Other
							// text starts at slot 0 of strDrugsAbusedOtherText.
							objIFile.set_Value("DrugsAbusedText", strMultIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedOtherText[iSubstance]);
						}
						else
						{
							objIFile.set_Value("DrugsAbusedText", strMultIENS, NEW_MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[n]);
						} // if... else we have to write out the drug name
					} // for... n
				} // if... we have array entries

				// This single Update commits every value staged above.
				objIFile.Update();
				strError = objIFile.LastError;
				// A non-empty LastError after Update is shown in a message box, and false tells the
				// caller that nothing was saved.
				if (strError != "")
				{
					MessageBox.Show(this, "Error adding the Substance Used nodes: " + strError);
					return false;
				} // if... error updating
     
				return true;
			} 
			catch (Exception e)
			{
				// Clean up the error string.  This is used instead of a call to HandleError
				// because the record is considered not saved.  In this case there is no need
				// to make that call.
				Utility.ShowError(e.Message);
				// False tells the caller the record was not saved.
				return false;
			} 
			finally
			{
				// Be sure to reset the server
				if (objIFile != null)
				{
					// COM objects are released explicitly on every path rather than left to
					// garbage collection.
					if (System.Runtime.InteropServices.Marshal.IsComObject(objIFile)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objIFile);
					objIFile = null;
				} // if... server object not null

				if (objGARRALINServer != null)
				{
					if (System.Runtime.InteropServices.Marshal.IsComObject(objGARRALINServer)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objGARRALINServer);
					objGARRALINServer = null;
				} // if... server object not null
			} // try... catch... finally
		}

		/// <summary>
		/// Reads every Method entry of record strIEN through its own connection and stages its
		/// removal on objUpdateFile, which the caller's Update commits. Returns true when there is
		/// nothing to delete, and false with a shown error on any failure.
		/// </summary>
		private bool DeleteMethods(string strIEN, IMFile objUpdateFile)
		{
			IServer objGARRALINServer = new ServerClass();
			IMFile objIFile = null;
			string strError = null;
			string strNodeIENS = null;
			int iMethodCount = -1;

			try
			{
				if (!(objGARRALINServer.Connect()))
				{
					throw new Exception("Unable to connect to the server: " + objGARRALINServer.LastError);
				} // if... error connecting

				objIFile = (MFile) objGARRALINServer.CreateFileObject();
				objIFile.File = "MHSS SUICIDE FORMS";


				// Set up the field structure
				if (!(Define_MHSS_SUICIDE_FORM_FIELDS(ref objIFile)))
				{
					throw new Exception("Error defining file structure, unable to continue");
				} // if... error creating field structre


				// Set the record to use
				objIFile.IEN = strIEN;

				// Open the file
				if (!(objIFile.OpenFile()))
				{
					strError = objIFile.LastError;
					throw new Exception("Unable to open MHSS SUICIDE FORMS file to delete the methods: " + strError); 
				} // if... error adding


				// Is there anything to do?
				iMethodCount = objIFile.get_ValueCount("Method");
				// An early return here still runs the finally block, so the file is closed and
				// the COM objects are released.
				if (iMethodCount <= 0)
				{
					return true;
				} // if... nothing to delete


				// If we are here, it is okay to proceed
				// Get a list of all of the nodes
				strNodeIENS = objIFile.get_IENS("Method");
				// get_IENS returns the node addresses as one string. Utility.ParseData splits it
				// on "^" and CRLF into one address per entry.
				StringCollection scNodes = Utility.ParseData(strNodeIENS, "^", CRLF, false);


				// See if the node count is the same as the records returned from the database:
				if (iMethodCount != scNodes.Count)
				{
					// A count mismatch stops the deletion before any node is removed.
					throw new Exception("File object's node (METHOD) count and the node collection count do not match");
				} // if... some problem with count


				for (int i = 0; i <= (scNodes.Count - 1); i++)
				{
					// Each node's deletion is staged on the caller's file object and committed by
					// its Update, with the new entries.
					objUpdateFile.DeleteNode("Method", scNodes[i]);
				} // for... i...

				// The finally block closes the file and releases the objects either way.
				return true;
			} 
			catch (Exception e)
			{
				// Clean up the error string.  This is used instead of a call to HandleError
				// because the record is considered not saved.  In this case there is no need
				// to make that call.
				Utility.ShowError(e.Message);
				return false;
			} 
			finally
			{
				// Be sure to reset the server
				if (objGARRALINServer != null)
				{
					if (System.Runtime.InteropServices.Marshal.IsComObject(objGARRALINServer)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objGARRALINServer);
					objGARRALINServer = null;
				} // if... not null

				if (objIFile != null)
				{
					objIFile.CloseFile();
					if (System.Runtime.InteropServices.Marshal.IsComObject(objIFile)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objIFile);
					objIFile = null;
				} // if... not null
			} // try... catch... finally
		}
  
		/// <summary>
		/// Does the same as DeleteMethods, but for the ContributingFactors entries of record
		/// strIEN. It opens its own connection and stages each deletion on objUpdateFile.
		/// </summary>
		private bool DeleteFactors(string strIEN, IMFile objUpdateFile)
		{
			IServer objGARRALINServer = new ServerClass();
			IMFile objIFile = null;
			string strError = null;
			string strNodeIENS = null;
			int iFactorsCount = -1;

			try
			{
				if (!(objGARRALINServer.Connect()))
				{
					throw new Exception("Unable to connect to the server: " + objGARRALINServer.LastError);
				} // if... error connecting

				objIFile = (MFile) objGARRALINServer.CreateFileObject();
				objIFile.File = "MHSS SUICIDE FORMS";


				// Set up the field structure
				if (!(Define_MHSS_SUICIDE_FORM_FIELDS(ref objIFile)))
				{
					throw new Exception("Error defining file structure, unable to continue");
				} // if... error creating field structre


				// Set the record to use
				objIFile.IEN = strIEN;

				// Open the file
				if (!(objIFile.OpenFile()))
				{
					strError = objIFile.LastError;
					throw new Exception("Unable to open MHSS SUICIDE FORMS file to delete the methods: " + strError); 
				} // if... error adding


				// Is there anything to do?
				iFactorsCount = objIFile.get_ValueCount("ContributingFactors");
				// With no factors stored, it returns true at once, and the finally block still
				// closes the file and releases the COM objects.
				if (iFactorsCount <= 0)
				{
					return true;
				} // if... nothing to delete


				// If we are here, it is okay to proceed
				// Get a list of all of the nodes
				strNodeIENS = objIFile.get_IENS("ContributingFactors");
				// The factor node addresses are split the same way as the method nodes.
				StringCollection scNodes = Utility.ParseData(strNodeIENS, "^", CRLF, false);


				// See if the node count is the same as the records returned from the database:
				if (iFactorsCount != scNodes.Count)
				{
					// A count mismatch aborts before any factor is removed.
					throw new Exception("File object's node (CF) count and the node collection count do not match");
				} // if... some problem with count


				for (int i = 0; i <= (scNodes.Count - 1); i++)
				{
					// Each factor node's deletion is staged on the caller's file object.
					objUpdateFile.DeleteNode("ContributingFactors", scNodes[i]);
				} // for... i...

				return true;
			} 
			catch (Exception e)
			{
				// Clean up the error string.  This is used instead of a call to HandleError
				// because the record is considered not saved.  In this case there is no need
				// to make that call.
				Utility.ShowError(e.Message);
				return false;
			} 
			finally
			{
				// Be sure to reset the server
				if (objGARRALINServer != null)
				{
					if (System.Runtime.InteropServices.Marshal.IsComObject(objGARRALINServer)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objGARRALINServer);
					objGARRALINServer = null;
				} // if... not null

				if (objIFile != null)
				{
					objIFile.CloseFile();
					if (System.Runtime.InteropServices.Marshal.IsComObject(objIFile)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objIFile);
					objIFile = null;
				} // if... not null
			} // try... catch... finally
		}
	} // class
} // namespace
