using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace VELRIREN
{
	partial class BEHCCDPdf : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox txtPassword;
		public System.Windows.Forms.ComboBox cmbEncryption;
		public System.Windows.Forms.CheckBox chkCanAssemble;
		public System.Windows.Forms.CheckBox chkCanChange;
		public System.Windows.Forms.CheckBox chkCanCopy;
		public System.Windows.Forms.CheckBox chkCanFillForms;
		public System.Windows.Forms.CheckBox chkCanExtract;
		public System.Windows.Forms.CheckBox chkCanEdit;
		public System.Windows.Forms.CheckBox chkCanPrintHi;
		public System.Windows.Forms.CheckBox chkCanPrint;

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
			this.label1 = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cmbEncryption = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.chkCanAssemble = new System.Windows.Forms.CheckBox();
			this.chkCanChange = new System.Windows.Forms.CheckBox();
			this.chkCanCopy = new System.Windows.Forms.CheckBox();
			this.chkCanFillForms = new System.Windows.Forms.CheckBox();
			this.chkCanExtract = new System.Windows.Forms.CheckBox();
			this.chkCanEdit = new System.Windows.Forms.CheckBox();
			this.chkCanPrintHi = new System.Windows.Forms.CheckBox();
			this.chkCanPrint = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(-2, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Password:";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(64, 20);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(227, 20);
			this.txtPassword.TabIndex = 1;
			this.txtPassword.UseSystemPasswordChar = true;
			this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(216, 146);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(1, 146);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cmbEncryption
			// 
			this.cmbEncryption.FormattingEnabled = true;
			this.cmbEncryption.Items.AddRange(new object[] {
            "None - None - Any",
            "RC4   - 128 bit - Acrobat 5.0+",
            "AES   - 256 bit - Acrobat 9.0+"});
			this.cmbEncryption.Location = new System.Drawing.Point(64, 48);
			this.cmbEncryption.Name = "cmbEncryption";
			this.cmbEncryption.Size = new System.Drawing.Size(227, 21);
			this.cmbEncryption.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(-2, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Encryption:";
			// 
			// chkCanAssemble
			// 
			this.chkCanAssemble.AutoSize = true;
			this.chkCanAssemble.Location = new System.Drawing.Point(1, 77);
			this.chkCanAssemble.Name = "chkCanAssemble";
			this.chkCanAssemble.Size = new System.Drawing.Size(93, 17);
			this.chkCanAssemble.TabIndex = 8;
			this.chkCanAssemble.Text = "Can Assemble";
			this.chkCanAssemble.UseVisualStyleBackColor = true;
			// 
			// chkCanChange
			// 
			this.chkCanChange.AutoSize = true;
			this.chkCanChange.Location = new System.Drawing.Point(100, 77);
			this.chkCanChange.Name = "chkCanChange";
			this.chkCanChange.Size = new System.Drawing.Size(85, 17);
			this.chkCanChange.TabIndex = 9;
			this.chkCanChange.Text = "Can Change";
			this.chkCanChange.UseVisualStyleBackColor = true;
			// 
			// chkCanCopy
			// 
			this.chkCanCopy.AutoSize = true;
			this.chkCanCopy.Location = new System.Drawing.Point(192, 77);
			this.chkCanCopy.Name = "chkCanCopy";
			this.chkCanCopy.Size = new System.Drawing.Size(72, 17);
			this.chkCanCopy.TabIndex = 10;
			this.chkCanCopy.Text = "Can Copy";
			this.chkCanCopy.UseVisualStyleBackColor = true;
			// 
			// chkCanFillForms
			// 
			this.chkCanFillForms.AutoSize = true;
			this.chkCanFillForms.Location = new System.Drawing.Point(192, 100);
			this.chkCanFillForms.Name = "chkCanFillForms";
			this.chkCanFillForms.Size = new System.Drawing.Size(91, 17);
			this.chkCanFillForms.TabIndex = 13;
			this.chkCanFillForms.Text = "Can Fill Forms";
			this.chkCanFillForms.UseVisualStyleBackColor = true;
			// 
			// chkCanExtract
			// 
			this.chkCanExtract.AutoSize = true;
			this.chkCanExtract.Location = new System.Drawing.Point(100, 100);
			this.chkCanExtract.Name = "chkCanExtract";
			this.chkCanExtract.Size = new System.Drawing.Size(81, 17);
			this.chkCanExtract.TabIndex = 12;
			this.chkCanExtract.Text = "Can Extract";
			this.chkCanExtract.UseVisualStyleBackColor = true;
			// 
			// chkCanEdit
			// 
			this.chkCanEdit.AutoSize = true;
			this.chkCanEdit.Location = new System.Drawing.Point(1, 100);
			this.chkCanEdit.Name = "chkCanEdit";
			this.chkCanEdit.Size = new System.Drawing.Size(66, 17);
			this.chkCanEdit.TabIndex = 11;
			this.chkCanEdit.Text = "Can Edit";
			this.chkCanEdit.UseVisualStyleBackColor = true;
			// 
			// chkCanPrintHi
			// 
			this.chkCanPrintHi.AutoSize = true;
			this.chkCanPrintHi.Location = new System.Drawing.Point(100, 123);
			this.chkCanPrintHi.Name = "chkCanPrintHi";
			this.chkCanPrintHi.Size = new System.Drawing.Size(82, 17);
			this.chkCanPrintHi.TabIndex = 15;
			this.chkCanPrintHi.Text = "Can Print Hi";
			this.chkCanPrintHi.UseVisualStyleBackColor = true;
			// 
			// chkCanPrint
			// 
			this.chkCanPrint.AutoSize = true;
			this.chkCanPrint.Location = new System.Drawing.Point(1, 123);
			this.chkCanPrint.Name = "chkCanPrint";
			this.chkCanPrint.Size = new System.Drawing.Size(69, 17);
			this.chkCanPrint.TabIndex = 14;
			this.chkCanPrint.Text = "Can Print";
			this.chkCanPrint.UseVisualStyleBackColor = true;
			// 
			// BEHCCDPdf
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(299, 176);
			this.Controls.Add(this.chkCanPrintHi);
			this.Controls.Add(this.chkCanPrint);
			this.Controls.Add(this.chkCanFillForms);
			this.Controls.Add(this.chkCanExtract);
			this.Controls.Add(this.chkCanEdit);
			this.Controls.Add(this.chkCanCopy);
			this.Controls.Add(this.chkCanChange);
			this.Controls.Add(this.chkCanAssemble);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbEncryption);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.label1);
			this.Name = "BEHCCDPdf";
			this.Text = "PDF Save Dialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
