// Stand-in for the row and cell types of the Infragistics.Win.UltraWinGrid assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>All rows of the grid in display order, hidden and filtered-out ones included.</summary>
	public class RowsCollection : IEnumerable
	{
		private List<UltraGridRow> rows = new List<UltraGridRow>();

		public int Count
		{
			get { return this.rows.Count; }
		}

		public UltraGridRow this[int index]
		{
			get { return this.rows[index]; }
		}

		internal int IndexOf(UltraGridRow row)
		{
			return this.rows.IndexOf(row);
		}

		internal List<UltraGridRow> List
		{
			get { return this.rows; }
		}

		public IEnumerator GetEnumerator()
		{
			return this.rows.GetEnumerator();
		}
	}

	public class UltraGridRow
	{
		private UltraGridCell[] cells;
		private bool hidden;
		private bool selected;
		private Appearance appearance;
		private object[] deletedValues;

		internal UltraGridRow(UltraGridBase grid, DataRow dataRow, bool isAddRow)
		{
			this.Grid = grid;
			this.DataRow = dataRow;
			this.IsAddRow = isAddRow;
			this.cells = new UltraGridCell[grid.DisplayLayout.Bands[0].Columns.Count];
		}

		internal UltraGridBase Grid { get; private set; }
		internal DataRow DataRow { get; private set; }

		/// <summary>Set while the filter row hides this row; Hidden stays the caller's own flag.</summary>
		internal bool FilteredOut { get; set; }

		public bool IsAddRow { get; private set; }

		public UltraGridBand Band
		{
			// Always the grid's first band in this stub, unlike the Infragistics grid, where a row
			// in a hierarchical layout returns the band it belongs to.
			get { return this.Grid.DisplayLayout.Bands[0]; }
		}

		public int Index
		{
			get { return this.Grid.Rows.IndexOf(this); }
		}

		public CellsCollection Cells
		{
			get { return new CellsCollection(this); }
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				if (this.hidden != value)
				{
					this.hidden = value;
					this.Grid.OnRowsChanged();
				}
			}
		}

		public bool Selected
		{
			get { return this.selected; }
			set
			{
				this.selected = value;
				this.Grid.OnRowSelectedChanged(this);
			}
		}

		internal void SetSelected(bool value)
		{
			this.selected = value;
		}

		public bool Activated
		{
			get { return this.Grid.ActiveRow == this; }
			set
			{
				if (value)
				{
					this.Grid.ActiveRow = this;
				}
				else if (this.Grid.ActiveRow == this)
				{
					this.Grid.ActiveRow = null;
				}
			}
		}

		public Appearance Appearance
		{
			get
			{
				if (this.appearance == null)
				{
					this.appearance = new Appearance();
				}
				return this.appearance;
			}
		}

		internal Appearance AppearanceOrNull
		{
			get { return this.appearance; }
		}

		/// <summary>Removes the row and its data row at once; with displayPrompt the user is asked first.</summary>
		public bool Delete(bool displayPrompt)
		{
			if (displayPrompt && System.Windows.Forms.MessageBox.Show("Delete this row?", "Delete Row", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
			{
				return false;
			}
			this.deletedValues = this.DataRow.ItemArray;
			this.DataRow.Delete();
			this.Grid.RemoveRow(this);
			return true;
		}

		internal UltraGridCell GetCell(int index)
		{
			if (this.cells[index] == null)
			{
				this.cells[index] = new UltraGridCell(this, this.Band.Columns[index]);
			}
			return this.cells[index];
		}

		internal UltraGridCell CellOrNull(int index)
		{
			return this.cells[index];
		}

		internal object GetValue(UltraGridColumn column)
		{
			if (this.deletedValues != null)
			{
				return this.deletedValues[column.Index];
			}
			return this.DataRow[column.DataColumn];
		}
	}

	public class CellsCollection : IEnumerable
	{
		private UltraGridRow row;

		internal CellsCollection(UltraGridRow row)
		{
			this.row = row;
		}

		public int Count
		{
			get { return this.row.Band.Columns.Count; }
		}

		public UltraGridCell this[int index]
		{
			get { return this.row.GetCell(this.row.Band.Columns[index].Index); }
		}

		public UltraGridCell this[string key]
		{
			get { return this.row.GetCell(this.row.Band.Columns[key].Index); }
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
			{
				yield return this[i];
			}
		}
	}

	public class UltraGridCell
	{
		private Activation activation;
		private Appearance appearance;
		private bool selected;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			this.Row = row;
			this.Column = column;
		}

		public UltraGridRow Row { get; private set; }
		public UltraGridColumn Column { get; private set; }

		/// <summary>When set, the cell's own Activation applies instead of the column's.</summary>
		public bool IgnoreRowColActivation { get; set; }

		/// <summary>The data row's value (DBNull for a database null). Setting it converts, writes to the data row and raises AfterCellUpdate.</summary>
		public object Value
		{
			get { return this.Row.GetValue(this.Column); }
			set { this.Row.Grid.SetCellValue(this, value); }
		}

		/// <summary>The value before the row's pending changes.</summary>
		public object OriginalValue
		{
			get
			{
				DataRow dataRow = this.Row.DataRow;
				if (dataRow.RowState != DataRowState.Deleted && dataRow.RowState != DataRowState.Detached && dataRow.HasVersion(DataRowVersion.Original))
				{
					return dataRow[this.Column.DataColumn, DataRowVersion.Original];
				}
				return this.Value;
			}
		}

		/// <summary>The text shown: the editor's text while the cell is edited, else the formatted value.</summary>
		public string Text
		{
			get
			{
				string editText = this.Row.Grid.GetEditText(this);
				return editText ?? FormatValue(this.Column, this.Value);
			}
		}

		public Activation Activation
		{
			get { return this.activation; }
			set
			{
				this.activation = value;
				this.Row.Grid.OnCellChanged(this);
			}
		}

		internal Activation ResolvedActivation
		{
			get
			{
				if (this.IgnoreRowColActivation)
				{
					return this.activation;
				}
				// Only the cell's and the column's Activation are merged here, and the larger enum
				// value wins. The Infragistics grid also takes the row's own Activation into
				// account, but rows in this stub have none.
				return (Activation)Math.Max((int)this.activation, (int)this.Column.CellActivation);
			}
		}

		public Appearance Appearance
		{
			get
			{
				if (this.appearance == null)
				{
					this.appearance = new Appearance();
				}
				return this.appearance;
			}
		}

		internal Appearance AppearanceOrNull
		{
			get { return this.appearance; }
		}

		public bool IsActiveCell
		{
			get { return this.Row.Grid.ActiveCell == this; }
		}

		public bool Selected
		{
			get { return this.selected; }
			set
			{
				this.selected = value;
				this.Row.Grid.OnCellChanged(this);
			}
		}

		public IValueList ValueListResolved
		{
			get { return this.Column.ValueList; }
		}

		/// <summary>Makes this cell, and so its row, the active one.</summary>
		public bool Activate()
		{
			this.Row.Grid.ActivateCell(this);
			return true;
		}

		internal static string FormatValue(UltraGridColumn column, object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return "";
			}
			if (column.ValueList != null)
			{
				int index = -1;
				return column.ValueList.GetText(value, ref index);
			}
			IFormattable formattable = value as IFormattable;
			if (formattable != null && !string.IsNullOrEmpty(column.Format))
			{
				return formattable.ToString(column.Format, CultureInfo.CurrentCulture);
			}
			if (value is DateTime && ((DateTime)value).TimeOfDay == TimeSpan.Zero)
			{
				return ((DateTime)value).ToShortDateString();
			}
			return value.ToString();
		}

		/// <summary>Converts a value or a typed text to the column's data type; empty text becomes DBNull.</summary>
		internal static object ToColumnType(object value, Type type)
		{
			if (value == null || value == DBNull.Value)
			{
				return DBNull.Value;
			}
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type == typeof(string))
			{
				return value.ToString();
			}
			string text = value as string;
			if (text != null)
			{
				text = text.Trim();
				if (text.Length == 0)
				{
					return DBNull.Value;
				}
				if (type == typeof(bool))
				{
					text = text.ToLowerInvariant();
					return text == "1" || text == "true" || text == "yes" || text == "y" || text == "on" || text == "-1";
				}
				if (type == typeof(DateTime))
				{
					return DateTime.Parse(text, CultureInfo.CurrentCulture);
				}
				if (type.IsPrimitive || type == typeof(decimal))
				{
					if (text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("false", StringComparison.OrdinalIgnoreCase))
					{
						return Convert.ChangeType(bool.Parse(text) ? 1 : 0, type);
					}
					return Convert.ChangeType(decimal.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture), type, CultureInfo.CurrentCulture);
				}
			}
			if (value is bool && type != typeof(bool))
			{
				return Convert.ChangeType((bool)value ? 1 : 0, type);
			}
			return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
		}
	}
}
