// placeholder: funding
using System.Windows.Forms;

namespace RALTEZA.MatchingFund
{
	public class MatchingFunds : UserControl
	{
		public bool GridDirty
		{
			get
			{
				return false;
			}
		}
	}
}
