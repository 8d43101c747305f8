// Stand-in for the UltraDateTimeEditor control of the Infragistics.Win.UltraWinEditors assembly.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>A date editor whose Value is a DateTime, or null when the box is left empty (unchecked).</summary>
	public class UltraDateTimeEditor : Control, ISupportInitialize
	{
		private DateTimePicker picker = new DateTimePicker();

		public UltraDateTimeEditor()
		{
			this.picker.Dock = DockStyle.Fill;
			this.picker.Format = DateTimePickerFormat.Short;
			this.picker.ShowCheckBox = true;
			this.picker.Checked = false;
			this.Controls.Add(this.picker);
			this.Height = this.picker.Height;
		}

		public object Value
		{
			get { return this.picker.Checked ? (object)this.picker.Value : null; }
			set
			{
				if (value == null || value == DBNull.Value || (value is string && ((string)value).Trim().Length == 0))
				{
					this.picker.Checked = false;
				}
				else
				{
					this.picker.Value = Convert.ToDateTime(value);
					this.picker.Checked = true;
				}
			}
		}

		public override string Text
		{
			get { return this.picker.Checked ? this.picker.Text : ""; }
			set { this.Value = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.picker.Focus();
		}
	}
}
