/*
 * Shows the contracts of one project in a grid, lets contracts staff tick two checkbox columns,
 * and opens the contract, invoice, repayment and monitoring screens through the MDI parent form.
 * LoadContractGrid fills the grid from ContractData.GetAllContractLog and clears the dirty state.
 * Each cell edit marks its row through the DirtyFlag column and sets blnGridDirty. SaveContracts
 * writes one UPDATE per flagged row and then reloads. Leaving the control or pressing Refresh with
 * pending edits asks whether to save first. Row activation decides which of the repayment and
 * monitoring buttons are enabled.
 */
using System;
using System.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA.Data;

namespace RALTEZA.Contract {
    public partial class Contracts : UserControl {

        /// <summary>
        /// Project id passed to the constructor; every load of the grid reads the contracts of this
        /// project.
        /// </summary>
        private int pid;
        /// <summary>
        /// True once any cell has been edited since the last load; LoadContractGrid is the only
        /// place that sets it back to false.
        /// </summary>
        private bool blnGridDirty;

        /// <summary>
        /// InitializeComponent must run first, since the grid and buttons it creates are used by
        /// every line below.
        /// </summary>
        public Contracts(int ProjectId) {

            InitializeComponent();
            
            // Wrap text
            this.uwgContractsTab.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;

            pid = ProjectId;        // Project 
            // Repayment and monitoring stay disabled until a row is activated, because SetButtons
            // enables them from the values in the active row.
            btnViewMonitoring.Enabled = false;
            btnViewRepayment.Enabled = false;

            LoadContractGrid();
            SetSecurity();

        }

        /// <summary>
        /// Locks column 5, the "Contract Conditions Met?" checkbox, when the user is neither a
        /// contracts manager nor contracts staff. Column 12 is left editable for all users.
        /// </summary>
        private void SetSecurity() {
            // Columns are reached by position, so this depends on column 5 keeping its place in
            // the data returned for the grid.
            UltraGridBand band = uwgContractsTab.DisplayLayout.Bands[0];
            if (GlobalSettings.IsContractsManager == false && GlobalSettings.IsContractsStaff == false) {
                band.Columns[5].CellActivation = Activation.NoEdit;
            }
        }

        /// <summary>
        /// Rebinds the grid to the first table of the data set, so any unsaved edits in the grid
        /// are lost.
        /// </summary>
        private void LoadContractGrid() {
            
            DataSet ds = ContractData.GetAllContractLog(pid);

            uwgContractsTab.DataSource = ds.Tables[0];
            uwgContractsTab.DataBind();
            // Each binding sets column 5 to AllowEdit again, so every load locks it again.
            SetSecurity();

            // Contract and invoice buttons need only some row to exist; the repayment and
            // monitoring buttons are handled separately by SetButtons.
            if (uwgContractsTab.Rows.Count == 0) {
                btnViewContract.Enabled = false;
                btnViewInvoice.Enabled = false;
            } else {               
                btnViewContract.Enabled = true;
                btnViewInvoice.Enabled = true;
            }

            // The freshly read data matches the database, so nothing is pending.
            blnGridDirty = false;
        }

