/*
 * Event handlers for a Windows Forms dialog that documents a suicide incident, shared through the
 * partial class with the fields and helpers they call. Edits to the text, combo, date and checkbox
 * controls report a change through SetDataChanged. Checking a method or contributing-factor box
 * also runs CheckMethods or CheckCF. The two "Unknown" boxes ask for confirmation, then clear the
 * other selections. Delete loads the record matching IEN from the server's MHSS SUICIDE FORMS file
 * through COM, checks that exactly that one record came back, deletes it, commits and hides the
 * form. Print fetches the display lines by RPC and opens a print preview, and each COM object is
 * released in a finally block.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using BEHSpellCheck;
using System.Runtime.InteropServices ;
using IHSCMDAOLib;
using MSC.VC.Common;
using vcPrint;
using CSS_Site;
using CSS_User;
using CSS_Patient;
using CIA_CSS;
using System.Reflection;

namespace GalvoZa.BEH.IBH.SUICIDE
{
	public partial class frmSuicideInfo : System.Windows.Forms.Form
	{
		#region "Class declarations"

		/// <summary>
		/// Groups the provider, community and disposition identifiers as three strings.
		/// </summary>
		struct FormIENs_Definition
		{
			public string ProviderIEN;
			public string CommunityIEN;
			public string DispositionIEN;
		}
		
		#endregion
		
		#region "Class methods"

		/// <summary>
		/// Delete is enabled whenever a row is selected, but Edit only when the row's third column
		/// starts with "OTHER" after trimming and upper-casing: " other - glue" becomes "OTHER -
		/// GLUE" and enables Edit, while "Alcohol" does not.
		/// </summary>
		private void lvODUsing_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (lvODUsing.SelectedItems.Count > 0)
				{
					btnODUsingDelete.Enabled = true;
					// The length test keeps Substring(0, 5) from being called on a column shorter
					// than five characters once trimmed, such as "Pot" or "Pot   ".
					if (((lvODUsing.SelectedItems[0].SubItems[2].Text.Trim().Length >= 5)) && (lvODUsing.SelectedItems[0].SubItems[2].Text.Trim().ToUpper().Substring(0, 5) == "OTHER"))
					{
						btnODUsingEdit.Enabled = true;
					}
					else
					{
						btnODUsingEdit.Enabled = false;
					}
				}
				else
				{
					btnODUsingEdit.Enabled = false;
					btnODUsingDelete.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
			}
		}
		
		/// <summary>
		/// Follows the same rule as lvODUsing_SelectedIndexChanged for the substance list: any
		/// selection enables Delete, and only an "OTHER..." entry in the third column enables Edit.
		/// </summary>
		private void lvSASubstances_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (lvSASubstances.SelectedItems.Count > 0)
				{
					btnSADelete.Enabled = true;
					if (((lvSASubstances.SelectedItems[0].SubItems[2].Text.Trim().Length >= 5)) && (lvSASubstances.SelectedItems[0].SubItems[2].Text.Trim().ToUpper().Substring(0, 5) == "OTHER"))
					{
						btnSAEdit.Enabled = true;
					}
					else
					{
						btnSAEdit.Enabled = false;
					}
				}
				else
				{
					btnSAEdit.Enabled = false;
					btnSADelete.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
			}
		}


		private void btnDelete_Click(object sender, System.EventArgs e)
		{

			string strDeleteError, strUpdateError;
			strDeleteError = null;
			strUpdateError = null;

            // The server is created before the try so that the finally block releases it on every
            // path, including the early return when the user declines.
            IHSCMDAOLib.IServer server = new IHSCMDAOLib.ServerClass();
            IHSCMDAOLib.IMFile file = null;
            try
            {
                if (MessageBox.Show("Really delete the displayed suicide form?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                if (!server.Connect())
                {
                    throw new Exception("Unable to connect to server: " + server.LastError);
                }

                // The field names set here are the keys passed to get_Value below, each mapped to
                // a field number of the file.
                file = (IHSCMDAOLib.MFile)server.CreateFileObject();
                file.File = "MHSS SUICIDE FORMS";
                // Setting IEN limits the query to the record on display, which is why exactly one
                // record is expected.
                file.IEN = IEN;
                file.FieldAttributes = true;
                file.set_Field("IEN", "IEN");
                file.set_Field("LCase", ".02");
                file.set_Field("Date", ".06");
                file.set_Field("Patient", ".04");

                if (!file.OpenFile())
                {
                    throw new Exception("Unable to open file MHSS SUICIDE FORMS");
                }

                // Zero records or more than one stops the delete, so a bad IEN can never remove
                // the wrong entry.
                if (file.RecordCount <= 0)
                {
                    throw new Exception("No records returned for IEN " + IEN + ", unable to delete");
                }

                if (file.RecordCount > 1)
                {
                    throw new Exception("More than one (" + file.RecordCount.ToString() + ") record was returned for IEN " + IEN);
                }

                file.MoveFirst();

                if (file.get_Value("IEN", null) == null || file.get_Value("IEN", null).Trim() == "")
                {
                    throw new Exception("The returned record IEN is blank or null");
                }

                // The identifier read back must equal IEN exactly as a string before anything is
                // deleted.
                if (file.get_Value("IEN", null) != IEN)
                {
                    throw new Exception("The record IEN (" + file.get_Value("IEN", null) + ") does not match the selected item IEN (" + IEN + ")");
                }

                // Delete and then Update each report through LastError, and any non-empty text is
                // raised as the error, so Update is never reached after a failed Delete.
                file.Delete();
                strDeleteError = file.LastError;
                if (strDeleteError != "")
                {
                    throw new Exception(strDeleteError);
                }

                file.Update();
                strUpdateError = file.LastError;
                if (strUpdateError != "")
                {
                    throw new Exception(strUpdateError);
                }

                // The record no longer exists, so the unsaved-changes state is cleared before the
                // form is closed.
                SetDataChanged(false);
                file.CloseFile();
                this.Close();
                return;
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
                return;
            }
            finally
            {
                if (file != null)
                {
                    if (Marshal.IsComObject(file)) Marshal.ReleaseComObject(file);
                    file = null;
                }
                if (server != null)
                {
                    if (Marshal.IsComObject(server)) Marshal.ReleaseComObject(server);
                    server = null;
                }
            }
        }

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			string strPrintText = null;
			string strFooter;
			string strDivider;
			int intRMargin = 80;
			
			// The print COM object is created outside the try so the finally block can release it
			// even after an early return.
			vcPrint.IvcPrintX printer = new vcPrint.vcPrintXClass();
			
			try
			{
				// The warning only appears in EDIT mode when changes are flagged and not yet
				// saved, because the printout is built from server data rather than from the
				// controls on screen.
				if (strOp == "EDIT" & blDataChanged & !blSaved)
				{
					if (MessageBox.Show("You have not saved your changes.  In order for your changes to be reflected in the printed Suicide Form, you must save your changes before clicking the PRINT button.  Click YES to continue printing the Suicide Form without your changes, or click NO to cancel the print operation.", "Print Warning", MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.No)
					{
						return;
					}
				}

				// Asks the server for the display text of record IEN, passing "~" and CRLF as
				// delimiters; only the first collection in the returned array is used.
				StringCollection[] APIReply = MDAOLib.RPCGlobal("AMHBH SUICIDE FORM DSP", IEN, "~", CRLF);
				// GetUpperBound(0) is -1 for an empty array, so this catches both a null reply and
				// one with no collections.
				if (APIReply == null || APIReply.GetUpperBound(0) < 0)
				{
					throw new Exception("No data returned");
				}
				strFooter = "&l &d &r &t";
				// The divider is intRMargin underscores, so with a margin of 80 it spans the full
				// print width under the centred banner.
				strDivider = Utility.StrDup(intRMargin, "_");
				strPrintText = Utility.CenterPrintLine("*** CONFIDENTIAL PATIENT INFORMATION ***", intRMargin) + CRLF;
				strPrintText = strPrintText + strDivider + CRLF;
				
				// Starting at index 1 skips the first returned line, and blank lines are dropped:
				// for the lines [a, b, "", c], only b and c are printed.
				for (int x = 1; x <= APIReply[0].Count - 1; x++)
				{
					if (APIReply[0][x].Trim() != "")
					{
						strPrintText = strPrintText + APIReply[0][x] + CRLF;
					}
				}
				
				// The assembled text is passed with the same 80-column margin that was used to
				// centre the banner and size the divider.
				printer.Preview2(strPrintText, "IHS STANDARD SUICIDE FORM", strFooter, null, null, intRMargin, true, true);
				return;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
				return;
			}
			finally
			{
				if (printer != null)
				{
					if (Marshal.IsComObject(printer)) Marshal.ReleaseComObject(printer);
					printer = null;
				}
			}
		}


		
		private void chkCFUnknown_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The change is recorded before the blDisplaying test, so ticking this box while a
				// record is being displayed still marks the form as changed.
				SetDataChanged(true);
				if (blDisplaying)
				{
					return;
				}
				// Confirmation is only requested when more than one factor is ticked. Answering No
				// unticks Unknown, which raises this handler again with Checked false, and that
				// call only records a change.
				if (chkCFUnknown.Checked && this.GetCFCount() > 1)
				{
					if (MessageBox.Show("Selecting 'Unknown' will deselect all other contributing factors.  Are you sure you want to do this?", "Confirm 'UNKNOWN'", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					{
						chkCFUnknown.Checked = false;
						return;
					}
					UncheckAllCF(false);
				}
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
			}
		}
		
		private void chkMethodUnknown_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				SetDataChanged(true);
				if (blDisplaying) {
					return;
				}
				// Works like chkCFUnknown_CheckedChanged, except that Unknown is ticked again
				// after UncheckAllMethods, so it stays selected whatever that call does to it.
				if (chkMethodUnknown.Checked && GetMethodCount() > 1) {
					if (MessageBox.Show("Selecting 'Unknown' will deselect all other methods.  Are you sure you want to do this?", "Confirm 'UNKNOWN'", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
						chkMethodUnknown.Checked = false;
						return;
					}
					UncheckAllMethods(false);
					chkMethodUnknown.Checked = true;
				}
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
			}
		}


		# region "TextBox Leave events added for copy paste issue"
		/// <summary>
		/// Clear and the reassignment each raise TextChanged when the text is not empty, so leaving
		/// this box runs txtDisposition2_TextChanged again and marks the form changed even if
		/// nothing was edited.
		/// </summary>
		private void txtDisposition2_Leave(object sender, System.EventArgs e)
		{
			string LocalLastDispositionText=null;
			try
			{
				LocalLastDispositionText = txtDisposition2.Text;
				txtDisposition2.Clear();
				txtDisposition2.Text = LocalLastDispositionText;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
			}
		}
		
		/// <summary>
		/// Rewrites the text in the same way as txtDisposition2_Leave, which also re-triggers
		/// txtCFOther_TextChanged.
		/// </summary>
		private void txtCFOther_Leave(object sender, System.EventArgs e)
		{
			string LocalLastOtherCFText=null;
			try
			{
				LocalLastOtherCFText = txtCFOther.Text;
				txtCFOther.Clear();
				txtCFOther.Text = LocalLastOtherCFText;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
			}
		}
		
		/// <summary>
		/// Rewrites the text in the same way, so txtMethodOther_TextChanged runs again and calls
		/// CheckMethods as well as SetDataChanged.
		/// </summary>
		private void txtMethodOther_Leave(object sender, System.EventArgs e)
		{
			string LocalLastOtherMethodText = null;
			try
			{
				LocalLastOtherMethodText = txtMethodOther.Text;
				txtMethodOther.Clear();
				txtMethodOther.Text = LocalLastOtherMethodText;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
			}
		}
		#endregion
		
		/// <summary>
		/// The narrative goes through the SpellChecker and the corrected text is written back,
		/// which raises txtNarrative_TextChanged.
		/// </summary>
		private void btnSpellCheckNarrative_Click(object sender, System.EventArgs e)
		{
			try
			{
				SpellChecker.Text = txtNarrative.Text;
				SpellChecker.SpellCheck();
				txtNarrative.Text = SpellChecker.Text;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex.Message);
			}
		}


		/// <summary>
		/// This handler and the plain ones after it do nothing except report a change through
		/// SetDataChanged(true).
		/// </summary>
		private void txtCaseNumber_TextChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void txtProvider_TextChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void txtCommunity_TextChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void cboRelationshipStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void cboEmploymentStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void txtEduOther_TextChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void cboSelfDestructiveAct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void cboPreviousAttempts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void txtActLocation_TextChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}

		private void txtDisposition2_TextChanged(object sender, EventArgs e)
		{
			SetDataChanged(true);
		}
		
		/// <summary>
		/// Only ticking a method runs CheckMethods, and unticking just records the change; the
		/// other method boxes below follow the same pattern.
		/// </summary>
		private void chkMethodGunshot_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkMethodGunshot.Checked) {
				CheckMethods();
			}
			SetDataChanged(true);
		}
		
		private void chkMethodHanging_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkMethodHanging.Checked) {
				CheckMethods();
			}
			SetDataChanged(true);
		}
		
		private void chkMethodMotorVehicle_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkMethodMotorVehicle.Checked) {
				CheckMethods();
			}
			SetDataChanged(true);
		}
		
		private void chkMethodJumping_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkMethodJumping.Checked) {
				CheckMethods();
			}
			SetDataChanged(true);
		}
		
		private void chkMethodStabbing_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkMethodStabbing.Checked) {
				CheckMethods();
			}
			SetDataChanged(true);
		}
		
		private void chkMethodCarbonMonoxide_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkMethodCarbonMonoxide.Checked) {
				CheckMethods();
			}
			SetDataChanged(true);
		}
		
		/// <summary>
		/// Unlike the checkboxes, every edit to the other-method text runs CheckMethods, including
		/// an edit that empties the box.
		/// </summary>
		private void txtMethodOther_TextChanged(object sender, System.EventArgs e)
		{
			CheckMethods();
			SetDataChanged(true);
		}
		
		/// <summary>
		/// The contributing-factor boxes mirror the method boxes: ticking one runs CheckCF,
		/// unticking only records the change.
		/// </summary>
		private void chkCFSuicideFriendOrRelative_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFSuicideFriendOrRelative.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFDeathOfFriendOrRelative_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFDeathOfFriendOrRelative.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFVictimCurrent_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFVictimCurrent.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFVictimPast_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFVictimPast.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFOccEduProblem_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFOccEduProblem.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFSubstanceAbuse_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFSubstanceAbuse.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFDivorce_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFDivorce.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFFinancial_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFFinancial.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFMental_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFMental.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFPhysical_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFPhysical.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		private void chkCFLegal_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkCFLegal.Checked) {
				CheckCF();
			}
			SetDataChanged(true);
		}
		
		/// <summary>
		/// Typing an other contributing factor does not run CheckCF, unlike
		/// txtMethodOther_TextChanged, which does run CheckMethods.
		/// </summary>
		private void txtCFOther_TextChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		private void txtNarrative_TextChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}
		
		/// <summary>
		/// A change to the date of the act is treated as an edit like any other field.
		/// </summary>
		private void mdpDateOfAct_DateValueChanged(object sender, System.EventArgs e)
		{
			SetDataChanged(true);
		}


		
		#endregion
	}
}
