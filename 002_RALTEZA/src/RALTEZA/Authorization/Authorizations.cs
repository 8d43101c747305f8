/*
 * The Funding tab's authorizations grid, the matching funds control below it and three total
 * labels, all for the project id read from GlobalSettings when the control is built. Grid edits
 * only mark rows with a DirtyFlag; SaveGrid checks every row first, then sends each flagged row to
 * FundingData as an update, delete or insert, and reloads the grid. After a save here, or a
 * DataSaved event from the matching funds, FundingSaved reloads the totals and asks a hosting
 * ProjectForm to refresh its project page.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using RALTEZA.Data;

namespace RALTEZA.Authorization
{
	/// <summary>
	/// The Funding tab: the current project's authorizations (GlobalSettings.projectId), edited in
	/// the grid and written through FundingData on Save, the matching funds below them, and the
	/// funding totals. After either list is saved the totals and the project window's General sheet
	/// are shown again.
	/// </summary>
	public class Authorizations : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Index 0 is January, so a 1-based month number maps through Month - 1.
		/// </summary>
		private static readonly string[] months = new string[] { "January", "February", "March", "April", "May", "June",
			"July", "August", "September", "October", "November", "December" };

		/// <summary>
		/// Copied once in the constructor; a later change to GlobalSettings.projectId does not move
		/// this control to another project.
		/// </summary>
		private int projectId;
		private DataSet dsAuthorizations;
		/// <summary>
		/// Set by cell edits and Add, cleared only by LoadGrid; it drives Save and Cancel but does
		/// not cover the matching funds.
		/// </summary>
		private bool blnGridDirty;
		private Label lblTitle;
		private UltraGrid uwgAuthorizations;
		private Button btnAdd;
		private Button btnDelete;
		private Button btnSave;
		private Button btnCancel;
		private RALTEZA.MatchingFund.MatchingFunds matchingFunds;
		private Label lblAuthorizedTotal;
		private Label lblMatchingTotal;
		private Label lblProjectTotal;

		public Authorizations()
		{
			InitializeComponent();

			this.projectId = GlobalSettings.projectId;

			// The authorization types and the months are loaded once per control instance.
			DataSet dsTypes = ProjectData.AuthorizationTypeSelect();
			// The value lists are built before LoadGrid binds the grid, because the layout handler
			// looks them up by these names.
			this.uwgAuthorizations.DisplayLayout.ValueLists.Add("AuthorizationTypes");
			foreach (DataRow typeRow in dsTypes.Tables[0].Rows)
			{
				ValueListItem item = new ValueListItem();
				// The cell stores the type id, while the drop-down shows the type name.
				item.DataValue = typeRow["AuthorizationTypeId"];
				item.DisplayText = typeRow["AuthorizationType"].ToString();
				this.uwgAuthorizations.DisplayLayout.ValueLists["AuthorizationTypes"].ValueListItems.Add(item);
			}
			this.uwgAuthorizations.DisplayLayout.ValueLists.Add("Months");
			foreach (string month in months)
			{
				ValueListItem item = new ValueListItem();
				// Months store their name, so AuthMonth holds a string such as "March", not a
				// number.
				item.DataValue = month;
				item.DisplayText = month;
				this.uwgAuthorizations.DisplayLayout.ValueLists["Months"].ValueListItems.Add(item);
			}

			this.matchingFunds.DataSaved += new EventHandler(this.FundingSaved);

			LoadGrid();
			LoadTotals();
		}

		/// <summary>
		/// True while the authorizations or the matching funds have unsaved edits.
		/// </summary>
		public bool GridDirty
		{
			// Either list having edits counts, so a caller gets one answer for the whole tab.
			get { return blnGridDirty || matchingFunds.GridDirty; }
		}

		public void FundingSaveReminderMsg()
		{
			string msg = "Changes have been made on the Funding screen. Please save or cancel your changes "
				+ "before closing the project form.";

			MessageBox.Show(this, msg, "Data Changed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Shows the project's funding totals as FundingData.FundingTotals returns them now.
		/// </summary>
		public void LoadTotals()
		{
			// Reads the first row, so FundingTotals must return at least one row.
			DataRow totals = FundingData.FundingTotals(this.projectId).Tables[0].Rows[0];
			// The format puts in group separators and two decimals: 1234.5 shows as "$1,234.50"
			// and 0 as "$0.00".
			lblAuthorizedTotal.Text = "Total Authorized: " + Convert.ToDecimal(totals["AuthorizedTotal"]).ToString("$###,###,##0.00");
			lblMatchingTotal.Text = "Total Matching Funds: " + Convert.ToDecimal(totals["MatchingTotal"]).ToString("$###,###,##0.00");
			lblProjectTotal.Text = "Total Project Cost: " + Convert.ToDecimal(totals["ProjectTotal"]).ToString("$###,###,##0.00");
		}

		private void FundingSaved(object sender, EventArgs e)
		{
			LoadTotals();
			// In any other parent form only the totals are refreshed.
			RALTEZA.Project.ProjectForm form = this.ParentForm as RALTEZA.Project.ProjectForm;
			if (form != null)
			{
				form.RefreshProjectPage();
			}
		}

		private void LoadGrid()
		{
			// A fresh DataSet each time, so rows come back with their stored ids and flags, and no
			// pending edits are kept.
			dsAuthorizations = FundingData.GetAuthorizationsByProject(this.projectId);
			this.uwgAuthorizations.DataSource = dsAuthorizations.Tables[0];
			this.uwgAuthorizations.DataBind();
			blnGridDirty = false;
			SetButtons();
		}

		private void uwgAuthorizations_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// DirtyFlag and AuthorizationId stay in the table for SaveGrid but are hidden from the
			// user.
			e.Layout.Bands[0].Columns["DirtyFlag"].Hidden = true;
			e.Layout.Bands[0].Columns["AuthorizationId"].Hidden = true;
			e.Layout.Bands[0].Columns["AuthorizationTypeId"].Header.Caption = "Authorized By";
			e.Layout.Bands[0].Columns["AuthorizationTypeId"].Width = 200;
			e.Layout.Bands[0].Columns["AuthorizationTypeId"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			e.Layout.Bands[0].Columns["AuthorizationTypeId"].ValueList = this.uwgAuthorizations.DisplayLayout.ValueLists["AuthorizationTypes"];
			e.Layout.Bands[0].Columns["AuthYear"].Header.Caption = "Year";
			e.Layout.Bands[0].Columns["AuthYear"].Width = 60;
			e.Layout.Bands[0].Columns["AuthMonth"].Header.Caption = "Month";
			e.Layout.Bands[0].Columns["AuthMonth"].Width = 90;
			e.Layout.Bands[0].Columns["AuthMonth"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			e.Layout.Bands[0].Columns["AuthMonth"].ValueList = this.uwgAuthorizations.DisplayLayout.ValueLists["Months"];
			e.Layout.Bands[0].Columns["Amount"].Width = 130;
			e.Layout.Bands[0].Columns["Amount"].Format = "$###,###,##0.00";
			e.Layout.Bands[0].Columns["Amount"].CellAppearance.TextHAlign = HAlign.Right;
			e.Layout.Bands[0].Columns["Notes"].Width = 400;
		}

		private void uwgAuthorizations_AfterCellUpdate(object sender, CellEventArgs e)
		{
			// Every cell edit marks the row and enables Save and Cancel.
			GridManager.MarkRowUpdated(e.Cell.Row);
			blnGridDirty = true;
			SetButtons();
		}

		private void uwgAuthorizations_AfterRowActivate(object sender, EventArgs e)
		{
			SetButtons();
		}

		private void SetButtons()
		{
			btnSave.Enabled = blnGridDirty;
			btnCancel.Enabled = blnGridDirty;
			// Delete needs an active row; Save and Cancel follow only this grid's dirty flag.
			btnDelete.Enabled = this.uwgAuthorizations.ActiveRow != null;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			UltraGridRow r = this.uwgAuthorizations.DisplayLayout.Bands[0].AddNew();
			r.Cells["AuthYear"].Value = DateTime.Today.Year;
			// In March, Month is 3, so the index is 2 and the cell gets "March".
			r.Cells["AuthMonth"].Value = months[DateTime.Today.Month - 1];
			r.Cells["Amount"].Value = "0";
			// Flag "3" makes SaveGrid insert this row.
			r.Cells["DirtyFlag"].Value = "3";
			blnGridDirty = true;
			SetButtons();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (GridManager.DeleteActiveRow(this.uwgAuthorizations))
			{
				// A delete is written at once, and so are all other flagged rows, since SaveGrid
				// walks the whole grid.
				SaveGrid();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveGrid();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Only the authorizations are reloaded; the matching funds keep their edits.
			if (blnGridDirty && MessageBox.Show("Data has changed - Do you want to cancel changes?", "Cancel Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				LoadGrid();
			}
		}

		private void SaveGrid()
		{
			// First pass: rows not flagged "2" need a type, a year and an amount. The first
			// failure stops the save before anything is written, and the message gives a 1-based
			// row number.
			for (int intRow = 0; intRow < this.uwgAuthorizations.Rows.Count; intRow++)
			{
				UltraGridRow r = this.uwgAuthorizations.Rows[intRow];
				if (r.Cells["DirtyFlag"].Value.ToString() != "2" && (r.Cells["AuthorizationTypeId"].Value.ToString() == string.Empty
					|| r.Cells["AuthYear"].Value.ToString() == string.Empty || r.Cells["Amount"].Value.ToString() == string.Empty))
				{
					MessageBox.Show("Please enter who authorized it, the Year and the Amount in row " + (intRow + 1), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
			}

			// Second pass: "1" updates, "2" deletes and "3" inserts; rows with any other flag are
			// skipped.
			for (int intRow = 0; intRow < this.uwgAuthorizations.Rows.Count; intRow++)
			{
				UltraGridRow r = this.uwgAuthorizations.Rows[intRow];
				switch (r.Cells["DirtyFlag"].Value.ToString())
				{
					case "1":
						FundingData.AuthorizationUpdate(Convert.ToInt32(r.Cells["AuthorizationId"].Value),
							Convert.ToInt32(r.Cells["AuthorizationTypeId"].Value), Convert.ToInt16(r.Cells["AuthYear"].Value),
							r.Cells["AuthMonth"].Value.ToString(), r.Cells["Notes"].Value.ToString(), r.Cells["Amount"].Value.ToString());
						break;
					case "2":
						FundingData.AuthorizationDelete(Convert.ToInt32(r.Cells["AuthorizationId"].Value));
						break;
					case "3":
						FundingData.AuthorizationInsert(this.projectId,
							Convert.ToInt32(r.Cells["AuthorizationTypeId"].Value), Convert.ToInt16(r.Cells["AuthYear"].Value),
							r.Cells["AuthMonth"].Value.ToString(), r.Cells["Amount"].Value.ToString(), r.Cells["Notes"].Value.ToString());
						break;
				}
			}

			// Reloading clears the flags and picks up ids of inserted rows, then the totals and
			// project page are refreshed as after a matching funds save.
			LoadGrid();
			FundingSaved(this, EventArgs.Empty);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.uwgAuthorizations = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.matchingFunds = new RALTEZA.MatchingFund.MatchingFunds();
			this.lblAuthorizedTotal = new System.Windows.Forms.Label();
			this.lblMatchingTotal = new System.Windows.Forms.Label();
			this.lblProjectTotal = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.uwgAuthorizations)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(13, 5);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(300, 16);
			this.lblTitle.Text = "Authorizations";
			// 
			// uwgAuthorizations
			// 
			this.uwgAuthorizations.Location = new System.Drawing.Point(13, 23);
			this.uwgAuthorizations.Name = "uwgAuthorizations";
			this.uwgAuthorizations.Size = new System.Drawing.Size(911, 200);
			this.uwgAuthorizations.TabIndex = 0;
			this.uwgAuthorizations.Text = "Authorizations";
			this.uwgAuthorizations.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgAuthorizations_InitializeLayout);
			this.uwgAuthorizations.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgAuthorizations_AfterCellUpdate);
			this.uwgAuthorizations.AfterRowActivate += new System.EventHandler(this.uwgAuthorizations_AfterRowActivate);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(15, 231);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(99, 231);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(64, 23);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(183, 231);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(64, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(267, 231);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// matchingFunds
			// 
			this.matchingFunds.Location = new System.Drawing.Point(0, 270);
			this.matchingFunds.Name = "matchingFunds";
			this.matchingFunds.TabIndex = 5;
			// 
			// lblAuthorizedTotal
			// 
			this.lblAuthorizedTotal.Location = new System.Drawing.Point(660, 290);
			this.lblAuthorizedTotal.Name = "lblAuthorizedTotal";
			this.lblAuthorizedTotal.Size = new System.Drawing.Size(280, 18);
			// 
			// lblMatchingTotal
			// 
			this.lblMatchingTotal.Location = new System.Drawing.Point(660, 312);
			this.lblMatchingTotal.Name = "lblMatchingTotal";
			this.lblMatchingTotal.Size = new System.Drawing.Size(280, 18);
			// 
			// lblProjectTotal
			// 
			this.lblProjectTotal.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.lblProjectTotal.Location = new System.Drawing.Point(660, 334);
			this.lblProjectTotal.Name = "lblProjectTotal";
			this.lblProjectTotal.Size = new System.Drawing.Size(280, 18);
			// 
			// Authorizations
			// 
			this.Controls.Add(this.lblProjectTotal);
			this.Controls.Add(this.lblMatchingTotal);
			this.Controls.Add(this.lblAuthorizedTotal);
			this.Controls.Add(this.matchingFunds);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.uwgAuthorizations);
			this.Controls.Add(this.lblTitle);
			this.Name = "Authorizations";
			this.Size = new System.Drawing.Size(943, 500);
			((System.ComponentModel.ISupportInitialize)(this.uwgAuthorizations)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
