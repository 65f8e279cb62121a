// Stand-in for the maker's data-access form library GalvoZa.BEH.MDAO.FORMS: the chooser dialog that
// lists a FileMan file's entries (by kind or described field by field) with a filter, the data
// selector (label, text and chooser button), the free-text prompt and the patient footer.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IHSCMDAOLib;

namespace GalvoZa.BEH.MDAO.FORMS
{
    /// <summary>
    /// Reads every entry of the described file through an IMFile when the chooser is built and
    /// keeps the rows in memory. Each change to the filter text relists only the rows whose first
    /// visible column (the first with a nonzero width, else column 0) starts with the trimmed text,
    /// ignoring case, and selects the first of them. OK or a double-click copies the first column
    /// of each selected row into SelectedIENs and the visible column into SelectedItems, then
    /// clears blCancelled; Clear sets blClear instead. ctlDataSelector uses the structure it was
    /// given, or else one that Describe builds from its data type, and opens a chooser without a
    /// Clear button. It takes the IENs and comma-joined text only when the chooser was not
    /// cancelled, and raises SelectedItemChanged either way. The patient footer looks up sex and
    /// date of birth in the server's patient row and makes its owner taller by its own height.
    /// </summary>
    public class frmMChooser : Form
    {
        public struct FileInfo_Structure
        {
            public string FileName;
            public string[] XRef;
            public string Screen;
            public int FieldCount;
            public string[] FieldIndex;
            public int[] FieldLength;
            public string[] FieldName;
            public string[] ColumnTitle;
            public int[] ColumnWidth;
        }

        public struct frmMChooserGenericChooserProperties_Structure
        {
            public string FormTitle;
            public string FilterText;
            public string LabelTitle;
            public FileInfo_Structure FileInfo;
        }

        public bool blCancelled = true;
        public bool blClear;
        public string[] SelectedItems;
        public string[] SelectedIENs;

        private readonly TextBox txtFilter = new TextBox { Name = "txtFilter", Location = new Point(8, 24), Width = 464 };
        private readonly ListView lvItems = new ListView { Name = "lvItems", Location = new Point(8, 52), Size = new Size(464, 260), View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly Button btnOK = new Button { Name = "btnOK", Text = "&OK", Location = new Point(236, 320) };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "&Cancel", Location = new Point(316, 320) };
        private readonly Button btnClear = new Button { Name = "btnClear", Text = "C&lear", Location = new Point(396, 320) };
        private readonly string[][] rows;
        private readonly int shown;

        public bool ShowClearButton
        {
            get => btnClear.Visible;
            set => btnClear.Visible = value;
        }

        /// <summary>A chooser of one of the kinds the library knows (IEN hidden, name shown).</summary>
        public frmMChooser(CommonFormFunctions.ChooserDataType type, bool multiSelect)
            : this(Describe(CommonFormFunctions.ChooserFile(type), type.ToString()), multiSelect) { }

        /// <summary>A chooser over the file and columns the structure describes.</summary>
        public frmMChooser(frmMChooserGenericChooserProperties_Structure info, bool multiSelect)
        {
            Text = info.FormTitle;
            ClientSize = new Size(480, 352);
            StartPosition = FormStartPosition.CenterParent;
            lvItems.MultiSelect = multiSelect;
            Controls.AddRange(new Control[] { new Label { Text = info.FilterText, Location = new Point(8, 4), AutoSize = true }, txtFilter, lvItems, btnOK, btnCancel, btnClear });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            var f = info.FileInfo;
            for (int i = 0; i < f.FieldCount; i++) lvItems.Columns.Add(f.ColumnTitle[i], f.ColumnWidth[i]);
            shown = Enumerable.Range(0, f.FieldCount).FirstOrDefault(i => f.ColumnWidth[i] > 0);
            rows = Read(f);
            Fill();
            txtFilter.TextChanged += (s, e) => Fill();
            lvItems.DoubleClick += (s, e) => Choose();
            btnOK.Click += (s, e) => Choose();
            btnCancel.Click += (s, e) => Close();
            btnClear.Click += (s, e) => { blClear = true; blCancelled = false; Close(); };
        }

