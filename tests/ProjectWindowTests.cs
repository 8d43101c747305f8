/*
 * Drives the project windows of the main MDI form against the database shared by the "SqlServer"
 * collection, where rows from earlier tests stay in place and a random suffix keeps each test's
 * names and file numbers apart. The window tests seed rows with SQL through Insert or through
 * ProjectData, open Form1, reach controls by name with Find and Check, and press buttons with
 * PerformClick. They then read back both the database, through Count and ProjectData, and the
 * labels of the ProjectForm left in front. The lock, file-number, unlock-all and fund-total tests
 * call the data layer directly, and most of them open no window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA;
using RALTEZA.Data;
using RALTEZA.Project;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The project window: a project created and edited in ProjectCreateOrUpdate and shown on the
	/// General sheet, the edit lock, the file number check, the strategic objectives, unlocking all,
	/// deleting and the money totals.
	/// </summary>
	[Collection("SqlServer")]
	public class ProjectWindowTests
	{
		/// <summary>
		/// Shared by every class in the collection; its ConnectionString is where the Insert and
		/// Count helpers run their SQL.
		/// </summary>
		private readonly SqlServerFixture fixture;

		public ProjectWindowTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ANewProjectIsStoredWithItsListsAndOpensInItsWindow()
		{
			// Unique names let FindStringExact in Check hit only these entries, even though other
			// tests have added counties and staff to the same tables.
			string suffix = Suffix();
			Insert("INSERT INTO ProjectCounty (CountyName, IsActive) VALUES (@Text, 1)", "County " + suffix);
			// The staff id is kept so it can be compared with the manager link that the save
			// stores.
			int staffId = Insert("INSERT INTO ProjectStaff ([Name], IsActive) VALUES (@Text, 1)", "Staff " + suffix);
			using (Form1 main = new Form1())
			{
				main.Show();
				ProjectCreateOrUpdate pc = new ProjectCreateOrUpdate();
				main.OpenForm(pc, "New Project");
				string fileNumber = Find(pc, "txtFileNumber").Text;
				// The new-project editor proposes a file number of two digits, a dash and three
				// digits, such as "10-042". The file number is read before saving because it is
				// the only key used to find the new project afterwards.
				Assert.Matches(@"^\d{2}-\d{3}$", fileNumber);
				Find(pc, "txtProjectName").Text = "Marsh " + suffix;
				Check(pc, "clbCounties", "County " + suffix);
				Check(pc, "clbManagers", "Staff " + suffix);
				((ComboBox)Find(pc, "cboCurrentPM")).SelectedIndex = 1;
				((Button)Find(pc, "btnSave")).PerformClick();

				// A positive id shows that the save inserted a project under the proposed number.
				int projectId = ProjectData.GetProjectIDByFileNumber(fileNumber);
				Assert.True(projectId > 0);
				// Exactly one county link is expected because only one county was ticked.
				Assert.Equal(1, Count("SELECT COUNT(*) FROM Project_ProjectCounty WHERE ProjectId = @Id", projectId));
				// Count returns any scalar as an int, so here it reads the stored manager id
				// rather than a count.
				Assert.Equal(staffId, Count("SELECT ProjectManagerId FROM Project_ProjectManager WHERE ProjectId = @Id", projectId));
				// Saving leaves a ProjectForm as the active child; this cast fails if the editor
				// is still in front.
				ProjectForm pf = (ProjectForm)main.ActiveMdiChild;
				Assert.Equal(projectId, pf.ProjectId);
				Assert.Equal("Marsh " + suffix, Find(pf, "name").Text);
				Assert.Equal(fileNumber, Find(pf, "fileNumber").Text);
				Assert.Equal("Active", Find(pf, "status").Text);
				Assert.Equal("County " + suffix, Find(pf, "county").Text);
				main.Close();
			}
		}

		[Fact]
		public void AnUpdateIsSavedAndShownInTheProjectWindow()
		{
			string suffix = Suffix();
			Insert("INSERT INTO ProjectCounty (CountyName, IsActive) VALUES (@Text, 1)", "Shore " + suffix);
			int projectId = ProjectData.InsertProject("U-" + suffix, "Dune " + suffix, "");
			using (Form1 main = new Form1())
			{
				main.Show();
				ProjectCreateOrUpdate pc = new ProjectCreateOrUpdate();
				// Update mode and the id are set before OpenForm; the next assertion shows that
				// the editor then loads the stored name.
				pc.IsUpdateMode = true;
				pc.ProjectId = projectId;
				main.OpenForm(pc, "Update: Dune " + suffix);
				Assert.Equal("Dune " + suffix, Find(pc, "txtProjectName").Text);
				Find(pc, "txtProjectName").Text = "Dune Trail " + suffix;
				Find(pc, "txtAcreage").Text = "12.5";
				((ComboBox)Find(pc, "cboStatus")).SelectedIndex = 1;
				Check(pc, "clbCounties", "Shore " + suffix);
				((Button)Find(pc, "btnSave")).PerformClick();

				Assert.Equal("Dune Trail " + suffix, ProjectData.GetProjectName(projectId));
				// Status entry 1 of the combo is stored as StatusId 1, and the window's status
				// label for it begins "Inactive - Marked inactive on".
				Assert.Equal(1, Count("SELECT StatusId FROM Project WHERE ProjectId = @Id", projectId));
				Assert.Equal(1, Count("SELECT COUNT(*) FROM Project_ProjectCounty WHERE ProjectId = @Id", projectId));
				ProjectForm pf = (ProjectForm)main.ActiveMdiChild;
				Assert.Equal("Dune Trail " + suffix, Find(pf, "name").Text);
				Assert.StartsWith("Inactive - Marked inactive on", Find(pf, "status").Text);
				// The acreage typed as "12.5" comes back as the first line of the landSize label,
				// followed by a newline.
				Assert.StartsWith("Acreage: 12.5\n", Find(pf, "landSize").Text);
				main.Close();
			}
		}

		[Fact]
		public void TheWindowThatGetsTheFocusIsTheCurrentProject()
		{
			string suffix = Suffix();
			// Two projects of one name; the second's drop-down codes are no longer in their tables.
			int first = ProjectData.InsertProject("F1-" + suffix, "Twin " + suffix, "");
			// Both windows get the same title, so they are told apart only by ProjectId.
			int second = ProjectData.InsertProject("F2-" + suffix, "Twin " + suffix, "");
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "UPDATE Project SET DynamicDD1 = 'gone', DynamicDD2 = 'gone' WHERE ProjectId = @Id", new SqlParameter("@Id", second));
			using (Form1 main = new Form1())
			{
				main.Show();
				main.OpenProject(first, "Twin " + suffix);
				main.OpenProject(second, "Twin " + suffix);
				ProjectForm secondForm = (ProjectForm)main.ActiveMdiChild;
				Assert.Equal(second, secondForm.ProjectId);
				// Another window is activated first, so that activating the second window is a
				// real change of focus.
				main.MdiChildren.First(f => f != secondForm).Activate();
				secondForm.Activate();
				// Mono raises no Activated for Activate(): the window's handler is called as Windows would.
				secondForm.ProjectForm_Activated(secondForm, EventArgs.Empty);
				Assert.Same(secondForm, main.ActiveMdiChild);
				// Child index 0 in the parent's control collection is the front of the z-order.
				Assert.Equal(0, secondForm.Parent.Controls.GetChildIndex(secondForm));
				ProjectForm pf;
				// GetCurrentProject hands back the current project window through its out
				// parameter.
				main.GetCurrentProject(out pf);
				Assert.Equal(second, pf.ProjectId);

				// Closing the window in front brings the first one to the front without MdiChildActivate.
				pf.Close();
				// DoEvents lets the close finish before the current project is read.
				Application.DoEvents();

				// After the close, CurrentProjectFocus, GetCurrentProject and
				// GlobalSettings.projectId must all name the first project.
				Assert.Equal(first, main.CurrentProjectFocus);
				main.GetCurrentProject(out pf);
				Assert.Equal(first, pf.ProjectId);
				Assert.Equal(first, GlobalSettings.projectId);
				main.Close();
			}
		}

		[Fact]
		public void AProjectLockedByOneUserIsRefusedToAnotherUntilUnlocked()
		{
			int projectId = ProjectData.InsertProject("L-" + Suffix(), "Locked", "");

			// ProjectIsLocked both checks the lock and takes it. The first call returns false and
			// leaves the project locked, so the second call returns true.
			Assert.False(ProjectData.ProjectIsLocked(projectId));
			Assert.True(ProjectData.ProjectIsLocked(projectId));
			ProjectData.UnlockProject(projectId);
			Assert.False(ProjectData.ProjectIsLocked(projectId));

			// The project window's Edit button refuses the locked project, and opens it once unlocked.
			using (Form1 main = new Form1())
			{
				main.Show();
				main.OpenProject(projectId, "Locked");
				// The loop keeps the last Button among ProjectPage's direct children; the ??
				// operator keeps the earlier match when a control is not a button.
				Button edit = null;
				foreach (Control control in Find(main.ActiveMdiChild, "ProjectPage").Controls)
				{
					edit = control as Button ?? edit;
				}
				// While the project is locked, clicking Edit must not open a second window.
				ProjectTabsTests.Answer("OK", () => edit.PerformClick());
				Assert.Single(main.MdiChildren);
				ProjectData.UnlockProject(projectId);
				edit.PerformClick();
				Assert.Equal(2, main.MdiChildren.Length);
				// Opening the editor takes the lock, and closing the editor frees it again.
				Assert.True(ProjectData.ProjectIsLocked(projectId));
				main.ActiveMdiChild.Close();
				Assert.False(ProjectData.ProjectIsLocked(projectId));
				main.Close();
			}
			// Clears the lock at the end, so the shared row is left unlocked for later tests.
			ProjectData.UnlockProject(projectId);
		}

		[Fact]
		public void AFileNumberAlreadyUsedIsRefused()
		{
			string fileNumber = "N-" + Suffix();
			int projectId = ProjectData.InsertProject(fileNumber, "Numbered", "");

			// The second argument is the project being edited. With 0, a number already stored is
			// refused. With the owner's id, the owner's own number passes. A number with "X"
			// appended is unused.
			Assert.False(ProjectData.ProjectFileNumberIsUnuique(fileNumber, 0));
			Assert.True(ProjectData.ProjectFileNumberIsUnuique(fileNumber, projectId));
			Assert.True(ProjectData.ProjectFileNumberIsUnuique(fileNumber + "X", 0));
		}

		[Fact]
		public void AnObjectiveIsAddedSavedAndDeleted()
		{
			string suffix = Suffix();
			// The returned objective id is later entered into the grid's ObjectiveID cell.
			int objectiveId = ProjectObjectiveData.ObjectiveInsert("Restore wetlands", "Wetlands " + suffix, "1.1", "Acres", 100, 1, 1, "2010");
			int projectId = ProjectData.InsertProject("O-" + suffix, "Objectives " + suffix, "");
			// Another user logs in after the objectives' data calls were first used.
			int userId = UserData.UserSave(0, "obj" + suffix, "pw", true);
			// Grants role ids 1 to 10 to the new user.
			UserData.UserRoleSave(userId, "1,2,3,4,5,6,7,8,9,10");
			// LogIn changes the static GlobalSettings for the rest of the run, and LastModifiedBy
			// is expected to hold this user's name.
			Assert.True(Login.LogIn("obj" + suffix, "pw"));
			using (Form1 main = new Form1())
			{
				main.Show();
				main.OpenProject(projectId, "Objectives " + suffix);
				ProjectForm pf = (ProjectForm)main.ActiveMdiChild;
				// Sheet 2 is selected before the objectives control is searched for.
				pf.SetTabIndex(2);
				Control objectives = pf.Controls.Find("StrategicObjectives", true)[0];
				UltraGrid grid = (UltraGrid)objectives.Controls["uwgObjectives"];
				((Button)objectives.Controls["btnAdd"]).PerformClick();
				grid.ActiveRow.Cells["ObjectiveID"].Value = objectiveId;
				grid.ActiveRow.Cells["NumberOfUnits"].Value = 7.5m;
				// While the added row is unsaved, the first main menu is disabled; the save
				// enables it again.
				Assert.False(main.Menu.MenuItems[0].Enabled);
				((Button)objectives.Controls["btnSave"]).PerformClick();

				Assert.True(main.Menu.MenuItems[0].Enabled);
				Assert.Equal(1, grid.Rows.Count);
				// The Objective column joins the objective's code and name with ": ", for example
				// "1.1: Wetlands ab12cd34".
				Assert.Equal("1.1: Wetlands " + suffix, grid.Rows[0].Cells["Objective"].Value);
				// Compared as a decimal, whatever numeric type the cell holds.
				Assert.Equal(7.5m, Convert.ToDecimal(grid.Rows[0].Cells["NumberOfUnits"].Value));
				Assert.Equal("obj" + suffix, SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, "SELECT LastModifiedBy FROM Project_ProjectObjective WHERE ProjectID = @Id", new SqlParameter("@Id", projectId)));

				// A stored row edited and then deleted is deleted at once.
				grid.ActiveRow = grid.Rows[0];
				// The unsaved change to 8 does not stop the delete: the row leaves both the grid
				// and the table without a save.
				grid.Rows[0].Cells["NumberOfUnits"].Value = 8m;
				ProjectTabsTests.Answer("Yes", () => ((Button)objectives.Controls["btnDelete"]).PerformClick());

				Assert.Equal(0, grid.Rows.Count);
				Assert.Equal(0, Count("SELECT COUNT(*) FROM Project_ProjectObjective WHERE ProjectID = @Id", projectId));
				main.Close();
			}
		}

		[Fact]
		public void UnlockAllFreesEveryLockAndDeleteRemovesTheProject()
		{
			string suffix = Suffix();
			int first = ProjectData.InsertProject("D1-" + suffix, "Delete " + suffix, "");
			int second = ProjectData.InsertProject("D2-" + suffix, "Keep " + suffix, "");
			// Called only to lock both projects; the return values are ignored.
			ProjectData.ProjectIsLocked(first);
			ProjectData.ProjectIsLocked(second);

			Assert.Equal("success", ProjectData.ProjectUnlockAll());
			// ProjectId >= first covers both new projects, because the identity values grow.
			Assert.Equal(0, Count("SELECT COUNT(*) FROM Project WHERE Locked = 1 AND ProjectId >= @Id", first));

			ProjectData.ProjectDelete(first);
			// After the delete, only the deleted project is reported as not valid.
			Assert.False(ProjectData.ProjectIsValid(first));
			Assert.True(ProjectData.ProjectIsValid(second));
		}

		[Fact]
		public void FundTotalsSumTheAuthorizationsAndTheMatchingFunds()
		{
			int projectId = ProjectData.InsertProject("M-" + Suffix(), "Funded", "");
			int orgId = Insert("INSERT INTO Organization (Organization) VALUES (@Text)", "Partner");
			// The authorizations add up to 1000 + 250.5 = 1250.5.
			foreach (decimal amount in new decimal[] { 1000m, 250.5m })
			{
				SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "INSERT INTO [Authorization] (ProjectId, AuthorizationTypeId, Amount) VALUES (@Id, 1, @Amount)",
					new SqlParameter("@Id", projectId), new SqlParameter("@Amount", amount));
			}
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "INSERT INTO MatchingFund (ProjectId, OrgId, Amount) VALUES (@Id, @OrgId, 400)",
				new SqlParameter("@Id", projectId), new SqlParameter("@OrgId", orgId));

			// "N" sums the authorizations (1250.5), "M" sums the matching funds (400), and "P"
			// sums both: 1250.5 + 400 = 1650.5.
			Assert.Equal(1250.5m, ProjectFundingData.GetFundTotal(projectId, "N"));
			Assert.Equal(400m, ProjectFundingData.GetFundTotal(projectId, "M"));
			Assert.Equal(1650.5m, ProjectFundingData.GetFundTotal(projectId, "P"));
		}

		private static string Suffix()
		{
			// Eight hex digits of a new GUID make a clash with rows left by other tests unlikely.
			return Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		private static Control Find(Control parent, string name)
		{
			// Searches all descendants and takes the first match; if no control has the name,
			// indexing the empty array throws IndexOutOfRangeException.
			return parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Ticks the entry shown as text in the editor's checked list.
		/// </summary>
		private static void Check(Control editor, string list, string text)
		{
			CheckedListBox clb = (CheckedListBox)Find(editor, list);
			// FindStringExact returns -1 when no entry matches, and SetItemChecked then throws
			// ArgumentOutOfRangeException.
			clb.SetItemChecked(clb.FindStringExact(text), true);
		}

		private int Insert(string sql, string text)
		{
			// The SELECT runs in the same batch, so SCOPE_IDENTITY gives this insert's id; the
			// CAST makes the (int) unboxing work.
			return (int)SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, sql + "; SELECT CAST(SCOPE_IDENTITY() AS int)", new SqlParameter("@Text", text));
		}

		private int Count(string sql, int id)
		{
			// When the query returns no row, ExecuteScalar gives null, and Convert.ToInt32 turns
			// that into 0.
			return Convert.ToInt32(SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, sql, new SqlParameter("@Id", id)));
		}
	}
}
