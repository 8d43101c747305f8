/*
 * Tests the program's administration screens and data calls against the SQL Server database whose
 * connection string the shared fixture holds. Most tests show a form, set cells of its named
 * grids, press its named buttons and picture boxes through Click, and then check the tables with
 * direct SQL through Scalar and Execute. Others call the ProjectData, UserData and
 * ProjectObjectiveData methods directly, save, read back, make inactive and delete. Every stored
 * name carries the instance's random suffix, so rows left by other runs or tests in the same
 * database are not picked up by the name lookups. CloseMessageBoxes has to be armed before the
 * step that shows a modal box, since that box blocks the test thread until it is closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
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
	/// The Administration menu's code tables and Dynamic MultiSelects, the administration data calls no
	/// screen opens yet, the InputBox prompt and the tab-delimited grid export.
	/// </summary>
	[Collection("SqlServer")]
	public class AdministrationTests
	{
		private readonly SqlServerFixture fixture;
		/// <summary>
		/// The first eight hex digits of a GUID in "N" format, which has no hyphens. xUnit builds a
		/// new instance for each test, so each test gets its own suffix.
		/// </summary>
		private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

		public AdministrationTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ACityAddedWithItsCountyAndRenamedInCodeTableAdminIsSaved()
		{
			// The county is made through the data call and then found by name; Scalar gives -1 if
			// no row matches.
			ProjectData.ProjectCountyInsert("Marin " + suffix);
			int countyId = Scalar("SELECT CountyId FROM ProjectCounty WHERE CountyName = @p", "Marin " + suffix);
			using (CodeTableAdmin admin = new CodeTableAdmin(CodeTableAdmin.CodeTable.City))
			{
				admin.Show();
				UltraGrid grid = (UltraGrid)admin.Controls["uwgList"];
				// The Add button leaves the new row active, which the next line relies on to set
				// its name.
				Click(admin, "btnAdd");
				grid.ActiveRow.Cells["CityName"].Value = "Bolinas " + suffix;
				FillBlankCounties(grid, countyId);
				Click(admin, "btnSave");

				// The city's id is read back by its unique name, and the next assertion checks
				// that the county chosen in the grid was stored with it.
				int cityId = Scalar("SELECT CityId FROM ProjectCity WHERE CityName = @p", "Bolinas " + suffix);
				Assert.Equal(countyId, Scalar("SELECT CountyId FROM ProjectCity WHERE CityId = @p", cityId));

				// The saved list is loaded again; the user goes to the new row and renames it.
				Click(admin, "pbFirst");
				// Steps with pbNext until the new city is active. The NotSame check fails the test
				// if a press no longer moves the row, for example past the last row, so the loop
				// cannot spin forever when the id is missing.
				while ((int)grid.ActiveRow.Cells["CityID"].Value != cityId)
				{
					UltraGridRow before = grid.ActiveRow;
					Click(admin, "pbNext");
					Assert.NotSame(before, grid.ActiveRow);
				}
				grid.ActiveRow.Cells["CityName"].Value = "Stinson " + suffix;
				Click(admin, "btnSave");

				// The same id under the new name shows that the save updated the row in place
				// rather than adding a second one.
				Assert.Equal(cityId, Scalar("SELECT CityId FROM ProjectCity WHERE CityName = @p", "Stinson " + suffix));
				Assert.Equal(countyId, Scalar("SELECT CountyId FROM ProjectCity WHERE CityId = @p", cityId));

				// Next and Previous with no active row move nowhere.
				grid.ActiveRow = null;
				Click(admin, "pbNext");
				Click(admin, "pbPrevious");
				Assert.Null(grid.ActiveRow);
				// The stored row, edited and then deleted, is deleted.
				foreach (UltraGridRow row in grid.Rows)
				{
					// Makes the stored city active again. If no row has its id, ActiveRow stays
					// null from above and the next line throws.
					if ((int)row.Cells["CityID"].Value == cityId)
					{
						grid.ActiveRow = row;
					}
				}
				grid.ActiveRow.Cells["CityName"].Value = "Gone " + suffix;
				ProjectTabsTests.Answer("Yes", () => Click(admin, "btnDelete"));
				// COUNT(*) gives 0 rather than null when no row is left, so a -1 from Scalar
				// cannot pass here.
				Assert.Equal(0, Scalar("SELECT COUNT(*) FROM ProjectCity WHERE CityId = @p", cityId));
				admin.Close();
			}
		}

		[Fact]
		public void ACountyAndARegionAddedInCodeTableAdminAreSaved()
		{
			AddInCodeTable(CodeTableAdmin.CodeTable.County, "CountyName", "Sonoma " + suffix);
			AddInCodeTable(CodeTableAdmin.CodeTable.Region, "Region", "North Bay " + suffix);

			// Entries added through the code table screen are stored active.
			Assert.Equal(1, Scalar("SELECT COUNT(*) FROM ProjectCounty WHERE CountyName = @p AND IsActive = 1", "Sonoma " + suffix));
			Assert.Equal(1, Scalar("SELECT COUNT(*) FROM ProjectRegion WHERE Region = @p AND IsActive = 1", "North Bay " + suffix));
		}

		[Fact]
		public void ACityWithABlankNameIsRefused()
		{
			ProjectData.ProjectCountyInsert("Napa " + suffix);
			int countyId = Scalar("SELECT CountyId FROM ProjectCounty WHERE CountyName = @p", "Napa " + suffix);
			// The query has no @p, so null is passed; Scalar turns it into DBNull for the unused
			// parameter. The count taken before the save is compared after it.
			int cities = Scalar("SELECT COUNT(*) FROM ProjectCity", null);
			using (CodeTableAdmin admin = new CodeTableAdmin(CodeTableAdmin.CodeTable.City))
			{
				admin.Show();
				UltraGrid grid = (UltraGrid)admin.Controls["uwgList"];
				Click(admin, "btnAdd");
				FillBlankCounties(grid, countyId);
				// Armed before the save, because the refusal's message box is modal and Click
				// would not return until it closed. The list is filled later, from inside that
				// box's loop.
				List<string> messages = CloseMessageBoxes();
				Click(admin, "btnSave");

				// Exactly one box, with this caption, was shown and closed.
				Assert.Equal(new List<string> { "Data Entry Error" }, messages);
				Assert.Equal(cities, Scalar("SELECT COUNT(*) FROM ProjectCity", null));
				// The unsaved row stays for the user to fill in.
				Assert.True(((Button)admin.Controls["btnSave"]).Enabled);
				admin.Dispose();
			}
		}

		[Fact]
		public void ADynamicMultiSelectEntryAddedAndItsLabelRenamedShowForTheProjects()
		{
			// Unlike the other names this one has no suffix: a master row with this table name
			// must already be in the database for the loop below to make it active.
			const string table = "Project_ProjectDynamicMultiSelect1";
			using (DynamicMultiSelects dms = new DynamicMultiSelects())
			{
				dms.Show();
				UltraGrid master = (UltraGrid)dms.Controls["uwgDMSMaster"];
				UltraGrid details = (UltraGrid)dms.Controls["uwgDetails"];
				foreach (UltraGridRow row in master.Rows)
				{
					if ((string)row.Cells["TableName"].Value == table)
					{
						master.ActiveRow = row;
					}
				}
				Click(dms, "btnAddDet");
				details.ActiveRow.Cells["Code"].Value = "W" + suffix;
				details.ActiveRow.Cells["DisplayName"].Value = "Wetlands " + suffix;
				// The new entry is saved through the detail button before the master label is
				// changed, and the master change is saved through btnSave.
				Click(dms, "btnSaveDet");

				master.ActiveRow.Cells["LabelName"].Value = "Habitats " + suffix;
				Click(dms, "btnSave");
				dms.Close();
			}

			// Read back after the form is closed; each entry row also carries its control's
			// LabelName, so the rename shows on the added entry.
			DataTable entries = ProjectData.GetDynamicMultiSelect(table);
			DataRow[] added = entries.Select("Code = 'W" + suffix + "'");
			Assert.Single(added);
			Assert.Equal("Wetlands " + suffix, added[0]["DisplayName"]);
			Assert.Equal("Habitats " + suffix, added[0]["LabelName"]);

			// A spare control with one entry: each, renamed and then deleted, is deleted.
			Execute("CREATE TABLE [DMS" + suffix + "] (ProjectId int, Code nvarchar(50))", "x");
			Execute("INSERT INTO DynamicMultiSelectMaster (TableName, Location, LabelName) VALUES (@p, 'General', 'Spare')", "DMS" + suffix);
			int spareId = Scalar("SELECT MultiSelectId FROM DynamicMultiSelectMaster WHERE TableName = @p", "DMS" + suffix);
			// A positive result is taken as a stored entry.
			Assert.True(ProjectData.DetailDMSInsert(spareId, "Z", "Zone") > 0);
			using (DynamicMultiSelects dms = new DynamicMultiSelects())
			{
				dms.Show();
				UltraGrid master = (UltraGrid)dms.Controls["uwgDMSMaster"];
				UltraGrid details = (UltraGrid)dms.Controls["uwgDetails"];
				// Finds the first master row whose cell equals the value. Equals compares boxed
				// values, so spareId, an int, matches only an Int32 cell; First throws if no row
				// matches.
				Func<string, object, UltraGridRow> row = (key, value) => master.Rows.Cast<UltraGridRow>().First(r => r.Cells[key].Value.Equals(value));
				master.ActiveRow = row("MultiSelectId", spareId);
				// Saving with no active row saves without picking one.
				details.ActiveRow = null;
				Click(dms, "btnSaveDet");
				master.ActiveRow = null;
				Click(dms, "btnSave");

				master.ActiveRow = row("MultiSelectId", spareId);
				// The spare control has only the Zone entry added above, so it is the first detail
				// row.
				details.ActiveRow = details.Rows[0];
				details.Rows[0].Cells["DisplayName"].Value = "Zones";
				ProjectTabsTests.Answer("Yes", () => Click(dms, "btnDeleteDet"));
				// The detail table's Id holds the master's MultiSelectId, so zero rows means the
				// spare control has no entries left.
				Assert.Equal(0, Scalar("SELECT COUNT(*) FROM DynamicMultiSelectDetail WHERE Id = @p", spareId));

				// While another control has no label the delete waits, with the other changes, on the grid.
				master.ActiveRow = row("TableName", table);
				master.ActiveRow.Cells["LabelName"].Value = "";
				master.ActiveRow = row("MultiSelectId", spareId);
				master.ActiveRow.Cells["LabelName"].Value = "Spare " + suffix;
				ProjectTabsTests.Answer("Yes", () => ProjectTabsTests.Answer("OK", () => Click(dms, "btnDelete")));
				// The row is only hidden; the master row stays in the table until the save below.
				Assert.True(row("MultiSelectId", spareId).Hidden);
				master.ActiveRow = row("TableName", table);
				// The blank label the other control was given is still pending on the grid.
				Assert.Equal("", master.ActiveRow.Cells["LabelName"].Value);
				master.ActiveRow.Cells["LabelName"].Value = "Habitats " + suffix;
				// With the label restored, this save carries out the pending delete, which the
				// last assertion checks.
				Click(dms, "btnSave");
				dms.Close();
			}
			Assert.Equal(0, Scalar("SELECT COUNT(*) FROM DynamicMultiSelectMaster WHERE MultiSelectId = @p", spareId));
		}

		[Fact]
		public void AUserSavedWithRolesLogsIn()
		{
			// An id of 0 creates the user and gives back the new id.
			int userId = UserData.UserSave(0, "ann" + suffix, "pw1", true);
			Assert.True(userId > 0);
			// The roles are given as one comma-separated list of role ids; the check below expects
			// both 2 and 3 to be marked inRole.
			UserData.UserRoleSave(userId, "2, 3");
			DataTable roles = UserData.GetUserRoles(userId).Tables[0];
			Assert.Equal(2, roles.Select("inRole = true").Length);
			Assert.Single(roles.Select("inRole = true AND UserRoleId = 3"));

			// Saving under the existing id gives that id back and replaces the password, so only
			// pw2 logs in afterwards.
			Assert.Equal(userId, UserData.UserSave(userId, "ann" + suffix, "pw2", true));
			Assert.Equal(0, UserData.GetUser("ann" + suffix, "pw1").Tables[0].Rows.Count);
			Assert.Equal(userId, UserData.GetUser("ann" + suffix, "pw2").Tables[0].Rows[0]["UserId"]);

			// A second user made through the other pair of calls, which take a single role id;
			// UpdateUser gives back the id it updated.
			int otherId = UserData.InsertUser("bob" + suffix, "pw", 2);
			Assert.Equal(otherId, UserData.UpdateUser("bob" + suffix, "pw3", 1, otherId));
			Assert.Equal(1, UserData.GetUserByUsername("bob" + suffix).Tables[0].Rows[0]["RoleId"]);
			Assert.Single(UserData.GetAllUsers().Tables["User"].Select("UserName = 'bob" + suffix + "'"));

			// A user made inactive no longer logs in; a deleted one is gone.
			UserData.UserSave(otherId, "bob" + suffix, "pw3", false);
			Assert.Equal(0, UserData.GetUser("bob" + suffix, "pw3").Tables[0].Rows.Count);
			// Each user is removed through a different delete call, so both are checked.
			UserData.DeleteUser(otherId);
			UserData.UserDelete(userId);
			Assert.Equal(0, UserData.GetUserByUsername("bob" + suffix).Tables[0].Rows.Count);
			Assert.Equal(0, UserData.GetUserByUsername("ann" + suffix).Tables[0].Rows.Count);
		}

		[Fact]
		public void StaffSavedWithRolesAreListed()
		{
			// The role is added with SQL and its id read back by its unique name.
			Execute("INSERT INTO StaffRole (StaffRoleName) VALUES (@p)", "Contracts Manager " + suffix);
			int roleId = Scalar("SELECT StaffRoleId FROM StaffRole WHERE StaffRoleName = @p", "Contracts Manager " + suffix);

			int staffId = ProjectData.ProjectStaffSave(0, "Dana " + suffix, "DK", "dana@example.org", true);
			// The role ids go in as text, here a single id.
			ProjectData.StaffRoleSave(staffId, roleId.ToString());
			Assert.Single(ProjectData.GetStaffRoles(staffId).Tables[0].Select("inRole = true AND StaffRoleId = " + roleId));
			Assert.Single(ProjectData.GetAllStaff().Tables[0].Select("Initials = 'DK' AND ProjectManagerId = " + staffId));
			Assert.Single(ProjectData.ProjectStaffList().Tables[0].Select("ProjectManagerId = " + staffId));

			// Saving inactive drops the staff member from ProjectStaffList, while GetAllStaff
			// still lists them until the delete below.
			Assert.Equal(staffId, ProjectData.ProjectStaffSave(staffId, "Dana " + suffix, "DK", "dana@example.org", false));
			Assert.Empty(ProjectData.ProjectStaffList().Tables[0].Select("ProjectManagerId = " + staffId));
			// The delete gives 1 for the one staff member removed.
			Assert.Equal(1, ProjectData.ProjectStaffDelete(staffId));
			Assert.Empty(ProjectData.GetAllStaff().Tables[0].Select("ProjectManagerId = " + staffId));
		}

		[Fact]
		public void AnAgencySavedIsListedAndDeleted()
		{
			// An id of 0 creates the agency; the second save renames it under the returned id and
			// makes it inactive.
			int agencyId = ProjectData.AgencySave(0, "Parks " + suffix, "1 Main St", "Oakland", "CA", "94612", "510", "511", "parks.example.org", true);
			Assert.Equal(agencyId, ProjectData.AgencySave(agencyId, "State Parks " + suffix, "1 Main St", "Oakland", "CA", "94612", "510", "511", "parks.example.org", false));

			DataRow[] rows = ProjectData.GetAllAgency().Tables["Agency"].Select("AgencyId = " + agencyId);
			Assert.Equal("State Parks " + suffix, rows[0]["AgencyName"]);
			// GetAllAgency still lists the inactive agency, with IsActive false.
			Assert.Equal(false, rows[0]["IsActive"]);
			Assert.Equal(1, ProjectData.AgencyDelete(agencyId));
			Assert.Empty(ProjectData.GetAllAgency().Tables["Agency"].Select("AgencyId = " + agencyId));
		}

		[Fact]
		public void AnAlertEmailSavedIsListedAndDeleted()
		{
			// An id of 0 creates the alert; the second save changes its recipients and subject
			// under the same id.
			int alertId = ProjectData.AlertEmailSave(0, "Expiration", "Alerts", "a@example.org", "Expires", "Soon", true);
			Assert.Equal(alertId, ProjectData.AlertEmailSave(alertId, "Expiration", "Alerts", "b@example.org", "Expires " + suffix, "Soon", true));

			DataRow[] rows = ProjectData.GetAllAlertEmails().Tables["AlertEmails"].Select("AlertEmailId = " + alertId);
			Assert.Equal("b@example.org", rows[0]["Recipients"]);
			Assert.Equal("Expires " + suffix, rows[0]["EmailSubject"]);
			Assert.Equal(1, ProjectData.AlertEmailDelete(alertId));
			Assert.Empty(ProjectData.GetAllAlertEmails().Tables["AlertEmails"].Select("AlertEmailId = " + alertId));
		}

		[Fact]
		public void ARegionSavedWithItsManagerIsListed()
		{
			int managerId = ProjectData.ProjectStaffSave(0, "Lee " + suffix, "LE", "", true);
			// The region save gives no id back, so it is read by its unique name.
			ProjectData.ProjectRegionSave(0, "Delta " + suffix, true, managerId);
			int regionId = Scalar("SELECT RegionId FROM ProjectRegion WHERE Region = @p", "Delta " + suffix);
			Assert.Equal(managerId, ProjectData.ProjectRegionSelect().Tables[0].Select("RegionId = " + regionId)[0]["RegionalManagerId"]);
			// With id 0 the stored region counts as a duplicate of the name; with its own id it
			// does not, so renaming a region to its own name is allowed.
			Assert.True(ProjectData.ProjectRegionDupCheck(0, "Delta " + suffix));
			Assert.False(ProjectData.ProjectRegionDupCheck(regionId, "Delta " + suffix));

			ProjectData.ProjectRegionSave(regionId, "Delta " + suffix, false, managerId);
			// The inactive region is left out of ProjectRegionList but stays in
			// ProjectRegionSelect until the delete.
			Assert.Empty(ProjectData.ProjectRegionList().Tables[0].Select("RegionId = " + regionId));
			ProjectData.ProjectRegionDelete(regionId);
			Assert.Empty(ProjectData.ProjectRegionSelect().Tables[0].Select("RegionId = " + regionId));
		}

		[Fact]
		public void EachCodeListEntryIsAddedRenamedAndMadeInactive()
		{
			// Each line gives CodeList the list's name column, its id column and its insert,
			// update and list calls, passed as method groups.
			CodeList("ReimbType", "ReimbTypeId", ProjectData.ReimbTypeInsert, ProjectData.ReimbTypeUpdate, ProjectData.ReimbTypeSelect);
			CodeList("AuthorizationType", "AuthorizationTypeId", ProjectData.AuthorizationTypeInsert, ProjectData.AuthorizationTypeUpdate, ProjectData.AuthorizationTypeSelect);
			CodeList("RelType", "RelTypeId", ProjectData.RelTypeInsert, ProjectData.RelTypeUpdate, ProjectData.RelTypeSelect);
			CodeList("TypeCode", "ContractTypeId", ProjectData.ContractTypeInsert, ProjectData.ContractTypeUpdate, ProjectData.ContractTypeSelect);
			CodeList("OutcomeCode", "OutcomeId", ProjectData.MonitorOutcomeInsert, ProjectData.MonitorOutcomeUpdate, ProjectData.MonitorOutcomeSelect);
			CodeList("ProjectRole", "ProjectRoleId", ProjectData.OrgRolesInsert, ProjectData.OrgRolesUpdate, ProjectData.OrgRolesSelect);
			// The attorney and staff lists both keep the name in a column called Name, but their
			// ids differ.
			CodeList("Name", "AttorneyId", ProjectData.ProjectAttorneyInsert, ProjectData.ProjectAttorneyUpdate, ProjectData.ProjectAttorneyList);
			CodeList("Name", "ProjectManagerId", ProjectData.ProjectStaffInsert, ProjectData.ProjectStaffUpdate, ProjectData.ProjectStaffList);
			CodeList("ProjectType", "ProjectTypeId", ProjectData.ProjectTypeInsert, ProjectData.ProjectTypeUpdate, ProjectData.ProjectTypeList);
			CodeList("ProgramType", "ProgramTypeId", ProjectData.ProjectProgramTypeInsert, ProjectData.ProjectProgramTypeUpdate, ProjectData.ProjectProgramTypeList);
			CodeList("CountyName", "CountyId", ProjectData.ProjectCountyInsert, ProjectData.ProjectCountyUpdate, ProjectData.ProjectCountyList);
			CodeList("Region", "RegionId", ProjectData.ProjectRegionInsert, ProjectData.ProjectRegionUpdate, ProjectData.ProjectRegionList);
			CodeList("Watershed", "WatershedId", ProjectData.ProjectWatershedInsert, ProjectData.ProjectWatershedUpdate, ProjectData.ProjectWatershedList);
			CodeList("CityName", "CityId", ProjectData.ProjectCityInsert, ProjectData.ProjectCityUpdate, ProjectData.ProjectCities);

			// The districts keep their number; only IsActive changes.
			int number = new Random().Next(100000, 999999);
			District("AssemblyDistrictNumber", "AssemblyDistrictId", number, ProjectData.ProjectAssemblyDistrictInsert, ProjectData.ProjectAssemblyDistrictUpdate, ProjectData.ProjectAssemblyDistrictList);
			District("StateSenateDistrictNumber", "StateSenateDistrictId", number, ProjectData.ProjectStateSenateDistrictInsert, ProjectData.ProjectStateSenateDistrictUpdate, ProjectData.ProjectStateSenateDistrictList);
			District("CongressionalDistrictNumber", "CongressionalDistrictId", number, ProjectData.ProjectCongressionalDistrictInsert, ProjectData.ProjectCongressionalDistrictUpdate, ProjectData.ProjectCongressionalDistrictList);
		}

		[Fact]
		public void ADynamicDropDownsEntriesAreAddedRenamedAndDeletedWithTheProjectsChoice()
		{
			// The control is bound to the Project column DynamicDD2, which the delete calls below
			// are told about.
			Execute("INSERT INTO DynamicDropdownMaster (ProjectTableColumnName, Location, LabelName) VALUES ('DynamicDD2', 'General', @p)", "Funding " + suffix);
			int dropdownId = Scalar("SELECT DropdownId FROM DynamicDropdownMaster WHERE LabelName = @p", "Funding " + suffix);
			Assert.Equal("success", ProjectData.MasterDDLUpdate(dropdownId, "Funder " + suffix));
			Assert.True(ProjectData.DetailDDLInsert(dropdownId, "S" + suffix, "State") > 0);
			Assert.True(ProjectData.DetailDDLInsert(dropdownId, "F" + suffix, "Federal") > 0);
			Assert.Equal("success", ProjectData.DetailDDLUpdate(dropdownId, "S" + suffix, "State bond"));
			// A project that chose the S entry, so deleting that entry has a choice to clear.
			Execute("INSERT INTO Project (FileNumber, ProjectName, DynamicDD2) VALUES (@p, 'Dropdown', 'S" + suffix + "')", "DD-" + suffix);

			Assert.Single(ProjectData.GetDDLMaster().Tables[0].Select("DropdownId = " + dropdownId + " AND LabelName = 'Funder " + suffix + "'"));
			DataTable detail = ProjectData.GetDDLDetail(dropdownId).Tables[0];
			Assert.Equal("State bond", detail.Select("Code = 'S" + suffix + "'")[0]["DisplayName"]);
			// Convert.ToInt32 takes the flag whatever numeric or bool type the column has; 1 marks
			// the entry the project chose.
			Assert.Equal(1, Convert.ToInt32(detail.Select("Code = 'S" + suffix + "'")[0]["IsDynamicDD2"]));

			// Deleting an entry clears it from the project that chose it; deleting the control drops the rest.
			Assert.Equal("success", ProjectData.DetailDDLDelete(dropdownId, "S" + suffix, "DynamicDD2"));
			Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Project WHERE FileNumber = @p AND DynamicDD2 IS NULL", "DD-" + suffix));
			// Only the Federal entry is left.
			Assert.Equal(1, ProjectData.GetDDLDetail(dropdownId).Tables[0].Rows.Count);
			Assert.Equal("success", ProjectData.MasterDDLDelete(dropdownId, "DynamicDD2"));
			Assert.Equal(0, ProjectData.GetDDLDetail(dropdownId).Tables[0].Rows.Count);
			Assert.Empty(ProjectData.GetDDLMaster().Tables[0].Select("DropdownId = " + dropdownId));
		}

		[Fact]
		public void AProjectsContractsAreGivenToAContractsManager()
		{
			int projectId = AddProject("CM-" + suffix);
			int managerId = ProjectData.ProjectStaffSave(0, "Kim " + suffix, "KK", "", true);
			Execute("INSERT INTO ContractDetails (ProjectId, ContractNumber) VALUES (@p, 'A')", projectId);
			Execute("INSERT INTO ContractDetails (ProjectId, ContractNumber) VALUES (@p, 'B')", projectId);
			Execute("INSERT INTO ContractDetails (ProjectId, ContractNumber) VALUES (@p, 'C')", projectId);
			DataTable contracts = ProjectData.ProjectContractsManagerSelect(projectId).Tables[0];

			// The first and third contract ids are joined as "id, id"; the check below expects the
			// rows to come back in the same order, with the middle contract left without a
			// manager.
			ProjectData.ProjectContractsManagerUpdate(managerId, contracts.Rows[0]["ContractId"] + ", " + contracts.Rows[2]["ContractId"]);

			contracts = ProjectData.ProjectContractsManagerSelect(projectId).Tables[0];
			Assert.Equal("Kim " + suffix, contracts.Rows[0]["Name"]);
			Assert.Equal(DBNull.Value, contracts.Rows[1]["Name"]);
			Assert.Equal("Kim " + suffix, contracts.Rows[2]["Name"]);
		}

		[Fact]
		public void TheMasterObjectiveListKeepsItsObjectives()
		{
			// Inserted active (the 1) and then updated with a new name, code, target and the 0
			// that makes it inactive.
			int objectiveId = ProjectObjectiveData.ObjectiveInsert("Protect wetlands " + suffix, "Wetlands", "1.1", "Acres", 500, 7, 1, "2026");
			Assert.Equal("success", ProjectObjectiveData.ObjectiveUpdate(objectiveId, "Restore wetlands " + suffix, "Wetlands", "1.2", "Acres", 600, 7, 0, "2026"));

			DataRow objective = ProjectObjectiveData.GetObjectives().Tables[0].Select("ObjectiveID = " + objectiveId)[0];
			Assert.Equal("Restore wetlands " + suffix, objective["ObjectiveLongName"]);
			Assert.Equal(600, objective["Target"]);
			Assert.Equal(false, objective["IsActive"]);
			// The description joins the code and the second argument, so code 1.2 with Wetlands
			// gives "1.2: Wetlands".
			Assert.Equal("1.2: Wetlands", ProjectObjectiveData.GetObjectiveDescription(objectiveId));
			// The selection list asked for with true leaves the inactive objective out.
			Assert.Empty(ProjectObjectiveData.GetObjectiveSelectionList(true).Tables[0].Select("ObjectiveID = " + objectiveId));

			Assert.Equal("success", ProjectObjectiveData.ObjectiveDelete(objectiveId));
			Assert.Empty(ProjectObjectiveData.GetObjectives().Tables[0].Select("ObjectiveID = " + objectiveId));
		}

		[Fact]
		public void ExportGridToTabWritesTheVisibleColumnsOfEachRow()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Id", typeof(int));
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Acres", typeof(decimal));
			table.Rows.Add(1, "Marsh", 12.5m);
			table.Rows.Add(2, "Dune", 3m);

			// Id is hidden and Acres is captioned Size, so the header is Name and Size. Each row
			// follows as tab-separated cells ending in CRLF, and the decimals print as 12.5 and 3.
			Assert.Equal("Name\tSize\r\nMarsh\t12.5\r\nDune\t3\r\n", ExportToTab(table));
			// An empty grid still gets its header row.
			Assert.Equal("Name\tSize\r\n", ExportToTab(table.Clone()));
		}

		private string ExportToTab(DataTable table)
		{
			// A temporary file named with the suffix; it is read and deleted once the export has
			// run.
			string file = Path.Combine(Path.GetTempPath(), "export-" + suffix + ".tab");
			using (Form form = new Form())
			{
				UltraGrid grid = new UltraGrid();
				form.Controls.Add(grid);
				form.Show();
				grid.DataSource = table;
				grid.DataBind();
				// The band's columns come from the bound table, so they are changed after
				// DataBind.
				grid.DisplayLayout.Bands[0].Columns["Id"].Hidden = true;
				grid.DisplayLayout.Bands[0].Columns["Acres"].Header.Caption = "Size";

				// GlobalCode is internal to the program.
				typeof(Form1).Assembly.GetType("RALTEZA.GlobalCode").GetMethod("ExportGridToTab").Invoke(null, new object[] { grid, file });
				form.Close();
			}
			string text = File.ReadAllText(file);
			File.Delete(file);
			return text;
		}

		[Fact]
		public void TheInputBoxPromptsForTextAnIntegerOrADateRange()
		{
			using (InputBox input = new InputBox())
			{
				input.Title = "Substitute Funds";
				input.Caption = "Contract Number:";
				input.Show();
				TextBox text = (TextBox)input.Controls["txtValue"];
				Assert.True(text.Visible);
				Assert.False(input.dtpValue.Visible);
				Assert.Equal("Contract Number:", input.Controls["lblCaption"].Text);
				Assert.Equal("Substitute Funds", input.Text);

				input.IsInteger = true;
				// With IsInteger set, 'x' is swallowed while a digit and backspace pass through.
				Assert.True(KeyPress(text, 'x'));
				Assert.False(KeyPress(text, '7'));
				Assert.False(KeyPress(text, '\b'));
				// Setting the property does not go through the key handler, so a value with a
				// hyphen is kept and given back unchanged after OK.
				input.TextValue = "07-123";
				Click(input, "btnOK");
				Assert.Equal(DialogResult.OK, input.DialogResult);
				Assert.Equal("07-123", input.TextValue);
			}
			using (InputBox input = new InputBox())
			{
				input.IsDateRange = true;
				input.Show();
				Assert.False(input.Controls["txtValue"].Visible);
				Assert.True(input.dtpValue.Visible);
				Assert.True(input.dtpValue2.Visible);
				Click(input, "btnCancel");
				// Cancel leaves the result anything but OK.
				Assert.NotEqual(DialogResult.OK, input.DialogResult);
			}
		}

		/// <summary>
		/// Adds one entry, lists it, renames it and makes it inactive through the data calls of one code list.
		/// </summary>
		private void CodeList(string nameColumn, string idColumn, Action<string> insert, Action<string, bool, int> update, Func<DataSet> list)
		{
			// For example "ReimbType 1a2b3c4d", so the filter below finds only this run's entry.
			string name = nameColumn + " " + suffix;
			insert(name);
			DataRow[] added = list().Tables[0].Select(nameColumn + " = '" + name + "'");
			Assert.True(added.Length == 1, nameColumn + " not added");
			// The cast needs the id column to hold Int32 values.
			int id = (int)added[0][idColumn];

			// The update takes the new name, the active flag and the id, in that order.
			update(name + " renamed", true, id);
			Assert.Equal(name + " renamed", list().Tables[0].Select(idColumn + " = " + id)[0][nameColumn]);

			// A list with an IsActive filter leaves the inactive entry out; the others show its flag (the
			// city list shows none).
			update(name + " renamed", false, id);
			DataTable after = list().Tables[0];
			DataRow[] inactive = after.Select(idColumn + " = " + id);
			// The check passes when the inactive entry is missing from the list, when the list has
			// no IsActive column, or when its IsActive is false.
			Assert.True(inactive.Length == 0 || !after.Columns.Contains("IsActive") || !(bool)inactive[0]["IsActive"], nameColumn + " not made inactive");
		}

		private void District(string numberColumn, string idColumn, int number, Action<string> insert, Action<string, bool, int> update, Func<DataSet> list)
		{
			// Districts are stored by number, passed as text.
			insert(number.ToString());
			DataRow[] added = list().Tables[0].Select(numberColumn + " = " + number);
			Assert.True(added.Length == 1, numberColumn + " not added");
			// The update is given no name, only the inactive flag and the id; the list must then
			// leave the district out.
			update(null, false, (int)added[0][idColumn]);
			Assert.Empty(list().Tables[0].Select(numberColumn + " = " + number));
		}

		private void AddInCodeTable(CodeTableAdmin.CodeTable table, string nameColumn, string name)
		{
			using (CodeTableAdmin admin = new CodeTableAdmin(table))
			{
				admin.Show();
				UltraGrid grid = (UltraGrid)admin.Controls["uwgList"];
				Click(admin, "btnAdd");
				grid.ActiveRow.Cells[nameColumn].Value = name;
				Click(admin, "btnSave");
				// A successful save leaves nothing pending, so the save button is disabled.
				Assert.False(((Button)admin.Controls["btnSave"]).Enabled);
				admin.Close();
			}
		}

		/// <summary>
		/// The city table is refused while any city has no county (cities added through other calls may
		/// lack one): the user picks one for each, as the refusal asks.
		/// </summary>
		private static void FillBlankCounties(UltraGrid grid, int countyId)
		{
			foreach (UltraGridRow row in grid.Rows)
			{
				if (row.Cells["CountyID"].Value == DBNull.Value)
				{
					grid.ActiveRow = row;
					row.Cells["CountyID"].Value = countyId;
				}
			}
		}

		private int AddProject(string fileNumber)
		{
			Execute("INSERT INTO Project (FileNumber, ProjectName) VALUES (@p, 'Contracts')", fileNumber);
			return Scalar("SELECT ProjectId FROM Project WHERE FileNumber = @p", fileNumber);
		}

		private static void Click(Form form, string name)
		{
			// The string indexer looks only at the form's direct children and gives null if none
			// has the name; a null then reaches the reflection call below, which throws.
			Control control = form.Controls[name];
			// PerformClick clicks only a button that can be selected, so a disabled or hidden
			// button does nothing.
			if (control is Button)
			{
				((Button)control).PerformClick();
			}
			else
			{
				// OnClick is protected, so reflection raises the Click event on other controls,
				// such as the pb picture boxes.
				typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
			}
		}

		/// <summary>
		/// Raises a key press on the text box; returns whether the form's handler swallowed the key.
		/// </summary>
		private static bool KeyPress(TextBox text, char key)
		{
			KeyPressEventArgs e = new KeyPressEventArgs(key);
			// OnKeyPress is protected; calling it raises KeyPress to the form's handler, which
			// sets Handled to refuse a key.
			typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(text, new object[] { e });
			return e.Handled;
		}

		/// <summary>
		/// Closes the next message box the code shows, from a timer that ticks inside the box's modal
		/// loop, and gives its caption.
		/// </summary>
		private static List<string> CloseMessageBoxes()
		{
			List<string> texts = new List<string>();
			// The Windows Forms timer ticks through the message loop on the UI thread, so it keeps
			// ticking while a modal box runs its own loop.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Copied first, because closing a form changes OpenForms while it is being walked.
				foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
				{
					if (open.Modal)
					{
						texts.Add(open.Text);
						open.Close();
						// Stops after the first tick that finds a modal form; every modal form
						// open in that tick is recorded and closed.
						timer.Stop();
					}
				}
			};
			timer.Start();
			return texts;
		}

		private int Scalar(string sql, object value)
		{
			// A null value becomes DBNull so that queries without @p can pass null. ExecuteScalar
			// gives null when no row comes back, which is reported as -1; a DBNull result would
			// throw in Convert.ToInt32.
			object result = SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, sql, new SqlParameter("@p", value ?? DBNull.Value));
			return result == null ? -1 : Convert.ToInt32(result);
		}

		private void Execute(string sql, object value)
		{
			// Each call opens its own connection from the fixture's connection string.
			SqlHelper.ExecuteNonQuery(fixture.ConnectionString, CommandType.Text, sql, new SqlParameter("@p", value));
		}
	}
}
