/*
 * Exercises the Contracts-menu logs, the grid filter, the Excel export and fund substitution
 * against the fixture's SQL Server database. The constructor logs in as admin, so every test runs
 * as that user. Each test seeds projects, organizations, contracts and funding rows through inline
 * SQL that returns SCOPE_IDENTITY. It then opens a form, edits grid cells, presses buttons found
 * by name, and checks the grid or the saved rows. Message boxes are answered through
 * ProjectTabsTests.Answer. The suffix keeps contract numbers unique, so Row finds this test's rows
 * among any existing data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.ApplicationBlocks.Data;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using RALTEZA;
using RALTEZA.Contract;
using RALTEZA.Data;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Contracts menu's logs and fund substitution, as the logged-in administrator (who holds the contracts roles).
	/// </summary>
	[Collection("SqlServer")]
	public class ContractLogTests
	{
		/// <summary>
		/// Supplies the connection string for every direct query here.
		/// </summary>
		private readonly SqlServerFixture fixture;
		/// <summary>
		/// Eight hex characters from a new GUID, new for each test. They are appended to contract
		/// numbers and names.
		/// </summary>
		private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

		public ContractLogTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
			// Runs before each test, because xUnit constructs the class once per test. A failed
			// login stops the test here.
			Assert.True(Login.LogIn("admin", "admin"));
		}

		[Fact]
		public void TheAmendmentsLogListsANewContractAndAnAmendmentAndKeepsASavedTrackingDate()
		{
			int projectId = AddProject();
			int newContract = AddContract(projectId, "N-" + suffix, null);
			int amended = AddContract(projectId, "M-" + suffix, null);
			// Adds amendment 1 to the second contract. The trailing SELECT 0 gives Scalar a value
			// to return.
			Scalar("INSERT INTO Amendment (ContractId, AmendmentNumber) VALUES (@p0, '1'); SELECT 0", amended);

			using (AmendmentsLog log = new AmendmentsLog())
			{
				log.Show();
				UltraGrid grid = (UltraGrid)log.Controls["uwgContract"];
				UltraGridRow row = Row(grid, "N-" + suffix);
				// A contract with no amendment is still listed, with a null AmendmentId.
				Assert.Equal(DBNull.Value, row.Cells["AmendmentId"].Value);
				Assert.Equal("1", Row(grid, "M-" + suffix).Cells["AmendmentNumber"].Value);

				grid.ActiveRow = row;
				// Setting a tracking date on the unamended contract and saving writes an Amendment
				// row for it. The query below reads that row back.
				row.Cells["LegalDate"].Value = new DateTime(2026, 3, 2);
				((Button)log.Controls["btnSave"]).PerformClick();

				Assert.Equal(new DateTime(2026, 3, 2), Row(grid, "N-" + suffix).Cells["LegalDate"].Value);
				Assert.Equal(new DateTime(2026, 3, 2), Scalar("SELECT LegalDate FROM Amendment WHERE ContractId = @p0", newContract));
				log.Close();
			}
		}

		[Fact]
		public void ARowTickedRemoveAndSavedLeavesTheLogButNotTheContract()
		{
			int contractId = AddContract(AddProject(), "R-" + suffix, null);
			using (AmendmentsLog log = new AmendmentsLog())
			{
				log.Show();
				UltraGrid grid = (UltraGrid)log.Controls["uwgContract"];
				UltraGridRow row = Row(grid, "R-" + suffix);
				grid.ActiveRow = row;
				// Ticking RemoveRow and saving takes the row off the log. The ContractDetails row
				// still counts 1.
				row.Cells["RemoveRow"].Value = true;
				((Button)log.Controls["btnSave"]).PerformClick();

				// Row returns null when no row has the number.
				Assert.Null(Row(grid, "R-" + suffix));
				Assert.Equal(1, Scalar("SELECT COUNT(*) FROM ContractDetails WHERE ContractId = @p0", contractId));

				// A row edited and then deleted, with nothing selected, leaves the log on save.
				AddContract(AddProject(), "E-" + suffix, null);
				((Button)log.Controls["btnRefresh"]).PerformClick();
				grid.ActiveRow = Row(grid, "E-" + suffix);
				grid.ActiveRow.Cells["Notes"].Value = "gone";
				// Answer replies Yes to the confirmation that btnDelete raises.
				ProjectTabsTests.Answer("Yes", () => ((Button)log.Controls["btnDelete"]).PerformClick());
				((Button)log.Controls["btnSave"]).PerformClick();
				Assert.Null(Row(grid, "E-" + suffix));
				log.Close();
			}
		}

		[Fact]
		public void TheCompleteContractLogSavesStatusManagerAndFlag()
		{
			int projectId = AddProject();
			int contractId = AddContract(projectId, "C-" + suffix, DateTime.Today.AddYears(-1));
			// The identity is cast to int so that the scalar unboxes as int.
			int statusId = (int)Scalar("INSERT INTO ContractStatus (StatusCode) VALUES (@p0); SELECT CAST(SCOPE_IDENTITY() AS int)", "Monitoring " + suffix);
			int staffId = (int)Scalar("INSERT INTO ProjectStaff ([Name]) VALUES (@p0); SELECT CAST(SCOPE_IDENTITY() AS int)", "Manager " + suffix);

			using (CompleteContractLog log = new CompleteContractLog())
			{
				log.Show();
				UltraGrid grid = (UltraGrid)log.Controls["uwgCompleteContractLog"];
				UltraGridRow row = Row(grid, "C-" + suffix);
				grid.ActiveRow = row;
				// The StatusCode cell takes the status id, which the save stores as
				// ContractStatusId.
				row.Cells["StatusCode"].Value = statusId;
				row.Cells["ProjectManagerId"].Value = staffId;
				row.Cells["isFlagged"].Value = true;
				row.Cells["FlagNote"].Value = "check the claim";
				((Button)log.Controls["btnSave"]).PerformClick();
				log.Close();
			}

			DataRow saved = SqlHelper.ExecuteDataset(fixture.ConnectionString, CommandType.Text,
				"SELECT ContractStatusId, ProjectManagerId, isFlagged, FlagNote FROM ContractDetails WHERE ContractId = @p0", new SqlParameter("@p0", contractId)).Tables[0].Rows[0];
			Assert.Equal(statusId, saved["ContractStatusId"]);
			Assert.Equal(staffId, saved["ProjectManagerId"]);
			Assert.Equal(true, saved["isFlagged"]);
			Assert.Equal("check the claim", saved["FlagNote"]);
			// The contract's manager becomes one of the project's managers.
			Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Project_ProjectManager WHERE ProjectId = @p0 AND ProjectManagerId = @p1", projectId, staffId));
		}

		[Fact]
		public void AGridFilterHidesTheRowsThatDoNotMatchAndSeeAllBringsThemBack()
		{
			int projectId = AddProject();
			AddContract(projectId, "F1-" + suffix, null);
			AddContract(projectId, "F2-" + suffix, null);
			AddContract(projectId, "F3-" + suffix, null);
			using (AmendmentsLog log = new AmendmentsLog())
			{
				log.Show();
				UltraGrid grid = (UltraGrid)log.Controls["uwgContract"];
				Label lblFilter = (Label)log.Controls["lblFilter"];
				// The row count before filtering, kept for the check after See All.
				int all = Shown(grid);
				Assert.True(all >= 3);

				using (GridFilter filter = new GridFilter(grid, lblFilter, (Label)log.Controls["lblFilterOn"], log.Text))
				{
					filter.Show();
					((ComboBox)filter.Controls["cmbColumn"]).SelectedItem = "Contract Number";
					((ComboBox)filter.Controls["cmbOperator"]).SelectedItem = "equals";
					// The value is typed in lower case while the stored number is upper case. The
					// equals filter therefore ignores case: f2- matches F2-.
					filter.Controls["txtValue"].Text = "f2-" + suffix;
					((Button)filter.Controls["btnOK"]).PerformClick();
				}

				Assert.Equal(1, Shown(grid));
				// The label shows the column, the operator and the quoted value.
				Assert.Equal("Contract Number equals 'f2-" + suffix + "'", lblFilter.Text);
				// Refresh keeps the filter; See All Records clears it.
				((Button)log.Controls["btnRefresh"]).PerformClick();
				Assert.Equal(1, Shown(grid));

				// Delete on the row shown, answered No, leaves it through a later save.
				grid.ActiveRow = Row(grid, "F2-" + suffix);
				grid.ActiveRow.Selected = true;
				ProjectTabsTests.Answer("No", () => ((Button)log.Controls["btnDelete"]).PerformClick());
				((Button)log.Controls["btnSave"]).PerformClick();
				// Answered No, the row stays after the save, and one row is still shown.
				Assert.Equal(1, Shown(grid));
				// Answered Yes, it goes, and the filter then hides every row left.
				Row(grid, "F2-" + suffix).Selected = true;
				ProjectTabsTests.Answer("Yes", () => ((Button)log.Controls["btnDelete"]).PerformClick());
				// The deleted row was the only match, so the filter leaves no row shown.
				Assert.Equal(0, Shown(grid));
				// With every row hidden, First and Last find no row to stop at.
				foreach (UltraGridRow row in grid.Rows)
				{
					row.Hidden = true;
				}
				// Both handlers run with every row hidden, and the test requires only that neither
				// throws.
				GridManager.FirstButtonHandler(grid);
				GridManager.LastButtonHandler(grid);

				((Button)log.Controls["btnSeeAll"]).PerformClick();
				// Every row but the deleted one comes back, giving all - 1, and the filter label
				// is cleared.
				Assert.Equal(all - 1, Shown(grid));
				Assert.Equal("", lblFilter.Text);
				log.Close();
			}
		}

		[Fact]
		public void TheExportWritesAReadableXlsOfTheShownColumnsAndRows()
		{
			AddContract(AddProject(), "X-" + suffix, DateTime.Today.AddDays(-10));
			// Each test gets its own temp file, named with the suffix.
			string file = Path.Combine(Path.GetTempPath(), "ralteza_export_" + suffix + ".xls");
			using (CompleteContractLog log = new CompleteContractLog())
			{
				log.Show();
				UltraGrid grid = (UltraGrid)log.Controls["uwgCompleteContractLog"];
				// Export's own call once the save dialog has given the file name (GlobalCode is internal).
				typeof(Form1).Assembly.GetType("RALTEZA.GlobalCode").GetMethod("ExportGridToExcel").Invoke(null, new object[] { grid, file });
				log.Close();
			}
			try
			{
				using (FileStream stream = File.OpenRead(file))
				{
					// HSSFWorkbook reads the .xls format, so opening the file shows it is a
					// readable workbook.
					ISheet sheet = new HSSFWorkbook(stream).GetSheetAt(0);
					IRow header = sheet.GetRow(0);
					Assert.Equal("Contract Number", header.GetCell(0).StringCellValue);
					// Hidden key columns such as ContractId and DirtyFlag are not exported.
					Assert.DoesNotContain(header.Cells, c => c.StringCellValue == "ContractId" || c.StringCellValue == "DirtyFlag");
					// Rows 1 to LastRowNum hold data, and their column 0 holds the contract
					// number.
					Assert.Contains(Enumerable.Range(1, sheet.LastRowNum).Select(i => sheet.GetRow(i).GetCell(0).StringCellValue), v => v == "X-" + suffix);
				}
			}
			finally
			{
				// The file is removed even when an assertion fails.
				File.Delete(file);
			}
		}

		[Fact]
		public void AFundSubstitutionMovesTheAmountToTheNewFundSource()
		{
			int[] ids = AddFundedContract();
			int contractId = ids[0], oldFund = ids[1], newFund = ids[2], reserveId = ids[3];
			using (FundSubstitute form = new FundSubstitute(contractId))
			{
				form.Show();
				UltraGrid funds = (UltraGrid)form.Controls.Find("uwgContractFund", true)[0];
				UltraGrid authorizations = (UltraGrid)form.Controls.Find("uwgAuthorization", true)[0];
				// Marks 500 to be taken off the old fund.
				funds.Rows[0].Cells["DisencumberAmount"].Value = 500m;
				// Closing and saving while no new source is picked is refused, and the form stays open.
				ProjectTabsTests.Answer("Yes", () => ProjectTabsTests.Answer("OK", () => form.Close()));
				Assert.False(form.IsDisposed);
				funds.Rows[0].Cells["NewFundId"].Value = newFund;
				authorizations.Rows[0].Cells["SubstitutedAmount"].Value = 500m;
				((Button)form.Controls.Find("btnSaveAuthorization", true)[0]).PerformClick();
				form.Close();
			}

			// 8,000 minus 500 leaves 7,500 on the old fund. The new fund gets its own 500 row,
			// with the liquidation date of its funding source.
			Assert.Equal(7500m, Scalar("SELECT ContractedAmount FROM ContractFund WHERE ContractId = @p0 AND FundId = @p1", contractId, oldFund));
			Assert.Equal(500m, Scalar("SELECT ContractedAmount FROM ContractFund WHERE ContractId = @p0 AND FundId = @p1", contractId, newFund));
			Assert.Equal(new DateTime(2030, 6, 30), Scalar("SELECT LiquidationDate FROM ContractFund WHERE ContractId = @p0 AND FundId = @p1", contractId, newFund));
			// The invoice detail records the disencumbrance as a negative amount, -500.
			Assert.Equal(-500m, Scalar("SELECT DisencumberAmount FROM InvoiceDetail WHERE ContractId = @p0 AND FundId = @p1", contractId, oldFund));
			// The 1,500 reservation on the old source drops by 500 to 1,000, and a 500 reservation
			// is made on the new source.
			Assert.Equal(1000m, Scalar("SELECT Amount FROM ReservEncumb WHERE ReservEncumbID = @p0", reserveId));
			Assert.Equal(500m, Scalar("SELECT Amount FROM ReservEncumb WHERE FundId = @p0", newFund));
		}

		/// <summary>
		/// Save's steps run in the named transaction "Substitute" as FundSubstitute runs them; a reservation
		/// that is gone fails, and the rollback leaves none of the earlier steps written.
		/// </summary>
		[Fact]
		public void AFailingSubstitutionStepLeavesNothingWritten()
		{
			int[] ids = AddFundedContract();
			int contractId = ids[0], oldFund = ids[1], newFund = ids[2];
			// The contract has a single ContractFund row, the one on the old fund.
			int contractFundId = (int)Scalar("SELECT ContractFundId FROM ContractFund WHERE ContractId = @p0", contractId);
			using (SqlConnection connection = new SqlConnection(fixture.ConnectionString))
			{
				connection.Open();
				// The transaction is named, so that Rollback can name it too.
				SqlTransaction transaction = connection.BeginTransaction("Substitute");
				// Each earlier step reports success inside the open transaction.
				Assert.Equal("success", ContractData.InvoiceDetailInsert(transaction, contractId, DateTime.Today.ToString("yyyy-MM-dd"), 0m, "1", null, DateTime.Today.ToString("MM/dd/yyyy"), 0, 0, 10m, 0, 7500m, null, null, null, null, null, null, "substitution of funds", null, "0", oldFund, "substitution of funds", -500m));
				Assert.Equal("success", ContractData.ContractFundUpdate(transaction, contractFundId, oldFund.ToString(), 7500m, 7500m, DBNull.Value, 500m, false));
				Assert.Equal("success", ContractData.ContractFundInsert(transaction, newFund.ToString(), 500m, 500m, new DateTime(2030, 6, 30), 0m, contractId, false));
				// Reservation id -1 stands for the reservation that is gone, so this step reports
				// something other than success.
				Assert.NotEqual("success", ProjectFundingData.ReservEncumbUpdate(transaction, -1, oldFund, 0, DateTime.Today, 1000m, 0m, "", ""));
				transaction.Rollback("Substitute");
			}

			// After the rollback, nothing remains of the three successful steps. There is no
			// invoice detail, the 8,000 is unchanged, and there is still one ContractFund row.
			Assert.Equal(0, Scalar("SELECT COUNT(*) FROM InvoiceDetail WHERE ContractId = @p0", contractId));
			Assert.Equal(8000m, Scalar("SELECT ContractedAmount FROM ContractFund WHERE ContractFundId = @p0", contractFundId));
			Assert.Equal(1, Scalar("SELECT COUNT(*) FROM ContractFund WHERE ContractId = @p0", contractId));
		}

		/// <summary>
		/// A contract with 8,000.00 on an old fund source, a new fund source (liquidation 6/30/2030), and an
		/// authorization of its project reserved 1,500.00 on the old source: contract, old fund, new fund, reservation.
		/// </summary>
		private int[] AddFundedContract()
		{
			int projectId = AddProject();
			int contractId = AddContract(projectId, "S-" + suffix, null);
			int year = (int)Scalar("INSERT INTO FiscalYear (Years) VALUES ('2025/26'); SELECT CAST(SCOPE_IDENTITY() AS int)");
			// FundNumber is built in SQL as O- or N- followed by the suffix bound as @p1.
			int oldFund = (int)Scalar("INSERT INTO FundingSource (FiscalYearID, FundNumber, Source, LiquidDate) VALUES (@p0, 'O-' + @p1, 'Bond', '2027-06-30'); SELECT CAST(SCOPE_IDENTITY() AS int)", year, suffix);
			int newFund = (int)Scalar("INSERT INTO FundingSource (FiscalYearID, FundNumber, Source, LiquidDate) VALUES (@p0, 'N-' + @p1, 'General', '2030-06-30'); SELECT CAST(SCOPE_IDENTITY() AS int)", year, suffix);
			Scalar("INSERT INTO ContractFund (ContractId, FundId, ContractedAmount) VALUES (@p0, @p1, 8000); SELECT 0", contractId, oldFund);
			int authorization = (int)Scalar("INSERT INTO [Authorization] (ProjectId, AuthorizationTypeId, Amount) VALUES (@p0, 1, 1500); SELECT CAST(SCOPE_IDENTITY() AS int)", projectId);
			// The reservation is on the old fund for the project's authorization.
			int reserve = (int)Scalar("INSERT INTO ReservEncumb (FundId, AuthorizationId, ReserveDate, Amount) VALUES (@p0, @p1, '2025-09-01', 1500); SELECT CAST(SCOPE_IDENTITY() AS int)", oldFund, authorization);
			return new int[] { contractId, oldFund, newFund, reserve };
		}

		private int AddProject()
		{
			// FileNumber is L plus ten GUID hex characters, unique on each call, so a test may add
			// several projects.
			return (int)Scalar("INSERT INTO Project (FileNumber, ProjectName) VALUES (@p0, @p1); SELECT CAST(SCOPE_IDENTITY() AS int)", "L" + Guid.NewGuid().ToString("N").Substring(0, 10), "Log project " + suffix);
		}

		private int AddContract(int projectId, string number, DateTime? completion)
		{
			// Each contract gets a new organization of its own.
			int orgId = (int)Scalar("INSERT INTO Organization (Organization) VALUES (@p0); SELECT CAST(SCOPE_IDENTITY() AS int)", "Grantee " + suffix);
			// A missing completion date is sent as DBNull, so the column is stored as SQL NULL.
			return (int)Scalar("INSERT INTO ContractDetails (ProjectId, ContractNumber, OrgId, CompletionDate) VALUES (@p0, @p1, @p2, @p3); SELECT CAST(SCOPE_IDENTITY() AS int)",
				projectId, number, orgId, completion.HasValue ? (object)completion.Value : DBNull.Value);
		}

		private object Scalar(string sql, params object[] values)
		{
			// Values bind in order as @p0, @p1 and so on. The raw scalar is returned, which is
			// null when the query gives no row.
			return SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, sql, values.Select((v, i) => new SqlParameter("@p" + i, v)).ToArray());
		}

		private static UltraGridRow Row(UltraGrid grid, string contractNumber)
		{
			// Returns null when no row has the number, which the tests use to show that a row is
			// gone.
			return grid.Rows.Cast<UltraGridRow>().FirstOrDefault(r => (string)r.Cells["ContractNumber"].Value == contractNumber);
		}

		/// <summary>
		/// The rows the user sees in the grid.
		/// </summary>
		private static int Shown(UltraGrid grid)
		{
			// Counts the rows of the first DataGridView among the grid's child controls, and
			// throws when there is none.
			return grid.Controls.OfType<DataGridView>().First().Rows.Count;
		}
	}
}
