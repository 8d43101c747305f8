// Stand-in for the UltraGrid control of the Infragistics.Win.UltraWinGrid assembly: the model drawn and edited through an inner DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGrid : UltraGridBase
	{
		private GridView view;
		private Panel filterPanel;
		private Label captionLabel;
		private List<UltraGridRow> shown = new List<UltraGridRow>();
		private List<KeyValuePair<UltraGridColumn, bool>> sortKeys = new List<KeyValuePair<UltraGridColumn, bool>>();
		private HashSet<Control> hookedEditors = new HashSet<Control>();
		private bool syncing;
		private bool refreshAfterEdit;
		private bool focusInside;
		private bool filterShown;

		public UltraGrid()
		{
			this.view = new GridView(this);
			this.view.Dock = DockStyle.Fill;
			this.view.AllowUserToAddRows = false;
			this.view.AllowUserToDeleteRows = false;
			this.view.AllowUserToResizeRows = false;
			this.view.MultiSelect = true;
			this.view.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			this.view.RowHeadersWidth = 24;
			this.view.BackgroundColor = SystemColors.Window;
			this.filterPanel = new Panel();
			this.filterPanel.Dock = DockStyle.Top;
			this.filterPanel.Height = 22;
			this.filterPanel.Visible = false;
			this.captionLabel = new Label();
			this.captionLabel.Dock = DockStyle.Top;
			this.captionLabel.Height = 18;
			this.captionLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.captionLabel.BackColor = SystemColors.ActiveCaption;
			this.captionLabel.ForeColor = SystemColors.ActiveCaptionText;
			this.captionLabel.Visible = false;
			this.Controls.Add(this.view);
			this.Controls.Add(this.filterPanel);
			this.Controls.Add(this.captionLabel);

			this.view.CurrentCellChanged += new EventHandler(this.view_CurrentCellChanged);
			this.view.CellValueChanged += new DataGridViewCellEventHandler(this.view_CellValueChanged);
			this.view.CellValidating += new DataGridViewCellValidatingEventHandler(this.view_CellValidating);
			this.view.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.view_CellBeginEdit);
			this.view.CellEndEdit += new DataGridViewCellEventHandler(this.view_CellEndEdit);
			this.view.CellFormatting += new DataGridViewCellFormattingEventHandler(this.view_CellFormatting);
			this.view.CellContentClick += new DataGridViewCellEventHandler(this.view_CellContentClick);
			this.view.CellDoubleClick += new DataGridViewCellEventHandler(this.view_CellDoubleClick);
			this.view.CurrentCellDirtyStateChanged += new EventHandler(this.view_CurrentCellDirtyStateChanged);
			this.view.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.view_EditingControlShowing);
			this.view.SelectionChanged += new EventHandler(this.view_SelectionChanged);
			this.view.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.view_ColumnHeaderMouseClick);
			this.view.MouseDown += new MouseEventHandler(this.view_MouseDown);
			this.view.ColumnWidthChanged += delegate { this.PlaceFilterBoxes(); };
			this.view.Scroll += delegate { this.PlaceFilterBoxes(); };
			this.view.Paint += delegate { this.PlaceFilterBoxes(); };
			this.view.DataError += delegate(object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
			this.view.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode != Keys.Tab)
				{
					this.OnKeyDown(e);
				}
			};
			this.view.KeyUp += delegate(object sender, KeyEventArgs e) { this.OnKeyUp(e); };
			this.view.KeyPress += delegate(object sender, KeyPressEventArgs e) { this.OnKeyPress(e); };
			this.view.MouseDown += delegate(object sender, MouseEventArgs e) { this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + this.view.Left, e.Y + this.view.Top, e.Delta)); };
			this.view.LostFocus += delegate { this.CheckFocusLeft(); };
		}

		public event CellEventHandler AfterCellUpdate;
		public event CellEventHandler CellChange;
		public event CellEventHandler CellListSelect;
		public event CellEventHandler ClickCellButton;
		public event CellEventHandler AfterCellListCloseUp;
		public event CancelableCellEventHandler BeforeCellListDropDown;
		public event DoubleClickRowEventHandler DoubleClickRow;
		public event EventHandler AfterRowActivate;
		public event EventHandler AfterCellActivate;
		public event EventHandler AfterEnterEditMode;

		/// <summary>
		/// This stub stores the value but never reads it. In the Infragistics grid it decides
		/// whether a cancelled row update keeps or discards the user's edits.
		/// </summary>
		public RowUpdateCancelAction RowUpdateCancelAction { get; set; }

		/// <summary>Commits the cell being edited to its data row.</summary>
		public void UpdateData()
		{
			// This stub only ends the edit of the current cell. The Infragistics grid's UpdateData
			// also commits the pending changes of the modified rows to the data source.
			this.EndEdit();
		}

		#region Model to view

		internal override void OnBound()
		{
			this.sortKeys.Clear();
			this.BuildColumns();
			this.BuildRows();
		}

		internal override void OnRowsChanged()
		{
			if (!this.Binding)
			{
				this.BuildRows();
			}
		}

		internal override void OnFiltersChanged()
		{
			if (!this.Binding)
			{
				this.BuildRows();
				this.syncing = true;
				foreach (Control box in this.filterPanel.Controls)
				{
					UltraGridColumn column = box.Tag as UltraGridColumn;
					if (column != null)
					{
						box.Text = column.Band.ColumnFilters[column.Key];
					}
				}
				this.syncing = false;
			}
		}

		internal override void OnColumnChanged(UltraGridColumn column, bool structural)
		{
			if (this.Binding || column.Band.Layout != this.DisplayLayout || this.view.Columns.Count != column.Band.Columns.Count)
			{
				return;
			}
			if (structural)
			{
				this.BuildColumns();
				this.BuildRows();
				return;
			}
			this.syncing = true;
			try
			{
				this.ApplyColumn(column, this.view.Columns[column.Index]);
				for (int i = 0; i < this.shown.Count; i++)
				{
					UltraGridCell cell = this.shown[i].CellOrNull(column.Index);
					this.view.Rows[i].Cells[column.Index].ReadOnly = (cell == null ? column.CellActivation : cell.ResolvedActivation) != Activation.AllowEdit;
				}
				this.view.Invalidate();
			}
			catch (InvalidOperationException)
			{
			}
			this.syncing = false;
			this.BuildFilterRow();
		}

		internal override void OnCellChanged(UltraGridCell cell)
		{
			int i = this.shown.IndexOf(cell.Row);
			if (!this.Binding && i >= 0 && cell.Column.Index < this.view.Columns.Count)
			{
				this.view.Rows[i].Cells[cell.Column.Index].ReadOnly = cell.ResolvedActivation != Activation.AllowEdit;
				this.view.InvalidateCell(cell.Column.Index, i);
			}
		}

		internal override void OnCellValueChanged(UltraGridCell cell)
		{
			int i = this.shown.IndexOf(cell.Row);
			if (!this.Binding && i >= 0 && cell.Column.Index < this.view.Columns.Count)
			{
				DataGridViewCell viewCell = this.view.Rows[i].Cells[cell.Column.Index];
				if (this.view.IsCurrentCellInEditMode && this.view.CurrentCell == viewCell)
				{
					this.refreshAfterEdit = true;
				}
				else
				{
					this.syncing = true;
					viewCell.Value = this.ViewValue(cell.Row, cell.Column);
					this.syncing = false;
				}
			}
			if (this.AfterCellUpdate != null)
			{
				this.AfterCellUpdate(this, new CellEventArgs(cell));
			}
		}

		internal override void OnRowSelectedChanged(UltraGridRow row)
		{
			int i = this.shown.IndexOf(row);
			if (i >= 0)
			{
				this.syncing = true;
				this.view.Rows[i].Selected = row.Selected;
				this.syncing = false;
			}
		}

		internal override void OnActiveRowChanged(bool raise)
		{
			this.MoveViewToActive();
			if (raise && this.ActiveRow != null)
			{
				this.OnAfterRowActivate();
			}
		}

		internal override void OnAfterRowActivate()
		{
			if (this.AfterRowActivate != null)
			{
				this.AfterRowActivate(this, EventArgs.Empty);
			}
		}

		internal override void OnActiveCellChanged(bool moveView)
		{
			if (moveView)
			{
				this.MoveViewToActive();
			}
			if (this.AfterCellActivate != null)
			{
				this.AfterCellActivate(this, EventArgs.Empty);
			}
		}

		internal override string GetEditText(UltraGridCell cell)
		{
			if (this.view.IsCurrentCellInEditMode && this.view.EditingControl != null && this.CellAt(this.view.CurrentCell) == cell)
			{
				return this.view.EditingControl.Text;
			}
			return null;
		}

		internal override void EndEdit()
		{
			if (this.view.IsCurrentCellInEditMode && !this.view.EndEdit())
			{
				this.view.CancelEdit();
				this.view.EndEdit();
			}
		}

		private void BuildColumns()
		{
			this.syncing = true;
			this.view.CurrentCell = null;
			this.view.Rows.Clear();
			this.view.Columns.Clear();
			UltraGridOverride settings = this.DisplayLayout.Override;
			bool wrap = settings.WrapHeaderText == DefaultableBoolean.True;
			this.view.ColumnHeadersDefaultCellStyle.WrapMode = wrap ? DataGridViewTriState.True : DataGridViewTriState.False;
			if (wrap)
			{
				this.view.ColumnHeadersHeight = 2 * this.Font.Height + 8;
			}
			this.view.StandardTab = this.DisplayLayout.TabNavigation == TabNavigation.NextControl;
			foreach (UltraGridColumn column in this.DisplayLayout.Bands[0].Columns)
			{
				DataGridViewColumn viewColumn;
				if (column.IsCheckBox)
				{
					viewColumn = new DataGridViewCheckBoxColumn();
				}
				else if (column.Style == ColumnStyle.Button)
				{
					viewColumn = new DataGridViewButtonColumn();
				}
				else if (column.IsList)
				{
					DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
					comboColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
					comboColumn.Items.Add("");
					comboColumn.Items.AddRange(ListTexts(column.ValueList).ToArray());
					viewColumn = comboColumn;
				}
				else
				{
					viewColumn = new DataGridViewTextBoxColumn();
				}
				viewColumn.Name = column.Key;
				viewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
				this.ApplyColumn(column, viewColumn);
				this.view.Columns.Add(viewColumn);
			}
			this.syncing = false;
			this.BuildFilterRow();
		}

		private void ApplyColumn(UltraGridColumn column, DataGridViewColumn viewColumn)
		{
			viewColumn.HeaderText = column.Header.Caption;
			viewColumn.Width = Math.Max(column.Width, 5);
			viewColumn.Visible = !column.Hidden;
		}

		/// <summary>Shows the rows that are neither hidden nor filtered out, in the model's order.</summary>
		private void BuildRows()
		{
			if (this.view.Columns.Count != this.DisplayLayout.Bands[0].Columns.Count)
			{
				return;
			}
			this.syncing = true;
			this.ApplyFilters();
			this.view.CurrentCell = null;
			this.view.Rows.Clear();
			this.shown = this.Rows.List.Where(r => !r.Hidden && !r.FilteredOut).ToList();
			ColumnsCollection columns = this.DisplayLayout.Bands[0].Columns;
			DataGridViewRow[] viewRows = new DataGridViewRow[this.shown.Count];
			for (int i = 0; i < this.shown.Count; i++)
			{
				UltraGridRow row = this.shown[i];
				object[] values = new object[columns.Count];
				for (int c = 0; c < columns.Count; c++)
				{
					values[c] = this.ViewValue(row, columns[c]);
					DataGridViewComboBoxColumn comboColumn = this.view.Columns[c] as DataGridViewComboBoxColumn;
					if (comboColumn != null && !comboColumn.Items.Contains(values[c]))
					{
						comboColumn.Items.Add(values[c]);
					}
				}
				viewRows[i] = new DataGridViewRow();
				viewRows[i].CreateCells(this.view, values);
				viewRows[i].Tag = row;
				for (int c = 0; c < columns.Count; c++)
				{
					UltraGridCell cell = row.CellOrNull(c);
					viewRows[i].Cells[c].ReadOnly = (cell == null ? columns[c].CellActivation : cell.ResolvedActivation) != Activation.AllowEdit;
				}
			}
			this.view.Rows.AddRange(viewRows);
			this.syncing = false;
			this.MoveViewToActive();
		}

		private object ViewValue(UltraGridRow row, UltraGridColumn column)
		{
			object value = row.GetValue(column);
			if (column.IsCheckBox)
			{
				try
				{
					return value != DBNull.Value && (bool)UltraGridCell.ToColumnType(value, typeof(bool));
				}
				catch (FormatException)
				{
					return false;
				}
			}
			return UltraGridCell.FormatValue(column, value);
		}

		private void MoveViewToActive()
		{
			int i = this.shown.IndexOf(this.ActiveRow);
			this.syncing = true;
			try
			{
				if (i < 0)
				{
					this.view.CurrentCell = null;
				}
				else
				{
					int c = this.ActiveCell != null ? this.ActiveCell.Column.Index : (this.view.CurrentCell != null ? this.view.CurrentCell.ColumnIndex : -1);
					if (c < 0 || !this.view.Columns[c].Visible)
					{
						c = this.FirstVisibleColumn();
					}
					if (c >= 0 && this.view.CurrentCell != this.view.Rows[i].Cells[c])
					{
						this.view.CurrentCell = this.view.Rows[i].Cells[c];
					}
				}
				for (int r = 0; r < this.shown.Count; r++)
				{
					this.view.Rows[r].Selected = this.shown[r].Selected;
				}
			}
			catch (InvalidOperationException)
			{
			}
			finally
			{
				this.syncing = false;
			}
		}

		private int FirstVisibleColumn()
		{
			DataGridViewColumn first = this.view.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
			return first == null ? -1 : first.Index;
		}

		private UltraGridCell CellAt(DataGridViewCell viewCell)
		{
			if (viewCell == null || viewCell.RowIndex < 0 || viewCell.RowIndex >= this.shown.Count)
			{
				return null;
			}
			return this.shown[viewCell.RowIndex].GetCell(viewCell.ColumnIndex);
		}

		private UltraGridCell CellAt(int rowIndex, int columnIndex)
		{
			if (rowIndex < 0 || columnIndex < 0 || rowIndex >= this.shown.Count)
			{
				return null;
			}
			return this.shown[rowIndex].GetCell(columnIndex);
		}

		private static List<string> ListTexts(IValueList list)
		{
			List<string> texts = new List<string>();
			if (list is ValueList)
			{
				foreach (ValueListItem item in ((ValueList)list).ValueListItems)
				{
					texts.Add(item.ToString());
				}
			}
			else if (list is UltraDropDown)
			{
				texts.AddRange(((UltraDropDown)list).DisplayTexts());
			}
			return texts.Distinct().ToList();
		}

		#endregion

		#region View to model

		private void view_CurrentCellChanged(object sender, EventArgs e)
		{
			if (!this.syncing && this.view.CurrentCell != null)
			{
				UltraGridCell cell = this.CellAt(this.view.CurrentCell);
				if (cell != null)
				{
					this.SetActiveFromView(cell.Row, cell);
				}
			}
		}

		/// <summary>
		/// A press on a row selector activates its row, with no active cell (Mono raises no cell event there
		/// and does not move the current cell).
		/// </summary>
		private void view_MouseDown(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo hit = this.view.HitTest(e.X, e.Y);
			if (hit.Type == DataGridViewHitTestType.RowHeader && hit.RowIndex < this.shown.Count)
			{
				this.SetActiveFromView(this.shown[hit.RowIndex], null);
			}
		}

		private void view_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			UltraGridCell cell = this.CellAt(e.RowIndex, e.ColumnIndex);
			if (cell == null || cell.ResolvedActivation != Activation.AllowEdit)
			{
				e.Cancel = true;
			}
		}

		private void view_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			Control editor = e.Control;
			// Mono raises the event with no control for a drop-down cell that is not yet editable.
			if (editor != null && this.hookedEditors.Add(editor))
			{
				editor.KeyDown += delegate(object s, KeyEventArgs k) { this.OnKeyDown(k); };
				editor.KeyUp += delegate(object s, KeyEventArgs k) { this.OnKeyUp(k); };
				editor.KeyPress += delegate(object s, KeyPressEventArgs k) { this.OnKeyPress(k); };
				editor.TextChanged += delegate { this.RaiseCellEvent(this.CellChange); };
				ComboBox combo = editor as ComboBox;
				if (combo != null)
				{
					combo.SelectionChangeCommitted += new EventHandler(this.combo_SelectionChangeCommitted);
					combo.DropDown += delegate
					{
						if (this.BeforeCellListDropDown != null && this.ActiveCell != null)
						{
							// The handler's Cancel is never read, so the list drops down anyway.
							// In the Infragistics grid, cancelling BeforeCellListDropDown stops
							// the drop-down.
							this.BeforeCellListDropDown(this, new CancelableCellEventArgs(this.ActiveCell));
						}
					};
					combo.DropDownClosed += delegate { this.RaiseCellEvent(this.AfterCellListCloseUp); };
				}
			}
			if (this.AfterEnterEditMode != null)
			{
				this.AfterEnterEditMode(this, EventArgs.Empty);
			}
		}

		/// <summary>A pick from a cell's list: the list's SelectedIndex is set and CellListSelect raised before the value is committed.</summary>
		private void combo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			UltraGridCell cell = this.ActiveCell;
			if (cell == null || !this.view.IsCurrentCellInEditMode)
			{
				return;
			}
			ComboBox combo = (ComboBox)sender;
			string text = combo.SelectedItem == null ? combo.Text : combo.SelectedItem.ToString();
			ValueList list = cell.Column.ValueList as ValueList;
			if (list != null)
			{
				int index = -1;
				list.GetValue(text, ref index);
				list.SelectedIndex = index;
			}
			this.RaiseCellEvent(this.CellListSelect);
			this.view.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		private void view_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (this.view.IsCurrentCellDirty && this.view.CurrentCell is DataGridViewCheckBoxCell)
			{
				this.RaiseCellEvent(this.CellChange);
				this.view.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		private void view_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			UltraGridCell cell = this.CellAt(e.RowIndex, e.ColumnIndex);
			if (cell == null || !this.view.IsCurrentCellInEditMode || cell.Column.IsCheckBox || cell.Column.IsList)
			{
				return;
			}
			string error = null;
			try
			{
				object value = UltraGridCell.ToColumnType(Convert.ToString(e.FormattedValue), cell.Column.DataType);
				IComparable comparable = value as IComparable;
				if (comparable != null && cell.Column.MinValue != null && comparable.CompareTo(Convert.ChangeType(cell.Column.MinValue, value.GetType())) < 0)
				{
					error = "The value is below " + cell.Column.MinValue + ".";
				}
				if (comparable != null && cell.Column.MaxValue != null && comparable.CompareTo(Convert.ChangeType(cell.Column.MaxValue, value.GetType())) > 0)
				{
					error = "The value is above " + cell.Column.MaxValue + ".";
				}
			}
			catch (Exception ex)
			{
				if (!(ex is FormatException || ex is OverflowException || ex is InvalidCastException))
				{
					throw;
				}
				error = "'" + e.FormattedValue + "' is not a valid " + cell.Column.DataType.Name + ".";
			}
			this.view.Rows[e.RowIndex].ErrorText = error ?? "";
			e.Cancel = error != null;
		}

		private void view_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			UltraGridCell cell = this.CellAt(e.RowIndex, e.ColumnIndex);
			if (this.syncing || cell == null)
			{
				return;
			}
			object value = this.view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (cell.Column.IsList && value != null)
			{
				int index = -1;
				value = value.ToString() == "" ? null : cell.Column.ValueList.GetValue(value.ToString(), ref index);
			}
			this.SetCellValue(cell, value);
		}

		private void view_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			UltraGridCell cell = this.CellAt(e.RowIndex, e.ColumnIndex);
			if (cell != null && (this.refreshAfterEdit || !cell.Column.IsCheckBox))
			{
				this.syncing = true;
				this.view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.ViewValue(cell.Row, cell.Column);
				this.syncing = false;
			}
			this.refreshAfterEdit = false;
		}

		/// <summary>Paints the appearance colours (cell over row over column; the Disabled ones for disabled cells) and alignment.</summary>
		private void view_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= this.shown.Count || e.ColumnIndex < 0)
			{
				return;
			}
			UltraGridRow row = this.shown[e.RowIndex];
			UltraGridColumn column = this.DisplayLayout.Bands[0].Columns[e.ColumnIndex];
			UltraGridCell cell = row.CellOrNull(e.ColumnIndex);
			// Only the cell, row and column appearances are consulted. The Infragistics grid also
			// resolves colours from the band and Override appearances, such as
			// Override.CellAppearance and RowAppearance.
			Appearance[] appearances = new Appearance[] { cell == null ? null : cell.AppearanceOrNull, row.AppearanceOrNull, column.HasCellAppearance ? column.CellAppearance : null };
			Color back = Pick(appearances, a => a.BackColor);
			Color fore = Pick(appearances, a => a.ForeColor);
			if ((cell == null ? column.CellActivation : cell.ResolvedActivation) == Activation.Disabled)
			{
				Color backDisabled = Pick(appearances, a => a.BackColorDisabled);
				Color foreDisabled = Pick(appearances, a => a.ForeColorDisabled);
				back = backDisabled.IsEmpty ? back : backDisabled;
				fore = foreDisabled.IsEmpty ? SystemColors.GrayText : foreDisabled;
			}
			if (!back.IsEmpty)
			{
				e.CellStyle.BackColor = back;
			}
			if (!fore.IsEmpty)
			{
				e.CellStyle.ForeColor = fore;
			}
			foreach (Appearance appearance in appearances)
			{
				if (appearance != null && appearance.TextHAlign != HAlign.Default)
				{
					e.CellStyle.Alignment = appearance.TextHAlign == HAlign.Right ? DataGridViewContentAlignment.MiddleRight : (appearance.TextHAlign == HAlign.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft);
					break;
				}
			}
		}

		private static Color Pick(Appearance[] appearances, Func<Appearance, Color> color)
		{
			foreach (Appearance appearance in appearances)
			{
				if (appearance != null && !color(appearance).IsEmpty)
				{
					return color(appearance);
				}
			}
			return Color.Empty;
		}

		private void view_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			UltraGridCell cell = this.CellAt(e.RowIndex, e.ColumnIndex);
			if (cell != null && cell.Column.Style == ColumnStyle.Button)
			{
				this.SetActiveFromView(cell.Row, cell);
				if (this.ClickCellButton != null)
				{
					this.ClickCellButton(this, new CellEventArgs(cell));
				}
			}
		}

		private void view_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			UltraGridCell cell = this.CellAt(e.RowIndex, Math.Max(e.ColumnIndex, 0));
			if (cell != null)
			{
				this.SetActiveFromView(cell.Row, e.ColumnIndex >= 0 ? cell : this.ActiveCell);
				if (this.DoubleClickRow != null)
				{
					this.DoubleClickRow(this, new DoubleClickRowEventArgs(cell.Row));
				}
			}
		}

		private void view_SelectionChanged(object sender, EventArgs e)
		{
			if (!this.syncing)
			{
				for (int i = 0; i < this.shown.Count && i < this.view.Rows.Count; i++)
				{
					this.shown[i].SetSelected(this.view.Rows[i].Selected);
				}
			}
		}

		private void RaiseCellEvent(CellEventHandler handler)
		{
			if (handler != null && this.ActiveCell != null && !this.syncing)
			{
				handler(this, new CellEventArgs(this.ActiveCell));
			}
		}

		/// <summary>Tab moves to the next cell that is shown, a tab stop and not disabled; false when none follows in the grid.</summary>
		internal bool MoveByTab(bool back)
		{
			DataGridViewCell current = this.view.CurrentCell;
			if (current == null || this.view.StandardTab)
			{
				return false;
			}
			ColumnsCollection columns = this.DisplayLayout.Bands[0].Columns;
			int count = this.view.Columns.Count;
			int position = current.RowIndex * count + current.ColumnIndex;
			for (position += back ? -1 : 1; position >= 0 && position < this.shown.Count * count; position += back ? -1 : 1)
			{
				UltraGridColumn column = columns[position % count];
				UltraGridCell cell = this.shown[position / count].GetCell(column.Index);
				if (!column.Hidden && column.TabStop && cell.ResolvedActivation != Activation.Disabled)
				{
					this.EndEdit();
					this.view.CurrentCell = this.view.Rows[position / count].Cells[column.Index];
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Sorting and the filter row

		private void view_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			HeaderClickAction action = this.DisplayLayout.Override.HeaderClickAction;
			if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || (action != HeaderClickAction.SortSingle && action != HeaderClickAction.SortMulti))
			{
				return;
			}
			this.EndEdit();
			UltraGridColumn column = this.DisplayLayout.Bands[0].Columns[e.ColumnIndex];
			int existing = this.sortKeys.FindIndex(k => k.Key == column);
			bool descending = existing >= 0 && !this.sortKeys[existing].Value;
			if (action == HeaderClickAction.SortMulti && (Control.ModifierKeys & Keys.Control) != 0)
			{
				if (existing >= 0)
				{
					this.sortKeys[existing] = new KeyValuePair<UltraGridColumn, bool>(column, descending);
				}
				else
				{
					this.sortKeys.Add(new KeyValuePair<UltraGridColumn, bool>(column, false));
				}
			}
			else
			{
				this.sortKeys.Clear();
				this.sortKeys.Add(new KeyValuePair<UltraGridColumn, bool>(column, descending));
			}
			this.Sort();
		}

		/// <summary>Re-orders the model's rows by the sort columns, so Row.Index follows what is shown.</summary>
		private void Sort()
		{
			IOrderedEnumerable<UltraGridRow> ordered = null;
			foreach (KeyValuePair<UltraGridColumn, bool> sortKey in this.sortKeys)
			{
				UltraGridColumn column = sortKey.Key;
				Func<UltraGridRow, object> key = r => column.ValueList != null ? (object)r.GetCell(column.Index).Text : r.GetValue(column);
				if (ordered == null)
				{
					ordered = sortKey.Value ? this.Rows.List.OrderByDescending(key, SortComparer.Instance) : this.Rows.List.OrderBy(key, SortComparer.Instance);
				}
				else
				{
					ordered = sortKey.Value ? ordered.ThenByDescending(key, SortComparer.Instance) : ordered.ThenBy(key, SortComparer.Instance);
				}
			}
			List<UltraGridRow> sorted = ordered.ToList();
			this.Rows.List.Clear();
			this.Rows.List.AddRange(sorted);
			this.BuildRows();
			foreach (DataGridViewColumn viewColumn in this.view.Columns)
			{
				int i = this.sortKeys.FindIndex(k => k.Key.Index == viewColumn.Index);
				viewColumn.HeaderCell.SortGlyphDirection = i < 0 ? SortOrder.None : (this.sortKeys[i].Value ? SortOrder.Descending : SortOrder.Ascending);
			}
		}

		private class SortComparer : IComparer<object>
		{
			public static readonly SortComparer Instance = new SortComparer();

			public int Compare(object x, object y)
			{
				bool xNull = x == null || x == DBNull.Value;
				bool yNull = y == null || y == DBNull.Value;
				if (xNull || yNull)
				{
					return xNull == yNull ? 0 : (xNull ? -1 : 1);
				}
				if (x.GetType() == y.GetType() && x is IComparable)
				{
					return ((IComparable)x).CompareTo(y);
				}
				return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
			}
		}

		/// <summary>Marks the rows whose text does not contain every column's filter text, or that fail an added condition.</summary>
		private void ApplyFilters()
		{
			UltraGridBand band = this.DisplayLayout.Bands[0];
			foreach (UltraGridRow row in this.Rows.List)
			{
				row.FilteredOut = false;
				if (band.ColumnFilters.IsEmpty || row.IsAddRow)
				{
					continue;
				}
				foreach (UltraGridColumn column in band.Columns)
				{
					string filter = band.ColumnFilters[column.Key];
					if (filter.Length > 0 && row.GetCell(column.Index).Text.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0)
					{
						row.FilteredOut = true;
						break;
					}
				}
				row.FilteredOut = row.FilteredOut || !band.ColumnFilters.Meets(row);
			}
		}

		/// <summary>A strip of text boxes above the columns, one per shown column, when the layout asks for a filter row.</summary>
		private void BuildFilterRow()
		{
			UltraGridOverride settings = this.DisplayLayout.Override;
			bool show = settings.AllowRowFiltering == DefaultableBoolean.True && settings.FilterUIType == FilterUIType.FilterRow;
			this.filterShown = show;
			this.filterPanel.Visible = show;
			this.filterPanel.Controls.Clear();
			if (!show)
			{
				return;
			}
			UltraGridBand band = this.DisplayLayout.Bands[0];
			foreach (UltraGridColumn column in band.Columns)
			{
				if (!column.Hidden)
				{
					TextBox box = new TextBox();
					box.Tag = column;
					box.Text = band.ColumnFilters[column.Key];
					box.TextChanged += delegate
					{
						if (!this.syncing)
						{
							band.ColumnFilters[column.Key] = box.Text;
						}
					};
					this.filterPanel.Controls.Add(box);
				}
			}
			if (settings.FilterClearButtonLocation != FilterClearButtonLocation.Hidden)
			{
				Button clear = new Button();
				clear.Text = "X";
				clear.FlatStyle = FlatStyle.Flat;
				clear.Click += delegate { band.ColumnFilters.ClearAllFilters(); };
				this.filterPanel.Controls.Add(clear);
			}
			this.PlaceFilterBoxes();
		}

		private void PlaceFilterBoxes()
		{
			if (!this.filterShown)
			{
				return;
			}
			int left = this.view.RowHeadersVisible ? this.view.RowHeadersWidth : 0;
			int height = this.filterPanel.Height - 2;
			foreach (Control control in this.filterPanel.Controls)
			{
				UltraGridColumn column = control.Tag as UltraGridColumn;
				Rectangle bounds = column == null ? new Rectangle(0, 1, Math.Max(left, 20), height) : this.view.GetColumnDisplayRectangle(column.Index, false);
				bounds = new Rectangle(bounds.X, 1, bounds.Width, height);
				control.Visible = bounds.Width > 0;
				if (control.Visible && control.Bounds != bounds)
				{
					control.Bounds = bounds;
				}
			}
		}

		#endregion

		#region Control

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.captionLabel.Text = this.Text;
			this.captionLabel.Visible = !string.IsNullOrEmpty(this.Text);
		}

		protected override void OnContextMenuChanged(EventArgs e)
		{
			base.OnContextMenuChanged(e);
			this.view.ContextMenu = this.ContextMenu;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.view.Focus();
		}

		/// <summary>Enter is raised once when the focus comes in from outside the grid, not when it moves between the grid's parts.</summary>
		protected override void OnEnter(EventArgs e)
		{
			if (!this.focusInside)
			{
				this.focusInside = true;
				base.OnEnter(e);
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			this.CheckFocusLeft();
		}

		private void CheckFocusLeft()
		{
			if (this.focusInside && this.IsHandleCreated)
			{
				this.BeginInvoke(new MethodInvoker(delegate
				{
					if (this.focusInside && !this.ContainsFocus)
					{
						this.focusInside = false;
						base.OnLeave(EventArgs.Empty);
					}
				}));
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.PlaceFilterBoxes();
		}

		/// <summary>The inner view. Tab raises the grid's KeyDown first, then follows the grid's tab stops.</summary>
		private class GridView : DataGridView
		{
			private UltraGrid owner;

			public GridView(UltraGrid owner)
			{
				this.owner = owner;
			}

			protected override bool ProcessDialogKey(Keys keyData)
			{
				if ((keyData & Keys.KeyCode) == Keys.Tab && (keyData & (Keys.Control | Keys.Alt)) == 0 && this.ProcessTab(new KeyEventArgs(keyData)))
				{
					return true;
				}
				return base.ProcessDialogKey(keyData);
			}

			protected override bool ProcessDataGridViewKey(KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Tab && !e.Control && !e.Alt && this.ProcessTab(e))
				{
					return true;
				}
				return base.ProcessDataGridViewKey(e);
			}

			private bool ProcessTab(KeyEventArgs e)
			{
				this.owner.OnKeyDown(e);
				return e.Handled || this.owner.MoveByTab(e.Shift);
			}

			/// <summary>
			/// The rows are not bound. Under Mono the first list editor of a form creates the form's binding
			/// context in the middle of BeginEdit, and rebinding would move the current cell and drop the editor.
			/// </summary>
			protected override void OnBindingContextChanged(EventArgs e)
			{
				if (this.DataSource != null)
				{
					base.OnBindingContextChanged(e);
				}
			}
		}

		#endregion
	}
}
