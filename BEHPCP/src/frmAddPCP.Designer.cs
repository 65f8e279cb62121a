using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace BEHPCP
{
    partial class frmAddPCP
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
    {
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.txtCategory = new System.Windows.Forms.TextBox();
            this.dgvCategory = new System.Windows.Forms.DataGridView();
            this.ProviderCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblCat = new System.Windows.Forms.Label();
            this.txtProvider = new System.Windows.Forms.TextBox();
            this.dgvProvider = new System.Windows.Forms.DataGridView();
            this.lblProv = new System.Windows.Forms.Label();
            this.lblSearchCat = new System.Windows.Forms.Label();
            this.lblProSearch = new System.Windows.Forms.Label();
            this.NIEN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProviderName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProvider)).BeginInit();
            this.SuspendLayout();
            //
            // btnSave
            //
            this.btnSave.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(485, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 25);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(485, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // splitContainer1
            //
            this.splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(1, 1);
            this.splitContainer1.Name = "splitContainer1";
            //
            // splitContainer1.Panel1
            //
            this.splitContainer1.Panel1.Controls.Add(this.lblSearchCat);
            this.splitContainer1.Panel1.Controls.Add(this.txtCategory);
            this.splitContainer1.Panel1.Controls.Add(this.dgvCategory);
            this.splitContainer1.Panel1.Controls.Add(this.lblCat);
            //
            // splitContainer1.Panel2
            //
            this.splitContainer1.Panel2.Controls.Add(this.lblProSearch);
            this.splitContainer1.Panel2.Controls.Add(this.txtProvider);
            this.splitContainer1.Panel2.Controls.Add(this.dgvProvider);
            this.splitContainer1.Panel2.Controls.Add(this.lblProv);
            this.splitContainer1.Size = new System.Drawing.Size(478, 304);
            this.splitContainer1.SplitterDistance = 235;
            this.splitContainer1.TabIndex = 72;
            this.splitContainer1.TabStop = false;
            //
            // txtCategory
            //
            this.txtCategory.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtCategory.CharacterCasing = CharacterCasing.Upper;
            this.txtCategory.Location = new System.Drawing.Point(43, 27);
            this.txtCategory.Name = "txtCategory";
            this.txtCategory.Size = new System.Drawing.Size(191, 20);
            this.txtCategory.TabIndex = 0;
            this.txtCategory.Click += new System.EventHandler(this.txtCategory_Click);
            this.txtCategory.KeyUp += new KeyEventHandler(this.txtCategory_KeyUp);
            //
            // dgvCategory
            //
            this.dgvCategory.AllowUserToAddRows = false;
            this.dgvCategory.AllowUserToDeleteRows = false;
            this.dgvCategory.AllowUserToResizeColumns = false;
            this.dgvCategory.AllowUserToResizeRows = false;
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            dataGridViewCellStyle7.BackColor = Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.dgvCategory.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.dgvCategory.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.dgvCategory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCategory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ProviderCategory});
            this.dgvCategory.Location = new System.Drawing.Point(3, 54);
            this.dgvCategory.MultiSelect = false;
            this.dgvCategory.Name = "dgvCategory";
            this.dgvCategory.ReadOnly = true;
            this.dgvCategory.RowHeadersWidth = 25;
            this.dgvCategory.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvCategory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCategory.Size = new System.Drawing.Size(229, 247);
            this.dgvCategory.TabIndex = 2;
            this.dgvCategory.TabStop = false;
            this.dgvCategory.Click += new System.EventHandler(this.dgvCategory_Click);
            //
            // ProviderCategory
            //
            this.ProviderCategory.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ProviderCategory.HeaderText = "Provider Category";
            this.ProviderCategory.Name = "ProviderCategory";
            this.ProviderCategory.ReadOnly = true;
            //
            // lblCat
            //
            this.lblCat.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCat.Location = new System.Drawing.Point(0, 0);
            this.lblCat.Name = "lblCat";
            this.lblCat.Size = new System.Drawing.Size(235, 23);
            this.lblCat.TabIndex = 73;
            this.lblCat.Text = "Provider Category";
            this.lblCat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // txtProvider
            //
            this.txtProvider.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtProvider.CharacterCasing = CharacterCasing.Upper;
            this.txtProvider.Location = new System.Drawing.Point(43, 27);
            this.txtProvider.Name = "txtProvider";
            this.txtProvider.Size = new System.Drawing.Size(193, 20);
            this.txtProvider.TabIndex = 1;
            this.txtProvider.Click += new System.EventHandler(this.txtProvider_Click);
            this.txtProvider.KeyUp += new KeyEventHandler(this.txtProvider_KeyUp);
            //
            // dgvProvider
            //
            this.dgvProvider.AllowUserToAddRows = false;
            this.dgvProvider.AllowUserToDeleteRows = false;
            this.dgvProvider.AllowUserToResizeColumns = false;
            this.dgvProvider.AllowUserToResizeRows = false;
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            dataGridViewCellStyle8.BackColor = Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.dgvProvider.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle8;
            this.dgvProvider.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.dgvProvider.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProvider.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NIEN,
            this.ProviderName});
            this.dgvProvider.Location = new System.Drawing.Point(3, 54);
            this.dgvProvider.MultiSelect = false;
            this.dgvProvider.Name = "dgvProvider";
            this.dgvProvider.ReadOnly = true;
            this.dgvProvider.RowHeadersWidth = 25;
            this.dgvProvider.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvProvider.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvProvider.Size = new System.Drawing.Size(230, 247);
            this.dgvProvider.TabIndex = 3;
            this.dgvProvider.TabStop = false;
            this.dgvProvider.Click += new System.EventHandler(this.dgvProvider_Click);
            //
            // lblProv
            //
            this.lblProv.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProv.Location = new System.Drawing.Point(0, 0);
            this.lblProv.Name = "lblProv";
            this.lblProv.Size = new System.Drawing.Size(239, 23);
            this.lblProv.TabIndex = 74;
            this.lblProv.Text = "Provider Name";
            this.lblProv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // lblSearchCat
            //
            this.lblSearchCat.AutoSize = true;
            this.lblSearchCat.Location = new System.Drawing.Point(2, 30);
            this.lblSearchCat.Name = "lblSearchCat";
            this.lblSearchCat.Size = new System.Drawing.Size(41, 13);
            this.lblSearchCat.TabIndex = 74;
            this.lblSearchCat.Text = "Search";
            //
            // lblProSearch
            //
            this.lblProSearch.AutoSize = true;
            this.lblProSearch.Location = new System.Drawing.Point(2, 30);
            this.lblProSearch.Name = "lblProSearch";
            this.lblProSearch.Size = new System.Drawing.Size(41, 13);
            this.lblProSearch.TabIndex = 75;
            this.lblProSearch.Text = "Search";
            //
            // NIEN
            //
            this.NIEN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.NIEN.HeaderText = "NIEN";
            this.NIEN.Name = "NIEN";
            this.NIEN.ReadOnly = true;
            this.NIEN.Visible = false;
            //
            // ProviderName
            //
            this.ProviderName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ProviderName.HeaderText = "Provider Name";
            this.ProviderName.Name = "ProviderName";
            this.ProviderName.ReadOnly = true;
            //
            // frmAddPCP
            //
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(557, 306);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddPCP";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Provider";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProvider)).EndInit();
            this.ResumeLayout(false);
    }

    #endregion

    public Button btnSave;
    public Button btnCancel;
    private SplitContainer splitContainer1;
    private Label lblCat;
    private Label lblProv;
    private DataGridView dgvProvider;
    private DataGridView dgvCategory;
    private TextBox txtProvider;
    private TextBox txtCategory;
    private DataGridViewTextBoxColumn ProviderCategory;
    private Label lblSearchCat;
    private Label lblProSearch;
    private DataGridViewTextBoxColumn NIEN;
    private DataGridViewTextBoxColumn ProviderName;
  }
}
