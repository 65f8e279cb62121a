/*
 * Backs the suicide act or attempt data-entry form. Its event handlers keep paired controls in
 * step: they show a free-text box when an OTHER choice is picked, uncheck Unknown or None when a
 * conflicting box is ticked, and call SetDataChanged on every edit. Two list views, lvODUsing for
 * overdose drugs and lvSASubstances for abused substances, are filled through a chooser dialog
 * plus a free-text prompt for OTHER entries. Both share a six-column row layout that the add, edit
 * and delete handlers all index by position. Saving runs ValidData, LoadOutputRecord and
 * UpdateRecord in that order, then marks the form clean so the closing handler does not prompt.
 * DeleteSubstances opens the stored record through the IHSCMDAOLib COM objects, using the field
 * map from Define_MHSS_SUICIDE_FORM_FIELDS, and stages the removal of every DrugsAbused entry
 * together with its text on the file object UpdateRecord commits.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
using MDAO = GalvoZa.BEH.MDAO;
using vcPrint;
using MSC.VC.Common;
using GalvoZa.BEH.MDAO.FORMS;
using GalvoZa.BEH.MDAO.FUNCTIONS;
using GalvoZa.BEH.SPELL;
using System.IO;

namespace GalvoZa.BEH.IBH.SUICIDE
{
	public partial class frmSuicideInfo : System.Windows.Forms.Form
    {
        #region Private Methods

        /// <summary>
        /// Stages on objUpdateFile, which the caller's Update commits, the removal of every
        /// DrugsAbused entry, and the DrugsAbusedText at the same node, of the stored record with
        /// IEN strIEN. Returns true on success, including when the record has no such entries.
        /// Returns false after showing the error when connecting, defining, opening or deleting
        /// fails. The file is closed and the COM objects are released either way.
        /// </summary>
        private bool DeleteSubstances(string strIEN, IHSCMDAOLib.IMFile objUpdateFile)
        {
            IHSCMDAOLib.IServer mglobal = new IHSCMDAOLib.ServerClass();
            IHSCMDAOLib.IMFile Suicide = null;
            string strTmp = null;
            int intMCount = -1;
            string strTmpIENS = null;

            try
            {
                #region Connect and define structures
                // Each failure is turned into an exception, so the single catch block shows it and
                // returns false.
                if (mglobal.Connect() == false)
                    throw new Exception("Unable to connect to the server: " + mglobal.LastError);

                // The file object is bound to the file name before the field map is applied. Every
                // later call uses the names defined there, so "DrugsAbused" and "DrugsAbusedText"
                // must match the names in Define_MHSS_SUICIDE_FORM_FIELDS.
                Suicide = (IHSCMDAOLib.MFile)mglobal.CreateFileObject();
                Suicide.File = "MHSS SUICIDE FORMS";
                if (Define_MHSS_SUICIDE_FORM_FIELDS(ref Suicide) == false)
                    throw new Exception("Error defining file structure, unable to continue");
                #endregion

                #region Open the file
                // The record to open is chosen by setting IEN before OpenFile is called.
                Suicide.IEN = strIEN;

                if (Suicide.OpenFile() == false)
                {
                    strTmp = Suicide.LastError;
                    throw new Exception("Unable to open MHSS SUICIDE FORMS file to delete the methods: " + strTmp);
                }
                #endregion

                // Counts the stored DrugsAbused values; at zero the deletion is skipped and the
                // method still returns true.
                intMCount = Suicide.get_ValueCount("DrugsAbused");

                if (intMCount > 0)
                {
                    // get_IENS returns the node identifiers as one delimited string, which
                    // ParseData splits into one entry per node.
                    strTmpIENS = Suicide.get_IENS("DrugsAbused");
                    StringCollection tempCol = Utility.ParseData(strTmpIENS, "^", CRLF, false); //Divides the ^ and creates a collection with each line
                    int ii;

                    // A mismatch means the parsed identifiers cannot be paired one-to-one with the
                    // stored values, so the method throws before any node is deleted.
                    if (intMCount != tempCol.Count)
                        throw new Exception("File object's node (SA) count and the node collection count do not match");

                    // Each node is removed twice, once per field, both staged on the caller's
                    // file object, so they are written by its Update with the new entries.
                    for (ii = 0; ii <= tempCol.Count - 1; ii++)
                    {
                        objUpdateFile.DeleteNode("DrugsAbused", tempCol[ii]);
                        objUpdateFile.DeleteNode("DrugsAbusedText", tempCol[ii]);
                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                // Errors are reported here, so callers only see the returned bool.
                Utility.ShowError(ex.Message);
                return false;
            }
            finally
            {
                // ReleaseComObject drops the runtime callable wrapper's reference so the COM
                // objects are not held until garbage collection. The null checks cover a failure
                // before Suicide was created.
                if (mglobal != null)
                {
                    if (Marshal.IsComObject(mglobal)) Marshal.ReleaseComObject(mglobal);
                    mglobal = null;
                }
                if (Suicide != null)
                {
                    Suicide.CloseFile();
                    if (Marshal.IsComObject(Suicide)) Marshal.ReleaseComObject(Suicide);
                    Suicide = null;
                }
            }
        }

        /// <summary>
        /// Maps a null, empty or whitespace-only value to "@" and returns any other value
        /// unchanged, including its surrounding spaces. For example, "  " gives "@" while " A "
        /// gives " A ".
        /// </summary>
        private string GetFieldValue(string strValue)
        {
            try
            {
                if ((strValue == null) || (strValue.Trim() == ""))
                {
                    return "@";
                }
                else
                {
                    return strValue;
                }

            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Registers the logical field names this form uses against their field numbers in the MHSS
        /// SUICIDE FORMS file; returns false after showing the error if any assignment throws.
        /// Values containing "!" are multi-step paths. Method is "1101!.01", while MethodOverdosed
        /// is "1101!1101!.01", which adds a second "1101" step under the same prefix. mFile is
        /// passed by ref, but only its members are set.
        /// </summary>
        private bool Define_MHSS_SUICIDE_FORM_FIELDS(ref IHSCMDAOLib.IMFile mFile)
        {
            try
            {
                // Set before any field is registered, so the structure's field attributes apply to
                // all of them.
                mFile.FieldAttributes = true;  //honor the fieldAttributes of the structure
                mFile.set_Field("IEN", "IEN");
                mFile.set_Field("CaseNumber", ".01");
                mFile.set_Field("LocalCaseNumber", ".02");
                mFile.set_Field("Provider", ".03");
                mFile.set_Field("ProviderInitials", ".031");
                mFile.set_Field("ProviderDiscipline", ".032");
                mFile.set_Field("ProviderDisciplinecode", ".033");
                mFile.set_Field("Patient", ".04");
                mFile.set_Field("PatientSex", ".041");
                mFile.set_Field("PatientDOB", ".042");
                mFile.set_Field("PatientAge", ".043");
                mFile.set_Field("Tribe", ".044");
                mFile.set_Field("CommunityOfResidence", ".045");
                mFile.set_Field("Employed", ".05");
                mFile.set_Field("DateOfAct", ".06");
                mFile.set_Field("ActCommunity", ".07");
                mFile.set_Field("RelationshipStatus", ".08");
                mFile.set_Field("RelationIfOther", ".09");
                mFile.set_Field("Education", ".11");
                mFile.set_Field("HighestGradeCompleted", ".12");
                mFile.set_Field("Act", ".13");
                mFile.set_Field("PreviousAttempts", ".14");
                mFile.set_Field("LocationOfAct", ".15");
                mFile.set_Field("DateCreated", ".18");
                mFile.set_Field("CreatedBy", ".19");
                mFile.set_Field("LastModified", ".21");
                mFile.set_Field("ModifiedBy", ".22");
                mFile.set_Field("DateExported", ".23");
                mFile.set_Field("Lethality", ".24");
                mFile.set_Field("Disposition", ".25");
                mFile.set_Field("SubstanceUse", ".26");
                mFile.set_Field("Method", "1101!.01");
                mFile.set_Field("MethodIfOther", "1101!.02");
                mFile.set_Field("MethodOverdosed", "1101!1101!.01");
                mFile.set_Field("MethodOverdosedText", "1101!1101!.02");
                mFile.set_Field("DrugsAbused", "1501!.01");
                mFile.set_Field("DrugsAbusedText", "1501!.02");
                mFile.set_Field("ContributingFactors", "1301!.01");
                mFile.set_Field("ContributingFactorOther", "1301!.02");
                mFile.set_Field("ActLocationOther", "1401");
                mFile.set_Field("DispositionIfOther", "1402");
                mFile.set_Field("Description", "4100!.01");
                return true;
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Fills the SuiLib method and contributing-factor members with the code strings this form
        /// uses; the members hold these codes only after this method has run. The codes are not in
        /// display order, and the method Unknown is the letter "U" rather than a digit. Take each
        /// code from here instead of assuming a sequence.
        /// </summary>
        private void InitStructs()
        {
            try
            {
                SuiLib.SuicideMethods.Gunshot = "1";
                SuiLib.SuicideMethods.Hanging = "2";
                SuiLib.SuicideMethods.MotorVehicle = "3";
                SuiLib.SuicideMethods.Jumping = "4";
                SuiLib.SuicideMethods.StabbingLaceration = "5";
                SuiLib.SuicideMethods.CarbonMonoxide = "6";
                SuiLib.SuicideMethods.Overdose = "7";
                SuiLib.SuicideMethods.Unknown = "U";
                SuiLib.SuicideMethods.Other = "8";

                SuiLib.SuicideContributingFactors.DeathOfFriendOrRelative = "2";
                SuiLib.SuicideContributingFactors.DivorceSeparationBreakupOfRelationship = "7";
                SuiLib.SuicideContributingFactors.FinancialStress = "8";
                SuiLib.SuicideContributingFactors.HistoryOfMentalIllness = "9";
                SuiLib.SuicideContributingFactors.HistoryOfPhysicalIllness = "10";
                SuiLib.SuicideContributingFactors.HistoryOfSubstanceAbuseDependence = "6";
                SuiLib.SuicideContributingFactors.Legal = "11";
                SuiLib.SuicideContributingFactors.OccupationalEducationalProblem = "5";
                SuiLib.SuicideContributingFactors.Other = "13";
                SuiLib.SuicideContributingFactors.SuicideOfFriendOrRelative = "1";
                SuiLib.SuicideContributingFactors.Unknown = "12";
                SuiLib.SuicideContributingFactors.VictimOfAbuseCurrent = "3";
                SuiLib.SuicideContributingFactors.VictimOfAbusePast = "4";
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Hides and disables btnDelete together, so it can be neither seen nor clicked.
        /// </summary>
        private void DisableDeleteButton()
        {
            try
            {
                btnDelete.Visible = false;
                btnDelete.Enabled = false;
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Shows and enables btnDelete; btnSave_Click calls this only when UserHasDeleteKey is
        /// true.
        /// </summary>
        private void EnableDeleteButton()
        {
            try
            {
                btnDelete.Visible = true;
                btnDelete.Enabled = true;
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Called when a specific method box is ticked. It clears chkMethodUnknown so that a known
        /// method and Unknown are not both left checked by that tick.
        /// </summary>
        private void CheckMethods()
        {
            try
            {
                //these methods all need the unknown checkbox to be unchecked (no mutually exclusive order)
                if (chkMethodUnknown.Checked)
                    chkMethodUnknown.Checked = false;
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Applies the same rule as CheckMethods to contributing factors: ticking a factor such as
        /// Other unchecks chkCFUnknown.
        /// </summary>
        private void CheckCF()
        {

            try
            {
                //these factors all need the unknown checkbox to be unchecked (no mutually exclusive order)
                if (chkCFUnknown.Checked)
                    chkCFUnknown.Checked = false;
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        #endregion Private Methods


        /// <summary>
        /// Builds a month-day-year string with or without slashes. Month and day are zero-padded to
        /// two digits, and the year is used as Convert.ToString gives it. For a day of 3 and a
        /// month of 11, the result starts "11/03/" or "1103", followed by the year. Returns null
        /// after showing the error if formatting throws.
        /// </summary>
        public string FormatDateMMDDYYYY(System.DateTime InDate, bool blIncludeSlashes)
        {
            string strMonth = null;
            string strDay = null;
            string strYear = null;
            string strOutDate = null;

            try
            {
                // Day and month are padded by prefixing "0" only when
                // they are one digit long.
                strDay = Convert.ToString(InDate.Day).Trim();
                if (strDay.Length < 2) strDay = "0" + strDay;
                strMonth = Convert.ToString(InDate.Month).Trim();
                if (strMonth.Length < 2) strMonth = "0" + strMonth;
                strYear = Convert.ToString(InDate.Year).Trim();
                if (blIncludeSlashes)
                {
                    strOutDate = strMonth + "/" + strDay + "/" + strYear;
                }
                else
                {
                    strOutDate = strMonth + strDay + strYear;
                }

                return strOutDate;

            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
                return null;
            }
        }

        #region Form Event Handlers

        /// <summary>
        /// Prompts only when something changed and was not saved; a clean or saved form closes
        /// without asking. Answering No sets e.Cancel, so the form stays open with its data.
        /// Answering Yes records blCancelled and lets the close go ahead.
        /// </summary>
        private void frmSuicideInfo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (blDataChanged && !blSaved)
                {
                    DialogResult result = MessageBox.Show("Are you sure you want to lose the data by closing the form?", "Close Dialog", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    switch (result)
                    {
                        case DialogResult.No:
                            e.Cancel = true;
                            break;
                        case DialogResult.Yes:
                            blCancelled = true;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the selected page so it repaints.
        /// </summary>
        private void tabSuicide_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                tabSuicide.TabPages[tabSuicide.SelectedIndex].Refresh();
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Closing goes through frmSuicideInfo_Closing, so unsaved changes still prompt before the
        /// form closes.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Stops silently at the first false result from ValidData or UpdateRecord, leaving the
        /// form open and still marked as changed. LoadOutputRecord must run before UpdateRecord so
        /// the update sees the current control values.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (ValidData() == false)
                    return;

                LoadOutputRecord();

                if (UpdateRecord() == false)
                    return;

                // The changed flag is cleared and blSaved set before Close; otherwise the closing
                // handler would ask to discard data that was just saved.
                SetDataChanged(false);
                blSaved = true;

                this.btnPrint.Enabled = true;

                if (UserHasDeleteKey)
                    EnableDeleteButton();
                else
                    DisableDeleteButton();

                this.Close();
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The chooser has three outcomes. Cancelled leaves ProviderIEN alone and does not mark the
        /// form changed. Cleared sets it to null. Otherwise only the first returned IEN is kept, so
        /// one provider is stored even if retIENs holds more. The last two outcomes mark the form
        /// changed.
        /// </summary>
        private void cdsProvider_SelectedItemChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cdsProvider.retCancelled == true)
                    return;

                if (cdsProvider.retCleared == true)
                {
                    FormIENs.ProviderIEN = null;
                    SetDataChanged(true);
                    return;
                }

                FormIENs.ProviderIEN = cdsProvider.retIENs[0];
                SetDataChanged(true);
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Follows the same pattern as the provider handler, storing CommunityIEN instead.
        /// </summary>
        private void cdsCommunity_SelectedItemChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cdsCommunity.retCancelled == true)
                    return;

                if (cdsCommunity.retCleared == true)
                {
                    FormIENs.CommunityIEN = null;
                    SetDataChanged(true);
                    return;
                }

                FormIENs.CommunityIEN = cdsCommunity.retIENs[0];
                SetDataChanged(true);
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Stores DispositionIEN the same way as the provider handler, then shows or hides the
        /// free-text disposition box based on the chooser text. Cancel and clear return before the
        /// box is touched.
        /// </summary>
        private void cdsDisposition_SelectedItemChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cdsDisposition.retCancelled == true)
                    return;

                if (cdsDisposition.retCleared == true)
                {
                    FormIENs.DispositionIEN = null;
                    SetDataChanged(true);
                    return;
                }

                FormIENs.DispositionIEN = cdsDisposition.retIENs[0];
                SetDataChanged(true);

                // Compared trimmed and case-insensitively, so only a text equal to "OTHER"
                // matches; a longer text such as "OTHER HOSPITAL" hides the box.
                if (cdsDisposition.Text.ToUpper().Trim() == "OTHER")
                {
                    lblOtherDisposition.Visible = true;
                    txtDisposition2.Enabled = true;
                    txtDisposition2.ReadOnly = false;
                    txtDisposition2.Visible = true;
                    txtDisposition2.Focus();
                }
                else
                {
                    lblOtherDisposition.Visible = false;
                    txtDisposition2.Enabled = false;
                    txtDisposition2.ReadOnly = true;
                    txtDisposition2.Visible = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Any location change marks the form changed. Choosing OTHER reveals txtActLocation; any
        /// other choice clears and hides it, so an earlier other-location text is not kept.
        /// </summary>
        private void cboLocationOfAct_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                // This comparison does not trim, so text with surrounding spaces does not count as
                // OTHER.
                if (cboLocationOfAct.Text.ToUpper() == "OTHER")
                {
                    lblOtherLocation.Visible = true;
                    txtActLocation.Enabled = true;
                    txtActLocation.ReadOnly = false;
                    txtActLocation.Visible = true;
                    txtActLocation.Focus();
                }
                else
                {
                    lblOtherLocation.Visible = false;
                    txtActLocation.Clear();
                    txtActLocation.ReadOnly = true;
                    txtActLocation.Visible = false;
                    txtActLocation.Enabled = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Re-applies the OTHER rule whenever the disposition text changes. Any non-OTHER text
        /// clears txtDisposition2, so the other-disposition entry is dropped once the choice moves
        /// away from OTHER.
        /// </summary>
        private void txtDisposition_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                if (this.cdsDisposition.Text.ToUpper().Trim() == "OTHER")
                {
                    txtDisposition2.ReadOnly = false;
                    txtDisposition2.Enabled = true;
                    txtDisposition2.Visible = true;
                    txtDisposition2.Focus();
                }
                else
                {
                    txtDisposition2.Clear();
                    txtDisposition2.ReadOnly = true;
                    txtDisposition2.Visible = false;
                    txtDisposition2.Enabled = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The highest-grade box is shown only for the choice "LESS THAN 12 YEARS", compared
        /// trimmed and case-insensitively; every other choice clears and hides it.
        /// </summary>
        private void cboEducation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                if (cboEducation.Text.Trim().ToUpper() == "LESS THAN 12 YEARS")
                {
                    lblHighestGrade.Visible = true;
                    txtEduOther.ReadOnly = false;
                    txtEduOther.Enabled = true;
                    txtEduOther.Visible = true;
                    txtEduOther.Focus();
                }
                else
                {
                    lblHighestGrade.Visible = false;
                    txtEduOther.Clear();
                    txtEduOther.Enabled = false;
                    txtEduOther.ReadOnly = true;
                    txtEduOther.Visible = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Adds overdose drugs picked in a multi-select SubstanceName chooser to lvODUsing. A
        /// cancelled chooser changes nothing, and a Clear result empties the list. Each picked item
        /// whose text starts with OTHER, in any case, needs a typed name. A blank entry shows a
        /// warning and stops the loop, so that item and all later picks are skipped while earlier
        /// ones stay added.
        /// </summary>
        private void btnODUsingAdd_Click(object sender, System.EventArgs e)
        {
            string strUserInput = null;
            ListViewItem fli;

            // Both dialogs are created before the try block and disposed in finally; the free-text
            // dialog is reused for every OTHER item in the batch.
            MDAO.FORMS.frmMChooser objMChooser = new MDAO.FORMS.frmMChooser(MDAO.CommonFormFunctions.ChooserDataType.SubstanceName, true);
            frmInputFreeText objInputFreeText = new frmInputFreeText("", "Enter the substance name", "Enter other substances", 80);

            Boolean blAddDrug = true;
            Boolean blOtherDrug = false;

            string strIENS;
            string strDrugTxt;
            string strOverDosedDrug;

            try
            {
                // The chooser's Clear button is hidden, and the dialog is shown modally over this
                // form.
                objMChooser.ShowClearButton = false;
                objMChooser.ShowDialog(this);

                if (objMChooser.blCancelled == true)
                    return;

                if (objMChooser.blClear == true)
                {
                    //The list should be cleared
                    lvODUsing.Items.Clear();
                    return;
                }

                // GetUpperBound(0) is -1 for an empty array, so an empty pick returns here without
                // marking the form changed.
                if ((objMChooser.SelectedItems == null) || (objMChooser.SelectedItems.GetUpperBound(0) < 0))
                {
                    return;
                }

                SetDataChanged(true);

                for (int i = 0; i <= objMChooser.SelectedItems.GetUpperBound(0); i++)
                {
                    blAddDrug = true;
                    blOtherDrug = false;

                    // The length guard keeps Substring from throwing on item texts shorter than
                    // five characters.
                    if ((objMChooser.SelectedItems[i].Length >= 5) && (objMChooser.SelectedItems[i].Substring(0, 5).ToUpper() == "OTHER"))
                        blOtherDrug = true;

                    strUserInput = "";
                    if (blOtherDrug)
                    {
                        objInputFreeText.ShowDialog(this);
                        if ((objInputFreeText.UserInput == null) || (objInputFreeText.UserInput.Trim() == ""))
                        {
                            MessageBox.Show("You didn't enter anything, so the drug will NOT be added.  You must enter a drug name or description for all OTHER type drugs", "Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            break;
                        }
                        else
                        {
                            strUserInput = objInputFreeText.UserInput;
                        }
                    }

                    // Checks each pick against every existing row. A plain item is a duplicate
                    // when its IEN equals column 1. An OTHER item is a duplicate only when the IEN
                    // matches and the typed name equals column 5, so two OTHER rows with the same
                    // IEN but different names are both kept. The scan also sees rows added earlier
                    // in the same batch.
                    for (int ii = 0; ii <= lvODUsing.Items.Count - 1; ii++)
                    {
                        strIENS = lvODUsing.Items[ii].SubItems[1].Text;
                        strDrugTxt = lvODUsing.Items[ii].SubItems[2].Text;
                        strOverDosedDrug = lvODUsing.Items[ii].SubItems[5].Text;

                        if (blOtherDrug)
                        {
                            if ((objMChooser.SelectedIENs[i] == strIENS) && (strUserInput == strOverDosedDrug))
                            {
                                MessageBox.Show("The '" + strDrugTxt + "' substance '" + strUserInput + "' is already on the overdose drugs list and will not be duplicated.", "Duplicate item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                blAddDrug = false;
                            }
                        }
                        else
                        {
                            if (objMChooser.SelectedIENs[i] == strIENS)
                            {
                                MessageBox.Show("The substance '" + strDrugTxt + "' is already on the overdose drugs list and will not be duplicated.", "Duplicate item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                blAddDrug = false;
                            }
                        }
                    }

                    // blAddDrug stays true unless a duplicate was found, and only then is the
                    // row added.
                    if (blAddDrug)
                    {
                        // The row text is the index within this batch, so it restarts at 0 on
                        // every add and is not unique across the list.
                        fli = lvODUsing.Items.Add(i.ToString());

                        //0 is the line item
                        //1 is the IEN for the User selected item
                        fli.SubItems.Add(objMChooser.SelectedIENs[i]);
                        //2 is the subItem displayed on the list view
                        fli.SubItems.Add(objMChooser.SelectedItems[i]);
                        //3 is left empty
                        fli.SubItems.Add("");
                        //4 is the original IEN of the selected item
                        fli.SubItems.Add(objMChooser.SelectedIENs[i]);
                        //5 is any user entered data for OTHER items
                        fli.SubItems.Add(strUserInput);
                    }
                }
                return;
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
                return;
            }
            finally
            {
                objMChooser.Dispose();
                objInputFreeText.Dispose();
            }
        }

        /// <summary>
        /// Follows the same flow as btnODUsingAdd_Click, using the SubstanceType chooser and
        /// lvSASubstances. It uses the same six-column row layout and the same duplicate rules.
        /// </summary>
        private void btnSAAdd_Click(object sender, System.EventArgs e)
        {
            ListViewItem fli;

            MDAO.FORMS.frmMChooser objMChooser = new MDAO.FORMS.frmMChooser(MDAO.CommonFormFunctions.ChooserDataType.SubstanceType, true);
            frmInputFreeText objInputFreeText = new frmInputFreeText("", "Enter the drug name", "Enter other drug types", 80);

            string strUserInput = null;
            string strSubstanceType = null;
            string strSubstanceTxt = null;
            string strOtherSubstance = null;

            Boolean blIsOther = false;
            Boolean blAddDrug = false;

            try
            {
                objMChooser.ShowClearButton = false;
                objMChooser.ShowDialog(this);

                if (objMChooser.blCancelled == true)
                    return;

                if (objMChooser.blClear == true)
                {
                    //The list should be cleared
                    this.lvSASubstances.Items.Clear();
                    return;
                }

                if ((objMChooser.SelectedItems == null) || (objMChooser.SelectedItems.GetUpperBound(0) < 0))
                    return;

                SetDataChanged(true);

                for (int i = 0; i <= objMChooser.SelectedItems.GetUpperBound(0); i++)
                {
                    blIsOther = false;
                    if ((objMChooser.SelectedItems[i].Length >= 5) && (objMChooser.SelectedItems[i].Substring(0, 5).ToUpper() == "OTHER"))
                        blIsOther = true;

                    strUserInput = "";
                    if (blIsOther)
                    {
                        //They selected "Other"
                        objInputFreeText.ShowDialog(this);
                        if ((objInputFreeText.UserInput == null) || (objInputFreeText.UserInput.Trim() == ""))
                        {
                            MessageBox.Show("You didn't enter anything, so the drug will NOT be added.  You must enter a drug name or description for all OTHER type drugs", "Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            // break stops the whole batch, not just this item; picks already added
                            // stay in the list.
                            break;
                        }
                        else
                        {
                            //They entered something
                            strUserInput = objInputFreeText.UserInput;
                        }
                    }

                    // Assumes the item will be added unless the scan below finds a duplicate.
                    blAddDrug = true;

                    for (int ii = 0; ii <= this.lvSASubstances.Items.Count - 1; ii++)
                    {
                        //1 is the substance type ien
                        //2 is the displayed substance text
                        //5 is the user entered text for OTHER items
                        strSubstanceType = this.lvSASubstances.Items[ii].SubItems[1].Text;
                        strSubstanceTxt = this.lvSASubstances.Items[ii].SubItems[2].Text;
                        strOtherSubstance = this.lvSASubstances.Items[ii].SubItems[5].Text;

                        if (blIsOther)
                        {
                            // An OTHER item counts as a duplicate only when both the type IEN and
                            // the typed name match an existing row.
                            if ((objMChooser.SelectedIENs[i] == strSubstanceType) && (strUserInput == strOtherSubstance))
                            {
                                MessageBox.Show("The '" + strSubstanceTxt + "' substance '" + strUserInput + "' is already on the substances list and will not be duplicated.", "Duplicate item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                blAddDrug = false;
                            }
                        }
                        else
                        {
                            if (objMChooser.SelectedIENs[i] == strSubstanceType)
                            {
                                MessageBox.Show("The substance '" + strSubstanceTxt + "' is already on the substances list and will not be duplicated.", "Duplicate item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                blAddDrug = false;
                            }
                        }
                    }

                    if (blAddDrug)
                    {
                        // Columns match the overdose list: 0 holds the batch index, 1 and 4 the
                        // IEN, 2 the display text, 3 is empty, and 5 holds the typed name.
                        fli = this.lvSASubstances.Items.Add(i.ToString());
                        fli.SubItems.Add(objMChooser.SelectedIENs[i]);
                        fli.SubItems.Add(objMChooser.SelectedItems[i]); //display string
                        fli.SubItems.Add("");
                        fli.SubItems.Add(objMChooser.SelectedIENs[i]); //save the drug ien for later
                        fli.SubItems.Add(strUserInput); //user input if they chose 'OTHER' earlier
                    }
                }
                return;

            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
                return;
            }
            finally
            {
                objMChooser.Dispose();
                objInputFreeText.Dispose();
            }
        }

        /// <summary>
        /// Ticking Overdose shows and enables grpOD and clears the method Unknown box. Unticking
        /// hides and disables the group but leaves the lvODUsing rows in place.
        /// </summary>
        private void chkMethodOverdose_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                if (this.chkMethodOverdose.Checked == true)
                {
                    grpOD.Visible = true;
                    grpOD.Enabled = true;
                    CheckMethods();
                }
                else
                {
                    grpOD.Visible = false;
                    grpOD.Enabled = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Ticking Other opens txtMethodOther for typing and clears Unknown. Unticking clears the
        /// text, so no other-method text survives.
        /// </summary>
        private void chkMethodOther_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                if (this.chkMethodOther.Checked == true)
                {
                    txtMethodOther.ReadOnly = false;
                    txtMethodOther.Enabled = true;
                    txtMethodOther.Visible = true;
                    txtMethodOther.Focus();
                    CheckMethods();
                }
                else
                {
                    txtMethodOther.Clear();
                    txtMethodOther.ReadOnly = true;
                    txtMethodOther.Enabled = false;
                    txtMethodOther.Visible = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Keeps the three substance-use boxes mutually exclusive. Ticking Alcohol and Drugs shows
        /// grpSubstanceUse and unchecks None and Unknown. Those assignments raise their own
        /// handlers, which act only on a true value, so nothing cascades back.
        /// </summary>
        private void chkSAAlcoholAndDrugs_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                if (this.chkSAAlcoholAndDrugs.Checked == true)
                {
                    grpSubstanceUse.Enabled = true;
                    grpSubstanceUse.Visible = true;
                    chkSANone.Checked = false;
                    chkSAUnknown.Checked = false;
                }
                else
                {
                    grpSubstanceUse.Enabled = false;
                    grpSubstanceUse.Visible = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Ticking None unchecks Unknown and Alcohol and Drugs, and the latter's handler then hides
        /// grpSubstanceUse. Unticking None changes nothing else.
        /// </summary>
        private void chkSANone_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                if (this.chkSANone.Checked == true)
                {
                    chkSAUnknown.Checked = false;
                    chkSAAlcoholAndDrugs.Checked = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Mirrors chkSANone_CheckedChanged for the Unknown box.
        /// </summary>
        private void chkSAUnknown_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                if (this.chkSAUnknown.Checked == true)
                {
                    chkSANone.Checked = false;
                    chkSAAlcoholAndDrugs.Checked = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Ticking Other shows txtCFOther and clears the factor Unknown box through CheckCF.
        /// Unticking clears and hides the text.
        /// </summary>
        private void chkCFOther_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetDataChanged(true);

                if (this.chkCFOther.Checked == true)
                {
                    this.txtCFOther.ReadOnly = false;
                    this.txtCFOther.Visible = true;
                    this.txtCFOther.Enabled = true;
                    CheckCF();
                }
                else
                {
                    this.txtCFOther.Clear();
                    this.txtCFOther.ReadOnly = true;
                    this.txtCFOther.Visible = false;
                    this.txtCFOther.Enabled = false;
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Asks before emptying lvODUsing; only a Yes answer clears the rows and marks the form
        /// changed.
        /// </summary>
        private void btnODUsingClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Really clear the Overdosed Using list?", "Confirm Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                SetDataChanged(true);
                this.lvODUsing.Items.Clear();
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Asks the same confirmation as the overdose clear, for lvSASubstances.
        /// </summary>
        private void btnSAClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Really clear the Substance Used list?", "Confirm Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                SetDataChanged(true);
                this.lvSASubstances.Items.Clear();

            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Only rows whose display text in column 2 starts with OTHER can be edited, and only their
        /// typed name in column 5 changes; other rows, or no selection, do nothing. The prompt is
        /// prefilled with the current name and allows 255 characters, against 80 when adding.
        /// Cancel or a blank answer leaves both the row and the changed flag untouched.
        /// </summary>
        private void btnODUsingEdit_Click(object sender, System.EventArgs e)
        {
            frmInputFreeText objInputFreeText = null;

            try
            {
                if ((this.lvODUsing.SelectedItems.Count > 0) && (this.lvODUsing.SelectedItems[0].SubItems[2].Text.Length >= 5) && (this.lvODUsing.SelectedItems[0].SubItems[2].Text.Trim().ToUpper().Substring(0, 5) == "OTHER"))
                {
                    objInputFreeText = new frmInputFreeText(this.lvODUsing.SelectedItems[0].SubItems[5].Text, "Enter the name of the overdose drug:", "Enter other overdose drug", 255);
                    objInputFreeText.ShowDialog(this);

                    if ((objInputFreeText.Cancelled) || (objInputFreeText.UserInput == null) || (objInputFreeText.UserInput.Trim() == ""))
                        return;

                    SetDataChanged(true);
                    this.lvODUsing.SelectedItems[0].SubItems[5].Text = objInputFreeText.UserInput;
                    this.lvODUsing.Refresh();
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
            finally
            {
                if (objInputFreeText != null)
                    objInputFreeText.Dispose();
            }

        }

        /// <summary>
        /// Deletes the first selected row after confirmation; with nothing selected it warns and
        /// returns. For OTHER rows the prompt shows the display text and the typed name joined by
        /// ": ".
        /// </summary>
        private void btnODUsingDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.lvODUsing.SelectedItems.Count <= 0)
                {
                    MessageBox.Show("You must select an item to delete", "Nothing selected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                string strDisplay = null;

                if ((this.lvODUsing.SelectedItems[0].SubItems[2].Text.Trim().Length >= 5) && (this.lvODUsing.SelectedItems[0].SubItems[2].Text.Trim().ToUpper().Substring(0, 5) == "OTHER"))
                    strDisplay = this.lvODUsing.SelectedItems[0].SubItems[2].Text.Trim() + ": " + this.lvODUsing.SelectedItems[0].SubItems[5].Text.Trim();
                else
                    strDisplay = this.lvODUsing.SelectedItems[0].SubItems[2].Text.Trim();

                if (MessageBox.Show("Really delete overdose drug '" + strDisplay + "' ?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The form is marked changed only after the row has been removed.
                this.lvODUsing.SelectedItems[0].Remove();
                SetDataChanged(true);
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Applies the same rules as btnODUsingEdit_Click to lvSASubstances.
        /// </summary>
        private void btnSAEdit_Click(object sender, System.EventArgs e)
        {
            frmInputFreeText objInputFreeText = null;

            try
            {
                if ((this.lvSASubstances.SelectedItems.Count > 0) && (this.lvSASubstances.SelectedItems[0].SubItems[2].Text.Length >= 5) && (this.lvSASubstances.SelectedItems[0].SubItems[2].Text.Trim().ToUpper().Substring(0, 5) == "OTHER"))
                {
                    objInputFreeText = new frmInputFreeText(this.lvSASubstances.SelectedItems[0].SubItems[5].Text, "Enter the name of the Substance Used:", "Enter other substance", 255);
                    objInputFreeText.ShowDialog(this);

                    if ((objInputFreeText.Cancelled) || ( objInputFreeText.UserInput == null ) || ( objInputFreeText.UserInput.Trim() == "" ))
                        return;

                    SetDataChanged(true);
                    this.lvSASubstances.SelectedItems[0].SubItems[5].Text = objInputFreeText.UserInput;
                    this.lvSASubstances.Refresh();
                }
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
            finally
            {
                if (objInputFreeText != null)
                    objInputFreeText.Dispose();
            }
        }

        /// <summary>
        /// Follows the same flow as btnODUsingDelete_Click for lvSASubstances, including the
        /// combined display text for OTHER rows.
        /// </summary>
        private void btnSADelete_Click(object sender, System.EventArgs e)
        {
            string strDisplay = null;
            
            try
            {
                if (this.lvSASubstances.SelectedItems.Count <= 0)
                {
                    MessageBox.Show("You must select an item to delete", "Nothing selected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if ((this.lvSASubstances.SelectedItems[0].SubItems[2].Text.Trim().Length >= 5) && (this.lvSASubstances.SelectedItems[0].SubItems[2].Text.Trim().ToUpper().Substring(0, 5) == "OTHER"))
                    strDisplay = this.lvSASubstances.SelectedItems[0].SubItems[2].Text.Trim() + ": " + this.lvSASubstances.SelectedItems[0].SubItems[5].Text.Trim();
                else
                    strDisplay = this.lvSASubstances.SelectedItems[0].SubItems[2].Text.Trim();

                if (MessageBox.Show("Really delete substance '" + strDisplay + "' ?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                this.lvSASubstances.SelectedItems[0].Remove();
                SetDataChanged(true);
            }
            catch ( Exception ex )
            {
                Utility.ShowError(ex.Message);
            }
        }
        #endregion
    }
}
