/*
 * Shows a modal, read-only grid of the projects linked to one organization id. The constructor
 * puts the organization's name in the title and binds the grid to
 * ProjectData.OrganizationProjects. The grid's InitializeLayout handler then hides the key column
 * and sizes and captions the other two. Close is the cancel button, so Escape also closes the
 * dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using RALTEZA.Data;

namespace RALTEZA.Project
{
	/// <summary>
	/// Modal list of the projects an organization is on (by role or by matching funds).
	/// </summary>
	public class ProjectList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgProjects;
		private System.Windows.Forms.Button btnClose;

		public ProjectList(int orgId)
		{
			InitializeComponent();
			DataSet dsOrg = ContactData.GetOrganizationData(orgId);
			// When no organization row comes back, the title label keeps no text.
			if (dsOrg.Tables[0].Rows.Count > 0)
			{
				lblTitle.Text = "Projects linked to " + dsOrg.Tables[0].Rows[0]["Organization"].ToString();
			}
			uwgProjects.DataSource = ProjectData.OrganizationProjects(orgId);
			uwgProjects.DataBind();
		}

		/// <summary>
		/// Column 0 is the hidden project key.
		/// </summary>
		private void uwgProjects_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			// Columns are addressed by position, so the result set must hold the key, the file
			// number and the description in that order.
			e.Layout.Bands[0].Columns[0].Hidden = true;
			e.Layout.Bands[0].Columns[1].Width = 120;
			e.Layout.Bands[0].Columns[1].Header.Caption = "File Number";
			// NoEdit leaves the cells selectable but not editable.
			e.Layout.Bands[0].Columns[1].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			e.Layout.Bands[0].Columns[2].Width = 400;
			e.Layout.Bands[0].Columns[2].Header.Caption = "Description";
			e.Layout.Bands[0].Columns[2].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.uwgProjects = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.uwgProjects)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(12, 10);
			this.lblTitle.Name = "lblTitle";
			// 
			// uwgProjects
			// 
			this.uwgProjects.Font = new System.Drawing.Font("Arial", 8F);
			this.uwgProjects.Location = new System.Drawing.Point(12, 34);
			this.uwgProjects.Name = "uwgProjects";
			this.uwgProjects.Size = new System.Drawing.Size(560, 270);
			this.uwgProjects.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgProjects_InitializeLayout);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(492, 314);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 25);
			this.btnClose.Text = "Close";
			// 
			// ProjectList
			// 
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(584, 350);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.uwgProjects);
			this.Controls.Add(this.btnClose);
			this.Name = "ProjectList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Organization Projects";
			((System.ComponentModel.ISupportInitialize)(this.uwgProjects)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
