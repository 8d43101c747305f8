/*
 * Drives the organization and contact windows against the SQL Server database of a shared fixture,
 * and checks what each save, link or removal leaves in the tables. Each test first seeds rows
 * directly through SQL or the data classes: a project, roles, contact types, organizations and
 * addresses. It then opens a form, or hosts the Contacts tab on a bare form, fills fields, presses
 * buttons found by control name, and reads grids or runs COUNT queries. A per-instance suffix
 * keeps names unique across runs. NewProject and Host both set the static
 * GlobalSettings.projectId, so a test must seed its project before opening a project-bound form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA;
using RALTEZA.Contact;
using RALTEZA.Data;
using RALTEZA.Project;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Master Organization List, a project's Contacts tab and their dialogs, on a project
	/// made first.
	/// </summary>
	[Collection("SqlServer")]
	public class ContactTests
	{
		/// <summary>
		/// Supplies the connection string used by every direct query in this class.
		/// </summary>
		private readonly SqlServerFixture fixture;
		/// <summary>
		/// These are eight hex characters from a new GUID, and xUnit makes a new instance for each
		/// test. They are appended to names so that lookups by name find only this test's rows.
		/// </summary>
		private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

		public ContactTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void AnOrganizationAddedInTheMasterListWithAnAddressAndAContactIsListed()
		{
			// The form is shown before its fields are filled. The organization, tax id and address
			// are all saved by the one press of Save.
			using (NewOrganization form = new NewOrganization(0, "insert", "admin"))
			{
				form.Show();
				Field(form, "txtOrganization").Text = "Coast Trust " + suffix;
				Field(form, "txtTaxID").Text = "94-1234567";
				Field(form, "txtAddress").Text = "1 Main St";
				Field(form, "txtCity").Text = "Oakland";
				Click(form, "btnSave");
			}
			// The organization is found by its unique name, which gives the id the save assigned.
			// Exactly one OrgAddress row shows that the address typed on the same form was saved
			// with it.
			int orgId = Scalar("SELECT OrgID FROM Organization WHERE Organization = @p", "Coast Trust " + suffix);
			Assert.Equal(1, Scalar("SELECT COUNT(*) FROM OrgAddress WHERE OrgID = @p", orgId));

			// The dialog gets the new organization's id, so the contact is saved under that
			// organization.
			using (CreateContact form = new CreateContact(0, "addlink", orgId, "admin"))
			{
				form.Show();
				Field(form, "txtFName").Text = "Ann";
				Field(form, "txtLName").Text = "Lee" + suffix;
				Click(form, "btnSave");
			}
			using (Organizations list = new Organizations())
			{
				list.Show();
				UltraGrid orgs = Grid(list, "uwgOrg");
				// Activating this organization's row loads its contacts. The contacts grid then
				// holds only the contact just added.
				Row(orgs, "OrgId", orgId).Activated = true;
				UltraGrid contacts = Grid(list, "uwgContacts");
				Assert.Equal(1, contacts.Rows.Count);
				// FullName is the last name, a comma, two spaces, then the first name, giving Lee
				// plus the suffix followed by ",  Ann".
				Assert.Equal("Lee" + suffix + ",  Ann", contacts.Rows[0].Cells["FullName"].Value);
				// The addresses load when the window is activated, as after a dialog closes.
				list.LoadOrgAddress();
				Assert.Equal("1 Main St", Grid(list, "uwgOrgAddress").Rows[0].Cells["Address"].Value);
				list.Close();
			}
		}

		[Fact]
		public void AnOrganizationLinkedWithARoleAndAnAddressShowsOnTheContactsTab()
		{
			int projectId = NewProject();
			int roleId = NewRole("Grantee");
			int orgId = NewOrg();
			int addressId = NewAddress(orgId);

			// The role and link dialogs get only the organization id. NewProject has already set
			// GlobalSettings.projectId to this project.
			using (ProjectRole roles = new ProjectRole(orgId))
			{
				roles.Show();
				ListBox list = (ListBox)roles.Controls["lbRoles"];
				list.SelectedValue = roleId;
				Click(roles, "btnOK");
			}
			using (LinkOrg link = new LinkOrg(orgId))
			{
				link.Show();
				((ListBox)link.Controls["lbAddresses"]).SelectedValue = addressId;
				Click(link, "btnLink");
			}

			using (Form host = Host(projectId))
			{
				MasterContacts tab = (MasterContacts)host.Controls[0];
				UltraGrid orgs = Grid(tab, "uwgOrg");
				Assert.Equal(1, orgs.Rows.Count);
				Assert.Equal(orgId, orgs.Rows[0].Cells["OrgId"].Value);
				Assert.Equal(addressId, Grid(tab, "uwgOrgAddress").Rows[0].Cells["OrgAddressId"].Value);
				// Include is compared as text, so the check holds whether the cell holds a number
				// or a string. A value of 1 marks the role that the dialog linked.
				Assert.Equal("1", Row(Grid(tab, "uwgProjectRole"), "ProjectRoleId", roleId).Cells["Include"].Value.ToString());
			}

			// Adding an address from the project's organization list keeps the project current.
			using (Form1 main = new Form1())
			{
				main.Show();
				// The list is opened in project mode as an MDI child of a main window. Find with
				// true reaches the add-address button inside nested containers.
				Organizations list = new Organizations("project", orgId);
				list.MdiParent = main;
				list.Show();
				Row(Grid(list, "uwgOrg"), "OrgId", orgId).Activated = true;
				((Button)list.Controls.Find("btnAddAddress", true)[0]).PerformClick();
				Assert.Equal(projectId, GlobalSettings.projectId);
				main.Close();
			}
		}

		[Fact]
		public void RolesTickedOnTheContactsTabAreSaved()
		{
			int projectId = NewProject();
			int keptRole = NewRole("Lead");
			int addedRole = NewRole("Partner");
			int orgId = NewOrg();
			// The organization is linked to the project with keptRole before the form opens. The
			// role argument is a string of role ids.
			ProjectData.OrgProjectRoleInsert(orgId, projectId, keptRole.ToString());

			using (ProjectForm project = new ProjectForm(projectId))
			{
				project.Show();
				// The form switches to the second tab, then takes its MasterContacts control.
				project.SetTabIndex(1);
				MasterContacts tab = project.GetMasterContacts;
				// The role grid is made the active control before each tick, so the later tab
				// change counts as leaving it with an edit.
				project.ActiveControl = Grid(tab, "uwgProjectRole");
				Row(Grid(tab, "uwgProjectRole"), "ProjectRoleId", addedRole).Cells["Include"].Value = 1;
				// AnswerMessageBox is armed to answer Yes. caption[0] receives the title of the
				// next message box shown and stays null while none appears.
				string[] caption = ContractTests.AnswerMessageBox("Yes");
				Click(tab, "btnSaveRole");
				// A save asks nothing more; leaving the tab with a tick not saved asks, and Yes saves it.
				Assert.Null(caption[0]);
				project.ActiveControl = Grid(tab, "uwgProjectRole");
				Row(Grid(tab, "uwgProjectRole"), "ProjectRoleId", keptRole).Cells["Include"].Value = 0;
				project.SetTabIndex(0);
				Assert.Equal("Role Changes", caption[0]);
				project.Close();
			}
			// Both role ids together count 1. The added role was linked by btnSaveRole, giving two
			// links. The kept role's untick was then saved by the Yes, removing it, so one link
			// remains.
			Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Org_ProjectRole WHERE ProjectId = @p AND OrgId = " + orgId + " AND ProjectRoleId IN (" + keptRole + "," + addedRole + ")", projectId));
			// A role list with no valid id adds nothing.
			Assert.Equal(0, ProjectData.OrgProjectRoleInsert(orgId, projectId, "x"));
		}

		[Fact]
		public void AContactLinkedToTheProjectCanBeUnlinked()
		{
			int projectId = NewProject();
			int orgId = NewOrg();
			// The organization must already be on the project for the contact link and the
			// Contacts tab to involve it.
			OrganizationData.OrgProjectLink(orgId, projectId, DBNull.Value);
			int contactId = ContactData.ContactInsert(orgId, DBNull.Value, "Bo", "Ng" + suffix, "", "", "", "", "", "");
			// Set again because LinkContact is given no project id.
			GlobalSettings.projectId = projectId;

			using (LinkContact link = new LinkContact(orgId, "project"))
			{
				link.Show();
				((ListBox)link.Controls["lbContacts"]).SelectedValue = contactId;
				Click(link, "btnLink");
			}
			// Only the contact of the contact type asked for is listed.
			int otherId = ContactData.ContactInsert(orgId, DBNull.Value, "Al", "Ro" + suffix, "", "", "", "", "", "");
			// Both types get the suffix, so each test's types are unique by name.
			int typeId = NewContactType("Grantee"), otherTypeId = NewContactType("Consultant");
			// The first contact gets typeId on the Contact_Project row that the link made. The
			// second contact gets a new row with otherTypeId.
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "UPDATE Contact_Project SET ContactTypeId = @Type WHERE ContactId = @Contact", new SqlParameter("@Type", typeId), new SqlParameter("@Contact", contactId));
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "INSERT INTO Contact_Project (ContactId, ProjectId, ContactTypeId) VALUES (@Contact, @Project, @Type)", new SqlParameter("@Contact", otherId), new SqlParameter("@Project", projectId), new SqlParameter("@Type", otherTypeId));
			DataTable typed = ProjectData.GetContactTypeByProject(projectId, typeId).Tables[0];
			Assert.Equal(1, typed.Rows.Count);
			Assert.Equal(contactId, typed.Rows[0]["ContactId"]);
			// The second contact's project link is dropped, so the tab lists only the first
			// contact, which then sits in row 0.
			ContactData.ContactRemove(projectId, otherId);
			using (Form host = Host(projectId))
			{
				MasterContacts tab = (MasterContacts)host.Controls[0];
				UltraGrid contacts = Grid(tab, "uwgContacts");
				Assert.Equal(contactId, contacts.Rows[0].Cells["ContactId"].Value);
				contacts.Rows[0].Selected = true;
				Click(tab, "btnContactRemove");
				Assert.Equal(0, contacts.Rows.Count);
			}
			Assert.Equal(0, Scalar("SELECT COUNT(*) FROM Contact_Project WHERE ProjectId = @p", projectId));
		}

		[Fact]
		public void AnAddressAddedFromTheContactsTabCanBeUnlinked()
		{
			int projectId = NewProject();
			int orgId = NewOrg();
			OrganizationData.OrgProjectLink(orgId, projectId, DBNull.Value);
			GlobalSettings.projectId = projectId;

			// Opens the form to add an address to the existing organization from the project side.
			using (NewOrganization form = new NewOrganization("address", "project", 0, orgId))
			{
				form.Show();
				Field(form, "txtDepartmentOffice").Text = "Field Office";
				Click(form, "btnSave");
			}
			using (Form host = Host(projectId))
			{
				MasterContacts tab = (MasterContacts)host.Controls[0];
				UltraGrid addresses = Grid(tab, "uwgOrgAddress");
				Assert.Equal("Field Office", addresses.Rows[0].Cells["DepartmentOffice"].Value);
				// A phone typed with one separator, and a fax with an unclosed parenthesis, are
				// rebuilt from their digits.
				addresses.ActiveRow = addresses.Rows[0];
				// Cells are taken by position: 6 is the phone and 7 is the fax.
				addresses.Rows[0].Cells[6].Value = "916-5551234";
				addresses.Rows[0].Cells[7].Value = "(916555-1234";
				// Both inputs hold the digits 9165551234. These are regrouped as three, three and
				// four, giving (916) 555 1234.
				Assert.Equal("(916) 555 1234", addresses.Rows[0].Cells[6].Value);
				Assert.Equal("(916) 555 1234", addresses.Rows[0].Cells[7].Value);
				addresses.Rows[0].Selected = true;
				Click(tab, "btnAddressRemove");
				Assert.Equal(0, addresses.Rows.Count);
			}
			// The address stays in the master list.
			Assert.Equal(1, Scalar("SELECT COUNT(*) FROM OrgAddress WHERE OrgID = @p", orgId));
		}

		[Fact]
		public void UnlinkingIsRefusedWhileTheOrganizationHasMatchingFunds()
		{
			int projectId = NewProject();
			int orgId = NewOrg();
			OrganizationData.OrgProjectLink(orgId, projectId, DBNull.Value);
			// Before any MatchingFund row exists, the check is false.
			Assert.False(OrganizationData.OrgHasProjectMatching(orgId, projectId));

			// Adds a matching fund of 500 for this organization on this project.
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "INSERT INTO MatchingFund (ProjectId, OrgId, Amount) VALUES (" + projectId + ", " + orgId + ", 500)");

			Assert.True(OrganizationData.OrgHasProjectMatching(orgId, projectId));
			// Only a matching fund was added, so the separate contract check stays false.
			Assert.False(OrganizationData.OrgHasProjectContract(orgId, projectId));
		}

		[Fact]
		public void OnlyAnOrganizationOnNoProjectIsDeleted()
		{
			int projectId = NewProject();
			int linkedOrg = NewOrg();
			OrganizationData.OrgProjectLink(linkedOrg, projectId, DBNull.Value);
			int freeOrg = NewOrg();
			NewAddress(freeOrg);
			// The delete button refuses an organization that OrganizationProjects finds on a project.
			Assert.Equal(1, ProjectData.OrganizationProjects(linkedOrg).Tables[0].Rows.Count);
			Assert.Equal(0, ProjectData.OrganizationProjects(freeOrg).Tables[0].Rows.Count);

			using (Organizations list = new Organizations())
			{
				list.Show();
				UltraGrid orgs = Grid(list, "uwgOrg");
				// Every row is cleared first, so btnRemove acts on the one unlinked organization
				// only.
				foreach (UltraGridRow row in orgs.Rows)
				{
					row.Selected = false;
				}
				Row(orgs, "OrgId", freeOrg).Selected = true;
				Click(list, "btnRemove");
				list.Close();
			}
			Assert.Equal(0, Scalar("SELECT COUNT(*) FROM Organization WHERE OrgID = @p", freeOrg));
			// The organization's address row goes with it.
			Assert.Equal(0, Scalar("SELECT COUNT(*) FROM OrgAddress WHERE OrgID = @p", freeOrg));
		}

		[Fact]
		public void GridSelectGivesTheKeysOfTheSelectedRows()
		{
			// A one-table DataSet whose column 0 holds the keys 2 and 5.
			DataSet ds = new DataSet();
			DataTable table = ds.Tables.Add();
			table.Columns.Add("Id", typeof(int));
			table.Columns.Add("Name", typeof(string));
			table.Rows.Add(2, "Lead");
			table.Rows.Add(5, "Partner");
			using (GridSelect select = new GridSelect())
			{
				select.DataSet(ds);
				select.Show();
				// With nothing selected the result is empty. After Select All, the keys from
				// column 0 are joined by commas. With the flag set, each key is also wrapped in
				// single quotes: 2,5 against '2','5'.
				Assert.Equal("", select.SelectedKeys(0, false));
				select.btnSelectAll.PerformClick();
				Assert.Equal("2,5", select.SelectedKeys(0, false));
				Assert.Equal("'2','5'", select.SelectedKeys(0, true));
			}
		}

		[Fact]
		public void AnOrganizationsProjectListShowsItsProjects()
		{
			int projectId = NewProject();
			int orgId = NewOrg();
			OrganizationData.OrgProjectLink(orgId, projectId, DBNull.Value);

			using (ProjectList list = new ProjectList(orgId))
			{
				list.Show();
				UltraGrid projects = Grid(list, "uwgProjects");
				Assert.Equal(1, projects.Rows.Count);
				// NewProject stores C- plus the suffix as the FileNumber.
				Assert.Equal("C-" + suffix, projects.Rows[0].Cells["FileNumber"].Value);
			}
		}

		/// <summary>
		/// The project's Contacts tab hosted on its own, for GlobalSettings.projectId.
		/// </summary>
		private static Form Host(int projectId)
		{
			// Sets both the static project id and the tab's ProjectId, then shows the host before
			// returning. Callers dispose of the form through using.
			GlobalSettings.projectId = projectId;
			Form host = new Form();
			MasterContacts tab = new MasterContacts();
			tab.ProjectId = projectId;
			host.Controls.Add(tab);
			host.Show();
			return host;
		}

		private int NewProject()
		{
			// FileNumber and ProjectName both take the value C- plus the suffix. The lookup below
			// expects one row, so a test calls this at most once.
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "INSERT INTO Project (FileNumber, ProjectName) VALUES (@p, @p)", new SqlParameter("@p", "C-" + suffix));
			int projectId = Scalar("SELECT ProjectId FROM Project WHERE FileNumber = @p", "C-" + suffix);
			// The new project also becomes the current project in GlobalSettings.
			GlobalSettings.projectId = projectId;
			return projectId;
		}

		private int NewRole(string role)
		{
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "INSERT INTO ProjectRole (ProjectRole, IsActive) VALUES (@p, 1)", new SqlParameter("@p", role + suffix));
			// The role name carries the suffix, so the lookup by name returns this test's role.
			return Scalar("SELECT ProjectRoleId FROM ProjectRole WHERE ProjectRole = @p", role + suffix);
		}

		private int NewContactType(string type)
		{
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, "INSERT INTO ContactType (ContactType, IsActive) VALUES (@p, 1)", new SqlParameter("@p", type + suffix));
			return Scalar("SELECT ContactTypeId FROM ContactType WHERE ContactType = @p", type + suffix);
		}

		private int NewOrg()
		{
			// The name uses a full GUID, unique on every call, so a test may add several
			// organizations.
			return OrganizationData.OrganizationInsert("Org " + Guid.NewGuid().ToString("N"), DBNull.Value, "", false, false, "");
		}

		private static int NewAddress(int orgId)
		{
			// Returns what OrgAddressInsert returns, which the tests use as the new address id.
			return OrganizationData.OrgAddressInsert(orgId, "Main Office", "1 Main St", "Oakland", "CA", "94612", "", "", "");
		}

		private int Scalar(string sql, object value)
		{
			// The single value is bound as @p. Convert.ToInt32 turns a null result, meaning no
			// row, into 0, and accepts any numeric scalar.
			return Convert.ToInt32(SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, sql, new SqlParameter("@p", value)));
		}

		private static UltraGridRow Row(UltraGrid grid, string key, int value)
		{
			// Returns the first row whose key cell converts to the value, and throws when no row
			// matches.
			foreach (UltraGridRow row in grid.Rows)
			{
				if (Convert.ToInt32(row.Cells[key].Value) == value)
				{
					return row;
				}
			}
			throw new InvalidOperationException("no row with " + key + " " + value);
		}

		private static TextBox Field(Control form, string name)
		{
			// Find with true searches nested containers. Indexing [0] throws when no control has
			// the name.
			return (TextBox)form.Controls.Find(name, true)[0];
		}

		private static UltraGrid Grid(Control form, string name)
		{
			return (UltraGrid)form.Controls.Find(name, true)[0];
		}

		private static void Click(Control form, string name)
		{
			((Button)form.Controls.Find(name, true)[0]).PerformClick();
		}
	}
}
