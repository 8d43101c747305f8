/*
 * Lets a user edit one of four lookup tables (city, county, region or project status) in a single
 * grid. The constructor fixes which table is shown, loads its rows through ProjectData, adds an
 * integer DirtyFlag column to the loaded table and binds it to the grid. Adding, editing and
 * deleting rows only sets that per-row flag and the form-wide blnGridDirty field. The database is
 * written when SaveGrid walks the rows and sends each flagged row to an insert, update or delete
 * call, then reloads the grid. SetButtons recomputes which buttons are enabled after each change
 * of state, and cancelling or closing with pending changes asks the user first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win;
using RALTEZA.Data;
using RALTEZA.Utilities;

namespace RALTEZA.Project
{
	/// <summary>
	/// Summary description for CodeTableAdmin.
	/// </summary>
	public class CodeTableAdmin : System.Windows.Forms.Form
	{
		#region controls
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.PictureBox pbLast;
		private System.Windows.Forms.PictureBox pbPrevious;
		private System.Windows.Forms.PictureBox pbNext;
		private System.Windows.Forms.PictureBox pbFirst;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgList;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnAdd;
		private System.ComponentModel.Container components = null;
		#endregion controls

		#region grid constants
		private const string VALUE_LIST_COUNTIES = "Counties";
		/// <summary>
		/// Name of the extra column that SetDirtyFlag adds to every loaded table; its cells hold
		/// DirtyFlags values stored as int, and the layout handler hides it as the last column.
		/// </summary>
		private const string GRID_COLUMN_DIRTY_FLAG = "DirtyFlag";
		#endregion

		#region Member Variables
		#region BooleanVariables
		/// <summary>
		/// Set by add, edit and delete actions and cleared only after a save pass or a cancel
		/// reload; it enables Save and Cancel and triggers the prompt when the form closes.
		/// </summary>
		private bool blnGridDirty = false;
		#endregion BooleanVariables
		#region Enumerations
		/// <summary>
		/// Per-row state kept in the DirtyFlag column; SaveGrid switches on it, so any new member
		/// also needs a case there or the save throws.
		/// </summary>
		public enum DirtyFlags:int
		{
			Clean=0,
			Added=1,
			Updated=2,
			Deleted=3
		}
		/// <summary>
		/// Selects the table being edited; its name also builds the window title and the column
		/// captions, e.g. County gives "Manage County" and "County Name".
		/// </summary>
		public enum CodeTable:int
		{
			City=0,
			County=1,
			Region=2,
			ProjectStatus=3
		}
		/// <summary>
		/// Set once in the constructor; every switch in the form keys off this value.
		/// </summary>
		private CodeTable enTable;
		#endregion Enumerations
		#endregion Member Variables
		#region Constructor
		public CodeTableAdmin(CodeTable table)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			enTable = table;
			this.Text = "Manage " + table;

			// hook up event handlers
			uwgList.AfterRowActivate += new EventHandler (uwgList_AfterRowActivate);
			uwgList.AfterCellUpdate += new CellEventHandler (uwgList_AfterCellUpdate);
			// Hooked before LoadGrid binds the data, so the layout handler can hide and caption
			// the columns of the first binding.
			uwgList.InitializeLayout += new InitializeLayoutEventHandler (uwgList_InitializeLayout);
			this.Closing +=new CancelEventHandler(CodeTableAdmin_Closing);
			
			// The grid is loaded before SetButtons so that the button state reflects the bound
			// grid's active row.
			LoadGrid ();
			SetButtons ();
		}
		#endregion Constructor

		#region Grid Functions

		/// <summary>
		/// For City the county value list must exist before binding, because the layout handler
		/// attaches it to column 1; any value not in the enum throws.
		/// </summary>
		private void LoadGrid()
		{
			switch (this.enTable)
			{
				case CodeTableAdmin.CodeTable.City:
					this.LoadCountyValueList ();
					this.LoadCityGrid ();
					break;
				case CodeTableAdmin.CodeTable.County:
					this.LoadCountyGrid ();
					break;
				case  CodeTableAdmin.CodeTable.Region:
					this.LoadRegionGrid();
					break;
				case CodeTableAdmin.CodeTable.ProjectStatus:
					this.LoadProjectStatusGrid();
					break;
				default:
					throw(new ArgumentOutOfRangeException ("Code table " + this.enTable.ToString() + " not recognized"));
			}
		}
		/// <summary>
		/// Builds the county list only once: the IndexOf check stops a second copy being added when
		/// LoadGrid runs again after a save or cancel. Each item stores CountyID as its value and
		/// shows CountyName, so the column holds IDs but displays names.
		/// </summary>
		private void LoadCountyValueList()
		{
			// get the value list and add the county value list
			if (this.uwgList.DisplayLayout.ValueLists.IndexOf(VALUE_LIST_COUNTIES) == -1)
			{
				DataSet ds = ProjectData.ProjectCountyList ();
				this.uwgList.DisplayLayout.ValueLists.Add (VALUE_LIST_COUNTIES);
				this.uwgList.DisplayLayout.ValueLists[VALUE_LIST_COUNTIES].DisplayStyle = ValueListDisplayStyle.DisplayTextAndPicture;

				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					ValueListItem vli = new ValueListItem ();
					vli.DataValue = dr["CountyID"];
					vli.DisplayText = dr["CountyName"].ToString();
					
					this.uwgList.DisplayLayout.ValueLists[VALUE_LIST_COUNTIES].ValueListItems.Add(vli);
				}
			}
		}
		/// <summary>
		/// Every loader follows the same steps: fetch a DataSet, add the DirtyFlag column to its
		/// first table, then bind that table to the grid.
		/// </summary>
		private void LoadProjectStatusGrid()
		{
			DataSet ds = ProjectData.GetProjectStatus();
			this.SetDirtyFlag (ds.Tables[0]);
			this.uwgList.DataSource = ds.Tables[0];
			this.uwgList.DataBind ();
		}
		private void LoadCityGrid()
		{
			DataSet ds = ProjectData.ProjectCityList ();
			this.SetDirtyFlag (ds.Tables[0]);
			this.uwgList.DataSource = ds.Tables[0];
			this.uwgList.DataBind ();
		}
		private void LoadCountyGrid()
		{
			DataSet ds = ProjectData.ProjectCountyList ();
			this.SetDirtyFlag(ds.Tables[0]);
			this.uwgList.DataSource = ds.Tables[0];
			this.uwgList.DataBind ();
		}
		private void LoadRegionGrid ()
		{
			DataSet ds = ProjectData.ProjectRegionList ();
			this.SetDirtyFlag (ds.Tables[0]);
			this.uwgList.DataSource = ds.Tables[0];
			this.uwgList.DataBind ();
		}
		/// <summary>
		/// Adding a column with a DefaultValue fills existing rows with it, so every loaded row
		/// starts Clean, as do rows added later until btnAdd overwrites the flag. The table must
		/// not already have a column of this name, or Add throws.
		/// </summary>
		private void SetDirtyFlag (DataTable table)
		{
			DataColumn dcDirtyFlag = new DataColumn (GRID_COLUMN_DIRTY_FLAG, typeof(System.Int32));
			dcDirtyFlag.DefaultValue = DirtyFlags.Clean;
			table.Columns.Add (dcDirtyFlag);
		}
		/// <summary>
		/// Save and Cancel follow blnGridDirty; Delete needs an active row, and the later
		/// ProjectStatus check overrides that, so status rows can never be deleted from this form.
		/// </summary>
		private void SetButtons()
		{
			// save
			// cancel
			if (blnGridDirty == true)
			{
				this.btnSave.Enabled = true;
				this.btnCancel.Enabled = true;
			}
			else
			{
				this.btnSave.Enabled = false;
				this.btnCancel.Enabled = false;
			}

			// delete
			if (uwgList.ActiveRow == null)
			{
				this.btnDelete.Enabled = false;
			}
			else
			{
				this.btnDelete.Enabled = true;
			}

			// Do not allow deletions of status entries.
            if (this.enTable == CodeTableAdmin.CodeTable.ProjectStatus)
            {
				this.btnDelete.Enabled = false;
			}
		}
		/// <summary>
		/// Runs two passes: a validation pass that stops at the first blank value and aborts the
		/// whole save, then a pass that sends each flagged row to the database.
		/// </summary>
		private void SaveGrid()
		{
			// orient the column positions
			bool bValid = true;
			// Get entry column number
			int iColPos = (this.uwgList.DisplayLayout.Bands[0].Columns.Count - 3);
			// Example: with 5 columns the blank check reads column 2; with 3 columns, 3 - 3 = 0,
			// so it falls back to column 1. For City that column is the county, so the city
			// name is checked as well.
			if (iColPos <= 0)
				iColPos = (this.uwgList.DisplayLayout.Bands[0].Columns.Count - 2);

			
			// Rows hidden by a delete are still in Rows, so they are validated here as well.
			foreach (UltraGridRow row in uwgList.Rows)
			{
				// test values for none blank entry
				if (row.Cells[iColPos].Value.ToString() == "" || (this.enTable == CodeTableAdmin.CodeTable.City && row.Cells["CityName"].Value.ToString() == ""))
				{
					// row.Index is zero-based, so a blank first row is reported as row 0.
					MessageBox.Show("Please enter a value for row " + row.Index.ToString(),"Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
					bValid = false;
					break;
				}				
			}	
			if (bValid == true)
			{
				// loop through grid looking for dirty rows
				foreach (UltraGridRow row in uwgList.Rows)
				{
					// Rows added and then edited keep the Added flag, so they are inserted rather
					// than updated.
					switch ((DirtyFlags)row.Cells[GRID_COLUMN_DIRTY_FLAG].Value)
					{
						case DirtyFlags.Added:
							this.AddCodeTable(row);
							break;
						case DirtyFlags.Deleted:
							this.DeleteCodeTable(row);
							break;
						case DirtyFlags.Updated:
							this.UpdateCodeTable (row);
							break;
						case DirtyFlags.Clean:
							break;
						default:
							throw (new ArgumentOutOfRangeException("Unhandled flag " + ((DirtyFlags)row.Cells[GRID_COLUMN_DIRTY_FLAG].Value).ToString()));
					}
				}
				// The reload replaces the grid with stored data, so every flag returns to Clean; a
				// row that AddCodeTable refused as a duplicate does not reappear after the reload.
				blnGridDirty = false;
				this.LoadGrid ();
				SetButtons();
			}
		}
		/// <summary>
		/// New rows have no ID yet, so the duplicate checks pass 0 as the ID. A duplicate shows a
		/// message and skips the insert; the break inside the if leaves the switch. ProjectStatus
		/// inserts without a duplicate check.
		/// </summary>
		private void AddCodeTable(UltraGridRow row)
		{
			switch (this.enTable)
			{
				case CodeTableAdmin.CodeTable.City:
					
					if (ProjectData.ProjectCityDupCheck(0, row.Cells["CityName"].Value.ToString()))
					{     
						MessageBox.Show("Duplicate City found. Update failed in row " + row.Index.ToString(),"Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
						break;
					}
					else
					{
					// The county ID comes from the dropdown column, and the (int) cast requires
					// that cell to hold an int.
					ProjectData.ProjectCityInsertEx (row.Cells["CityName"].Value.ToString(), (int)row.Cells["CountyID"].Value);
					}
					break;
				case CodeTableAdmin.CodeTable.County:
					// County Insert
					if (ProjectData.ProjectCountyDupCheck(0, row.Cells["CountyName"].Value.ToString()))
					{     
						MessageBox.Show("Duplicate County found. Update failed in row " + row.Index.ToString(),"Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
						break;
					}
					else
					{
					ProjectData.ProjectCountyInsert (row.Cells["CountyName"].Value.ToString());
					}
					break;

				case  CodeTableAdmin.CodeTable.Region:
					if (ProjectData.ProjectRegionDupCheck(0, row.Cells["Region"].Value.ToString()))
					{     
						MessageBox.Show("Duplicate Region found. Update failed in row " + row.Index.ToString(),"Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
						break;
					}
					else
					{
						ProjectData.ProjectRegionInsert (row.Cells["Region"].Value.ToString());
					}
					break;
				case CodeTableAdmin.CodeTable.ProjectStatus:
					// Project Status Insert
					ProjectData.ProjectStatusInsert (row.Cells["Status"].Value.ToString());
					break;
				default:
					throw(new ArgumentOutOfRangeException ("Unhandled Code Table " + this.enTable.ToString()));
			}
		}
		/// <summary>
		/// Each update sends the row's name, true, and the row's ID read from its ID column; for
		/// ProjectStatus that column is named StatusId.
		/// </summary>
		private void UpdateCodeTable(UltraGridRow row)
		{
			switch (this.enTable)
			{
				case CodeTableAdmin.CodeTable.City:
					// City Update
					ProjectData.ProjectCityUpdateEx (row.Cells["CityName"].Value.ToString(), true, (int)row.Cells["CityID"].Value, (int)row.Cells["CountyID"].Value);	
					break;
				case CodeTableAdmin.CodeTable.County:
					// County update
					ProjectData.ProjectCountyUpdate (row.Cells["CountyName"].Value.ToString(), true, (int)row.Cells["CountyID"].Value);
					break;
				case  CodeTableAdmin.CodeTable.Region:
					// Region Update
					ProjectData.ProjectRegionUpdate (row.Cells["Region"].Value.ToString(), true, (int)row.Cells["RegionID"].Value);
					break;
				case CodeTableAdmin.CodeTable.ProjectStatus:
					// Project Status Update
					ProjectData.ProjectStatusUpdate (row.Cells["Status"].Value.ToString(), true, (int)row.Cells["StatusId"].Value);
					break;
				default:
					throw(new ArgumentOutOfRangeException ("Unhandled Code Table " + this.enTable.ToString()));
			}
		}
		/// <summary>
		/// There is no ProjectStatus case, so a status row flagged Deleted would throw; SetButtons
		/// keeps Delete disabled for that table, so this form never sets the flag on a status row.
		/// </summary>
		private void DeleteCodeTable(UltraGridRow row)
		{
			// get flags
			switch (this.enTable)
			{
				case CodeTableAdmin.CodeTable.City:
					ProjectData.ProjectCityDelete ((int)row.Cells["CityID"].Value);
					break;
				case CodeTableAdmin.CodeTable.County:
					ProjectData.ProjectCountyDelete((int)row.Cells["CountyID"].Value);
					break;
				case  CodeTableAdmin.CodeTable.Region:
					ProjectData.ProjectRegionDelete ((int)row.Cells["RegionID"].Value);
					break;
				default:
					throw(new ArgumentOutOfRangeException ("Unhandled Code Table " + this.enTable.ToString()));
			}
		}
		#endregion Grid Functions

		#region Event Handlers

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeTableAdmin));
			this.lblInstructions = new System.Windows.Forms.Label();
			this.pbLast = new System.Windows.Forms.PictureBox();
			this.pbPrevious = new System.Windows.Forms.PictureBox();
			this.pbNext = new System.Windows.Forms.PictureBox();
			this.pbFirst = new System.Windows.Forms.PictureBox();
			this.uwgList = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pbLast)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPrevious)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbNext)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uwgList)).BeginInit();
			this.SuspendLayout();
			// 
			// lblInstructions
			// 
			this.lblInstructions.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblInstructions.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblInstructions.ForeColor = System.Drawing.Color.Green;
			this.lblInstructions.Location = new System.Drawing.Point(200, 384);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(320, 16);
			this.lblInstructions.TabIndex = 63;
			this.lblInstructions.Text = "Use Tab or Shift+Tab to navigate between cells within a row.";
			// 
			// pbLast
			// 
			this.pbLast.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbLast.Image = ((System.Drawing.Image)(resources.GetObject("pbLast.Image")));
			this.pbLast.Location = new System.Drawing.Point(618, 406);
			this.pbLast.Name = "pbLast";
			this.pbLast.Size = new System.Drawing.Size(32, 24);
			this.pbLast.TabIndex = 62;
			this.pbLast.TabStop = false;
			this.pbLast.Click += new System.EventHandler(this.pbLast_Click);
			// 
			// pbPrevious
			// 
			this.pbPrevious.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbPrevious.Image = ((System.Drawing.Image)(resources.GetObject("pbPrevious.Image")));
			this.pbPrevious.Location = new System.Drawing.Point(534, 406);
			this.pbPrevious.Name = "pbPrevious";
			this.pbPrevious.Size = new System.Drawing.Size(32, 24);
			this.pbPrevious.TabIndex = 61;
			this.pbPrevious.TabStop = false;
			this.pbPrevious.Click += new System.EventHandler(this.pbPrevious_Click);
			// 
			// pbNext
			// 
			this.pbNext.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbNext.Image = ((System.Drawing.Image)(resources.GetObject("pbNext.Image")));
			this.pbNext.Location = new System.Drawing.Point(576, 406);
			this.pbNext.Name = "pbNext";
			this.pbNext.Size = new System.Drawing.Size(32, 24);
			this.pbNext.TabIndex = 60;
			this.pbNext.TabStop = false;
			this.pbNext.Click += new System.EventHandler(this.pbNext_Click);
			// 
			// pbFirst
			// 
			this.pbFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbFirst.Image = ((System.Drawing.Image)(resources.GetObject("pbFirst.Image")));
			this.pbFirst.Location = new System.Drawing.Point(492, 406);
			this.pbFirst.Name = "pbFirst";
			this.pbFirst.Size = new System.Drawing.Size(32, 24);
			this.pbFirst.TabIndex = 59;
			this.pbFirst.TabStop = false;
			this.pbFirst.Click += new System.EventHandler(this.pbFirst_Click);
			// 
			// uwgList
			// 
			this.uwgList.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.uwgList.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uwgList.Location = new System.Drawing.Point(30, 14);
			this.uwgList.Name = "uwgList";
			this.uwgList.Size = new System.Drawing.Size(819, 362);
			this.uwgList.TabIndex = 58;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnCancel.Enabled = false;
			this.btnCancel.Location = new System.Drawing.Point(418, 406);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 24);
			this.btnCancel.TabIndex = 57;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnSave.Enabled = false;
			this.btnSave.Location = new System.Drawing.Point(344, 406);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(64, 24);
			this.btnSave.TabIndex = 56;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnDelete.Enabled = false;
			this.btnDelete.Location = new System.Drawing.Point(270, 406);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(64, 24);
			this.btnDelete.TabIndex = 55;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnAdd.Location = new System.Drawing.Point(196, 406);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 24);
			this.btnAdd.TabIndex = 54;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// CodeTableAdmin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(882, 444);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.pbLast);
			this.Controls.Add(this.pbPrevious);
			this.Controls.Add(this.pbNext);
			this.Controls.Add(this.pbFirst);
			this.Controls.Add(this.uwgList);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Name = "CodeTableAdmin";
			this.Text = "Code Table Admin";
			((System.ComponentModel.ISupportInitialize)(this.pbLast)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbPrevious)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbNext)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uwgList)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// AddNew appends a row to the top band. Setting its flag to Added replaces the default
		/// Clean, so SaveGrid inserts the row instead of skipping it.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			UltraGridRow newRow = this.uwgList.DisplayLayout.Bands[0].AddNew();
			newRow.Cells[GRID_COLUMN_DIRTY_FLAG].Value = (int)DirtyFlags.Added; 
			blnGridDirty = true;
			SetButtons ();
		}

		/// <summary>
		/// Stored rows are hidden and flagged, so SaveGrid deletes them from the database. Rows
		/// added since the last load are dropped outright with Delete(false), which shows no grid
		/// prompt, because they have nothing stored to delete.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// get active row
			UltraGridRow row = uwgList.ActiveRow;
			if (row != null)
			{
				DialogResult ch = MessageBox.Show("Do you want to delete this row and save all other pending changes?","Delete Row",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (ch == DialogResult.Yes)
				{
					// if a stored item, edited or not, then flag it for deletion, otherwise (a new
					// row) remove
					if ((int)row.Cells[GRID_COLUMN_DIRTY_FLAG].Value != (int)DirtyFlags.Added)
					{
						row.Hidden = true;
						row.Cells[GRID_COLUMN_DIRTY_FLAG].Value = (int)DirtyFlags.Deleted;
						blnGridDirty = true;
					}
					else
					{
						row.Delete(false);
					}
					// Set the valid row
					GridManager.FirstButtonHandler (uwgList);
					// Saves immediately, committing the deletion together with all other pending
					// changes, as the prompt says. If validation fails, the hidden row stays
					// flagged and blnGridDirty stays true.
					SaveGrid();
				}
			}
			else
			{
				MessageBox.Show("Please select a single row to delete.");
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// save grid
			this.SaveGrid();
		}

		/// <summary>
		/// Reloading drops every pending flag and row; answering No leaves the grid, its flags and
		/// the buttons as they are.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// check if grid is dirty
			if (blnGridDirty)
			{
				DialogResult ch = MessageBox.Show("Data has changed - Do you want to cancel changes?", "Cancel Changes",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (ch == DialogResult.Yes)
				{
					LoadGrid();
					blnGridDirty = false;
					this.SetButtons();
				}
				else
				{
					return;
				}
			}
		}

		/// <summary>
		/// The four picture-box handlers pass the grid to the matching GridManager handler.
		/// </summary>
		private void pbFirst_Click(object sender, System.EventArgs e)
		{
			GridManager.FirstButtonHandler (this.uwgList);
		}

		private void pbPrevious_Click(object sender, System.EventArgs e)
		{
			GridManager.PreviousButtonHandler (this.uwgList);
		}

		private void pbNext_Click(object sender, System.EventArgs e)
		{
			GridManager.NextButtonHandler (this.uwgList);
		}

		private void pbLast_Click(object sender, System.EventArgs e)
		{
			GridManager.LastButtonHandler (this.uwgList);
		}
		#endregion Event Handlers

		/// <summary>
		/// Re-evaluates Delete, since it depends on whether a row is active.
		/// </summary>
		private void uwgList_AfterRowActivate(object sender, EventArgs e)
		{
			SetButtons ();
		}

		/// <summary>
		/// Reads the flag from ActiveRow rather than from the updated cell's row, so it relies on
		/// the edited cell being in the active row. Only Clean rows become Updated; Added and
		/// Deleted rows keep their flags.
		/// </summary>
		private void uwgList_AfterCellUpdate(object sender, CellEventArgs e)
		{
				// it's updated because it's added or deleted otherwise
				if ((int)uwgList.ActiveRow.Cells[GRID_COLUMN_DIRTY_FLAG].Value == (int)DirtyFlags.Clean)
				{
					uwgList.ActiveRow.Cells[GRID_COLUMN_DIRTY_FLAG].Value = 	(int)DirtyFlags.Updated;
				}
				blnGridDirty = true;
			SetButtons ();
		}

		/// <summary>
		/// Column positions are fixed: column 0 is hidden, City shows a county dropdown in column 1
		/// and the name in column 2, and the other tables show the name in column 1. The last
		/// column is always hidden because SetDirtyFlag appends DirtyFlag last.
		/// </summary>
		private void uwgList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// hide the id
			e.Layout.Bands[0].Columns[0].Hidden = true;
			
			// set header captions

			switch (this.enTable)
			{
				// we need a switch here since each of the layouts is slightly different
				case CodeTableAdmin.CodeTable.City:
					// set captions
				
					e.Layout.Bands[0].Columns[1].Header.Caption = "County";
					e.Layout.Bands[0].Columns[1].Width = 150;
					e.Layout.Bands[0].Columns[1].Style = ColumnStyle.DropDownList;
					// This lookup needs the value list that LoadCountyValueList adds before
					// LoadCityGrid binds.
					e.Layout.Bands[0].Columns[1].ValueList = this.uwgList.DisplayLayout.ValueLists[VALUE_LIST_COUNTIES];
				
					e.Layout.Bands[0].Columns[2].Header.Caption = this.enTable.ToString() + " Name";
					e.Layout.Bands[0].Columns[2].Width = 430;

					
					break;
				default:
					// set captions
					e.Layout.Bands[0].Columns[1].Header.Caption = this.enTable.ToString() + " Name";
					// Region and County captions become "Region Name" and "County Name".
					e.Layout.Bands[0].Columns[1].Width = 580;
					break;
			}

			// Change Status Title
            if (this.enTable == CodeTableAdmin.CodeTable.ProjectStatus)
			{
				// Replaces the default caption, so the status column reads "ProjectStatus Status".
				// For Region and County the else branch hides the second-to-last column.
				e.Layout.Bands[0].Columns[1].Header.Caption = this.enTable.ToString() + " Status";
			}
			else if (this.enTable !=  CodeTableAdmin.CodeTable.City)
			{
				// hide the second to last column in all cases but city, since it may be important there
				e.Layout.Bands[0].Columns[e.Layout.Bands[0].Columns.Count-2].Hidden = true;
			}
			// hide the dirty flag
			e.Layout.Bands[0].Columns[e.Layout.Bands[0].Columns.Count-1].Hidden = true;

		}
		
		/// <summary>
		/// Answering No cancels the close; Yes closes without saving the pending changes.
		/// </summary>
		private void CodeTableAdmin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (blnGridDirty)
			{
				DialogResult ch = MessageBox.Show("Changes have been made on the list.  Do you want to discard these changes?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (ch == DialogResult.No)
				{
					e.Cancel = true;
				}
			}
		}
	}
}
