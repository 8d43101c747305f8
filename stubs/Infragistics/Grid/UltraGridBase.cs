// Stand-in for the grid base class of the Infragistics.Win.UltraWinGrid assembly: the data model shared by the grid, the combo and the drop-down.
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Keeps the grid's own model over the bound DataTable (or DataView, or the first table of a DataSet):
	/// one band of columns, the rows, and the active row. Binding works without a handle or parent.
	/// </summary>
	public abstract class UltraGridBase : Control, ISupportInitialize
	{
		private UltraGridLayout layout;
		private RowsCollection rows = new RowsCollection();
		private object dataSource;
		private bool boundBySetter;
		private UltraGridRow activeRow;
		private bool activeRowFromBind;
		private UltraGridCell activeCell;

		protected UltraGridBase()
		{
			this.layout = new UltraGridLayout(this);
		}

		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;

		public UltraGridLayout DisplayLayout
		{
			get { return this.layout; }
		}

		public RowsCollection Rows
		{
			get { return this.rows; }
		}

		internal DataTable BoundTable { get; private set; }

		/// <summary>True while InitializeLayout and InitializeRow run, so column changes wait for one view update.</summary>
		internal bool Binding { get; private set; }

		/// <summary>A DataTable, DataView or DataSet (its first table), or null. Setting it binds at once.</summary>
		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				this.Bind();
				this.boundBySetter = true;
			}
		}

		/// <summary>Binds the data source again, unless setting it has just done so.</summary>
		public void DataBind()
		{
			if (this.boundBySetter)
			{
				this.boundBySetter = false;
				return;
			}
			this.Bind();
		}

		public UltraGridRow ActiveRow
		{
			get { return this.activeRow; }
			set
			{
				// The first row that binding makes active counts as activated once code activates it.
				if (value == this.activeRow && !this.activeRowFromBind)
				{
					return;
				}
				this.activeRowFromBind = false;
				this.activeRow = value;
				if (this.activeCell != null && this.activeCell.Row != value)
				{
					this.activeCell = null;
				}
				this.OnActiveRowChanged(true);
			}
		}

		public UltraGridCell ActiveCell
		{
			get { return this.activeCell; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private void Bind()
		{
			this.boundBySetter = false;
			DataTable table = null;
			DataView view = this.dataSource as DataView;
			if (this.dataSource is DataSet)
			{
				DataSet dataSet = (DataSet)this.dataSource;
				table = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
			}
			else if (this.dataSource is DataTable)
			{
				table = (DataTable)this.dataSource;
			}
			else if (view != null)
			{
				table = view.Table;
			}
			else if (this.dataSource != null)
			{
				throw new NotSupportedException("The grid binds a DataTable, a DataView or a DataSet.");
			}

			this.EndEdit();
			this.BoundTable = table;
			this.activeRow = null;
			this.activeCell = null;
			this.rows.List.Clear();
			UltraGridBand band = this.layout.Bands[0];
			band.SetColumns(table);
			if (table != null)
			{
				if (view != null)
				{
					foreach (DataRowView rowView in view)
					{
						this.rows.List.Add(new UltraGridRow(this, rowView.Row, false));
					}
				}
				else
				{
					foreach (DataRow dataRow in table.Rows)
					{
						if (dataRow.RowState != DataRowState.Deleted)
						{
							this.rows.List.Add(new UltraGridRow(this, dataRow, false));
						}
					}
				}
				this.Binding = true;
				try
				{
					this.OnInitializeLayout(new InitializeLayoutEventArgs(this.layout));
					foreach (UltraGridRow row in this.rows.List.ToArray())
					{
						this.OnInitializeRow(new InitializeRowEventArgs(row));
					}
				}
				finally
				{
					this.Binding = false;
				}
			}
			if (this.rows.Count > 0)
			{
				this.activeRow = this.rows[0];
				this.activeRowFromBind = true;
			}
			this.OnBound();
			this.OnActiveRowChanged(false);
		}

		internal UltraGridRow AddNewRow()
		{
			this.EndEdit();
			DataRow dataRow = this.BoundTable.NewRow();
			this.BoundTable.Rows.Add(dataRow);
			UltraGridRow row = new UltraGridRow(this, dataRow, true);
			this.rows.List.Add(row);
			this.OnInitializeRow(new InitializeRowEventArgs(row));
			this.OnRowsChanged();
			this.ActiveRow = row;
			return row;
		}

		internal void RemoveRow(UltraGridRow row)
		{
			int index = this.rows.IndexOf(row);
			this.rows.List.Remove(row);
			bool wasActive = row == this.activeRow;
			if (wasActive)
			{
				this.activeRow = null;
				this.activeCell = null;
			}
			this.OnRowsChanged();
			if (wasActive && this.rows.Count > 0)
			{
				this.ActiveRow = this.rows[Math.Min(index, this.rows.Count - 1)];
			}
		}

		internal void SetCellValue(UltraGridCell cell, object value)
		{
			object newValue = UltraGridCell.ToColumnType(value, cell.Column.DataType);
			if (object.Equals(cell.Value, newValue))
			{
				return;
			}
			cell.Row.DataRow[cell.Column.DataColumn] = newValue;
			this.OnCellValueChanged(cell);
		}

		internal void ActivateCell(UltraGridCell cell)
		{
			this.ActiveRow = cell.Row;
			if (this.activeCell != cell)
			{
				this.activeCell = cell;
				this.OnActiveCellChanged(true);
			}
		}

		/// <summary>Sets the active row and cell from the view, raising the activation events.</summary>
		internal void SetActiveFromView(UltraGridRow row, UltraGridCell cell)
		{
			if (row != this.activeRow || this.activeRowFromBind)
			{
				this.activeRowFromBind = false;
				this.activeRow = row;
				this.activeCell = cell;
				this.OnActiveRowChanged(false);
				if (row != null)
				{
					this.OnAfterRowActivate();
				}
				if (cell != null)
				{
					this.OnActiveCellChanged(false);
				}
			}
			else if (cell != this.activeCell)
			{
				this.activeCell = cell;
				this.OnActiveCellChanged(false);
			}
		}

		protected virtual void OnInitializeLayout(InitializeLayoutEventArgs e)
		{
			if (this.InitializeLayout != null)
			{
				this.InitializeLayout(this, e);
			}
		}

		protected virtual void OnInitializeRow(InitializeRowEventArgs e)
		{
			if (this.InitializeRow != null)
			{
				this.InitializeRow(this, e);
			}
		}

		// Hooks for the controls that show the model.
		internal virtual void OnBound()
		{
		}

		internal virtual void OnRowsChanged()
		{
		}

		internal virtual void OnFiltersChanged()
		{
		}

		internal virtual void OnColumnChanged(UltraGridColumn column, bool structural)
		{
		}

		internal virtual void OnCellChanged(UltraGridCell cell)
		{
		}

		internal virtual void OnCellValueChanged(UltraGridCell cell)
		{
		}

		internal virtual void OnRowSelectedChanged(UltraGridRow row)
		{
		}

		/// <summary>The active row changed; raise says whether AfterRowActivate is due (not on binding).</summary>
		internal virtual void OnActiveRowChanged(bool raise)
		{
		}

		internal virtual void OnAfterRowActivate()
		{
		}

		internal virtual void OnActiveCellChanged(bool moveView)
		{
		}

		/// <summary>The editor's text while the cell is being edited, else null.</summary>
		internal virtual string GetEditText(UltraGridCell cell)
		{
			return null;
		}

		/// <summary>Commits a pending edit to the data row.</summary>
		internal virtual void EndEdit()
		{
		}
	}
}
