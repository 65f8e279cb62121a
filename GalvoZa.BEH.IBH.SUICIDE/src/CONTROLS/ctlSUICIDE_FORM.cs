/*
 * Shows recorded suicide and self-harm forms in a read-only grid, either for the patient in
 * context or for every patient whose act date falls in a chosen range. On Load, InitControl gets
 * the session, patient and user services and reads the field code sets once into SuiLib. SetMode
 * then lays out the screen and calls InitGrid, which builds the column styles and, through
 * InitGridDS and GetSuicideLVRecords, fills a table named GRIDDATA from the server. The hidden
 * first two grid columns carry the record and patient identifiers that editing and reselection
 * read back by position. After a form is added or edited the grid is rebuilt, and patient context
 * changes arrive through Committed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CIA_CSS;
using CSS_Site;
using CSS_Site.HOSPITAL_LOCN;
using CSS_Patient;
using CSS_Patient.PATIENTArray;
using CSS_User;
using CSS_User.USERArray;
using GalvoZa.CSS;
using GalvoZa.Dialogs;
using GalvoZa.Logging;

using BEH_SPT;

using vcActiveForms;
using MSC.VC.ActiveForms;
using vcDAO;
using vcCommon;
using vcSuite;
using System.Data;

namespace GalvoZa.BEH.IBH.SUICIDE.CONTROLS
{
	/// <summary>
	/// Summary description for ctlSUICIDE_FORM.
	/// </summary>
	/// 
	[Guid("A47DFD65-4878-4635-A4F3-E9122CFCC453")]
	public class ctlSUICIDE_FORM : TvcBaseForm, CSS_Patient.ICSS_PatientEvents
	{
		private const string ModuleName						= "IHS_BEH_SUICDE_CONTROLS_SUICIDE_FORM";
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.DataGrid grdSuicide;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.GroupBox grpDateRange;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dtpStartDate;
		private System.Windows.Forms.DateTimePicker dtpEndDate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnDisplay;
		private System.Windows.Forms.Label lblMode;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// COM service references filled by SetContext; Dispose releases each one and sets it back
		/// to null.
		/// </summary>
		private CIA_CSS.ICSS_Session gSession							= null;
		private CSS_Patient.ICSS_Patient gPatient						= null;
		private CSS_User.ICSS_User gUser								= null;
		/// <summary>
		/// Sort expression applied to the view on every rebuild. OnSuicideListChanged overwrites it
		/// with the view's current sort, so a column sort chosen by the user carries over to the
		/// next refresh. The IEN tiebreak keeps rows with the same act date in a fixed order.
		/// </summary>
		private string GridSortColumn									= "DATEOFACT DESC, IEN DESC";
		/// <summary>
		/// True lists only the context patient; false lists all patients between StartDate and
		/// EndDate. It chooses the cross-reference queried in GetSuicideLVRecords, the Patient
		/// column width, whether the date group is shown and whether sensitive records are
		/// filtered.
		/// </summary>
		private bool IsPatientCentric									= true;
		/// <summary>
		/// Set by SelectRow while it moves the selection, so that grdSuicide_CurrentCellChanged,
		/// which itself calls SelectRow, returns instead of re-entering.
		/// </summary>
		private bool RowSwitching										= false;
		/// <summary>
		/// Range bounds for the all-patients query; SetMode sets their defaults and the date picker
		/// handlers update them.
		/// </summary>
		private DateTime dtStartDate									= new DateTime();
		private DateTime dtEndDate										= new DateTime();
		/// <summary>
		/// InitGrid replaces both objects with new empty ones on every call, so the current view is
		/// always the one from the latest rebuild.
		/// </summary>
		private DataSet dsGridData										= new DataSet();
		private DataView dvGridData										= new DataView();

		/// <summary>
		/// SPTLib supplies the sensitive-patient check; SuiLib holds the code sets loaded by
		/// DefineCodeSets and is passed by reference into every frmSuicideInfo dialog.
		/// </summary>
		private BEH_SPT.SPTFunctions SPTLib								= new SPTFunctions();
		private SuicideLibrary SuiLib									= new SuicideLibrary();

		/// <summary>
		/// Setting this reruns SetMode at once, which rebuilds the grid and, in date mode, resets
		/// the range to the last year.
		/// </summary>
		public bool PatientCentric 
			
			{ get { return IsPatientCentric; } 
			  set { IsPatientCentric = value;
				  SetMode();}
			  }

		private DateTime StartDate
		{
			get{return dtStartDate;} 
			set{dtStartDate = value;}
		}
		private DateTime EndDate
		{
			get{return dtEndDate;} 
			set{dtEndDate = value;}
		}
		
		/// <summary>
		/// If InitializeComponent throws, the error is shown and the constructor returns before
		/// HelpFile is assigned.
		/// </summary>
		public ctlSUICIDE_FORM()
		{
			try 
			{
				InitializeComponent();
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
			//Filename of the help
			base.HelpFile="Suicide_Form.chm";
		}
		/// <summary>
		/// The three COM references are released whether or not disposing is true, each behind a
		/// null check, so a second call leaves them alone. Errors are shown in a message box and
		/// are not rethrown.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			try 
			{
				SuiLib					= null;
				SPTLib					= null;

				if (gSession != null)
				{
					if (Marshal.IsComObject(gSession)) Marshal.ReleaseComObject(gSession);							
					gSession				= null;
				}
				if (gPatient != null)
				{
					if (Marshal.IsComObject(gPatient)) Marshal.ReleaseComObject(gPatient);						
					gPatient				= null;
				}
				if (gUser != null)
				{
					if (Marshal.IsComObject(gUser)) Marshal.ReleaseComObject(gUser);						
					gUser					= null;
				}
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
				GC.Collect();
			}
			catch(Exception exc) 
			{
				System.Windows.Forms.MessageBox.Show(this,exc.Message );
			}
		}
		private void InitializeComponent()
		{
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.grdSuicide = new System.Windows.Forms.DataGrid();
            this.grpDateRange = new System.Windows.Forms.GroupBox();
            this.btnDisplay = new System.Windows.Forms.Button();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.lblMode = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grdSuicide)).BeginInit();
            this.grpDateRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.Blue;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(144, 24);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "Suicide Entry";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEdit
            // 
            this.btnEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnEdit.Location = new System.Drawing.Point(630, 264);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(96, 32);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "&Edit/View";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnAdd.Location = new System.Drawing.Point(726, 264);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(96, 32);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "&New Form";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // grdSuicide
            // 
            this.grdSuicide.AllowNavigation = false;
            this.grdSuicide.BackgroundColor = System.Drawing.Color.White;
            this.grdSuicide.CaptionVisible = false;
            this.grdSuicide.DataMember = "";
            this.grdSuicide.HeaderBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.grdSuicide.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.grdSuicide.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.grdSuicide.Location = new System.Drawing.Point(0, 48);
            this.grdSuicide.Name = "grdSuicide";
            this.grdSuicide.ReadOnly = true;
            this.grdSuicide.Size = new System.Drawing.Size(822, 216);
            this.grdSuicide.TabIndex = 1;
            this.grdSuicide.DoubleClick += new System.EventHandler(this.grdSuicide_DoubleClick);
            this.grdSuicide.CurrentCellChanged += new System.EventHandler(this.grdSuicide_CurrentCellChanged);
            this.grdSuicide.Click += new System.EventHandler(this.grdSuicide_Click);
            // 
            // grpDateRange
            // 
            this.grpDateRange.Controls.Add(this.btnDisplay);
            this.grpDateRange.Controls.Add(this.dtpEndDate);
            this.grpDateRange.Controls.Add(this.label2);
            this.grpDateRange.Controls.Add(this.dtpStartDate);
            this.grpDateRange.Controls.Add(this.label1);
            this.grpDateRange.ForeColor = System.Drawing.Color.Firebrick;
            this.grpDateRange.Location = new System.Drawing.Point(144, 0);
            this.grpDateRange.Name = "grpDateRange";
            this.grpDateRange.Size = new System.Drawing.Size(424, 48);
            this.grpDateRange.TabIndex = 0;
            this.grpDateRange.TabStop = false;
            this.grpDateRange.Text = "Data View";
            // 
            // btnDisplay
            // 
            this.btnDisplay.ForeColor = System.Drawing.Color.Black;
            this.btnDisplay.Location = new System.Drawing.Point(360, 16);
            this.btnDisplay.Name = "btnDisplay";
            this.btnDisplay.Size = new System.Drawing.Size(56, 23);
            this.btnDisplay.TabIndex = 2;
            this.btnDisplay.Text = "Display";
            this.btnDisplay.Click += new System.EventHandler(this.btnDisplay_Click);
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEndDate.Location = new System.Drawing.Point(256, 16);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(96, 20);
            this.dtpEndDate.TabIndex = 1;
            this.dtpEndDate.ValueChanged += new System.EventHandler(this.dtpEndDate_ValueChanged);
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(184, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Ending Date";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStartDate.Location = new System.Drawing.Point(80, 16);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(96, 20);
            this.dtpStartDate.TabIndex = 0;
            this.dtpStartDate.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Starting Date";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMode
            // 
            this.lblMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMode.ForeColor = System.Drawing.Color.Blue;
            this.lblMode.Location = new System.Drawing.Point(0, 24);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(144, 16);
            this.lblMode.TabIndex = 4;
            this.lblMode.Text = "Mode";
            this.lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ctlSUICIDE_FORM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.grpDateRange);
            this.Controls.Add(this.grdSuicide);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblTitle);
            this.Name = "ctlSUICIDE_FORM";
            this.Size = new System.Drawing.Size(836, 296);
            this.Load += new System.EventHandler(this.ctlSUICIDE_FORM_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ctlSUICIDE_FORM_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.grdSuicide)).EndInit();
            this.grpDateRange.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		/// <summary>
		/// Runs once from the Load handler. The order matters: SetContext must fill gPatient and
		/// gUser before SetMode and the grid fill use them, and the code sets must be loaded before
		/// any fill translates act codes through SuiLib. If the code sets cannot be read, setup
		/// stops before SetMode and the grid stays empty.
		/// </summary>
		private void InitControl()
		{
			try 
			{
				SetContext();
				if (!DefineCodeSets())
				{
					throw new Exception("Unable to define codesets");
				}
				SetMode();
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		/// <summary>
		/// Failures are shown and swallowed, which leaves the references null. Later checks on
		/// gPatient then treat the screen as having no patient.
		/// </summary>
		private void SetContext()
		{
			try 
			{
				CSS_ServerClass cls					= new CSS_ServerClass();
				gSession							= cls.Session;
				// The as casts yield null rather than throwing if a service does not implement the
				// expected interface.
				gPatient							= gSession.FindServiceByProgID("CSS_Patient.Patient") as ICSS_Patient;
				gUser								= gSession.FindServiceByProgID("CSS_User.User") as ICSS_User;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		/// <summary>
		/// Rebuilds the screen for the current mode. In date mode the range is reset to one year
		/// before today through today. InitGrid is then passed false, so the grid gets its column
		/// styles but no rows until Display is clicked. In patient mode the rows are loaded at
		/// once.
		/// </summary>
		private void SetMode()
		{
			try 
			{
				if (IsPatientCentric)
				{
					grpDateRange.Enabled				= false;
					grpDateRange.Visible				= false;
					if (gPatient == null || gPatient.Handle <= 0)
					{
						lblMode.Text					= "(No patient selected)";
					}
					else
					{
						lblMode.Text					= "";
					}
				}
				else
				{
					// Capping both pickers at today stops future dates from being chosen.
					dtpStartDate.MaxDate				= System.DateTime.Today;
					dtpEndDate.MaxDate					= System.DateTime.Today;

					StartDate							= DateTime.Today;
					StartDate							= StartDate.AddYears(-1);
					EndDate								= DateTime.Today;

					grpDateRange.Enabled				= true;
					grpDateRange.Visible				= true;
					// Assigning the pickers raises their ValueChanged handlers, which copy the
					// same values back into the range fields and enable Display.
					dtpStartDate.Value					= dtStartDate;
					dtpEndDate.Value					= dtEndDate;

					btnDisplay.Enabled					= true;

					lblMode.Text						= "(All entries by date)";
				}
				InitGrid(IsPatientCentric);

				// Adding is offered in date mode even with no patient in context, because
				// btnAdd_Click asks for a patient itself.
				if (IsPatientCentric)
				{
					if (gPatient == null || gPatient.Handle <= 0)
					{
						btnAdd.Enabled				= false;
						btnAdd.Visible				= false;
					}
					else
					{
						btnAdd.Enabled				= true;
						btnAdd.Visible				= true;
					}
				}
				else
				{
					btnAdd.Enabled					= true;
					btnAdd.Visible					= true;
				}

				SetEditButton();

				this.Refresh();
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		/// <summary>
		/// Creates the GRIDDATA table with columns whose names match InitGrid's mapping names,
		/// fills it from GetSuicideLVRecords, and binds the sorted default view to the grid. It
		/// expects the fresh DataSet that InitGrid just made, because adding a second table named
		/// GRIDDATA to the same set throws. On any error the message is shown and false is
		/// returned.
		/// </summary>
		private bool InitGridDS()
		{
			SuicideLibrary.SuicideListView_Record_Definition[] gTab = new SuicideLibrary.SuicideListView_Record_Definition[0];

			try 
			{
				if (dsGridData == null)
				{
					dsGridData						= new DataSet();
				}
				if (dvGridData == null)
				{
					dvGridData						= new DataView();
				}
				dsGridData.Tables.Add("GRIDDATA");
				dsGridData.Tables["GRIDDATA"].Columns.Add("IEN", System.Type.GetType("System.String"));
				dsGridData.Tables["GRIDDATA"].Columns.Add("PATIENT", System.Type.GetType("System.String"));
				dsGridData.Tables["GRIDDATA"].Columns.Add("PATIENTIEN", System.Type.GetType("System.String"));
				dsGridData.Tables["GRIDDATA"].Columns.Add("DATEOFACT", System.Type.GetType("System.DateTime"));
				dsGridData.Tables["GRIDDATA"].Columns.Add("PROVIDER", System.Type.GetType("System.String"));
				dsGridData.Tables["GRIDDATA"].Columns.Add("DATEENTERED", System.Type.GetType("System.DateTime"));
				dsGridData.Tables["GRIDDATA"].Columns.Add("ACT", System.Type.GetType("System.String"));

				// With no patient in patient mode, the empty table's view is kept but not bound,
				// and the server is never queried.
				if (IsPatientCentric)
				{
					if (gPatient == null || gPatient.Handle <= 0)
					{
						dvGridData					= dsGridData.Tables["GRIDDATA"].DefaultView;
						return true;
					}
				}
				gTab							= GetSuicideLVRecords();
				// An empty array has an upper bound of -1, so no rows are added.
				if (gTab.GetUpperBound(0) >= 0)
				{
					for (int i=0; i<=gTab.GetUpperBound(0); i++)
					{
						DataRow r				= dsGridData.Tables["GRIDDATA"].NewRow();
						r["IEN"]				= gTab[i].IEN;
						r["PATIENT"]			= gTab[i].Patient;
						r["PATIENTIEN"]			= gTab[i].PatientIEN;
						// DateOfAct comes back as a short date string and is parsed to DateTime so
						// that the view sorts it as a date and not as text.
						r["DATEOFACT"]			= Convert.ToDateTime(gTab[i].DateOfAct);
						r["PROVIDER"]			= gTab[i].Provider;
						r["DATEENTERED"]		= gTab[i].DateCreated;
						r["ACT"]				= gTab[i].Act;
						dsGridData.Tables["GRIDDATA"].Rows.Add(r);
					}
				}
	
				dvGridData						= dsGridData.Tables["GRIDDATA"].DefaultView;
				// Reapplies the last known sort, whether the default or one the user chose.
				dvGridData.Sort					= GridSortColumn;
				// Each rebuild makes a new view, so the handler is attached to this one.
				dvGridData.ListChanged += new ListChangedEventHandler(OnSuicideListChanged);
				grdSuicide.DataSource			= dvGridData;

				grdSuicide.Refresh();
				SetEditButton();

				return true;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message);
				return false;
			}
			
		}
		/// <summary>
		/// Clears the binding and table styles, replaces dsGridData and dvGridData with empty
		/// objects, then defines column styles for the table name GRIDDATA. That mapping name must
		/// equal the table name that InitGridDS creates, or the grid will not use these styles. The
		/// column order fixes positions: index 0 is IEN and index 1 is PatientIEN, both zero width,
		/// and btnEdit_Click and IENRowIndex read them by those indexes.
		/// </summary>
		private void InitGrid(bool DisplayGridData)
		{
			System.Windows.Forms.DataGridTableStyle ts		= new System.Windows.Forms.DataGridTableStyle();

			try 
			{
				// The grid keeps its selected row indexes across a new data source, so a row that
				// is gone (after Delete) would stay selected; the selection is cleared first.
				DeselectAllGridRows();
				grdSuicide.DataSource						= null;
				grdSuicide.DataMember						= null;

				dsGridData									= new DataSet();
				dvGridData									= new DataView();

				System.Windows.Forms.DataGridTextBoxColumn	TextCol;
				System.Drawing.Font							HeaderFont;
				HeaderFont									= new Font("Microsoft Sans Serif",10,System.Drawing.FontStyle.Bold);

				grdSuicide.TableStyles.Clear();
	
				ts.AllowSorting								= true;
				ts.ColumnHeadersVisible						= true;
				ts.DataGrid									= grdSuicide;
				ts.GridLineStyle							= System.Windows.Forms.DataGridLineStyle.Solid;
				ts.GridLineColor							= System.Drawing.Color.Gray;
				ts.ReadOnly									= true;
				ts.RowHeadersVisible						= false;
				ts.RowHeaderWidth							= 10;
				ts.MappingName								= "GRIDDATA";
				ts.HeaderFont								= HeaderFont;
				ts.ForeColor								= System.Drawing.Color.Blue;

				TextCol										= new System.Windows.Forms.DataGridTextBoxColumn();
				TextCol.Alignment							= System.Windows.Forms.HorizontalAlignment.Left;
				TextCol.HeaderText							= "IEN";
				TextCol.NullText							= "";
				TextCol.ReadOnly							= true;
				// Width 0 hides the identifier from the user while the grid indexer can still read
				// it.
				TextCol.Width								= 0;
				TextCol.MappingName							= "IEN";
				ts.GridColumnStyles.Add(TextCol);

				TextCol										= new System.Windows.Forms.DataGridTextBoxColumn();
				TextCol.Alignment							= System.Windows.Forms.HorizontalAlignment.Left;
				TextCol.HeaderText							= "PatientIEN";
				TextCol.NullText							= "";
				TextCol.ReadOnly							= true;
				TextCol.Width								= 0;
				TextCol.MappingName							= "PATIENTIEN";
				ts.GridColumnStyles.Add(TextCol);

				TextCol										= new System.Windows.Forms.DataGridTextBoxColumn();
				TextCol.Alignment							= System.Windows.Forms.HorizontalAlignment.Left;
				TextCol.HeaderText							= "Date of Act";
				TextCol.NullText							= "";
				TextCol.ReadOnly							= true;
				TextCol.Width								= 95;
				TextCol.MappingName							= "DATEOFACT";
				ts.GridColumnStyles.Add(TextCol);

				TextCol										= new System.Windows.Forms.DataGridTextBoxColumn();
				TextCol.Alignment							= System.Windows.Forms.HorizontalAlignment.Left;
				TextCol.HeaderText							= "Patient";
				TextCol.NullText							= "";
				TextCol.ReadOnly							= true;
				// In patient mode every row belongs to the same patient, so the name column is
				// hidden.
				if (IsPatientCentric)
				{
					TextCol.Width							= 0;
				}
				else
				{
					TextCol.Width							= 130;
				}
				TextCol.MappingName							= "PATIENT";
				ts.GridColumnStyles.Add(TextCol);

				TextCol										= new System.Windows.Forms.DataGridTextBoxColumn();
				TextCol.Alignment							= System.Windows.Forms.HorizontalAlignment.Left;
				TextCol.HeaderText							= "Provider";
				TextCol.NullText							= "";
				TextCol.ReadOnly							= true;
				TextCol.Width								= 150;
				TextCol.MappingName							= "PROVIDER";
				ts.GridColumnStyles.Add(TextCol);

				TextCol										= new System.Windows.Forms.DataGridTextBoxColumn();
				TextCol.Alignment							= System.Windows.Forms.HorizontalAlignment.Left;
				TextCol.HeaderText							= "Date Entered";
				TextCol.NullText							= "";
				TextCol.ReadOnly							= true;
				TextCol.Width								= 95;
				TextCol.MappingName							= "DATEENTERED";
				ts.GridColumnStyles.Add(TextCol);

				TextCol					= new System.Windows.Forms.DataGridTextBoxColumn();
				TextCol.Alignment		= System.Windows.Forms.HorizontalAlignment.Left;
				TextCol.HeaderText		= "Self-Destructive Act";
				TextCol.NullText		= "";
				TextCol.ReadOnly		= true;
				TextCol.Width			= 500;
				TextCol.MappingName		= "ACT";
				ts.GridColumnStyles.Add(TextCol);

				grdSuicide.TableStyles.Add(ts);
				grdSuicide.AllowSorting					= true;
				// When false, the grid is left unbound and has no rows.
				if (DisplayGridData)
				{
					InitGridDS();
				}
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}

		/// <summary>
		/// Queries the MHSS SUICIDE FORMS file over a new server connection and returns one record
		/// per visible form. The mode sets the range: cross-reference AC from the patient handle up
		/// to that handle followed by a tilde, or cross-reference AD between the two dates
		/// converted by DateToFMDateStr. The connection and the file object are released in finally
		/// on every path. Any failure is shown and yields an empty array, so callers never receive
		/// null.
		/// </summary>
		private SuicideLibrary.SuicideListView_Record_Definition[] GetSuicideLVRecords()
		{
			IHSCMDAOLib.IMFile					mysuicide		= null;
			IHSCMDAOLib.IServer					gDAO4			= new IHSCMDAOLib.ServerClass();

			SuicideLibrary.SuicideListView_Record_Definition[]	gTab	= new SuicideLibrary.SuicideListView_Record_Definition[0];
			string								strError		= null;
			bool								blnSensitive	= false;
			bool								blnMaySeeSensitive	= false;
			int									iMaxRec			= 0;
			int									gTabCnt			= -1;

			try 
			{
				if (!gDAO4.Connect())
				{
					throw new Exception("Unable to connect to server: " + gDAO4.LastError);
				}
				mysuicide									= (IHSCMDAOLib.MFile)gDAO4.CreateFileObject();
				// Caps each fetch at Max records; the GetMore loop further down keeps fetching
				// until GetMore returns false.
				mysuicide.Max								= 5;
				mysuicide.File								= "MHSS SUICIDE FORMS";
				mysuicide.FieldAttributes					= true;
				mysuicide.set_Field("IEN","IEN");
				mysuicide.set_Field("Provider",".03");
				mysuicide.set_Field("Patient",".04");
				mysuicide.set_Field("DateOfAct",".06");
				mysuicide.set_Field("Act",".13");
				mysuicide.set_Field("DateCreated",".18");
				if (IsPatientCentric)
				{
					mysuicide.XRef						= "AC";
					mysuicide.Start						= gPatient.Handle.ToString();
					mysuicide.Finish					= gPatient.Handle.ToString() + "~";
				}
				else
				{
					mysuicide.XRef						= "AD";
					mysuicide.Start						= MSC.VC.Common.DateFunctions.DateToFMDateStr(dtStartDate);
					mysuicide.Finish					= MSC.VC.Common.DateFunctions.DateToFMDateStr(dtEndDate);
				}

				// A failed open with an empty LastError is taken to mean no matching records, not
				// an error.
				if (!mysuicide.OpenFile())
				{
					strError							= mysuicide.LastError;
					if (strError == "")
					{
						return gTab;
					}
					else
					{
						throw new Exception("Unable to open file MHSS SUICIDE FORMS: " + strError);
					}
				}
				int reccount								= mysuicide.RecordCount;
				if (mysuicide.RecordCount <= 0)
				{
					return gTab;
				}
				// Sensitive records are filtered only in date mode, and only for users who hold
				// none of the three DG keys. In patient mode every record is kept.
				if (!IsPatientCentric)
				{
					if (gUser.HasKey("DG SECURITY OFFICER") || 
						gUser.HasKey("DG RECORD ACCESS") || 
						gUser.HasKey("DG SENSITIVITY"))
					{
						blnMaySeeSensitive				= true;
					}
					else
					{
						blnMaySeeSensitive				= false;
					}
				}
				else
				{
					blnMaySeeSensitive					= true;
				}
				// MoveFirst runs before each GetMore test. After the loop, RecordCount covers
				// every batch fetched, so both passes below see every record.
				do {mysuicide.MoveFirst();} while(mysuicide.GetMore());
				// This first pass only counts visible records, so the method can return early when
				// every one is hidden. Example: with 4 records, 1 of them for a sensitive patient,
				// a user without the keys gets iMaxRec 3; a user with a key gets 4.
				if (!IsPatientCentric)
				{
					mysuicide.MoveFirst();
					reccount							= mysuicide.RecordCount;
					for (int j = 1; j <= reccount; j++)
					{
						if (SPTLib.PatientIsSensitive(ref gDAO4,mysuicide.get_Value("Patient-P")))
						{
							if (blnMaySeeSensitive)
							{
								iMaxRec ++;
							}
						}
						else
						{
							iMaxRec ++;
						}
						mysuicide.MoveNext();
					}
				}
				else
				{
					iMaxRec = mysuicide.RecordCount;
				}
				if (iMaxRec <= 0)
				{
					return gTab;
				}
				// The array is sized to the total fetched rather than to the visible count.
				iMaxRec										= mysuicide.RecordCount;// Reassign this after having fetched everything.
				gTab										= new SuicideLibrary.SuicideListView_Record_Definition[iMaxRec];
				mysuicide.MoveFirst();
				for (int i = 0; i <= (mysuicide.RecordCount - 1); i++)
				{
					// blnSensitive marks a record to skip. gTabCnt is the index of the last filled
					// slot and starts at -1.
					blnSensitive					= false;
					if (!IsPatientCentric)
					{
						if (SPTLib.PatientIsSensitive(ref gDAO4,mysuicide.get_Value("Patient-P")))
						{
							if (!blnMaySeeSensitive)
							{
								blnSensitive		= true;
							}
						}
					}
					if (!blnSensitive)
					{
						gTabCnt						++;
						// Act is stored as a code and turned into display text through the ACT
						// code set that DefineCodeSets loaded.
						gTab[gTabCnt].Act			= MSC.VC.Common.Utility.GetCodeValue(this.SuiLib.SuicideCodeSets.ActCodes,mysuicide.get_Value("Act"));
						// Both dates come back as strings that FMDateStrToDate parses. They are
						// stored as short date strings, and InitGridDS parses DateOfAct back into
						// a DateTime.
						gTab[gTabCnt].DateCreated	= MSC.VC.Common.DateFunctions.FMDateStrToDate(mysuicide.get_Value("DateCreated").Trim()).ToShortDateString();
						gTab[gTabCnt].DateOfAct		= MSC.VC.Common.DateFunctions.FMDateStrToDate(mysuicide.get_Value("DateOfAct").Trim()).ToShortDateString();
						gTab[gTabCnt].IEN			= mysuicide.get_Value("IEN");
						gTab[gTabCnt].Patient		= mysuicide.get_Value("Patient");
						gTab[gTabCnt].PatientIEN	= mysuicide.get_Value("Patient-P");
						gTab[gTabCnt].Provider		= mysuicide.get_Value("Provider");
					}
					mysuicide.MoveNext();
				}

				// Cuts off the slots left empty by skipped sensitive records. Continuing the
				// example: an array of 4 with three filled leaves gTabCnt at 2, so it is resized
				// to length 3.
				if (gTabCnt + 1 < gTab.Length)
				{
					Array.Resize(ref gTab, gTabCnt + 1);
				}

				mysuicide.CloseFile();

				return gTab;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message);
				return new SuicideLibrary.SuicideListView_Record_Definition[0];
			} 
			finally
			{
				if (mysuicide != null)
				{
					if (Marshal.IsComObject(mysuicide)) Marshal.ReleaseComObject(mysuicide);						
					mysuicide				= null;
				}
				if (gDAO4 != null)
				{
					if (Marshal.IsComObject(gDAO4)) Marshal.ReleaseComObject(gDAO4);						
					gDAO4					= null;
				}
			}
		}
		/// <summary>
		/// Returns the first row index, in view order, whose grid selection flag is set; SelectRow
		/// sets that flag. It returns -1 when patient mode has no patient, when nothing is bound,
		/// or when no row is selected.
		/// </summary>
		private int ItemSelected()
		{
			try 
			{
				if (IsPatientCentric)
				{
					if (gPatient == null || gPatient.Handle <= 0)
					{
						return -1;
					}
				}
				if (dvGridData == null || grdSuicide.DataSource == null || dvGridData.Count < 1)
				{
					return -1;
				}
				for (int i = 0; i <= dvGridData.Count - 1; i ++)
				{
					if (grdSuicide.IsSelected(i))
					{
						return i;
					}
				}
				return -1;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return -1;
			}
		}
		/// <summary>
		/// Reads the field definitions of seven coded fields from one opened file object and stores
		/// them in SuiLib's code sets. The grid fill and the form dialogs use these sets to turn
		/// codes into text. Only field definitions are read here, so Max is 1. On failure it
		/// returns false, and InitControl then stops setup.
		/// </summary>
		private bool DefineCodeSets()
		{
			IHSCMDAOLib.IServer gDAO					= new IHSCMDAOLib.ServerClass();
			IHSCMDAOLib.MFile mysuicide					= null;
			try 
			{
				if (!gDAO.Connect())
				{
					throw new Exception("Unable to connect to server: " + gDAO.LastError);
				}
				mysuicide								= (IHSCMDAOLib.MFile)gDAO.CreateFileObject();
				mysuicide.File							= "MHSS SUICIDE FORMS";
				mysuicide.Max							= 1;
				mysuicide.FieldAttributes				= true;
				mysuicide.set_Field("EMPLOYED", ".05");
				mysuicide.set_Field("RELATIONSHIP STATUS", ".08");
				mysuicide.set_Field("EDUCATION", ".11");
				mysuicide.set_Field("ACT", ".13");
				mysuicide.set_Field("PREVIOUS ATTEMPTS", ".14");
				mysuicide.set_Field("LOCATION OF ACT", ".15");
				mysuicide.set_Field("LETHALITY", ".24");
			
				bool lOpen								= mysuicide.OpenFile();
				if (!lOpen)
				{
					throw new Exception("Unable to open MHSS SUICIDE FORMS file.");
				}
				SuiLib.SuicideCodeSets.ActCodes							= mysuicide.get_FieldDef("ACT");
				SuiLib.SuicideCodeSets.ActLocationCodes					= mysuicide.get_FieldDef("LOCATION OF ACT");
				SuiLib.SuicideCodeSets.EducationLevelCodes				= mysuicide.get_FieldDef("EDUCATION");
				SuiLib.SuicideCodeSets.EmploymentStatusCodes			= mysuicide.get_FieldDef("EMPLOYED");
				SuiLib.SuicideCodeSets.LethalityCodes					= mysuicide.get_FieldDef("LETHALITY");
				SuiLib.SuicideCodeSets.PreviousAttemptsCodes			= mysuicide.get_FieldDef("PREVIOUS ATTEMPTS");
				SuiLib.SuicideCodeSets.RelationshipStatusCodes			= mysuicide.get_FieldDef("RELATIONSHIP STATUS");

				mysuicide.CloseFile();
				return true;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return false;
			}
			finally
			{
				if (mysuicide != null)
				{
					if (Marshal.IsComObject(mysuicide)) Marshal.ReleaseComObject(mysuicide);						
					mysuicide				= null;
				}
				if (gDAO != null)
				{
					if (Marshal.IsComObject(gDAO)) Marshal.ReleaseComObject(gDAO);						
					gDAO					= null;
				}
			}
		}
		/// <summary>
		/// Clears every selection, then selects intRow and moves the current cell to its first
		/// column. RowSwitching is raised first because moving CurrentCell fires
		/// CurrentCellChanged, whose handler would otherwise call back into this method; it is
		/// lowered again on every path, an empty view or a failure included.
		/// </summary>
		private void SelectRow(int intRow)
		{
			try 
			{
				RowSwitching					= true;
				DeselectAllGridRows();
				if (dvGridData == null || dvGridData.Count < 1)
				{
					return;
				}
				grdSuicide.Select(intRow);
				grdSuicide.CurrentCell			= new DataGridCell(intRow, 0);
				SetEditButton();
				grdSuicide.Refresh();
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
			}
			finally
			{
				RowSwitching					= false;
			}
		}
		/// <summary>
		/// Sets one of three states: a selected row shows an enabled Edit button, rows with none
		/// selected show it disabled, and an empty view hides it. A null view counts as having
		/// rows.
		/// </summary>
		private void SetEditButton()
		{
			try 
			{
				if (ItemSelected() >= 0)
				{
					btnEdit.Visible				= true;
					btnEdit.Enabled				= true;
				}
				else if (dvGridData == null || dvGridData.Count > 0)
				{
					btnEdit.Visible				= true;
					btnEdit.Enabled				= false;
				}
				else
				{
					btnEdit.Visible				= false;
					btnEdit.Enabled				= false;
				}
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		/// <summary>
		/// Clears the selection flag on every view row, then updates the Edit button to match.
		/// </summary>
		private void DeselectAllGridRows()
		{
			try 
			{
				if (dvGridData == null || dvGridData.Count < 1)
				{
					return;
				}
				for(int i = 0; i <= dvGridData.Count - 1; i ++)
				{
					grdSuicide.UnSelect(i);
				}
				SetEditButton();
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		/// <summary>
		/// Finds the view row whose hidden first column equals strIEN, searching in the current
		/// sort order, so a record can be reselected after the grid is rebuilt and re-sorted. It
		/// returns -1 if no row matches, for example when the record is no longer inside the
		/// displayed date range.
		/// </summary>
		private int IENRowIndex(string strIEN)
		{
			try 
			{
				if (dvGridData == null || dvGridData.Count < 1)
				{
					return -1;
				}
				for (int i = 0; i <= dvGridData.Count - 1; i ++)
				{
					if (grdSuicide[i,0].ToString() == strIEN)
					{
						return i;
					}
				}
				return -1;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return -1;
			}
		}

		#region Event Handlers
		/// <summary>
		/// The dialog is created in ADD mode before any checks and is disposed in finally on every
		/// path. A patient is required. With none in context the patient picker opens; in date mode
		/// an existing context patient must be confirmed, and answering No clears the handle and
		/// opens the picker. After the dialog closes the grid is reloaded, except in date mode when
		/// the grid held no rows.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			frmSuicideInfo frm						= new frmSuicideInfo("ADD",null,ref SuiLib);
			try 
			{
				if (gPatient.Handle <= 0)
				{
					gPatient.Select();
					if (gPatient == null || gPatient.Handle <= 0)
					{
						System.Windows.Forms.MessageBox.Show("A patient must be selected prior to entering a suicide form, unable to continue", "No patient selected",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
				}
				else
				{
					if (!IsPatientCentric)
					{
						DialogResult answer		= System.Windows.Forms.MessageBox.Show("The current patient context is '" + gPatient.Name + "', is this the patient you wish to enter a suicide form for?", "Confirm Patient",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if (answer == DialogResult.No)
						{
							// Clearing the handle first makes Select start with no patient, and
							// Handle is tested afterwards to see whether one was chosen.
							gPatient.Handle			= 0;
							gPatient.Select();
							if (gPatient == null || gPatient.Handle <= 0)
							{
								System.Windows.Forms.MessageBox.Show("A patient must be selected prior to entering a suicide form, unable to continue", "No patient selected",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
								return;
							}
						}
					}
				}
				frm.ShowDialog(this);
				if (IsPatientCentric)
				{
					InitGrid(true);
				}
				else
				{
					if (dvGridData != null && dvGridData.Count > 0)
					{
						InitGrid(true);
					}
				}
				return;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			} 
			finally
			{
				frm.Dispose();
			}
		}
		/// <summary>
		/// Opens the current row's form in EDIT mode, reading the record and patient identifiers
		/// from hidden columns 0 and 1. In date mode the patient context is switched to the row's
		/// patient for the dialog. In both modes the handle saved in oldien, or 0 if there was
		/// none, is restored afterwards. The list is then reloaded, through btnDisplay_Click in
		/// date mode, and the edited record is selected again by its identifier.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			string								ien		= null;
			string								pien	= null;
			int									oldien	= 0;
			int									iRow	= -1;
			frmSuicideInfo						frm		= null;

			try
			{
				if (ItemSelected() < 0)
				{
					MessageBox.Show(this,"No item selected");
					SetEditButton();
					return;
				}
				if (gPatient.Handle > 0)
				{
					oldien							= gPatient.Handle;
				}
				ien									= grdSuicide[grdSuicide.CurrentRowIndex,0].ToString();
				pien								= grdSuicide[grdSuicide.CurrentRowIndex,1].ToString();

				// The patient identifier must be numeric because it is converted to an int handle
				// below.
				if (pien == null || pien == "" || !MSC.VC.Common.Utility.IsNumeric(pien))
				{
					throw new Exception("Error getting the patient IEN!!");
				}
				if (!IsPatientCentric)
				{
					if (gPatient.Handle > 0)
					{
						oldien						= gPatient.Handle;
					}
					gPatient.Handle					= System.Convert.ToInt32(pien);
				}
				frm								= new frmSuicideInfo("EDIT",ien,ref SuiLib);
				frm.ShowDialog(this);
				// Restores the earlier context, including a handle of 0 when no patient was
				// selected before.
				gPatient.Handle					= oldien;
				if (IsPatientCentric)
				{
					InitGrid(true);
				}
				else
				{
					// Uses the Display path, so its date-range check applies; if the range is
					// invalid, the grid is left as it was.
					btnDisplay_Click(this,new System.EventArgs());
				}
				iRow							= IENRowIndex(ien);
				
				if (iRow >= 0)
				{
					SelectRow(iRow);
				}

				return;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			} 
			finally
			{
				if (frm != null)
				{
					frm.Dispose();
				}
			}
		}
		/// <summary>
		/// Keeps GridSortColumn in step with the view's sort so that InitGridDS reapplies it on the
		/// next rebuild. If the sort has been cleared it falls back to DATEOFACT DESC. An empty
		/// view is ignored.
		/// </summary>
		protected void OnSuicideListChanged(Object sender, ListChangedEventArgs args)
		{
			try 
			{
				if (dvGridData == null || dvGridData.Count < 1)
				{
					return;
				}
				if (dvGridData.Sort == null || dvGridData.Sort == "")
				{
					GridSortColumn		= "DATEOFACT DESC";
					dvGridData.Sort		= GridSortColumn;
					grdSuicide.Refresh();
				}
				else
				{
					GridSortColumn		= dvGridData.Sort;
				}
				SetEditButton();
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		private void grdSuicide_Click(object sender, System.EventArgs e)
		{
			try 
			{
				SetEditButton();
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		private void grdSuicide_DoubleClick(object sender, System.EventArgs e)
		{
			try 
			{
				if (ItemSelected() >= 0)
				{
					btnEdit_Click(this,new EventArgs());
				}
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		/// <summary>
		/// Turns a cell click into a whole-row selection. Because SelectRow raises RowSwitching,
		/// the change event it causes by moving CurrentCell returns at once. A selected row whose
		/// hidden identifier is blank clears the selection instead.
		/// </summary>
		private void grdSuicide_CurrentCellChanged(object sender, System.EventArgs e)
		{
			int									rowIndex	= -1;
			try 
			{
				if (RowSwitching)
				{
					return;
				}
				if (grdSuicide.CurrentCell.ToString() != null)
				{
					if (grdSuicide.CurrentCell.ToString() != "")
					{
						SelectRow(grdSuicide.CurrentCell.RowNumber);
					}
				}
				rowIndex							= ItemSelected();
				if (rowIndex < 0)
				{
					DeselectAllGridRows();
					SetEditButton();
					return;
				}
				if (grdSuicide[rowIndex,0].ToString().Trim() == "")
				{
					DeselectAllGridRows();
					SetEditButton();
					return;
				}
				if (rowIndex >= 0)
				{
					SelectRow(rowIndex);
				}
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}
		/// <summary>
		/// Reloads the date-mode list. After a load or a rejected range, Display stays disabled
		/// until either picker changes.
		/// </summary>
		private void btnDisplay_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (dtpStartDate.Value > dtpEndDate.Value)
				{
					System.Windows.Forms.MessageBox.Show("Start date cannot be later than end date.  Correct the date range values and click the DISPLAY button.", "Invalid Date Range",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					btnDisplay.Enabled				= false;
					return;
				}
				InitGrid(true);
				btnDisplay.Enabled					= false;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
			}
		}
		/// <summary>
		/// Keeps the stored range that GetSuicideLVRecords queries in step with the picker.
		/// </summary>
		private void dtpStartDate_ValueChanged(object sender, System.EventArgs e)
		{
			try 
			{
				StartDate							= dtpStartDate.Value;
				btnDisplay.Enabled					= true;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
			}
		}
		private void dtpEndDate_ValueChanged(object sender, System.EventArgs e)
		{
			try 
			{
				EndDate								= dtpEndDate.Value;
				btnDisplay.Enabled					= true;
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
			}
		}
		private void ctlSUICIDE_FORM_Load(object sender, System.EventArgs e)
		{
			InitControl();
		}
		#endregion

		#region CSS_Patient.ICSS_PatientEvents Members

		/// <summary>
		/// Called when the patient context changes. In patient mode the grid is reloaded for the
		/// new patient. With no patient, InitGrid leaves an unbound empty table; any rows are
		/// cleared anyway, and the Add button is hidden. In date mode only the label is reset,
		/// because the list does not depend on the context patient.
		/// </summary>
		public void Committed()
		{
			try 
			{
				if (IsPatientCentric)
				{
					InitGrid(true);
					if (gPatient == null || gPatient.Handle <= 0)
					{
						btnAdd.Enabled				= false;
						btnAdd.Visible				= false;
						// Checking Tables.Count first means the GRIDDATA lookup only runs when the
						// set has a table.
						if (dsGridData != null && dsGridData.Tables.Count > 0)
						{
							if (dsGridData.Tables["GRIDDATA"].Rows.Count > 0)
							{
								dsGridData.Tables["GRIDDATA"].Clear();
							}
						}
						grdSuicide.Refresh();
						lblMode.Text				= "(No patient selected)";
					}
					else
					{
						btnAdd.Enabled				= true;
						btnAdd.Visible				= true;
						lblMode.Text				= "";
					}
					SetEditButton();
				}
				else
				{
					lblMode.Text				= "(All entries by date)";
				}
			} 
			catch (Exception tmpException) 
			{
				MSC.VC.Common.Utility.ShowError(tmpException.Message );
				return;
			}
		}

		public string Pending(bool Silent)
		{
			return null;
		}

		public void Canceled()
		{
		}
		#endregion

		/// <summary>
		/// Opens the help file that the constructor assigned to HelpFile.
		/// </summary>
		private void ctlSUICIDE_FORM_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			Help.ShowHelp(this,HelpFile);
		}

	}
}
