// placeholder: reports
using System.Windows.Forms;

namespace RALTEZA.Report
{
	public class ReportList : UserControl
	{
		public ReportList(int projectId)
		{
		}
	}
}
