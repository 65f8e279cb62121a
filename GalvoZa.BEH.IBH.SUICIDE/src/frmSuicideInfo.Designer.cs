namespace GalvoZa.BEH.IBH.SUICIDE
{
    public partial class frmSuicideInfo : System.Windows.Forms.Form
    {
        private const string ModuleName = "frmSuicideInfo";
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TabControl tabSuicide;
        private System.Windows.Forms.TabPage tabMethod;
        private System.Windows.Forms.TabPage tabSubstanceUse;
        private System.Windows.Forms.TabPage tabContrib;
        private System.Windows.Forms.TabPage tabNarrative;
        private System.Windows.Forms.GroupBox grpOD;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtCaseNumber;
        private System.Windows.Forms.ComboBox cboRelationshipStatus;
        private System.Windows.Forms.ComboBox cboPreviousAttempts;
        private System.Windows.Forms.ComboBox cboLocationOfAct;
        private System.Windows.Forms.ComboBox cboSelfDestructiveAct;
        private System.Windows.Forms.CheckBox chkMethodGunshot;
        private System.Windows.Forms.CheckBox chkMethodHanging;
        private System.Windows.Forms.CheckBox chkMethodMotorVehicle;
        private System.Windows.Forms.CheckBox chkMethodJumping;
        private System.Windows.Forms.CheckBox chkMethodStabbing;
        private System.Windows.Forms.CheckBox chkMethodCarbonMonoxide;
        private System.Windows.Forms.CheckBox chkMethodOverdose;
        private System.Windows.Forms.CheckBox chkMethodOther;
        private System.Windows.Forms.TextBox txtMethodOther;
        private System.Windows.Forms.ListView lvODUsing;
        private System.Windows.Forms.Button btnODUsingAdd;
        private System.Windows.Forms.Button btnODUsingDelete;
        private System.Windows.Forms.Button btnODUsingClear;
        private System.Windows.Forms.CheckBox chkSANone;
        private System.Windows.Forms.Button btnSAClear;
        private System.Windows.Forms.Button btnSADelete;
        private System.Windows.Forms.Button btnSAAdd;
        private System.Windows.Forms.ListView lvSASubstances;
        private System.Windows.Forms.CheckBox chkCFOccEduProblem;
        private System.Windows.Forms.CheckBox chkCFVictimPast;
        private System.Windows.Forms.CheckBox chkCFVictimCurrent;
        private System.Windows.Forms.CheckBox chkCFDeathOfFriendOrRelative;
        private System.Windows.Forms.CheckBox chkCFSuicideFriendOrRelative;
        private System.Windows.Forms.CheckBox chkCFPhysical;
        private System.Windows.Forms.CheckBox chkCFMental;
        private System.Windows.Forms.CheckBox chkCFFinancial;
        private System.Windows.Forms.CheckBox chkCFDivorce;
        private System.Windows.Forms.CheckBox chkCFSubstanceAbuse;
        private System.Windows.Forms.TextBox txtCFOther;
        private System.Windows.Forms.CheckBox chkCFOther;
        private System.Windows.Forms.CheckBox chkCFUnknown;
        private System.Windows.Forms.CheckBox chkCFLegal;
        private System.Windows.Forms.TextBox txtNarrative;
        private System.Windows.Forms.CheckBox chkMethodUnknown;
        private System.Windows.Forms.Button btnODUsingEdit;
        private System.Windows.Forms.Button btnSAEdit;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtEduOther;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cboEducation;
        private System.Windows.Forms.ComboBox cboEmploymentStatus;
        private System.Windows.Forms.TextBox txtActLocation;
        private System.Windows.Forms.GroupBox grpSubstanceUse;
        private System.Windows.Forms.CheckBox chkSAAlcoholAndDrugs;
        private System.Windows.Forms.CheckBox chkSAUnknown;
        private System.Windows.Forms.Label lblHighestGrade;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblOtherLocation;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtDisposition2;
        private System.Windows.Forms.Label lblLethality;
        private System.Windows.Forms.ComboBox cboLethality;
        private System.Windows.Forms.Label lblOtherDisposition;
        private System.Windows.Forms.Button btnSpellCheckNarrative;
        private MSC.VC.Common.CtlMaskedDatePicker mdpDateOfAct;
        private GalvoZa.BEH.MDAO.FORMS.ctlDataSelector cdsProvider;
        private GalvoZa.BEH.MDAO.FORMS.ctlDataSelector cdsCommunity;
        private GalvoZa.BEH.MDAO.FORMS.ctlDataSelector cdsDisposition;
        private System.ComponentModel.IContainer components;
        private CIA_CSS.ICSS_Session eSession;
        private CSS_User.ICSS_User eUser;
        private CSS_Patient.ICSS_Patient ePatient;
        private CSS_Site.ICSS_Site eSite;
        private bool blDataChanged;
        private bool blSaved;
        private string strOp;
        private string IEN;
        private string CRLF;
        private bool blDisplaying;
        public bool blCancelled;
        private GalvoZa.BEH.MDAO.FORMS.ctlIBHPatientFooter pf;
        private bool UserHasDeleteKey;
        private SuicideLibrary SuiLib;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            SuiLib = null;

            if (SpellChecker != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(SpellChecker)) System.Runtime.InteropServices.Marshal.ReleaseComObject(SpellChecker);
                SpellChecker = null;
            }

            if (eSession != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(eSession)) System.Runtime.InteropServices.Marshal.ReleaseComObject(eSession);
                eSession = null;
            }
            if (eUser != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(eUser)) System.Runtime.InteropServices.Marshal.ReleaseComObject(eUser);
                eUser = null;
            }
            if (ePatient != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(ePatient)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ePatient);
                ePatient = null;
            }
            if (eSite != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(eSite)) System.Runtime.InteropServices.Marshal.ReleaseComObject(eSite);
                eSite = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            System.GC.Collect();
        }

    }
}
