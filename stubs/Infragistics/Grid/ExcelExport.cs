// Stand-in for the UltraGridExcelExporter of the Infragistics.Win.UltraWinGrid.ExcelExport assembly; writes .xls through NPOI.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	public delegate void BeginExportEventHandler(object sender, BeginExportEventArgs e);

	/// <summary>
	/// Carries only the layout in this stub; the Infragistics arguments also give the workbook and
	/// worksheet being written.
	/// </summary>
	public class BeginExportEventArgs : EventArgs
	{
		public BeginExportEventArgs(UltraGridLayout layout)
		{
			this.Layout = layout;
		}

		/// <summary>A copy of the grid's layout: changes to it shape the sheet only.</summary>
		public UltraGridLayout Layout { get; private set; }
	}

	public class UltraGridExcelExporter : Component
	{
		public event BeginExportEventHandler BeginExport;

		/// <summary>Writes the grid's shown columns (their captions) and rows (their texts) to an .xls workbook.</summary>
		public void Export(UltraGrid grid, string fileName)
		{
			grid.UpdateData();
			UltraGridLayout layout = grid.DisplayLayout.Clone();
			if (this.BeginExport != null)
			{
				this.BeginExport(this, new BeginExportEventArgs(layout));
			}
			// Only band 0's columns and the grid's top-level rows reach the sheet; the
			// Infragistics exporter also writes child bands and their rows.
			ColumnsCollection columns = layout.Bands[0].Columns;
			HSSFWorkbook workbook = new HSSFWorkbook();
			ISheet sheet = workbook.CreateSheet("Sheet1");
			IFont bold = workbook.CreateFont();
			bold.Boldweight = (short)FontBoldWeight.Bold;
			ICellStyle headerStyle = workbook.CreateCellStyle();
			headerStyle.SetFont(bold);
			ICellStyle[] styles = new ICellStyle[columns.Count];
			IRow header = sheet.CreateRow(0);
			int c = 0;
			foreach (UltraGridColumn column in columns)
			{
				if (column.Hidden)
				{
					continue;
				}
				ICell cell = header.CreateCell(c);
				cell.SetCellValue(column.Header.Caption);
				cell.CellStyle = headerStyle;
				sheet.SetColumnWidth(c, Math.Min(255, column.Width / 7 + 1) * 256);
				styles[column.Index] = this.CellStyle(workbook, column);
				c++;
			}
			int r = 1;
			foreach (UltraGridRow row in grid.Rows)
			{
				if (row.Hidden || row.FilteredOut)
				{
					continue;
				}
				IRow sheetRow = sheet.CreateRow(r++);
				c = 0;
				foreach (UltraGridColumn column in columns)
				{
					if (!column.Hidden)
					{
						this.WriteCell(sheetRow.CreateCell(c++), column, row.GetValue(grid.DisplayLayout.Bands[0].Columns[column.Index]), styles[column.Index]);
					}
				}
			}
			// This stub writes the .xls file itself and returns nothing; the Infragistics Export
			// returns the Workbook it filled.
			using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				workbook.Write(file);
			}
		}

		private ICellStyle CellStyle(HSSFWorkbook workbook, UltraGridColumn column)
		{
			ICellStyle style = workbook.CreateCellStyle();
			if (column.DataType == typeof(DateTime))
			{
				style.DataFormat = workbook.CreateDataFormat().GetFormat(string.IsNullOrEmpty(column.Format) ? "m/d/yyyy" : column.Format.Replace("MM", "mm"));
			}
			else if (!string.IsNullOrEmpty(column.Format) && column.ValueList == null)
			{
				style.DataFormat = workbook.CreateDataFormat().GetFormat(column.Format);
			}
			Color back = column.CellAppearance.BackColor;
			if (!back.IsEmpty && back.ToArgb() != Color.White.ToArgb())
			{
				HSSFColor color = workbook.GetCustomPalette().FindSimilarColor(back.R, back.G, back.B);
				if (color != null)
				{
					style.FillForegroundColor = color.Indexed;
					style.FillPattern = FillPattern.SolidForeground;
				}
			}
			if (column.CellAppearance.TextHAlign == HAlign.Right)
			{
				style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
			}
			return style;
		}

		/// <summary>Numbers, dates and booleans go in as such; list columns and the rest as their shown text.</summary>
		private void WriteCell(ICell cell, UltraGridColumn column, object value, ICellStyle style)
		{
			cell.CellStyle = style;
			if (value == null || value == DBNull.Value)
			{
				return;
			}
			if (column.ValueList != null || value is string)
			{
				cell.SetCellValue(UltraGridCell.FormatValue(column, value));
			}
			else if (value is DateTime)
			{
				cell.SetCellValue((DateTime)value);
			}
			else if (value is bool)
			{
				cell.SetCellValue((bool)value);
			}
			else if (value is IConvertible && value.GetType().IsPrimitive || value is decimal)
			{
				cell.SetCellValue(Convert.ToDouble(value));
			}
			else
			{
				cell.SetCellValue(UltraGridCell.FormatValue(column, value));
			}
		}
	}
}
