// placeholder: contracts
using System.Windows.Forms;

namespace RALTEZA.Contract
{
	public class FundSourceSelection : Form
	{
		public Contracts MyParentForm1 { get; set; }

		public int FundingSource { get; set; }

		public FundSourceSelection(int contractId)
		{
		}
	}
}
