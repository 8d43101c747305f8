// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Contact
{
	public class ContactCreateOrUpdate : Form
	{
		public int ProjectId { get; set; }

		public string ProjectName { get; set; }

		public int ContactId { get; set; }
	}
}
