// placeholder: contracts
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace RALTEZA.Contract
{
	public class GridFilter : Form
	{
		public GridFilter(UltraGrid grid, Label lblFilter, Label lblFilterOn, string title)
		{
		}
	}
}