        #region UI Events
        //*******************************************
        // Events
        //*******************************************
        private void uwgContractsTab_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e) {

            // Every column is set by index, so the columns returned by the data query must come in
            // this order: 0 to 15 are shown, 16 and 17 are hidden.
            e.Layout.Bands[0].Columns[0].Width = 65;
            e.Layout.Bands[0].Columns[0].Header.Caption = "Contract#";
            // Read-only columns share the non-editable back and fore colors, so users can tell
            // them apart from the two editable columns.
            e.Layout.Bands[0].Columns[0].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[0].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[0].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[0].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[1].Width = 170;
            e.Layout.Bands[0].Columns[1].Header.Caption = "Grantee/Contractor";
            e.Layout.Bands[0].Columns[1].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[1].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[1].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[1].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[2].Width = 70;
            e.Layout.Bands[0].Columns[2].Header.Caption = "Contract Status";
            e.Layout.Bands[0].Columns[2].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[2].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[2].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[2].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[3].Width = 80;
            e.Layout.Bands[0].Columns[3].Header.Caption = "Contract Total";
            e.Layout.Bands[0].Columns[3].CellActivation = Activation.NoEdit;
            // The format pads to two decimals and groups thousands: a value of 1234.5 shows as
            // $1,234.50.
            e.Layout.Bands[0].Columns[3].Format = "$###,###,##0.00";
            e.Layout.Bands[0].Columns[3].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            e.Layout.Bands[0].Columns[3].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[3].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[3].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[4].Width = 80;
            e.Layout.Bands[0].Columns[4].Header.Caption = "Balance";
            e.Layout.Bands[0].Columns[4].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[4].Format = "$###,###,##0.00";
            e.Layout.Bands[0].Columns[4].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            e.Layout.Bands[0].Columns[4].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[4].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[4].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[5].Width = 70;
            e.Layout.Bands[0].Columns[5].Header.Caption = "Contract Conditions Met?";
            // Editable for everyone here; SetSecurity runs after each bind and may lock it again.
            e.Layout.Bands[0].Columns[5].CellActivation = Activation.AllowEdit;
            e.Layout.Bands[0].Columns[5].Style = ColumnStyle.CheckBox;

            e.Layout.Bands[0].Columns[6].Width = 70;
            e.Layout.Bands[0].Columns[6].Header.Caption = "Date of Execution";
            e.Layout.Bands[0].Columns[6].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[6].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[6].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[6].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[7].Width = 70;
            e.Layout.Bands[0].Columns[7].Header.Caption = "Completion Date";
            e.Layout.Bands[0].Columns[7].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[7].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[7].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[7].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[8].Width = 70;
            e.Layout.Bands[0].Columns[8].Header.Caption = "Termination Date";
            e.Layout.Bands[0].Columns[8].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[8].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[8].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[8].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[9].Width = 100;
            e.Layout.Bands[0].Columns[9].Header.Caption = "Contract Expiration Alert";
            e.Layout.Bands[0].Columns[9].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[9].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[9].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[9].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            
            e.Layout.Bands[0].Columns[10].Width = 100;
            e.Layout.Bands[0].Columns[10].Header.Caption = "Liquidation Alert";
            e.Layout.Bands[0].Columns[10].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[10].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[10].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[10].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[11].Width = 100;
            e.Layout.Bands[0].Columns[11].Header.Caption = "Repayment Alert";
            e.Layout.Bands[0].Columns[11].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[11].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[11].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[11].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
            
            e.Layout.Bands[0].Columns[12].Width = 70;
            e.Layout.Bands[0].Columns[12].Header.Caption = "Monitoring Required?";
            // The second and last editable column; its value also drives whether the monitoring
            // button is enabled.
            e.Layout.Bands[0].Columns[12].CellActivation = Activation.AllowEdit;
            e.Layout.Bands[0].Columns[12].Style = ColumnStyle.CheckBox;

            e.Layout.Bands[0].Columns[13].Width = 100;
            e.Layout.Bands[0].Columns[13].Header.Caption = "Monitoring Alert";
            e.Layout.Bands[0].Columns[13].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[13].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[13].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[13].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;
           
            e.Layout.Bands[0].Columns[14].Width = 100;
            e.Layout.Bands[0].Columns[14].Header.Caption = "Last Monitoring Outcome";
            e.Layout.Bands[0].Columns[14].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[14].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[14].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[14].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            e.Layout.Bands[0].Columns[15].Width = 100;
            e.Layout.Bands[0].Columns[15].Header.Caption = "Contract Type";
            e.Layout.Bands[0].Columns[15].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[15].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[15].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
            e.Layout.Bands[0].Columns[15].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

            // Still in the data source and reachable by name in code, but not shown to the user.
            e.Layout.Bands[0].Columns[16].Hidden = true;
            e.Layout.Bands[0].Columns[17].Hidden = true;

        }

