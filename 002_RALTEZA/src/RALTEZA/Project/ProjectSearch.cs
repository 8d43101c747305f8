/*
 * Lets the user search projects by part of their number, part of their name and a status, and open
 * the chosen one. The status list is filled once, when the form is built, with an "(any)" row
 * placed first. Search turns the typed text and the chosen status into a parameterised query and
 * binds its first table to the grid. Open, or a double-click on a row, passes the current row's id
 * and name to the main window's OpenProject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA.Data;

namespace RALTEZA.Project
{
	/// <summary>
	/// Finds projects by part of their number, part of their name and their status, and opens
	/// the chosen one in its project window.
	/// </summary>
	public class ProjectSearch : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFileNumber;
		private System.Windows.Forms.Label lblProjectName;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.TextBox txtFileNumber;
		private System.Windows.Forms.TextBox txtProjectName;
		private System.Windows.Forms.ComboBox cmbStatus;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.DataGridView dgvProjects;

		/// <summary>
		/// The status list's value for "any status".
		/// </summary>
		private const int AnyStatus = -1;

		/// <summary>
		/// The status list is loaded right after InitializeComponent, because it binds to
		/// cmbStatus, which does not exist until then; it queries the database while the form is
		/// being built.
		/// </summary>
		public ProjectSearch()
		{
			InitializeComponent();
			LoadStatusList();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. Because btnSearch is the AcceptButton, Enter runs a search;
		/// double-clicking a row does the same as Open.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFileNumber = new System.Windows.Forms.Label();
			this.lblProjectName = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.txtFileNumber = new System.Windows.Forms.TextBox();
			this.txtProjectName = new System.Windows.Forms.TextBox();
			this.cmbStatus = new System.Windows.Forms.ComboBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnOpen = new System.Windows.Forms.Button();
			this.dgvProjects = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dgvProjects)).BeginInit();
			this.SuspendLayout();
			//
			// search fields
			//
			this.lblFileNumber.Location = new System.Drawing.Point(12, 15);
			this.lblFileNumber.Size = new System.Drawing.Size(100, 20);
			this.lblFileNumber.Text = "Project Number:";
			this.txtFileNumber.Location = new System.Drawing.Point(115, 12);
			this.txtFileNumber.Size = new System.Drawing.Size(120, 20);
			this.txtFileNumber.TabIndex = 0;
			this.lblProjectName.Location = new System.Drawing.Point(250, 15);
			this.lblProjectName.Size = new System.Drawing.Size(85, 20);
			this.lblProjectName.Text = "Project Name:";
			this.txtProjectName.Location = new System.Drawing.Point(338, 12);
			this.txtProjectName.Size = new System.Drawing.Size(220, 20);
			this.txtProjectName.TabIndex = 1;
			this.lblStatus.Location = new System.Drawing.Point(12, 43);
			this.lblStatus.Size = new System.Drawing.Size(100, 20);
			this.lblStatus.Text = "Status:";
			this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStatus.Location = new System.Drawing.Point(115, 40);
			this.cmbStatus.Size = new System.Drawing.Size(120, 21);
			this.cmbStatus.TabIndex = 2;
			//
			// btnSearch
			//
			this.btnSearch.Location = new System.Drawing.Point(338, 39);
			this.btnSearch.Size = new System.Drawing.Size(75, 23);
			this.btnSearch.TabIndex = 3;
			this.btnSearch.Text = "Search";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			//
			// btnOpen
			//
			this.btnOpen.Location = new System.Drawing.Point(419, 39);
			this.btnOpen.Size = new System.Drawing.Size(75, 23);
			this.btnOpen.TabIndex = 5;
			this.btnOpen.Text = "Open";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			//
			// dgvProjects
			//
			this.dgvProjects.AllowUserToAddRows = false;
			this.dgvProjects.AllowUserToDeleteRows = false;
			this.dgvProjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dgvProjects.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvProjects.Location = new System.Drawing.Point(12, 72);
			this.dgvProjects.MultiSelect = false;
			this.dgvProjects.ReadOnly = true;
			this.dgvProjects.RowHeadersVisible = false;
			this.dgvProjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvProjects.Size = new System.Drawing.Size(576, 290);
			this.dgvProjects.TabIndex = 4;
			this.dgvProjects.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvProjects_CellDoubleClick);
			//
			// ProjectSearch
			//
			this.AcceptButton = this.btnSearch;
			this.ClientSize = new System.Drawing.Size(600, 374);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblFileNumber, this.txtFileNumber, this.lblProjectName, this.txtProjectName, this.lblStatus, this.cmbStatus, this.btnSearch, this.btnOpen, this.dgvProjects });
			this.Text = "Find Project";
			((System.ComponentModel.ISupportInitialize)(this.dgvProjects)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// The projects whose number contains fileNumber, whose name contains projectName and,
		/// unless statusId is -1, whose status is statusId; empty text matches every project.
		/// Columns: ProjectId, FileNumber, ProjectName, Status.
		/// </summary>
		public static DataSet Find(string fileNumber, string projectName, int statusId)
		{
			// Each text filter is wrapped in % on both sides, so it matches anywhere in the value.
			// For example, "12" becomes "%12%", which matches "A-123". A % or _ typed by the user
			// also acts as a LIKE wildcard.
			string sql = "SELECT p.ProjectId, p.FileNumber, p.ProjectName, s.Status " +
				"FROM Project p INNER JOIN ProjectStatus s ON s.StatusId = p.StatusId " +
				"WHERE p.FileNumber LIKE @FileNumber AND p.ProjectName LIKE @ProjectName";
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.Add(new SqlParameter("@FileNumber", "%" + fileNumber + "%"));
			parameters.Add(new SqlParameter("@ProjectName", "%" + projectName + "%"));
			// With -1, the "(any)" row, the status condition is left out of the query altogether
			// rather than compared.
			if (statusId != AnyStatus)
			{
				sql += " AND p.StatusId = @StatusId";
				parameters.Add(new SqlParameter("@StatusId", statusId));
			}
			sql += " ORDER BY p.FileNumber";
			// The values travel as SqlParameters, so the typed text never becomes part of the SQL
			// string itself.
			return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, CommandType.Text, sql, parameters.ToArray());
		}

		/// <summary>
		/// Runs the search with what the user entered and lists the projects found.
		/// </summary>
		public void FindProjects()
		{
			// SelectedValue is null only while the list has no rows. Otherwise it is a StatusId,
			// and -1 for "(any)", which is the first row and so the default.
			int statusId = cmbStatus.SelectedValue == null ? AnyStatus : (int)cmbStatus.SelectedValue;
			DataSet ds = Find(txtFileNumber.Text.Trim(), txtProjectName.Text.Trim(), statusId);
			dgvProjects.DataSource = ds.Tables[0];
			// The columns exist once the grid is on a shown form.
			if (dgvProjects.Columns.Contains("ProjectId"))
			{
				dgvProjects.Columns["ProjectId"].Visible = false;
				dgvProjects.Columns["FileNumber"].HeaderText = "Project Number";
				dgvProjects.Columns["ProjectName"].HeaderText = "Project Name";
			}
		}

		/// <summary>
		/// The projects the last search listed.
		/// </summary>
		public DataTable Projects
		{
			// This is null before the first search, since nothing has been bound yet.
			get { return dgvProjects.DataSource as DataTable; }
		}

		public string FileNumberText
		{
			get { return txtFileNumber.Text; }
			set { txtFileNumber.Text = value; }
		}

		public string ProjectNameText
		{
			get { return txtProjectName.Text; }
			set { txtProjectName.Text = value; }
		}

		private void LoadStatusList()
		{
			DataTable statuses = ProjectData.GetProjectStatus().Tables[0];
			// The "(any)" row is built from the same table, so it has the StatusId and Status
			// columns that the combo binds to.
			DataRow any = statuses.NewRow();
			any["StatusId"] = AnyStatus;
			any["Status"] = "(any)";
			statuses.Rows.InsertAt(any, 0);
			cmbStatus.DisplayMember = "Status";
			cmbStatus.ValueMember = "StatusId";
			cmbStatus.DataSource = statuses;
		}

		private void OpenSelectedProject()
		{
			// CurrentRow is null when the grid is empty, for example before any search or after a
			// search with no results.
			if (dgvProjects.CurrentRow == null)
			{
				MessageBox.Show("Please select a project.");
				return;
			}
			DataRowView row = (DataRowView)dgvProjects.CurrentRow.DataBoundItem;
			GlobalSettings.mainFormHandle.OpenProject((int)row["ProjectId"], (string)row["ProjectName"]);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			FindProjects();
		}

		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			OpenSelectedProject();
		}

		private void dgvProjects_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// A double-click on the column header gives a RowIndex of -1, and it is ignored.
			if (e.RowIndex >= 0)
			{
				OpenSelectedProject();
			}
		}
	}
}
