/*
 * A user control that lets the user edit the strategic objectives of the current project in an
 * UltraGrid and writes the changes back through ProjectObjectiveData. The constructor fills a
 * named "Objectives" value list from the full selection list, then LoadGrid binds the project's
 * rows. Edit handlers set a per-row DirtyFlag cell ("1" update, "2" delete, "3" insert) and the
 * shared blnGridDirty field. SaveGrid then walks the rows and issues one data call for each
 * flagged row. blnGridDirty drives the Save and Cancel buttons through SetButtons, and the parent
 * Form1 menus stay disabled after an edit until a save, cancel or refresh re-enables them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace RALTEZA.Project
{
	public class StrategicObjectives : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Rows of the current project; the grid is bound to its first table, so edits stay here
		/// until SaveGrid sends them.
		/// </summary>
		private System.Data.DataSet dsProjectObjectives;
		/// <summary>
		/// Full objective selection list, read by position: column 0 is the id, column 1 the
		/// display text and column 2 the unit of measurement.
		/// </summary>
		private System.Data.DataSet dsAllObjectives;
		/// <summary>
		/// Set by every edit, add or hide-for-delete; cleared only by LoadGrid and the save, cancel
		/// and refresh paths.
		/// </summary>
		private bool blnGridDirty;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnAdd;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgObjectives;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Label lblInstructions;

		public StrategicObjectives()
		{

			InitializeComponent();
			// The value list is built before LoadGrid, because uwgObjectives_InitializeLayout
			// looks up "Objectives" by name when the bound table is laid out.
			dsAllObjectives = RALTEZA.Data.ProjectObjectiveData.GetObjectiveSelectionList(true);

			//set up value lists
			this.uwgObjectives.DisplayLayout.ValueLists.Add("Objectives");

			//strategic plan list
			for(int intRow=0; intRow < dsAllObjectives.Tables[0].Rows.Count; intRow++)
			{
				Infragistics.Win.ValueListItem uwg_ValueListItem=new ValueListItem();
				uwg_ValueListItem.DataValue=dsAllObjectives.Tables[0].Rows[intRow].ItemArray.GetValue(0);
				// The cast to string throws if a display-text value is not a string, for example
				// DBNull.
				uwg_ValueListItem.DisplayText=(string)dsAllObjectives.Tables[0].Rows[intRow].ItemArray.GetValue(1);
				this.uwgObjectives.DisplayLayout.ValueLists["Objectives"].ValueListItems.Add(uwg_ValueListItem);
			}

			LoadGrid();

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		public bool GridDirty
		{
			get{return blnGridDirty;}
		}


		/// <summary>
		/// Rebinding replaces the grid's rows, so any unsaved flags and hidden rows are discarded;
		/// callers run SetButtons themselves afterward.
		/// </summary>
		private void LoadGrid()
		{
			dsProjectObjectives = RALTEZA.Data.ProjectObjectiveData.GetProjectObjectives(GlobalSettings.projectId);
			this.uwgObjectives.DataSource = dsProjectObjectives.Tables[0];
			this.uwgObjectives.DataBind();
			blnGridDirty = false;

		}

		/// <summary>
		/// Columns are addressed both by position and by name: 0 is the hidden DirtyFlag, 2 takes
		/// units from 0 to 99999999.99, 3 is read-only, and 4 is hidden without a caption.
		/// </summary>
		private void uwgObjectives_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns[0].Hidden = true;				//DirtyFlag
			e.Layout.Bands[0].Columns["Objective"].Width = 600;		//Objective
			e.Layout.Bands[0].Columns["Objective"].Header.Caption = "Objective";
			e.Layout.Bands[0].Columns["Objective"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
			e.Layout.Bands[0].Columns["Objective"].ValueList = this.uwgObjectives.DisplayLayout.ValueLists["Objectives"];
			e.Layout.ValueLists["Objectives"].DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;
			e.Layout.Bands[0].Columns[2].Width = 125;				//NumberOfUnits
			e.Layout.Bands[0].Columns[2].Header.Caption = "Number of Units";
			e.Layout.Bands[0].Columns[2].MinValue = 0;
			e.Layout.Bands[0].Columns[2].MaxValue = 99999999.99;
			e.Layout.Bands[0].Columns[2].CellAppearance.TextHAlign = HAlign.Right;
			e.Layout.Bands[0].Columns[3].Width = 160;				//UnitOfMeasurement
			e.Layout.Bands[0].Columns[3].Header.Caption = "Unit of Measurement";
			e.Layout.Bands[0].Columns[3].CellActivation = Activation.NoEdit;
			e.Layout.Bands[0].Columns[3].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns[3].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns[3].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
			e.Layout.Bands[0].Columns[4].Hidden = true;
			e.Layout.Bands[0].Columns["ObjectiveId"].Hidden = true;

			e.Layout.Override.AllowRowFiltering = DefaultableBoolean.True;
			e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.RowAndCellWithData;
			e.Layout.Override.FilterUIType = FilterUIType.FilterRow;
			e.Layout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
			e.Layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;

		}

		private void uwgObjectives_CellListSelect(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			// The selected index of the shared value list picks the item, and its id is stored as
			// a string in the hidden ObjectiveID cell that SaveGrid later converts to int.
			int iVal = this.uwgObjectives.DisplayLayout.ValueLists["Objectives"].SelectedIndex;
			string val = this.uwgObjectives.DisplayLayout.ValueLists["Objectives"].ValueListItems[iVal].DataValue.ToString();
			this.uwgObjectives.ActiveRow.Cells["ObjectiveID"].Value=val;

			// Only "0" is raised to "1", so a new row ("3") still inserts instead of updating.
			if(this.uwgObjectives.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
			{
				this.uwgObjectives.ActiveRow.Cells["DirtyFlag"].Value="1";  //update
			}
			blnGridDirty = true;

			//add units of measurement
			for(int intRow=0; intRow < dsAllObjectives.Tables[0].Rows.Count; intRow++)
			{
				if(val == dsAllObjectives.Tables[0].Rows[intRow].ItemArray.GetValue(0).ToString())
				{
					this.uwgObjectives.ActiveRow.Cells["UnitOfMeasurement"].Value=dsAllObjectives.Tables[0].Rows[intRow].ItemArray.GetValue(2);
				}
			}


		}

		/// <summary>
		/// Every committed cell edit marks the row and locks the host menus.
		/// </summary>
		private void uwgObjectives_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			if(this.uwgObjectives.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
			{
				this.uwgObjectives.ActiveRow.Cells["DirtyFlag"].Value="1";  //update
			}
			blnGridDirty = true;

			// The cast assumes the control sits in an MDI child whose parent is Form1; any other
			// host throws here.
			Form1 frm = (Form1)(this.ParentForm.MdiParent);
			frm.DisableMenusAll();

			SetButtons();
		}

		private void uwgObjectives_AfterRowActivate(object sender, EventArgs e)
		{
			SetButtons();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Delete then saves at once, so it also commits every other pending change, as the
			// prompt warns.
			Infragistics.Win.UltraWinGrid.UltraGridRow r = this.uwgObjectives.ActiveRow;
			if (r != null)
			{
				DialogResult res = MessageBox.Show("Do you want to delete this row and save all other pending changes?", "Delete Row", MessageBoxButtons.YesNo);
				if (res == DialogResult.Yes)
				{
					// A row that is already stored, edited or not, is hidden and flagged 2 so
					// SaveGrid can issue the delete. A new row (3) is removed from the grid
					// directly, so it never reaches the database.
					if (r.Cells["DirtyFlag"].Value.ToString() != "3")
					{
						r.Hidden = true;
						r.Cells["DirtyFlag"].Value = "2";
						blnGridDirty = true;
					}
					else
					{
						// Passing false deletes the row without the grid's own confirmation
						// prompt.
						r.Delete(false);
					}

					// The grid is moved through the First navigation handler before SaveGrid walks
					// the rows.
					GridManager.FirstButtonHandler(uwgObjectives);
					SaveGrid();
		
				}
			}
			else
			{
				MessageBox.Show("Please select a single row to delete.");
			}
		}

		/// <summary>
		/// Save and Cancel follow blnGridDirty; Delete needs an active row.
		/// </summary>
		private void SetButtons()
		{
			if (blnGridDirty == true)
			{
				btnSave.Enabled = true;
				btnCancel.Enabled = true;
			}
			else
			{
				btnSave.Enabled = false;
				btnCancel.Enabled = false;
			}

			if (this.uwgObjectives.ActiveRow == null)
			{
				btnDelete.Enabled = false;
			}
			else
			{
				btnDelete.Enabled = true;
			}		
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Nothing happens on a clean grid or when the user answers No.
			if (blnGridDirty == true)
			{
				DialogResult result = MessageBox.Show("Data has changed - Do you want to cancel changes?", "Cancel Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					// LoadGrid clears blnGridDirty before SetButtons runs, so Save and Cancel end
					// up disabled.
					LoadGrid();
					SetButtons();

					Form1 frm = (Form1)(this.ParentForm.MdiParent);
					frm.EnableMenusAll();

					blnGridDirty = false;

				}
			}
		}

		/// <summary>
		/// New rows start at 0 units so the empty-units check passes, but their ObjectiveId stays
		/// empty until a list pick, so SaveGrid rejects them until then.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow r = this.uwgObjectives.DisplayLayout.Bands[0].AddNew();
			r.Cells["NumberOfUnits"].Value = "0";
			r.Cells["DirtyFlag"].Value="3";//inserted
			blnGridDirty = true;

			SetButtons();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			SaveGrid();
		}

		/// <summary>
		/// Runs two passes: a validation pass that stops at the first bad row, then a write pass
		/// that runs only if every row passed.
		/// </summary>
		private void SaveGrid()
		{

			//make sure all data is entered
			Boolean blnDataValid=true;
			int intRowNumber;
			for (int intRow = 0; intRow < this.uwgObjectives.Rows.Count; intRow++)
			{
				// Messages use 1-based numbers, so index 2 is reported as "row 3"; hidden rows
				// flagged for delete are checked too.
				intRowNumber=intRow+1;
				if(this.uwgObjectives.Rows[intRow].Cells["ObjectiveId"].Value.ToString() == "")
				{
					MessageBox.Show("Please select a valid Objective for row " + intRowNumber , "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					blnDataValid=false;
					break;
				}
				if(this.uwgObjectives.Rows[intRow].Cells["NumberOfUnits"].Value.ToString() == string.Empty)
				{
					MessageBox.Show("Missing Number of Units in row " + intRowNumber , "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					blnDataValid=false;
					break;
				}


			}

			if(blnDataValid == true)
			{

				for (int intRow = 0; intRow < this.uwgObjectives.Rows.Count; intRow++)
				{

					// Rows flagged "0" match no case and are skipped.
					switch(this.uwgObjectives.Rows[intRow].Cells["DirtyFlag"].Value.ToString())
					{
						case "1":								//update row
							RALTEZA.Data.ProjectObjectiveData.ProjectObjectiveUpdate(
								Convert.ToInt32(this.uwgObjectives.Rows[intRow].Cells["RecordID"].Value),
								GlobalSettings.projectId,
								Convert.ToInt32(this.uwgObjectives.Rows[intRow].Cells["ObjectiveID"].Value),
								Convert.ToDecimal(this.uwgObjectives.Rows[intRow].Cells["NumberOfUnits"].Value)
								);
							break;

						case "2":								//delete row
							RALTEZA.Data.ProjectObjectiveData.ProjectObjectiveDelete(
								Convert.ToInt32(this.uwgObjectives.Rows[intRow].Cells["RecordID"].Value)
								);
							break;

						case "3":								//insert row
							RALTEZA.Data.ProjectObjectiveData.ProjectObjectiveInsert(
								GlobalSettings.projectId,
								Convert.ToInt32(this.uwgObjectives.Rows[intRow].Cells["ObjectiveID"].Value),
								Convert.ToDecimal(this.uwgObjectives.Rows[intRow].Cells["NumberOfUnits"].Value)
								);
							break;
					}

				}
				// After all calls the grid is reloaded from the database, which drops the flags
				// and the hidden deleted rows.
				blnGridDirty = false;

				LoadGrid();
				SetButtons();

				Form1 frm = (Form1)(this.ParentForm.MdiParent);
				frm.EnableMenusAll();

			}


		}

		#region Navigation Button Handlers

		/// <summary>
		/// Each navigation handler forwards to the matching GridManager handler for uwgObjectives.
		/// </summary>
		private void pbFirst_Click(object sender, System.EventArgs e)
		{
			GridManager.FirstButtonHandler(uwgObjectives);
		}

		private void pbPrevious_Click(object sender, System.EventArgs e)
		{
			GridManager.PreviousButtonHandler(uwgObjectives);
		}

		private void pbNext_Click(object sender, System.EventArgs e)
		{
			GridManager.NextButtonHandler(uwgObjectives);
		}

		private void pbLast_Click(object sender, System.EventArgs e)
		{
			GridManager.LastButtonHandler(uwgObjectives);
		}
		#endregion

		/// <summary>
		/// Shows a warning owned by this control; it changes no state, so the caller decides what
		/// happens next.
		/// </summary>
		public void ObjectivesSaveReminderMsg()
		{
			string msg = "Changes have been made on the Strategic Objectives screen. Please save or cancel your changes " 
				+ "before closing the project form.";

			MessageBox.Show(this, msg, "Data Changed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.uwgObjectives = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.lblInstructions = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.uwgObjectives)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDelete
			// 
			this.btnDelete.Enabled = false;
			this.btnDelete.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDelete.Location = new System.Drawing.Point(99, 321);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(64, 23);
			this.btnDelete.TabIndex = 23;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSave
			// 
			this.btnSave.Enabled = false;
			this.btnSave.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSave.Location = new System.Drawing.Point(183, 321);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(64, 23);
			this.btnSave.TabIndex = 24;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Enabled = false;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.Location = new System.Drawing.Point(267, 321);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 25;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAdd.Location = new System.Drawing.Point(15, 321);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 23);
			this.btnAdd.TabIndex = 22;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// uwgObjectives
			// 
			this.uwgObjectives.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uwgObjectives.Location = new System.Drawing.Point(13, 17);
			this.uwgObjectives.Name = "uwgObjectives";
			this.uwgObjectives.Size = new System.Drawing.Size(911, 282);
			this.uwgObjectives.TabIndex = 28;
			this.uwgObjectives.Text = "Strategic Plan Objectives";
			this.uwgObjectives.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgObjectives_InitializeLayout);
			this.uwgObjectives.CellListSelect += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgObjectives_CellListSelect);
			this.uwgObjectives.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgObjectives_AfterCellUpdate);
			this.uwgObjectives.AfterRowActivate += new System.EventHandler(this.uwgObjectives_AfterRowActivate);
			// 
			// lblInstructions
			// 
			this.lblInstructions.Font = new System.Drawing.Font("Arial", 7.75F);
			this.lblInstructions.ForeColor = System.Drawing.Color.Green;
			this.lblInstructions.Location = new System.Drawing.Point(17, 302);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(512, 16);
			this.lblInstructions.TabIndex = 34;
			this.lblInstructions.Text = "Use Tab to navigate between cells within a row";
			this.lblInstructions.Click += new System.EventHandler(this.lblInstructions_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRefresh.Location = new System.Drawing.Point(351, 321);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(64, 23);
			this.btnRefresh.TabIndex = 35;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// StrategicObjectives
			// 
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.uwgObjectives);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Name = "StrategicObjectives";
			this.Size = new System.Drawing.Size(943, 464);
			((System.ComponentModel.ISupportInitialize)(this.uwgObjectives)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void lblInstructions_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			// OK saves. Cancel, or an unchanged grid, discards pending edits, reloads and re-enables
			// the menus.
			if ((this.blnGridDirty) && (DialogResult.OK
				== MessageBox.Show("Save changes first?",
				"Data changed warning.", MessageBoxButtons.OKCancel)))
			{
				// SaveGrid may stop on invalid data, which leaves the grid dirty and the menus
				// disabled.
				SaveGrid();
			}
			else
			{
				this.blnGridDirty = false;
				this.LoadGrid();
				this.SetButtons();

				Form1 frm = (Form1)(this.ParentForm.MdiParent);
				frm.EnableMenusAll();
			}
		}

	}

}
