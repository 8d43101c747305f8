/*
 * Shows every project role in a multi-select list. On OK it sends the chosen role ids as one
 * comma-separated string, with the organization id and GlobalSettings.projectId, to
 * ProjectData.OrgProjectRoleInsert. The roles are loaded in the Load handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Project
{
	/// <summary>
	/// Modal: adds the chosen project roles for an organization on the current project. Roles it
	/// holds already are kept.
	/// </summary>
	public class ProjectRole : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ListBox lbRoles;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private int orgId;

		public ProjectRole(int orgId)
		{
			InitializeComponent();
			this.orgId = orgId;
			this.Load += new System.EventHandler(this.ProjectRole_Load);
		}

		private void ProjectRole_Load(object sender, System.EventArgs e)
		{
			lbRoles.DataSource = ProjectData.GetProjectRoles().Tables[0];
			lbRoles.DisplayMember = "ProjectRole";
			lbRoles.ValueMember = "ProjectRoleId";
			// Binding selects the first row, so the selection is cleared and nothing is chosen
			// until the user picks.
			lbRoles.ClearSelected();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string roles = String.Empty;
			foreach (DataRowView row in lbRoles.SelectedItems)
			{
				// The ids are joined with commas and no trailing comma: selecting ids 2 and 5
				// gives "2,5".
				roles = roles + (roles == String.Empty ? "" : ",") + row["ProjectRoleId"].ToString();
			}
			// With nothing selected no insert is made, but the dialog still closes with OK.
			if (roles != String.Empty)
			{
				ProjectData.OrgProjectRoleInsert(orgId, GlobalSettings.projectId, roles);
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lbRoles = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new System.Drawing.Point(12, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Text = "Select One or More Project Roles";
			// 
			// lbRoles
			// 
			this.lbRoles.Location = new System.Drawing.Point(12, 32);
			this.lbRoles.Name = "lbRoles";
			this.lbRoles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbRoles.Size = new System.Drawing.Size(300, 186);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(142, 228);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 25);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(232, 228);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.Text = "Cancel";
			// 
			// ProjectRole
			// 
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(326, 264);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lbRoles);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "ProjectRole";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Project Role";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
