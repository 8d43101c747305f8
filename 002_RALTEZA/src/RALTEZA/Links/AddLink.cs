/*
 * Collects a path and a description for a new project link. Browse fills the path from a file or
 * folder picker, chosen by the folder flag. Save rejects a blank path, inserts the link for
 * projectId and closes with OK. Cancel closes through its button's DialogResult without writing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Links
{
	/// <summary>
	/// Adds a link to a file, or with folder set to a folder, with a description. Save stores it
	/// with ResourceData.LinkInsert and returns DialogResult.OK, so LinkList reloads.
	/// </summary>
	public class AddLink : System.Windows.Forms.Form
	{
		private int projectId;
		private bool folder;
		private Label lblFilePath;
		private TextBox txtFilePath;
		private Button btnBrowse;
		private Label lblDescription;
		private TextBox txtDescription;
		private Button btnSave;
		private Button btnCancel;

		public AddLink(int projectId) : this(projectId, false)
		{
		}

		public AddLink(int projectId, bool folder)
		{
			InitializeComponent();

			this.projectId = projectId;
			this.folder = folder;
			// The folder flag changes only the title, label, picker and message; the insert call
			// is the same either way.
			if (folder)
			{
				this.Text = "Add Folder Link";
				this.lblFilePath.Text = "Folder:";
			}
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			if (folder)
			{
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					txtFilePath.Text = dlg.SelectedPath;
				}
			}
			else
			{
				OpenFileDialog dlg = new OpenFileDialog();
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					txtFilePath.Text = dlg.FileName;
				}
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// A path of only spaces counts as empty. The stored path is trimmed, but the
			// description is stored as typed.
			if (txtFilePath.Text.Trim() == string.Empty)
			{
				MessageBox.Show(this, "Please select a " + (folder ? "folder" : "file") + " to link to.", "Add Link", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			ResourceData.LinkInsert(this.projectId, txtFilePath.Text.Trim(), txtDescription.Text);
			// Setting DialogResult closes the modal form; if LinkInsert throws, this line is not
			// reached and the dialog stays open.
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblFilePath = new System.Windows.Forms.Label();
			this.txtFilePath = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFilePath
			// 
			this.lblFilePath.Location = new System.Drawing.Point(12, 15);
			this.lblFilePath.Name = "lblFilePath";
			this.lblFilePath.Size = new System.Drawing.Size(80, 20);
			this.lblFilePath.Text = "File:";
			// 
			// txtFilePath
			// 
			this.txtFilePath.Location = new System.Drawing.Point(95, 12);
			this.txtFilePath.Name = "txtFilePath";
			this.txtFilePath.Size = new System.Drawing.Size(330, 20);
			this.txtFilePath.TabIndex = 0;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(431, 10);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(12, 45);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(80, 20);
			this.lblDescription.Text = "Description:";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(95, 42);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(411, 80);
			this.txtDescription.TabIndex = 2;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(350, 132);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(431, 132);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// AddLink
			// 
			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(520, 167);
			this.Controls.Add(this.lblFilePath);
			this.Controls.Add(this.txtFilePath);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddLink";
			this.ShowInTaskbar = false;
			this.Text = "Add Link";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
