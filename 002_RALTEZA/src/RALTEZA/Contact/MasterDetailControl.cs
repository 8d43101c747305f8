/*
 * A docked label that shows one contact as five lines of text, reloaded from ContactData each time
 * ContactId is set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Contact {
    /// <summary>
    /// Shows the contact whose ContactId is set: name, job title, organization, phone and e-mail.
    /// </summary>
    public class MasterDetailControl : UserControl {

        private Label lblContact;
        private int contactId = 0;

        public MasterDetailControl() {
            this.lblContact = new Label();
            this.lblContact.Dock = DockStyle.Fill;
            this.lblContact.Name = "lblContact";
            this.Controls.Add(this.lblContact);
        }

        public int ContactId {
            get {
                return this.contactId;
            }
            set {
                this.contactId = value;
                // Cleared first so that an id with no matching row leaves the label empty instead
                // of still showing the previous contact.
                this.lblContact.Text = String.Empty;
                DataSet dsContact = ContactData.GetContact(value);
                if (dsContact.Tables[0].Rows.Count > 0) {
                    DataRow row = dsContact.Tables[0].Rows[0];
                    // Concatenation turns a DBNull field into an empty string, so a missing job
                    // title leaves a blank line instead of failing.
                    this.lblContact.Text = row["ContactFName"] + " " + row["ContactLName"] + "\n" + row["ContactJobTitle"] + "\n" + row["Organization"] +
                        "\n" + row["ContactPhone"] + "\n" + row["ContactEmail"];
                }
            }
        }
    }
}
