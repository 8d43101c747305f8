/*
 * Shows the completed-contract log in an Infragistics grid and lets users with an editing role
 * change a contract's status, manager, flag and notes. The constructor fills two grid value lists
 * from status and staff data, loads rows through LoadCompleteContractGridAll, then applies role
 * rules in SetSecurity. Every later load goes through LoadData, which rebinds the grid, lets
 * InitializeLayout redo the column setup and reapplies SetSecurity. Edits mark the active row's
 * DirtyFlag cell and set blnDataChange, and SaveCompletedContract writes only rows marked "1"
 * before reloading. Navigation buttons hand the selected contract to the MDI parent, which must be
 * a Form1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

// Data Access & Infragistics namespace
using Infragistics.Win.UltraWinGrid;

// Window form to view/edit the closed contract log


namespace RALTEZA.Contract
{
    public class CompleteContractLog : Form
    {
        /// <summary>
        /// Starts true and is cleared only in SetSecurity, for the contracts manager, contracts
        /// staff and accounting manager roles; while true, AfterCellUpdate, SaveCompletedContract
        /// and the closing prompt all return early.
        /// </summary>
        private bool blnViewOnly = true;
        /// <summary>
        /// Rows from GetContractStatus; column 0 of each row becomes a "Status" value-list item's
        /// stored value and column 1 its display text.
        /// </summary>
        private DataSet dsStatus;
        /// <summary>
        /// Rows from ProjectStaffList, read the same way to build the "Name" value list.
        /// </summary>
        private DataSet dsProjectManagerName;
        /// <summary>
        /// Set by AfterCellUpdate and cleared by both grid loaders; FormClosing offers to save only
        /// when it is true.
        /// </summary>
        private bool blnDataChange = false;
        private bool blnGridDirty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnViewContract;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgCompleteContractLog;
        private System.Windows.Forms.Button btnViewMonitoringDetails;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.Label lblFilterOn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnSeeAll;

        public CompleteContractLog()
        {
            // InitializeComponent must run first: it creates the grid and buttons used below and
            // sets StartPosition to Manual, which lets the top-left Location that follows take
            // effect.
            InitializeComponent();

            // set the menu form position to the top left corner
            this.Location = new Point(0, 0);

            // Set the grid header to wrap and activation to alllow one-click sorting
            this.uwgCompleteContractLog.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            // Single-column sorting lasts only until the first bind, because InitializeLayout then
            // sets HeaderClickAction to SortMulti.
            this.uwgCompleteContractLog.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;

            // Grid Header Text for grid column with Dropdown
            dsStatus = RALTEZA.Data.ContractData.GetContractStatus();
            // The value lists are built before the first load because InitializeLayout looks them
            // up by the keys "Status" and "Name" when it attaches them to columns 7 and 11.
            this.uwgCompleteContractLog.DisplayLayout.ValueLists.Add("Status");
            for (int intCtr = 0; intCtr < dsStatus.Tables[0].Rows.Count; intCtr++)
            {
                Infragistics.Win.ValueListItem v = new Infragistics.Win.ValueListItem();
                v.DataValue = dsStatus.Tables[0].Rows[intCtr].ItemArray.GetValue(0);
                // The cast needs a string in column 1; a DBNull there would make it throw an
                // InvalidCastException and stop construction.
                v.DisplayText = (string)dsStatus.Tables[0].Rows[intCtr].ItemArray.GetValue(1);
                this.uwgCompleteContractLog.DisplayLayout.ValueLists["Status"].ValueListItems.Add(v);
            }
            // Same pattern as the status list, feeding the manager dropdown in column 11.
            dsProjectManagerName = RALTEZA.Data.ProjectData.ProjectStaffList();
            this.uwgCompleteContractLog.DisplayLayout.ValueLists.Add("Name");
            for (int intCtr = 0; intCtr < dsProjectManagerName.Tables[0].Rows.Count; intCtr++)
            {
                Infragistics.Win.ValueListItem v = new Infragistics.Win.ValueListItem();
                v.DataValue = dsProjectManagerName.Tables[0].Rows[intCtr].ItemArray.GetValue(0);
                v.DisplayText = (string)dsProjectManagerName.Tables[0].Rows[intCtr].ItemArray.GetValue(1);
                this.uwgCompleteContractLog.DisplayLayout.ValueLists["Name"].ValueListItems.Add(v);
            }

            // The full loader is used here because LoadCompleteContractGrid does nothing until a
            // DataSource has been set.
            LoadCompleteContractGridAll();

            // LoadData has already called SetSecurity once; this call reads the same
            // GlobalSettings flags, so the outcome is the same.
            SetSecurity();
        }

        /// <summary>
        /// Editor roles are tested first, so a user who is also a project manager keeps full
        /// editing. Project managers stay view-only, with Save disabled and columns 7, 12 and 13
        /// (Status, Flag and Notes in InitializeLayout) disabled; every other user only loses Save.
        /// The column indexes must match the order of the loaded table.
        /// </summary>
        private void SetSecurity()
        {
            if (GlobalSettings.IsContractsManager || GlobalSettings.IsContractsStaff || GlobalSettings.IsAccountingManager)
            {
                blnViewOnly = false;
            }
            else if (GlobalSettings.IsProjectManager )
            {
                btnSave.Enabled = false;
                UltraGridBand ugb = uwgCompleteContractLog.DisplayLayout.Bands[0];
                ugb.Columns[7].CellActivation = Activation.Disabled;  // only data manage can edit
                ugb.Columns[12].CellActivation = Activation.Disabled; // only data manage can edit
                ugb.Columns[13].CellActivation = Activation.Disabled; // only data manage can edit
            }
            else
            {
                btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Reloads data without clearing grid filters, unlike LoadCompleteContractGridAll; the
        /// guard skips loading until the first bind has set a DataSource. It then sets the two
        /// navigation buttons from the row count and resets the change state, so Save stays off
        /// until the next cell edit.
        /// </summary>
        private void LoadCompleteContractGrid()
        {
            if(uwgCompleteContractLog.DataSource != null)   // if there is anything loaded
            {
              LoadData();
            }

            btnViewContract.Enabled = uwgCompleteContractLog.Rows.Count > 0;  // if there is anything loaded
            btnViewMonitoringDetails.Enabled = uwgCompleteContractLog.Rows.Count > 0;

            blnDataChange = false;
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Runs each time LoadData rebinds the grid. Columns are addressed by position in the
        /// loaded table: 0 and 14 are hidden, 7 and 11 are dropdowns showing display text from the
        /// "Status" and "Name" lists, 12 is a checkbox, 13 is free text, and the rest are disabled
        /// and painted with the non-editable colours.
        /// </summary>
        private void uwgCompleteContractLog_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {

            e.Layout.Bands[0].Columns[0].Hidden = true;    //  ContractId hiddent
            e.Layout.Bands[0].Columns[1].Width = 120;      //  Contract Nubmer visible
            e.Layout.Bands[0].Columns[1].Header.Caption = "Contract Number";
            e.Layout.Bands[0].Columns[1].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[1].TabStop = false;
            e.Layout.Bands[0].Columns[1].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[1].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[1].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[2].Width = 150;      //  Grantee/Contractor visible
            e.Layout.Bands[0].Columns[2].Header.Caption = "Grantee/Contractor";
            e.Layout.Bands[0].Columns[2].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[2].TabStop = false;
            e.Layout.Bands[0].Columns[2].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[2].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[2].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[3].Width = 80;      //  Project Name visible
            e.Layout.Bands[0].Columns[3].Header.Caption = "Project Name";
            e.Layout.Bands[0].Columns[3].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[3].TabStop = false;
            e.Layout.Bands[0].Columns[3].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[3].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[3].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[4].Width = 70;      //  Terminate Date visible
            e.Layout.Bands[0].Columns[4].Header.Caption = "Term Date";
            e.Layout.Bands[0].Columns[4].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[4].TabStop = false;
            e.Layout.Bands[0].Columns[4].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[4].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[4].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[5].Width = 100;      //  Monitoring Alert visible
            e.Layout.Bands[0].Columns[5].Header.Caption = "Monitoring Alert";
            e.Layout.Bands[0].Columns[5].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[5].TabStop = false;
            e.Layout.Bands[0].Columns[5].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[5].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[5].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[6].Width = 80;      //  Last Claim Sched Date hide
            e.Layout.Bands[0].Columns[6].Hidden = true;
            e.Layout.Bands[0].Columns[6].Header.Caption = "Last Claim Sched Date";
            e.Layout.Bands[0].Columns[6].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[6].TabStop = false;
            e.Layout.Bands[0].Columns[6].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[6].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[6].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[7].Width = 100;      //  Status editable
            e.Layout.Bands[0].Columns[7].Header.Caption = "Contract Status";
            e.Layout.Bands[0].Columns[7].CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
            e.Layout.Bands[0].Columns[7].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            e.Layout.Bands[0].Columns[7].ValueList = this.uwgCompleteContractLog.DisplayLayout.ValueLists["Status"];
            e.Layout.ValueLists["Status"].DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayText;
            e.Layout.Bands[0].Columns[8].Width = 100;      //  Project Type visible
            e.Layout.Bands[0].Columns[8].Header.Caption = "Project Type";
            e.Layout.Bands[0].Columns[8].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[8].TabStop = false;
            e.Layout.Bands[0].Columns[8].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[8].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[8].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[9].Width = 150;      //  Region visible
            e.Layout.Bands[0].Columns[9].Header.Caption = "Region";
            e.Layout.Bands[0].Columns[9].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[9].TabStop = false;
            e.Layout.Bands[0].Columns[9].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[9].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[9].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[10].Width = 150;      //  County visible
            e.Layout.Bands[0].Columns[10].Header.Caption = "County";
            e.Layout.Bands[0].Columns[10].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            e.Layout.Bands[0].Columns[10].TabStop = false;
            e.Layout.Bands[0].Columns[10].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[10].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[10].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            e.Layout.Bands[0].Columns[11].Width = 100;    //  PPM editable
            e.Layout.Bands[0].Columns[11].Header.Caption = "Project Contract Manager";
            e.Layout.Bands[0].Columns[11].CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
            e.Layout.Bands[0].Columns[11].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            e.Layout.Bands[0].Columns[11].ValueList = this.uwgCompleteContractLog.DisplayLayout.ValueLists["Name"];
            e.Layout.ValueLists["Name"].DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayText;
            e.Layout.Bands[0].Columns[12].Width = 100;  //  Project Flag editable
            e.Layout.Bands[0].Columns[12].Header.Caption = "Flag";
            e.Layout.Bands[0].Columns[12].CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
            e.Layout.Bands[0].Columns[12].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            e.Layout.Bands[0].Columns[13].Width = 100;  //  Project Notes editable
            e.Layout.Bands[0].Columns[13].Header.Caption = "Notes";
            e.Layout.Bands[0].Columns[13].CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
            e.Layout.Bands[0].Columns[14].Hidden = true;    // Lock Column Hiddent
            // The filter row lets users type a value into each column, matching by Contains by
            // default; these filters survive a plain reload and are cleared only by
            // LoadCompleteContractGridAll.
            e.Layout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            e.Layout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Row;
            e.Layout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            e.Layout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
            // This replaces the SortSingle set in the constructor, so from the first bind on,
            // header clicks use multi-column sorting.
            e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;

        }

        private void btnViewContract_Click(object sender, EventArgs e)
        {
            OpenContractDetail();
        }

        private void btnViewMonitoringDetails_Click(object sender, EventArgs e)
        {
            // Column 0 of the active row holds the contract id passed on; the cast requires this
            // form to be an MDI child of Form1, and with no MdiParent the call would throw.
            Infragistics.Win.UltraWinGrid.UltraGridRow activeRow = uwgCompleteContractLog.ActiveRow;
            if (activeRow != null)
            {
                int intContractId = Convert.ToInt32(uwgCompleteContractLog.ActiveRow.Cells[0].Value);
                Form1 frmMDI = (Form1)this.MdiParent;
                frmMDI.OpenMonitoring(intContractId);
            }
            else
            {
                MessageBox.Show("Please select a single row !!");
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveCompletedContract();
        }

        /// <summary>
        /// Walks every top-level grid row and sends only rows whose DirtyFlag cell reads "1" to
        /// CompleteContractUpdate, then rebinds. The status and manager cells show dropdown text,
        /// so each is turned back into its stored value through the column's value list; for
        /// example, if the "Status" list held an item with value 3 and text "Closed", a cell
        /// showing "Closed" would send 3.
        /// </summary>
        private void SaveCompletedContract()
        {
            // View-only users leave without any row being read, and the grid is not reloaded.
            if (blnViewOnly)
            {
                return;
            }

            int valueListIndex = 0;

            for (int i = 0; i < uwgCompleteContractLog.Rows.Count; i++)
            {
                if (uwgCompleteContractLog.Rows[i].Cells["DirtyFlag"].Value.ToString() == "1")
                {
                    string strStatus = uwgCompleteContractLog.Rows[i].Cells["StatusCode"].Text.ToString();
                    string strPpmId = uwgCompleteContractLog.Rows[i].Cells["ProjectManagerId"].Text.ToString();

                    // valueListIndex is passed by ref as the value list's index output and is not used
                    // afterwards.
                    int intRows = RALTEZA.Data.ContractData.CompleteContractUpdate(uwgCompleteContractLog.Rows[i].Cells[0].Value,
                        uwgCompleteContractLog.Rows[i].Cells["StatusCode"].ValueListResolved.GetValue(strStatus, ref valueListIndex),
                        uwgCompleteContractLog.Rows[i].Cells["ProjectManagerId"].ValueListResolved.GetValue(strPpmId, ref valueListIndex), uwgCompleteContractLog.Rows[i].Cells["isFlagged"].Value,
                        uwgCompleteContractLog.Rows[i].Cells["FlagNote"].Value);

                    // A -1 result only shows an error; the loop goes on, so
                    // ProjectProjectManagerInsert still runs for this row and later rows are still
                    // saved.
                    if (intRows == -1)
                    {
                        MessageBox.Show("Update failed ", "Database Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    RALTEZA.Data.ContractData.ProjectProjectManagerInsert(Convert.ToInt32(uwgCompleteContractLog.Rows[i].Cells[0].Value));

                    // The test uses the status cell's display text, so it matches only the exact
                    // caption "Closed". Each closed row prompts separately, and a Yes opens that
                    // contract through the MDI parent before the loop moves on.
                    if (uwgCompleteContractLog.Rows[i].Cells["StatusCode"].Text == "Closed")
                    {
                        DialogResult dr = MessageBox.Show("Do you want to complete the closing comments now for Contract Number (" + Convert.ToString(uwgCompleteContractLog.Rows[i].Cells["ContractNumber"].Value) +       ") ?",
                             "Warning", MessageBoxButtons.YesNo);

                        if (dr == DialogResult.Yes)
                        {
                            Form1 frmMDI = (Form1)this.MdiParent;
                            frmMDI.OpenContract(Convert.ToString(uwgCompleteContractLog.Rows[i].Cells["ContractNumber"].Value));
                        }
                    }
                }
            }

            // Rebinding replaces the edited rows with fresh data from GetCompleteContractLog and
            // turns Save off again.
            LoadCompleteContractGrid();
        }



        /// <summary>
        /// Runs only for editing roles. Choosing Yes saves before the form closes; the close is
        /// never cancelled, so answering No discards the edits and a failed update still lets the
        /// form close.
        /// </summary>
        private void CompleteContractLog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (blnViewOnly)
            {
                return;
            }

            if (blnDataChange)
            {
                DialogResult dr = MessageBox.Show("Do You want to save changes ?",
                     "Warning", MessageBoxButtons.YesNo);

                if (dr == DialogResult.Yes)
                {
                    SaveCompletedContract();
                }
            }
        }

        private void uwgCompleteContractLog_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            OpenContractDetail();
        }

        /// <summary>
        /// Shared by the button and row double-click; with no active row it silently does nothing,
        /// unlike the monitoring button, which shows a message.
        /// </summary>
        private void OpenContractDetail()
        {
            if (uwgCompleteContractLog.ActiveRow != null)
            {
                Form1 frmMDI = (Form1)this.MdiParent;
                frmMDI.OpenContract(uwgCompleteContractLog.ActiveRow.Cells["ContractNumber"].Value.ToString());
            }
        }

        /// <summary>
        /// Any edited cell marks the form changed and enables Save. The flag is set on the active
        /// row, and the "0" check leaves rows already marked alone; ToString lets the comparison
        /// work whether the table stores the flag as a number or as text.
        /// </summary>
        private void uwgCompleteContractLog_AfterCellUpdate(object sender, CellEventArgs e)
        {
            if (blnViewOnly)
            {
                return;
            }

            blnDataChange = true;
            btnSave.Enabled = true;

            // Chagen dirty flag so that we update active rows only
            if (uwgCompleteContractLog.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
            {
                this.uwgCompleteContractLog.ActiveRow.Cells["DirtyFlag"].Value = "1";
            }
        }

        private void CompleteContractLog_Activated(object sender, EventArgs e)
        {
           LoadCompleteContractGrid();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {

        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Suggests the name ralteza_export.xls in c:\Temp; when an empty string comes back,
            // nothing is exported, otherwise the grid is written to the chosen file and that file
            // is opened.
            string strFileName = GlobalCode.ExcelFileName(@"c:\Temp", "ralteza_export.xls", false);
            if (strFileName != string.Empty)
            {
                GlobalCode.ExportGridToExcel(uwgCompleteContractLog, strFileName);
                GlobalCode.OpenAssociatedFile(strFileName);
            }
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            // GridFilter gets the grid and both filter labels and runs modally, so the check below
            // sees the labels as the dialog left them; a non-empty lblFilter shows the hint that
            // See All Records clears filters.
            GridFilter frmGridFilter = new GridFilter(uwgCompleteContractLog, lblFilter, lblFilterOn, this.Text);
            
            frmGridFilter.ShowDialog();
            if (lblFilter.Text != string.Empty)
            {
                label4.Visible = true;
            }
            else
            {
                label4.Visible = false;
            }
        }

        /// <summary>
        /// Entering the grid activates the Contract Number cell of the first row, when there is
        /// one.
        /// </summary>
        private void uwgCompleteContractLog_Enter(object sender, EventArgs e)
        {
            if (uwgCompleteContractLog.Rows.Count > 0)
            {
                uwgCompleteContractLog.Rows[0].Cells[1].Activate();
            }
        }

        /// <summary>
        /// Refresh reloads data through LoadCompleteContractGrid, which keeps any column filters in
        /// place, and hides the hint label.
        /// </summary>
        private void btnRefresh_Click_1(object sender, EventArgs e)
        {
            label4.Visible = false;
            LoadCompleteContractGrid();
        }

        /// <summary>
        /// A Tab key press selects whichever cell is active at that moment; ActiveCell is read
        /// directly, so an active cell is assumed.
        /// </summary>
        private void uwgCompleteContractLog_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Tab))
            {
                uwgCompleteContractLog.ActiveCell.Selected = true;
            }
        }

        private void btnSeeAll_Click(object sender, EventArgs e)
        {
            label4.Visible = false;
            LoadCompleteContractGridAll();
        }

        /// <summary>
        /// Clears both filter labels and every column filter before loading, so the grid shows all
        /// returned rows; it then sets the buttons and change state the same way
        /// LoadCompleteContractGrid does.
        /// </summary>
        private void LoadCompleteContractGridAll()
        {
            lblFilter.Text = "";
            lblFilterOn.Text = "";
            uwgCompleteContractLog.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
            LoadData();

            btnViewContract.Enabled = uwgCompleteContractLog.Rows.Count > 0;  // if there is anything loaded
            btnViewMonitoringDetails.Enabled = uwgCompleteContractLog.Rows.Count > 0;

            blnDataChange = false;
            btnSave.Enabled = false;
        }

        /// <summary>
        /// The wait cursor covers only the database fetch, not the rebind.
        /// </summary>
        private void LoadData()
        {
            this.Cursor = Cursors.WaitCursor;
            DataSet dsCompleteContractLog = RALTEZA.Data.ContractData.GetCompleteContractLog();
            this.Cursor = Cursors.Default;
            // Setting the DataSource raises InitializeLayout, which reapplies the column setup on
            // each load, so the role locks are set again after it.
            this.uwgCompleteContractLog.DataSource = dsCompleteContractLog.Tables[0];
            this.uwgCompleteContractLog.DataBind();
            SetSecurity();
        }

        /// <summary>
        /// Designer components are disposed only on an explicit Dispose, not from a finalizer; the
        /// base Form then releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds, places and sizes the controls and wires the grid, button and FormClosing
        /// handlers; the Refresh button is wired to btnRefresh_Click_1. BeginInit/EndInit on the
        /// grid and SuspendLayout/ResumeLayout on the form group these settings so they take effect
        /// together.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnViewContract = new System.Windows.Forms.Button();
            this.uwgCompleteContractLog = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnViewMonitoringDetails = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.lblFilter = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnFilter = new System.Windows.Forms.Button();
            this.lblFilterOn = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnSeeAll = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uwgCompleteContractLog)).BeginInit();
            this.SuspendLayout();
            // 
            // btnViewContract
            // 
            this.btnViewContract.Location = new System.Drawing.Point(12, 122);
            this.btnViewContract.Name = "btnViewContract";
            this.btnViewContract.Size = new System.Drawing.Size(150, 23);
            this.btnViewContract.TabIndex = 0;
            this.btnViewContract.Text = "Go to Contract Details";
            this.btnViewContract.UseVisualStyleBackColor = true;
            this.btnViewContract.Click += new System.EventHandler(this.btnViewContract_Click);
            // 
            // uwgCompleteContractLog
            // 
            this.uwgCompleteContractLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgCompleteContractLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgCompleteContractLog.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgCompleteContractLog.Location = new System.Drawing.Point(7, 166);
            this.uwgCompleteContractLog.Name = "uwgCompleteContractLog";
            this.uwgCompleteContractLog.Size = new System.Drawing.Size(915, 433);
            this.uwgCompleteContractLog.TabIndex = 5;
            this.uwgCompleteContractLog.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgCompleteContractLog_AfterCellUpdate);
            this.uwgCompleteContractLog.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.uwgCompleteContractLog_DoubleClickRow);
            this.uwgCompleteContractLog.Enter += new System.EventHandler(this.uwgCompleteContractLog_Enter);
            this.uwgCompleteContractLog.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uwgCompleteContractLog_KeyPress);
            this.uwgCompleteContractLog.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgCompleteContractLog_InitializeLayout);
            // 
            // btnViewMonitoringDetails
            // 
            this.btnViewMonitoringDetails.Location = new System.Drawing.Point(181, 122);
            this.btnViewMonitoringDetails.Name = "btnViewMonitoringDetails";
            this.btnViewMonitoringDetails.Size = new System.Drawing.Size(157, 23);
            this.btnViewMonitoringDetails.TabIndex = 1;
            this.btnViewMonitoringDetails.Text = "Go to Monitoring Details";
            this.btnViewMonitoringDetails.UseVisualStyleBackColor = true;
            this.btnViewMonitoringDetails.Click += new System.EventHandler(this.btnViewMonitoringDetails_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 53);
            this.label1.TabIndex = 115;
            this.label1.Text = "To go to the Contract details, select an entry below and click:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(188, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 53);
            this.label2.TabIndex = 116;
            this.label2.Text = "To go to the Monitoring details, select an entry below and click:";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(357, 122);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(83, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label10.Location = new System.Drawing.Point(11, 13);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(346, 24);
            this.label10.TabIndex = 132;
            this.label10.Text = "Completed (20 Years) Contracts Log";
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(686, 82);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(29, 26);
            this.lblFilter.TabIndex = 138;
            this.lblFilter.Text = "Filter\r\n\r\n";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(669, 122);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.Location = new System.Drawing.Point(459, 122);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(75, 23);
            this.btnFilter.TabIndex = 3;
            this.btnFilter.Text = "Filter";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // lblFilterOn
            // 
            this.lblFilterOn.AutoSize = true;
            this.lblFilterOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterOn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblFilterOn.Location = new System.Drawing.Point(686, 53);
            this.lblFilterOn.Name = "lblFilterOn";
            this.lblFilterOn.Size = new System.Drawing.Size(91, 24);
            this.lblFilterOn.TabIndex = 139;
            this.lblFilterOn.Text = "Filter On";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(790, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(268, 15);
            this.label4.TabIndex = 142;
            this.label4.Text = "(To clear all filters, click See All Records button) ";
            this.label4.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(763, 122);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(83, 23);
            this.btnRefresh.TabIndex = 143;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click_1);
            // 
            // btnSeeAll
            // 
            this.btnSeeAll.Location = new System.Drawing.Point(553, 122);
            this.btnSeeAll.Name = "btnSeeAll";
            this.btnSeeAll.Size = new System.Drawing.Size(97, 23);
            this.btnSeeAll.TabIndex = 146;
            this.btnSeeAll.Text = "See All Records";
            this.btnSeeAll.UseVisualStyleBackColor = true;
            this.btnSeeAll.Click += new System.EventHandler(this.btnSeeAll_Click);
            // 
            // CompleteContractLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 614);
            this.Controls.Add(this.btnSeeAll);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblFilterOn);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnFilter);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnViewMonitoringDetails);
            this.Controls.Add(this.uwgCompleteContractLog);
            this.Controls.Add(this.btnViewContract);
            this.Name = "CompleteContractLog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Complete (20 Years)  Contract Log";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CompleteContractLog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.uwgCompleteContractLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
