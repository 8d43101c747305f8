// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Project
{
	public class LinkOrg : Form
	{
		public LinkOrg(int orgId)
		{
		}
	}
}
