/*
 * Grid editor for a project's matching funds that keeps each row's pending change in a hidden
 * DirtyFlag column. SaveGrid turns flag "1" into an update, "2" into a delete and "3" into an
 * insert. It validates every row first, then writes the flagged rows through FundingData, reloads
 * from the database and raises DataSaved. Edits enable Save and Cancel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using RALTEZA.Data;

namespace RALTEZA.MatchingFund
{
	/// <summary>
	/// The matching funds of the current project (GlobalSettings.projectId), one organization and
	/// amount a row, edited in the grid and written through FundingData on Save. It sits inside the
	/// Funding tab's Authorizations control, which shows the totals again on DataSaved.
	/// </summary>
	public class MatchingFunds : System.Windows.Forms.UserControl
	{
		public event EventHandler DataSaved;

		private int projectId;
		private DataSet dsMatchingFunds;
		private bool blnGridDirty;
		private Label lblTitle;
		private UltraGrid uwgMatchingFunds;
		private Button btnAdd;
		private Button btnDelete;
		private Button btnSave;
		private Button btnCancel;

		public MatchingFunds()
		{
			InitializeComponent();

			// The project is read once here, so a later change of GlobalSettings.projectId does
			// not move this control to another project.
			this.projectId = GlobalSettings.projectId;

			// The organizations are loaded once per control instance.
			DataSet dsOrgs = ProjectData.GetOrganizations();
			// This value list maps OrgID to organization name, so the OrgId column shows names in
			// a drop-down but holds ids. It is filled before LoadGrid binds the grid, and the
			// layout handler looks it up by name.
			this.uwgMatchingFunds.DisplayLayout.ValueLists.Add("Organizations");
			foreach (DataRow orgRow in dsOrgs.Tables[0].Rows)
			{
				ValueListItem item = new ValueListItem();
				item.DataValue = orgRow["OrgID"];
				item.DisplayText = orgRow["Organization"].ToString();
				this.uwgMatchingFunds.DisplayLayout.ValueLists["Organizations"].ValueListItems.Add(item);
			}

			LoadGrid();
		}

		public bool GridDirty
		{
			get { return blnGridDirty; }
		}

		private void LoadGrid()
		{
			dsMatchingFunds = FundingData.GetMatchingFundByProject(this.projectId);
			this.uwgMatchingFunds.DataSource = dsMatchingFunds.Tables[0];
			this.uwgMatchingFunds.DataBind();
			// A reload discards all pending flags, so the dirty state is reset with it.
			blnGridDirty = false;
			SetButtons();
		}

		private void uwgMatchingFunds_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns["DirtyFlag"].Hidden = true;
			e.Layout.Bands[0].Columns["MatchingFundId"].Hidden = true;
			e.Layout.Bands[0].Columns["OrgId"].Header.Caption = "Organization";
			e.Layout.Bands[0].Columns["OrgId"].Width = 400;
			e.Layout.Bands[0].Columns["OrgId"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			e.Layout.Bands[0].Columns["OrgId"].ValueList = this.uwgMatchingFunds.DisplayLayout.ValueLists["Organizations"];
			e.Layout.Bands[0].Columns["Amount"].Width = 150;
			e.Layout.Bands[0].Columns["Amount"].Format = "$###,###,##0.00";
			e.Layout.Bands[0].Columns["Amount"].CellAppearance.TextHAlign = HAlign.Right;
		}

		private void uwgMatchingFunds_AfterCellUpdate(object sender, CellEventArgs e)
		{
			GridManager.MarkRowUpdated(e.Cell.Row);
			blnGridDirty = true;
			SetButtons();
		}

		private void uwgMatchingFunds_AfterRowActivate(object sender, EventArgs e)
		{
			SetButtons();
		}

		private void SetButtons()
		{
			btnSave.Enabled = blnGridDirty;
			btnCancel.Enabled = blnGridDirty;
			// Delete needs an active row.
			btnDelete.Enabled = this.uwgMatchingFunds.ActiveRow != null;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			UltraGridRow r = this.uwgMatchingFunds.DisplayLayout.Bands[0].AddNew();
			r.Cells["Amount"].Value = "0";
			// Flag "3" makes SaveGrid insert the row. Its OrgId stays empty until chosen, and
			// SaveGrid rejects an empty OrgId.
			r.Cells["DirtyFlag"].Value = "3";
			blnGridDirty = true;
			SetButtons();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// When GridManager.DeleteActiveRow returns true, the grid is saved at once, which also
			// writes every other pending edit.
			if (GridManager.DeleteActiveRow(this.uwgMatchingFunds))
			{
				SaveGrid();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveGrid();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Without pending edits, Cancel does nothing; answering No keeps the edits.
			if (blnGridDirty && MessageBox.Show("Data has changed - Do you want to cancel changes?", "Cancel Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				LoadGrid();
			}
		}

		private void SaveGrid()
		{
			for (int intRow = 0; intRow < this.uwgMatchingFunds.Rows.Count; intRow++)
			{
				UltraGridRow r = this.uwgMatchingFunds.Rows[intRow];
				// Rows flagged "2" skip this check, since a row being deleted needs no
				// organization or amount. One bad row stops the save before anything is written,
				// and the message counts rows from 1, so the third row reports "row 3".
				if (r.Cells["DirtyFlag"].Value.ToString() != "2" && (r.Cells["OrgId"].Value.ToString() == string.Empty || r.Cells["Amount"].Value.ToString() == string.Empty))
				{
					MessageBox.Show("Please select an Organization and enter an Amount in row " + (intRow + 1), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
			}

			for (int intRow = 0; intRow < this.uwgMatchingFunds.Rows.Count; intRow++)
			{
				UltraGridRow r = this.uwgMatchingFunds.Rows[intRow];
				// Rows with any other flag are not written, and the Amount is passed in its string
				// form.
				switch (r.Cells["DirtyFlag"].Value.ToString())
				{
					case "1":
						FundingData.MatchingFundUpdate(Convert.ToInt32(r.Cells["MatchingFundId"].Value),
							Convert.ToInt32(r.Cells["OrgId"].Value), r.Cells["Amount"].Value.ToString());
						break;
					case "2":
						FundingData.MatchingFundDelete(Convert.ToInt32(r.Cells["MatchingFundId"].Value));
						break;
					case "3":
						FundingData.MatchingFundInsert(this.projectId,
							Convert.ToInt32(r.Cells["OrgId"].Value), r.Cells["Amount"].Value.ToString());
						break;
				}
			}

			// The reload replaces the rows with the stored ones before DataSaved is raised, so
			// listeners see the saved state.
			LoadGrid();
			if (DataSaved != null)
			{
				DataSaved(this, EventArgs.Empty);
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.uwgMatchingFunds = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.uwgMatchingFunds)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(13, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(300, 16);
			this.lblTitle.Text = "Matching Funds";
			// 
			// uwgMatchingFunds
			// 
			this.uwgMatchingFunds.Location = new System.Drawing.Point(13, 18);
			this.uwgMatchingFunds.Name = "uwgMatchingFunds";
			this.uwgMatchingFunds.Size = new System.Drawing.Size(600, 150);
			this.uwgMatchingFunds.TabIndex = 0;
			this.uwgMatchingFunds.Text = "Matching Funds";
			this.uwgMatchingFunds.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgMatchingFunds_InitializeLayout);
			this.uwgMatchingFunds.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgMatchingFunds_AfterCellUpdate);
			this.uwgMatchingFunds.AfterRowActivate += new System.EventHandler(this.uwgMatchingFunds_AfterRowActivate);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(15, 176);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(99, 176);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(64, 23);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(183, 176);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(64, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(267, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// MatchingFunds
			// 
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.uwgMatchingFunds);
			this.Controls.Add(this.lblTitle);
			this.Name = "MatchingFunds";
			this.Size = new System.Drawing.Size(640, 205);
			((System.ComponentModel.ISupportInitialize)(this.uwgMatchingFunds)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
