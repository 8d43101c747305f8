// Stand-in for the layout, band and column types of the Infragistics.Win.UltraWinGrid assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The settings of a grid: its one band of columns, the overrides, and the value lists its columns pick from.
	/// </summary>
	public class UltraGridLayout
	{
		private BandsCollection bands;
		private UltraGridOverride overrideSettings = new UltraGridOverride();
		private ValueListsCollection valueLists = new ValueListsCollection();

		internal UltraGridLayout(UltraGridBase grid)
		{
			this.Grid = grid;
			this.bands = new BandsCollection(new UltraGridBand(this));
		}

		internal UltraGridBase Grid { get; private set; }
		public ScrollStyle ScrollStyle { get; set; }
		public TabNavigation TabNavigation { get; set; }

		public BandsCollection Bands
		{
			get { return this.bands; }
		}

		public UltraGridOverride Override
		{
			get { return this.overrideSettings; }
		}

		public ValueListsCollection ValueLists
		{
			get { return this.valueLists; }
		}

		/// <summary>A copy of the column settings that a caller may change without touching the grid (the export uses it).</summary>
		internal UltraGridLayout Clone()
		{
			UltraGridLayout copy = new UltraGridLayout(null);
			// Value lists and overrides are shared with the grid, not copied, so changing them on
			// the copy changes the grid too; the Infragistics export layout is a full copy whose
			// changes stay off the grid.
			copy.valueLists = this.valueLists;
			copy.overrideSettings = this.overrideSettings;
			foreach (UltraGridColumn column in this.bands[0].Columns)
			{
				copy.bands[0].Columns.Add(column.Clone(copy.bands[0]));
			}
			return copy;
		}
	}

	/// <summary>
	/// Holds only these six settings; the Infragistics override has many more, such as appearances
	/// and edit permissions.
	/// </summary>
	public class UltraGridOverride
	{
		public DefaultableBoolean AllowRowFiltering { get; set; }
		public DefaultableBoolean WrapHeaderText { get; set; }
		public FilterClearButtonLocation FilterClearButtonLocation { get; set; }
		public FilterUIType FilterUIType { get; set; }
		public FilterOperatorDefaultValue FilterOperatorDefaultValue { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
	}

	/// <summary>
	/// Always holds exactly one band in this stub; the Infragistics collection has one band per
	/// level of hierarchical data.
	/// </summary>
	public class BandsCollection : IEnumerable
	{
		private UltraGridBand[] bands;

		internal BandsCollection(UltraGridBand band)
		{
			this.bands = new UltraGridBand[] { band };
		}

		public int Count
		{
			get { return this.bands.Length; }
		}

		public UltraGridBand this[int index]
		{
			get { return this.bands[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return this.bands.GetEnumerator();
		}
	}

	public class UltraGridBand
	{
		private ColumnsCollection columns = new ColumnsCollection();
		private ColumnFiltersCollection columnFilters;

		internal UltraGridBand(UltraGridLayout layout)
		{
			this.Layout = layout;
			this.columnFilters = new ColumnFiltersCollection(this);
		}

		internal UltraGridLayout Layout { get; private set; }

		public ColumnsCollection Columns
		{
			get { return this.columns; }
		}

		public ColumnFiltersCollection ColumnFilters
		{
			get { return this.columnFilters; }
		}

		/// <summary>Adds a data row to the bound table, and a grid row for it, which becomes the active row.</summary>
		public UltraGridRow AddNew()
		{
			UltraGridBase grid = this.Layout.Grid;
			if (grid == null || grid.BoundTable == null)
			{
				throw new InvalidOperationException("The grid is not bound to a data source.");
			}
			return grid.AddNewRow();
		}

		/// <summary>Makes one column per data column, in the table's order.</summary>
		internal void SetColumns(DataTable table)
		{
			this.columns.Clear();
			if (table != null)
			{
				foreach (DataColumn dataColumn in table.Columns)
				{
					this.columns.Add(new UltraGridColumn(this, dataColumn.ColumnName, dataColumn));
				}
			}
		}
	}

	public class ColumnsCollection : IEnumerable
	{
		private List<UltraGridColumn> columns = new List<UltraGridColumn>();

		public int Count
		{
			get { return this.columns.Count; }
		}

		public UltraGridColumn this[int index]
		{
			get { return this.columns[index]; }
		}

		/// <summary>The column with this key, whatever its case; a missing key throws.</summary>
		public UltraGridColumn this[string key]
		{
			get
			{
				int i = this.IndexOf(key);
				if (i < 0)
				{
					throw new ArgumentException("Key not found: '" + key + "'", "key");
				}
				return this.columns[i];
			}
		}

		public bool Exists(string key)
		{
			return this.IndexOf(key) >= 0;
		}

		internal int IndexOf(string key)
		{
			return this.columns.FindIndex(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Internal here, so code outside the assembly cannot add unbound columns the way the
		/// Infragistics collection's public Add allows.
		/// </summary>
		internal void Add(UltraGridColumn column)
		{
			column.Index = this.columns.Count;
			this.columns.Add(column);
		}

		internal void Clear()
		{
			this.columns.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return this.columns.GetEnumerator();
		}
	}

	public class ColumnHeader
	{
		private UltraGridColumn column;
		private string caption;

		internal ColumnHeader(UltraGridColumn column)
		{
			this.column = column;
		}

		/// <summary>The header text; the column key until set.</summary>
		public string Caption
		{
			get { return this.caption ?? this.column.Key; }
			set
			{
				this.caption = value;
				this.column.Changed(false);
			}
		}
	}

	public class UltraGridColumn
	{
		private bool hidden;
		private int width = 100;
		private Activation cellActivation;
		private ColumnStyle style;
		private IValueList valueList;
		private string format;
		private bool tabStop = true;
		private Appearance cellAppearance;

		internal UltraGridColumn(UltraGridBand band, string key, DataColumn dataColumn)
		{
			this.Band = band;
			this.Key = key;
			this.DataColumn = dataColumn;
			this.Header = new ColumnHeader(this);
		}

		public UltraGridBand Band { get; private set; }
		public string Key { get; private set; }
		public int Index { get; internal set; }
		public ColumnHeader Header { get; private set; }
		public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
		public string MaskInput { get; set; }
		public object MinValue { get; set; }
		public object MaxValue { get; set; }
		internal DataColumn DataColumn { get; private set; }

		public Type DataType
		{
			get { return this.DataColumn == null ? typeof(string) : this.DataColumn.DataType; }
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set
			{
				this.hidden = value;
				this.Changed(false);
			}
		}

		public int Width
		{
			get { return this.width; }
			set
			{
				this.width = value;
				this.Changed(false);
			}
		}

		public Activation CellActivation
		{
			get { return this.cellActivation; }
			set
			{
				this.cellActivation = value;
				this.Changed(false);
			}
		}

		public Appearance CellAppearance
		{
			get
			{
				if (this.cellAppearance == null)
				{
					this.cellAppearance = new Appearance();
				}
				return this.cellAppearance;
			}
		}

		internal bool HasCellAppearance
		{
			get { return this.cellAppearance != null; }
		}

		public ColumnStyle Style
		{
			get { return this.style; }
			set
			{
				this.style = value;
				this.Changed(true);
			}
		}

		public IValueList ValueList
		{
			get { return this.valueList; }
			set
			{
				this.valueList = value;
				this.Changed(true);
			}
		}

		/// <summary>A .NET format string for the cell text, such as "$#,##0.00" or "MM/dd/yyyy".</summary>
		public string Format
		{
			get { return this.format; }
			set
			{
				this.format = value;
				this.Changed(false);
			}
		}

		public bool TabStop
		{
			get { return this.tabStop; }
			set { this.tabStop = value; }
		}

		/// <summary>True when the column shows a check box: so styled, or holding booleans.</summary>
		internal bool IsCheckBox
		{
			get { return this.style == ColumnStyle.CheckBox || (this.style == ColumnStyle.Default && this.DataType == typeof(bool)); }
		}

		internal bool IsList
		{
			get { return this.valueList != null && (this.style == ColumnStyle.DropDown || this.style == ColumnStyle.DropDownList || this.style == ColumnStyle.Default); }
		}

		internal void Changed(bool structural)
		{
			UltraGridBase grid = this.Band.Layout.Grid;
			if (grid != null)
			{
				grid.OnColumnChanged(this, structural);
			}
		}

		internal UltraGridColumn Clone(UltraGridBand band)
		{
			UltraGridColumn copy = new UltraGridColumn(band, this.Key, this.DataColumn);
			copy.hidden = this.hidden;
			copy.width = this.width;
			copy.cellActivation = this.cellActivation;
			copy.style = this.style;
			copy.valueList = this.valueList;
			copy.format = this.format;
			copy.Header.Caption = this.Header.Caption;
			// Only these three appearance settings, with the fields above, reach the copy;
			// MaskInput, MinValue, MaxValue, ButtonDisplayStyle and TabStop start at their
			// defaults, whereas the Infragistics clone carries every column setting.
			if (this.cellAppearance != null)
			{
				copy.CellAppearance.BackColor = this.cellAppearance.BackColor;
				copy.CellAppearance.ForeColor = this.cellAppearance.ForeColor;
				copy.CellAppearance.TextHAlign = this.cellAppearance.TextHAlign;
			}
			return copy;
		}
	}

	/// <summary>The filter-row texts of a band, by column key, and the conditions added in code; they stay across rebinding until cleared.</summary>
	public class ColumnFiltersCollection
	{
		private UltraGridBand band;
		private Dictionary<string, string> filters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private List<Condition> conditions = new List<Condition>();

		private class Condition
		{
			public string Key;
			public FilterComparisonOperator Comparison;
			public object Value;
		}

		internal ColumnFiltersCollection(UltraGridBand band)
		{
			this.band = band;
		}

		/// <summary>
		/// Internal here and gives the filter-row text; the Infragistics indexer is public and
		/// gives a ColumnFilter object with its own FilterConditions.
		/// </summary>
		internal string this[string key]
		{
			get
			{
				string text;
				return this.filters.TryGetValue(key, out text) ? text : "";
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					this.filters.Remove(key);
				}
				else
				{
					this.filters[key] = value;
				}
				this.Changed();
			}
		}

		internal bool IsEmpty
		{
			get { return this.filters.Count == 0 && this.conditions.Count == 0; }
		}

		/// <summary>Adds a condition on a column's cells: a row stays shown only while it meets every condition.</summary>
		public void Add(string key, FilterComparisonOperator comparison, object value)
		{
			this.conditions.Add(new Condition { Key = key, Comparison = comparison, Value = value });
			this.Changed();
		}

		/// <summary>
		/// Whether the row meets every added condition. Text comparisons use the shown text, ignoring case; the others
		/// compare values when the condition's value converts to the column's type (a row without a value then meets
		/// only NotEquals), else the shown texts.
		/// </summary>
		internal bool Meets(UltraGridRow row)
		{
			foreach (Condition condition in this.conditions)
			{
				if (!this.band.Columns.Exists(condition.Key))
				{
					continue;
				}
				UltraGridCell cell = row.GetCell(this.band.Columns[condition.Key].Index);
				FilterComparisonOperator comparison = condition.Comparison;
				string text = cell.Text;
				string find = Convert.ToString(condition.Value);
				bool meets;
				switch (comparison)
				{
					case FilterComparisonOperator.Contains:
					case FilterComparisonOperator.DoesNotContain:
						meets = (text.IndexOf(find, StringComparison.CurrentCultureIgnoreCase) >= 0) == (comparison == FilterComparisonOperator.Contains);
						break;
					case FilterComparisonOperator.StartsWith:
						meets = text.StartsWith(find, StringComparison.CurrentCultureIgnoreCase);
						break;
					case FilterComparisonOperator.EndsWith:
						meets = text.EndsWith(find, StringComparison.CurrentCultureIgnoreCase);
						break;
					default:
						int? order = Compare(cell, condition.Value);
						meets = order == null ? comparison == FilterComparisonOperator.NotEquals
							: comparison == FilterComparisonOperator.Equals ? order == 0
							: comparison == FilterComparisonOperator.NotEquals ? order != 0
							: comparison == FilterComparisonOperator.GreaterThan ? order > 0
							: comparison == FilterComparisonOperator.GreaterThanOrEqualTo ? order >= 0
							: comparison == FilterComparisonOperator.LessThan ? order < 0
							: order <= 0;
						break;
				}
				if (!meets)
				{
					return false;
				}
			}
			return true;
		}

		private static int? Compare(UltraGridCell cell, object value)
		{
			Type type = cell.Column.DataType;
			if (type != typeof(string) && cell.Column.ValueList == null && value is string)
			{
				try
				{
					value = UltraGridCell.ToColumnType(value, type);
				}
				catch (FormatException)
				{
				}
			}
			if (!(value is string) && value != DBNull.Value && type.IsInstanceOfType(value) && value is IComparable)
			{
				object cellValue = cell.Value;
				return cellValue == null || cellValue == DBNull.Value ? (int?)null : ((IComparable)cellValue).CompareTo(value);
			}
			return string.Compare(cell.Text, Convert.ToString(value), StringComparison.CurrentCultureIgnoreCase);
		}

		public void ClearAllFilters()
		{
			this.filters.Clear();
			this.conditions.Clear();
			this.Changed();
		}

		private void Changed()
		{
			if (this.band.Layout.Grid != null)
			{
				this.band.Layout.Grid.OnFiltersChanged();
			}
		}
	}
}
