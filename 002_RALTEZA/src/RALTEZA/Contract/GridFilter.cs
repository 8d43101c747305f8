/*
 * Adds one filter condition to a contract log's grid. The constructor lists the grid's visible
 * band-0 columns by caption, and the operators with contains preselected. OK maps the two selected
 * indexes back to a column key and a FilterComparisonOperator. The grid and labels belong to the
 * calling log and are changed in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace RALTEZA.Contract
{
	/// <summary>
	/// The filter dialog of the contract logs. OK adds one condition (a shown column, an operator, a value) to
	/// the grid's column filters and writes it into the log's filter label; conditions add up until the log
	/// clears them (See All Records).
	/// </summary>
	public class GridFilter : Form
	{
		/// <summary>
		/// The operators offered, in the order of FilterComparisonOperator.
		/// </summary>
		private static readonly string[] operatorTexts = { "equals", "does not equal", "contains", "does not contain", "starts with", "ends with",
			"is greater than", "is greater than or equal to", "is less than", "is less than or equal to" };

		private UltraGrid grid;
		private Label lblFilter;
		private Label lblFilterOn;
		/// <summary>
		/// Holds each listed column's key at the same index as its caption in cmbColumn, since the
		/// combo shows captions but the filter needs keys.
		/// </summary>
		private List<string> columnKeys = new List<string>();

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbColumn;
		private System.Windows.Forms.ComboBox cmbOperator;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public GridFilter(UltraGrid grid, Label lblFilter, Label lblFilterOn, string title)
		{
			InitializeComponent();
			this.grid = grid;
			this.lblFilter = lblFilter;
			this.lblFilterOn = lblFilterOn;
			this.Text = "Filter " + title;

			// Only the columns the user sees can be filtered; they are listed by their captions.
			foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
			{
				if (!column.Hidden)
				{
					columnKeys.Add(column.Key);
					cmbColumn.Items.Add(column.Header.Caption);
				}
			}
			// When no column is visible the list stays empty with SelectedIndex -1, which
			// btnOK_Click checks before adding anything.
			if (cmbColumn.Items.Count > 0)
			{
				cmbColumn.SelectedIndex = 0;
			}
			cmbOperator.Items.AddRange(operatorTexts);
			cmbOperator.SelectedIndex = (int)FilterComparisonOperator.Contains;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbColumn = new System.Windows.Forms.ComboBox();
			this.cmbOperator = new System.Windows.Forms.ComboBox();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 13);
			this.label1.Text = "Column:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 13);
			this.label2.Text = "Operator:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 73);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 13);
			this.label3.Text = "Value:";
			// 
			// cmbColumn
			// 
			this.cmbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbColumn.Location = new System.Drawing.Point(88, 12);
			this.cmbColumn.Name = "cmbColumn";
			this.cmbColumn.Size = new System.Drawing.Size(250, 21);
			this.cmbColumn.TabIndex = 0;
			// 
			// cmbOperator
			// 
			this.cmbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOperator.Location = new System.Drawing.Point(88, 41);
			this.cmbOperator.Name = "cmbOperator";
			this.cmbOperator.Size = new System.Drawing.Size(250, 21);
			this.cmbOperator.TabIndex = 1;
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(88, 70);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(250, 20);
			this.txtValue.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(182, 104);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(263, 104);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// GridFilter
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 139);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.label2, this.label3, this.cmbColumn, this.cmbOperator, this.txtValue, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GridFilter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Adds the condition to the grid, which hides the rows that do not meet it, and appends it to the
		/// log's filter label.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (cmbColumn.SelectedIndex >= 0)
			{
				grid.DisplayLayout.Bands[0].ColumnFilters.Add(columnKeys[cmbColumn.SelectedIndex], (FilterComparisonOperator)cmbOperator.SelectedIndex, txtValue.Text);
				// For the caption Vendor, the operator contains and the value Acme, this gives:
				// Vendor contains 'Acme'.
				string condition = cmbColumn.Text + " " + cmbOperator.Text + " '" + txtValue.Text + "'";
				// A later condition goes on a new line after and, e.g. Vendor contains 'Acme'
				// followed by and Status equals 'Open'.
				lblFilter.Text = lblFilter.Text == string.Empty ? condition : lblFilter.Text + "\r\nand " + condition;
				lblFilterOn.Text = "Filter On";
			}
			// The result is OK even when no column was listed and nothing was added.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
