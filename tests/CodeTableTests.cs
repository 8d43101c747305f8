using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA.Project;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The code tables the main menu opens: a project status added and renamed in the grid is saved.
	/// </summary>
	[Collection("SqlServer")]
	public class CodeTableTests
	{
		private readonly SqlServerFixture fixture;

		public CodeTableTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void AProjectStatusAddedAndRenamedInTheGridIsSaved()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			using (CodeTableAdmin admin = new CodeTableAdmin(CodeTableAdmin.CodeTable.ProjectStatus))
			{
				admin.Show();
				UltraGrid grid = (UltraGrid)admin.Controls["uwgList"];
				((Button)admin.Controls["btnAdd"]).PerformClick();
				grid.ActiveRow.Cells["Status"].Value = "Proposed " + suffix;
				((Button)admin.Controls["btnSave"]).PerformClick();

				int statusId = StatusId("Proposed " + suffix);
				Assert.True(statusId > 3);

				// The saved list is loaded again; the user picks the new row and renames it.
				foreach (UltraGridRow row in grid.Rows)
				{
					if ((int)row.Cells["StatusId"].Value == statusId)
					{
						grid.ActiveRow = row;
						row.Cells["Status"].Value = "Planned " + suffix;
					}
				}
				((Button)admin.Controls["btnSave"]).PerformClick();

				Assert.Equal(statusId, StatusId("Planned " + suffix));
				Assert.Equal(-1, StatusId("Proposed " + suffix));
				admin.Close();
			}
		}

		private int StatusId(string status)
		{
			object id = SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text,
				"SELECT StatusId FROM ProjectStatus WHERE Status = @Status", new SqlParameter("@Status", status));
			return id == null ? -1 : (int)id;
		}
	}
}
