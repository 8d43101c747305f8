// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Contact
{
	public class CreateContact : Form
	{
		public CreateContact(int contactId, string mode, int orgId, string display)
		{
		}
	}
}
