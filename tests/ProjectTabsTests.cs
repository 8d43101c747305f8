/*
 * These tests drive four tabs of a project's window against the shared SQL Server fixture: funding
 * authorizations with matching funds, images, related projects and file links. Each test makes
 * fresh projects with NewProject. It then either opens the project window in Form1 or hosts a
 * single control on a plain form. Buttons are pressed through Click, and stored rows are checked
 * with Scalar, which maps DBNull to null. Confirmation and error boxes are answered by Answer,
 * which polls open forms on a timer while the action runs and returns the box's text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DataGridButton;
using Infragistics.Win.UltraWinGrid;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA;
using RALTEZA.Authorization;
using RALTEZA.Data;
using RALTEZA.Links;
using RALTEZA.Project;
using RALTEZA.ProjectImages;
using RALTEZA.RelatedProjects;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The project window's Funding, Images, Related Projects and Links tabs, each hosted on a form
	/// of its own for a project made by SQL.
	/// </summary>
	[Collection("SqlServer")]
	public class ProjectTabsTests
	{
		private readonly SqlServerFixture fixture;

		public ProjectTabsTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void AuthorizationsAndMatchingFundsAreAddedEditedAndDeletedWithTheTotals()
		{
			int projectId = NewProject();
			int typeId = Insert("INSERT INTO AuthorizationType (AuthorizationType, IsActive) VALUES ('Board', 1)");
			int orgId = Insert("INSERT INTO Organization (Organization) VALUES ('Land Trust')");
			using (Form1 main = new Form1())
			{
				// The Funding tab of the project's window, whose General sheet shows the totals too.
				main.Show();
				main.OpenProject(projectId, "Funding");
				ProjectForm window = (ProjectForm)main.ActiveMdiChild;
				window.SetTabIndex(3);
				Authorizations funding = window.FundingControl;
				UltraGrid grid = (UltraGrid)funding.Controls["uwgAuthorizations"];
				Click(funding, "btnAdd");
				grid.ActiveRow.Cells["AuthorizationTypeId"].Value = typeId;
				// The amount goes in as text and is stored as the decimal 1000; the next line
				// checks that the unsaved edit marks the grid dirty.
				grid.ActiveRow.Cells["Amount"].Value = "1000";
				Assert.True(funding.GridDirty);
				Click(funding, "btnSave");
				Assert.Equal(1000m, Scalar("SELECT Amount FROM [Authorization] WHERE ProjectId = " + projectId));
				// The window's total is found at any depth, with the saved 1000 shown as
				// $1,000.00.
				Assert.Equal("$1,000.00", window.Controls.Find("totalContribution", true)[0].Text);

				Control matching = funding.Controls["matchingFunds"];
				Click(matching, "btnAdd");
				UltraGrid matchingGrid = (UltraGrid)matching.Controls["uwgMatchingFunds"];
				matchingGrid.ActiveRow.Cells["OrgId"].Value = orgId;
				matchingGrid.ActiveRow.Cells["Amount"].Value = "500";
				Click(matching, "btnSave");
				Assert.Equal(500m, Scalar("SELECT Amount FROM MatchingFund WHERE ProjectId = " + projectId));
				// Worked total: 1000 authorized plus 500 matching gives a project cost of
				// $1,500.00.
				Assert.Equal("Total Project Cost: $1,500.00", funding.Controls["lblProjectTotal"].Text);
				Assert.Equal("$500.00", window.Controls.Find("totalMatching", true)[0].Text);

				grid.ActiveRow = grid.Rows[0];
				grid.ActiveRow.Cells["Amount"].Value = "1200";
				Click(funding, "btnSave");
				Assert.Equal(1200m, Scalar("SELECT Amount FROM [Authorization] WHERE ProjectId = " + projectId));
				// After the edit to 1200, the authorized label follows the stored amount.
				Assert.Equal("Total Authorized: $1,200.00", funding.Controls["lblAuthorizedTotal"].Text);

				grid.ActiveRow = grid.Rows[0];
				// Both deletes ask for confirmation and are answered Yes; afterwards the rows are
				// gone, the cost is $0.00 and the grid is no longer dirty.
				Answer("Yes", () => Click(funding, "btnDelete"));
				matchingGrid.ActiveRow = matchingGrid.Rows[0];
				Answer("Yes", () => Click(matching, "btnDelete"));
				Assert.Null(Scalar("SELECT Amount FROM [Authorization] WHERE ProjectId = " + projectId));
				Assert.Null(Scalar("SELECT Amount FROM MatchingFund WHERE ProjectId = " + projectId));
				Assert.Equal("Total Project Cost: $0.00", funding.Controls["lblProjectTotal"].Text);
				Assert.False(funding.GridDirty);
				main.Close();
			}
		}

		[Fact]
		public void AnImageIsAddedCaptionedAndDeleted()
		{
			int projectId = NewProject();
			// The file gets a random name in the temp folder, and the finally block deletes it
			// whatever the outcome.
			string file = Path.Combine(Path.GetTempPath(), "ralteza-" + Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap bitmap = new Bitmap(2, 2))
			{
				bitmap.Save(file, ImageFormat.Png);
			}
			try
			{
				using (Form host = Host(new Images(projectId)))
				{
					Images images = (Images)host.Controls[0];
					Click(images, "btnAdd");
					Assert.Equal(images._AddMode, images._mode);
					images.Controls["txtFile"].Text = file;
					Click(images, "btnSave");
					// The stored image is the file's exact bytes, and its name is the file name
					// without the folder.
					Assert.Equal(File.ReadAllBytes(file), (byte[])Scalar("SELECT Image FROM ProjectImage WHERE ProjectId = " + projectId));
					Assert.Equal(Path.GetFileName(file), Scalar("SELECT Name FROM ProjectImage WHERE ProjectId = " + projectId));

					images.Controls["txtCaption"].Text = "The marsh at dawn";
					images.Controls["txtCredit"].Text = "J. Smith";
					// Editing the caption and credit puts the control in edit mode; the following
					// save returns it to mode 0.
					Assert.Equal(images._EditMode, images._mode);
					Click(images, "btnSave");
					Assert.Equal("The marsh at dawn", Scalar("SELECT Caption FROM ProjectImage WHERE ProjectId = " + projectId));
					Assert.Equal("J. Smith", Scalar("SELECT ImageCredit FROM ProjectImage WHERE ProjectId = " + projectId));
					Assert.Equal(0, images._mode);

					// This delete box is answered OK rather than Yes.
					Answer("OK", () => Click(images, "btnDelete"));
					Assert.Null(Scalar("SELECT ImageId FROM ProjectImage WHERE ProjectId = " + projectId));
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void ARelatedProjectIsAddedAndDeleted()
		{
			int projectId = NewProject();
			int otherId = NewProject();
			int relTypeId = Insert("INSERT INTO RelType (RelType, IsActive) VALUES ('Phase', 1)");
			using (Form host = Host(new RelatetProjectList(projectId)))
			{
				Control list = host.Controls[0];
				UltraGrid grid = (UltraGrid)list.Controls["uwgRelated"];
				Click(list, "btnAdd");
				// The related project is picked by its file number; the save fills in its id, and
				// the grid shows its name.
				grid.ActiveRow.Cells["FileNumber"].Value = Scalar("SELECT FileNumber FROM Project WHERE ProjectId = " + otherId);
				grid.ActiveRow.Cells["RelTypeId"].Value = relTypeId;
				grid.ActiveRow.Cells["Notes"].Value = "second phase";
				Click(list, "btnSave");
				Assert.Equal(otherId, Scalar("SELECT RelatedProjectId FROM RelatedProject WHERE ProjectId = " + projectId + " AND RelTypeId = " + relTypeId + " AND Notes = 'second phase'"));
				Assert.Equal(Scalar("SELECT ProjectName FROM Project WHERE ProjectId = " + otherId), grid.Rows[0].Cells["ProjectName"].Value);

				grid.ActiveRow = grid.Rows[0];
				Answer("Yes", () => Click(list, "btnDelete"));
				Assert.Null(Scalar("SELECT RecordId FROM RelatedProject WHERE ProjectId = " + projectId));
			}
		}

		[Fact]
		public void ALinkIsAddedItsDescriptionEditedAndDeleted()
		{
			int projectId = NewProject();
			using (AddLink add = new AddLink(projectId))
			{
				add.Show();
				add.Controls["txtFilePath"].Text = "/srv/projects/plan.pdf";
				add.Controls["txtDescription"].Text = "Site plan";
				Click(add, "btnSave");
				Assert.Equal(DialogResult.OK, add.DialogResult);
			}
			// LinkId comes back as an int, so it is unboxed directly.
			int linkId = (int)Scalar("SELECT LinkId FROM ProjectLink WHERE ProjectId = " + projectId + " AND FilePath = '/srv/projects/plan.pdf' AND Description = 'Site plan'");

			// A long description is saved through the edit dialog and then shown in the link list.
			string draft = "Site plan, second draft, with the trail from the parking lot round the marsh, the new boardwalk and the two overlooks on the dunes";
			using (EditLinkDescription edit = new EditLinkDescription(linkId, "/srv/projects/plan.pdf", "Site plan"))
			{
				edit.Show();
				edit.Controls["txtDescription"].Text = draft;
				Click(edit, "btnSave");
				Assert.Equal(DialogResult.OK, edit.DialogResult);
			}
			Assert.Equal(draft, Scalar("SELECT Description FROM ProjectLink WHERE LinkId = " + linkId));

			using (Form host = Host(new LinkList(projectId)))
			{
				Control list = host.Controls[0];
				DataGrid grid = (DataGrid)list.Controls["dgLinks"];
				// Row 0, column 2 of the DataGrid holds the description.
				Assert.Equal(draft, grid[0, 2]);
				// The long description wraps; a row the list gains on reloading is sized like it.
				int height = grid.GetCellBounds(0, 2).Height;
				Assert.True(height > 30, height.ToString());
				// This link is added straight through the data layer, so the list only shows it
				// once the edit dialog's Save makes it reload.
				ResourceData.LinkInsert(projectId, "/srv/projects/trail.pdf", draft);
				grid.CurrentRowIndex = 0;
				Answer("Save", () => Click(list, "btnEditLinkDesc"));
				// The new row 1 must be as tall as row 0.
				Assert.Equal(height, grid.GetCellBounds(1, 2).Height);
				grid.CurrentRowIndex = 0;
				Answer("OK", () => Click(list, "btnDeleteLink"));
			}
			Assert.Null(Scalar("SELECT LinkId FROM ProjectLink WHERE LinkId = " + linkId));
		}

		[Fact]
		public void OpeningALinkToAMissingFileIsReported()
		{
			int projectId = NewProject();
			string missing = Path.Combine(Path.GetTempPath(), "ralteza-missing-" + Guid.NewGuid().ToString("N") + ".pdf");
			ResourceData.LinkInsert(projectId, missing, "Gone");
			// The file is missing and no opener program can be found on this PATH, so the Open
			// button starts no process.
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", Path.Combine(Path.GetTempPath(), "ralteza-no-programs"));
			try
			{
				using (Form host = Host(new LinkList(projectId)))
				{
					DataGrid grid = (DataGrid)host.Controls[0].Controls["dgLinks"];
					// Mouse down and up are sent straight to the Open button column at the centre
					// of row 0, column 0; for example, a cell at x 10 and width 80 is clicked at x
					// 50.
					DataGridButtonColumn open = (DataGridButtonColumn)grid.TableStyles["Table"].GridColumnStyles["Open"];
					Rectangle cell = grid.GetCellBounds(0, 0);
					MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
					string report = Answer("OK", () =>
					{
						open.HandleMouseDown(grid, click);
						open.HandleMouseUp(grid, click);
					});
					// Only the start of the reported text is checked.
					Assert.StartsWith("An error occurred while processing the request!", report);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		private static Form Host(Control control)
		{
			Form host = new Form();
			// The host is given a fixed size and shown, so the docked control is laid out before
			// its cells are measured.
			host.Size = new Size(1000, 700);
			control.Dock = DockStyle.Fill;
			host.Controls.Add(control);
			host.Show();
			return host;
		}

		/// <summary>
		/// Controls[name] only looks at direct children; if no button has that name, the cast gives
		/// null and PerformClick throws NullReferenceException.
		/// </summary>
		private static void Click(Control parent, string button)
		{
			((Button)parent.Controls[button]).PerformClick();
		}

		/// <summary>
		/// Runs action, answering the message box it opens with the button named answer; returns
		/// the box's text.
		/// </summary>
		internal static string Answer(string answer, Action action)
		{
			string text = null;
			// The timer is disposed once action returns, so it only answers boxes opened while
			// action runs.
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						// Only modal forms are searched, and button text is compared with '&'
						// removed, so '&Yes' matches 'Yes'.
						if (!form.Modal) continue;
						foreach (Control control in form.Controls)
						{
							Button button = control as Button;
							if (button != null && button.Text.Replace("&", "") == answer)
							{
								// Mono's message box draws its text itself and keeps it in this field.
								FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
								// If that field is not there, the text is empty rather than null,
								// so the check below still passes once a button was clicked.
								text = message == null ? string.Empty : (string)message.GetValue(form);
								button.PerformClick();
								return;
							}
						}
					}
				};
				timer.Start();
				action();
			}
			// Null here means no box was answered while action ran.
			Assert.NotNull(text);
			return text;
		}

		private int NewProject()
		{
			string number = Guid.NewGuid().ToString("N").Substring(0, 10);
			return Insert("INSERT INTO Project (FileNumber, ProjectName) VALUES ('" + number + "', 'Tabs " + number + "')");
		}

		private int Insert(string insert)
		{
			// Both statements run as one batch, so SCOPE_IDENTITY sees this insert; its decimal
			// result is converted to int.
			return Convert.ToInt32(SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, insert + " SELECT SCOPE_IDENTITY()"));
		}

		private object Scalar(string sql)
		{
			object value = SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, sql);
			// A NULL column value comes back as DBNull and is mapped to null; a query that finds
			// no rows already gives null from ExecuteScalar.
			return value == DBNull.Value ? null : value;
		}
	}
}
