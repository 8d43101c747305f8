// Stand-in for the UltraDropDown and UltraCombo controls of the Infragistics.Win.UltraWinGrid assembly.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A list of rows that a grid column picks from: the cell stores the ValueMember and shows the DisplayMember.
	/// It draws nothing itself; the grid's cell shows the list.
	/// </summary>
	public class UltraDropDown : UltraGridBase, IValueList
	{
		public string ValueMember { get; set; }
		public string DisplayMember { get; set; }

		public object GetValue(string text, ref int index)
		{
			for (int i = 0; i < this.Rows.Count; i++)
			{
				if (this.DisplayText(this.Rows[i]) == text)
				{
					index = i;
					return this.MemberValue(this.Rows[i], this.ValueMember);
				}
			}
			index = -1;
			return text;
		}

		public string GetText(object dataValue, ref int index)
		{
			index = -1;
			if (dataValue == null || dataValue == DBNull.Value)
			{
				return "";
			}
			for (int i = 0; i < this.Rows.Count; i++)
			{
				object value = this.MemberValue(this.Rows[i], this.ValueMember);
				if (value.Equals(dataValue) || value.ToString() == dataValue.ToString())
				{
					index = i;
					return this.DisplayText(this.Rows[i]);
				}
			}
			return dataValue.ToString();
		}

		internal IEnumerable<string> DisplayTexts()
		{
			foreach (UltraGridRow row in this.Rows)
			{
				yield return this.DisplayText(row);
			}
		}

		private string DisplayText(UltraGridRow row)
		{
			object value = this.MemberValue(row, this.DisplayMember);
			return value == DBNull.Value ? "" : value.ToString();
		}

		/// <summary>The row's value in the named column; the first column when no name is set.</summary>
		private object MemberValue(UltraGridRow row, string member)
		{
			ColumnsCollection columns = this.DisplayLayout.Bands[0].Columns;
			return row.GetValue(string.IsNullOrEmpty(member) ? columns[0] : columns[member]);
		}
	}

	public class CheckedListSettings
	{
		public string CheckStateMember { get; set; }
	}

	/// <summary>
	/// An editable combo box over the bound rows: it lists the DisplayMember texts, Text is what is typed or picked,
	/// and Value is the picked row's ValueMember.
	/// </summary>
	public class UltraCombo : UltraGridBase
	{
		private ComboBox combo = new ComboBox();
		private CheckedListSettings checkedListSettings = new CheckedListSettings();
		private string displayMember;

		public UltraCombo()
		{
			this.combo.Dock = DockStyle.Fill;
			this.combo.DropDownStyle = ComboBoxStyle.DropDown;
			this.combo.TextChanged += delegate { this.OnTextChanged(EventArgs.Empty); };
			this.combo.SelectedIndexChanged += delegate
			{
				if (this.combo.SelectedIndex >= 0 && this.combo.SelectedIndex < this.Rows.Count)
				{
					this.ActiveRow = this.Rows[this.combo.SelectedIndex];
				}
			};
			this.Controls.Add(this.combo);
			this.Height = this.combo.Height;
		}

		public string ValueMember { get; set; }

		public string DisplayMember
		{
			get { return this.displayMember; }
			set
			{
				this.displayMember = value;
				this.FillList();
			}
		}

		public CheckedListSettings CheckedListSettings
		{
			get { return this.checkedListSettings; }
		}

		public override string Text
		{
			get { return this.combo.Text; }
			set { this.combo.Text = value; }
		}

		/// <summary>The ValueMember of the row whose text is shown; null when the text matches no row.</summary>
		public object Value
		{
			get
			{
				int i = this.combo.FindStringExact(this.combo.Text);
				if (i < 0 || i >= this.Rows.Count)
				{
					return null;
				}
				ColumnsCollection columns = this.DisplayLayout.Bands[0].Columns;
				return this.Rows[i].GetValue(string.IsNullOrEmpty(this.ValueMember) ? columns[0] : columns[this.ValueMember]);
			}
			set
			{
				for (int i = 0; i < this.Rows.Count; i++)
				{
					ColumnsCollection columns = this.DisplayLayout.Bands[0].Columns;
					if (object.Equals(this.Rows[i].GetValue(string.IsNullOrEmpty(this.ValueMember) ? columns[0] : columns[this.ValueMember]), value))
					{
						this.combo.SelectedIndex = i;
						return;
					}
				}
				this.combo.SelectedIndex = -1;
			}
		}

		internal override void OnBound()
		{
			this.FillList();
		}

		private void FillList()
		{
			string text = this.combo.Text;
			this.combo.BeginUpdate();
			this.combo.Items.Clear();
			ColumnsCollection columns = this.DisplayLayout.Bands[0].Columns;
			if (columns.Count > 0)
			{
				UltraGridColumn column = string.IsNullOrEmpty(this.displayMember) || !columns.Exists(this.displayMember) ? columns[0] : columns[this.displayMember];
				foreach (UltraGridRow row in this.Rows)
				{
					this.combo.Items.Add(UltraGridCell.FormatValue(column, row.GetValue(column)));
				}
			}
			this.combo.EndUpdate();
			this.combo.Text = text;
		}
	}
}
