using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataGridButton
{
	public delegate void DataGridCellButtonClickEventHandler(object sender, DataGridCellButtonClickEventArgs e);

	/// <summary>
	/// The grid row and column of the button that was clicked.
	/// </summary>
	public class DataGridCellButtonClickEventArgs : EventArgs
	{
		public int RowIndex { get; set; }

		public int ColIndex { get; set; }
	}

	/// <summary>
	/// Draws the cell's text as a push button on every row. The owner passes the grid's mouse
	/// events to HandleMouseDown and HandleMouseUp; a press and release on the same cell of this
	/// column raises CellButtonClicked with that row.
	/// </summary>
	public class DataGridButtonColumn : DataGridTextBoxColumn
	{
		public event DataGridCellButtonClickEventHandler CellButtonClicked;

		private int columnNum;
		private int pressedRow = -1;

		/// <summary>
		/// colNum is the position of this column in the grid's table style.
		/// </summary>
		public DataGridButtonColumn(int colNum)
		{
			this.columnNum = colNum;
			this.ReadOnly = true;
		}

		/// <summary>
		/// The button cell is never edited, so no text box is shown on it.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}

		public void HandleMouseDown(object sender, MouseEventArgs e)
		{
			DataGrid grid = (DataGrid)sender;
			DataGrid.HitTestInfo hti = grid.HitTest(e.X, e.Y);
			if (hti.Type == DataGrid.HitTestType.Cell && hti.Column == columnNum)
			{
				pressedRow = hti.Row;
				grid.Invalidate();
			}
		}

		public void HandleMouseUp(object sender, MouseEventArgs e)
		{
			DataGrid grid = (DataGrid)sender;
			DataGrid.HitTestInfo hti = grid.HitTest(e.X, e.Y);
			int row = pressedRow;
			if (row == -1) return;

			pressedRow = -1;
			grid.Invalidate();
			if (hti.Type == DataGrid.HitTestType.Cell && hti.Column == columnNum && hti.Row == row && CellButtonClicked != null)
			{
				CellButtonClicked(this, new DataGridCellButtonClickEventArgs { RowIndex = row, ColIndex = columnNum });
			}
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			object value = GetColumnValueAtRow(source, rowNum);
			string text = (value == null || value == DBNull.Value) ? NullText : value.ToString();

			g.FillRectangle(backBrush, bounds);
			Rectangle button = new Rectangle(bounds.X + 2, bounds.Y + 2, Math.Min(bounds.Width, 80) - 4, Math.Min(bounds.Height, 22) - 4);
			ControlPaint.DrawButton(g, button, rowNum == pressedRow ? ButtonState.Pushed : ButtonState.Normal);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			g.DrawString(text, this.DataGridTableStyle.DataGrid.Font, SystemBrushes.ControlText, button, format);
			format.Dispose();
		}
	}
}
