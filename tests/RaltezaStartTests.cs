/*
 * Checks logging in with the seeded users, the main form's reuse of an open child in OpenForm, and
 * the project search, all on the shared collection database. Login state is held in static
 * GlobalSettings, so the login tests first clear it with LogOut and then read the flags that LogIn
 * sets. OpenForm brings back an open child only when both the title and the form type match. The
 * search test inserts its projects directly with SQL and reads the result table after
 * FindProjects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA;
using RALTEZA.Project;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Part 002's start: the login, the MDI parent's OpenForm and finding a project.
	/// </summary>
	[Collection("SqlServer")]
	public class RaltezaStartTests
	{
		/// <summary>
		/// Provides the connection string used by AddProject.
		/// </summary>
		private readonly SqlServerFixture fixture;

		public RaltezaStartTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// Forgets the logged-in user and every role flag.
		/// </summary>
		private static void LogOut()
		{
			// GlobalSettings is static, and other test classes log in, so the flags must be
			// cleared before anything is asserted about them.
			GlobalSettings.UserId = 0;
			GlobalSettings.UserName = "";
			GlobalSettings.userid = "";
			GlobalSettings.IsAdministrator = false;
			GlobalSettings.IsProjectManager = false;
			GlobalSettings.IsContractsManager = false;
			GlobalSettings.IsContractsStaff = false;
			GlobalSettings.IsAccountingManager = false;
			GlobalSettings.IsNCRegionalManager = false;
			GlobalSettings.IsBayRegionalManager = false;
			GlobalSettings.IsCCRegionalManager = false;
			GlobalSettings.IsSCRegionalManager = false;
			GlobalSettings.IsOPCRegionalManager = false;
		}

		[Fact]
		public void LoggingInWithTheSeededUserSetsTheRoleFlags()
		{
			LogOut();

			// The seeded user admin with password admin must succeed.
			Assert.True(Login.LogIn("admin", "admin"));

			Assert.True(GlobalSettings.UserId > 0);
			Assert.Equal("admin", GlobalSettings.UserName);
			Assert.Equal("admin", GlobalSettings.userid);
			// The seeded administrator holds all ten roles.
			Assert.True(GlobalSettings.IsAdministrator);
			Assert.True(GlobalSettings.IsProjectManager);
			Assert.True(GlobalSettings.IsContractsManager);
			Assert.True(GlobalSettings.IsContractsStaff);
			Assert.True(GlobalSettings.IsAccountingManager);
			Assert.True(GlobalSettings.IsNCRegionalManager);
			Assert.True(GlobalSettings.IsBayRegionalManager);
			Assert.True(GlobalSettings.IsCCRegionalManager);
			Assert.True(GlobalSettings.IsSCRegionalManager);
			Assert.True(GlobalSettings.IsOPCRegionalManager);
		}

		[Fact]
		public void AWrongPasswordIsRefused()
		{
			LogOut();

			// Both a wrong password and an unknown user name are refused.
			Assert.False(Login.LogIn("admin", "not the password"));
			Assert.False(Login.LogIn("nobody", "admin"));

			// A refused login leaves the cleared values untouched.
			Assert.Equal(0, GlobalSettings.UserId);
			Assert.Equal("", GlobalSettings.UserName);
			Assert.False(GlobalSettings.IsAdministrator);
		}

		[Fact]
		public void OpenFormWithATitleAlreadyOpenBringsThatChildToTheFront()
		{
			using (Form1 main = new Form1())
			{
				main.Show();
				Form first = new Form();
				main.OpenForm(first, "Same title");
				Form other = new Form();
				main.OpenForm(other, "Other title");
				// DoEvents lets activation settle before ActiveMdiChild is read.
				Application.DoEvents();
				Assert.Same(other, main.ActiveMdiChild);

				Form second = new Form();
				// A second form of the same type under an open title is not added: it ends up
				// disposed, and the earlier window comes to the front with its title unchanged.
				main.OpenForm(second, "Same title");
				Application.DoEvents();

				// Two children remain: first and other.
				Assert.Equal(2, main.MdiChildren.Length);
				Assert.True(second.IsDisposed);
				Assert.Same(first, main.ActiveMdiChild);
				Assert.Equal("Same title", first.Text);

				// A form of another type under that title is a window of its own.
				Form otherKind = new OtherKindOfForm();
				main.OpenForm(otherKind, "Same title");
				Application.DoEvents();

				Assert.Equal(3, main.MdiChildren.Length);
				Assert.False(otherKind.IsDisposed);
				Assert.Same(otherKind, main.ActiveMdiChild);
				main.Close();
			}
		}

		/// <summary>
		/// Differs from Form only in its type, which is enough for OpenForm to give it a window of
		/// its own.
		/// </summary>
		private class OtherKindOfForm : Form
		{
		}

		[Fact]
		public void FindingAProjectByPartOfItsNameListsIt()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			AddProject("T1-" + suffix, "Upper Lagoon " + suffix + " Restoration");
			AddProject("T2-" + suffix, "Ridge Trail " + suffix);

			using (ProjectSearch search = new ProjectSearch())
			{
				search.Show();
				// The lower-case "lagoon" finds "Upper Lagoon", so the match is on part of the
				// name and ignores case; the Ridge Trail project lacks the word and is not listed.
				search.ProjectNameText = "lagoon " + suffix;
				search.FindProjects();

				DataTable found = search.Projects;
				Assert.Equal(1, found.Rows.Count);
				Assert.Equal("T1-" + suffix, found.Rows[0]["FileNumber"]);
				Assert.Equal("Upper Lagoon " + suffix + " Restoration", found.Rows[0]["ProjectName"]);
				// A project stored with StatusId 0 is listed as "Active".
				Assert.Equal("Active", found.Rows[0]["Status"]);
				search.Close();
			}
		}

		private void AddProject(string fileNumber, string projectName)
		{
			// StatusId 0 is given so that the search reports the project as "Active".
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text,
				"INSERT INTO Project (FileNumber, ProjectName, StatusId) VALUES (@FileNumber, @ProjectName, 0)",
				new SqlParameter("@FileNumber", fileNumber), new SqlParameter("@ProjectName", projectName));
		}
	}
}