        private void btnViewContract_Click(object sender, EventArgs e) {
            // An empty grid, or one with no active row, has no contract to open.
            if (uwgContractsTab.Rows.Count == 0 || uwgContractsTab.ActiveRow == null) {
                return;
            }

            // Assumes this control sits in a form whose MdiParent is a Form1; another host would
            // make the cast or call fail.
            Form1 MDIParent1 = (Form1)ParentForm.MdiParent;
            MDIParent1.OpenContract(Convert.ToInt32(uwgContractsTab.ActiveRow.Cells["ContractId"].Value));
        }

        private void btnViewInvoice_Click(object sender, EventArgs e) {

            int intFundSource;

            if (uwgContractsTab.Rows.Count == 0 || uwgContractsTab.ActiveRow == null) {
                return ;
            }

            // The dialog picks which funding source the invoice screen will show for the chosen
            // contract.
            FundSourceSelection f = new FundSourceSelection(Convert.ToInt32(uwgContractsTab.ActiveRow.Cells["ContractId"].Value));
            f.MyParentForm1 = this;
            // Only OK opens the invoice screen; closing or cancelling the dialog does nothing.
            if (f.ShowDialog() == DialogResult.OK) {
                intFundSource = f.FundingSource;
                Form1 MDIParent1 = (Form1)ParentForm.MdiParent;
                MDIParent1.OpenInvoiceDrawdown(Convert.ToInt32(uwgContractsTab.ActiveRow.Cells["ContractId"].Value), intFundSource);
            }
        }

        /// <summary>
        /// Unlike the contract and invoice buttons this checks only for an active row; the button
        /// is enabled only by SetButtons after a suitable row is activated.
        /// </summary>
        private void btnViewRepayment_Click(object sender, EventArgs e) {
            if (uwgContractsTab.ActiveRow == null) {
                return;
            }
            Form1 MDIParent1 = (Form1)ParentForm.MdiParent;
            MDIParent1.OpenRepayment(Convert.ToInt32(uwgContractsTab.ActiveRow.Cells["ContractId"].Value));
        
        }

        private void btnViewMonitoring_Click(object sender, EventArgs e) {
            if (uwgContractsTab.ActiveRow == null) {
                return;
            }
            Form1 MDIParent1 = (Form1)ParentForm.MdiParent;
            MDIParent1.OpenMonitoring(Convert.ToInt32(uwgContractsTab.ActiveRow.Cells["ContractId"].Value));

        }

        /// <summary>
        /// Runs every time a row becomes active, including when the grid is entered and its first
        /// cell is activated.
        /// </summary>
        private void uwgContractsTab_AfterRowActivate(object sender, EventArgs e) {
            SetButtons();
        }

        /// <summary>
        /// Repayment is enabled only for rows whose TypeCode text is exactly "Repayable Grant";
        /// monitoring only when the IsMonitoringRequired cell displays "True". Any other value,
        /// such as an empty cell, disables the button.
        /// </summary>
        private void SetButtons() {
            
            // determine buttons to enable
            if (uwgContractsTab.ActiveRow.Cells["TypeCode"].Value.ToString() == "Repayable Grant") {
                btnViewRepayment.Enabled = true;
            } else {
                btnViewRepayment.Enabled = false;
            }

            // The display text of the checkbox cell is compared, not its value, so this relies on
            // the cell showing "True" when ticked.
            if (uwgContractsTab.ActiveRow.Cells["IsMonitoringRequired"].Text.ToString() == "True") {
                btnViewMonitoring.Enabled = true;
            } else {
                btnViewMonitoring.Enabled = false;
            }

        }

        private void btnSave_Click(object sender, EventArgs e) {
            SaveContracts();
        
        }

