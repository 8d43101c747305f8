// placeholder: links
using System.Windows.Forms;

namespace RALTEZA.Links
{
	public class EditLinkDescription : Form
	{
		public EditLinkDescription(int linkId, string filePath, string description)
		{
		}
	}
}
