// placeholder: reports
using System.Collections;
using System.Data;
using System.Drawing;

namespace RALTEZA.Report
{
	public class OnePageReportOptions
	{
		public string ProjectName, Description, ImageCredit, AgencyLine1, AgencyLine2, AgencyLine3;
		public string AssemblyDistricts = "", StateSenateDistricts = "", CongressionalDistricts = "";
		public DataTable ProjectPrograms, ProjectTypes, Cities, Counties, Regions, Staff;
		public decimal ProjectSize = -1, TrailMiles = -1, StreamMiles = -1, ConservancyFunds = -1, MatchingFunds = -1, TotalFunds = -1;
		public ArrayList Partners = new ArrayList();
		public Image ProjectImage;
	}
}