        private void Contracts_Leave(object sender, EventArgs e) {

            if (blnGridDirty) {
            
                // Asked only when edits are pending; leaving without edits does nothing.
                DialogResult dlgResult = MessageBox.Show("Do You want to save changes to the Contracts/Invoices tab ?", "Warning", MessageBoxButtons.YesNo);
            
                if (dlgResult == DialogResult.Yes) {
                    SaveContracts();
                } else {
                    // No drops the edits: the reload reads the stored values and clears the flag.
                    LoadContractGrid();
                }
            }
        }

        /// <summary>
        /// Sends one UPDATE for each row whose DirtyFlag is "1", writing both checkbox columns for
        /// that ContractId. With five rows of which two were edited, two statements run.
        /// </summary>
        private void SaveContracts() {

            string strSQL;
            int intReturn;

            for (int i = 0; i < uwgContractsTab.Rows.Count; i++) {
                // Rows never edited keep their DirtyFlag as loaded and are skipped.
                if (uwgContractsTab.Rows[i].Cells["DirtyFlag"].Value.ToString() == "1") {
                    // ContractId is converted to an int before being joined into the statement;
                    // the two checkbox values are turned into SQL text by GlobalCode.SqlBoolean.
                    strSQL = "UPDATE ContractDetails SET AreContractsConditionMet = " + GlobalCode.SqlBoolean(uwgContractsTab.Rows[i].Cells["AreContractsConditionMet"].Value) +
                        ", IsMonitoringRequired = " + GlobalCode.SqlBoolean(uwgContractsTab.Rows[i].Cells["IsMonitoringRequired"].Value) +
                        " where ContractId = " + Convert.ToInt32(uwgContractsTab.Rows[i].Cells["ContractId"].Value);

                    intReturn = SqlHelper.ExecuteNonQuery(GlobalSettings.ConnectionString, CommandType.Text, strSQL);
                    // Only a return of -1 is shown as a failure; a return of 0, where no row had
                    // that ContractId, passes silently. A failed row does not stop the loop.
                    if (intReturn == -1) {
                        MessageBox.Show("Update failed ", "Database Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }
            // Reloading shows the stored values, resets every DirtyFlag from the database and
            // clears blnGridDirty.
            LoadContractGrid();
        }

        /// <summary>
        /// With pending edits, Yes saves them, which already reloads, and the grid is then loaded a
        /// second time below; No lets the reload discard the edits.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {

            if (blnGridDirty) {
                DialogResult dlgResult = MessageBox.Show("Do you want to save changes ?", "Warning", MessageBoxButtons.YesNo);
                if (dlgResult == DialogResult.Yes) {
                    SaveContracts();
                }
            }
            
            LoadContractGrid();
        }

        /// <summary>
        /// Marks the active row, taken to be the row just edited, so SaveContracts will write it,
        /// and records that the grid has pending edits.
        /// </summary>
        private void uwgContractsTab_AfterCellUpdate(object sender, CellEventArgs e) {
            // Writing the flag only when it reads "0" means later edits to the same row leave it
            // as it is.
            if (uwgContractsTab.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0") {
                uwgContractsTab.ActiveRow.Cells["DirtyFlag"].Value = "1";
            }

            blnGridDirty = true;
        }

        /// <summary>
        /// Opens the active row's contract, which after a double click is the row that was clicked.
        /// </summary>
        private void uwgContractsTab_DoubleClickRow(object sender, DoubleClickRowEventArgs e) {
            Form1 MDIParent1 = (Form1)ParentForm.MdiParent;
            MDIParent1.OpenContract(Convert.ToInt32(uwgContractsTab.ActiveRow.Cells["ContractId"].Value));
        }

        /// <summary>
        /// Activating the first cell also activates the first row, which sets the repayment and
        /// monitoring buttons for it.
        /// </summary>
        private void uwgContractsTab_Enter(object sender, EventArgs e) {
            try {
                // An empty grid has no row 0; the exception that follows is caught and ignored, so
                // entering an empty grid does nothing.
                uwgContractsTab.Rows[0].Cells[0].Activate();
            } catch (System.Exception) {
            }
        }
        #endregion
    }
}
