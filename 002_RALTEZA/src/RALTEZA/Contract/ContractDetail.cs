/*
 * Edits one contract and its child records in six grids. Each grid is bound to a DataTable that
 * its own SqlDataAdapter fills and saves, and the grids, adapters and tables sit in parallel
 * arrays indexed by the Tab constants. The constructor builds the adapters and the drop-down
 * lists, then LoadContract reads everything from the database. SaveContract pushes grid edits into
 * the tables, writes the contract row first to learn its id, writes the child tables with that id
 * and reloads. The invoice grid shows only the rows of the fund source picked in the combo box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA.Data;

namespace RALTEZA.Contract {
    /// <summary>
    /// One contract: its fields, funds, amendments, invoices and draw-downs per fund source,
    /// repayments and monitoring visits, one tab and grid each. Save writes every tab.
    /// </summary>
    public partial class ContractDetail : Form {

        /// <summary>
        /// These indexes match the tab order set in the designer and the order of the grids and
        /// adapters arrays, so one number picks the tab, grid, table and adapter together.
        /// </summary>
        public const int TabGeneral = 0, TabFunds = 1, TabAmendments = 2, TabInvoices = 3, TabRepayments = 4, TabMonitoring = 5;

        private int projectId;
        private int contractId;
        private UltraGrid[] grids;
        private SqlDataAdapter[] adapters;
        private DataTable[] tables;
        /// <summary>
        /// Keyed by column name; grid_InitializeLayout turns any column that has an entry here into
        /// a drop-down.
        /// </summary>
        private Dictionary<string, ValueList> valueLists = new Dictionary<string, ValueList>();
        /// <summary>
        /// Captions for these columns replace the automatic caption; every other column gets its
        /// name split at each lower-to-upper case boundary.
        /// </summary>
        private Dictionary<string, string> captions = new Dictionary<string, string>() {
            { "OrgId", "Grantee/Contractor" }, { "ContractTypeId", "Contract Type" }, { "ContractStatusId", "Contract Status" },
            { "ProjectManagerId", "Project Contract Manager" }, { "FundId", "Funding Source" }, { "OutcomeId", "Outcome" },
            { "AreContractsConditionMet", "Contract Conditions Met?" }, { "IsMonitoringRequired", "Monitoring Required?" } };

        /// <summary>
        /// Starts a new contract for the project.
        /// </summary>
        public ContractDetail(int projectId) : this(projectId, 0) {
        }

        /// <summary>
        /// Shows the contract contractId; with contractId 0 it starts a new contract for projectId.
        /// </summary>
        public ContractDetail(int projectId, int contractId) {

            InitializeComponent();

            this.projectId = projectId;
            this.contractId = contractId;
            grids = new UltraGrid[] { uwgContract, uwgFunds, uwgAmendments, uwgInvoices, uwgRepayments, uwgMonitoring };
            tables = new DataTable[grids.Length];
            // The grids' columns are the columns named here, after the row's key (hidden).
            adapters = new SqlDataAdapter[] {
                Adapter("ContractDetails", "ContractId", "ProjectId", "ContractNumber, OrgId, ContractTypeId, ContractStatusId, ProjectManagerId, ExecutionDate, CompletionDate, TerminationDate, AreContractsConditionMet, IsMonitoringRequired"),
                Adapter("ContractFund", "ContractFundId", "ContractId", "FundId, ContractedAmount, LiquidationDate"),
                Adapter("Amendment", "AmendmentId", "ContractId", "AmendmentNumber, ExecutedDate, Notes"),
                Adapter("InvoiceDetail", "InvoiceDetailId", "ContractId", "FundId, InvoiceNumber, InvoiceDate, ReceivedDate, Amount, PaidDate, Comments"),
                Adapter("Repayment", "RepaymentId", "ContractId", "DueDate, RepaymentDate, Amount, Notes"),
                Adapter("MonitoringVisit", "MonitoringVisitId", "ContractId", "VisitDate, OutcomeId, Notes") };

            // Each query returns the id first and the text second, which is the shape AddValueList
            // expects.
            AddValueList("OrgId", SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, CommandType.Text, "SELECT OrgID, Organization FROM Organization ORDER BY Organization"));
            AddValueList("ContractTypeId", SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, CommandType.Text, "SELECT ContractTypeId, TypeCode FROM ContractType ORDER BY TypeCode"));
            AddValueList("ContractStatusId", ContractData.GetContractStatus());
            AddValueList("ProjectManagerId", SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, CommandType.Text, "SELECT ProjectManagerId, [Name] FROM ProjectStaff ORDER BY [Name]"));
            AddValueList("FundId", ProjectData.GetFundItem());
            AddValueList("OutcomeId", SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, CommandType.Text, "SELECT OutcomeId, OutcomeCode FROM MonitorOutcome ORDER BY OutcomeCode"));

            // This call must come last, because binding the grids raises their layout events, and
            // those events use the value lists built above.
            LoadContract();
        }

        /// <summary>
        /// The contract shown; 0 until a new contract is saved.
        /// </summary>
        public int ContractId {
            get { return contractId; }
        }

        public void ShowTab(int tab) {
            tabContract.SelectedIndex = tab;
        }

        /// <summary>
        /// Shows the invoices of one of the contract's fund sources.
        /// </summary>
        public void ShowInvoices(int fundSource) {
            // Setting the value in code does not raise SelectionChangeCommitted, so the grid is
            // reloaded here explicitly.
            cmbFundSource.SelectedValue = fundSource;
            LoadInvoiceGrid();
            ShowTab(TabInvoices);
        }

        /// <summary>
        /// The adapter of one tab: it reads this contract's rows of table and writes the added and
        /// changed rows back. A new row is linked by parent (the project for the contract itself).
        /// </summary>
        private SqlDataAdapter Adapter(string table, string key, string parent, string columns) {
            // The column list must use exactly ", " as its separator. The same string goes into
            // the SELECT and INSERT text and is split here to build the parameters.
            string[] names = columns.Split(new string[] { ", " }, StringSplitOptions.None);
            SqlConnection connection = new SqlConnection(GlobalSettings.ConnectionString);
            // The key is selected first, which is why grid_InitializeLayout hides column 0. For
            // Adapter("Amendment", "AmendmentId", "ContractId", "AmendmentNumber, ExecutedDate,
            // Notes") this reads SELECT AmendmentId, AmendmentNumber, ExecutedDate, Notes FROM
            // Amendment WHERE ContractId = @ContractId.
            SqlDataAdapter adapter = new SqlDataAdapter("SELECT " + key + ", " + columns + " FROM " + table + " WHERE ContractId = @ContractId", connection);
            adapter.SelectCommand.Parameters.Add("@ContractId", SqlDbType.Int);
            // The trailing SELECT returns the new identity under the key's name. The command's
            // default UpdatedRowSource copies it into the inserted row, which is how SaveContract
            // reads a new contract's id.
            adapter.InsertCommand = new SqlCommand("INSERT INTO " + table + " (" + parent + ", " + columns + ") VALUES (@" + parent + ", @" + string.Join(", @", names) +
                "); SELECT CAST(SCOPE_IDENTITY() AS int) AS " + key, connection);
            // This is filled with projectId here. For child tables the parent is @ContractId, and
            // SaveContract replaces this value with the contract id before each Update.
            adapter.InsertCommand.Parameters.Add("@" + parent, SqlDbType.Int).Value = projectId;
            // For the Amendment example this gives UPDATE Amendment SET AmendmentNumber =
            // @AmendmentNumber, ExecutedDate = @ExecutedDate, Notes = @Notes WHERE AmendmentId =
            // @AmendmentId.
            adapter.UpdateCommand = new SqlCommand("UPDATE " + table + " SET " + string.Join(", ", Array.ConvertAll(names, n => n + " = @" + n)) + " WHERE " + key + " = @" + key, connection);
            adapter.UpdateCommand.Parameters.Add(new SqlParameter("@" + key, SqlDbType.Int, 0, key));
            foreach (string name in names) {
                // Each command gets its own parameter objects, bound by SourceColumn so each row's
                // values are taken at Update time. Their SQL types are inferred from those values.
                adapter.InsertCommand.Parameters.Add(new SqlParameter() { ParameterName = "@" + name, SourceColumn = name });
                adapter.UpdateCommand.Parameters.Add(new SqlParameter() { ParameterName = "@" + name, SourceColumn = name });
            }
            return adapter;
        }

        /// <summary>
        /// A drop-down for the column key: column 0 of the rows is the value, column 1 the text.
        /// </summary>
        private void AddValueList(string key, DataSet ds) {
            ValueList list = new ValueList(key);
            foreach (DataRow dr in ds.Tables[0].Rows) {
                ValueListItem item = new ValueListItem();
                item.DataValue = dr[0];
                item.DisplayText = dr[1].ToString();
                list.ValueListItems.Add(item);
            }
            // Add throws if the same key is added twice, so each column name can have only one
            // list.
            valueLists.Add(key, list);
        }

        private void LoadContract() {

            for (int i = 0; i < grids.Length; i++) {
                tables[i] = new DataTable();
                // A new contract (0) normally matches nothing, so the tables come back with their
                // columns but no rows.
                adapters[i].SelectCommand.Parameters["@ContractId"].Value = contractId;
                adapters[i].Fill(tables[i]);
                foreach (DataColumn column in tables[i].Columns) {
                    // The amounts and flags are NOT NULL: a new row starts at 0 and false.
                    if (column.DataType == typeof(decimal)) {
                        column.DefaultValue = 0m;
                    } else if (column.DataType == typeof(bool)) {
                        column.DefaultValue = false;
                    }
                }
            }
            if (contractId == 0) {
                // This adds one blank contract row for the General grid to edit; its INSERT runs
                // on the next save.
                tables[0].Rows.Add(tables[0].NewRow());
            } else {
                // An existing contractId must match a row, since index 0 is read here.
                this.Text = "Contract Detail: " + tables[0].Rows[0]["ContractNumber"].ToString();
            }
            for (int i = 0; i < grids.Length; i++) {
                // The invoice grid is bound through a filtered view in LoadInvoiceGrid instead.
                if (grids[i] != uwgInvoices) {
                    grids[i].DataSource = tables[i];
                    grids[i].DataBind();
                }
            }

            // The invoices are shown for the fund source picked above their grid.
            object fundSource = cmbFundSource.SelectedValue;
            // Rebinding the source resets the selection, so the earlier choice is saved above and
            // restored below. After a save or refresh the same fund source stays shown.
            cmbFundSource.DataSource = ContractData.GetContractFunds(contractId).Tables[0];
            cmbFundSource.DisplayMember = "FundingItem";
            cmbFundSource.ValueMember = "FundId";
            if (fundSource != null) {
                cmbFundSource.SelectedValue = fundSource;
            }
            LoadInvoiceGrid();
        }

        private void LoadInvoiceGrid() {
            // With no fund source the filter becomes FundId = 0, and fund 7 gives FundId = 7. The
            // view shows current rows only, so rows deleted from the table drop out.
            int fundSource = cmbFundSource.SelectedValue == null ? 0 : Convert.ToInt32(cmbFundSource.SelectedValue);
            uwgInvoices.DataSource = new DataView(tables[TabInvoices], "FundId = " + fundSource, "", DataViewRowState.CurrentRows);
            uwgInvoices.DataBind();
            // The buttons depend on the fund source, so they are recomputed on every reload.
            SetButtons();
        }

        /// <summary>
        /// Rows are added on every tab but General; invoices need a fund source, repayments a
        /// "Repayable Grant".
        /// </summary>
        private void SetButtons() {
            int tab = tabContract.SelectedIndex;
            // Text is the value list's display text, so the contract type is matched by the
            // TypeCode shown in the General grid.
            btnAdd.Enabled = tab != TabGeneral
                && (tab != TabInvoices || cmbFundSource.SelectedValue != null)
                && (tab != TabRepayments || uwgContract.Rows[0].Cells["ContractTypeId"].Text == "Repayable Grant");
        }

        private void SaveContract() {

            try {
                foreach (UltraGrid grid in grids) {
                    // This commits any cell still being edited into the bound tables; without it
                    // the last edit would not be written.
                    grid.UpdateData();
                }
                // The contract row goes first so that a new contract has its identity before child
                // rows need it.
                adapters[TabGeneral].Update(tables[TabGeneral]);
                contractId = Convert.ToInt32(tables[TabGeneral].Rows[0]["ContractId"]);
                for (int i = 1; i < adapters.Length; i++) {
                    // Only inserts use the parent id; updates match rows by their own key.
                    adapters[i].InsertCommand.Parameters["@ContractId"].Value = contractId;
                    adapters[i].Update(tables[i]);
                }
            } catch (SqlException ex) {
                MessageBox.Show("Update failed " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returns without reloading so the user's unsaved edits stay in the grids.
                return;
            }
            // Reloads with the possibly new contractId, which also re-reads the ids assigned to
            // new child rows.
            LoadContract();
        }

        #region UI Events
        private void grid_InitializeLayout(object sender, InitializeLayoutEventArgs e) {
            foreach (UltraGridColumn column in e.Layout.Bands[0].Columns) {
                // For example ContractNumber becomes "Contract Number" and ExecutionDate becomes
                // "Execution Date".
                column.Header.Caption = captions.ContainsKey(column.Key) ? captions[column.Key] : Regex.Replace(column.Key, "(?<=[a-z])(?=[A-Z])", " ");
                column.Width = 120;
                if (valueLists.ContainsKey(column.Key)) {
                    column.ValueList = valueLists[column.Key];
                    column.Style = ColumnStyle.DropDownList;
                    column.Width = 200;
                } else if (column.DataType == typeof(decimal)) {
                    column.Format = GlobalSettings.MoneyFormat;
                    column.CellAppearance.TextHAlign = HAlign.Right;
                } else if (column.DataType == typeof(bool)) {
                    column.Style = ColumnStyle.CheckBox;
                }
            }
            // The row's key, and on the invoices the fund source picked above the grid.
            e.Layout.Bands[0].Columns[0].Hidden = true;
            if (sender == uwgInvoices) {
                e.Layout.Bands[0].Columns["FundId"].Hidden = true;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e) {
            // Adds a row to the band of the grid on the selected tab. SetButtons keeps the button
            // disabled on General, so the contract table is not given a second row here.
            UltraGridRow row = grids[tabContract.SelectedIndex].DisplayLayout.Bands[0].AddNew();
            if (tabContract.SelectedIndex == TabInvoices) {
                // Sets the fund source picked above the grid, so the row matches the view's filter
                // and is saved under that fund.
                row.Cells["FundId"].Value = cmbFundSource.SelectedValue;
            }
        }

        private void btnSave_Click(object sender, EventArgs e) {
            SaveContract();
        }

        private void btnRefresh_Click(object sender, EventArgs e) {
            LoadContract();
        }

        private void tabContract_SelectedIndexChanged(object sender, EventArgs e) {
            // The Add button depends on the tab, so it is recomputed on each change.
            SetButtons();
        }

        private void cmbFundSource_SelectionChangeCommitted(object sender, EventArgs e) {
            LoadInvoiceGrid();
        }
        #endregion
    }
}
