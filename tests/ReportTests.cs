/*
 * Builds one project with related rows in the constructor, which xUnit runs again for each test,
 * so every test gets its own project and suffix. The rows are written with raw SQL through Insert
 * and Link and with the FundingData and ResourceData calls. The one-page report is then printed to
 * a preview and its options are compared with the seeded values. Finally, the typed table adapters
 * fill their views for the same project id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA;
using RALTEZA.CCPMTESTProjectReport1TableAdapters;
using RALTEZA.Data;
using RALTEZA.Report;
using ReportPrinting;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Reports tab: the one-page report of a project (with a city, a type, an authorization, a
	/// matching fund, a district and an image) and the report table adapters.
	/// </summary>
	[Collection("SqlServer")]
	public class ReportTests
	{
		private readonly SqlServerFixture fixture;
		/// <summary>
		/// A new suffix for each test instance keeps the lookup names unique in the shared
		/// database.
		/// </summary>
		private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
		private readonly int projectId;

		public ReportTests(SqlServerFixture fixture)
		{
			this.fixture = fixture;
			projectId = Insert("INSERT INTO Project (FileNumber, ProjectName, Description, Acreage, StreamMiles) VALUES (@p0, @p1, 'A marsh restored.', 12.50, 0)", "R-" + suffix, "Marsh " + suffix);
			Link("ProjectCity (CityName) VALUES (@p0)", "Project_ProjectCity (ProjectId, CityId)", "Bayside " + suffix);
			Link("ProjectType (ProjectType) VALUES (@p0)", "Project_ProjectType (ProjectId, ProjectTypeId)", "Wetland " + suffix);
			// The district row takes no parameter, so its null name only becomes an unused DBNull
			// @p0; number 7 is read back as "7".
			Link("ProjectAssemblyDistrict (AssemblyDistrictNumber) VALUES (7)", "Project_AssemblyDistrict (ProjectID, AssemblyDistrictId)", null);
			int typeId = Insert("INSERT INTO AuthorizationType (AuthorizationType) VALUES (@p0)", "Board " + suffix);
			// The amounts are passed as strings ("1000", "250") and read back as decimals.
			FundingData.AuthorizationInsert(projectId, typeId, 2008, "June", "1000", "Approved");
			FundingData.MatchingFundInsert(projectId, Insert("INSERT INTO Organization (Organization) VALUES (@p0)", "Friends " + suffix), "250");
			// The image is 300 by 200; its width of 300 is checked in the report options.
			using (Bitmap picture = new Bitmap(300, 200))
			using (MemoryStream png = new MemoryStream())
			{
				Graphics.FromImage(picture).Clear(Color.SeaGreen);
				picture.Save(png, ImageFormat.Png);
				byte[] image = png.ToArray();
				ResourceData.ImageInsert(projectId, "marsh.png", ref image);
			}
			// Takes the id of the project's first listed image and sets its caption and credit;
			// the credit "Staff photo" is checked later.
			ResourceData.ImageCaptionUpdate((int)ResourceData.ImageList(projectId).Tables[0].Rows[0]["ImageId"], "The marsh", "Staff photo");
		}

		[Fact]
		public void TheOnePageReportOfAProjectPrintsOnePageFilledFromIt()
		{
			using (ReportList reportList = new ReportList(projectId))
			{
				ReportDocument document = reportList.MakeOnePageReport();
				PreviewPrintController preview = new PreviewPrintController();
				document.PrintController = preview;
				// A PreviewPrintController renders the pages in memory, and GetPreviewPageInfo
				// holds one entry per page.
				document.Print();

				Assert.Single(preview.GetPreviewPageInfo());
				OnePageReportOptions options = ((OnePageReportMaker)document.ReportMaker).Options;
				Assert.Equal("Marsh " + suffix, options.ProjectName);
				Assert.Equal("Bayside " + suffix, options.Cities.Rows[0]["CityName"]);
				Assert.Equal("Wetland " + suffix, options.ProjectTypes.Rows[0]["ProjectType"]);
				// No county was linked, so Counties is null.
				Assert.Null(options.Counties);
				Assert.Equal(12.5m, options.ProjectSize);
				// StreamMiles stored as 0 comes back as -1.
				Assert.Equal(-1, options.StreamMiles);
				// The total is 1000 + 250 = 1250.
				Assert.Equal(new decimal[] { 1000, 250, 1250 }, new decimal[] { options.ConservancyFunds, options.MatchingFunds, options.TotalFunds });
				Assert.Equal(new object[] { "Friends " + suffix }, options.Partners.ToArray());
				Assert.Equal("7", options.AssemblyDistricts);
				Assert.Equal(300, options.ProjectImage.Width);
				Assert.Equal("Staff photo", options.ImageCredit);
			}
		}

		[Fact]
		public void TheTableAdaptersFillTheViewsForTheProject()
		{
			CCPMTESTProjectReport1 report = new CCPMTESTProjectReport1();
			// The DataSet's table is taken by name and cast to its typed class.
			CCPMTESTProjectReport1.vwProjectDataTable projects = (CCPMTESTProjectReport1.vwProjectDataTable)report.Tables["vwProject"];
			new vwProjectTableAdapter().FillBy(projects, projectId);
			CCPMTESTProjectReport1.vwProjectAuthorizationsDataTable authorizations = (CCPMTESTProjectReport1.vwProjectAuthorizationsDataTable)report.Tables["vwProjectAuthorizations"];
			new vwProjectAuthorizationsTableAdapter().Fill(authorizations, projectId);

			// Assert.Single returns the only row; ProjectCities holds the single linked city.
			Assert.Equal("Bayside " + suffix, ((DataRow)Assert.Single(projects.Rows))["ProjectCities"]);
			Assert.Equal("Friends " + suffix, projects[0].MatchingFundOrg);
			DataRow authorization = (DataRow)Assert.Single(authorizations.Rows);
			Assert.Equal("Board " + suffix, authorization["AuthorizedBy"]);
			Assert.Equal(1000m, authorization["Amount"]);
		}

		/// <summary>
		/// Adds a lookup row (named by @p0) and links the project to it.
		/// </summary>
		private void Link(string lookupInsert, string linkTable, string name)
		{
			int id = Insert("INSERT INTO " + lookupInsert, name);
			// The link tables yield no identity, so SCOPE_IDENTITY is NULL there, and Insert
			// returns 0, which is ignored.
			Insert("INSERT INTO " + linkTable + " VALUES (@p0, @p1)", projectId, id);
		}

		/// <summary>
		/// Runs an insert with the values as @p0, @p1...; returns the new identity.
		/// </summary>
		private int Insert(string sql, params object[] values)
		{
			SqlParameter[] parameters = new SqlParameter[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				// A null value is replaced with DBNull.Value, because a SqlParameter whose Value
				// is null sends no value at all.
				parameters[i] = new SqlParameter("@p" + i, values[i] ?? DBNull.Value);
			}
			// SCOPE_IDENTITY returns a numeric, which arrives as a decimal, hence Convert.ToInt32
			// rather than a cast.
			object id = SqlHelper.ExecuteScalar(fixture.ConnectionString, CommandType.Text, sql + "; SELECT SCOPE_IDENTITY()", parameters);
			return id == DBNull.Value ? 0 : Convert.ToInt32(id);
		}
	}
}
