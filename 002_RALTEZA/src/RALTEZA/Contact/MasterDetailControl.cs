// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Contact
{
	public class MasterDetailControl : UserControl
	{
		public int ContactId { get; set; }
	}
}
