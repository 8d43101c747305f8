// placeholder: links
using System.Windows.Forms;

namespace RALTEZA.Links
{
	public class AddLink : Form
	{
		public AddLink(int projectId) : this(projectId, false)
		{
		}

		public AddLink(int projectId, bool folder)
		{
		}
	}
}
