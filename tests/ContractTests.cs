/*
 * Drives the contract windows of the RALTEZA client against the shared SQL Server fixture and
 * checks what each action leaves in the grids and tables. xUnit makes a new instance for each
 * test, so the constructor logs in a fresh contracts-staff user for every test. It also inserts a
 * project, an organization and a fund source whose names carry that instance's random suffix,
 * which keeps each test's rows apart. Contracts and funds are built directly with SQL through
 * AddContract and AddFund. Controls are found by name at any depth, and message boxes are answered
 * by a timer armed before the call that opens them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA;
using RALTEZA.Contract;
using RALTEZA.Data;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Contracts: the contract window, the project's Contract/Invoices tab, its buttons and the
	/// fund source pick list, as a contracts-staff user.
	/// </summary>
	[Collection("SqlServer")]
	public class ContractTests
	{
		private readonly SqlServerFixture fixture;
		/// <summary>
		/// These are eight hex characters of a new GUID, appended to file numbers, names and
		/// contract numbers, so lookups only match this test's rows; for example, 'C-' plus suffix
		/// is the project's file number.
		/// </summary>
		private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
		private readonly int projectId;
		private readonly int orgId;
		private readonly int fundId;

		public ContractTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
			// LogIn uses Insert and Exec, which need fixture, so fixture must be assigned on the
			// line above first.
			LogIn(4);
			projectId = Insert("INSERT INTO Project (FileNumber, ProjectName) VALUES ('C-" + suffix + "', 'Marsh " + suffix + "')");
			orgId = Insert("INSERT INTO Organization (Organization) VALUES ('Land Trust " + suffix + "')");
			// Every contract made by AddContract is funded 5000 from this source.
			fundId = AddFundSource("Bond " + suffix);
		}

		[Fact]
		public void AContractCreatedWithAFundSourceIsOnTheProjectsTabWithItsTotalAndBalance()
		{
			// The window is made from the project id alone, and ContractId is only checked after
			// btnSave.
			using (ContractDetail detail = new ContractDetail(projectId))
			{
				detail.Show();
				UltraGrid contract = Grid(detail, "uwgContract");
				// Row 0 of the contract grid is the contract itself; its number and organization
				// are set before the Funds tab is shown.
				contract.Rows[0].Cells["ContractNumber"].Value = "K" + suffix;
				contract.Rows[0].Cells["OrgId"].Value = orgId;
				detail.ShowTab(ContractDetail.TabFunds);
				Click(detail, "btnAdd");
				UltraGrid funds = Grid(detail, "uwgFunds");
				funds.ActiveRow.Cells["FundId"].Value = fundId;
				funds.ActiveRow.Cells["ContractedAmount"].Value = 5000m;
				Click(detail, "btnSave");
				Assert.True(detail.ContractId > 0);
				// After saving, the caption carries the saved contract number.
				Assert.Equal("Contract Detail: K" + suffix, detail.Text);
			}

			// The window has been disposed, so a fresh tab is built from the database, with null
			// meaning it has no MDI parent. Cells by position are 0 number, 1 organization, 3
			// total and 4 balance; with no invoices yet, total and balance are both 5000.
			UltraGrid tab = Grid(ShowTab(null), "uwgContractsTab");
			Assert.Equal(1, tab.Rows.Count);
			Assert.Equal("K" + suffix, tab.Rows[0].Cells[0].Value);
			Assert.Equal("Land Trust " + suffix, tab.Rows[0].Cells[1].Value);
			Assert.Equal(5000m, tab.Rows[0].Cells[3].Value);
			Assert.Equal(5000m, tab.Rows[0].Cells[4].Value);
		}

		[Fact]
		public void AnInvoiceForAFundSourceLowersTheBalance()
		{
			// Worked numbers: the contract has 5000 from fundId plus 700 from otherFund, for a
			// total of 5700. The 1200 invoice is drawn on fundId, so the log balance is 5700 -
			// 1200 = 4500 and fundId's own balance is 5000 - 1200 = 3800.
			int contractId = AddContract("Grant", false);
			int otherFund = AddFundSource("General " + suffix);
			AddFund(contractId, otherFund, 700m);
			using (Form1 main = new Form1())
			{
				main.Show();
				// This opens the contract's window in main on this fund's drawdown, and the test
				// reaches it as the active MDI child.
				main.OpenInvoiceDrawdown(contractId, fundId);
				ContractDetail detail = (ContractDetail)main.ActiveMdiChild;
				Click(detail, "btnAdd");
				UltraGrid invoices = Grid(detail, "uwgInvoices");
				invoices.ActiveRow.Cells["InvoiceNumber"].Value = "INV-1";
				invoices.ActiveRow.Cells["Amount"].Value = 1200m;
				Click(detail, "btnSave");
				// One window a contract: opening it again brings the same window forward.
				main.OpenContract(contractId);
				Assert.Single(main.MdiChildren);
				Assert.Equal(1, Grid(detail, "uwgInvoices").Rows.Count);
				main.Close();
			}

			// These values are read back through the data layer after main is closed, not from the
			// UI.
			DataRow log = ContractData.GetAllContractLog(projectId).Tables[0].Rows[0];
			Assert.Equal(5700m, log["ContractTotal"]);
			Assert.Equal(4500m, log["Balance"]);
			// Select picks fundId's row out of the contract's two fund rows.
			DataRow[] funds = ContractData.GetContractFunds(contractId).Tables[0].Select("FundId = " + fundId);
			Assert.Equal(3800m, funds[0]["BalanceToDate"]);
		}

		[Fact]
		public void OpeningAContractByAnUnknownNumberIsRefused()
		{
			using (Form1 main = new Form1())
			{
				main.Show();
				// The answer is armed before OpenContract, since the error box is modal and blocks
				// until a timer tick answers it.
				string[] caption = AnswerMessageBox("OK");
				main.OpenContract("No such " + suffix);

				Assert.Empty(main.MdiChildren);
				Assert.Equal("Error", caption[0]);
				main.Close();
			}
		}

		[Fact]
		public void ARepaymentAndAMonitoringVisitOpenedFromTheTabAreSavedAndShown()
		{
			// This contract has a repayable type and requires monitoring. The Grant contract
			// without monitoring in ConditionsMetIsSavedFromTheTab has both view buttons disabled.
			int contractId = AddContract("Repayable Grant", true);
			int outcomeId = Insert("INSERT INTO MonitorOutcome (OutcomeCode) VALUES ('Satisfactory " + suffix + "')");
			using (Form1 main = new Form1())
			{
				main.Show();
				// The tab's host is an MDI child of main, so the view buttons open ContractDetail
				// as another child of main.
				Form host = ShowTab(main);
				UltraGrid tab = Grid(host, "uwgContractsTab");
				// Activating a cell makes row 0 the active row, which the view buttons act on.
				tab.Rows[0].Cells[0].Activate();
				Assert.True(Button(host, "btnViewRepayment").Enabled);
				Assert.True(Button(host, "btnViewMonitoring").Enabled);

				Click(host, "btnViewRepayment");
				ContractDetail detail = (ContractDetail)main.ActiveMdiChild;
				Click(detail, "btnAdd");
				Grid(detail, "uwgRepayments").ActiveRow.Cells["DueDate"].Value = DateTime.Today.AddDays(30);
				Grid(detail, "uwgRepayments").ActiveRow.Cells["Amount"].Value = 400m;

				Click(host, "btnViewMonitoring");
				// The second view button on the same contract brings back the window opened above.
				Assert.Same(detail, main.ActiveMdiChild);
				Click(detail, "btnAdd");
				Grid(detail, "uwgMonitoring").ActiveRow.Cells["VisitDate"].Value = DateTime.Today.AddDays(-3);
				Grid(detail, "uwgMonitoring").ActiveRow.Cells["OutcomeId"].Value = outcomeId;
				// One save stores both the repayment and the monitoring visit, which were edited
				// on two tabs.
				Click(detail, "btnSave");

				Assert.Equal(1, Grid(detail, "uwgRepayments").Rows.Count);
				// The OutcomeId cell holds the id as its value but shows the outcome code as its
				// text.
				Assert.Equal("Satisfactory " + suffix, Grid(detail, "uwgMonitoring").Rows[0].Cells["OutcomeId"].Text);
				// The tab is reloaded before reading cell 14, the last outcome, and cell 11, which
				// holds 'Due ' plus the due date in MM/dd/yyyy form, 30 days from today.
				Click(host, "btnRefresh");
				Assert.Equal("Satisfactory " + suffix, tab.Rows[0].Cells[14].Value);
				Assert.Equal("Due " + DateTime.Today.AddDays(30).ToString("MM/dd/yyyy"), tab.Rows[0].Cells[11].Value);

				// With no active row the view buttons open nothing.
				tab.ActiveRow = null;
				Click(host, "btnViewRepayment");
				Click(host, "btnViewMonitoring");
				Click(host, "btnViewContract");
				Click(host, "btnViewInvoice");
				// The same child is still active, so none of the four clicks opened a window.
				Assert.Same(detail, main.ActiveMdiChild);
				main.Close();
			}
		}

		[Fact]
		public void ConditionsMetIsSavedFromTheTab()
		{
			int contractId = AddContract("Grant", false);
			Form host = ShowTab(null);
			UltraGrid tab = Grid(host, "uwgContractsTab");
			tab.Rows[0].Cells[0].Activate();
			// For a Grant contract without monitoring, both view buttons stay disabled even with a
			// row active.
			Assert.False(Button(host, "btnViewRepayment").Enabled);
			Assert.False(Button(host, "btnViewMonitoring").Enabled);
			// For contracts staff this cell is editable; the project-manager test finds the same
			// column locked.
			tab.Rows[0].Cells["AreContractsConditionMet"].Value = true;
			Click(host, "btnSave");
			host.Close();

			// The value is read straight from the table, where the bit column comes back as a
			// bool.
			Assert.Equal(true, SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text,
				"SELECT AreContractsConditionMet FROM ContractDetails WHERE ContractId = " + contractId));
		}

		[Fact]
		public void ConditionsMetStaysLockedAfterARefreshForAProjectManager()
		{
			AddContract("Grant", false);
			// The user logs in again as a project manager after the contract exists; LogIn clears
			// the earlier contracts-staff flag first.
			LogIn(2);
			Form host = ShowTab(null);
			UltraGrid tab = Grid(host, "uwgContractsTab");
			// Column 5 of band 0 is checked by position, and it must still be NoEdit after
			// btnRefresh reloads the grid.
			Assert.Equal(Activation.NoEdit, tab.DisplayLayout.Bands[0].Columns[5].CellActivation);
			Click(host, "btnRefresh");

			Assert.Equal(Activation.NoEdit, tab.DisplayLayout.Bands[0].Columns[5].CellActivation);
			host.Close();
		}

		[Fact]
		public void AnsweringNoOnLeavingTheTabDropsTheEdits()
		{
			int contractId = AddContract("Grant", false);
			// The stored row starts with conditions met = 1 and monitoring = 0, which are the
			// values the final checks expect unchanged.
			Exec("UPDATE ContractDetails SET AreContractsConditionMet = 1 WHERE ContractId = " + contractId);
			Form host = ShowTab(null);
			// This is a second focusable control, so focus can leave the grid and raise the
			// prompt.
			TextBox other = new TextBox();
			host.Controls.Add(other);
			UltraGrid tab = Grid(host, "uwgContractsTab");
			host.ActiveControl = tab;
			tab.Rows[0].Cells[0].Activate();
			tab.Rows[0].Cells["IsMonitoringRequired"].Value = true;
			// The answer is armed just before focus moves off the grid; the box is expected to be
			// captioned Warning and is answered No.
			string[] caption = AnswerMessageBox("No");
			host.ActiveControl = other;
			// Saving after the No must not write the dropped edit, so monitoring stays false.
			Click(host, "btnSave");
			host.Close();

			Assert.Equal("Warning", caption[0]);
			DataRow row = SqlHelper.ExecuteDataset(fixture.ConnectionString, CommandType.Text,
				"SELECT AreContractsConditionMet, IsMonitoringRequired FROM ContractDetails WHERE ContractId = " + contractId).Tables[0].Rows[0];
			Assert.Equal(true, row[0]);
			Assert.Equal(false, row[1]);
		}

		[Fact]
		public void FundSourceSelectionReturnsTheChosenSource()
		{
			int contractId = AddContract("Grant", false);
			int otherFund = AddFundSource("General " + suffix);
			AddFund(contractId, otherFund, 700m);
			// The dialog lists the contract's two sources: fundId from AddContract and otherFund.
			using (FundSourceSelection selection = new FundSourceSelection(contractId))
			{
				selection.Show();
				UltraGrid grid = Grid(selection, "uwgFundSource");
				Assert.Equal(2, grid.Rows.Count);
				// Row 1 is expected to be otherFund, the second fund added, and OK returns its id
				// in FundingSource.
				grid.ActiveRow = grid.Rows[1];
				Click(selection, "btnOK");

				Assert.Equal(DialogResult.OK, selection.DialogResult);
				Assert.Equal(otherFund, selection.FundingSource);
			}
		}

		/// <summary>
		/// The project's Contract/Invoices tab in a window of its own, an MDI child of main when given.
		/// </summary>
		private Form ShowTab(Form1 main)
		{
			Form host = new Form();
			host.MdiParent = main;
			Contracts contracts = new Contracts(projectId);
			contracts.Dock = DockStyle.Fill;
			// The host is returned so tests can find the tab's controls through it and close it.
			host.Controls.Add(contracts);
			host.Show();
			return host;
		}

		/// <summary>
		/// Answers the next message box with the button of that text; [0] gets the box's caption.
		/// </summary>
		internal static string[] AnswerMessageBox(string button)
		{
			// An array lets the tick delegate hand the caption back after this method has
			// returned.
			string[] caption = new string[1];
			Timer timer = new Timer();
			// The timer polls every 200 ms until a modal form is open.
			timer.Interval = 200;
			// The message box runs its own loop, in which the timer ticks.
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.Modal)
					{
						// The timer is disposed on the first modal form found, so each call
						// answers one box at most.
						timer.Dispose();
						caption[0] = open.Text;
						foreach (Control control in open.Controls)
						{
							if (control is Button && control.Text == button)
							{
								((Button)control).PerformClick();
								return;
							}
						}
						// If no button has that text, the box is closed instead, and caption still
						// records its title.
						open.Close();
						return;
					}
				}
			};
			timer.Start();
			// The method returns at once, and caption[0] stays null until a tick finds a modal
			// form.
			return caption;
		}

		/// <summary>
		/// Logs in a new user who holds the one role roleId (4 contracts staff, 2 project manager).
		/// </summary>
		private void LogIn(int roleId)
		{
			// A login only switches roles on: the roles of an earlier login are cleared first.
			GlobalSettings.IsAdministrator = false;
			GlobalSettings.IsProjectManager = false;
			GlobalSettings.IsContractsManager = false;
			GlobalSettings.IsContractsStaff = false;
			GlobalSettings.IsAccountingManager = false;
			// The name carries the role and the suffix, for example 'user4' plus suffix, so every
			// login is a new user.
			string name = "user" + roleId + suffix;
			// The user gets both a RoleId and a matching User_UserRole row; Login.LogIn must
			// accept the password set here or the test stops.
			int userId = Insert("INSERT INTO [User] (UserName, Password, IsActive, RoleId) VALUES ('" + name + "', 'pw', 1, " + roleId + ")");
			Exec("INSERT INTO User_UserRole (UserId, UserRoleId) VALUES (" + userId + ", " + roleId + ")");
			Assert.True(Login.LogIn(name, "pw"));
		}

		private int AddContract(string typeCode, bool monitoringRequired)
		{
			// A ContractType with this code is reused if one exists, since the database is shared
			// across tests.
			object typeId = SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, "SELECT ContractTypeId FROM ContractType WHERE TypeCode = @TypeCode", new SqlParameter("@TypeCode", typeCode));
			if (typeId == null)
			{
				typeId = Insert("INSERT INTO ContractType (TypeCode) VALUES ('" + typeCode + "')");
			}
			// The contract number is 'K' plus suffix, the same number the UI test types in. Each
			// contract gets 5000 from fundId.
			int contractId = Insert("INSERT INTO ContractDetails (ProjectId, ContractNumber, OrgId, ContractTypeId, IsMonitoringRequired) VALUES (" + projectId + ", 'K" + suffix + "', " + orgId + ", " + typeId + ", " + (monitoringRequired ? 1 : 0) + ")");
			AddFund(contractId, fundId, 5000m);
			return contractId;
		}

		private void AddFund(int contractId, int fund, decimal amount)
		{
			Exec("INSERT INTO ContractFund (ContractId, FundId, ContractedAmount) VALUES (" + contractId + ", " + fund + ", " + amount + ")");
		}

		private int AddFundSource(string source)
		{
			// Each fund source gets a fiscal year row of its own.
			int yearId = Insert("INSERT INTO FiscalYear (Years) VALUES ('2026-27')");
			return Insert("INSERT INTO FundingSource (FiscalYearID, FundNumber, Source) VALUES (" + yearId + ", '0005', '" + source + "')");
		}

		private static UltraGrid Grid(Control form, string name)
		{
			// With searchAllChildren set to true, the control is found at any depth; [0] throws
			// IndexOutOfRangeException when no control has that name.
			return (UltraGrid)form.Controls.Find(name, true)[0];
		}

		private static Button Button(Control form, string name)
		{
			return (Button)form.Controls.Find(name, true)[0];
		}

		private static void Click(Control form, string name)
		{
			Button(form, name).PerformClick();
		}

		private int Insert(string sql)
		{
			// Both statements run in one batch, so SCOPE_IDENTITY sees this insert; the cast makes
			// its numeric result an int.
			return Convert.ToInt32(SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, sql + "; SELECT CAST(SCOPE_IDENTITY() AS int)"));
		}

		private void Exec(string sql)
		{
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, sql);
		}
	}
}
