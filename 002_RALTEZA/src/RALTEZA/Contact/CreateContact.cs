/*
 * A form for one contact. In "update" mode the constructor loads the contact and its organization;
 * in any other mode it shows the organization from orgId. On load, the address list for that
 * organization is bound, with a blank entry first. Save updates the contact or inserts a new one,
 * then in the "project" display links a new contact to GlobalSettings.projectId and refreshes the
 * project's contacts.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;
using RALTEZA.Project;

namespace RALTEZA.Contact {
    /// <summary>
    /// Edits a contact (mode "update") or adds a new contact to the organization (mode
    /// "addlink"). In the "project" display a new contact is also put on the current project, and
    /// a save refreshes that project's Contacts tab.
    /// </summary>
    public class CreateContact : Form {

        private Label lblOrganization;
        private TextBox txtFName;
        private TextBox txtLName;
        private TextBox txtJobTitle;
        private ComboBox cmbAddress;
        private TextBox txtPhone;
        private TextBox txtExtension;
        private TextBox txtCellPhone;
        private TextBox txtFax;
        private TextBox txtEmail;
        private Button btnSave;
        private Button btnCancel;

        private int contactId;
        /// <summary>
        /// Compared as exact strings; only "update" edits, and any other value inserts on Save.
        /// </summary>
        private string mode;
        private int orgId;
        /// <summary>
        /// Only "project" has an effect: it links new contacts and refreshes the project contacts.
        /// </summary>
        private string display;
        /// <summary>
        /// DBNull means no address to preselect when the list loads.
        /// </summary>
        private object orgAddressId = DBNull.Value;

        /// <summary>
        /// The "update" callers of the master list pass org id 0; the contact's own organization
        /// is then read with the contact.
        /// </summary>
        public CreateContact(int contactId, string mode, int orgId, string display) {
            this.InitializeComponent();
            this.contactId = contactId;
            this.mode = mode;
            this.orgId = orgId;
            this.display = display;
            if (mode == "update") {
                DataSet dsContact = ContactData.GetContact(contactId);
                if (dsContact.Tables[0].Rows.Count > 0) {
                    DataRow row = dsContact.Tables[0].Rows[0];
                    // A contact with an OrgID replaces the orgId passed in, so the address list
                    // and a later insert use the contact's own organization.
                    if (row["OrgID"] != DBNull.Value) {
                        this.orgId = System.Convert.ToInt32(row["OrgID"]);
                    }
                    this.lblOrganization.Text = row["Organization"].ToString();
                    this.txtFName.Text = row["ContactFName"].ToString();
                    this.txtLName.Text = row["ContactLName"].ToString();
                    this.txtJobTitle.Text = row["ContactJobTitle"].ToString();
                    this.txtPhone.Text = row["ContactPhone"].ToString();
                    this.txtExtension.Text = row["ContactExtension"].ToString();
                    this.txtCellPhone.Text = row["ContactCellPhone"].ToString();
                    this.txtFax.Text = row["ContactFax"].ToString();
                    this.txtEmail.Text = row["ContactEmail"].ToString();
                    // Kept until Load, because the combo has no items yet.
                    this.orgAddressId = row["OrgAddressID"];
                }
            }
            else if (orgId != 0) {
                DataSet dsOrg = ContactData.GetOrganizationData(orgId);
                if (dsOrg.Tables[0].Rows.Count > 0) {
                    this.lblOrganization.Text = dsOrg.Tables[0].Rows[0]["Organization"].ToString();
                }
            }
            this.Load += new EventHandler(this.CreateContact_Load);
        }

        /// <summary>
        /// The address list is bound once the form has its binding context, so the contact's
        /// address can be selected. The first entry is "no address".
        /// </summary>
        private void CreateContact_Load(object sender, EventArgs e) {
            DataTable dtAddress = OrganizationData.GetOrgAddresses(this.orgId).Tables[0];
            // The blank row carries no OrgAddressID, so choosing it stands for "no address".
            DataRow none = dtAddress.NewRow();
            none["AddressText"] = "";
            dtAddress.Rows.InsertAt(none, 0);
            this.cmbAddress.DataSource = dtAddress;
            this.cmbAddress.DisplayMember = "AddressText";
            this.cmbAddress.ValueMember = "OrgAddressID";
            // Without a stored address the combo keeps its first entry, the blank one.
            if (this.orgAddressId != DBNull.Value) {
                this.cmbAddress.SelectedValue = this.orgAddressId;
            }
        }

        private void btnSave_Click(object sender, EventArgs e) {
            // A null selection is sent as DBNull, so the data layer always gets a value.
            object addressId = this.cmbAddress.SelectedValue == null ? DBNull.Value : this.cmbAddress.SelectedValue;
            if (this.mode == "update") {
                ContactData.ContactUpdate(this.contactId, addressId, this.txtFName.Text, this.txtLName.Text, this.txtJobTitle.Text, this.txtPhone.Text,
                    this.txtExtension.Text, this.txtCellPhone.Text, this.txtFax.Text, this.txtEmail.Text);
            }
            else {
                // The returned id replaces contactId, so the project link below uses the new
                // contact.
                this.contactId = ContactData.ContactInsert(this.orgId, addressId, this.txtFName.Text, this.txtLName.Text, this.txtJobTitle.Text, this.txtPhone.Text,
                    this.txtExtension.Text, this.txtCellPhone.Text, this.txtFax.Text, this.txtEmail.Text);
                if (this.display == "project") {
                    ContactData.ContactProjectInsert(this.contactId, GlobalSettings.projectId);
                }
            }
            // Runs after updates as well as inserts, so the project's Contacts tab shows edited
            // fields too.
            if (this.display == "project") {
                NewOrganization.RefreshProjectContacts(this);
            }
            // Closes without setting a DialogResult, whether the contact was saved or not.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.lblOrganization = new Label();
            this.cmbAddress = new ComboBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblOrganization
            // 
            this.lblOrganization.AutoSize = true;
            this.lblOrganization.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.lblOrganization.Location = new Point(12, 12);
            this.lblOrganization.Name = "lblOrganization";
            this.txtFName = this.AddField("First Name", 36, "txtFName");
            this.txtLName = this.AddField("Last Name", 62, "txtLName");
            this.txtJobTitle = this.AddField("Job Title", 88, "txtJobTitle");
            // 
            // cmbAddress
            // 
            this.AddLabel("Address", 117);
            this.cmbAddress.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAddress.Location = new Point(110, 114);
            this.cmbAddress.Name = "cmbAddress";
            this.cmbAddress.Size = new Size(290, 21);
            this.txtPhone = this.AddField("Phone", 140, "txtPhone");
            this.txtExtension = this.AddField("Extension", 166, "txtExtension");
            this.txtCellPhone = this.AddField("Cell Phone", 192, "txtCellPhone");
            this.txtFax = this.AddField("Fax", 218, "txtFax");
            this.txtEmail = this.AddField("Email", 244, "txtEmail");
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(230, 278);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(80, 25);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(320, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // CreateContact
            // 
            this.ClientSize = new Size(414, 316);
            this.Controls.Add(this.lblOrganization);
            this.Controls.Add(this.cmbAddress);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Name = "CreateContact";
            this.Text = "Contact";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Puts the caption 3 px below the box's top so the texts line up; only the box is
        /// returned.
        /// </summary>
        private TextBox AddField(string caption, int top, string name) {
            this.AddLabel(caption, top + 3);
            TextBox box = new TextBox();
            box.Location = new Point(110, top);
            box.Name = name;
            box.Size = new Size(290, 20);
            this.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Every caption sits at x 12, left of the boxes at x 110.
        /// </summary>
        private void AddLabel(string caption, int top) {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, top);
            label.Text = caption;
            this.Controls.Add(label);
        }

        #endregion
    }
}
