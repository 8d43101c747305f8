// placeholder: contacts
using System.Windows.Forms;

namespace RALTEZA.Project
{
	public class GridSelect : Form
	{
		public Label lblTitle = new Label();
		public Button btnSelectAll = new Button();

		public void DataSet(System.Data.DataSet dataSet)
		{
		}

		public void ColumnHide(int column)
		{
		}

		public void ColumnWidth(int column, int width)
		{
		}

		public void ColumnName(int column, string caption)
		{
		}

		public string SelectedKeys(int column, bool quoted)
		{
			return string.Empty;
		}
	}
}
