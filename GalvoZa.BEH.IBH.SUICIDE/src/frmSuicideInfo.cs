/*
 * Builds the incident-entry window's controls and routes every input's change event to a handler
 * on this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MSC.VC.Common;
using vc603.Common;
using vc603.ActiveForms;
using GalvoZa.BEH.MDAO.FORMS;


namespace GalvoZa.BEH.IBH.SUICIDE
{
    public partial class frmSuicideInfo : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Layout stays suspended until all controls are placed; follow-up fields, such as the
        /// overdose list, start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSuicideInfo));
            btnSave = new System.Windows.Forms.Button();
            btnExit = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            this.cdsCommunity = new GalvoZa.BEH.MDAO.FORMS.ctlDataSelector();
            this.cdsProvider = new GalvoZa.BEH.MDAO.FORMS.ctlDataSelector();
            mdpDateOfAct = new CtlMaskedDatePicker();
            label2 = new System.Windows.Forms.Label();
            txtCaseNumber = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            groupBox3 = new System.Windows.Forms.GroupBox();
            txtEduOther = new System.Windows.Forms.TextBox();
            lblHighestGrade = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            cboEducation = new System.Windows.Forms.ComboBox();
            label11 = new System.Windows.Forms.Label();
            cboEmploymentStatus = new System.Windows.Forms.ComboBox();
            label5 = new System.Windows.Forms.Label();
            cboRelationshipStatus = new System.Windows.Forms.ComboBox();
            groupBox5 = new System.Windows.Forms.GroupBox();
            lblOtherLocation = new System.Windows.Forms.Label();
            txtActLocation = new System.Windows.Forms.TextBox();
            label13 = new System.Windows.Forms.Label();
            cboPreviousAttempts = new System.Windows.Forms.ComboBox();
            label9 = new System.Windows.Forms.Label();
            cboLocationOfAct = new System.Windows.Forms.ComboBox();
            label10 = new System.Windows.Forms.Label();
            cboSelfDestructiveAct = new System.Windows.Forms.ComboBox();
            tabSuicide = new System.Windows.Forms.TabControl();
            tabMethod = new System.Windows.Forms.TabPage();
            chkMethodUnknown = new System.Windows.Forms.CheckBox();
            grpOD = new System.Windows.Forms.GroupBox();
            btnODUsingEdit = new System.Windows.Forms.Button();
            btnODUsingClear = new System.Windows.Forms.Button();
            btnODUsingDelete = new System.Windows.Forms.Button();
            btnODUsingAdd = new System.Windows.Forms.Button();
            lvODUsing = new System.Windows.Forms.ListView();
            txtMethodOther = new System.Windows.Forms.TextBox();
            chkMethodOther = new System.Windows.Forms.CheckBox();
            chkMethodOverdose = new System.Windows.Forms.CheckBox();
            chkMethodCarbonMonoxide = new System.Windows.Forms.CheckBox();
            chkMethodStabbing = new System.Windows.Forms.CheckBox();
            chkMethodJumping = new System.Windows.Forms.CheckBox();
            chkMethodMotorVehicle = new System.Windows.Forms.CheckBox();
            chkMethodHanging = new System.Windows.Forms.CheckBox();
            chkMethodGunshot = new System.Windows.Forms.CheckBox();
            tabSubstanceUse = new System.Windows.Forms.TabPage();
            chkSAUnknown = new System.Windows.Forms.CheckBox();
            grpSubstanceUse = new System.Windows.Forms.GroupBox();
            btnSAEdit = new System.Windows.Forms.Button();
            btnSAClear = new System.Windows.Forms.Button();
            btnSADelete = new System.Windows.Forms.Button();
            btnSAAdd = new System.Windows.Forms.Button();
            lvSASubstances = new System.Windows.Forms.ListView();
            label14 = new System.Windows.Forms.Label();
            chkSAAlcoholAndDrugs = new System.Windows.Forms.CheckBox();
            chkSANone = new System.Windows.Forms.CheckBox();
            tabContrib = new System.Windows.Forms.TabPage();
            txtCFOther = new System.Windows.Forms.TextBox();
            chkCFOther = new System.Windows.Forms.CheckBox();
            chkCFUnknown = new System.Windows.Forms.CheckBox();
            chkCFLegal = new System.Windows.Forms.CheckBox();
            chkCFPhysical = new System.Windows.Forms.CheckBox();
            chkCFMental = new System.Windows.Forms.CheckBox();
            chkCFFinancial = new System.Windows.Forms.CheckBox();
            chkCFDivorce = new System.Windows.Forms.CheckBox();
            chkCFSubstanceAbuse = new System.Windows.Forms.CheckBox();
            chkCFOccEduProblem = new System.Windows.Forms.CheckBox();
            chkCFVictimPast = new System.Windows.Forms.CheckBox();
            chkCFVictimCurrent = new System.Windows.Forms.CheckBox();
            chkCFDeathOfFriendOrRelative = new System.Windows.Forms.CheckBox();
            chkCFSuicideFriendOrRelative = new System.Windows.Forms.CheckBox();
            tabNarrative = new System.Windows.Forms.TabPage();
            btnSpellCheckNarrative = new System.Windows.Forms.Button();
            label15 = new System.Windows.Forms.Label();
            txtNarrative = new System.Windows.Forms.TextBox();
            btnPrint = new System.Windows.Forms.Button();
            btnDelete = new System.Windows.Forms.Button();
            groupBox2 = new System.Windows.Forms.GroupBox();
            this.cdsDisposition = new GalvoZa.BEH.MDAO.FORMS.ctlDataSelector();
            lblOtherDisposition = new System.Windows.Forms.Label();
            lblLethality = new System.Windows.Forms.Label();
            cboLethality = new System.Windows.Forms.ComboBox();
            txtDisposition2 = new System.Windows.Forms.TextBox();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox5.SuspendLayout();
            tabSuicide.SuspendLayout();
            tabMethod.SuspendLayout();
            grpOD.SuspendLayout();
            tabSubstanceUse.SuspendLayout();
            grpSubstanceUse.SuspendLayout();
            tabContrib.SuspendLayout();
            tabNarrative.SuspendLayout();
            groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            btnSave.Location = new System.Drawing.Point(459, 569);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(144, 32);
            btnSave.TabIndex = 5;
            btnSave.Text = "&Save";
            btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            btnExit.Location = new System.Drawing.Point(307, 569);
            btnExit.Name = "btnExit";
            btnExit.Size = new System.Drawing.Size(144, 32);
            btnExit.TabIndex = 6;
            btnExit.Text = "&Close";
            btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.cdsCommunity);
            groupBox1.Controls.Add(this.cdsProvider);
            groupBox1.Controls.Add(mdpDateOfAct);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(txtCaseNumber);
            groupBox1.Controls.Add(label1);
            groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            groupBox1.ForeColor = System.Drawing.Color.Brown;
            groupBox1.Location = new System.Drawing.Point(8, 2);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(712, 88);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // cdsCommunity
            // 
            this.cdsCommunity.dataDataType = MDAOFunctions.ChooserDataType.NONE;
            this.cdsCommunity.fmtButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsCommunity.fmtButtonForeColor = System.Drawing.Color.Black;
            this.cdsCommunity.fmtChooserDataTypeCaption = null;
            this.cdsCommunity.fmtChooserFilterCaption = null;
            this.cdsCommunity.fmtChooserFormCaption = null;
            this.cdsCommunity.fmtLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsCommunity.fmtLabelForeColor = System.Drawing.Color.Firebrick;
            this.cdsCommunity.fmtLabelText = "Community Where Act Occurred";
            this.cdsCommunity.fmtLabelWidth = 200;
            this.cdsCommunity.fmtTextBoxFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsCommunity.fmtTextBoxForeColor = System.Drawing.Color.Blue;
            this.cdsCommunity.fmtTextBoxWidth = 162;
            this.cdsCommunity.Location = new System.Drawing.Point(312, 56);
            this.cdsCommunity.MRULookupType = MRUFunctions.MRULookupType.nativeFormatEntries;
            this.cdsCommunity.MRUPersonOrUserIEN = null;
            this.cdsCommunity.Name = "cdsCommunity";
            this.cdsCommunity.optAllowMultiSelect = false;
            this.cdsCommunity.optAllowTextBoxEdit = false;
            this.cdsCommunity.optShowClearButton = true;
            this.cdsCommunity.Size = new System.Drawing.Size(394, 23);
            this.cdsCommunity.TabIndex = 3;
            this.cdsCommunity.SelectedItemChanged += new GalvoZa.BEH.MDAO.FORMS.ctlDataSelector.SelectedItemChangedEventHandler(this.cdsCommunity_SelectedItemChanged);
            // 
            // cdsProvider
            // 
            this.cdsProvider.dataDataType = MDAOFunctions.ChooserDataType.NONE;
            this.cdsProvider.fmtButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsProvider.fmtButtonForeColor = System.Drawing.Color.Black;
            this.cdsProvider.fmtChooserDataTypeCaption = null;
            this.cdsProvider.fmtChooserFilterCaption = null;
            this.cdsProvider.fmtChooserFormCaption = null;
            this.cdsProvider.fmtLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsProvider.fmtLabelForeColor = System.Drawing.Color.Firebrick;
            this.cdsProvider.fmtLabelText = "Provider";
            this.cdsProvider.fmtLabelWidth = 72;
            this.cdsProvider.fmtTextBoxFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsProvider.fmtTextBoxForeColor = System.Drawing.Color.Blue;
            this.cdsProvider.fmtTextBoxWidth = 290;
            this.cdsProvider.Location = new System.Drawing.Point(312, 24);
            this.cdsProvider.MRULookupType = MRUFunctions.MRULookupType.nativeFormatEntries;
            this.cdsProvider.MRUPersonOrUserIEN = null;
            this.cdsProvider.Name = "cdsProvider";
            this.cdsProvider.optAllowMultiSelect = false;
            this.cdsProvider.optAllowTextBoxEdit = false;
            this.cdsProvider.optShowClearButton = true;
            this.cdsProvider.Size = new System.Drawing.Size(394, 23);
            this.cdsProvider.TabIndex = 1;
            this.cdsProvider.SelectedItemChanged += new GalvoZa.BEH.MDAO.FORMS.ctlDataSelector.SelectedItemChangedEventHandler(this.cdsProvider_SelectedItemChanged);
            // 
            // mdpDateOfAct
            // 
            mdpDateOfAct.AllowFutureDates = false;
            mdpDateOfAct.AllowPastDates = true;
            mdpDateOfAct.DateTimeFormat = CtlMaskedDatePicker.DateTimeFormatType.dtMM_DD_YYYY;
            mdpDateOfAct.DateValue = new System.DateTime(2006, 12, 19, 0, 0, 0, 0);
            mdpDateOfAct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            mdpDateOfAct.ForeColor = System.Drawing.Color.Black;
            mdpDateOfAct.Location = new System.Drawing.Point(136, 56);
            mdpDateOfAct.MaxDate = new System.DateTime(2006, 12, 19, 0, 0, 0, 0);
            mdpDateOfAct.MinDate = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
            mdpDateOfAct.Name = "mdpDateOfAct";
            mdpDateOfAct.ShowClearButton = true;
            mdpDateOfAct.Size = new System.Drawing.Size(176, 24);
            mdpDateOfAct.TabIndex = 2;
            mdpDateOfAct.DateValueChanged += new MSC.VC.Common.CtlMaskedDatePicker.DateValueChangedEventHandler(this.mdpDateOfAct_DateValueChanged);
            // 
            // label2
            // 
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            label2.ForeColor = System.Drawing.Color.Firebrick;
            label2.Location = new System.Drawing.Point(8, 56);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(88, 23);
            label2.TabIndex = 9;
            label2.Text = "Date of Act";
            // 
            // txtCaseNumber
            // 
            txtCaseNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            txtCaseNumber.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            txtCaseNumber.Location = new System.Drawing.Point(136, 24);
            txtCaseNumber.MaxLength = 20;
            txtCaseNumber.Name = "txtCaseNumber";
            txtCaseNumber.Size = new System.Drawing.Size(100, 22);
            txtCaseNumber.TabIndex = 0;
            txtCaseNumber.TextChanged += new System.EventHandler(this.txtCaseNumber_TextChanged);
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label1.ForeColor = System.Drawing.Color.Firebrick;
            label1.Location = new System.Drawing.Point(8, 24);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(136, 23);
            label1.TabIndex = 7;
            label1.Text = "Local Case Number";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(txtEduOther);
            groupBox3.Controls.Add(lblHighestGrade);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(cboEducation);
            groupBox3.Controls.Add(label11);
            groupBox3.Controls.Add(cboEmploymentStatus);
            groupBox3.Controls.Add(label5);
            groupBox3.Controls.Add(cboRelationshipStatus);
            groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            groupBox3.ForeColor = System.Drawing.Color.Brown;
            groupBox3.Location = new System.Drawing.Point(8, 89);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(712, 104);
            groupBox3.TabIndex = 1;
            groupBox3.TabStop = false;
            // 
            // txtEduOther
            // 
            txtEduOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            txtEduOther.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            txtEduOther.Location = new System.Drawing.Point(528, 56);
            txtEduOther.MaxLength = 80;
            txtEduOther.Name = "txtEduOther";
            txtEduOther.ReadOnly = true;
            txtEduOther.Size = new System.Drawing.Size(56, 22);
            txtEduOther.TabIndex = 3;
            txtEduOther.Visible = false;
            txtEduOther.TextChanged += new System.EventHandler(this.txtEduOther_TextChanged);
            // 
            // lblHighestGrade
            // 
            lblHighestGrade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lblHighestGrade.ForeColor = System.Drawing.Color.Firebrick;
            lblHighestGrade.Location = new System.Drawing.Point(384, 48);
            lblHighestGrade.Name = "lblHighestGrade";
            lblHighestGrade.Size = new System.Drawing.Size(136, 48);
            lblHighestGrade.TabIndex = 14;
            lblHighestGrade.Text = "(if less than 12 years, highest grade completed)";
            lblHighestGrade.Visible = false;
            // 
            // label8
            // 
            label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label8.ForeColor = System.Drawing.Color.Firebrick;
            label8.Location = new System.Drawing.Point(384, 24);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(104, 23);
            label8.TabIndex = 13;
            label8.Text = "Education Level";
            // 
            // cboEducation
            // 
            cboEducation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboEducation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            cboEducation.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            cboEducation.Location = new System.Drawing.Point(496, 24);
            cboEducation.Name = "cboEducation";
            cboEducation.Size = new System.Drawing.Size(208, 24);
            cboEducation.TabIndex = 2;
            cboEducation.SelectedIndexChanged += new System.EventHandler(this.cboEducation_SelectedIndexChanged);
            // 
            // label11
            // 
            label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label11.ForeColor = System.Drawing.Color.Firebrick;
            label11.Location = new System.Drawing.Point(8, 56);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(136, 23);
            label11.TabIndex = 10;
            label11.Text = "Employment Status";
            // 
            // cboEmploymentStatus
            // 
            cboEmploymentStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboEmploymentStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            cboEmploymentStatus.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            cboEmploymentStatus.Location = new System.Drawing.Point(160, 56);
            cboEmploymentStatus.Name = "cboEmploymentStatus";
            cboEmploymentStatus.Size = new System.Drawing.Size(216, 24);
            cboEmploymentStatus.TabIndex = 1;
            cboEmploymentStatus.SelectedIndexChanged += new System.EventHandler(this.cboEmploymentStatus_SelectedIndexChanged);
            // 
            // label5
            // 
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label5.ForeColor = System.Drawing.Color.Firebrick;
            label5.Location = new System.Drawing.Point(8, 24);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(136, 23);
            label5.TabIndex = 8;
            label5.Text = "Relationship Status";
            // 
            // cboRelationshipStatus
            // 
            cboRelationshipStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboRelationshipStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            cboRelationshipStatus.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            cboRelationshipStatus.Location = new System.Drawing.Point(160, 24);
            cboRelationshipStatus.Name = "cboRelationshipStatus";
            cboRelationshipStatus.Size = new System.Drawing.Size(216, 24);
            cboRelationshipStatus.TabIndex = 0;
            cboRelationshipStatus.SelectedIndexChanged += new System.EventHandler(this.cboRelationshipStatus_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(lblOtherLocation);
            groupBox5.Controls.Add(txtActLocation);
            groupBox5.Controls.Add(label13);
            groupBox5.Controls.Add(cboPreviousAttempts);
            groupBox5.Controls.Add(label9);
            groupBox5.Controls.Add(cboLocationOfAct);
            groupBox5.Controls.Add(label10);
            groupBox5.Controls.Add(cboSelfDestructiveAct);
            groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            groupBox5.ForeColor = System.Drawing.Color.Brown;
            groupBox5.Location = new System.Drawing.Point(8, 192);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new System.Drawing.Size(712, 88);
            groupBox5.TabIndex = 2;
            groupBox5.TabStop = false;
            // 
            // lblOtherLocation
            // 
            lblOtherLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lblOtherLocation.ForeColor = System.Drawing.Color.Firebrick;
            lblOtherLocation.Location = new System.Drawing.Point(392, 56);
            lblOtherLocation.Name = "lblOtherLocation";
            lblOtherLocation.Size = new System.Drawing.Size(104, 23);
            lblOtherLocation.TabIndex = 19;
            lblOtherLocation.Text = "Specify location";
            lblOtherLocation.Visible = false;
            // 
            // txtActLocation
            // 
            txtActLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            txtActLocation.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            txtActLocation.Location = new System.Drawing.Point(496, 56);
            txtActLocation.MaxLength = 80;
            txtActLocation.Name = "txtActLocation";
            txtActLocation.Size = new System.Drawing.Size(208, 22);
            txtActLocation.TabIndex = 3;
            txtActLocation.Visible = false;
            txtActLocation.TextChanged += new System.EventHandler(this.txtActLocation_TextChanged);
            // 
            // label13
            // 
            label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label13.ForeColor = System.Drawing.Color.Firebrick;
            label13.Location = new System.Drawing.Point(448, 24);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(120, 23);
            label13.TabIndex = 16;
            label13.Text = "Previous Attempts";
            // 
            // cboPreviousAttempts
            // 
            cboPreviousAttempts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboPreviousAttempts.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            cboPreviousAttempts.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            cboPreviousAttempts.Location = new System.Drawing.Point(568, 24);
            cboPreviousAttempts.Name = "cboPreviousAttempts";
            cboPreviousAttempts.Size = new System.Drawing.Size(136, 24);
            cboPreviousAttempts.TabIndex = 1;
            cboPreviousAttempts.SelectedIndexChanged += new System.EventHandler(this.cboPreviousAttempts_SelectedIndexChanged);
            // 
            // label9
            // 
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label9.ForeColor = System.Drawing.Color.Firebrick;
            label9.Location = new System.Drawing.Point(8, 56);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(104, 23);
            label9.TabIndex = 10;
            label9.Text = "Location of Act";
            // 
            // cboLocationOfAct
            // 
            cboLocationOfAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboLocationOfAct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            cboLocationOfAct.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            cboLocationOfAct.Location = new System.Drawing.Point(136, 56);
            cboLocationOfAct.Name = "cboLocationOfAct";
            cboLocationOfAct.Size = new System.Drawing.Size(248, 24);
            cboLocationOfAct.TabIndex = 2;
            cboLocationOfAct.SelectedIndexChanged += new System.EventHandler(this.cboLocationOfAct_SelectedIndexChanged);
            // 
            // label10
            // 
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label10.ForeColor = System.Drawing.Color.Firebrick;
            label10.Location = new System.Drawing.Point(8, 24);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(128, 23);
            label10.TabIndex = 8;
            label10.Text = "Self Destructive Act";
            // 
            // cboSelfDestructiveAct
            // 
            cboSelfDestructiveAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboSelfDestructiveAct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            cboSelfDestructiveAct.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            cboSelfDestructiveAct.Location = new System.Drawing.Point(136, 24);
            cboSelfDestructiveAct.Name = "cboSelfDestructiveAct";
            cboSelfDestructiveAct.Size = new System.Drawing.Size(304, 24);
            cboSelfDestructiveAct.TabIndex = 0;
            cboSelfDestructiveAct.SelectedIndexChanged += new System.EventHandler(this.cboSelfDestructiveAct_SelectedIndexChanged);
            // 
            // tabSuicide
            // 
            tabSuicide.Controls.Add(tabMethod);
            tabSuicide.Controls.Add(tabSubstanceUse);
            tabSuicide.Controls.Add(tabContrib);
            tabSuicide.Controls.Add(tabNarrative);
            tabSuicide.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            tabSuicide.Location = new System.Drawing.Point(8, 366);
            tabSuicide.Name = "tabSuicide";
            tabSuicide.SelectedIndex = 0;
            tabSuicide.Size = new System.Drawing.Size(712, 200);
            tabSuicide.TabIndex = 4;
            tabSuicide.SelectedIndexChanged += new System.EventHandler(this.tabSuicide_SelectedIndexChanged);
            // 
            // tabMethod
            // 
            tabMethod.Controls.Add(chkMethodUnknown);
            tabMethod.Controls.Add(grpOD);
            tabMethod.Controls.Add(txtMethodOther);
            tabMethod.Controls.Add(chkMethodOther);
            tabMethod.Controls.Add(chkMethodOverdose);
            tabMethod.Controls.Add(chkMethodCarbonMonoxide);
            tabMethod.Controls.Add(chkMethodStabbing);
            tabMethod.Controls.Add(chkMethodJumping);
            tabMethod.Controls.Add(chkMethodMotorVehicle);
            tabMethod.Controls.Add(chkMethodHanging);
            tabMethod.Controls.Add(chkMethodGunshot);
            tabMethod.ForeColor = System.Drawing.Color.Firebrick;
            tabMethod.Location = new System.Drawing.Point(4, 25);
            tabMethod.Name = "tabMethod";
            tabMethod.Size = new System.Drawing.Size(704, 171);
            tabMethod.TabIndex = 0;
            tabMethod.Text = "Method";
            // 
            // chkMethodUnknown
            // 
            chkMethodUnknown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodUnknown.ForeColor = System.Drawing.Color.Brown;
            chkMethodUnknown.Location = new System.Drawing.Point(176, 64);
            chkMethodUnknown.Name = "chkMethodUnknown";
            chkMethodUnknown.Size = new System.Drawing.Size(104, 24);
            chkMethodUnknown.TabIndex = 7;
            chkMethodUnknown.Text = "Unknown";
            chkMethodUnknown.CheckedChanged += new System.EventHandler(this.chkMethodUnknown_CheckedChanged);
            // 
            // grpOD
            // 
            grpOD.Controls.Add(btnODUsingEdit);
            grpOD.Controls.Add(btnODUsingClear);
            grpOD.Controls.Add(btnODUsingDelete);
            grpOD.Controls.Add(btnODUsingAdd);
            grpOD.Controls.Add(lvODUsing);
            grpOD.Enabled = false;
            grpOD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            grpOD.ForeColor = System.Drawing.Color.Firebrick;
            grpOD.Location = new System.Drawing.Point(368, 8);
            grpOD.Name = "grpOD";
            grpOD.Size = new System.Drawing.Size(328, 152);
            grpOD.TabIndex = 10;
            grpOD.TabStop = false;
            grpOD.Text = "Overdosed Using ";
            grpOD.Visible = false;
            // 
            // btnODUsingEdit
            // 
            btnODUsingEdit.Enabled = false;
            btnODUsingEdit.ForeColor = System.Drawing.Color.Black;
            btnODUsingEdit.Location = new System.Drawing.Point(88, 120);
            btnODUsingEdit.Name = "btnODUsingEdit";
            btnODUsingEdit.Size = new System.Drawing.Size(72, 24);
            btnODUsingEdit.TabIndex = 2;
            btnODUsingEdit.Text = "Edit";
            btnODUsingEdit.Click += new System.EventHandler(this.btnODUsingEdit_Click);
            // 
            // btnODUsingClear
            // 
            btnODUsingClear.ForeColor = System.Drawing.Color.Black;
            btnODUsingClear.Location = new System.Drawing.Point(240, 120);
            btnODUsingClear.Name = "btnODUsingClear";
            btnODUsingClear.Size = new System.Drawing.Size(80, 24);
            btnODUsingClear.TabIndex = 4;
            btnODUsingClear.Text = "Clear";
            btnODUsingClear.Click += new System.EventHandler(this.btnODUsingClear_Click);
            // 
            // btnODUsingDelete
            // 
            btnODUsingDelete.Enabled = false;
            btnODUsingDelete.ForeColor = System.Drawing.Color.Black;
            btnODUsingDelete.Location = new System.Drawing.Point(160, 120);
            btnODUsingDelete.Name = "btnODUsingDelete";
            btnODUsingDelete.Size = new System.Drawing.Size(80, 24);
            btnODUsingDelete.TabIndex = 3;
            btnODUsingDelete.Text = "Delete";
            btnODUsingDelete.Click += new System.EventHandler(this.btnODUsingDelete_Click);
            // 
            // btnODUsingAdd
            // 
            btnODUsingAdd.ForeColor = System.Drawing.Color.Black;
            btnODUsingAdd.Location = new System.Drawing.Point(8, 120);
            btnODUsingAdd.Name = "btnODUsingAdd";
            btnODUsingAdd.Size = new System.Drawing.Size(80, 24);
            btnODUsingAdd.TabIndex = 1;
            btnODUsingAdd.Text = "Add";
            btnODUsingAdd.Click += new System.EventHandler(this.btnODUsingAdd_Click);
            // 
            // lvODUsing
            // 
            lvODUsing.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            lvODUsing.FullRowSelect = true;
            lvODUsing.HideSelection = false;
            lvODUsing.Location = new System.Drawing.Point(8, 24);
            lvODUsing.MultiSelect = false;
            lvODUsing.Name = "lvODUsing";
            lvODUsing.Size = new System.Drawing.Size(312, 96);
            lvODUsing.TabIndex = 0;
            lvODUsing.UseCompatibleStateImageBehavior = false;
            lvODUsing.View = System.Windows.Forms.View.Details;
            lvODUsing.SelectedIndexChanged += new System.EventHandler(this.lvODUsing_SelectedIndexChanged);
            // 
            // txtMethodOther
            // 
            txtMethodOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            txtMethodOther.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            txtMethodOther.Location = new System.Drawing.Point(176, 112);
            txtMethodOther.MaxLength = 80;
            txtMethodOther.Name = "txtMethodOther";
            txtMethodOther.ReadOnly = true;
            txtMethodOther.Size = new System.Drawing.Size(176, 22);
            txtMethodOther.TabIndex = 9;
            txtMethodOther.Visible = false;
            txtMethodOther.TextChanged += new System.EventHandler(this.txtMethodOther_TextChanged);
            txtMethodOther.Leave += new System.EventHandler(this.txtMethodOther_Leave);
            // 
            // chkMethodOther
            // 
            chkMethodOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodOther.ForeColor = System.Drawing.Color.Brown;
            chkMethodOther.Location = new System.Drawing.Point(176, 88);
            chkMethodOther.Name = "chkMethodOther";
            chkMethodOther.Size = new System.Drawing.Size(104, 24);
            chkMethodOther.TabIndex = 8;
            chkMethodOther.Text = "Other";
            chkMethodOther.CheckedChanged += new System.EventHandler(this.chkMethodOther_CheckedChanged);
            // 
            // chkMethodOverdose
            // 
            chkMethodOverdose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodOverdose.ForeColor = System.Drawing.Color.Brown;
            chkMethodOverdose.Location = new System.Drawing.Point(176, 40);
            chkMethodOverdose.Name = "chkMethodOverdose";
            chkMethodOverdose.Size = new System.Drawing.Size(104, 24);
            chkMethodOverdose.TabIndex = 6;
            chkMethodOverdose.Text = "Overdose";
            chkMethodOverdose.CheckedChanged += new System.EventHandler(this.chkMethodOverdose_CheckedChanged);
            // 
            // chkMethodCarbonMonoxide
            // 
            chkMethodCarbonMonoxide.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodCarbonMonoxide.ForeColor = System.Drawing.Color.Brown;
            chkMethodCarbonMonoxide.Location = new System.Drawing.Point(176, 16);
            chkMethodCarbonMonoxide.Name = "chkMethodCarbonMonoxide";
            chkMethodCarbonMonoxide.Size = new System.Drawing.Size(136, 24);
            chkMethodCarbonMonoxide.TabIndex = 5;
            chkMethodCarbonMonoxide.Text = "Carbon Monoxide";
            chkMethodCarbonMonoxide.CheckedChanged += new System.EventHandler(this.chkMethodCarbonMonoxide_CheckedChanged);
            // 
            // chkMethodStabbing
            // 
            chkMethodStabbing.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodStabbing.ForeColor = System.Drawing.Color.Brown;
            chkMethodStabbing.Location = new System.Drawing.Point(8, 112);
            chkMethodStabbing.Name = "chkMethodStabbing";
            chkMethodStabbing.Size = new System.Drawing.Size(160, 24);
            chkMethodStabbing.TabIndex = 4;
            chkMethodStabbing.Text = "Stabbing/Laceration";
            chkMethodStabbing.CheckedChanged += new System.EventHandler(this.chkMethodStabbing_CheckedChanged);
            // 
            // chkMethodJumping
            // 
            chkMethodJumping.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodJumping.ForeColor = System.Drawing.Color.Brown;
            chkMethodJumping.Location = new System.Drawing.Point(8, 88);
            chkMethodJumping.Name = "chkMethodJumping";
            chkMethodJumping.Size = new System.Drawing.Size(104, 24);
            chkMethodJumping.TabIndex = 3;
            chkMethodJumping.Text = "Jumping";
            chkMethodJumping.CheckedChanged += new System.EventHandler(this.chkMethodJumping_CheckedChanged);
            // 
            // chkMethodMotorVehicle
            // 
            chkMethodMotorVehicle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodMotorVehicle.ForeColor = System.Drawing.Color.Brown;
            chkMethodMotorVehicle.Location = new System.Drawing.Point(8, 64);
            chkMethodMotorVehicle.Name = "chkMethodMotorVehicle";
            chkMethodMotorVehicle.Size = new System.Drawing.Size(120, 24);
            chkMethodMotorVehicle.TabIndex = 2;
            chkMethodMotorVehicle.Text = "Motor Vehicle";
            chkMethodMotorVehicle.CheckedChanged += new System.EventHandler(this.chkMethodMotorVehicle_CheckedChanged);
            // 
            // chkMethodHanging
            // 
            chkMethodHanging.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodHanging.ForeColor = System.Drawing.Color.Brown;
            chkMethodHanging.Location = new System.Drawing.Point(8, 40);
            chkMethodHanging.Name = "chkMethodHanging";
            chkMethodHanging.Size = new System.Drawing.Size(104, 24);
            chkMethodHanging.TabIndex = 1;
            chkMethodHanging.Text = "Hanging";
            chkMethodHanging.CheckedChanged += new System.EventHandler(this.chkMethodHanging_CheckedChanged);
            // 
            // chkMethodGunshot
            // 
            chkMethodGunshot.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkMethodGunshot.ForeColor = System.Drawing.Color.Brown;
            chkMethodGunshot.Location = new System.Drawing.Point(8, 16);
            chkMethodGunshot.Name = "chkMethodGunshot";
            chkMethodGunshot.Size = new System.Drawing.Size(104, 24);
            chkMethodGunshot.TabIndex = 0;
            chkMethodGunshot.Text = "Gunshot";
            chkMethodGunshot.CheckedChanged += new System.EventHandler(this.chkMethodGunshot_CheckedChanged);
            // 
            // tabSubstanceUse
            // 
            tabSubstanceUse.Controls.Add(chkSAUnknown);
            tabSubstanceUse.Controls.Add(grpSubstanceUse);
            tabSubstanceUse.Controls.Add(label14);
            tabSubstanceUse.Controls.Add(chkSAAlcoholAndDrugs);
            tabSubstanceUse.Controls.Add(chkSANone);
            tabSubstanceUse.ForeColor = System.Drawing.Color.Firebrick;
            tabSubstanceUse.Location = new System.Drawing.Point(4, 25);
            tabSubstanceUse.Name = "tabSubstanceUse";
            tabSubstanceUse.Size = new System.Drawing.Size(704, 171);
            tabSubstanceUse.TabIndex = 1;
            tabSubstanceUse.Text = "Substance Use";
            // 
            // chkSAUnknown
            // 
            chkSAUnknown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkSAUnknown.ForeColor = System.Drawing.Color.Brown;
            chkSAUnknown.Location = new System.Drawing.Point(48, 104);
            chkSAUnknown.Name = "chkSAUnknown";
            chkSAUnknown.Size = new System.Drawing.Size(104, 24);
            chkSAUnknown.TabIndex = 2;
            chkSAUnknown.Text = "Unknown";
            chkSAUnknown.CheckedChanged += new System.EventHandler(this.chkSAUnknown_CheckedChanged);
            // 
            // grpSubstanceUse
            // 
            grpSubstanceUse.Controls.Add(btnSAEdit);
            grpSubstanceUse.Controls.Add(btnSAClear);
            grpSubstanceUse.Controls.Add(btnSADelete);
            grpSubstanceUse.Controls.Add(btnSAAdd);
            grpSubstanceUse.Controls.Add(lvSASubstances);
            grpSubstanceUse.Enabled = false;
            grpSubstanceUse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            grpSubstanceUse.Location = new System.Drawing.Point(368, 8);
            grpSubstanceUse.Name = "grpSubstanceUse";
            grpSubstanceUse.Size = new System.Drawing.Size(328, 152);
            grpSubstanceUse.TabIndex = 3;
            grpSubstanceUse.TabStop = false;
            grpSubstanceUse.Text = "Substance(s) Involved";
            grpSubstanceUse.Visible = false;
            // 
            // btnSAEdit
            // 
            btnSAEdit.Enabled = false;
            btnSAEdit.ForeColor = System.Drawing.Color.Black;
            btnSAEdit.Location = new System.Drawing.Point(88, 120);
            btnSAEdit.Name = "btnSAEdit";
            btnSAEdit.Size = new System.Drawing.Size(72, 24);
            btnSAEdit.TabIndex = 2;
            btnSAEdit.Text = "Edit";
            btnSAEdit.Click += new System.EventHandler(this.btnSAEdit_Click);
            // 
            // btnSAClear
            // 
            btnSAClear.ForeColor = System.Drawing.Color.Black;
            btnSAClear.Location = new System.Drawing.Point(240, 120);
            btnSAClear.Name = "btnSAClear";
            btnSAClear.Size = new System.Drawing.Size(80, 24);
            btnSAClear.TabIndex = 4;
            btnSAClear.Text = "Clear";
            btnSAClear.Click += new System.EventHandler(this.btnSAClear_Click);
            // 
            // btnSADelete
            // 
            btnSADelete.Enabled = false;
            btnSADelete.ForeColor = System.Drawing.Color.Black;
            btnSADelete.Location = new System.Drawing.Point(160, 120);
            btnSADelete.Name = "btnSADelete";
            btnSADelete.Size = new System.Drawing.Size(80, 24);
            btnSADelete.TabIndex = 3;
            btnSADelete.Text = "Delete";
            btnSADelete.Click += new System.EventHandler(this.btnSADelete_Click);
            // 
            // btnSAAdd
            // 
            btnSAAdd.ForeColor = System.Drawing.Color.Black;
            btnSAAdd.Location = new System.Drawing.Point(8, 120);
            btnSAAdd.Name = "btnSAAdd";
            btnSAAdd.Size = new System.Drawing.Size(80, 24);
            btnSAAdd.TabIndex = 1;
            btnSAAdd.Text = "Add";
            btnSAAdd.Click += new System.EventHandler(this.btnSAAdd_Click);
            // 
            // lvSASubstances
            // 
            lvSASubstances.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            lvSASubstances.FullRowSelect = true;
            lvSASubstances.HideSelection = false;
            lvSASubstances.Location = new System.Drawing.Point(8, 24);
            lvSASubstances.MultiSelect = false;
            lvSASubstances.Name = "lvSASubstances";
            lvSASubstances.Size = new System.Drawing.Size(312, 96);
            lvSASubstances.TabIndex = 0;
            lvSASubstances.UseCompatibleStateImageBehavior = false;
            lvSASubstances.View = System.Windows.Forms.View.Details;
            lvSASubstances.SelectedIndexChanged += new System.EventHandler(this.lvSASubstances_SelectedIndexChanged);
            // 
            // label14
            // 
            label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label14.ForeColor = System.Drawing.Color.Brown;
            label14.Location = new System.Drawing.Point(24, 16);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(288, 23);
            label14.TabIndex = 17;
            label14.Text = "Substance(s) involved with this incident:";
            // 
            // chkSAAlcoholAndDrugs
            // 
            chkSAAlcoholAndDrugs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkSAAlcoholAndDrugs.ForeColor = System.Drawing.Color.Brown;
            chkSAAlcoholAndDrugs.Location = new System.Drawing.Point(48, 72);
            chkSAAlcoholAndDrugs.Name = "chkSAAlcoholAndDrugs";
            chkSAAlcoholAndDrugs.Size = new System.Drawing.Size(264, 24);
            chkSAAlcoholAndDrugs.TabIndex = 1;
            chkSAAlcoholAndDrugs.Text = "Alcohol and Other Drugs";
            chkSAAlcoholAndDrugs.CheckedChanged += new System.EventHandler(this.chkSAAlcoholAndDrugs_CheckedChanged);
            // 
            // chkSANone
            // 
            chkSANone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkSANone.ForeColor = System.Drawing.Color.Brown;
            chkSANone.Location = new System.Drawing.Point(48, 40);
            chkSANone.Name = "chkSANone";
            chkSANone.Size = new System.Drawing.Size(104, 24);
            chkSANone.TabIndex = 0;
            chkSANone.Text = "None";
            chkSANone.CheckedChanged += new System.EventHandler(this.chkSANone_CheckedChanged);
            // 
            // tabContrib
            // 
            tabContrib.Controls.Add(txtCFOther);
            tabContrib.Controls.Add(chkCFOther);
            tabContrib.Controls.Add(chkCFUnknown);
            tabContrib.Controls.Add(chkCFLegal);
            tabContrib.Controls.Add(chkCFPhysical);
            tabContrib.Controls.Add(chkCFMental);
            tabContrib.Controls.Add(chkCFFinancial);
            tabContrib.Controls.Add(chkCFDivorce);
            tabContrib.Controls.Add(chkCFSubstanceAbuse);
            tabContrib.Controls.Add(chkCFOccEduProblem);
            tabContrib.Controls.Add(chkCFVictimPast);
            tabContrib.Controls.Add(chkCFVictimCurrent);
            tabContrib.Controls.Add(chkCFDeathOfFriendOrRelative);
            tabContrib.Controls.Add(chkCFSuicideFriendOrRelative);
            tabContrib.ForeColor = System.Drawing.Color.Firebrick;
            tabContrib.Location = new System.Drawing.Point(4, 25);
            tabContrib.Name = "tabContrib";
            tabContrib.Size = new System.Drawing.Size(704, 171);
            tabContrib.TabIndex = 2;
            tabContrib.Text = "Contributing Factor(s)";
            // 
            // txtCFOther
            // 
            txtCFOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            txtCFOther.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            txtCFOther.Location = new System.Drawing.Point(512, 120);
            txtCFOther.MaxLength = 80;
            txtCFOther.Multiline = true;
            txtCFOther.Name = "txtCFOther";
            txtCFOther.ReadOnly = true;
            txtCFOther.Size = new System.Drawing.Size(184, 24);
            txtCFOther.TabIndex = 13;
            txtCFOther.Visible = false;
            txtCFOther.TextChanged += new System.EventHandler(this.txtCFOther_TextChanged);
            txtCFOther.Leave += new System.EventHandler(this.txtCFOther_Leave);
            // 
            // chkCFOther
            // 
            chkCFOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFOther.ForeColor = System.Drawing.Color.Brown;
            chkCFOther.Location = new System.Drawing.Point(512, 96);
            chkCFOther.Name = "chkCFOther";
            chkCFOther.Size = new System.Drawing.Size(128, 24);
            chkCFOther.TabIndex = 12;
            chkCFOther.Text = "Other (specify)";
            chkCFOther.CheckedChanged += new System.EventHandler(this.chkCFOther_CheckedChanged);
            // 
            // chkCFUnknown
            // 
            chkCFUnknown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFUnknown.ForeColor = System.Drawing.Color.Brown;
            chkCFUnknown.Location = new System.Drawing.Point(512, 72);
            chkCFUnknown.Name = "chkCFUnknown";
            chkCFUnknown.Size = new System.Drawing.Size(128, 24);
            chkCFUnknown.TabIndex = 11;
            chkCFUnknown.Text = "Unknown";
            chkCFUnknown.CheckedChanged += new System.EventHandler(this.chkCFUnknown_CheckedChanged);
            // 
            // chkCFLegal
            // 
            chkCFLegal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFLegal.ForeColor = System.Drawing.Color.Brown;
            chkCFLegal.Location = new System.Drawing.Point(512, 48);
            chkCFLegal.Name = "chkCFLegal";
            chkCFLegal.Size = new System.Drawing.Size(128, 24);
            chkCFLegal.TabIndex = 10;
            chkCFLegal.Text = "Legal";
            chkCFLegal.CheckedChanged += new System.EventHandler(this.chkCFLegal_CheckedChanged);
            // 
            // chkCFPhysical
            // 
            chkCFPhysical.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFPhysical.ForeColor = System.Drawing.Color.Brown;
            chkCFPhysical.Location = new System.Drawing.Point(272, 117);
            chkCFPhysical.Name = "chkCFPhysical";
            chkCFPhysical.Size = new System.Drawing.Size(192, 24);
            chkCFPhysical.TabIndex = 9;
            chkCFPhysical.Text = "History of Physical Illness";
            chkCFPhysical.CheckedChanged += new System.EventHandler(this.chkCFPhysical_CheckedChanged);
            // 
            // chkCFMental
            // 
            chkCFMental.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFMental.ForeColor = System.Drawing.Color.Brown;
            chkCFMental.Location = new System.Drawing.Point(272, 93);
            chkCFMental.Name = "chkCFMental";
            chkCFMental.Size = new System.Drawing.Size(192, 24);
            chkCFMental.TabIndex = 8;
            chkCFMental.Text = "History of Mental Illness";
            chkCFMental.CheckedChanged += new System.EventHandler(this.chkCFMental_CheckedChanged);
            // 
            // chkCFFinancial
            // 
            chkCFFinancial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFFinancial.ForeColor = System.Drawing.Color.Brown;
            chkCFFinancial.Location = new System.Drawing.Point(272, 69);
            chkCFFinancial.Name = "chkCFFinancial";
            chkCFFinancial.Size = new System.Drawing.Size(192, 24);
            chkCFFinancial.TabIndex = 7;
            chkCFFinancial.Text = "Financial Stress";
            chkCFFinancial.CheckedChanged += new System.EventHandler(this.chkCFFinancial_CheckedChanged);
            // 
            // chkCFDivorce
            // 
            chkCFDivorce.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFDivorce.ForeColor = System.Drawing.Color.Brown;
            chkCFDivorce.Location = new System.Drawing.Point(272, 45);
            chkCFDivorce.Name = "chkCFDivorce";
            chkCFDivorce.Size = new System.Drawing.Size(224, 24);
            chkCFDivorce.TabIndex = 6;
            chkCFDivorce.Text = "Divorce/Separation/Breakup";
            chkCFDivorce.CheckedChanged += new System.EventHandler(this.chkCFDivorce_CheckedChanged);
            // 
            // chkCFSubstanceAbuse
            // 
            chkCFSubstanceAbuse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFSubstanceAbuse.ForeColor = System.Drawing.Color.Brown;
            chkCFSubstanceAbuse.Location = new System.Drawing.Point(272, 21);
            chkCFSubstanceAbuse.Name = "chkCFSubstanceAbuse";
            chkCFSubstanceAbuse.Size = new System.Drawing.Size(288, 24);
            chkCFSubstanceAbuse.TabIndex = 5;
            chkCFSubstanceAbuse.Text = "History of Substance Abuse/Dependency";
            chkCFSubstanceAbuse.CheckedChanged += new System.EventHandler(this.chkCFSubstanceAbuse_CheckedChanged);
            // 
            // chkCFOccEduProblem
            // 
            chkCFOccEduProblem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFOccEduProblem.ForeColor = System.Drawing.Color.Brown;
            chkCFOccEduProblem.Location = new System.Drawing.Point(16, 120);
            chkCFOccEduProblem.Name = "chkCFOccEduProblem";
            chkCFOccEduProblem.Size = new System.Drawing.Size(240, 24);
            chkCFOccEduProblem.TabIndex = 4;
            chkCFOccEduProblem.Text = "Occupational/Educational Problem";
            chkCFOccEduProblem.CheckedChanged += new System.EventHandler(this.chkCFOccEduProblem_CheckedChanged);
            // 
            // chkCFVictimPast
            // 
            chkCFVictimPast.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFVictimPast.ForeColor = System.Drawing.Color.Brown;
            chkCFVictimPast.Location = new System.Drawing.Point(16, 96);
            chkCFVictimPast.Name = "chkCFVictimPast";
            chkCFVictimPast.Size = new System.Drawing.Size(216, 24);
            chkCFVictimPast.TabIndex = 3;
            chkCFVictimPast.Text = "Victim of Abuse (Past)";
            chkCFVictimPast.CheckedChanged += new System.EventHandler(this.chkCFVictimPast_CheckedChanged);
            // 
            // chkCFVictimCurrent
            // 
            chkCFVictimCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFVictimCurrent.ForeColor = System.Drawing.Color.Brown;
            chkCFVictimCurrent.Location = new System.Drawing.Point(16, 72);
            chkCFVictimCurrent.Name = "chkCFVictimCurrent";
            chkCFVictimCurrent.Size = new System.Drawing.Size(216, 24);
            chkCFVictimCurrent.TabIndex = 2;
            chkCFVictimCurrent.Text = "Victim of Abuse (Current)";
            chkCFVictimCurrent.CheckedChanged += new System.EventHandler(this.chkCFVictimCurrent_CheckedChanged);
            // 
            // chkCFDeathOfFriendOrRelative
            // 
            chkCFDeathOfFriendOrRelative.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFDeathOfFriendOrRelative.ForeColor = System.Drawing.Color.Brown;
            chkCFDeathOfFriendOrRelative.Location = new System.Drawing.Point(16, 48);
            chkCFDeathOfFriendOrRelative.Name = "chkCFDeathOfFriendOrRelative";
            chkCFDeathOfFriendOrRelative.Size = new System.Drawing.Size(216, 24);
            chkCFDeathOfFriendOrRelative.TabIndex = 1;
            chkCFDeathOfFriendOrRelative.Text = "Death of Friend or Relative";
            chkCFDeathOfFriendOrRelative.CheckedChanged += new System.EventHandler(this.chkCFDeathOfFriendOrRelative_CheckedChanged);
            // 
            // chkCFSuicideFriendOrRelative
            // 
            chkCFSuicideFriendOrRelative.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            chkCFSuicideFriendOrRelative.ForeColor = System.Drawing.Color.Brown;
            chkCFSuicideFriendOrRelative.Location = new System.Drawing.Point(16, 24);
            chkCFSuicideFriendOrRelative.Name = "chkCFSuicideFriendOrRelative";
            chkCFSuicideFriendOrRelative.Size = new System.Drawing.Size(216, 24);
            chkCFSuicideFriendOrRelative.TabIndex = 0;
            chkCFSuicideFriendOrRelative.Text = "Suicide of Friend or Relative";
            chkCFSuicideFriendOrRelative.CheckedChanged += new System.EventHandler(this.chkCFSuicideFriendOrRelative_CheckedChanged);
            // 
            // tabNarrative
            // 
            tabNarrative.Controls.Add(btnSpellCheckNarrative);
            tabNarrative.Controls.Add(label15);
            tabNarrative.Controls.Add(txtNarrative);
            tabNarrative.ForeColor = System.Drawing.Color.Firebrick;
            tabNarrative.Location = new System.Drawing.Point(4, 25);
            tabNarrative.Name = "tabNarrative";
            tabNarrative.Size = new System.Drawing.Size(704, 171);
            tabNarrative.TabIndex = 3;
            tabNarrative.Text = "Narrative";
            // 
            // btnSpellCheckNarrative
            // 
            btnSpellCheckNarrative.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            btnSpellCheckNarrative.ForeColor = System.Drawing.Color.Black;
            btnSpellCheckNarrative.Location = new System.Drawing.Point(584, 144);
            btnSpellCheckNarrative.Name = "btnSpellCheckNarrative";
            btnSpellCheckNarrative.Size = new System.Drawing.Size(112, 24);
            btnSpellCheckNarrative.TabIndex = 1;
            btnSpellCheckNarrative.Text = "Spell Check";
            btnSpellCheckNarrative.Click += new System.EventHandler(this.btnSpellCheckNarrative_Click);
            // 
            // label15
            // 
            label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            label15.ForeColor = System.Drawing.Color.Brown;
            label15.Location = new System.Drawing.Point(8, 8);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(640, 16);
            label15.TabIndex = 18;
            label15.Text = "Other relevant information";
            // 
            // txtNarrative
            // 
            txtNarrative.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            txtNarrative.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            txtNarrative.Location = new System.Drawing.Point(8, 24);
            txtNarrative.Multiline = true;
            txtNarrative.Name = "txtNarrative";
            txtNarrative.Size = new System.Drawing.Size(688, 120);
            txtNarrative.TabIndex = 0;
            txtNarrative.TextChanged += new System.EventHandler(this.txtNarrative_TextChanged);
            // 
            // btnPrint
            // 
            btnPrint.Enabled = false;
            btnPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            btnPrint.Location = new System.Drawing.Point(158, 569);
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new System.Drawing.Size(144, 32);
            btnPrint.TabIndex = 7;
            btnPrint.Text = "&Print";
            btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnDelete
            // 
            btnDelete.Enabled = false;
            btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            btnDelete.Location = new System.Drawing.Point(8, 569);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(144, 32);
            btnDelete.TabIndex = 8;
            btnDelete.Text = "&Delete";
            btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.cdsDisposition);
            groupBox2.Controls.Add(lblOtherDisposition);
            groupBox2.Controls.Add(lblLethality);
            groupBox2.Controls.Add(cboLethality);
            groupBox2.Controls.Add(txtDisposition2);
            groupBox2.Location = new System.Drawing.Point(8, 279);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(712, 88);
            groupBox2.TabIndex = 3;
            groupBox2.TabStop = false;
            // 
            // cdsDisposition
            // 
            this.cdsDisposition.dataDataType = MDAOFunctions.ChooserDataType.NONE;
            this.cdsDisposition.fmtButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsDisposition.fmtButtonForeColor = System.Drawing.Color.Black;
            this.cdsDisposition.fmtChooserDataTypeCaption = null;
            this.cdsDisposition.fmtChooserFilterCaption = null;
            this.cdsDisposition.fmtChooserFormCaption = null;
            this.cdsDisposition.fmtLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsDisposition.fmtLabelForeColor = System.Drawing.Color.Firebrick;
            this.cdsDisposition.fmtLabelText = "Disposition";
            this.cdsDisposition.fmtLabelWidth = 80;
            this.cdsDisposition.fmtTextBoxFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdsDisposition.fmtTextBoxForeColor = System.Drawing.Color.Blue;
            this.cdsDisposition.fmtTextBoxWidth = 380;
            this.cdsDisposition.Location = new System.Drawing.Point(8, 48);
            this.cdsDisposition.MRULookupType = MRUFunctions.MRULookupType.nativeFormatEntries;
            this.cdsDisposition.MRUPersonOrUserIEN = null;
            this.cdsDisposition.Name = "cdsDisposition";
            this.cdsDisposition.optAllowMultiSelect = false;
            this.cdsDisposition.optAllowTextBoxEdit = false;
            this.cdsDisposition.optShowClearButton = true;
            this.cdsDisposition.Size = new System.Drawing.Size(492, 23);
            this.cdsDisposition.TabIndex = 27;
            this.cdsDisposition.SelectedItemChanged += new GalvoZa.BEH.MDAO.FORMS.ctlDataSelector.SelectedItemChangedEventHandler(this.cdsDisposition_SelectedItemChanged);
            // 
            // lblOtherDisposition
            // 
            lblOtherDisposition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lblOtherDisposition.ForeColor = System.Drawing.Color.Firebrick;
            lblOtherDisposition.Location = new System.Drawing.Point(504, 8);
            lblOtherDisposition.Name = "lblOtherDisposition";
            lblOtherDisposition.Size = new System.Drawing.Size(160, 16);
            lblOtherDisposition.TabIndex = 26;
            lblOtherDisposition.Text = "Specify disposition";
            lblOtherDisposition.Visible = false;
            // 
            // lblLethality
            // 
            lblLethality.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lblLethality.ForeColor = System.Drawing.Color.Firebrick;
            lblLethality.Location = new System.Drawing.Point(8, 16);
            lblLethality.Name = "lblLethality";
            lblLethality.Size = new System.Drawing.Size(64, 23);
            lblLethality.TabIndex = 25;
            lblLethality.Text = "Lethality";
            lblLethality.Visible = false;
            // 
            // cboLethality
            // 
            cboLethality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboLethality.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            cboLethality.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            cboLethality.Location = new System.Drawing.Point(88, 16);
            cboLethality.Name = "cboLethality";
            cboLethality.Size = new System.Drawing.Size(152, 24);
            cboLethality.TabIndex = 0;
            cboLethality.Visible = false;
            // 
            // txtDisposition2
            // 
            txtDisposition2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            txtDisposition2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            txtDisposition2.Location = new System.Drawing.Point(504, 24);
            txtDisposition2.MaxLength = 80;
            txtDisposition2.Multiline = true;
            txtDisposition2.Name = "txtDisposition2";
            txtDisposition2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtDisposition2.Size = new System.Drawing.Size(200, 56);
            txtDisposition2.TabIndex = 2;
            txtDisposition2.Visible = false;
            txtDisposition2.TextChanged += new System.EventHandler(this.txtDisposition2_TextChanged);
            txtDisposition2.Leave += new System.EventHandler(this.txtDisposition2_Leave);
            // 
            // frmSuicideInfo
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(728, 640);
            Controls.Add(groupBox2);
            Controls.Add(btnDelete);
            Controls.Add(btnPrint);
            Controls.Add(tabSuicide);
            Controls.Add(groupBox5);
            Controls.Add(groupBox3);
            Controls.Add(groupBox1);
            Controls.Add(btnSave);
            Controls.Add(btnExit);
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = ModuleName;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Behavioral Health Suicide Incident Entry Form";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSuicideInfo_Closing);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            tabSuicide.ResumeLayout(false);
            tabMethod.ResumeLayout(false);
            tabMethod.PerformLayout();
            grpOD.ResumeLayout(false);
            tabSubstanceUse.ResumeLayout(false);
            grpSubstanceUse.ResumeLayout(false);
            tabContrib.ResumeLayout(false);
            tabContrib.PerformLayout();
            tabNarrative.ResumeLayout(false);
            tabNarrative.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
