/*
 * Edits the list of projects related to one project in a grid. Each row's DirtyFlag tells SaveGrid
 * what to do with it: "1" updates it, "2" deletes it and "3" inserts it. The constructor loads the
 * relationship types into a value list before the grid is first bound, so that the layout handler
 * can attach that list to the RelTypeId column. Edits set the dirty state, which enables Save and
 * Cancel. SaveGrid first checks every row it will write, then writes them all, then reloads the
 * grid from the database.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using RALTEZA.Data;

namespace RALTEZA.RelatedProjects
{
	/// <summary>
	/// The projects related to one project, each with its relationship type and notes. The related
	/// project is entered by its project number; Save adds, updates and deletes the marked rows
	/// through RelatedProjectData and reloads the list.
	/// </summary>
	public class RelatetProjectList : System.Windows.Forms.UserControl
	{
		private int projectId;
		private DataSet dsRelated;
		/// <summary>
		/// This is true from the first cell edit or Add until the next LoadGrid.
		/// </summary>
		private bool blnGridDirty;
		private UltraGrid uwgRelated;
		private Button btnAdd;
		private Button btnDelete;
		private Button btnSave;
		private Button btnCancel;

		public RelatetProjectList(int projectId)
		{
			InitializeComponent();

			this.projectId = projectId;

			// The relationship types are loaded once per control instance.
			DataSet dsTypes = RelatedProjectData.GetRelTypeSelectionList();
			// This value list must exist before LoadGrid, because binding the grid runs
			// InitializeLayout, which looks up "RelTypes" by name.
			this.uwgRelated.DisplayLayout.ValueLists.Add("RelTypes");
			foreach (DataRow typeRow in dsTypes.Tables[0].Rows)
			{
				ValueListItem item = new ValueListItem();
				item.DataValue = typeRow["RelTypeId"];
				item.DisplayText = typeRow["RelType"].ToString();
				this.uwgRelated.DisplayLayout.ValueLists["RelTypes"].ValueListItems.Add(item);
			}

			LoadGrid();
		}

		public bool GridDirty
		{
			get { return blnGridDirty; }
		}

		/// <summary>
		/// Reading the list again replaces every unsaved change and clears the dirty state. Save
		/// and Cancel both end here.
		/// </summary>
		private void LoadGrid()
		{
			dsRelated = RelatedProjectData.RelatedProjectList(this.projectId);
			this.uwgRelated.DataSource = dsRelated.Tables[0];
			this.uwgRelated.DataBind();
			blnGridDirty = false;
			SetButtons();
		}

		private void uwgRelated_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// DirtyFlag, RecordId and RelatedProjectId are bookkeeping only; the user works with
			// the project number.
			e.Layout.Bands[0].Columns["DirtyFlag"].Hidden = true;
			e.Layout.Bands[0].Columns["RecordId"].Hidden = true;
			e.Layout.Bands[0].Columns["RelatedProjectId"].Hidden = true;
			e.Layout.Bands[0].Columns["FileNumber"].Header.Caption = "Project Number";
			e.Layout.Bands[0].Columns["FileNumber"].Width = 120;
			e.Layout.Bands[0].Columns["ProjectName"].Header.Caption = "Project Name";
			e.Layout.Bands[0].Columns["ProjectName"].Width = 300;
			// The name follows from the project number when the list is saved and reloaded.
			e.Layout.Bands[0].Columns["ProjectName"].CellActivation = Activation.NoEdit;
			e.Layout.Bands[0].Columns["ProjectName"].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["RelTypeId"].Header.Caption = "Relationship";
			e.Layout.Bands[0].Columns["RelTypeId"].Width = 150;
			// The column stores a RelTypeId but shows the matching type name from the value list.
			e.Layout.Bands[0].Columns["RelTypeId"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			e.Layout.Bands[0].Columns["RelTypeId"].ValueList = this.uwgRelated.DisplayLayout.ValueLists["RelTypes"];
			e.Layout.Bands[0].Columns["Notes"].Width = 280;
		}

		private void uwgRelated_AfterCellUpdate(object sender, CellEventArgs e)
		{
			GridManager.MarkRowUpdated(e.Cell.Row);
			blnGridDirty = true;
			SetButtons();
		}

		private void uwgRelated_AfterRowActivate(object sender, EventArgs e)
		{
			SetButtons();
		}

		private void SetButtons()
		{
			btnSave.Enabled = blnGridDirty;
			btnCancel.Enabled = blnGridDirty;
			// Delete needs an active row, so SetButtons is also called each time a row is
			// activated.
			btnDelete.Enabled = this.uwgRelated.ActiveRow != null;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			UltraGridRow r = this.uwgRelated.DisplayLayout.Bands[0].AddNew();
			// Flag "3" makes SaveGrid insert this row instead of updating it.
			r.Cells["DirtyFlag"].Value = "3";
			blnGridDirty = true;
			SetButtons();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (GridManager.DeleteActiveRow(this.uwgRelated))
			{
				// The delete is written at once. The same save also writes any other rows already
				// marked, and then reloads.
				SaveGrid();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveGrid();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Without changes, Cancel does nothing; with changes, it asks first and then reloads.
			if (blnGridDirty && MessageBox.Show("Data has changed - Do you want to cancel changes?", "Cancel Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				LoadGrid();
			}
		}

		private void SaveGrid()
		{
			// Every project number is checked first, so nothing is written while one is unknown.
			int[] relatedIds = new int[this.uwgRelated.Rows.Count];
			for (int intRow = 0; intRow < this.uwgRelated.Rows.Count; intRow++)
			{
				UltraGridRow r = this.uwgRelated.Rows[intRow];
				// Rows marked "2" need no check: a deletion uses only RecordId.
				if (r.Cells["DirtyFlag"].Value.ToString() != "1" && r.Cells["DirtyFlag"].Value.ToString() != "3") continue;

				relatedIds[intRow] = ProjectData.GetProjectIDByFileNumber(r.Cells["FileNumber"].Value.ToString().Trim());
				// A number that GetProjectIDByFileNumber gives 0 for, or the project's own id,
				// stops the save. For example, a bad third row reports "row 3".
				if (relatedIds[intRow] == 0 || relatedIds[intRow] == this.projectId)
				{
					MessageBox.Show("Please enter the number of another existing project in row " + (intRow + 1), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				if (r.Cells["RelTypeId"].Value.ToString() == string.Empty)
				{
					MessageBox.Show("Please select a relationship in row " + (intRow + 1), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
			}

			for (int intRow = 0; intRow < this.uwgRelated.Rows.Count; intRow++)
			{
				UltraGridRow r = this.uwgRelated.Rows[intRow];
				// Rows flagged "1" and "3" use the ids found in the first pass. Any other flag
				// value is skipped.
				switch (r.Cells["DirtyFlag"].Value.ToString())
				{
					case "1":
						RelatedProjectData.RelatedProjectUpdate(Convert.ToInt32(r.Cells["RecordId"].Value), relatedIds[intRow],
							r.Cells["Notes"].Value.ToString(), Convert.ToInt32(r.Cells["RelTypeId"].Value));
						break;
					case "2":
						RelatedProjectData.RelatedProjectDelete(Convert.ToInt32(r.Cells["RecordId"].Value));
						break;
					case "3":
						RelatedProjectData.RelatedProjectInsert(this.projectId, relatedIds[intRow],
							r.Cells["Notes"].Value.ToString(), Convert.ToInt32(r.Cells["RelTypeId"].Value));
						break;
				}
			}

			// Reloading gives inserted rows their RecordId and project name, and clears every
			// flag.
			LoadGrid();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.uwgRelated = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.uwgRelated)).BeginInit();
			this.SuspendLayout();
			// 
			// uwgRelated
			// 
			this.uwgRelated.Location = new System.Drawing.Point(13, 17);
			this.uwgRelated.Name = "uwgRelated";
			this.uwgRelated.Size = new System.Drawing.Size(911, 282);
			this.uwgRelated.TabIndex = 0;
			this.uwgRelated.Text = "Related Projects";
			this.uwgRelated.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgRelated_InitializeLayout);
			this.uwgRelated.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgRelated_AfterCellUpdate);
			this.uwgRelated.AfterRowActivate += new System.EventHandler(this.uwgRelated_AfterRowActivate);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(15, 321);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(99, 321);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(64, 23);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(183, 321);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(64, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(267, 321);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// RelatetProjectList
			// 
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.uwgRelated);
			this.Name = "RelatetProjectList";
			this.Size = new System.Drawing.Size(943, 464);
			((System.ComponentModel.ISupportInitialize)(this.uwgRelated)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
