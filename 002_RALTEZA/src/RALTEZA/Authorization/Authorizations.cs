// placeholder: funding
using System.Windows.Forms;

namespace RALTEZA.Authorization
{
	public class Authorizations : UserControl
	{
		public bool GridDirty
		{
			get
			{
				return false;
			}
		}

		public void FundingSaveReminderMsg()
		{
		}

		public void LoadTotals()
		{
		}
	}
}
