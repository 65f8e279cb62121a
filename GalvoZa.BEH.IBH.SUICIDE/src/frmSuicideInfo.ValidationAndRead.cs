/*
 * Checks the entered report in two stages and loads a saved report for editing. ValidData first
 * applies hard rules that block saving, moving focus (and the tab, where needed) to the offending
 * control. It then uses GetMethodCount and GetCFCount in a completeness check that lets the user
 * save an incomplete report. GetExistingRecord needs IEN to be set first. It reads exactly one
 * MHSS SUICIDE FORMS record into the shared MHSS_SUICIDE_FORMS_RECORD and FormIENs fields, and
 * releases its COM objects on every exit path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Data.SqlTypes;
using System.Runtime.InteropServices;
using IHSCMDAOLib;
using MSC.VC.Common;

namespace GalvoZa.BEH.IBH.SUICIDE
{
	public partial class frmSuicideInfo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Checks the data on the form for the information required and for appropriate relationships between data.
		/// </summary>
		/// <returns>A boolean value indicating the results of the validation.</returns>
		private bool ValidData()
		{
			// Every blocking message shares this caption; the final completeness prompt uses its
			// own caption instead.
			string sCaption = "Validation Error";

			try
			{
				// Each hard rule shows a warning, focuses the control and returns false right
				// away, so only the first failing rule is reported per call.
				if (cdsProvider.Text.Trim() == "")
				{
					MessageBox.Show("Provider is required", sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					cdsProvider.Focus();
					return false;
				}

				if (mdpDateOfAct.NoDateSet)
				{
					MessageBox.Show("Date of act is required", sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					mdpDateOfAct.Focus();
					return false;
				}

				// The selection is compared trimmed and in upper case, so trailing spaces or
				// lower-case text still trigger the grade requirement.
				if(cboEducation.Text.ToUpper().Trim() == "LESS THAN 12 YEARS")
				{
					if(this.txtEduOther.Text.Trim() == "")
					{
						MessageBox.Show("When the education level of LESS THAN 12 YEARS is selected, highest grade completed is required", sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.txtEduOther.Focus();
						return false;
					}
					// Accepts whole grades 1 to 11. For example, "7" passes, while "12", "0" and
					// "abc" are rejected. If the text passes IsNumeric but Convert.ToInt32 throws
					// (such as on overflow), the catch below reports it and returns false.
					if(!MSC.VC.Common.Utility.IsNumeric(this.txtEduOther.Text) || Convert.ToInt32(this.txtEduOther.Text) < 1 || Convert.ToInt32(this.txtEduOther.Text) > 11)
					{
						MessageBox.Show("Highest grade completed must be a numeric value between 1 and 11", sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.txtEduOther.Focus();
						return false;
					}
				}
				// An OTHER location needs free text. The comparison is upper-cased, but the text
				// is not trimmed.
				if(this.cboLocationOfAct.Text.ToUpper() == "OTHER" && this.txtActLocation.Text.Trim() == "")
				{
					MessageBox.Show("When the Location of OTHER is selected, you must enter a text description of the location", sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.txtActLocation.Focus();
					return false;
				}
				if(this.cdsDisposition.Text.ToUpper() == "OTHER" && this.txtDisposition2.Text.Trim() == "")
				{
					MessageBox.Show("When a disposition of OTHER is selected, you must enter a text description of the disposition", sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.txtDisposition2.Focus();
					return false;
				}
				// The count is taken here but used only in the completeness prompt below. An
				// exception inside GetMethodCount yields -1, which that prompt treats the same as
				// none selected.
				int ChkCount = GetMethodCount();
				// An overdose method with an empty substance list blocks saving.
				if(this.chkMethodOverdose.Checked && this.lvODUsing.Items.Count <= 0)
				{
					MessageBox.Show("You have selected 'Overdose' as a method.  When 'Overdose' is selected, you must list the Substance Used to overdose.",sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Switching tabs before Focus brings the control onto the visible page. Index
					// 0 holds the method controls, index 1 the substance-use list, and index 2 the
					// contributing factors.
					tabSuicide.SelectedIndex = 0;
					this.lvODUsing.Focus();
					return false;
				}
				if(this.chkMethodOther.Checked && this.txtMethodOther.Text.Trim() == "")
				{
					MessageBox.Show("You have selected 'Other' as a method.  When 'Other' has been selected, you must enter a description of the method.",sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tabSuicide.SelectedIndex = 0;
					this.txtMethodOther.Focus();
					return false;
				}
				// Checking alcohol and other drugs requires at least one entry in the substance
				// list on tab 1.
				if(this.chkSAAlcoholAndDrugs.Checked && this.lvSASubstances.Items.Count <= 0)
				{
					MessageBox.Show("You have checked 'Alcohol and Other Drugs' on the substance use tab.  When 'Alcohol and Other Drugs' is selected, you must list the Substance Used.",sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tabSuicide.SelectedIndex = 1;
					this.lvSASubstances.Focus();
					return false;
				}
				// Like ChkCount, this count feeds only the completeness check; -1 from an
				// exception counts as missing.
				int CFCount = GetCFCount();
				if(this.chkCFOther.Checked && this.txtCFOther.Text.Trim() == "")
				{
					MessageBox.Show("You have selected 'Other' as a Contributing Factor.  When 'Other' has been selected, you must enter a description of the contributing factor.",sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tabSuicide.SelectedIndex = 2;
					this.txtCFOther.Focus();
					return false;
				}

				DialogResult result;
				// Gaps here do not block the save; they only trigger the Yes/No prompt. Unselected
				// combo boxes show SelectedIndex -1, and a count of zero or less means no method
				// or no contributing factor was chosen.
				if(this.cdsProvider.Text.Trim() == "" ||
					this.cdsCommunity.Text.Trim() == "" ||
					this.cboRelationshipStatus.SelectedIndex < 0 ||
					this.cboEducation.SelectedIndex < 0 ||
					this.cboEmploymentStatus.SelectedIndex < 0 ||
					this.cboSelfDestructiveAct.SelectedIndex < 0 ||
					this.cboPreviousAttempts.SelectedIndex < 0 ||
					this.cboLocationOfAct.SelectedIndex < 0 ||
					(this.cboLocationOfAct.Text == "OTHER" && this.txtActLocation.Text.Trim() == "") ||
					(this.cdsDisposition.Text.Trim() == "") ||
					(this.cdsDisposition.Text.Trim() == "OTHER" && this.txtDisposition2.Text.Trim() == "") ||
					CFCount <= 0 ||
					ChkCount <= 0) 					
				{
					result = MessageBox.Show("All of the fields on the Suicide Report Form, except Local Case Number and Narrative, are required to complete a form.\n\nWould you like to save the form as it is and complete it later?", "Required", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					// Yes lets an incomplete report through as valid, so the caller saves it. No
					// returns false and keeps the user on the form.
					if (result == DialogResult.Yes)
						return true;
					else
						return false;
				}

				// Reached only when every hard rule passed and no completeness gap was found, so
				// no prompt is shown.
				return true;
			}
			catch(Exception e)
			{
				// Any unexpected exception is shown to the user and treated as invalid data.
				MSC.VC.Common.Utility.ShowError(e.Message);
				return false;
			}
		}
		/// <summary>
		/// Gets the entry count for the methods of self harm selected on the form.
		/// </summary>
		/// <returns>Number of entries selected on form</returns>
		private int GetMethodCount()
		{
			// Each of the nine method checkboxes adds one, so the result ranges from 0 to 9. For
			// example, Hanging plus Overdose gives 2.
			int i;
			i = 0;
			try
			{
				if(this.chkMethodGunshot.Checked)
				{
					i++;
				}
				if(this.chkMethodHanging.Checked)
				{
					i++;
				}
				if(this.chkMethodMotorVehicle.Checked)
				{
					i++;
				}
				if(this.chkMethodJumping.Checked)
				{
					i++;
				}
				if(this.chkMethodStabbing.Checked)
				{
					i++;
				}
				if(this.chkMethodCarbonMonoxide.Checked)
				{
					i++;
				}
				if(this.chkMethodOverdose.Checked)
				{
					i++;
				}
				if(this.chkMethodUnknown.Checked)
				{
					i++;
				}
				if(this.chkMethodOther.Checked)
				{
					i++;
				}
				return i;
			}
			catch(Exception e)
			{
				MSC.VC.Common.Utility.ShowError(e.Message);
				// -1 marks a failure and stays distinct from a true count of zero.
				return -1;
			}
		}
		/// <summary>
		/// Returns the count of contributing factors selected on the form.
		/// </summary>
		/// <returns>Number of contributing factors checked on the form.</returns>
		private int GetCFCount()
		{
			// Each of the thirteen contributing-factor checkboxes adds one, giving a range of 0 to
			// 13.
			int i;
			i = 0;
			try
			{
				if(this.chkCFSuicideFriendOrRelative.Checked)
				{
					i++;
				}
				if(this.chkCFDeathOfFriendOrRelative.Checked)
				{
					i++;
				}
				if(this.chkCFVictimCurrent.Checked)
				{
					i++;
				}
				if(this.chkCFVictimPast.Checked)
				{
					i++;
				}
				if(this.chkCFOccEduProblem.Checked)
				{
					i++;
				}
				if(this.chkCFSubstanceAbuse.Checked)
				{
					i++;
				}
				if(this.chkCFDivorce.Checked)
				{
					i++;
				}
				if(this.chkCFFinancial.Checked)
				{
					i++;
				}
				if(this.chkCFMental.Checked)
				{
					i++;
				}
				if(this.chkCFPhysical.Checked)
				{
					i++;
				}
				if(this.chkCFLegal.Checked)
				{
					i++;
				}
				if(this.chkCFUnknown.Checked)
				{
					i++;
				}
				if(this.chkCFOther.Checked)
				{
					i++;
				}
				return i;
			}
			catch(Exception e)
			{
				MSC.VC.Common.Utility.ShowError(e.Message);
				// As in GetMethodCount, -1 signals an exception that has already been shown to the
				// user.
				return -1;
			}
		}
		/// <summary>
		/// When an existing Suicide Form is to be edited, this routine loads the data from the database into the MHSS_SUICIDE_FORMS_RECORD structure.
		/// </summary>
		/// <returns>A boolean value indicating the success of retrieving the Existing Record</returns>
		private bool GetExistingRecord()
		{
			// Holds the number of entries in the field set that was built most recently. It is
			// reused for the description set and the contributing-factor set.
			int fsc;
			int mult;			// counter for reading multiples
			string fldValue;	// holds current entry from file during wp collating
			// The server object is created before the try block, so the finally block always has a
			// reference to release.
			IServer server = new ServerClass();
			IMFile file = null;
			string str1 = null;
			string str2 = null;
			string delim = ",";
			
			StringCollection sc = new StringCollection();
			StringCollection sc2 = new StringCollection();
			StringCollection sc3 = new StringCollection();

			try
			{
				// Each failure below throws, so the catch shows the message and the method returns
				// false. The finally block still releases the COM objects.
				if(IEN == null || IEN == "")
					throw(new Exception("IEN is not set"));
				if(!server.Connect())
					throw(new Exception("Unable to connect to server: " + server.LastError));
				file = (IMFile)server.CreateFileObject();
				file.File = "MHSS SUICIDE FORMS";
				// The field structure must be defined without error before IEN is assigned and the
				// file is opened; a false result stops the load.
				if(!Define_MHSS_SUICIDE_FORM_FIELDS(ref file))
					throw(new Exception("Error defining MHSS SUICIDE FORMS file structure"));
				file.IEN = IEN;
				file.Max = 999;
				if(!file.OpenFile())
					throw(new Exception("Unable to open the MHSS SUICIDE FORMS file: " + file.LastError));
				// Exactly one record must match the IEN. Both zero and several matches abort the
				// load.
				int count = file.RecordCount;
				if(count == 0)
					throw(new Exception("No records were returned for IEN " + IEN));
				if(count > 1)
					throw(new Exception("More than one record was returned for IEN " + IEN + ", unable to continue."));

				// A new record object replaces any earlier one. List fields start as null and are
				// filled by the regions below only when the server holds entries for them.
				MHSS_SUICIDE_FORMS_RECORD = new SuicideLibrary.MHSS_SUICIDE_FORMS_DataFields_Definition();
				MHSS_SUICIDE_FORMS_RECORD.strActCode = file.get_Value("Act", null);
				MHSS_SUICIDE_FORMS_RECORD.strActCommunity = file.get_Value("ActCommunity", null);
				MHSS_SUICIDE_FORMS_RECORD.strCaseNumber = file.get_Value("CaseNumber", null);
				MHSS_SUICIDE_FORMS_RECORD.strContribFactorIfOther = file.get_Value("ContributingFactorOther", null);
				MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes = null;
				MHSS_SUICIDE_FORMS_RECORD.strDateCreated = file.get_Value("DateCreated", null);
				MHSS_SUICIDE_FORMS_RECORD.strDateOfAct = file.get_Value("DateOfAct", null);
				MHSS_SUICIDE_FORMS_RECORD.strDisposition = file.get_Value("Disposition", null);
				MHSS_SUICIDE_FORMS_RECORD.strDispositionIfOther = file.get_Value("DispositionIfOther", null);
				MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes = null;
				MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText = null;
				MHSS_SUICIDE_FORMS_RECORD.strEducationCode = file.get_Value("Education", null);
				MHSS_SUICIDE_FORMS_RECORD.strEmployedCode = file.get_Value("Employed", null);
				MHSS_SUICIDE_FORMS_RECORD.strHighestGradeCompleted = file.get_Value("HighestGradeCompleted", null);
				MHSS_SUICIDE_FORMS_RECORD.strLethalityCode = file.get_Value("Lethality", null);
				MHSS_SUICIDE_FORMS_RECORD.strLocalCaseNumber = file.get_Value("LocalCaseNumber", null);
				MHSS_SUICIDE_FORMS_RECORD.strLocationIfOther = file.get_Value("ActLocationOther", null);
				MHSS_SUICIDE_FORMS_RECORD.strLocationOfActCode = file.get_Value("LocationOfAct", null);
				MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes = null;
				MHSS_SUICIDE_FORMS_RECORD.strMethodIfOther = file.get_Value("MethodIfOther", null);
				MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes = null;
				MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText = null;
				MHSS_SUICIDE_FORMS_RECORD.strNarrative = null;
				MHSS_SUICIDE_FORMS_RECORD.strPatientName = file.get_Value("Patient", null);
				MHSS_SUICIDE_FORMS_RECORD.strPreviousAttemptsCode = file.get_Value("PreviousAttempts", null);
				MHSS_SUICIDE_FORMS_RECORD.strProvider = file.get_Value("Provider", null);
				MHSS_SUICIDE_FORMS_RECORD.strRelationIfOther = file.get_Value("RelationIfOther", null);
				MHSS_SUICIDE_FORMS_RECORD.strRelationshipStatusCode = file.get_Value("RelationshipStatus", null);
				MHSS_SUICIDE_FORMS_RECORD.strSubstanceUse = file.get_Value("SubstanceUse", null);				
				MHSS_SUICIDE_FORMS_RECORD.strSuicideFormIEN = file.get_Value("IEN", null);
				#region fieldset

				// The description lines are joined with CRLF between them but not after the last
				// one. For example, three lines a, b and c become a+CRLF+b+CRLF+c. If there are no
				// lines, strNarrative stays null.
				fsc = file.CreateFieldSet("Description");
				if(fsc > 0)
				{
					MHSS_SUICIDE_FORMS_RECORD.strNarrative = null;
					// Field-set positions start at 1, unlike the zero-based arrays used elsewhere.
					for(int iCtr = 1; iCtr <= fsc; iCtr++)
					{
						fldValue = file.get_FieldSetVal(iCtr);
						MHSS_SUICIDE_FORMS_RECORD.strNarrative += fldValue;
						if(iCtr < fsc)
							MHSS_SUICIDE_FORMS_RECORD.strNarrative += CRLF;
					}
				}

				#endregion
				#region Methods
				MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes = null;
				// The array is sized from the value count. Each parsed IENS entry is then used as
				// the subscript passed to get_Value, and entries are filled in the order ParseData
				// returns them.
				mult = file.get_ValueCount("Method");
				if(mult > 0)
				{
					MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes = new string[mult];
					str1 = file.get_IENS("Method");
					if(str1 != null && str1.Trim() != "")
					{
						sc = MSC.VC.Common.Utility.ParseData(str1, "^", CRLF, false);
						for(int iCtr = 0; iCtr <= sc.Count - 1; iCtr++)
						{
							MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes[iCtr] = file.get_Value("Method", sc[iCtr]);
							// When an entry matches SuiLib.SuicideMethods.Other, its MethodIfOther
							// value replaces the top-level value read earlier.
							if(file.get_Value("Method", sc[iCtr]) == SuiLib.SuicideMethods.Other)
							{
								MHSS_SUICIDE_FORMS_RECORD.strMethodIfOther = file.get_Value("MethodIfOther", sc[iCtr]);
							}
						}
					}
				}
				#endregion
				#region Contributing Factors

				// Contributing factors come from a field set, so get_FieldSetVal supplies each
				// code directly.
				fsc = file.CreateFieldSet("ContributingFactors-P");
				if(fsc > 0)
				{
					MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes = new string[fsc];
					for(int iCtr = 1; iCtr <= fsc; iCtr++)
					{
						// The IENS for this entry is the subscript used to read its
						// ContributingFactorOther text.
						str2 = file.get_FieldSetIENs(iCtr);
						delim = ",";
						mult = 2;
						string tmp0=file.IEN+","+MFunctions.Piece(str2, delim, mult);
						fldValue = file.get_FieldSetVal(iCtr);
						// Field-set position iCtr is stored at array index iCtr-1.
						MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes[iCtr-1] = fldValue;
						// Only an entry whose value is SuiLib.SuicideContributingFactors.Other causes
						// its ContributingFactorOther text to be read, and a later match overwrites
						// an earlier one.
						if(fldValue == SuiLib.SuicideContributingFactors.Other)
						{
							MHSS_SUICIDE_FORMS_RECORD.strContribFactorIfOther = file.get_Value("ContributingFactorOther", str2);
						}
					}
				}
				#endregion
				#region Drugs Abused
				
				MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes = null;
				MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText = null;
				// sc3 collects the extra text for entries whose names start with OTHER. It is
				// cleared here and again before the overdose region because both regions reuse it.
				sc3.Clear();
				mult = file.get_ValueCount("DrugsAbused");
				if(mult > 0)
				{
					MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes = new string[mult];
					MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText = new string[mult];
					str1 = file.get_IENS("DrugsAbused");
					if(str1 != null && str1.Trim() != "")
					{
						sc = MSC.VC.Common.Utility.ParseData(str1, "^", CRLF, false);
						for(int iCtr = 0; iCtr <= sc.Count - 1; iCtr++)
						{
							// Each entry stores two values in parallel arrays. The -P field fills
							// the codes array and the plain field fills the text array, both at
							// the same index.
							MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes[iCtr] = file.get_Value("DrugsAbused-P", sc[iCtr]);
							MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[iCtr] = file.get_Value("DrugsAbused", sc[iCtr]);
							// The length check keeps Substring from throwing on names shorter than
							// five characters. The match ignores case, so "Other drug" qualifies.
							if(MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[iCtr].Length >= 5 && MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[iCtr].Substring(0,5).ToUpper() == "OTHER")
							{
								sc3.Add(file.get_Value("DrugsAbusedText", sc[iCtr]));
							}
						}
					}
				}
				// The extra-text array is created only when at least one OTHER entry was found; it
				// is sized to that number, not to mult.
				if(sc3.Count > 0)
				{
					MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedOtherText = new string[sc3.Count];
					for(int iCtr = 0; iCtr <= sc3.Count - 1; iCtr++)
					{
						MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedOtherText[iCtr] = sc3[iCtr];
					}
				}
				#endregion
				#region Methods Overdosed

				MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes = null;
				MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText = null;
				// The overdose region follows the same pattern as the drugs-abused region, using
				// the MethodOverdosed field names.
				sc3.Clear();
				mult = file.get_ValueCount("MethodOverdosed");
				if(mult > 0)
				{
					MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes = new string[mult];
					MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText = new string[mult];
					str1 = file.get_IENS("MethodOverdosed");
					if(str1 != null && str1.Trim() != "")
					{
						sc = MSC.VC.Common.Utility.ParseData(str1, "^", CRLF, false);
						for(int iCtr = 0; iCtr <= sc.Count - 1; iCtr++)
						{
							MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes[iCtr] = file.get_Value("MethodOverdosed-P", sc[iCtr]);
							MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[iCtr] = file.get_Value("MethodOverdosed", sc[iCtr]);
							if(MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[iCtr].Length >= 5 && MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[iCtr].Substring(0,5).ToUpper() == "OTHER")
							{
								sc3.Add(file.get_Value("MethodOverdosedText", sc[iCtr]));
							}
						}
					}
				}
				if(sc3.Count > 0)
				{
					MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedOtherText = new string[sc3.Count];
					for(int iCtr = 0; iCtr <= sc3.Count - 1; iCtr++)
					{
						MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedOtherText[iCtr] = sc3[iCtr];
					}
				}
				#endregion
				// The community, disposition and provider pointers are read again into FormIENs as
				// their internal IENs ("-P"), which UpdateRecord files back.
				FormIENs = new frmSuicideInfo.FormIENs_Definition();
				FormIENs.CommunityIEN = file.get_Value("ActCommunity-P", null);
				FormIENs.DispositionIEN = file.get_Value("Disposition-P", null);
				FormIENs.ProviderIEN = file.get_Value("Provider-P", null);

				return true;
			}
			catch (Exception ex)
			{
				MSC.VC.Common.Utility.ShowError(ex.Message);
				return false;
			}
			finally
			{
				// ReleaseComObject runs after both success and failure, so the server connection
				// and file object are freed whichever path the method took.
				if(file != null)
				{
					if (Marshal.IsComObject(file)) Marshal.ReleaseComObject(file);
					file = null;
				}
				if(server != null)
				{
					if (Marshal.IsComObject(server)) Marshal.ReleaseComObject(server);
					server = null;
				}
			}
		}
	}
}
