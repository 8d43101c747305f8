/*
 * A modal login form whose OK handler passes the trimmed name and the untrimmed password to the
 * static LogIn, then either closes with OK or keeps the dialog open. LogIn fills the shared
 * GlobalSettings user fields, so Program.Main shows the main window only after it succeeds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA
{
	/// <summary>
	/// Login dialog: OK checks the user name and password and closes with DialogResult.OK only
	/// when they match a user; otherwise the user may try again or cancel.
	/// </summary>
	public class Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public Login()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// lblUserName
			//
			this.lblUserName.Location = new System.Drawing.Point(12, 15);
			this.lblUserName.Size = new System.Drawing.Size(80, 20);
			this.lblUserName.Text = "User name:";
			//
			// txtUserName
			//
			this.txtUserName.Location = new System.Drawing.Point(95, 12);
			this.txtUserName.Size = new System.Drawing.Size(170, 20);
			this.txtUserName.TabIndex = 0;
			//
			// lblPassword
			//
			this.lblPassword.Location = new System.Drawing.Point(12, 43);
			this.lblPassword.Size = new System.Drawing.Size(80, 20);
			this.lblPassword.Text = "Password:";
			//
			// txtPassword
			//
			this.txtPassword.Location = new System.Drawing.Point(95, 40);
			this.txtPassword.Size = new System.Drawing.Size(170, 20);
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.TabIndex = 1;
			//
			// btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(109, 75);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(190, 75);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			//
			// Login
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(280, 112);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblUserName, this.txtUserName, this.lblPassword, this.txtPassword, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RALTEZA Login";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Checks the name and password with UserData.GetUser. On a match it makes that user the
		/// session's user (UserId, UserName, userid) and sets the role flags; it returns false and
		/// changes nothing when they do not match.
		/// </summary>
		public static bool LogIn(string userName, string password)
		{
			DataSet ds = UserData.GetUser(userName, password);
			// Both checks are needed: a result with no tables would make Tables[0] throw, and an
			// empty table means no user matched.
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
			{
				return false;
			}
			DataRow dr = ds.Tables[0].Rows[0];
			// These casts throw if the column is NULL or of another type; when several rows match,
			// only the first is used.
			GlobalSettings.UserId = (int)dr["UserId"];
			GlobalSettings.UserName = (string)dr["UserName"];
			// ProjectData and ProjectObjectiveData read userid on every call.
			GlobalSettings.userid = GlobalSettings.UserName;
			GlobalSettings.SetSecurity();
			return true;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			bool loggedIn;
			try
			{
				// Only the name is trimmed; a password with leading or trailing spaces is sent
				// exactly as typed.
				loggedIn = LogIn(txtUserName.Text.Trim(), txtPassword.Text);
			}
			catch (SqlException ex)
			{
				// Returning here leaves the dialog open, so the user can try again once the
				// database can be reached.
				MessageBox.Show("The database could not be reached: " + ex.Message, "Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (loggedIn)
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				MessageBox.Show("The user name or password is wrong. Please try again, or click Cancel.", "Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPassword.SelectAll();
				txtPassword.Focus();
			}
		}
	}
}
