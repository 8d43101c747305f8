/*
 * Edits only the description of an existing link, with the path shown read-only. Save writes the
 * description for linkId and closes with OK, while Cancel closes without writing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Links
{
	/// <summary>
	/// Shows a link's path and lets the user change its description. Save stores it with
	/// ResourceData.LinkUpdate and returns DialogResult.OK, so LinkList reloads.
	/// </summary>
	public class EditLinkDescription : System.Windows.Forms.Form
	{
		private int linkId;
		private Label lblFilePath;
		private TextBox txtFilePath;
		private Label lblDescription;
		private TextBox txtDescription;
		private Button btnSave;
		private Button btnCancel;

		public EditLinkDescription(int linkId, string filePath, string description)
		{
			InitializeComponent();

			this.linkId = linkId;
			this.txtFilePath.Text = filePath;
			this.txtDescription.Text = description;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// The description is stored as typed, with no trimming and no check for empty text.
			ResourceData.LinkUpdate(this.linkId, txtDescription.Text);
			this.DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblFilePath = new System.Windows.Forms.Label();
			this.txtFilePath = new System.Windows.Forms.TextBox();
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
			this.lblFilePath.Text = "Link:";
			// 
			// txtFilePath
			// 
			this.txtFilePath.Location = new System.Drawing.Point(95, 12);
			this.txtFilePath.Name = "txtFilePath";
			this.txtFilePath.ReadOnly = true;
			this.txtFilePath.Size = new System.Drawing.Size(411, 20);
			this.txtFilePath.TabStop = false;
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
			this.txtDescription.TabIndex = 0;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(350, 132);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(431, 132);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// EditLinkDescription
			// 
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(520, 167);
			this.Controls.Add(this.lblFilePath);
			this.Controls.Add(this.txtFilePath);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditLinkDescription";
			this.ShowInTaskbar = false;
			this.Text = "Edit Link Description";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
