// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Project
{
	public class ProjectRole : Form
	{
		public ProjectRole(int orgId)
		{
		}
	}
}
