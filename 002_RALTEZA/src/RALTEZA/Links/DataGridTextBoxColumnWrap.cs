using System;
using System.Drawing;
using System.Windows.Forms;

namespace WrapColumn
{
	/// <summary>
	/// A read-only text column that draws its text word-wrapped inside the cell. The row heights
	/// that show the whole text are set by the grid's owner (LinkList.AutoSizeGrid).
	/// </summary>
	public class DataGridTextBoxColumnWrap : DataGridTextBoxColumn
	{
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			object value = GetColumnValueAtRow(source, rowNum);
			string text = (value == null || value == DBNull.Value) ? NullText : value.ToString();

			g.FillRectangle(backBrush, bounds);
			// A layout rectangle makes DrawString break the text at word boundaries.
			g.DrawString(text, this.DataGridTableStyle.DataGrid.Font, foreBrush, new RectangleF(bounds.X + 2, bounds.Y + 2, bounds.Width - 4, bounds.Height - 4));
		}
	}
}
