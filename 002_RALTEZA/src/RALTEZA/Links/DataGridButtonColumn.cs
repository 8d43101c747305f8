// placeholder: links
using System;
using System.Windows.Forms;

namespace DataGridButton
{
	public delegate void DataGridCellButtonClickEventHandler(object sender, DataGridCellButtonClickEventArgs e);

	public class DataGridCellButtonClickEventArgs : EventArgs
	{
		public int RowIndex { get; set; }

		public int ColIndex { get; set; }
	}

	public class DataGridButtonColumn : DataGridTextBoxColumn
	{
		public event DataGridCellButtonClickEventHandler CellButtonClicked;

		public DataGridButtonColumn(int colNum)
		{
		}

		public void HandleMouseDown(object sender, MouseEventArgs e)
		{
		}

		public void HandleMouseUp(object sender, MouseEventArgs e)
		{
		}
	}
}
