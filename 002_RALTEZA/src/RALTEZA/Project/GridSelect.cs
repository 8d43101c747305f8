/*
 * Shows the first table of a DataSet in a read-only Infragistics grid and returns the chosen rows'
 * values from one column as a comma-separated string. The caller must call DataSet first, because
 * the column methods index the band columns that DataBind creates. After that it can hide, resize
 * or re-caption columns by position, then show the form. Select All marks every row, and OK or
 * Cancel close the dialog through their DialogResult, so SelectedKeys is read after ShowDialog
 * returns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace RALTEZA.Project
{
	/// <summary>
	/// Modal pick list: the caller binds a DataSet, shapes its columns and shows the form; on OK
	/// SelectedKeys gives the chosen rows' keys. Also used as a plain read-only list.
	/// </summary>
	public class GridSelect : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label lblTitle;
		public System.Windows.Forms.Button btnSelectAll;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgSelect;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public GridSelect()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Binds the first table of dataSet; every column is read-only.
		/// </summary>
		public void DataSet(System.Data.DataSet dataSet)
		{
			uwgSelect.DataSource = dataSet.Tables[0];
			uwgSelect.DataBind();
			foreach (UltraGridColumn column in uwgSelect.DisplayLayout.Bands[0].Columns)
			{
				// NoEdit stops cells from entering edit mode while whole rows can still be
				// selected.
				column.CellActivation = Activation.NoEdit;
			}
		}

		/// <summary>
		/// column is the zero-based position in the bound table's column order.
		/// </summary>
		public void ColumnHide(int column)
		{
			uwgSelect.DisplayLayout.Bands[0].Columns[column].Hidden = true;
		}

		public void ColumnWidth(int column, int width)
		{
			uwgSelect.DisplayLayout.Bands[0].Columns[column].Width = width;
		}

		public void ColumnName(int column, string caption)
		{
			uwgSelect.DisplayLayout.Bands[0].Columns[column].Header.Caption = caption;
		}

		/// <summary>
		/// The values of the column of every selected row, joined by commas ("2,5"); quoted puts
		/// each value in single quotes ("'2','5'"). Empty when no row is selected.
		/// </summary>
		public string SelectedKeys(int column, bool quoted)
		{
			string keys = String.Empty;
			for (int i = 0; i < uwgSelect.Rows.Count; i++)
			{
				if (uwgSelect.Rows[i].Selected)
				{
					string key = uwgSelect.Rows[i].Cells[column].Value.ToString();
					// The comma depends on keys still being empty, not on the row count, so an
					// empty first value drops its separator: unquoted values "" then "5" give "5".
					// Quoted values are never empty, so "''" then "'5'" give "'','5'".
					keys = keys + (keys == String.Empty ? "" : ",") + (quoted ? "'" + key + "'" : key);
				}
			}
			return keys;
		}

		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < uwgSelect.Rows.Count; i++)
			{
				uwgSelect.Rows[i].Selected = true;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// No click handlers close the dialog: OK and Cancel carry DialogResult values and are the
		/// AcceptButton and CancelButton, so Enter and Esc do the same.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.uwgSelect = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.uwgSelect)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(12, 10);
			this.lblTitle.Name = "lblTitle";
			// 
			// uwgSelect
			// 
			this.uwgSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.uwgSelect.Font = new System.Drawing.Font("Arial", 8F);
			this.uwgSelect.Location = new System.Drawing.Point(12, 34);
			this.uwgSelect.Name = "uwgSelect";
			this.uwgSelect.Size = new System.Drawing.Size(416, 270);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSelectAll.Location = new System.Drawing.Point(12, 314);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(80, 25);
			this.btnSelectAll.Text = "Select All";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(258, 314);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 25);
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(348, 314);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.Text = "Cancel";
			// 
			// GridSelect
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(440, 350);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.uwgSelect);
			this.Controls.Add(this.btnSelectAll);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "GridSelect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select";
			((System.ComponentModel.ISupportInitialize)(this.uwgSelect)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
