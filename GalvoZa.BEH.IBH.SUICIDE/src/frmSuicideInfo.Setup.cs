/*
 * Sets up a window for entering a new suicide-attempt or self-harm report, or for viewing and
 * editing a saved one, chosen by the ADD or EDIT mode given to the constructor. InitForm runs in a
 * fixed order: it reads the session, user and site context, then checks the delete key and
 * configures the choosers and list views. It then clears the fields, fills the pick lists from the
 * SuicideLibrary code sets and, for EDIT, loads the stored record through DisplayIncident. The
 * order matters because HasKey needs the user from SetContext, and DisplayIncident sets combo text
 * and list rows that need the loaded code lists and the list view columns. Each method catches its
 * own exceptions and shows the message, and the constructor and InitForm also close the window.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using MSC.VC.Common;
using GalvoZa.BEH.MDAO.FORMS;

namespace GalvoZa.BEH.IBH.SUICIDE
{
	public partial class frmSuicideInfo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its Enabled flag decides whether InitForm shows the narrative spell-check button.
		/// </summary>
		BEHSpellCheck.SpellCheckClass SpellChecker = new BEHSpellCheck.SpellCheckClass();

		/// <summary>
		/// DisplayIncident reads this record's fields into the controls once GetExistingRecord
		/// returns true; fields that are null leave their controls as ClearForm left them.
		/// </summary>
		private SuicideLibrary.MHSS_SUICIDE_FORMS_DataFields_Definition MHSS_SUICIDE_FORMS_RECORD = new SuicideLibrary.MHSS_SUICIDE_FORMS_DataFields_Definition();
		private SuicideLibrary.MHSS_SUICIDE_FORMS_DataFields_Definition NEW_MHSS_SUICIDE_FORMS_RECORD = new SuicideLibrary.MHSS_SUICIDE_FORMS_DataFields_Definition();

		/// <summary>
		/// In ADD mode InitForm sets ProviderIEN to the current user's handle, to match the
		/// provider name it places in the chooser.
		/// </summary>
		private FormIENs_Definition FormIENs = new FormIENs_Definition();
		
		private MDAOFunctions MDAOLib = new MDAOFunctions();

		/// <summary>
		/// The mode is upper-cased before matching, so "add" or "Edit" also work. The library
		/// reference is stored before InitForm runs, because LoadCBOs and DisplayIncident read
		/// their code sets and method and factor constants through SuiLib.
		/// </summary>
		public frmSuicideInfo(string Operation_ADD_EDIT, string strIEN, ref SuicideLibrary sLib)
		{
			InitializeComponent();

			try
			{
				// save reference to SuicideLibrary
				this.SuiLib = sLib;

				// Setup this instance for adding or editing...
				switch (Operation_ADD_EDIT.ToUpper())
				{
					// ADDING a new record...
					case "ADD":
						// ADD starts with no record id; DisplayIncident is never called, so the
						// form stays blank apart from the defaults InitForm sets.
						strOp = "ADD";
						this.Text = "Suicide Reporting Form - ADD";
						IEN = null;
						break;

					// EDITING an existing record...
					case "EDIT":
						strOp = "EDIT";
						// EDIT needs a non-empty record id. A null or empty id throws before
						// InitForm runs, so the catch shows "No case number passed" and closes the
						// form.
						if (strIEN == null || strIEN == "")
						{
							throw new Exception("No case number passed");
						}

						this.Text = "Suicide Reporting Form - VIEW/EDIT";

						IEN = strIEN;
						break;

					// there was a problem...
					default:
						// Any other mode, such as "VIEW", throws here. The message names the mode
						// as it was passed, not upper-cased.
						throw new Exception("Invalid operation '" + Operation_ADD_EDIT + "'.  Please pass 'ADD', or 'EDIT'.");
				}

				// configure the form fields based on ADD / EDIT
				InitForm();
			}
			catch (Exception exc)
			{
				// Every setup failure in the constructor ends with the message shown and the form
				// closed.
				Utility.ShowError(exc.Message);
				Close();
			}
		}

		/// <summary>
		/// Each failed check throws into this method's own catch, which only shows the message, so
		/// InitForm carries on. If the user lookup returned null, the later eUser.HasKey call in
		/// InitForm throws, and InitForm's catch then closes the form.
		/// </summary>
		private void SetContext()
		{
			// Get the session and the user, patient and site services
			try
			{
				CIA_CSS.CSS_Server srvr = new CIA_CSS.CSS_ServerClass() ;
				eSession = srvr.Session;

				if (eSession == null || eSession.SessionID <= 0)
				{
					throw new Exception("Session not set!");
				}

				// The patient service is fetched without the null or handle check applied to the
				// user and site.
				ePatient = eSession.FindServiceByProgID("CSS_Patient.Patient") as CSS_Patient.ICSS_Patient;
				
				eUser = eSession.FindServiceByProgID("CSS_User.User") as CSS_User.ICSS_User;
				if (eUser == null || eUser.Handle <= 0)
				{
					throw new Exception("No user context");
				}

				eSite = eSession.FindServiceByProgID("CSS_Site.Site") as CSS_Site.ICSS_Site;
				if (eSite == null || eSite.Handle <= 0)
				{
					throw new Exception("No site context");
				}
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
			}
		}

		private void InitForm()
		{
			try
			{
				// place the context variable(s) in context
				SetContext();

				// Carriage return plus line feed (ASCII 13 and 10). GetCodes passes it to
				// Utility.ParseData, so it must be set before any parsing.
				this.CRLF = Utility.ChrString(13) + Utility.ChrString(10);

				// Check to see if the user has the special delete keys
				if (this.eUser.HasKey("APCDZ SUICIDE FORM DELETE") == true)
				{
					this.UserHasDeleteKey = true;
				}
				else
				{
					this.UserHasDeleteKey = false;
				}

				this.btnSpellCheckNarrative.Visible = SpellChecker.Enabled;

				SetDataSelectors();

				// MaxDate of today keeps the date of act from being set in the future. The value
				// is set and then cleared, so the picker starts empty; ADD mode sets it to today
				// again further down, after ClearForm has cleared it once more.
				this.mdpDateOfAct.MaxDate = DateTime.Today.Date;
				this.mdpDateOfAct.DateValue = DateTime.Today.Date;

				this.mdpDateOfAct.ClearDate();

				// init the structs
				this.InitStructs();
				
				// add the footer control to the form
				pf = new ctlIBHPatientFooter(this);
				// The footer control receives this form when it is created and is then added to
				// the form's controls.
				this.Controls.Add(pf);

				// The columns have to exist before DisplayIncident adds rows with sub-items to the
				// two list views.
				this.FormatLVs();

				this.ClearForm();
				// LoadCBOs appends items without clearing them first, so it is called only once
				// here; calling it again would list every code value twice.
				this.LoadCBOs();

				// A new report defaults the provider to the signed-in user and the date of act to
				// today.
				if (strOp == "ADD")
				{
					((System.Windows.Forms.Control)this.cdsProvider).Text = eUser.Name;
					FormIENs.ProviderIEN = eUser.Handle.ToString();
					this.mdpDateOfAct.DateValue = DateTime.Today.Date;
				}

                if (strOp == "EDIT")
				{
					this.DisplayIncident();
				}

				// Save starts disabled; SetDataChanged then enables it at once for ADD, because a
				// new report is unsaved, and keeps it disabled for EDIT until something changes.
				this.btnSave.Enabled = false;

				if (this.UserHasDeleteKey)
				{
					this.EnableDeleteButton();
				}
				else
				{
					this.DisableDeleteButton();
				}

				if (strOp == "ADD")
				{
					this.SetDataChanged(true);
				}
				else
				{
					this.SetDataChanged(false);
				}

				// blSaved starts false whichever mode was chosen.
				blSaved = false;

			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
				Close();
			}
		}

		/// <summary>
		/// Community and provider use built-in chooser types. Disposition gets a generic chooser
		/// over the disposition types file with two columns: the record number with width 0
		/// (hidden) and the .01 field shown 500 wide. The arrays are sized from FieldCount = 2, so
		/// adding a column means raising the count and filling index 2 of every array.
		/// </summary>
		private void SetDataSelectors()
		{
			GalvoZa.BEH.MDAO.FORMS.frmMChooser.frmMChooserGenericChooserProperties_Structure tDataSourceFileInfo;
			try
			{
				this.cdsCommunity.dataDataType = MDAOFunctions.ChooserDataType.MON_COMM;
				this.cdsProvider.dataDataType = MDAOFunctions.ChooserDataType.USER;

				tDataSourceFileInfo = new GalvoZa.BEH.MDAO.FORMS.frmMChooser.frmMChooserGenericChooserProperties_Structure();

				tDataSourceFileInfo.FormTitle = "Dispositions";
				tDataSourceFileInfo.FilterText = "Enter Disposition";
				tDataSourceFileInfo.LabelTitle = "Disposition";

				tDataSourceFileInfo.FileInfo.FileName = "MHSS SUICIDE DISPOSITION TYPES";
				tDataSourceFileInfo.FileInfo.XRef = new string[1];
				// The chooser searches the "B" cross-reference; Screen stays null, so no filter is
				// applied.
				tDataSourceFileInfo.FileInfo.XRef[0] = "B";
				tDataSourceFileInfo.FileInfo.Screen = null;	
				tDataSourceFileInfo.FileInfo.FieldCount = 2;
				tDataSourceFileInfo.FileInfo.FieldIndex = new string[tDataSourceFileInfo.FileInfo.FieldCount];
				tDataSourceFileInfo.FileInfo.FieldLength = new int[tDataSourceFileInfo.FileInfo.FieldCount];
				tDataSourceFileInfo.FileInfo.FieldName = new string[tDataSourceFileInfo.FileInfo.FieldCount];
				tDataSourceFileInfo.FileInfo.ColumnTitle = new string[tDataSourceFileInfo.FileInfo.FieldCount];
				tDataSourceFileInfo.FileInfo.ColumnWidth = new int[tDataSourceFileInfo.FileInfo.FieldCount];

				tDataSourceFileInfo.FileInfo.FieldName[0] = "IEN";
				tDataSourceFileInfo.FileInfo.FieldIndex[0] = "IEN";
				tDataSourceFileInfo.FileInfo.FieldLength[0] = 6;
				tDataSourceFileInfo.FileInfo.ColumnTitle[0] = "IEN";
				tDataSourceFileInfo.FileInfo.ColumnWidth[0] = 0;

				tDataSourceFileInfo.FileInfo.FieldName[1] = "DISP";
				tDataSourceFileInfo.FileInfo.FieldIndex[1] = ".01";
				tDataSourceFileInfo.FileInfo.FieldLength[1] = 49;
				tDataSourceFileInfo.FileInfo.ColumnTitle[1] = "Disposition";
				tDataSourceFileInfo.FileInfo.ColumnWidth[1] = 500;

				this.cdsDisposition.dataGenericChooserInfo = tDataSourceFileInfo;
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
			}
		}

		/// <summary>
		/// Every input is reset, so DisplayIncident only needs to fill the fields the saved record
		/// actually holds. SelectedIndex -1 leaves each combo blank without removing its loaded
		/// items.
		/// </summary>
		private void ClearForm()
		{
			try
			{
				txtCaseNumber.Clear();
				txtCFOther.Clear();
				cdsCommunity.Clear();
				txtEduOther.Clear();
				txtMethodOther.Clear();
				txtNarrative.Clear();
				cdsProvider.Clear();
				txtActLocation.Clear();
				cdsDisposition.Clear();
				txtDisposition2.Clear();
				lvSASubstances.Items.Clear();
				lvODUsing.Items.Clear();

				// Passing true also clears the Unknown boxes, so no leftover contributing factor
				// or method stays checked.
				UncheckAllCF(true);
				UncheckAllMethods(true);

				cboEmploymentStatus.SelectedIndex = -1;
				cboEducation.SelectedIndex = -1;
				cboLocationOfAct.SelectedIndex = -1;
				cboPreviousAttempts.SelectedIndex = -1;
				cboRelationshipStatus.SelectedIndex = -1;
				cboSelfDestructiveAct.SelectedIndex = -1;
				cboLethality.SelectedIndex = -1;

				this.mdpDateOfAct.ClearDate();
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
			}
		}

		/// <summary>
		/// With UncheckUnknown false, chkCFUnknown keeps its state and every other
		/// contributing-factor box is cleared.
		/// </summary>
		private void UncheckAllCF(bool UncheckUnknown)
		{
			try
			{
				if (UncheckUnknown)
				{
					chkCFUnknown.Checked = false;
				}

				chkCFDeathOfFriendOrRelative.Checked = false;
				chkCFDivorce.Checked = false;
				chkCFFinancial.Checked = false;
				chkCFLegal.Checked = false;
				chkCFMental.Checked = false;
				chkCFOccEduProblem.Checked = false;
				chkCFOther.Checked = false;
				chkCFPhysical.Checked = false;
				chkCFSubstanceAbuse.Checked = false;
				chkCFSuicideFriendOrRelative.Checked = false;
				chkCFVictimCurrent.Checked = false;
				chkCFVictimPast.Checked = false;
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
			}
		}

		/// <summary>
		/// With UncheckUnknown false, chkMethodUnknown keeps its state and the other method boxes
		/// are cleared.
		/// </summary>
		private void UncheckAllMethods(bool UncheckUnknown)
		{
			try
			{
				if (UncheckUnknown)
				{
					chkMethodUnknown.Checked = false;
				}

				chkMethodCarbonMonoxide.Checked = false;
				chkMethodGunshot.Checked = false;
				chkMethodHanging.Checked = false;
				chkMethodJumping.Checked = false;
				chkMethodMotorVehicle.Checked = false;
				chkMethodOther.Checked = false;
				chkMethodOverdose.Checked = false;
				chkMethodStabbing.Checked = false;
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
			}
		}

		/// <summary>
		/// Each combo is filled from the display values of one code set. When GetCodeValueList
		/// returns null, that combo stays empty and the remaining combos are still loaded.
		/// </summary>
		private void LoadCBOs()
		{
			StringCollection tmpCodes = new StringCollection();

			try
			{
				// Education levels
				tmpCodes = Utility.GetCodeValueList(SuiLib.SuicideCodeSets.EducationLevelCodes);
				if (tmpCodes != null)
				{
					foreach (string tmpCodeVal in tmpCodes)
					{
						this.cboEducation.Items.Add(tmpCodeVal);
					}
				}

				// Location of act
				tmpCodes = Utility.GetCodeValueList(SuiLib.SuicideCodeSets.ActLocationCodes);
				if (tmpCodes != null)
				{
					foreach (string tmpCodeVal in tmpCodes)
					{
						this.cboLocationOfAct.Items.Add(tmpCodeVal);
					}
				}

				// Previous attempts
				tmpCodes = Utility.GetCodeValueList(SuiLib.SuicideCodeSets.PreviousAttemptsCodes);
				if (tmpCodes != null)
				{
					foreach (string tmpCodeVal in tmpCodes)
					{
						this.cboPreviousAttempts.Items.Add(tmpCodeVal);
					}
				}

				// Relationship status
				tmpCodes = Utility.GetCodeValueList(SuiLib.SuicideCodeSets.RelationshipStatusCodes);
				if (tmpCodes != null)
				{
					foreach (string tmpCodeVal in tmpCodes)
					{
						this.cboRelationshipStatus.Items.Add(tmpCodeVal);
					}
				}

				// Type of act
				tmpCodes = Utility.GetCodeValueList(SuiLib.SuicideCodeSets.ActCodes);
				if (tmpCodes != null)
				{
					foreach (string tmpCodeVal in tmpCodes)
					{
						// "ASH" and "CSH" shouldn't be listed as acts
						if ((!tmpCodeVal.Equals("ASH")) &&
							(!tmpCodeVal.Equals("CSH")))
						{
							this.cboSelfDestructiveAct.Items.Add(tmpCodeVal);
						}
					}
				}

				// Employment status
				tmpCodes = Utility.GetCodeValueList(SuiLib.SuicideCodeSets.EmploymentStatusCodes);
				if (tmpCodes != null)
				{
					foreach (string tmpCodeVal in tmpCodes)
					{
						this.cboEmploymentStatus.Items.Add(tmpCodeVal);
					}
				}

				// Lethality
				tmpCodes = Utility.GetCodeValueList(SuiLib.SuicideCodeSets.LethalityCodes);
				if (tmpCodes != null)
				{
					foreach (string tmpCodeVal in tmpCodes)
					{
						this.cboLethality.Items.Add(tmpCodeVal);
					}
				}
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
			}
		}

		/// <summary>
		/// Splits the raw text into records on RecordDelimiter, splits each record on
		/// FieldDelimiter, and keeps field index 1. For example, the record "7^ABC" with "^" gives
		/// "ABC". A record with fewer than two fields makes tmpFields[1] throw, and the catch then
		/// returns null for the whole call.
		/// </summary>
		private string[] GetCodes(string RawData, string RecordDelimiter, string FieldDelimiter)
		{
			try
			{
				StringCollection tmpRecords = Utility.ParseData(RawData, RecordDelimiter, this.CRLF, false);
				StringCollection tmpFields = new StringCollection();
				string[] tmpArray = new string[tmpRecords.Count];
				for (int i = 0; i <= tmpRecords.Count - 1; i++)
				{
					tmpFields = Utility.ParseData(tmpRecords[i], FieldDelimiter, this.CRLF, false);
					tmpArray[i] = tmpFields[1];	// the second field holds the code
				}

				return tmpArray;
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
				return null;
			}
		}

		/// <summary>
		/// Clear removes both the columns and the rows. Each list has six columns in the same order
		/// DisplayIncident writes its sub-items: row index, code, name, AED (left blank), code
		/// again, and "other" text. Only the name column and the unnamed other-text column are
		/// visible; the rest have width 0.
		/// </summary>
		private void FormatLVs()
		{
			try
			{
				this.lvODUsing.Clear();
				this.lvODUsing.Columns.Add("ArrayIndex",0,HorizontalAlignment.Left);
				this.lvODUsing.Columns.Add("IEN",0,HorizontalAlignment.Left);
				this.lvODUsing.Columns.Add("Substance Name",200,HorizontalAlignment.Left);
				this.lvODUsing.Columns.Add("AED",0,HorizontalAlignment.Left);
				this.lvODUsing.Columns.Add("MethodIEN",0,HorizontalAlignment.Left);
				this.lvODUsing.Columns.Add("",200,HorizontalAlignment.Left);

				this.lvSASubstances.Clear();
				this.lvSASubstances.Columns.Add("ArrayIndex",0,HorizontalAlignment.Left);
				this.lvSASubstances.Columns.Add("IEN",0,HorizontalAlignment.Left);
				this.lvSASubstances.Columns.Add("Substance Name",200,HorizontalAlignment.Left);
				this.lvSASubstances.Columns.Add("AED",0,HorizontalAlignment.Left);
				this.lvSASubstances.Columns.Add("DrugIEN",0,HorizontalAlignment.Left);
				this.lvSASubstances.Columns.Add("",200,HorizontalAlignment.Left);
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
			}
		}

		/// <summary>
		/// Needs IEN to be set. It clears the form, fetches the saved record and copies every
		/// non-null field into its control. blDisplaying is true while the controls are filled and
		/// is reset to false both at the end and in the catch.
		/// </summary>
		private void DisplayIncident()
		{
			ListViewItem itm;
			int i=0;

			try
			{
				if (IEN == null || IEN.Trim() == "")
				{
					throw new Exception("IEN is not set");
				}

				// clear the form
				ClearForm();

				// Get the record from the server
				// Display can throw an expection because it reads from the server direcly
				if (this.GetExistingRecord() == false)
				{
					throw new Exception("No data returned for IEN " + IEN);
				}
				
				this.blDisplaying = true;

				if (this.MHSS_SUICIDE_FORMS_RECORD.strLocalCaseNumber != null)
				{
					this.txtCaseNumber.Text = this.MHSS_SUICIDE_FORMS_RECORD.strLocalCaseNumber;
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strProvider != null)
				{
					((System.Windows.Forms.Control)this.cdsProvider).Text = this.MHSS_SUICIDE_FORMS_RECORD.strProvider;
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strActCommunity != null)
				{
					((System.Windows.Forms.Control)this.cdsCommunity).Text = this.MHSS_SUICIDE_FORMS_RECORD.strActCommunity;
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strDateOfAct != null)
				{
					// The stored date is in FileMan string form and is converted to a DateTime for
					// the picker.
					this.mdpDateOfAct.DateValue = DateFunctions.FMDateStrToDate(this.MHSS_SUICIDE_FORMS_RECORD.strDateOfAct);
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strRelationshipStatusCode != null)
				{
					// Combos show display values, so each stored code is turned into its display
					// value from the matching code set.
					this.cboRelationshipStatus.Text = Utility.GetCodeValue(SuiLib.SuicideCodeSets.RelationshipStatusCodes, this.MHSS_SUICIDE_FORMS_RECORD.strRelationshipStatusCode);
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strEmployedCode != null)
				{
					this.cboEmploymentStatus.Text = Utility.GetCodeValue(this.SuiLib.SuicideCodeSets.EmploymentStatusCodes, this.MHSS_SUICIDE_FORMS_RECORD.strEmployedCode);
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strEducationCode != null)
				{
					this.cboEducation.Text = Utility.GetCodeValue(SuiLib.SuicideCodeSets.EducationLevelCodes, this.MHSS_SUICIDE_FORMS_RECORD.strEducationCode);
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strHighestGradeCompleted != null)
				{
					this.txtEduOther.Text = this.MHSS_SUICIDE_FORMS_RECORD.strHighestGradeCompleted;
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strActCode != null)
				{
					this.cboSelfDestructiveAct.Text = Utility.GetCodeValue(SuiLib.SuicideCodeSets.ActCodes, this.MHSS_SUICIDE_FORMS_RECORD.strActCode);
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strLocationOfActCode != null)
				{
					this.cboLocationOfAct.Text = Utility.GetCodeValue(SuiLib.SuicideCodeSets.ActLocationCodes, this.MHSS_SUICIDE_FORMS_RECORD.strLocationOfActCode);
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strLocationIfOther != null)
				{
					this.txtActLocation.Text = this.MHSS_SUICIDE_FORMS_RECORD.strLocationIfOther;
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strPreviousAttemptsCode != null)
				{
					this.cboPreviousAttempts.Text = Utility.GetCodeValue(SuiLib.SuicideCodeSets.PreviousAttemptsCodes, this.MHSS_SUICIDE_FORMS_RECORD.strPreviousAttemptsCode);
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strLethalityCode != null)
				{
					this.cboLethality.Text = Utility.GetCodeValue(SuiLib.SuicideCodeSets.LethalityCodes, this.MHSS_SUICIDE_FORMS_RECORD.strLethalityCode);
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strDisposition != null)
				{
					((System.Windows.Forms.Control)this.cdsDisposition).Text = this.MHSS_SUICIDE_FORMS_RECORD.strDisposition;
					// The comparison is upper-cased and trimmed, so " other " also counts. Only
					// then are the label and text box for another disposition shown and editable;
					// any other disposition hides them and makes them read-only.
					if(((System.Windows.Forms.Control)this.cdsDisposition).Text.ToUpper().Trim() == "OTHER")
					{
						this.lblOtherDisposition.Visible = true;
						this.txtDisposition2.Enabled = true;
						this.txtDisposition2.Visible = true;
						this.txtDisposition2.ReadOnly = false;
					}
					else
					{
						this.lblOtherDisposition.Visible = false;
						this.txtDisposition2.Enabled = false;
						this.txtDisposition2.Visible = false;
						this.txtDisposition2.ReadOnly = true;
					}
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strDispositionIfOther != null)
				{
					this.txtDisposition2.Text = this.MHSS_SUICIDE_FORMS_RECORD.strDispositionIfOther;
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strNarrative != null)
				{
					this.txtNarrative.Text = this.MHSS_SUICIDE_FORMS_RECORD.strNarrative;
				}

				// Every code is tested against every method constant, so a record with several
				// methods checks several boxes.
				if (this.MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes != null && this.MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes.GetUpperBound(0) >= 0)
				{
					i = 0;
					foreach (string tCode in MHSS_SUICIDE_FORMS_RECORD.strMethodsCodes)
					{
						if (tCode == SuiLib.SuicideMethods.CarbonMonoxide)
						{
							this.chkMethodCarbonMonoxide.Checked = true;
						}
						
						if (tCode == SuiLib.SuicideMethods.Gunshot)
						{
							this.chkMethodGunshot.Checked = true;
						}
						
						if (tCode == SuiLib.SuicideMethods.Hanging)
						{
							this.chkMethodHanging.Checked = true;
						}
						
						if (tCode == SuiLib.SuicideMethods.Jumping)
						{
							this.chkMethodJumping.Checked = true;
						}
						
						if (tCode == SuiLib.SuicideMethods.MotorVehicle)
						{
							this.chkMethodMotorVehicle.Checked = true;
						}

						if (tCode == SuiLib.SuicideMethods.Other)
						{
							this.chkMethodOther.Checked = true;
							// Only the Other method makes the method text box writable, then fills
							// it with the stored text.
							this.txtMethodOther.ReadOnly = false;
							this.txtMethodOther.Text = this.MHSS_SUICIDE_FORMS_RECORD.strMethodIfOther;
						}

						if (tCode == SuiLib.SuicideMethods.Overdose)
						{
							this.chkMethodOverdose.Checked = true;
							this.grpOD.Enabled = true;
							// The codes and names are parallel arrays indexed by j, while the
							// other-text array is indexed by the separate counter i, which moves
							// on only for rows whose name starts with "OTHER". For example, the
							// names ["ASPIRIN", "OTHER PILLS", "OTHER X"] take other-text entries
							// 0 and 1 for rows 1 and 2.
							if (this.MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText != null && this.MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText.GetUpperBound(0) >= 0)
							{
								// Load listview for overdose meds
								for (int j=0; j <= this.MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText.GetUpperBound(0); j++)
								{
									itm = this.lvODUsing.Items.Add(j.ToString());
									itm.SubItems.Add(this.MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes[j]);
									itm.SubItems.Add(this.MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[j]);
									itm.SubItems.Add("");
									itm.SubItems.Add(this.MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedCodes[j]);
													
									// The length check stops Substring(0,5) from throwing on names
									// shorter than five characters.
									if ( (MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[j].Length >= 5) &&
										( MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedText[j].Substring(0,5).ToUpper() == "OTHER") )
									{
										itm.SubItems.Add(this.MHSS_SUICIDE_FORMS_RECORD.strMethodOverdosedOtherText[i]);
										i++;
									}
									else
									{
										itm.SubItems.Add("");
									}
								}
							}
						}

						if (tCode == SuiLib.SuicideMethods.StabbingLaceration)
						{
							this.chkMethodStabbing.Checked = true;
						}
						
						if (tCode == SuiLib.SuicideMethods.Unknown)
						{
							this.chkMethodUnknown.Checked = true;
						}
					}
				}

				if (this.MHSS_SUICIDE_FORMS_RECORD.strSubstanceUse != null)
				{
					// "1" means no substance use and "U" means unknown. "2" loads the substance
					// list, but it checks the alcohol-and-drugs box only when at least one code
					// exists. Any other value leaves all three boxes unchecked.
					switch (this.MHSS_SUICIDE_FORMS_RECORD.strSubstanceUse)
					{
						case "1":
							this.chkSANone.Checked = true;
							break;
						case "2":
							if (this.MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes != null && this.MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes.GetUpperBound(0) >= 0)
							{
								// The other-text counter starts again at 0, so the drug list's
								// other-text array is read from its first entry, in the same way
								// as the overdose list.
								i = 0;
								this.grpSubstanceUse.Enabled = true;
								this.chkSAAlcoholAndDrugs.Checked = true;
								for (int j=0; j <= this.MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes.GetUpperBound(0); j++)
								{
									itm = this.lvSASubstances.Items.Add(j.ToString());
									itm.SubItems.Add(this.MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes[j]);
									itm.SubItems.Add(this.MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[j]);
									itm.SubItems.Add("");
									itm.SubItems.Add(this.MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedCodes[j]);
									if ( (MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[j].Length >= 5) &&
										( MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedText[j].Substring(0,5).ToUpper() == "OTHER") )
									{
										itm.SubItems.Add(this.MHSS_SUICIDE_FORMS_RECORD.strDrugsAbusedOtherText[i]);
										i++;
									}
									else
									{
										itm.SubItems.Add("");
									}
								}
							}
							break;
						case "U":
							this.chkSAUnknown.Checked = true;
							break;
					}
				}

				// As with methods, each stored factor code checks its matching box, and several
				// factors can be checked at once.
				if (this.MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes != null && this.MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes.GetUpperBound(0) >= 0)
				{
					foreach (string tCode in MHSS_SUICIDE_FORMS_RECORD.strContributingFactorsCodes)
					{
						if (tCode == SuiLib.SuicideContributingFactors.DeathOfFriendOrRelative)
						{
							this.chkCFDeathOfFriendOrRelative.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.DivorceSeparationBreakupOfRelationship)
						{
							this.chkCFDivorce.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.FinancialStress)
						{
							this.chkCFFinancial.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.HistoryOfMentalIllness)
						{
							this.chkCFMental.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.HistoryOfPhysicalIllness)
						{
							this.chkCFPhysical.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.HistoryOfSubstanceAbuseDependence)
						{
							this.chkCFSubstanceAbuse.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.Legal)
						{
							this.chkCFLegal.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.OccupationalEducationalProblem)
						{
							this.chkCFOccEduProblem.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.Other)
						{
							this.chkCFOther.Checked = true;
							// Only the Other factor unlocks the factor text box and fills it with
							// the stored text.
							this.txtCFOther.ReadOnly = false;
							this.txtCFOther.Text = this.MHSS_SUICIDE_FORMS_RECORD.strContribFactorIfOther;
						}

						if (tCode == SuiLib.SuicideContributingFactors.SuicideOfFriendOrRelative)
						{
							this.chkCFSuicideFriendOrRelative.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.Unknown)
						{
							this.chkCFUnknown.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.VictimOfAbuseCurrent)
						{
							this.chkCFVictimCurrent.Checked = true;
						}

						if (tCode == SuiLib.SuicideContributingFactors.VictimOfAbusePast)
						{
							this.chkCFVictimPast.Checked = true;
						}
					}
				}
				
				// The delete button follows the user's key again after loading, so it matches
				// whatever InitForm set.
				if (this.UserHasDeleteKey)
				{
					this.EnableDeleteButton();
				}
				else
				{
					this.DisableDeleteButton();
				}

				// Print is enabled only after a record has been displayed without an error.
				btnPrint.Enabled = true;
				this.blDisplaying = false;
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
				this.blDisplaying = false;
			}
		}

		/// <summary>
		/// Keeps blDataChanged and the Save button in step: true enables Save and false disables
		/// it.
		/// </summary>
		private void SetDataChanged(bool DataChanged)
		{
			try
			{
				this.blDataChanged = DataChanged;

				if (this.blDataChanged)
				{
					this.btnSave.Enabled = true;	
				}
				else
				{
					this.btnSave.Enabled = false;
				}
			}
			catch (Exception exc)
			{
				Utility.ShowError(exc.Message);
			}
		}
	}
}
