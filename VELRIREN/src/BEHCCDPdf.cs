/*
 * Collects a PDF export password, an encryption choice and permission flags through public
 * controls that the caller reads once the dialog closes with OK or Cancel. Every option stays
 * locked until a password is typed.
 */
using System;
using System.Windows.Forms;

namespace VELRIREN
{
	public partial class BEHCCDPdf : Form
	{
		public BEHCCDPdf()
		{
			InitializeComponent();
			// Everything starts disabled because the password box starts empty.
			cmbEncryption.Enabled = false;
			chkCanAssemble.Enabled = false;
			chkCanChange.Enabled = false;
			chkCanCopy.Enabled = false;
			chkCanFillForms.Enabled = false;
			chkCanExtract.Enabled = false;
			chkCanEdit.Enabled = false;
			chkCanPrintHi.Enabled = false;
			chkCanPrint.Enabled = false;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Runs on every text change. A non-empty password enables the combo and five checkboxes,
		/// while Change, Extract and Print Hi are disabled either way.
		/// </summary>
		private void txtPassword_TextChanged(object sender, EventArgs e)
		{
			bool enabled = false;
			if (txtPassword.Text.Length > 0)
			{
				enabled = true;
			}
			cmbEncryption.Enabled = enabled;
			chkCanAssemble.Enabled = enabled;
			chkCanChange.Enabled = false;
			chkCanCopy.Enabled = enabled;
			chkCanFillForms.Enabled = enabled;
			chkCanExtract.Enabled = false;
			chkCanEdit.Enabled = enabled;
			chkCanPrintHi.Enabled = false;
			chkCanPrint.Enabled = enabled;
		}
	}
}
