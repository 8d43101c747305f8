// placeholder: links
using System.Windows.Forms;

namespace WrapColumn
{
	public class DataGridTextBoxColumnWrap : DataGridTextBoxColumn
	{
	}
}
