// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Project
{
	public class ProjectList : Form
	{
		public ProjectList(int orgId)
		{
		}
	}
}
