// placeholder: project window
using System.Windows.Forms;

namespace RALTEZA.ProjectImages
{
	public class Images : UserControl
	{
		public int _mode, _AddMode = 1, _EditMode = 2;

		public Images(int projectId)
		{
		}

		public void ImagesSaveReminderMsg()
		{
		}
	}
}
