/*
 * Edits two linked lists held in the database through RALTEZA.Data.ProjectData: a master grid of
 * MultiSelect controls, where only the label name can be edited, and a detail grid of code and
 * display-name entries for the active master row. On load, and again whenever a master row is
 * activated, the detail grid is refetched using that row's MultiSelectId. Each grid tracks edits
 * per row in a DirtyFlag cell, where "1" means edited, "2" marked for delete and "3" added. Each
 * grid also has a dirty field, and these fields drive SetButtons, the Cancel prompts and the
 * GridDirty property. Save validates all rows of its grid, sends each flagged row to the matching
 * ProjectData call and then reloads the grid from the database. Cancel reloads without saving, and
 * Delete marks a row and saves straight away.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinGrid;
using System.Data.OleDb;
using System.ComponentModel;
using System.Data.SqlTypes;

namespace RALTEZA
{
    public class DynamicMultiSelects : Form
    {
        /// <summary>
        /// Master dataset from GetDMSMaster. Its first table is the master grid's data source and
        /// is replaced on every reload, along with any edits made in the grid since the last load.
        /// </summary>
        private System.Data.DataSet dsDMSMaster = null;
        private System.Data.DataSet dsDMSDetails = null;
        /// <summary>
        /// Detail dataset for the active master row. LoadGridDMSDetails refetches it, and its first
        /// table feeds the detail grid.
        /// </summary>
        private System.Data.DataSet dsMasterDetails = null;

        /// <summary>
        /// Set true by any master edit, add or delete mark. It is cleared after SaveDMSMaster has
        /// run its writes or after Cancel reloads the master grid. SetButtons, GridDirty, btnCancel
        /// and btnDelete read it.
        /// </summary>
        private bool blnGridDirty;
        /// <summary>
        /// Same role for the detail grid. It is cleared by SaveDMSDetails once its writes have run,
        /// or by the detail Cancel.
        /// </summary>
        private bool blnGridDetDirty;

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgDMSMaster;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDeleteDet;
        private System.Windows.Forms.Button btnSaveDet;
        private System.Windows.Forms.Button btnCancelDet;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgDetails;
        private System.Windows.Forms.Button btnAddDet;

        public DynamicMultiSelects()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            this.Text = "Manage Dynamic MultiSelects";
        }

        /// <summary>
        /// Order matters here: the detail load reads the master grid's active row, so the master
        /// grid must be bound first.
        /// </summary>
        private void DynamicMultiSelects_Load(object sender, EventArgs e)
        {
            this.LoadGridDMSMaster();
            this.LoadGridDMSDetails();
        }

        /// <summary>
        /// True when either grid holds unsaved changes. False only when both flags are clear.
        /// </summary>
        public bool GridDirty
        {
            get
            {
                if (blnGridDirty == true | blnGridDetDirty == true)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Fetches all master rows and rebinds the grid. This replaces any rows added, edited or
        /// hidden since the last load.
        /// </summary>
        private void LoadGridDMSMaster()
        {
            dsDMSMaster = RALTEZA.Data.ProjectData.GetDMSMaster();

            this.uwgDMSMaster.DataSource = dsDMSMaster.Tables[0];
            this.uwgDMSMaster.DataBind();
        }

        /// <summary>
        /// Fetches the entries for the active master row. The id stays 0 when there are no master
        /// rows, no active row, or a MultiSelectId that does not convert, such as DBNull. In those
        /// cases GetDMSDetail(0) is called instead.
        /// </summary>
        private void LoadGridDMSDetails()
        {
            //get child dms details
            int intMasterId = 0;
            if (this.uwgDMSMaster.Rows.Count > 0)
            {
                UltraGridRow ugrDMSMaster = uwgDMSMaster.ActiveRow;
                // A null ActiveRow throws inside the try, so that case also ends in the catch with
                // id 0.
                try
                {
                    intMasterId = Convert.ToInt32(ugrDMSMaster.Cells["MultiSelectId"].Value);
                }
                catch
                {
                    intMasterId = 0;
                }
            }
            // The dataset is replaced, so detail rows that were added or marked but not saved
            // disappear from the grid.
            dsMasterDetails = RALTEZA.Data.ProjectData.GetDMSDetail(intMasterId);

            this.uwgDetails.DataSource = dsMasterDetails.Tables[0];
            this.uwgDetails.DataBind();
        }

        /// <summary>
        /// Formats the master columns by position, so the query's column order must match. Columns
        /// 0 and 1 are hidden. Columns 2 (Control) and 3 (Location) are read-only with the
        /// non-editable colours. Column 4 (Label Name) is the editable column.
        /// </summary>
        private void uwgDMSMaster_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns[0].Hidden = true;
            e.Layout.Bands[0].Columns[1].Hidden = true;
            e.Layout.Bands[0].Columns[2].Width = 200;
            e.Layout.Bands[0].Columns[2].Header.Caption = "Control";
            e.Layout.Bands[0].Columns[2].CellActivation = Activation.Disabled;
            e.Layout.Bands[0].Columns[2].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[2].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[2].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[2].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[3].Width = 250;
            e.Layout.Bands[0].Columns[3].Header.Caption = "Location";
            e.Layout.Bands[0].Columns[3].CellActivation = Activation.Disabled;
            e.Layout.Bands[0].Columns[3].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[3].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[3].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[3].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[4].Width = 250;
            e.Layout.Bands[0].Columns[4].Header.Caption = "Label Name";
            e.Layout.Bands[0].Columns[4].CellActivation = Activation.AllowEdit;
        }

        /// <summary>
        /// Fires when a value is picked from a cell's dropdown list. Only a row whose flag is "0"
        /// moves to "1". Rows marked added ("3") or deleted ("2") keep their flag, which the save
        /// uses to decide how to treat them.
        /// </summary>
        private void uwgDMSMaster_CellListSelect(object sender, CellEventArgs e)
        {
            //set master dirty flag
            if (this.uwgDMSMaster.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
                this.uwgDMSMaster.ActiveRow.Cells["DirtyFlag"].Value = "1";

            blnGridDirty = true;
        }

        /// <summary>
        /// Runs after any committed cell edit. It uses the same flag rule as the list-select
        /// handler, then SetButtons refreshes the buttons.
        /// </summary>
        private void uwgDMSMaster_AfterCellUpdate(object sender, CellEventArgs e)
        {
            //set selected row dirty flag
            if (this.uwgDMSMaster.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
                this.uwgDMSMaster.ActiveRow.Cells["DirtyFlag"].Value = "1";

            blnGridDirty = true;
            this.SetButtons();
        }

        /// <summary>
        /// Each change of master row refetches the detail grid for the new row's MultiSelectId.
        /// </summary>
        private void uwgDMSMaster_AfterRowActivate(object sender, System.EventArgs e)
        {
            SetButtons();
            LoadGridDMSDetails();
        }

        /// <summary>
        /// Tab from column 4 (Label Name) of the last row is swallowed, and focus moves to Save so
        /// tabbing off the end leaves the grid. The check reads ActiveRow and ActiveCell, so both
        /// must be set when Tab is pressed.
        /// </summary>
        private void uwgDMSMaster_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && this.uwgDMSMaster.ActiveRow.Index == this.uwgDMSMaster.Rows.Count - 1 && this.uwgDMSMaster.ActiveCell.Column.Index == 4)
            {
                e.SuppressKeyPress = true;
                //set focus away from grid
                this.btnSave.Focus();
            }
        }

        /// <summary>
        /// Detail counterpart of the master list-select handler. A "0" row becomes "1" and the
        /// detail dirty field is set. Rows flagged "2" and "3" keep their flags, so the detail save
        /// still deletes or inserts them.
        /// </summary>
        private void uwgDetails_CellListSelect(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            //set master dirty flag
            if (this.uwgDetails.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
                this.uwgDetails.ActiveRow.Cells["DirtyFlag"].Value = "1";

            blnGridDetDirty = true;
        }

        /// <summary>
        /// After a committed detail edit, marks the row as edited under the same rule and refreshes
        /// the buttons.
        /// </summary>
        private void uwgDetails_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            //set selected row dirty flag
            if (this.uwgDetails.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
                this.uwgDetails.ActiveRow.Cells["DirtyFlag"].Value = "1";

            blnGridDetDirty = true;
            this.SetButtons();
        }

        /// <summary>
        /// Only refreshes the buttons, so detail Delete follows whether a detail row is active.
        /// </summary>
        private void uwgDetails_AfterRowActivate(object sender, System.EventArgs e)
        {
            SetButtons();
        }

        /// <summary>
        /// Column 2 (Code) gets no column-level activation; InitializeRow sets its editability row
        /// by row. Column 3 (Display Name) is editable on every row.
        /// </summary>
        private void uwgDetails_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns[0].Hidden = true;
            e.Layout.Bands[0].Columns[1].Hidden = true;
            e.Layout.Bands[0].Columns[2].Width = 100;
            e.Layout.Bands[0].Columns[2].Header.Caption = "Code";
            e.Layout.Bands[0].Columns[3].Width = 200;
            e.Layout.Bands[0].Columns[3].Header.Caption = "Display Name";
            e.Layout.Bands[0].Columns[3].CellActivation = Activation.AllowEdit;
        }

        /// <summary>
        /// Lets each Code cell's own Activation override the row and column settings. Only the add
        /// row gets an editable Code. Stored entries show it disabled, and their Code is the value
        /// passed to DetailDMSUpdate and DetailDMSDelete.
        /// </summary>
        private void uwgDetails_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            int Row = e.Row.Index;
            this.uwgDetails.Rows[Row].Cells[2].IgnoreRowColActivation = true;
            if (e.Row.IsAddRow)
            {
                this.uwgDetails.Rows[Row].Cells[2].Activation = Activation.AllowEdit;
                this.uwgDetails.Rows[Row].Cells[2].Appearance.BackColor = GlobalSettings.EditableBackColor;
                this.uwgDetails.Rows[Row].Cells[2].Appearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            }
            else
            {
                this.uwgDetails.Rows[Row].Cells[2].Activation = Activation.Disabled;
                this.uwgDetails.Rows[Row].Cells[2].Appearance.BackColor = GlobalSettings.nonEditableBackColor;
                this.uwgDetails.Rows[Row].Cells[2].Appearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
                this.uwgDetails.Rows[Row].Cells[2].Appearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            }
        }

        private void uwgDetails_MouseDown(object sender, MouseEventArgs e)
        {
            int RowCount = this.uwgDetails.Rows.Count;
        }

        /// <summary>
        /// Same Tab handling as the master grid, here for column index 5 of the last detail row.
        /// Focus moves to the detail Add button.
        /// </summary>
        private void uwgDetails_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && this.uwgDetails.ActiveRow.Index == this.uwgDetails.Rows.Count - 1 && this.uwgDetails.ActiveCell.Column.Index == 5)
            {
                e.SuppressKeyPress = true;
                //set focus away from grid
                this.btnAddDet.Focus();
            }
        }

        /// <summary>
        /// Each of the three branches enables the same nine controls, so the button state changes
        /// only through the two null checks below. Delete, Save and Cancel start disabled in the
        /// designer, and a call here is what enables them. btnAdd is not touched and keeps its
        /// designer visibility.
        /// </summary>
        private void SetButtons()
        {
            if (blnGridDirty == false & blnGridDetDirty == false)
            {
                uwgDMSMaster.Enabled = true;
                btnDelete.Enabled = true;
                btnCancel.Enabled = true;
                btnSave.Enabled = true;

                uwgDetails.Enabled = true;
                btnAddDet.Enabled = true;
                btnDeleteDet.Enabled = true;
                btnCancelDet.Enabled = true;
                btnSaveDet.Enabled = true;
            }
            else if (blnGridDirty == true)
            {
                uwgDMSMaster.Enabled = true;
                btnDelete.Enabled = true;
                btnCancel.Enabled = true;
                btnSave.Enabled = true;
                btnCancel.Enabled = true;
                btnSave.Enabled = true;

                uwgDetails.Enabled = true;
                btnAddDet.Enabled = true;
                btnDeleteDet.Enabled = true;
                btnCancelDet.Enabled = true;
                btnSaveDet.Enabled = true;
            }
            else if (blnGridDetDirty == true)
            {
                uwgDMSMaster.Enabled = true;
                btnDelete.Enabled = true;
                btnCancel.Enabled = true;
                btnSave.Enabled = true;

                uwgDetails.Enabled = true;
                btnAddDet.Enabled = true;
                btnDeleteDet.Enabled = true;
                btnCancelDet.Enabled = true;
                btnSaveDet.Enabled = true;
            }

            // With no active master row, master Delete is disabled while detail Add stays enabled.
            // AddDMSDetailRow then reports the missing row itself.
            if (this.uwgDMSMaster.ActiveRow == null)
            {
                btnDelete.Enabled = false;
                btnAddDet.Enabled = true;
            }

            if (this.uwgDetails.ActiveRow == null)
            {
                btnDeleteDet.Enabled = false;
            }
        }

        /// <summary>
        /// Acts only when the master grid is dirty and the user confirms. The reload drops edits,
        /// added rows and hidden delete marks alike. The detail grid is not reloaded.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (blnGridDirty == true)
            {
                System.Windows.Forms.DialogResult result = MessageBox.Show("Data has changed - Do you want to cancel changes?", "Cancel Changes", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    this.LoadGridDMSMaster();
                    blnGridDirty = false;
                    SetButtons();
                }
            }
        }

        /// <summary>
        /// Appends a blank row to the master band and flags it "3". Save and Delete then treat it
        /// as a row not yet in the database.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            UltraGridRow ugrNew = this.uwgDMSMaster.DisplayLayout.Bands[0].AddNew();
            //set row dirty flag 
            ugrNew.Cells["DirtyFlag"].Value = "3";

            blnGridDirty = true;
            SetButtons();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Save reselects the active row by its index; with no active row, none is reselected.
            int rowNum = this.uwgDMSMaster.ActiveRow == null ? 0 : Convert.ToInt32(this.uwgDMSMaster.ActiveRow.Index);
            // Example: if row index 4 is active, Rows[4] is activated after the reload. Index 0,
            // the first row, passes the same 0 as no row, so nothing is reselected.
            SaveDMSMaster(rowNum);
        }

        /// <summary>
        /// Makes two passes over all rows, hidden ones included. The first requires a Label Name on
        /// every row. The second writes each flagged row. A failed check shows one message for the
        /// first bad row (the third row reports "row 3"), writes nothing and leaves the dirty field
        /// set.
        /// </summary>
        private void SaveDMSMaster(int rowNum)
        {
            bool blnValid = true;
            int intDisplayRow;
            string strResult;

            for (int i = 0; i < this.uwgDMSMaster.Rows.Count; i++)
            {
                intDisplayRow = i + 1;
                if (this.uwgDMSMaster.Rows[i].Cells["LabelName"].Value.ToString() == "")
                {
                    MessageBox.Show("Please select a valid 'Label Name' for row " + intDisplayRow.ToString(), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    blnValid = false;
                    break;
                }
            }

            if (blnValid == true)
            {

                for (int i = 0; i < this.uwgDMSMaster.Rows.Count; i++)
                {
                    // Rows flagged "0", or with any other unmatched value, are not written. A
                    // failing update or delete shows a message and the loop goes on to the next
                    // row.
                    switch (this.uwgDMSMaster.Rows[i].Cells["DirtyFlag"].Value.ToString())
                    {
                        case "3":
                            //addnew row, do nothing
                            break;

                        case "1":
                            // ProjectData reports success with the string "success"; any other
                            // result counts as a failure.
                            strResult = RALTEZA.Data.ProjectData.MasterDMSUpdate(Convert.ToInt32(this.uwgDMSMaster.Rows[i].Cells["MultiSelectId"].Value),
                                Convert.ToString(this.uwgDMSMaster.Rows[i].Cells["LabelName"].Value));
                            if (strResult != "success")
                                MessageBox.Show("Update failed in row " + Convert.ToString(i + 1), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;

                        case "2":
                            // Deletion passes the row's TableName cell along with its
                            // MultiSelectId.
                            strResult = RALTEZA.Data.ProjectData.MasterDMSDelete(Convert.ToInt32(this.uwgDMSMaster.Rows[i].Cells["MultiSelectId"].Value), this.uwgDMSMaster.Rows[i].Cells["TableName"].Value.ToString());
                            if (strResult != "success")
                                MessageBox.Show("Delete failed in row " + Convert.ToString(i + 1), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            RALTEZA.Data.DbConnection dbCon = RALTEZA.Data.DbConnection.GetDbConnection();
                            string test = dbCon.DbConnectionString;
                            break;
                    }
                }
                // Cleared and reloaded even when some writes failed, so the grid then shows
                // whatever the database holds.
                blnGridDirty = false;
                this.LoadGridDMSMaster();

                //refocus on selected row after save is complete
                if (rowNum != 0)
                {
                    // An index past the new row count throws, for example after a row was deleted.
                    // The catch leaves the active row as the reload set it.
                    try { this.uwgDMSMaster.ActiveRow = this.uwgDMSMaster.Rows[rowNum]; }
                    catch
                    {
                        //cannot set row to row# ({0})  - row doesn't exist
                    }
                }

                // Refreshes the buttons after the reload, so Delete reflects whether a row is
                // active now.
                SetButtons();
            }
        }

        /// <summary>
        /// Needs an active master row. A confirmed delete is written at once through SaveDMSMaster
        /// instead of waiting for Save.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            UltraGridRow ugrModRow = this.uwgDMSMaster.ActiveRow;
            if (ugrModRow != null)
            {
                DialogResult result = MessageBox.Show("Do you want to delete this MultiSelect Control with related MultiSelect entries, and save all other pending changes? \n" +
                    "If you decide to proceed, all the selected MultiSelect codes will be deleted from the Projects that are using them. ", "Delete Row", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // A row already stored, edited or not, is hidden and flagged "2" so the save
                    // can delete it from the database. An added row ("3") is removed from the
                    // grid directly.
                    if (ugrModRow.Cells["DirtyFlag"].Value.ToString() != "3")
                    {
                        ugrModRow.Hidden = true;
                        ugrModRow.Cells["DirtyFlag"].Value = "2";
                        blnGridDirty = true;
                    }
                    else
                    {
                        ugrModRow.Delete(false);
                    }
                    // Passing 0 means no row is re-selected after the save. The save also writes
                    // every other pending master change, as the prompt warns. A save that fails
                    // its check leaves the grid dirty, and its pending changes stay on the grid.
                    SaveDMSMaster(0);
                    // The dirty field is clear here only when the save passed its check. Both
                    // grids are then refetched, so the detail grid follows whichever master row is
                    // active after the reload.
                    if (blnGridDirty == false)
                    {
                        this.LoadGridDMSMaster();
                        this.LoadGridDMSDetails();
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a single row to delete.");
            }
        }

        private void btnAddDet_Click(object sender, EventArgs e)
        {
            AddDMSDetailRow();
        }

        /// <summary>
        /// Needs an active master row whose MultiSelectId converts to int. A null row or DBNull id
        /// throws inside the try and shows the message instead. Example: with MultiSelectId 7
        /// active, the new detail row gets Id 7 and flag "3", and SaveDMSDetails later passes 7 to
        /// DetailDMSInsert.
        /// </summary>
        private void AddDMSDetailRow()
        {
            UltraGridRow ugrRow = this.uwgDMSMaster.ActiveRow;
            int intDMSId = 0;
            bool blnValid = true;
            try
            {
                intDMSId = Convert.ToInt32(ugrRow.Cells["MultiSelectId"].Value);
            }
            catch
            {
                blnValid = false;
                MessageBox.Show("Please select a valid MultiSelect control row before adding entries into it.", "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (blnValid == true)
            {
                UltraGridRow ugrNew = this.uwgDetails.DisplayLayout.Bands[0].AddNew();
                ugrNew.Cells["Id"].Value = intDMSId;
                //set row dirty flag 
                ugrNew.Cells["DirtyFlag"].Value = "3";

                blnGridDetDirty = true;
                SetButtons();
            }
        }
        /// <summary>
        /// Needs an active detail row. Unlike the master grid, a marked row is not hidden. The save
        /// runs right after marking, and the detail grid is then refetched whether or not the save
        /// completed.
        /// </summary>
        private void btnDeleteDet_Click(object sender, EventArgs e)
        {
            UltraGridRow ugrRow = this.uwgDetails.ActiveRow;
            if (ugrRow != null)
            {
                DialogResult result = MessageBox.Show("Do you want to delete this MultiSelect entry, and save all other pending changes? \n" +
                    "If you decide to proceed, the selected MultiSelect codes will be deleted from the Project that is using it.", "Delete Row", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // As with the master grid, a stored row, edited or not, is flagged "2" for the
                    // save; an added row is removed locally.
                    if (ugrRow.Cells["DirtyFlag"].Value.ToString() != "3")
                    {
                        ugrRow.Cells["DirtyFlag"].Value = "2";
                        blnGridDetDirty = true;
                    }
                    else
                    {
                        ugrRow.Delete(false);
                    }
                    SaveDMSDetails(0);
                    LoadGridDMSDetails();
                }
            }
            else
            {
                MessageBox.Show("Please select a single row to delete.");
            }
        }
        /// <summary>
        /// Acts only when the detail grid is dirty and the user confirms, then refetches the
        /// entries for the active master row. The colour reset below reads the master ActiveRow, so
        /// a master row must be active.
        /// </summary>
        private void btnCancelDet_Click(object sender, EventArgs e)
        {
            if (blnGridDetDirty == true)
            {
                System.Windows.Forms.DialogResult result = MessageBox.Show("Data has changed - Do you want to cancel changes?", "Cancel Changes", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    this.LoadGridDMSDetails();
                    blnGridDetDirty = false;
                    SetButtons();

                    // reset the disabled appearance of the selected row
                    uwgDMSMaster.ActiveRow.Appearance.BackColorDisabled = System.Drawing.Color.Empty;
                    uwgDMSMaster.ActiveRow.Appearance.ForeColorDisabled = System.Drawing.Color.Empty;
                }
            }
        }

        private void btnSaveDet_Click(object sender, EventArgs e)
        {
            // Same index rule as the master Save: 0 means no row is reselected, and that includes
            // the first row.
            int rowNum = this.uwgDetails.ActiveRow == null ? 0 : Convert.ToInt32(this.uwgDetails.ActiveRow.Index);
            SaveDMSDetails(rowNum);
        }

        /// <summary>
        /// Validates every row not flagged "2" before writing any, checking Id, then Code, then
        /// Display Name. The first gap shows a 1-based row message and returns, with nothing
        /// written and the dirty field still set.
        /// </summary>
        private void SaveDMSDetails(int rowNum)
        {
            int intDisplayRow;
            int intResult = 0;
            string strResult = "success";

            for (int i = 0; i < this.uwgDetails.Rows.Count; i++)
            {
                intDisplayRow = i + 1;

                // skip validation on rows to be deleted
                if (this.uwgDetails.Rows[i].Cells["DirtyFlag"].Value.ToString() != "2")
                {
                    if (this.uwgDetails.Rows[i].Cells["Id"].Value.ToString() == "")
                    {
                        MessageBox.Show("Please select a valid MultiSelect's entry for row " + intDisplayRow.ToString(), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else if (this.uwgDetails.Rows[i].Cells["Code"].Value.ToString() == string.Empty)
                    {
                        MessageBox.Show("'Code' is required in row " + intDisplayRow.ToString(), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else if (this.uwgDetails.Rows[i].Cells["DisplayName"].Value.ToString() == string.Empty)
                    {
                        MessageBox.Show("'Display Name' is required in row " + intDisplayRow.ToString(), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            for (int i = 0; i < this.uwgDetails.Rows.Count; i++)
            {
                // Flags "1", "2" and "3" map to update, delete and insert; other values are not
                // written. Failed updates and inserts show a message, and the loop continues.
                switch (this.uwgDetails.Rows[i].Cells["DirtyFlag"].Value.ToString())
                {
                    case "1":
                        strResult = RALTEZA.Data.ProjectData.DetailDMSUpdate(Convert.ToInt32(this.uwgDetails.Rows[i].Cells["Id"].Value),
                                Convert.ToString(this.uwgDetails.Rows[i].Cells["Code"].Value), Convert.ToString(this.uwgDetails.Rows[i].Cells["DisplayName"].Value));
                        if (strResult != "success")
                            MessageBox.Show("Update failed in row " + Convert.ToString(i + 1), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;

                    case "2":
                        // A delete-marked row with an empty Id is skipped. Deletion also passes
                        // the active master row's TableName, so a master row must be active here.
                        if (this.uwgDetails.Rows[i].Cells["Id"].Value.ToString() != "")
                        {
                            strResult = RALTEZA.Data.ProjectData.DetailDMSDelete(Convert.ToInt32(this.uwgDetails.Rows[i].Cells["Id"].Value),
                                Convert.ToString(this.uwgDetails.Rows[i].Cells["Code"].Value), this.uwgDMSMaster.ActiveRow.Cells["TableName"].Value.ToString());
                            // A failed delete returns at once. Later rows stay unwritten, the
                            // dirty field stays set and the grid is not refetched here.
                            if (strResult != "success")
                            {
                                MessageBox.Show("Delete failed in row " + Convert.ToString(i + 1) + " for MultiSelect entry " + Convert.ToString(this.uwgDetails.Rows[i].Cells["DisplayName"].Value), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return; //quit if errors instead of display for each row when many
                            }
                        }
                        break;

                    case "3":
                        intResult = RALTEZA.Data.ProjectData.DetailDMSInsert(Convert.ToInt32(this.uwgDetails.Rows[i].Cells["Id"].Value),
                                Convert.ToString(this.uwgDetails.Rows[i].Cells["Code"].Value), Convert.ToString(this.uwgDetails.Rows[i].Cells["DisplayName"].Value));
                        // DetailDMSInsert returns an int, and -1 is the only value treated as a
                        // failure.
                        if (intResult == -1)
                            MessageBox.Show("Insert failed in row " + Convert.ToString(i + 1), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }

            // Reached only if no delete failed. The field clears even when updates or inserts
            // failed, and the refetch shows what the database holds.
            blnGridDetDirty = false;
            this.LoadGridDMSDetails();

            //refocus on selected row after save is complete
            if (rowNum != 0)
            {
                // An index out of range after the refetch throws, and the catch ignores it.
                try { this.uwgDetails.ActiveRow = this.uwgDetails.Rows[rowNum]; }
                catch
                {
                    //cannot set row to row# ({0})  - row doesn't exist
                }
            }

            SetButtons();

            // reset the disbled appearance of the selected row
            uwgDMSMaster.ActiveRow.Appearance.BackColorDisabled = System.Drawing.Color.Empty;
            uwgDMSMaster.ActiveRow.Appearance.ForeColorDisabled = System.Drawing.Color.Empty;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer container; the base class then disposes
            // the form itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.uwgDMSMaster = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDeleteDet = new System.Windows.Forms.Button();
            this.btnSaveDet = new System.Windows.Forms.Button();
            this.btnCancelDet = new System.Windows.Forms.Button();
            this.uwgDetails = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnAddDet = new System.Windows.Forms.Button();

            ((System.ComponentModel.ISupportInitialize)(this.uwgDMSMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // uwgDMSMaster
            // 
            this.uwgDMSMaster.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgDMSMaster.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgDMSMaster.Location = new System.Drawing.Point(72, 12);
            this.uwgDMSMaster.Name = "uwgDMSMaster";
            this.uwgDMSMaster.Size = new System.Drawing.Size(725, 175);
            this.uwgDMSMaster.TabIndex = 0;
            this.uwgDMSMaster.Text = "MULTISELECT CONTROLS";
            this.uwgDMSMaster.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgDMSMaster_AfterCellUpdate);
            this.uwgDMSMaster.CellListSelect += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgDMSMaster_CellListSelect);
            this.uwgDMSMaster.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgDMSMaster_InitializeLayout);
            this.uwgDMSMaster.AfterRowActivate += new System.EventHandler(this.uwgDMSMaster_AfterRowActivate);
            this.uwgDMSMaster.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uwgDMSMaster_KeyDown);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(82, 193);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(64, 24);
            this.btnAdd.TabIndex = 29;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnAdd.Visible = false;
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(252, 193);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(64, 24);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(167, 193);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(64, 24);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(337, 193);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnCancel.Size = new System.Drawing.Size(64, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDeleteDet
            // 
            this.btnDeleteDet.Location = new System.Drawing.Point(252, 508);
            this.btnDeleteDet.Name = "btnDeleteDet";
            this.btnDeleteDet.Size = new System.Drawing.Size(64, 24);
            this.btnDeleteDet.TabIndex = 8;
            this.btnDeleteDet.Text = "Delete";
            this.btnDeleteDet.Click += new System.EventHandler(this.btnDeleteDet_Click);
            // 
            // btnSaveDet
            // 
            this.btnSaveDet.Enabled = false;
            this.btnSaveDet.Location = new System.Drawing.Point(167, 508);
            this.btnSaveDet.Name = "btnSaveDet";
            this.btnSaveDet.Size = new System.Drawing.Size(64, 24);
            this.btnSaveDet.TabIndex = 7;
            this.btnSaveDet.Text = "Save";
            this.btnSaveDet.Click += new System.EventHandler(this.btnSaveDet_Click);
            // 
            // btnCancelDet
            // 
            this.btnCancelDet.Enabled = false;
            this.btnCancelDet.Location = new System.Drawing.Point(337, 508);
            this.btnCancelDet.Name = "btnCancelDet";
            this.btnCancelDet.Size = new System.Drawing.Size(64, 24);
            this.btnCancelDet.TabIndex = 9;
            this.btnCancelDet.Text = "Cancel";
            this.btnCancelDet.Click += new System.EventHandler(this.btnCancelDet_Click);
            // 
            // uwgDetails
            // 
            this.uwgDetails.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgDetails.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgDetails.Location = new System.Drawing.Point(72, 238);
            this.uwgDetails.Name = "uwgDetails";
            this.uwgDetails.Size = new System.Drawing.Size(725, 264);
            this.uwgDetails.TabIndex = 4;
            this.uwgDetails.Text = "MULTISELECT ENTRIES";
            this.uwgDetails.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgDetails_AfterCellUpdate);
            this.uwgDetails.CellListSelect += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgDetails_CellListSelect);
            this.uwgDetails.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgDetails_InitializeLayout);
            this.uwgDetails.AfterRowActivate += new System.EventHandler(this.uwgDetails_AfterRowActivate);
            this.uwgDetails.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uwgDetails_MouseDown);
            this.uwgDetails.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.uwgDetails_InitializeRow);
            this.uwgDetails.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uwgDetails_KeyDown);
            // 
            // btnAddDet
            // 
            this.btnAddDet.Location = new System.Drawing.Point(82, 508);
            this.btnAddDet.Name = "btnAddDet";
            this.btnAddDet.Size = new System.Drawing.Size(64, 24);
            this.btnAddDet.TabIndex = 5;
            this.btnAddDet.Text = "Add";
            this.btnAddDet.Click += new System.EventHandler(this.btnAddDet_Click);
            // 
            // DynamicMultiSelects
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(853, 541);
            this.Controls.Add(this.btnAddDet);
            this.Controls.Add(this.btnDeleteDet);
            this.Controls.Add(this.btnSaveDet);
            this.Controls.Add(this.btnCancelDet);
            this.Controls.Add(this.uwgDetails);
            this.Controls.Add(this.uwgDMSMaster);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Name = "DynamicMultiSelects";
            this.Text = "Dynamic MultiSelects";
            this.Load += new System.EventHandler(this.DynamicMultiSelects_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uwgDMSMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgDetails)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
