// placeholder: project window
using System.Windows.Forms;

namespace RALTEZA.Project
{
	public class ProjectCreateOrUpdate : Form
	{
		public bool IsUpdateMode { get; set; }

		public int ProjectId { get; set; }
	}
}
