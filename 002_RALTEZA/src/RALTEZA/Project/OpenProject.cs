/*
 * Opens a project either from a typed project number or from a grid of the user's recent projects.
 * Both paths hand the id and name to GlobalSettings.mainFormHandle.OpenProject and leave this
 * window open. The grid is loaded in the constructor and again on every activation, and only the
 * activation path renames headers and hides the id column.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Project
{
	/// <summary>
	/// Opens a project by its number or from the list of the projects the user opened last.
	/// </summary>
	public class OpenProject : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFileNumber;
		private System.Windows.Forms.TextBox txtFileNumber;
		private System.Windows.Forms.Button btnOpenNumber;
		private System.Windows.Forms.Label lblRecent;
		private System.Windows.Forms.DataGridView dgvRecent;
		private System.Windows.Forms.Button btnOpenRecent;

		public OpenProject()
		{
			InitializeComponent();
			// Until the first Activated event runs SetColumns, the grid shows raw column names.
			LoadRecentProjects();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblFileNumber = new System.Windows.Forms.Label();
			this.txtFileNumber = new System.Windows.Forms.TextBox();
			this.btnOpenNumber = new System.Windows.Forms.Button();
			this.lblRecent = new System.Windows.Forms.Label();
			this.dgvRecent = new System.Windows.Forms.DataGridView();
			this.btnOpenRecent = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgvRecent)).BeginInit();
			this.SuspendLayout();
			//
			// lblFileNumber, txtFileNumber, btnOpenNumber
			//
			this.lblFileNumber.Location = new System.Drawing.Point(12, 15);
			this.lblFileNumber.Size = new System.Drawing.Size(100, 20);
			this.lblFileNumber.Text = "Project Number:";
			this.txtFileNumber.Location = new System.Drawing.Point(115, 12);
			this.txtFileNumber.Size = new System.Drawing.Size(120, 20);
			this.txtFileNumber.TabIndex = 0;
			this.btnOpenNumber.Location = new System.Drawing.Point(241, 11);
			this.btnOpenNumber.Size = new System.Drawing.Size(75, 23);
			this.btnOpenNumber.TabIndex = 1;
			this.btnOpenNumber.Text = "Open";
			this.btnOpenNumber.Click += new System.EventHandler(this.btnOpenNumber_Click);
			//
			// lblRecent, dgvRecent, btnOpenRecent
			//
			this.lblRecent.Location = new System.Drawing.Point(12, 47);
			this.lblRecent.Size = new System.Drawing.Size(200, 20);
			this.lblRecent.Text = "Recently opened projects:";
			this.dgvRecent.AllowUserToAddRows = false;
			this.dgvRecent.AllowUserToDeleteRows = false;
			this.dgvRecent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dgvRecent.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvRecent.Location = new System.Drawing.Point(12, 70);
			this.dgvRecent.MultiSelect = false;
			this.dgvRecent.ReadOnly = true;
			this.dgvRecent.RowHeadersVisible = false;
			this.dgvRecent.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvRecent.Size = new System.Drawing.Size(476, 220);
			this.dgvRecent.TabIndex = 2;
			this.dgvRecent.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRecent_CellDoubleClick);
			this.btnOpenRecent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOpenRecent.Location = new System.Drawing.Point(413, 298);
			this.btnOpenRecent.Size = new System.Drawing.Size(75, 23);
			this.btnOpenRecent.TabIndex = 3;
			this.btnOpenRecent.Text = "Open";
			this.btnOpenRecent.Click += new System.EventHandler(this.btnOpenRecent_Click);
			//
			// OpenProject
			//
			this.AcceptButton = this.btnOpenNumber;
			this.ClientSize = new System.Drawing.Size(500, 332);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblFileNumber, this.txtFileNumber, this.btnOpenNumber, this.lblRecent, this.dgvRecent, this.btnOpenRecent });
			this.Text = "Open Project";
			this.Activated += new System.EventHandler(this.OpenProject_Activated);
			((System.ComponentModel.ISupportInitialize)(this.dgvRecent)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Lists the user's recent projects, the latest first.
		/// </summary>
		public void LoadRecentProjects()
		{
			DataSet ds = UserData.GetRecentProjects(GlobalSettings.UserName);
			dgvRecent.DataSource = ds.Tables[0];
		}

		private void SetColumns()
		{
			// The headers are renamed only when the bound table has a ProjectId column;
			// FileNumber, ProjectName and LastOpened must then exist too.
			if (dgvRecent.Columns.Contains("ProjectId"))
			{
				dgvRecent.Columns["ProjectId"].Visible = false;
				dgvRecent.Columns["FileNumber"].HeaderText = "Project Number";
				dgvRecent.Columns["ProjectName"].HeaderText = "Project Name";
				dgvRecent.Columns["LastOpened"].HeaderText = "Last Opened";
			}
		}

		/// <summary>
		/// The list is read again each time the window comes forward, so it shows the projects
		/// opened in the meantime.
		/// </summary>
		private void OpenProject_Activated(object sender, System.EventArgs e)
		{
			LoadRecentProjects();
			SetColumns();
		}

		private void btnOpenNumber_Click(object sender, System.EventArgs e)
		{
			string fileNumber = txtFileNumber.Text.Trim();
			// A project id of 0 is taken to mean that no project has this number.
			int projectId = ProjectData.GetProjectIDByFileNumber(fileNumber);
			if (projectId == 0)
			{
				MessageBox.Show("There is no project with the number " + fileNumber + ".", "Open Project", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			GlobalSettings.mainFormHandle.OpenProject(projectId, ProjectData.GetProjectName(projectId));
		}

		private void OpenRecentProject()
		{
			if (dgvRecent.CurrentRow == null)
			{
				MessageBox.Show("Please select a project.");
				return;
			}
			// The grid is bound to a DataTable, so each bound row is a DataRowView.
			DataRowView row = (DataRowView)dgvRecent.CurrentRow.DataBoundItem;
			// The direct casts need ProjectId to hold an int and ProjectName a string in the bound
			// row.
			GlobalSettings.mainFormHandle.OpenProject((int)row["ProjectId"], (string)row["ProjectName"]);
		}

		private void btnOpenRecent_Click(object sender, System.EventArgs e)
		{
			OpenRecentProject();
		}

		private void dgvRecent_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// RowIndex is -1 for a double-click on the column header, which must not open a
			// project.
			if (e.RowIndex >= 0)
			{
				OpenRecentProject();
			}
		}
	}
}
