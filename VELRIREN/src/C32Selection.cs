/*
 * Shows a read-only grid with one row per DocumentInformation, added in array order, and closes
 * with OK as soon as any row's cell is clicked. The caller reads selectedIndex after the dialog
 * returns to learn which document was picked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR32Client;

namespace VELRIREN
{
	public class C32Selection : Form
	{
		/// <summary>
		/// Zero-based position of the picked row's document in the list given, and it is 0 until a
		/// row's cell is clicked.
		/// </summary>
		public int selectedIndex;
		private System.ComponentModel.IContainer components;
		private bool disposed;
		private DataGridView dgvDocSelection;
		private DataGridViewTextBoxColumn colDescription;
		private DataGridViewTextBoxColumn colPatientId;
		private DataGridViewTextBoxColumn colDocumentType;
		private DataGridViewTextBoxColumn colDocumentTypeSpecified;
		private DataGridViewTextBoxColumn colId;
		private DataGridViewTextBoxColumn colUrl;

		public C32Selection(DocumentInformation[] info)
		{
			InitializeComponent();

			dgvDocSelection.Rows.Clear();
			int i;
			foreach (DocumentInformation docInfo in info)
			{
				i = dgvDocSelection.Rows.Add();
				dgvDocSelection.Rows[i].Cells["colDescription"].Value = docInfo.Description;
				dgvDocSelection.Rows[i].Cells["colPatientId"].Value = docInfo.DFN;
				dgvDocSelection.Rows[i].Cells["colDocumentType"].Value = docInfo.DocumentType;
				dgvDocSelection.Rows[i].Cells["colDocumentTypeSpecified"].Value = docInfo.DocumentTypeSpecified;
				dgvDocSelection.Rows[i].Cells["colId"].Value = docInfo.DocumentId;
				dgvDocSelection.Rows[i].Cells["colUrl"].Value = docInfo.URL;
				dgvDocSelection.Rows[i].Tag = i;
			}
		}

		/// <summary>
		/// Takes the list position kept with the first row whose Selected flag is set, whatever
		/// order a column sort put the rows in. With MultiSelect off and full-row selection, at most
		/// one row can be selected, so clicking the third document's row gives 2. A click on a column
		/// header (no row) only sorts.
		/// </summary>
		private void dgvDocSelection_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0)
				return;
			selectedIndex = 0;
			foreach (DataGridViewRow row in dgvDocSelection.Rows)
			{
				if (row.Selected)
				{
					selectedIndex = (int)row.Tag;
					break;
				}
				selectedIndex++;
			}
			// If no row is selected, the loop runs past the end (4 rows yields 4), so the index
			// falls back to the first row.
			if (selectedIndex >= dgvDocSelection.Rows.Count)
			{
				selectedIndex = 0;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
		/// <summary>
		/// The disposed flag turns repeat calls into no-ops, and the finally block sets it even if
		/// base disposal throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				try
				{
					if (disposing)
					{
						if (this.components != null)
						{
							this.components.Dispose();
							this.components = null;
						}
					}
					base.Dispose(disposing);
				}
				finally
				{
					this.disposed = true;
				}
			}
		}
		private void InitializeComponent()
		{
			this.dgvDocSelection = new System.Windows.Forms.DataGridView();
			this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colPatientId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDocumentType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDocumentTypeSpecified = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dgvDocSelection)).BeginInit();
			this.SuspendLayout();
			// 
			// dgvDocSelection
			// 
			this.dgvDocSelection.AllowUserToAddRows = false;
			this.dgvDocSelection.AllowUserToDeleteRows = false;
			this.dgvDocSelection.AllowUserToOrderColumns = true;
			this.dgvDocSelection.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvDocSelection.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDescription,
            this.colPatientId,
            this.colDocumentType,
            this.colDocumentTypeSpecified,
            this.colId,
            this.colUrl});
			this.dgvDocSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvDocSelection.Location = new System.Drawing.Point(0, 0);
			this.dgvDocSelection.MultiSelect = false;
			this.dgvDocSelection.Name = "dgvDocSelection";
			this.dgvDocSelection.ReadOnly = true;
			this.dgvDocSelection.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvDocSelection.Size = new System.Drawing.Size(637, 273);
			this.dgvDocSelection.TabIndex = 0;
			this.dgvDocSelection.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDocSelection_CellClick);
			// 
			// colDescription
			// 
			this.colDescription.HeaderText = "Description";
			this.colDescription.Name = "colDescription";
			this.colDescription.ReadOnly = true;
			this.colDescription.Width = 150;
			// 
			// colPatientId
			// 
			this.colPatientId.HeaderText = "Patient Id";
			this.colPatientId.Name = "colPatientId";
			this.colPatientId.ReadOnly = true;
			// 
			// colDocumentType
			// 
			this.colDocumentType.HeaderText = "Document Type";
			this.colDocumentType.Name = "colDocumentType";
			this.colDocumentType.ReadOnly = true;
			this.colDocumentType.Width = 75;
			// 
			// colDocumentTypeSpecified
			// 
			this.colDocumentTypeSpecified.HeaderText = "Doc Type Specified";
			this.colDocumentTypeSpecified.Name = "colDocumentTypeSpecified";
			this.colDocumentTypeSpecified.ReadOnly = true;
			this.colDocumentTypeSpecified.Width = 75;
			// 
			// colId
			// 
			this.colId.HeaderText = "Message Id";
			this.colId.Name = "colId";
			this.colId.ReadOnly = true;
			// 
			// colUrl
			// 
			this.colUrl.HeaderText = "URL";
			this.colUrl.Name = "colUrl";
			this.colUrl.ReadOnly = true;
			// 
			// C32Selection
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(637, 273);
			this.Controls.Add(this.dgvDocSelection);
			this.Name = "C32Selection";
			this.Text = "Select Document";
			((System.ComponentModel.ISupportInitialize)(this.dgvDocSelection)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
