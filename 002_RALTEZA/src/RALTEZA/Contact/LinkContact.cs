/*
 * A dialog that lists contacts from ContactData and links the ones the user selects, either to the
 * current project or to the organization orgId, depending on the display string. The constructor
 * sets the title and hooks Load. Load fills the list. Link writes each selected contact and
 * closes, and Cancel closes without writing anything.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;
using RALTEZA.Project;

namespace RALTEZA.Contact {
    /// <summary>
    /// Links existing contacts: in the "project" display the organization's contacts not yet on
    /// the current project are put on it; in the "admin" display a contact outside the
    /// organization is moved into it.
    /// </summary>
    public class LinkContact : Form {

        private Label lblTitle;
        private ListBox lbContacts;
        private Button btnLink;
        private Button btnCancel;

        private int orgId;
        /// <summary>
        /// Any value other than "project" takes the organization path in every method.
        /// </summary>
        private string display;

        public LinkContact(int orgId, string display) {
            this.InitializeComponent();
            this.orgId = orgId;
            this.display = display;
            if (display == "project") {
                this.lblTitle.Text = "Select the organization's contact(s) to link to this project:";
            }
            else {
                this.lblTitle.Text = "Select the contact(s) to link to this organization:";
            }
            this.Load += new EventHandler(this.LinkContact_Load);
        }

        private void LinkContact_Load(object sender, EventArgs e) {
            // The organization path passes a database null as the project instead of a number.
            object projectId = DBNull.Value;
            if (this.display == "project") {
                projectId = GlobalSettings.projectId;
            }
            DataTable dtContacts = ContactData.GetContactLinkList(this.orgId, projectId).Tables[0];
            this.lbContacts.DataSource = dtContacts;
            this.lbContacts.DisplayMember = "FullName";
            this.lbContacts.ValueMember = "ContactID";
            // Binding a data source selects the first item, so the selection is cleared here. Link
            // then writes nothing unless the user picks a contact.
            this.lbContacts.ClearSelected();
        }

        private void btnLink_Click(object sender, EventArgs e) {
            // The items are DataRowView because the list is bound to a DataTable. With nothing
            // selected the loop does nothing and only the close below runs.
            foreach (DataRowView row in this.lbContacts.SelectedItems) {
                int contactId = System.Convert.ToInt32(row["ContactID"]);
                if (this.display == "project") {
                    ContactData.ContactProjectInsert(contactId, GlobalSettings.projectId);
                }
                else {
                    ContactData.ContactOrgLink(contactId, this.orgId);
                }
            }
            if (this.display == "project") {
                // Only the project path refreshes another view before closing.
                NewOrganization.RefreshProjectContacts(this);
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.lblTitle = new Label();
            this.lbContacts = new ListBox();
            this.btnLink = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            // 
            // lbContacts
            // 
            this.lbContacts.Location = new Point(12, 34);
            this.lbContacts.Name = "lbContacts";
            this.lbContacts.SelectionMode = SelectionMode.MultiExtended;
            this.lbContacts.Size = new Size(420, 264);
            // 
            // btnLink
            // 
            this.btnLink.Location = new Point(262, 308);
            this.btnLink.Name = "btnLink";
            this.btnLink.Size = new Size(80, 25);
            this.btnLink.Text = "Link";
            this.btnLink.Click += new EventHandler(this.btnLink_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(352, 308);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // LinkContact
            // 
            this.ClientSize = new Size(446, 344);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lbContacts);
            this.Controls.Add(this.btnLink);
            this.Controls.Add(this.btnCancel);
            this.Name = "LinkContact";
            this.Text = "Link Contact";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
