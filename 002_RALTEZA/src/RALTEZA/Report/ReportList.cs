using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RALTEZA.CCPMTESTProjectReport1TableAdapters;
using RALTEZA.Data;
using ReportPrinting;

namespace RALTEZA.Report
{
  /// <summary>
  /// The Reports tab of the project window: lists the project's reports (the one-page fact
  /// sheet), shows the chosen one in a print preview or prints it (Mono's preview has no
  /// working print button).
  /// </summary>
  public class ReportList : System.Windows.Forms.UserControl
  {
    private int projectId;
    private ListBox lstReports;
    private Button btnPreview;
    private Button btnPrint;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public ReportList(int projectId)
    {
      InitializeComponent();

      this.projectId = projectId;
      lstReports.Items.Add("One-Page Project Report");
      lstReports.SelectedIndex = 0;
    }

    /// <summary>
    /// The one-page report of the project as a document, its options read now.
    /// </summary>
    public ReportDocument MakeOnePageReport()
    {
      ReportDocument document = new ReportDocument();
      document.ReportMaker = new OnePageReportMaker(GetOnePageReportOptions());
      return document;
    }

    /// <summary>
    /// The project's vwProject row gives the report its values; the districts come from
    /// ProjectData.GetDistrictText and the picture is the project's first image. A size, miles
    /// or total of 0 is passed as -1, so the report leaves that group off, and so is an empty
    /// list as null.
    /// </summary>
    private OnePageReportOptions GetOnePageReportOptions()
    {
      OnePageReportOptions options = new OnePageReportOptions();
      CCPMTESTDataSet2.vwProjectRow row = new vwProjectTableAdapter().GetDataBy(projectId)[0];

      options.ProjectName = row.ProjectName;
      options.Description = row.Description;
      options.ProjectPrograms = ListTable(row["ProgramTypes"], "ProgramType");
      options.ProjectTypes = ListTable(row["ProjectTypes"], "ProjectType");
      options.Cities = ListTable(row["ProjectCities"], "CityName");
      options.Counties = ListTable(row["ProjectCounties"], "CountyName");
      options.Regions = ListTable(row["ProjectRegions"], "Region");
      options.Staff = ListTable(row["ProjectManagers"], "Name");
      options.ProjectSize = ValueOrNone(row.Acreage);
      options.TrailMiles = ValueOrNone(row.NonCctTrailMiles + row.CCTmiles);
      options.StreamMiles = ValueOrNone(row.StreamMiles);
      options.ConservancyFunds = ValueOrNone(row.ConservancyNetAmount);
      options.MatchingFunds = ValueOrNone(row.MatchingTotal);
      options.TotalFunds = ValueOrNone(row.ProjectTotal);
      // The partners are the organizations of the project's matching funds.
      DataTable partners = ListTable(row["MatchingFundOrg"], "Name");
      if (partners != null)
      {
        foreach (DataRow partner in partners.Rows)
        {
          options.Partners.Add(partner["Name"]);
        }
      }

      options.AssemblyDistricts = ProjectData.GetDistrictText(projectId, "AssemblyDistrict");
      options.StateSenateDistricts = ProjectData.GetDistrictText(projectId, "StateSenateDistrict");
      options.CongressionalDistricts = ProjectData.GetDistrictText(projectId, "CongressionalDistrict");

      DataTable images = ResourceData.ImageList(projectId).Tables[0];
      if (images.Rows.Count > 0)
      {
        DataRow image = ResourceData.ImageById((int)images.Rows[0]["ImageId"]).Tables[0].Rows[0];
        // The stream stays open: an image read from a stream needs it for as long as it lives.
        options.ProjectImage = Image.FromStream(new MemoryStream((byte[])image["Image"]));
        options.ImageCredit = image["ImageCredit"].ToString();
      }
      return options;
    }

    /// <summary>
    /// A list column of vwProject (names joined by ", ") as a table of one name a row in the
    /// column the report reads; null when the project has none.
    /// </summary>
    private static DataTable ListTable(object list, string column)
    {
      if (list == DBNull.Value)
      {
        return null;
      }
      DataTable table = new DataTable();
      table.Columns.Add(column, typeof(string));
      foreach (string name in ((string)list).Split(new string[] { ", " }, StringSplitOptions.None))
      {
        table.Rows.Add(name);
      }
      return table;
    }

    private static decimal ValueOrNone(decimal value)
    {
      return value == 0 ? -1 : value;
    }

    private void btnPreview_Click(object sender, EventArgs e)
    {
      using (PrintPreviewDialog preview = new PrintPreviewDialog())
      {
        preview.Document = MakeOnePageReport();
        preview.WindowState = FormWindowState.Maximized;
        preview.ShowDialog(this);
      }
    }

    private void btnPrint_Click(object sender, EventArgs e)
    {
      using (PrintDialog printDialog = new PrintDialog())
      {
        printDialog.Document = MakeOnePageReport();
        if (printDialog.ShowDialog(this) == DialogResult.OK)
        {
          printDialog.Document.Print();
        }
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
      this.lstReports = new System.Windows.Forms.ListBox();
      this.btnPreview = new System.Windows.Forms.Button();
      this.btnPrint = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // lstReports
      //
      this.lstReports.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lstReports.Location = new System.Drawing.Point(8, 8);
      this.lstReports.Name = "lstReports";
      this.lstReports.Size = new System.Drawing.Size(384, 251);
      this.lstReports.TabIndex = 0;
      this.lstReports.DoubleClick += new System.EventHandler(this.btnPreview_Click);
      //
      // btnPreview
      //
      this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnPreview.Location = new System.Drawing.Point(8, 266);
      this.btnPreview.Name = "btnPreview";
      this.btnPreview.Size = new System.Drawing.Size(96, 26);
      this.btnPreview.TabIndex = 1;
      this.btnPreview.Text = "Preview";
      this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
      //
      // btnPrint
      //
      this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnPrint.Location = new System.Drawing.Point(112, 266);
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.Size = new System.Drawing.Size(96, 26);
      this.btnPrint.TabIndex = 2;
      this.btnPrint.Text = "Print...";
      this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
      //
      // ReportList
      //
      this.Controls.Add(this.btnPrint);
      this.Controls.Add(this.btnPreview);
      this.Controls.Add(this.lstReports);
      this.Name = "ReportList";
      this.Size = new System.Drawing.Size(400, 300);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