        public static frmMChooserGenericChooserProperties_Structure Describe(string file, string title)
        {
            var info = new frmMChooserGenericChooserProperties_Structure { FormTitle = title, FilterText = "Enter " + title, LabelTitle = title };
            info.FileInfo = new FileInfo_Structure
            {
                FileName = file, XRef = new[] { "B" }, FieldCount = 2, FieldIndex = new[] { "IEN", ".01" }, FieldName = new[] { "IEN", "NAME" },
                FieldLength = new[] { 6, 60 }, ColumnTitle = new[] { "IEN", title }, ColumnWidth = new[] { 0, 440 }
            };
            return info;
        }

        /// <summary>The file's entries in the order of its first cross-reference, one string a column.</summary>
        private static string[][] Read(FileInfo_Structure f)
        {
            IMFile file = (IMFile)new ServerClass().CreateFileObject();
            file.File = f.FileName;
            file.XRef = f.XRef?.FirstOrDefault();
            for (int i = 0; i < f.FieldCount; i++) file.set_Field(f.FieldName[i], f.FieldIndex[i]);
            if (!file.OpenFile()) throw new Exception(file.LastError);
            var list = new System.Collections.Generic.List<string[]>();
            for (file.MoveFirst(); list.Count < file.RecordCount; file.MoveNext())
                list.Add(f.FieldName.Select(n => file.get_Value(n)).ToArray());
            file.CloseFile();
            return list.ToArray();
        }

        /// <summary>Lists the entries whose shown column begins with the filter text.</summary>
        private void Fill()
        {
            lvItems.BeginUpdate();
            lvItems.Items.Clear();
            foreach (var row in rows.Where(r => r[shown].StartsWith(txtFilter.Text.Trim(), StringComparison.OrdinalIgnoreCase)))
                lvItems.Items.Add(new ListViewItem(row));
            if (lvItems.Items.Count > 0) lvItems.Items[0].Selected = true;
            lvItems.EndUpdate();
        }

        private void Choose()
        {
            var picked = lvItems.SelectedItems.Cast<ListViewItem>().ToArray();
            if (picked.Length == 0) return;
            SelectedIENs = picked.Select(p => p.SubItems[0].Text).ToArray();
            SelectedItems = picked.Select(p => p.SubItems[shown].Text).ToArray();
            blCancelled = false;
            Close();
        }
    }

    /// <summary>A label, the chosen entry's text and a button that opens the chooser.</summary>
    public class ctlDataSelector : UserControl
    {
        public delegate void SelectedItemChangedEventHandler(object sender, EventArgs e);

        public event SelectedItemChangedEventHandler SelectedItemChanged;

        private readonly Label lblCaption = new Label { Name = "lblCaption", TextAlign = ContentAlignment.MiddleLeft };
        private readonly TextBox txtValue = new TextBox { Name = "txtValue", ReadOnly = true };
        private readonly Button btnChoose = new Button { Name = "btnChoose", Text = "...", Width = 26 };
        private readonly Button btnClear = new Button { Name = "btnClear", Text = "X", Width = 20 };
        private frmMChooser.frmMChooserGenericChooserProperties_Structure? generic;

        public MDAOFunctions.ChooserDataType dataDataType { get; set; }
        public frmMChooser.frmMChooserGenericChooserProperties_Structure dataGenericChooserInfo { set => generic = value; }
        public Font fmtButtonFont { get => btnChoose.Font; set => btnChoose.Font = value; }
        public Color fmtButtonForeColor { get => btnChoose.ForeColor; set => btnChoose.ForeColor = value; }
        public string fmtChooserDataTypeCaption { get; set; }
        public string fmtChooserFilterCaption { get; set; }
        public string fmtChooserFormCaption { get; set; }
        public Font fmtLabelFont { get => lblCaption.Font; set => lblCaption.Font = value; }
        public Color fmtLabelForeColor { get => lblCaption.ForeColor; set => lblCaption.ForeColor = value; }
        public string fmtLabelText { get => lblCaption.Text; set => lblCaption.Text = value; }
        public int fmtLabelWidth { get => lblCaption.Width; set { lblCaption.Width = value; Arrange(); } }
        public Font fmtTextBoxFont { get => txtValue.Font; set => txtValue.Font = value; }
        public Color fmtTextBoxForeColor { get => txtValue.ForeColor; set => txtValue.ForeColor = value; }
        public int fmtTextBoxWidth { get => txtValue.Width; set { txtValue.Width = value - 24; Arrange(); } }
        public MRUFunctions.MRULookupType MRULookupType { get; set; }
        public string MRUPersonOrUserIEN { get; set; }
        public bool optAllowMultiSelect { get; set; }
        public bool optAllowTextBoxEdit { get => !txtValue.ReadOnly; set => txtValue.ReadOnly = !value; }
        public bool optShowClearButton { get => btnClear.Visible; set => btnClear.Visible = value; }
        public bool retCancelled { get; private set; }
        public bool retCleared { get; private set; }
        public string[] retIENs { get; private set; }

