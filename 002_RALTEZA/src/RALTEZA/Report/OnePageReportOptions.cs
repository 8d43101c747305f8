using System.Collections;
using System.Data;
using System.Drawing;

namespace RALTEZA.Report
{
  /// <summary>
  /// What the one-page report prints, as OnePageReportMaker reads it.
  /// </summary>
  public class OnePageReportOptions
  {
    public string ProjectName = string.Empty;
    public string Description = string.Empty;
    public string ImageCredit = string.Empty;
    public string AgencyLine1 = string.Empty;
    public string AgencyLine2 = string.Empty;
    public string AgencyLine3 = string.Empty;

    /// <summary>
    /// The project's lists, one name a row in the columns ProgramType, ProjectType, CityName,
    /// CountyName, Region and Name; null leaves the group off.
    /// </summary>
    public DataTable ProjectPrograms;
    public DataTable ProjectTypes;
    public DataTable Cities;
    public DataTable Counties;
    public DataTable Regions;
    public DataTable Staff;

    /// <summary>
    /// -1 means no value.
    /// </summary>
    public decimal ProjectSize = -1;
    public decimal TrailMiles = -1;
    public decimal StreamMiles = -1;
    public decimal ConservancyFunds = -1;
    public decimal MatchingFunds = -1;
    public decimal TotalFunds = -1;

    /// <summary>
    /// Partner names (strings).
    /// </summary>
    public ArrayList Partners = new ArrayList();

    /// <summary>
    /// District numbers as one line, e.g. "3, 12, 40"; empty leaves the group off.
    /// </summary>
    public string AssemblyDistricts = string.Empty;
    public string StateSenateDistricts = string.Empty;
    public string CongressionalDistricts = string.Empty;

    public Image ProjectImage;
  }
}
