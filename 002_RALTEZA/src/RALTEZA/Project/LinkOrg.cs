/*
 * Fills a combo with every organization and a multi-select list with the chosen organization's
 * addresses, reloading the list whenever the combo changes. Link stores one project link for the
 * organization alone, then one more for each selected address. It then refreshes the Contacts tab
 * of the parent project window and closes the dialog. The project is read from
 * GlobalSettings.projectId, not passed in.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Project
{
	/// <summary>
	/// Links an existing organization, and the addresses chosen in its list, to the current
	/// project. With an organization id the organization is preset and only its addresses are
	/// chosen; with 0 it is picked from the master list.
	/// </summary>
	public class LinkOrg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbOrganization;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox lbAddresses;
		private System.Windows.Forms.Button btnLink;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// 0 lets the user pick any organization; any other id fixes the combo on that
		/// organization.
		/// </summary>
		private int orgId;

		public LinkOrg(int orgId)
		{
			InitializeComponent();
			this.orgId = orgId;
			this.Load += new System.EventHandler(this.LinkOrg_Load);
		}

		private void LinkOrg_Load(object sender, System.EventArgs e)
		{
			cmbOrganization.DataSource = OrganizationData.GetOrganizations().Tables[0];
			cmbOrganization.DisplayMember = "Organization";
			cmbOrganization.ValueMember = "OrgId";
			if (orgId != 0)
			{
				cmbOrganization.SelectedValue = orgId;
				// Disabling the combo keeps the preset organization, so only its addresses can
				// change.
				cmbOrganization.Enabled = false;
			}
			LoadAddresses();
			// The handler is attached after binding and presetting, so those steps do not trigger
			// extra address loads; the LoadAddresses call above covers the initial state.
			cmbOrganization.SelectedIndexChanged += new System.EventHandler(this.cmbOrganization_SelectedIndexChanged);
		}

		private void cmbOrganization_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadAddresses();
		}

		/// <summary>
		/// Lists every address of the chosen organization; none is selected at first.
		/// </summary>
		private void LoadAddresses()
		{
			// An empty organization list leaves SelectedValue null, and 0 is passed to the address
			// query.
			int selectedOrg = cmbOrganization.SelectedValue == null ? 0 : Convert.ToInt32(cmbOrganization.SelectedValue);
			lbAddresses.DataSource = OrganizationData.GetOrgAddresses(selectedOrg).Tables[0];
			lbAddresses.DisplayMember = "AddressText";
			lbAddresses.ValueMember = "OrgAddressID";
			// Link uses every selected address, so the selection is cleared after binding and
			// nothing is linked until the user picks it.
			lbAddresses.ClearSelected();
		}

		private void btnLink_Click(object sender, System.EventArgs e)
		{
			if (cmbOrganization.SelectedValue == null)
			{
				return;
			}
			int selectedOrg = Convert.ToInt32(cmbOrganization.SelectedValue);
			// The DBNull address link is always written, even when no address is picked; with two
			// addresses selected, OrgProjectLink runs three times.
			OrganizationData.OrgProjectLink(selectedOrg, GlobalSettings.projectId, DBNull.Value);
			foreach (DataRowView row in lbAddresses.SelectedItems)
			{
				OrganizationData.OrgProjectLink(selectedOrg, GlobalSettings.projectId, row["OrgAddressID"]);
			}
			// The refresh reaches the project only when this dialog has a Form1 as its MdiParent.
			NewOrganization.RefreshProjectContacts(this);
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cmbOrganization = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lbAddresses = new System.Windows.Forms.ListBox();
			this.btnLink = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Text = "Organization";
			// 
			// cmbOrganization
			// 
			this.cmbOrganization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOrganization.Location = new System.Drawing.Point(12, 30);
			this.cmbOrganization.Name = "cmbOrganization";
			this.cmbOrganization.Size = new System.Drawing.Size(420, 21);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 62);
			this.label2.Text = "Select the address(es) to link to this project:";
			// 
			// lbAddresses
			// 
			this.lbAddresses.Location = new System.Drawing.Point(12, 80);
			this.lbAddresses.Name = "lbAddresses";
			this.lbAddresses.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbAddresses.Size = new System.Drawing.Size(420, 186);
			// 
			// btnLink
			// 
			this.btnLink.Location = new System.Drawing.Point(262, 276);
			this.btnLink.Name = "btnLink";
			this.btnLink.Size = new System.Drawing.Size(80, 25);
			this.btnLink.Text = "Link";
			this.btnLink.Click += new System.EventHandler(this.btnLink_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(352, 276);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// LinkOrg
			// 
			this.ClientSize = new System.Drawing.Size(446, 312);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cmbOrganization);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lbAddresses);
			this.Controls.Add(this.btnLink);
			this.Controls.Add(this.btnCancel);
			this.Name = "LinkOrg";
			this.Text = "Link Organization";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