        /// <summary>The text shown for the chosen entry.</summary>
        public override string Text
        {
            get => txtValue.Text;
            set => txtValue.Text = value;
        }

        public ctlDataSelector()
        {
            Controls.AddRange(new Control[] { lblCaption, txtValue, btnChoose, btnClear });
            Arrange();
            btnChoose.Click += (s, e) => Choose();
            btnClear.Click += (s, e) => { Clear(); retCleared = true; retCancelled = false; SelectedItemChanged?.Invoke(this, EventArgs.Empty); };
        }

        private void Arrange()
        {
            txtValue.Left = lblCaption.Right;
            btnChoose.Left = txtValue.Right + 2;
            btnClear.Left = btnChoose.Right + 2;
        }

        public void Clear()
        {
            txtValue.Text = "";
            retIENs = null;
        }

        /// <summary>Opens the chooser; a choice is shown and SelectedItemChanged raised.</summary>
        private void Choose()
        {
            var info = generic ?? frmMChooser.Describe(
                CommonFormFunctions.ChooserFile((CommonFormFunctions.ChooserDataType)Enum.Parse(typeof(CommonFormFunctions.ChooserDataType), dataDataType.ToString())),
                fmtChooserFormCaption ?? lblCaption.Text);
            using (var chooser = new frmMChooser(info, optAllowMultiSelect) { ShowClearButton = false })
            {
                chooser.ShowDialog(this);
                retCancelled = chooser.blCancelled;
                retCleared = false;
                if (!retCancelled)
                {
                    retIENs = chooser.SelectedIENs;
                    txtValue.Text = string.Join(", ", chooser.SelectedItems);
                }
            }
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Asks for one line of text.</summary>
    public class frmInputFreeText : Form
    {
        public string UserInput;
        public bool Cancelled = true;
        private readonly TextBox txtInput = new TextBox { Name = "txtInput", Location = new Point(8, 28), Width = 384 };

        public frmInputFreeText(string initialText, string prompt, string caption, int maxLength)
        {
            Text = caption;
            ClientSize = new Size(400, 92);
            StartPosition = FormStartPosition.CenterParent;
            txtInput.Text = initialText;
            txtInput.MaxLength = maxLength;
            var btnOK = new Button { Name = "btnOK", Text = "&OK", Location = new Point(236, 60) };
            var btnCancel = new Button { Name = "btnCancel", Text = "&Cancel", Location = new Point(316, 60) };
            Controls.AddRange(new Control[] { new Label { Text = prompt, Location = new Point(8, 6), AutoSize = true }, txtInput, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnOK.Click += (s, e) => { UserInput = txtInput.Text; Cancelled = false; Close(); };
            btnCancel.Click += (s, e) => { UserInput = null; Cancelled = true; Close(); };
        }
    }

    /// <summary>The current patient's name, record number, sex and date of birth along the foot of a form.</summary>
    public class ctlIBHPatientFooter : Label
    {
        public ctlIBHPatientFooter(Form owner)
        {
            var patient = (CSS_Patient.ICSS_Patient)new CIA_CSS.CSS_ServerClass().Session.FindServiceByProgID("CSS_Patient.Patient");
            string row = Stubs.MServer.Find("patients", patient.Handle.ToString());
            Name = "pf";
            Dock = DockStyle.Bottom;
            Height = 20;
            BorderStyle = BorderStyle.Fixed3D;
            TextAlign = ContentAlignment.MiddleLeft;
            Text = patient.Name + "   HRN: " + patient.HRN + "   Sex: " + Stubs.MServer.Piece(row, 4) + "   DOB: "
                + (Stubs.MServer.Piece(row, 5) == "" ? "" : MSC.VC.Common.DateFunctions.FMDateStrToDate(Stubs.MServer.Piece(row, 5)).ToString("MM/dd/yyyy"));
            owner.Height += Height;
        }
    }
}
