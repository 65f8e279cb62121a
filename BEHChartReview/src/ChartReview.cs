/*
 * Shows and records, for the current visit, whether the problem list, adverse reactions and
 * medications were reviewed, updated or have none active, with one button per list. Clicking a
 * button opens a menu, and ProcessAction records the choice in gTAInfo, queues Reviewed and No
 * Active entries with the ESig service and repaints the button through SetButtonState. Once a
 * queued entry is signed, the session's SIGN event makes StoreEntry send it to the server. Updated
 * entries are never queued, so Pending saves them directly. RefreshButtons clears every button and
 * rebuilds it from the server through GetPAM, which runs whenever an encounter is committed or a
 * caption changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Windows.Forms;
using CIA_CSS;
using CSS_Encounter;
using MSC.VC.Common;

namespace BEHChartReview
{
	/// <summary>
	/// COM-visible user control that receives session and encounter callbacks through the two event
	/// interfaces it implements.
	/// </summary>
	[Guid("CED564CE-246A-4194-BBE3-7DED40244952")]
	public class ChartReview : System.Windows.Forms.UserControl, ICSS_SessionEvents, ICSS_EncounterEvents
	{
		#region Constants
		/// <summary>
		/// Row indices into gTAInfo and gHasActiveData, one per list; the constructor also stores
		/// them in each button's Tag.
		/// </summary>
		private const int PL = 0;
		private const int AR = 1;
		private const int ME = 2;
		private const int UNK = -1;
		/// <summary>
		/// Column indices into gTAInfo; they equal the numeric values of rsReviewed, rsUpdated and
		/// rsNoActive, which lets GetPAM cast a TState straight to a column.
		/// </summary>
		private const int RV = 0;
		private const int UP = 1;
		private const int NA = 2;
		#endregion

		#region Enumerations
		/// <summary>
		/// rsNotSet and rsNeedsReview fall outside the column range 0–2, so they are never used as
		/// gTAInfo indices.
		/// </summary>
		private enum TState
		{
			rsNotSet = -1,
			rsReviewed = 0,
			rsUpdated = 1,
			rsNoActive = 2,
			rsNeedsReview = 3
		}
		#endregion
		
		#region Structures
		/// <summary>
		/// One mark for a list and action; StatusSaved false means it has not reached the server
		/// yet, and SetButtonState shows it in brackets.
		/// </summary>
		private class TTAInfo
		{
			public TState State = TState.rsNotSet;
			public int Provider;
			public int Patient;
			public string EventDT;
			public string VisitStr;
			public int VFileIEN;
			public bool StatusSaved = true;
			public int ESigID;
		}

		/// <summary>
		/// One server-defined action: its display text and the state derived from that text by
		/// ReadTypeActions.
		/// </summary>
		private class TTypeActions
		{
			public string Text;
			public TState State;
		}
		#endregion

		#region Fields

		private System.Windows.Forms.ContextMenuStrip popupMenu;
        private System.Windows.Forms.ToolStripMenuItem NoActive;
		private System.Windows.Forms.Panel pnl;
		private System.Windows.Forms.Button btnME;
		private System.Windows.Forms.Label lblPL;
		private System.Windows.Forms.Label lblME;
		private System.Windows.Forms.Button btnAR;
		private System.Windows.Forms.Label lblAR;
		public System.Windows.Forms.Button btnPL;
        private System.Windows.Forms.ToolStripMenuItem Reviewed;
        private System.Windows.Forms.Label ID;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Indexed [list, action]; all nine entries are created in the constructor and only reset
		/// by InitState, never replaced.
		/// </summary>
		private TTAInfo[,] gTAInfo = new TTAInfo[3, 3];
		/// <summary>
		/// Button under the mouse, set on MouseEnter and by btn_Click; the click and menu handlers
		/// read its Tag to know which list is meant.
		/// </summary>
		private System.Windows.Forms.Button gCurBtn = new System.Windows.Forms.Button();
		/// <summary>
		/// Whether each list currently has active entries; btn_Click uses it to choose between the
		/// Reviewed and No Active menu items.
		/// </summary>
		private bool[] gHasActiveData = new bool[3];
		private BEHESigService.ESigService ESig  = new BEHESigService.ESigServiceClass();
		private int gESigGroup = 0;
		private const int ESIGTYPE = 100;
		/// <summary>
		/// Replaced by ReadTypeActions with an array indexed by the server's action numbers.
		/// </summary>
		private TTypeActions[] gTypeActions = new TTypeActions[20];
		private string ReviewedCaption = "Nds Rvwd";
        private string ReviewedHint = "Needs Reviewed";
        private System.ComponentModel.IContainer components = null; 
		#endregion

		/// <summary>
		/// InitializeComponent must run first, because the steps below overwrite the designer's
		/// button tags and use the designer's controls.
		/// </summary>
		public ChartReview()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// background color for control
			BackColor = Color.FromKnownColor( KnownColor.Control );
			pnl.BackColor = Color.FromKnownColor( KnownColor.Control );
			try
			{
				// Integer tags replace the designer's string tags; SetButtonState and btn_Click
				// unbox Tag with an (int) cast, which only works on an int.
				btnPL.Tag = PL;
				gTAInfo.SetValue(new TTAInfo(), PL, RV);
				gTAInfo.SetValue(new TTAInfo(), PL, UP);
				gTAInfo.SetValue(new TTAInfo(), PL, NA);

				btnAR.Tag = AR;
				gTAInfo.SetValue(new TTAInfo(), AR, RV);
				gTAInfo.SetValue(new TTAInfo(), AR, UP);
				gTAInfo.SetValue(new TTAInfo(), AR, NA);

				btnME.Tag = ME;
				gTAInfo.SetValue(new TTAInfo(), ME, RV);
				gTAInfo.SetValue(new TTAInfo(), ME, UP);
				gTAInfo.SetValue(new TTAInfo(), ME, NA);

				gHasActiveData[PL] = false;
				gHasActiveData[AR] = false;
				gHasActiveData[ME] = false;

				//Subscribe to session events
				VCInit.VCSession().EventSubscribe("CHARTREVIEW",this);
				VCInit.VCSession().EventSubscribe("SIGN",this);
				VCInit.VCSession().EventSubscribe("CONTEXT",this);
				VCInit.VCSession().EventSubscribe("REFRESH",this);
				
				// Type ESIGTYPE must be registered before ProcessAction adds entries of that type.
				gESigGroup = ESig.RegisterGroup("Chart Review");
				ESig.RegisterType(ESIGTYPE,"Chart Review");
				// Action texts must be loaded before RefreshButtons, since GetPAM maps server rows
				// to states through FindActionState.
				ReadTypeActions(ref gTypeActions);
				RefreshButtons();
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Startup error: " + e.Message,"ChartReview Constructor Error");
			}
		}

		// events invoked by the session
		public void EventCallback(string EventType, string EventStub)
		{
			char stype;
			char saction;
			string IEN;
			bool active;
			int j;
			int i;
			int k;

			// Events are ignored until an encounter is prepared, because every handler below reads
			// encounter data.
			if (VCInit.VCEncounter().Prepared == false)
				return;
			if (EventType == "CHARTREVIEW")
			{
				// The stub is caret-delimited: piece 1 gives the list letter, piece 2 the action
				// letter, piece 3 is passed on as VisitStr, and piece 6 equal to "1" means
				// inactive.
				stype = MFunctions.Piece(EventStub, "^")[0];
				saction = MFunctions.Piece(EventStub, "^", 2)[0];
				IEN = MFunctions.Piece(EventStub, "^", 3);
				// ProcessAction only tests VisitStr for non-empty and then copies the encounter's
				// own visit string.
				active = (MFunctions.Piece(EventStub, "^", 6) != "1");

				switch (stype)
				{
					case 'P':
						ProcessAction(btnPL, PL, saction, IEN, active);
						break;
					case 'A':
						ProcessAction(btnAR, AR, saction, IEN, active);
						break;
					case 'M':
						ProcessAction(btnME, ME, saction, IEN, active);
						break;
				}

				// refresh data state for active types
				GetActiveDataState(stype);
			}
			else if (EventType == "REFRESH")
			{
				// A refresh only reloads the active-data flags; the buttons keep their current
				// marks.
				GetActiveDataState('P');
				GetActiveDataState('A');
				GetActiveDataState('M');
			}
			else if (EventType.Substring(0,4) == "SIGN")
			{
				// Only signed entries are stored; piece 1 of the stub is the action number that
				// ProcessAction passed to ESig.Add.
				i = -1;
				if (Convert.ToInt16(MFunctions.Piece(EventStub, "^", 3)) != Convert.ToInt16(BEHESigService.TxSignState.esSigned))
					return;
				if (!int.TryParse(MFunctions.Piece(EventStub, "^"), out i))
					return;
				// The list letter is the first character of the action text and the action letter
				// comes from its third word, so "PROBLEM LIST REVIEWED" gives P and R; for "NO
				// ACTIVE MEDICATIONS" the first letter is N, so the third word supplies M and the
				// action becomes N.
				stype = gTypeActions[i].Text[0];
				saction = MFunctions.Piece(gTypeActions[i].Text, " ", 3)[0];
				if (stype == 'N')
				{
					stype = MFunctions.Piece(gTypeActions[i].Text, " ", 3)[0];
					saction = 'N';
				}
				j = UNK;
				if (stype == 'P') j = PL;
				if (stype == 'A') j = AR;
				if (stype == 'M') j = ME;
				if (j == UNK)
					return;
				k = -1;
				if (saction == 'R') k = RV;
				if (saction == 'U') k = UP;
				if (saction == 'N') k = NA;
				if (k == -1)
					return;
				// The queued entry is removed and that list is reloaded from the server only after
				// the save succeeds; on failure both stay as they are.
				if (StoreEntry(i, j, k))
				{
					ESig.Remove(ESIGTYPE, i.ToString());
					GetPAM(stype.ToString());
				}
			}
		}

		public void RPCCallback(int Handle, string Data)
		{
			System.Windows.Forms.MessageBox.Show("RPCCallback","ICSS_Session Events");
		}

		public void RPCCallbackError(int Handle, int ErrorCode, string ErrorText)
		{
			System.Windows.Forms.MessageBox.Show("RPCCallbackError","ICSS_Session Events");
		}

		public void Canceled()
		{
		}

		/// <summary>
		/// After the encounter is committed, all marks are cleared and reloaded from the server.
		/// </summary>
		public void Committed()
		{
			RefreshButtons();
		}

		/// <summary>
		/// Updated marks are never queued for signature, so they are saved here; Reviewed and No
		/// Active marks wait for their SIGN event. The empty return string adds no pending message.
		/// </summary>
		public string Pending(bool Silent)
		{
			if (VCInit.VCEncounter().Prepared == false)
				return "";

			if (gTAInfo[PL, UP].State == TState.rsUpdated && !gTAInfo[PL, UP].StatusSaved)
				StoreEntry(gTAInfo[PL, UP].ESigID, PL, UP);
			if (gTAInfo[AR, UP].State == TState.rsUpdated && !gTAInfo[AR, UP].StatusSaved)
				StoreEntry(gTAInfo[AR, UP].ESigID, AR, UP);
			if (gTAInfo[ME, UP].State == TState.rsUpdated && !gTAInfo[ME, UP].StatusSaved)
				StoreEntry(gTAInfo[ME, UP].ESigID, ME, UP);
			GetPAM("PAM");
			return "";
		}
		
		/// <summary>
		/// Sends one gTAInfo entry to the server and returns true when the server accepts it.
		/// </summary>
		private bool StoreEntry(int ESigID, int Type, int Action)
		{
			string sstatus = "0";
			string iEN = "";

			// Field order: action number, VFileIEN, patient, visit string, event date, provider, a
			// status of 0 and an empty IEN. The values come from gTAInfo, not from the ESigID
			// argument.
			string sparam = gTAInfo[Type, Action].ESigID.ToString();
			sparam = sparam + "^";
			sparam = sparam + gTAInfo[Type, Action].VFileIEN; 
			sparam = sparam + "^";
			sparam = sparam + gTAInfo[Type, Action].Patient.ToString();
			sparam = sparam + "^";
			sparam = sparam + gTAInfo[Type, Action].VisitStr;
			sparam = sparam + "^";
			sparam = sparam + gTAInfo[Type, Action].EventDT;
			sparam = sparam + "^";
			sparam = sparam + gTAInfo[Type, Action].Provider.ToString();
			sparam = sparam + "^";
			sparam = sparam + sstatus;
			sparam = sparam + "^";
			sparam = sparam + iEN;
			string sresult =  VCInit.CallRPCStr("BGOVUPD SET",sparam);

			// A reply that begins with '-' is treated as a server error and shown as-is.
			if (sresult[0] == '-')
			{
				 System.Windows.Forms.MessageBox.Show(sresult,"BGOVUPD SET");
				return false;
			}
			// Marking the entry saved moves its letter out of the brackets the next time
			// SetButtonState runs.
			gTAInfo[Type, Action].StatusSaved = true;
			return true;
		}

		/// <summary>
		/// Resetting to rsNotSet first clears every mark, so only the states the server returns are
		/// shown.
		/// </summary>
		private void RefreshButtons()
		{
			SetButtonState(btnPL, TState.rsNotSet);
			SetButtonState(btnAR, TState.rsNotSet);
			SetButtonState(btnME, TState.rsNotSet);
			GetPAM("PAM");
		}

		/// <summary>
		/// Each server row is "number^text". The array has Count+1 slots so that numbers 1 to Count
		/// fit; slot 0 and any number the server skips stay null.
		/// </summary>
		private void ReadTypeActions(ref TTypeActions[] TypeActions)
		{
			ArrayList lstResult = new ArrayList(20);

			VCInit.CallRPCList("BGOVUPD2 GETTYP", lstResult, "PAM");
			TypeActions = new TTypeActions[lstResult.Count + 1];
			for (int i = 0; i <= lstResult.Count - 1; i++)
			{
				int number = Convert.ToInt16(MFunctions.Piece(lstResult[i].ToString(), "^"));
				TypeActions.SetValue(new TTypeActions(), number);
				TypeActions[number].Text = MFunctions.Piece(lstResult[i].ToString(), "^", 2);
				// The order of the tests matters: the "NO ACTIVE" and "NEED" texts are checked
				// before the third word, whose first letter R or U marks a reviewed or updated
				// action.
				if (TypeActions[number].Text.Contains("NO ACTIVE"))
					TypeActions[number].State = TState.rsNoActive;
				else if (TypeActions[number].Text.Contains("NEED"))
					TypeActions[number].State = TState.rsNeedsReview;
				else if (MFunctions.Piece(TypeActions[number].Text, " ", 3)[0] == 'R')
					TypeActions[number].State = TState.rsReviewed;
				else if (MFunctions.Piece(TypeActions[number].Text, " ", 3)[0] == 'U')
					TypeActions[number].State = TState.rsUpdated;
			}
		}

		/// <summary>
		/// The action letter is the first character of the menu item text: "Reviewed" gives R and
		/// every "No Active …" caption gives N.
		/// </summary>
		private void Action_Click(object sender, System.EventArgs e)
		{
			int type = System.Convert.ToInt16(gCurBtn.Tag);
			char action = ((ToolStripItem)sender).Text[0];
			ProcessAction(gCurBtn, type, action, VCInit.VCEncounter().VisitStr, true);
			// Choosing No Active also records the list as reviewed, so two entries are queued.
			if (action == 'N')
				ProcessAction(gCurBtn, type, 'R', VCInit.VCEncounter().VisitStr, true);
		}

		/// <summary>
		/// Checked chooses whether the queued entry starts as signed or not signed. Errors are
		/// shown in a message box instead of being thrown to the caller.
		/// </summary>
		private void ProcessAction(Button Btn, int Type, char State, string VisitStr, bool Checked)
		{
			int aId = 0;
			int StateIndx = (-1);
			try
			{
				// The No Active path fills the NA column and returns before the Reviewed/Updated
				// logic.
				if (State == 'N')
				{
					gTAInfo[Type,NA].State = TState.rsNoActive;
					gTAInfo[Type,NA].Provider = VCInit.VCEncounter().Provider;
					if (VisitStr != "") gTAInfo[Type,NA].VisitStr = VCInit.VCEncounter().VisitStr;
					gTAInfo[Type,NA].EventDT = DateFunctions.DateToFMDateStr(System.DateTime.Now);
					gTAInfo[Type,NA].StatusSaved = false;
					gTAInfo[Type,NA].Patient = VCInit.VCPatient().Handle;
					// Any entry queued earlier for this mark is removed, so re-marking keeps only
					// one queued entry.
					if (gTAInfo[Type, NA].ESigID != 0) ESig.Remove(ESIGTYPE, gTAInfo[Type, NA].ESigID.ToString());
					switch (Type)
					{
						case PL:
							aId = FindActionIndex("NO ACTIVE PROBLEMS");
							ESig.Add(ESIGTYPE, aId.ToString(), "No Active Problems", "", (Checked ? BEHESigService.TxSignState.esSigned : BEHESigService.TxSignState.esNotSigned));
							break;
						case AR:
							aId = FindActionIndex("NO ACTIVE ALLERGIES");
							ESig.Add(ESIGTYPE, aId.ToString(), "No Active Adverse Reactions", "", (Checked ? BEHESigService.TxSignState.esSigned : BEHESigService.TxSignState.esNotSigned));
							break;
						case ME:
							aId = FindActionIndex("NO ACTIVE MEDICATIONS");
							ESig.Add(ESIGTYPE, aId.ToString(), "No Active Medications", "", (Checked ? BEHESigService.TxSignState.esSigned : BEHESigService.TxSignState.esNotSigned));
							break;
					}
					// A zero here means FindActionIndex did not find the action text.
					gTAInfo[Type,NA].ESigID = aId;
					SetButtonState(Btn, TState.rsNoActive);
					return;
				}
				switch (State)
				{
					case 'R':
						StateIndx = RV;
						gTAInfo[Type, RV].State = TState.rsReviewed;
						break;
					case 'U':
						StateIndx = UP;
						gTAInfo[Type, UP].State = TState.rsUpdated;
						break;
				}
				gTAInfo[Type,StateIndx].Provider = VCInit.VCEncounter().Provider;
				if (VisitStr != "") gTAInfo[Type,StateIndx].VisitStr = VCInit.VCEncounter().VisitStr;
				gTAInfo[Type,StateIndx].EventDT = DateFunctions.DateToFMDateStr(System.DateTime.Now);
				gTAInfo[Type,StateIndx].StatusSaved = false;
				gTAInfo[Type,StateIndx].Patient = VCInit.VCPatient().Handle;
				// Only Reviewed entries are queued for signature; Updated ones keep ESigID as an
				// action number that Pending passes to StoreEntry.
				if ((State == 'R') && (gTAInfo[Type, StateIndx].ESigID != 0)) ESig.Remove(ESIGTYPE, gTAInfo[Type,StateIndx].ESigID.ToString());

				switch (Type)
				{
					case PL:
						if (State == 'R')
						{
							aId = FindActionIndex("PROBLEM LIST REVIEWED");
							ESig.Add(ESIGTYPE, aId.ToString(), "Problem List - Reviewed", "", (Checked ? BEHESigService.TxSignState.esSigned : BEHESigService.TxSignState.esNotSigned));
						}
						else if (State == 'U')
							aId = FindActionIndex("PROBLEM LIST UPDATED");
						break;
					case AR:
						if (State == 'R')
						{
							aId = FindActionIndex("ALLERGY LIST REVIEWED");
							ESig.Add(ESIGTYPE, aId.ToString(), "Adverse Reactions - Reviewed", "", (Checked ? BEHESigService.TxSignState.esSigned : BEHESigService.TxSignState.esNotSigned));
						}
						else if (State == 'U')
							aId = FindActionIndex("ALLERGY LIST UPDATED");
						break;
					case ME:
						if (State == 'R')
						{
							aId = FindActionIndex("MEDICATION LIST REVIEWED");
							ESig.Add(ESIGTYPE, aId.ToString(), "Medications - Reviewed", "", (Checked ? BEHESigService.TxSignState.esSigned : BEHESigService.TxSignState.esNotSigned));
						}
						else if (State == 'U')
							aId = FindActionIndex("MEDICATION LIST UPDATED");
						break;
				}
				gTAInfo[Type,StateIndx].ESigID = aId;
				SetButtonState(Btn, gTAInfo[Type,StateIndx].State);
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Error: " + e.Message,"ProcessAction Error");
			}
		}

		/// <summary>
		/// Setting either property reloads every button from the server through RefreshButtons.
		/// </summary>
		[Description("The text that will appear on the button")]
		public string REVIEWEDCAPTION
		{
			get
			{
				return ReviewedCaption;
			}
			set
			{
				ReviewedCaption = value;
				RefreshButtons();
			}
		}

		[Description("The text that will appear in the hint")]
		public string REVIEWEDHINT
		{
			get
			{
				return ReviewedHint;
			}
			set
			{
				ReviewedHint = value;
				RefreshButtons();
			}
		}

		/// <summary>
		/// Writes State into the matching gTAInfo column and repaints Btn from all three columns of
		/// its list, so marks set earlier remain visible.
		/// </summary>
		private void SetButtonState(Button Btn, TState State)
		{
			int type = (int)Btn.Tag;
            string savedBtnStr = "";
            string unsavedBtnStr = "";
			try
			{
				switch (State)
				{
					// Clearing resets all three columns and disables the button until a state
					// arrives.
					case TState.rsNotSet:
						InitState(type, RV);
						InitState(type, UP);
						InitState(type, NA);
						Btn.BackColor = Color.Transparent;
						Btn.Enabled = false;
						toolTip2.SetToolTip(Btn, "");
						Btn.Text = "";
						return;
					// Needs-review overrides every column and shows the configurable caption on
					// yellow instead of letters.
					case TState.rsNeedsReview:
						gTAInfo[type, RV].State = TState.rsNeedsReview;
						gTAInfo[type, UP].State = TState.rsNeedsReview;
						gTAInfo[type, NA].State = TState.rsNeedsReview;
						Btn.Text = REVIEWEDCAPTION;
						Btn.BackColor = Color.Yellow;
						Btn.Enabled = VCInit.VCEncounter().Prepared;
						toolTip2.SetToolTip(Btn, REVIEWEDHINT);
						return;
					case TState.rsReviewed:
						gTAInfo[type, RV].State = TState.rsReviewed;
						break;
					case TState.rsUpdated:
						gTAInfo[type, UP].State = TState.rsUpdated;
						break;
					case TState.rsNoActive:
						gTAInfo[type, NA].State = TState.rsNoActive;
						break;
				}
				// Any of the three recorded states turns the button green and enabled while the
				// encounter is prepared.
				Btn.BackColor = Color.Lime;
				Btn.Enabled = VCInit.VCEncounter().Prepared;
				Btn.Text = "";
				toolTip2.SetToolTip(Btn, "");
				// Saved letters go on the left, with a space for each unset column, and unsaved
				// letters go in brackets: saved Reviewed, no Update and unsaved No Active give "R
				// " and "N", shown as "R    [N]".
				if ((gTAInfo[type, RV].State == TState.rsNotSet) || (gTAInfo[type, RV].State == TState.rsNeedsReview))
					savedBtnStr = savedBtnStr + " ";
				else if (gTAInfo[type, RV].StatusSaved == true)
					savedBtnStr = savedBtnStr + "R";
				else
					unsavedBtnStr = unsavedBtnStr + "R";

				if ((gTAInfo[type, UP].State == TState.rsNotSet) || (gTAInfo[type, UP].State == TState.rsNeedsReview))
					savedBtnStr = savedBtnStr + " ";
				else if (gTAInfo[type, UP].StatusSaved == true)
					savedBtnStr = savedBtnStr + "U";
				else
					unsavedBtnStr = unsavedBtnStr + "U";

				if ((gTAInfo[type, NA].State == TState.rsNotSet) || (gTAInfo[type, NA].State == TState.rsNeedsReview))
					savedBtnStr = savedBtnStr + " ";
				else if (gTAInfo[type, NA].StatusSaved == true)
					savedBtnStr = savedBtnStr + "N";
				else
					unsavedBtnStr = unsavedBtnStr + "N";

				Btn.Text = savedBtnStr + "   " + (unsavedBtnStr.Length == 0 ? "" : "[" + unsavedBtnStr + "]");
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Error: " + e.Message,"SetButtonState Error");
			}
		}

		/// <summary>
		/// Provider, date, visit, file IEN and action number are cleared, and the column counts as
		/// saved again.
		/// </summary>
		private void InitState(int type, int action)
		{
			gTAInfo[type,action].State = TState.rsNotSet;
			gTAInfo[type,action].Provider = 0;
			gTAInfo[type,action].EventDT = "";
			gTAInfo[type,action].VisitStr = "";
			gTAInfo[type,action].VFileIEN = 0;
			gTAInfo[type,action].StatusSaved = true;
			gTAInfo[type,action].ESigID = 0;
		}
		#region PAM Techniques

		/// <summary>
		/// Types is a string of list letters, "PAM" for all three lists. Each returned row sets the
		/// list's active flag and button state, and stores the row's file IEN in the matching
		/// column.
		/// </summary>
		public void GetPAM(string Types)
		{
			string sparam;
			ArrayList lstResult = new ArrayList(10);
			string code;
			int ien;
			int i;
			TState state;
			bool active;

			if (VCInit.VCEncounter().Prepared == false)
			{
				return;
			}
			try
			{
				// Parameter order: visit string, user handle, list letters, patient handle.
				sparam = VCInit.VCEncounter().VisitStr + "^";
				sparam = sparam + VCInit.VCUser().Handle.ToString() + "^";
				sparam = sparam + Types + "^";
				sparam = sparam + VCInit.VCPatient().Handle.ToString();
				VCInit.CallRPCList("BGOVUPD2 REVIEW", lstResult, sparam);
				for (i = 0; i <= lstResult.Count - 1; i++)
				{
					code = MFunctions.Piece(lstResult[i].ToString(),"^");
					// A code of -1 ends the list; rows after it are ignored.
					if (code == "-1")
					{
						break; // Exit For
					}
					ien = Convert.ToInt32(MFunctions.Piece(lstResult[i].ToString(),"^",2));
					// The third piece is the action text, and FindActionState turns it into a
					// state; a text it does not know (rsNotSet) skips the row.
					state = FindActionState(MFunctions.Piece(lstResult[i].ToString(),"^",3));
					if (state == TState.rsNotSet) continue;
					active = (MFunctions.Piece(lstResult[i].ToString(),"^",4) == "1");
					switch (code)
					{
						case "P":
							// rsNeedsReview is 3 and has no gTAInfo column, so no IEN is stored
							// for it.
							if (state != TState.rsNeedsReview)
							{
								gTAInfo[PL, (int)state].VFileIEN = ien;
							}
							gHasActiveData[PL] = active;
							SetButtonState(btnPL, state);
							break;
						case "A":
							if (state != TState.rsNeedsReview)
							{
								gTAInfo[AR, (int)state].VFileIEN = ien;
							}
							gHasActiveData[AR] = active;
							SetButtonState(btnAR, state);
							break;
						case "M":
							if (state != TState.rsNeedsReview)
							{
								gTAInfo[ME, (int)state].VFileIEN = ien;
							}
							gHasActiveData[ME] = active;
							SetButtonState(btnME, state);
							break;
						default:
							System.Windows.Forms.MessageBox.Show("Error(" + Types + " ): " + lstResult[i].ToString(),"GetPAM");
							break;
					}
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Error: " + e.Message,"GetPAM");
			}
		}

		/// <summary>
		/// Uses the same server call as GetPAM but only updates gHasActiveData and never repaints
		/// the buttons.
		/// </summary>
		public void GetActiveDataState(char Type)
		{
			string sparam;
			ArrayList lstResult = new ArrayList(10);
			string code;
			int i;
			bool active;

			if (VCInit.VCEncounter().Prepared == false)
			{
				return;
			}
			try
			{
				sparam = VCInit.VCEncounter().VisitStr + "^";
				sparam = sparam + VCInit.VCUser().Handle.ToString() + "^";
				sparam = sparam + Type.ToString() + "^";
				sparam = sparam + VCInit.VCPatient().Handle.ToString();
				VCInit.CallRPCList("BGOVUPD2 REVIEW", lstResult, sparam);
				for (i = 0; i <= lstResult.Count - 1; i++)
				{
					code = MFunctions.Piece(lstResult[i].ToString(),"^");
					if (code == "-1")
					{
						break; // Exit For
					}
					active = (MFunctions.Piece(lstResult[i].ToString(),"^",4) == "1");
					switch (code)
					{
						case "P":
							gHasActiveData[PL] = active;
							break;
						case "A":
							gHasActiveData[AR] = active;
							break;
						case "M":
							gHasActiveData[ME] = active;
							break;
						default:
							System.Windows.Forms.MessageBox.Show("Error(" + Type + " ): " + lstResult[i].ToString(),"GetButtonStatus");
							break;
					}
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Error: " + e.Message,"GetButtonStatus");
			}
		}

		/// <summary>
		/// Returns the number of the first action whose text contains Action, searching from slot
		/// 1; returns 0 after a message if none matches.
		/// </summary>
		private int FindActionIndex(string Action)
		{
			int i = 1;
			while (i <= gTypeActions.GetUpperBound(0))
			{
				if (gTypeActions[i] != null && gTypeActions[i].Text.Contains(Action))
				{
					return i;
				}
				i++;
			}
			System.Windows.Forms.MessageBox.Show("Action: " + Action + " not found","FindActionIndex");
			return 0;
		}

		/// <summary>
		/// Needs an exact text match, unlike FindActionIndex. The three need-review texts are
		/// recognised even when the server's action list lacks them.
		/// </summary>
		private TState FindActionState(string Action)
		{
			int i = 1;
			while (i <= gTypeActions.GetUpperBound(0))
			{
				if (gTypeActions[i] != null && gTypeActions[i].Text == Action)
				{
					return gTypeActions[i].State;
				}
				i++;
			}
			switch (Action)
			{
				case "PROBLEMS NEED REVIEW":
				case "ALLERGIES NEED REVIEW":
				case "MEDICATIONS NEED REVIEW":
					return TState.rsNeedsReview;
			}
			System.Windows.Forms.MessageBox.Show("Action: " + Action + " not found","FindActionState");
			return TState.rsNotSet;
		}
		#endregion

		#region Buttons and Menu
		/// <summary>
		/// Hovering sets gCurBtn, which the menu handlers rely on; btn_Click sets it too.
		/// </summary>
		private void Button_MouseEnter(object sender, System.EventArgs e)
		{
			gCurBtn = ((Button)sender);
		}

		/// <summary>
		/// The second menu item's caption is changed per list but always starts with N, which
		/// Action_Click depends on.
		/// </summary>
		private void btn_Click(object sender, System.EventArgs e)
		{
			gCurBtn = ((Button)sender);
			int type = (int)gCurBtn.Tag;


			if (type == PL) popupMenu.Items[1].Text = "No Active Problems";
			if (type == AR) popupMenu.Items[1].Text = "No Active Allergies";
			if (type == ME) popupMenu.Items[1].Text = "No Active Medications";
			// Only one item can be chosen: Reviewed when the list has active entries, No Active
			// when it has none.
			popupMenu.Items[0].Enabled = gHasActiveData[type];
			popupMenu.Items[1].Enabled = !gHasActiveData[type];
			popupMenu.Show(((Button)sender), 0, ((Button)sender).Height);
		}
		#endregion

		private void ID_MouseHover(object sender, EventArgs e)
		{
            // The tooltip is built when the mouse hovers, from the product name and version.
            toolTip1.SetToolTip(ID, this.ProductName + " " + this.ProductVersion);
		}
        /// <summary>
        /// The shared library resources are released after the designer's components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
			// allow imported MSC Libraries to release their own resources
			VCInit.ReleaseAll();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The context menu items run Action_Click, and the three buttons run btn_Click and
        /// Button_MouseEnter; their string tags are replaced by integers in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.popupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Reviewed = new System.Windows.Forms.ToolStripMenuItem();
            this.NoActive = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnl = new System.Windows.Forms.Panel();
            this.ID = new System.Windows.Forms.Label();
            this.btnME = new System.Windows.Forms.Button();
            this.lblPL = new System.Windows.Forms.Label();
            this.lblME = new System.Windows.Forms.Label();
            this.btnAR = new System.Windows.Forms.Button();
            this.lblAR = new System.Windows.Forms.Label();
            this.btnPL = new System.Windows.Forms.Button();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.popupMenu.SuspendLayout();
            this.pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // popupMenu
            // 
            this.popupMenu.AllowMerge = false;
            this.popupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Reviewed,
            this.NoActive});
            this.popupMenu.Name = "popupMenu";
            this.popupMenu.ShowImageMargin = false;
            this.popupMenu.ShowItemToolTips = false;
            this.popupMenu.Size = new System.Drawing.Size(108, 48);
            // 
            // Reviewed
            // 
            this.Reviewed.Name = "Reviewed";
            this.Reviewed.Size = new System.Drawing.Size(107, 22);
            this.Reviewed.Tag = "0";
            this.Reviewed.Text = "Reviewed";
            this.Reviewed.Click += new System.EventHandler(this.Action_Click);
            // 
            // NoActive
            // 
            this.NoActive.Name = "NoActive";
            this.NoActive.Size = new System.Drawing.Size(107, 22);
            this.NoActive.Tag = "2";
            this.NoActive.Text = "No Active";
            this.NoActive.Click += new System.EventHandler(this.Action_Click);
            // 
            // pnl
            // 
            this.pnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl.BackColor = System.Drawing.SystemColors.Control;
            this.pnl.Controls.Add(this.ID);
            this.pnl.Controls.Add(this.btnME);
            this.pnl.Controls.Add(this.lblPL);
            this.pnl.Controls.Add(this.lblME);
            this.pnl.Controls.Add(this.btnAR);
            this.pnl.Controls.Add(this.lblAR);
            this.pnl.Controls.Add(this.btnPL);
            this.pnl.Location = new System.Drawing.Point(0, 0);
            this.pnl.Name = "pnl";
            this.pnl.Size = new System.Drawing.Size(250, 50);
            this.pnl.TabIndex = 39;
            // 
            // ID
            // 
            this.ID.AutoSize = true;
            this.ID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ID.Location = new System.Drawing.Point(0, 0);
            this.ID.Name = "ID";
            this.ID.Size = new System.Drawing.Size(11, 13);
            this.ID.TabIndex = 45;
            this.ID.Text = "*";
            this.ID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ID.MouseHover += new System.EventHandler(this.ID_MouseHover);
            // 
            // btnME
            // 
            this.btnME.BackColor = System.Drawing.SystemColors.Control;
            this.btnME.Location = new System.Drawing.Point(158, 15);
            this.btnME.Name = "btnME";
            this.btnME.Size = new System.Drawing.Size(72, 22);
            this.btnME.TabIndex = 2;
            this.btnME.Tag = "2";
            this.btnME.UseVisualStyleBackColor = false;
            this.btnME.Click += new System.EventHandler(this.btn_Click);
            this.btnME.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // 
            // lblPL
            // 
            this.lblPL.BackColor = System.Drawing.SystemColors.Control;
            this.lblPL.Location = new System.Drawing.Point(13, 1);
            this.lblPL.Name = "lblPL";
            this.lblPL.Size = new System.Drawing.Size(71, 12);
            this.lblPL.TabIndex = 42;
            this.lblPL.Text = "Problem List";
            this.lblPL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblME
            // 
            this.lblME.BackColor = System.Drawing.SystemColors.Control;
            this.lblME.Location = new System.Drawing.Point(159, 1);
            this.lblME.Name = "lblME";
            this.lblME.Size = new System.Drawing.Size(71, 12);
            this.lblME.TabIndex = 43;
            this.lblME.Text = "Medications";
            this.lblME.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAR
            // 
            this.btnAR.BackColor = System.Drawing.SystemColors.Control;
            this.btnAR.Location = new System.Drawing.Point(85, 15);
            this.btnAR.Name = "btnAR";
            this.btnAR.Size = new System.Drawing.Size(72, 22);
            this.btnAR.TabIndex = 1;
            this.btnAR.Tag = "1";
            this.btnAR.UseVisualStyleBackColor = false;
            this.btnAR.Click += new System.EventHandler(this.btn_Click);
            this.btnAR.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // 
            // lblAR
            // 
            this.lblAR.BackColor = System.Drawing.SystemColors.Control;
            this.lblAR.Location = new System.Drawing.Point(86, 1);
            this.lblAR.Name = "lblAR";
            this.lblAR.Size = new System.Drawing.Size(71, 12);
            this.lblAR.TabIndex = 41;
            this.lblAR.Text = "Advs React";
            this.lblAR.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnPL
            // 
            this.btnPL.BackColor = System.Drawing.SystemColors.Control;
            this.btnPL.Location = new System.Drawing.Point(12, 15);
            this.btnPL.Name = "btnPL";
            this.btnPL.Size = new System.Drawing.Size(72, 22);
            this.btnPL.TabIndex = 0;
            this.btnPL.Tag = "0";
            this.btnPL.UseVisualStyleBackColor = false;
            this.btnPL.Click += new System.EventHandler(this.btn_Click);
            this.btnPL.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // 
            // ChartReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pnl);
            this.Name = "ChartReview";
            this.Size = new System.Drawing.Size(250, 50);
            this.popupMenu.ResumeLayout(false);
            this.pnl.ResumeLayout(false);
            this.pnl.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
