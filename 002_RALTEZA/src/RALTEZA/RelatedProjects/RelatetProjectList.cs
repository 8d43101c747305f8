// placeholder: project window
using System.Windows.Forms;

namespace RALTEZA.RelatedProjects
{
	public class RelatetProjectList : UserControl
	{
		public RelatetProjectList(int projectId)
		{
		}
	}
}
