// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Project
{
	public class NewOrganization : Form
	{
		public NewOrganization(int orgId, string mode, string display)
		{
		}

		public NewOrganization(string mode, string display, int orgAddressId, int orgId)
		{
		}
	}
}
