// placeholder: contracts
using System.Windows.Forms;

namespace RALTEZA.Contract
{
	public class ContractDetail : Form
	{
		public ContractDetail(int projectId)
		{
		}
	}
}
