/*
 * A modal form that creates a contact from five text boxes, with no organization or address, and
 * links it to the project set in ProjectId. On OK the new id is left in ContactId and the dialog
 * result is OK; Cancel closes the form without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Contact {
    /// <summary>
    /// Modal: creates a contact on the project ProjectId. On OK, ContactId holds the new
    /// contact's id.
    /// </summary>
    public class ContactCreateOrUpdate : Form {

        private Label lblProject;
        private TextBox txtFName;
        private TextBox txtLName;
        private TextBox txtJobTitle;
        private TextBox txtPhone;
        private TextBox txtEmail;
        private Button btnOK;
        private Button btnCancel;

        private int projectId = 0;
        private string projectName = String.Empty;
        private int contactId = 0;

        #region Public Properties
        public int ProjectId {
            get {
                return this.projectId;
            }
            set {
                this.projectId = value;
            }
        }
        public string ProjectName {
            get {
                return this.projectName;
            }
            set {
                this.projectName = value;
                // Writes the label as well, so setting ProjectName before showing the form puts
                // the name on screen.
                this.lblProject.Text = "Project: " + value;
            }
        }
        public int ContactId {
            get {
                return this.contactId;
            }
            set {
                this.contactId = value;
            }
        }
        #endregion

        public ContactCreateOrUpdate() {
            this.InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // The organization and address go in as DBNull, and the three values between phone and
            // email go in as empty strings.
            this.contactId = ContactData.ContactInsert(DBNull.Value, DBNull.Value, this.txtFName.Text, this.txtLName.Text, this.txtJobTitle.Text,
                this.txtPhone.Text, "", "", "", this.txtEmail.Text);
            // Uses the id just returned, so the contact must be inserted before it is linked.
            ContactData.ContactProjectInsert(this.contactId, this.projectId);
            // This makes the modal ShowDialog call return OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.lblProject = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new Point(12, 12);
            this.lblProject.Name = "lblProject";
            this.txtFName = this.AddField("First Name", 36, "txtFName");
            this.txtLName = this.AddField("Last Name", 62, "txtLName");
            this.txtJobTitle = this.AddField("Job Title", 88, "txtJobTitle");
            this.txtPhone = this.AddField("Phone", 114, "txtPhone");
            this.txtEmail = this.AddField("Email", 140, "txtEmail");
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(230, 174);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(320, 174);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.Text = "Cancel";
            // 
            // ContactCreateOrUpdate
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(414, 210);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "ContactCreateOrUpdate";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Create Contact";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Places a caption at x 12, 3 px lower than its box so the text lines up, and a box at x
        /// 110; both go into Controls but only the box is returned.
        /// </summary>
        private TextBox AddField(string caption, int top, string name) {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, top + 3);
            label.Text = caption;
            this.Controls.Add(label);
            TextBox box = new TextBox();
            box.Location = new Point(110, top);
            box.Name = name;
            box.Size = new Size(290, 20);
            this.Controls.Add(box);
            return box;
        }

        #endregion
    }
}
