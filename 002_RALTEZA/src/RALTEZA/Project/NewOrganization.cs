/*
 * One form serves four tasks, chosen by the mode string and by which ids are nonzero. The
 * constructor loads the type list, the organization's fields when orgId is set and the address
 * fields when an address id is set. It also hides the address group when only the organization is
 * edited. Save dispatches on the same rules: insert the organization and possibly its first
 * address, save an address, or update the organization. SaveAddress inserts or updates, linking
 * new addresses to the open project in the "project" display. RefreshProjectContacts is static so
 * LinkOrg can reuse it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Project
{
	/// <summary>
	/// Adds or edits an organization of the master list, or one of its addresses. Mode "insert"
	/// adds an organization with its first address, "update" with an organization id edits the
	/// organization, "address" adds an address and "update" with an address id edits that address.
	/// In the "project" display a new address is also linked to the current project, and a save
	/// refreshes that project's Contacts tab.
	/// </summary>
	public class NewOrganization : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbOrganization;
		private System.Windows.Forms.TextBox txtOrganization;
		private System.Windows.Forms.ComboBox cmbOrgType;
		private System.Windows.Forms.TextBox txtTaxID;
		private System.Windows.Forms.CheckBox chkSBE;
		private System.Windows.Forms.CheckBox chkDVBE;
		private System.Windows.Forms.TextBox txtCertificationNumber;
		private System.Windows.Forms.GroupBox gbAddress;
		private System.Windows.Forms.TextBox txtDepartmentOffice;
		private System.Windows.Forms.TextBox txtAddress;
		private System.Windows.Forms.TextBox txtCity;
		private System.Windows.Forms.TextBox txtState;
		private System.Windows.Forms.TextBox txtZip;
		private System.Windows.Forms.TextBox txtGeneralPhone;
		private System.Windows.Forms.TextBox txtGeneralFax;
		private System.Windows.Forms.TextBox txtOrgNotes;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Compared as literal strings: "insert", "update" or "address".
		/// </summary>
		private string mode;
		/// <summary>
		/// Only the value "project" changes behaviour.
		/// </summary>
		private string display;
		/// <summary>
		/// Overwritten with the new id after an insert, so SaveAddress attaches the first address
		/// to the new organization.
		/// </summary>
		private int orgId;
		/// <summary>
		/// 0 means a new address is inserted; otherwise that address is updated.
		/// </summary>
		private int orgAddressId;

		/// <summary>
		/// mode "insert" (orgId 0), "update" (edit the organization) or "address" (add an address
		/// to the organization).
		/// </summary>
		public NewOrganization(int orgId, string mode, string display) : this(mode, display, 0, orgId)
		{
		}

		/// <summary>
		/// mode "address" (orgAddressId 0) adds an address to the organization, "update" edits the
		/// address orgAddressId.
		/// </summary>
		public NewOrganization(string mode, string display, int orgAddressId, int orgId)
		{
			InitializeComponent();
			this.mode = mode;
			this.display = display;
			this.orgId = orgId;
			// An address id is given only to edit that address.
			this.orgAddressId = orgAddressId;

			DataSet dsTypes = OrganizationData.GetOrgTypes();
			DataRow none = dsTypes.Tables[0].NewRow();
			none["OrgType"] = "";
			// The row inserted at position 0 has only its OrgType text set, so the organization
			// type can be left empty.
			dsTypes.Tables[0].Rows.InsertAt(none, 0);
			cmbOrgType.DataSource = dsTypes.Tables[0];
			cmbOrgType.DisplayMember = "OrgType";
			cmbOrgType.ValueMember = "OrgTypeId";

			if (orgId != 0)
			{
				DataSet dsOrg = ContactData.GetOrganizationData(orgId);
				if (dsOrg.Tables[0].Rows.Count > 0)
				{
					DataRow row = dsOrg.Tables[0].Rows[0];
					txtOrganization.Text = row["Organization"].ToString();
					// A null type leaves the combo on the blank first row.
					if (row["OrgTypeId"] != DBNull.Value)
					{
						cmbOrgType.SelectedValue = row["OrgTypeId"];
					}
					txtTaxID.Text = row["TaxID"].ToString();
					chkSBE.Checked = GlobalCode.ToBoolean(row["SBE"]);
					chkDVBE.Checked = GlobalCode.ToBoolean(row["DVBE"]);
					txtCertificationNumber.Text = row["CertificationNumber"].ToString();
				}
			}
			if (IsAddressMode)
			{
				// The organization is shown for reference only.
				gbOrganization.Enabled = false;
				// With 0, as in "address" mode, the address fields stay empty for a new entry.
				if (orgAddressId != 0)
				{
					DataSet dsAddress = OrganizationData.GetOrgAddress(orgAddressId);
					if (dsAddress.Tables[0].Rows.Count > 0)
					{
						DataRow row = dsAddress.Tables[0].Rows[0];
						txtDepartmentOffice.Text = row["DepartmentOffice"].ToString();
						txtAddress.Text = row["Address"].ToString();
						txtCity.Text = row["City"].ToString();
						txtState.Text = row["State"].ToString();
						txtZip.Text = row["Zip"].ToString();
						txtGeneralPhone.Text = row["GeneralPhone"].ToString();
						txtGeneralFax.Text = row["GeneralFax"].ToString();
						txtOrgNotes.Text = row["OrgNotes"].ToString();
					}
				}
			}
			else if (mode == "update")
			{
				gbAddress.Visible = false;
				// Moves the buttons under the organization group and shrinks the form:
				// gbOrganization ends at 8 + 178 = 186, so the buttons sit at 194, end at 219, and
				// the client height becomes 230.
				btnSave.Top = btnCancel.Top = gbOrganization.Bottom + 8;
				this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, btnSave.Bottom + 11);
			}
		}

		/// <summary>
		/// True when this form adds or edits an address rather than the organization.
		/// </summary>
		private bool IsAddressMode
		{
			// For example, "update" with orgAddressId 0 edits the organization, while "update"
			// with address id 7 edits address 7.
			get { return mode == "address" || (mode == "update" && orgAddressId != 0); }
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// SelectedValue is null when no item is selected.
			object orgTypeId = cmbOrgType.SelectedValue == null ? DBNull.Value : cmbOrgType.SelectedValue;
			if (mode == "insert")
			{
				orgId = OrganizationData.OrganizationInsert(txtOrganization.Text, orgTypeId, txtTaxID.Text, chkSBE.Checked, chkDVBE.Checked, txtCertificationNumber.Text);
				// The first address is added with the organization when any of it was typed.
				if ((txtDepartmentOffice.Text + txtAddress.Text + txtCity.Text + txtState.Text + txtZip.Text + txtGeneralPhone.Text + txtGeneralFax.Text + txtOrgNotes.Text).Trim() != String.Empty)
				{
					SaveAddress();
				}
			}
			else if (IsAddressMode)
			{
				SaveAddress();
			}
			else
			{
				// Reached only for "update" with no address id, or for a mode string that matches
				// none of the cases.
				OrganizationData.OrganizationUpdate(orgId, txtOrganization.Text, orgTypeId, txtTaxID.Text, chkSBE.Checked, chkDVBE.Checked, txtCertificationNumber.Text);
			}
			if (display == "project")
			{
				// The refresh runs for every mode once the save is done.
				RefreshProjectContacts(this);
			}
			this.Close();
		}

		private void SaveAddress()
		{
			if (orgAddressId != 0)
			{
				OrganizationData.OrgAddressUpdate(orgAddressId, txtDepartmentOffice.Text, txtAddress.Text, txtCity.Text, txtState.Text, txtZip.Text, txtGeneralPhone.Text, txtGeneralFax.Text, txtOrgNotes.Text);
				return;
			}
			int newAddressId = OrganizationData.OrgAddressInsert(orgId, txtDepartmentOffice.Text, txtAddress.Text, txtCity.Text, txtState.Text, txtZip.Text, txtGeneralPhone.Text, txtGeneralFax.Text, txtOrgNotes.Text);
			// Only new addresses are linked here; an edited address keeps its existing links.
			if (display == "project" && GlobalSettings.projectId != 0)
			{
				OrganizationData.OrgProjectLink(orgId, GlobalSettings.projectId, newAddressId);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Reloads the Contacts tab of the current project window after a dialog opened from it
		/// saved, so its grids show the change.
		/// </summary>
		public static void RefreshProjectContacts(Form dialog)
		{
			Form1 mymdi = dialog.MdiParent as Form1;
			// A dialog with no MdiParent, or one whose parent is not a Form1, skips the refresh
			// silently.
			if (mymdi == null)
			{
				return;
			}
			ProjectForm childform = null;
			mymdi.GetCurrentProject(out childform);
			if (childform != null)
			{
				childform.RefreshContacts();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The text boxes are created by AddField, not constructed here, and each is added to its
		/// group box rather than to the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbOrganization = new System.Windows.Forms.GroupBox();
			this.gbAddress = new System.Windows.Forms.GroupBox();
			this.cmbOrgType = new System.Windows.Forms.ComboBox();
			this.chkSBE = new System.Windows.Forms.CheckBox();
			this.chkDVBE = new System.Windows.Forms.CheckBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// gbOrganization
			// 
			this.gbOrganization.Location = new System.Drawing.Point(12, 8);
			this.gbOrganization.Size = new System.Drawing.Size(440, 178);
			this.gbOrganization.Text = "Organization";
			this.txtOrganization = AddField(gbOrganization, "Organization", 20, "txtOrganization");
			this.cmbOrgType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOrgType.Location = new System.Drawing.Point(130, 46);
			this.cmbOrgType.Name = "cmbOrgType";
			this.cmbOrgType.Size = new System.Drawing.Size(290, 21);
			this.gbOrganization.Controls.Add(this.cmbOrgType);
			AddLabel(gbOrganization, "Organization Type", 49);
			this.txtTaxID = AddField(gbOrganization, "TaxID Number", 72, "txtTaxID");
			this.chkSBE.Location = new System.Drawing.Point(130, 98);
			this.chkSBE.Name = "chkSBE";
			this.chkSBE.Text = "SBE";
			this.gbOrganization.Controls.Add(this.chkSBE);
			this.chkDVBE.Location = new System.Drawing.Point(250, 98);
			this.chkDVBE.Name = "chkDVBE";
			this.chkDVBE.Text = "DVBE";
			this.gbOrganization.Controls.Add(this.chkDVBE);
			this.txtCertificationNumber = AddField(gbOrganization, "Certification #", 124, "txtCertificationNumber");
			// 
			// gbAddress
			// 
			this.gbAddress.Location = new System.Drawing.Point(12, 192);
			this.gbAddress.Size = new System.Drawing.Size(440, 300);
			this.gbAddress.Text = "Organization Address";
			this.txtDepartmentOffice = AddField(gbAddress, "Department/Office", 20, "txtDepartmentOffice");
			this.txtAddress = AddField(gbAddress, "Street", 46, "txtAddress");
			this.txtCity = AddField(gbAddress, "City", 72, "txtCity");
			this.txtState = AddField(gbAddress, "State", 98, "txtState");
			this.txtZip = AddField(gbAddress, "Zip", 124, "txtZip");
			this.txtGeneralPhone = AddField(gbAddress, "Phone", 150, "txtGeneralPhone");
			this.txtGeneralFax = AddField(gbAddress, "Fax", 176, "txtGeneralFax");
			this.txtOrgNotes = AddField(gbAddress, "Notes", 202, "txtOrgNotes");
			this.txtOrgNotes.Multiline = true;
			this.txtOrgNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtOrgNotes.Size = new System.Drawing.Size(290, 84);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(282, 500);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(80, 25);
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(372, 500);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// NewOrganization
			// 
			this.ClientSize = new System.Drawing.Size(466, 536);
			this.Controls.Add(this.gbOrganization);
			this.Controls.Add(this.gbAddress);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.Name = "NewOrganization";
			this.Text = "Organization";
			this.ResumeLayout(false);
		}

		private static System.Windows.Forms.TextBox AddField(Control parent, string caption, int top, string name)
		{
			// The label sits 3 pixels below the box's top so its text lines up with the box text;
			// a field at top 20 gets its label at 23.
			AddLabel(parent, caption, top + 3);
			System.Windows.Forms.TextBox box = new System.Windows.Forms.TextBox();
			box.Location = new System.Drawing.Point(130, top);
			box.Name = name;
			box.Size = new System.Drawing.Size(290, 20);
			parent.Controls.Add(box);
			return box;
		}

		private static void AddLabel(Control parent, string caption, int top)
		{
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			label.AutoSize = true;
			label.Location = new System.Drawing.Point(10, top);
			label.Text = caption;
			parent.Controls.Add(label);
		}
		#endregion
	}
}
