/*
 * Lets the user pick a provider category and a provider from two grids, then posts that pair for
 * the current patient. The constructor fills both grids through RPC list calls, each seeded with a
 * fixed first row. Typing in either text box highlights grid rows that start with the typed text,
 * and Enter or a grid click copies the current row into the box and sets that side's selection
 * flag. UpdateControls enables Save only when both flags are set. Save sends the patient handle,
 * the category text and the provider id kept in txtProvider.Tag, then fires a local refresh event.
 */
using MSC.VC.Common;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using MSC.VC.ActiveForms;

namespace BEHPCP
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class frmAddPCP : Form
  {
    /// <summary>
    /// cnCate indexes dgvCategory, while cnPIEN and cnPName index dgvProvider, which is why two
    /// constants share the value 0.
    /// </summary>
    private const int cnCate = 0;
    private const int cnPIEN = 0;
    private const int cnPName = 1;

    /// <summary>
    /// Set only when a row is taken from a grid by Enter or by click, and cleared when the matching
    /// text box is clicked.
    /// </summary>
    private bool CategorySelected;
    private bool ProviderSelected;

    public frmAddPCP()
    {
      InitializeComponent();

      this.LoadCategories();
      this.LoadProviders();

      this.CategorySelected = false;
      this.ProviderSelected = false;

      // Both flags are false at this point, so Save starts disabled.
      this.UpdateControls();

      txtCategory.Focus();
      txtCategory.Select(0, 0);        
  }

  private void btnSave_Click(object sender, EventArgs e)
  {
    // A patient handle of 0 stops the save before any RPC is made.
    if (VCInit.VCPatient().Handle == 0) return;
    
    string[] param = new string[3];
    param[0] = VCInit.VCPatient().Handle.ToString();
    param[1] = this.txtCategory.Text;
    // Tag holds the id from the hidden NIEN column, set by a grid click or by Enter in the
    // provider box.
    param[2] = this.txtProvider.Tag.ToString();
    string call = VCInit.CallRPCStr("BEHOPTPC SETBDP", param); 
    // A non-empty reply goes to ErrorCheck as both text and caption; the refresh event below fires
    // whatever ErrorCheck returns.
    if (call != "" && call != null) ModShared.ErrorCheck(call, call);

        VCInit.VCSession().EventFireLocal("BEHPCP.REFRESH", "Add");

}

  private void LoadCategories()
  {
    // Retrieve the provider categories
    ArrayList dataElements = new ArrayList();
    VCInit.CallRPCList("BEHOPTPC GETCATS", dataElements, null);
    // Only the first returned element is checked for a leading minus as the error signal; an empty
    // result list leaves only the designated primary provider row.
    if (dataElements.Count > 0 && dataElements[0].ToString().StartsWith("-"))
      if (!ModShared.ErrorCheck(dataElements[0].ToString(), "Error in Load Categories")) return;

    dgvCategory.Rows.Clear();

    // The category grid always starts with this row, and the loop skips any returned entry equal
    // to it after ToUpper, so it is not listed twice.
    int i = dgvCategory.Rows.Add();
    dgvCategory[cnCate, i].Value = "DESIGNATED PRIMARY PROVIDER";

    for(int m = 0;m < dataElements.Count; m++)
    {
       if (dataElements[m].ToString().ToUpper() != "DESIGNATED PRIMARY PROVIDER")
                {
                    i = dgvCategory.Rows.Add();
                    dgvCategory[cnCate, i].Value = dataElements[m].ToString();
                }
            }
        }

  private void LoadProviders()
  {
     ArrayList dataElements = new ArrayList();
     string[] param = new string[6];
     int newRow = 0;

     // Parameters are positional; index 3 is the current time converted by DateToFMDate.
     param.SetValue("AAA~", 0);
     param.SetValue("1", 1);
     param.SetValue("", 2);
     param.SetValue(DateFunctions.DateToFMDate(DateTime.Now).ToString(), 3);
     param.SetValue("A", 4);
     param.SetValue("2000", 5);
     VCInit.CallRPCList("BEHOUSCX NEWPERS", dataElements, param);
     // The first element is checked here even when the list is empty; if ErrorCheck returns false,
     // the grid keeps its previous rows.
     if (!ModShared.ErrorCheck(dataElements[0].ToString(), "Error in Load Providers")) return;

     dgvProvider.Rows.Clear();

     newRow = this.dgvProvider.Rows.Add();
     // The current user is added as a provider row, with its handle as the id.
     this.dgvProvider[cnPIEN, newRow].Value = VCInit.VCUser().Handle.ToString();
     this.dgvProvider[cnPName, newRow].Value = VCInit.VCUser().Name;

     for (int i = 0; i < dataElements.Count; i++)
     {
       newRow = this.dgvProvider.Rows.Add();
       // Each returned line is split on MFunctions.U: its first piece becomes the hidden id and
       // its second piece the displayed name.
       this.dgvProvider[cnPIEN, newRow].Value = MFunctions.Piece(dataElements[i].ToString(), MFunctions.U);
       this.dgvProvider[cnPName, newRow].Value = MFunctions.Piece(dataElements[i].ToString(), MFunctions.U, 2);
     }

     // Sorting by name moves the current user's row into alphabetical order, so it is not kept
     // first.
     this.dgvProvider.Sort(this.ProviderName, System.ComponentModel.ListSortDirection.Ascending);
  }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        // The form is hidden rather than disposed.
        this.Hide();
    }

    private void UpdateControls()
    {
        this.btnSave.Enabled = CategorySelected && ProviderSelected;
    }

    private void txtCategory_Click(object sender, EventArgs e)
    {
        this.txtCategory.Clear();
        this.CategorySelected = false;
        this.UpdateControls();
    }

    private void txtProvider_Click(object sender, EventArgs e)
    {
        // Tag is cleared together with the text so Save cannot send an earlier provider id.
        this.txtProvider.Tag = "";
        this.txtProvider.Clear();
        this.ProviderSelected = false;
        this.UpdateControls();
    }

    private void txtProvider_KeyUp(object sender, KeyEventArgs e)
    {
        // Enter takes whatever row is current, which the prefix search below moves to the last
        // matching row.
        if (e.KeyCode == Keys.Return)
        {
            this.txtProvider.Tag = this.dgvProvider[cnPIEN, this.dgvProvider.CurrentRow.Index].Value.ToString();
            this.txtProvider.Text = this.dgvProvider[cnPName, this.dgvProvider.CurrentRow.Index].Value.ToString();
            this.ProviderSelected = true;
            this.UpdateControls();
        }
        else
        {
            foreach (DataGridViewRow row in this.dgvProvider.Rows)
            {
                // Every matching row is selected and made current in turn, so the last match wins;
                // scrolling shows up to five rows above it. A match at row 12 scrolls to row 7,
                // while a match at row 3 is clamped to 0. An empty box clears every selection.
                if ((txtProvider.Text.Length > 0) && row.Cells[cnPName].Value.ToString().StartsWith(txtProvider.Text))
                {
                    this.dgvProvider.Rows[row.Index].Selected = true;
                    this.dgvProvider.FirstDisplayedScrollingRowIndex = Math.Max(row.Index - 5, 0);
                    this.dgvProvider.CurrentCell = this.dgvProvider[cnPName, row.Index];
                }
                else
                {
                    this.dgvProvider.Rows[row.Index].Selected = false;
                }
			}
        }
    }

    private void txtCategory_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            this.txtCategory.Text = this.dgvCategory[cnCate, this.dgvCategory.CurrentRow.Index].Value.ToString();
            this.CategorySelected = true;
            this.UpdateControls();
        }
        else
        {
            foreach (DataGridViewRow row in this.dgvCategory.Rows)
            {
                // This is the same prefix search as in txtProvider_KeyUp, applied to the single
                // category column.
                if ((this.txtCategory.Text.Length > 0) && row.Cells[cnCate].Value.ToString().StartsWith(txtCategory.Text))
                {
                    this.dgvCategory.Rows[row.Index].Selected = true;
                    this.dgvCategory.FirstDisplayedScrollingRowIndex = Math.Max(row.Index - 5, 0);
                    this.dgvCategory.CurrentCell = this.dgvCategory[cnCate, row.Index];
                }
                else
                {
                    this.dgvCategory.Rows[row.Index].Selected = false;
                }
            }
        }
    }

    private void dgvCategory_Click(object sender, EventArgs e)
    {
      this.txtCategory.Text = this.dgvCategory[cnCate, this.dgvCategory.CurrentRow.Index].Value.ToString();
      this.CategorySelected = true;
      this.UpdateControls();
    }

    private void dgvProvider_Click(object sender, EventArgs e)
    {
        // This mirrors Enter in txtProvider_KeyUp: the id goes into Tag and the name into Text.
        this.txtProvider.Tag = this.dgvProvider[cnPIEN, this.dgvProvider.CurrentRow.Index].Value.ToString();
        this.txtProvider.Text = this.dgvProvider[cnPName, this.dgvProvider.CurrentRow.Index].Value.ToString();
        this.ProviderSelected = true;
        this.UpdateControls();
    }

}
}
