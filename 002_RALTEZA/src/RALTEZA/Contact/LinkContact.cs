// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Contact
{
	public class LinkContact : Form
	{
		public LinkContact(int orgId, string display)
		{
		}
	}
}
