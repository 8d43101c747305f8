/*
 * Shows the organizations returned by OrganizationData.GetOrganizations in a grid, plus two detail
 * grids with the contacts and addresses of the active organization, and edits, deletes and links
 * these records through the data classes and direct SQL. Activating an organization row calls
 * LoadContacts and LoadOrgAddress, which re-query both detail grids for the key in the
 * organization grid's hidden column 3. Reloads therefore run in a fixed order: LoadGrid first,
 * then the two detail loaders, because they read uwgOrg.ActiveRow. The formActDisplay field
 * chooses between the "admin" list and the "project" linking mode. In project mode the link
 * handlers attach the selected organizations and addresses to GlobalSettings.projectId, reopen
 * that project in the parent window and close this form. The OrgId field is shared between the
 * constructor, LoadGrid and btnEditOrgAddress_Click to pick which organization row a reload
 * selects.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using RALTEZA.Data;
using RALTEZA.Contact;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace RALTEZA.Project 
{
	/// <summary>
	/// Nearly every handler reaches other forms through MdiParent cast to Form1, so this form is
	/// meant to be shown as an MDI child. miAddNew_Click is the one handler that casts MdiParent to
	/// ProjectForm instead.
	/// </summary>
	public class Organizations : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnEditContact;
		private System.Windows.Forms.Button btnLinkContact;
		private System.Windows.Forms.Button btnEditOrg;
		private System.Windows.Forms.Button btnLinkOrg;
		private DataSet dsOrgs;
		private DataSet dsOrgTypes;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgOrg;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgContacts;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// form_Exit asks the user to confirm discarding changes only while this is true.
		/// </summary>
		private bool blnGridDirty = false;  
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgOrgAddress;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnContactRemove;
		private System.Windows.Forms.Button btnAddressRemove;
		private System.Windows.Forms.Button btnAddAddress;
		private System.Windows.Forms.Button btnEditAddress;
		/// <summary>
		/// Set by uwgOrgAddress_AfterCellUpdate when an address cell is edited, and cleared by
		/// saveOrgAddressGrid after the changed rows are written.
		/// </summary>
		private bool blnDataDirty;
		private System.Windows.Forms.Button btnLink;
		private bool autoLaunchAdd = false; //This is a flag to determine whether to open the Add New organization form automatically or not.
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnEditOrgAddress;
		/// <summary>
		/// Address key of the last address opened with btnEditOrgAddress_Click.
		/// </summary>
		private int OrgAddressId;
		/// <summary>
		/// When nonzero, LoadGrid selects and activates the row whose key matches this value
		/// instead of selecting the first row. The project constructor sets it, and so does
		/// btnEditOrgAddress_Click.
		/// </summary>
		private int OrgId;
		private System.Windows.Forms.Button btnLinkOrgAddressToProject;
		private System.Windows.Forms.TextBox txtTopOrganizationAddressNotes;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ContextMenu contextMenu1;
		/// <summary>
		/// Either "admin" or "project". btnLink_Click and btnLinkOrg_Click compare against
		/// "project" to decide how they behave.
		/// </summary>
		private string formActDisplay = "admin";

		public Organizations() 
		{
			FormInits( );
		}
		public Organizations( bool launchAdd )
		{
			FormInits( );

			if( launchAdd )
			{
				autoLaunchAdd = true;			
			}
		}
		/// <summary>
		/// Any formDisplay other than "project" gives the admin form. OrgId is stored only in
		/// project mode and only when a project is current.
		/// </summary>
		public Organizations(string formDisplay, int? OrgId)
		{
			// FormInits already runs LoadGrid before this.OrgId is assigned below, so the first
			// load selects row 0. The matching organization is selected on a later reload, such as
			// the one in Organizations_Activated.
			FormInits();
			if (formDisplay == "project")
			{
				formActDisplay = formDisplay;
				this.Text = "Link Organization to Project";
				if (GlobalSettings.projectId != 0)
				{
					DataSet dsprojectnum = ContractData.GetProjectNumber(GlobalSettings.projectId);
					// Assumes the project-number query returns at least one row; Rows[0] throws
					// when the table is empty.
					DataRow rowprojectnum = dsprojectnum.Tables[0].Rows[0];
					label10.Text = "Link Organization to Project" + " " + "(" + rowprojectnum["ProjectName"].ToString() + ")";
					if (OrgId.HasValue)
					{
						this.OrgId = OrgId.Value;
					}
				}
			}
			else
			{
				formActDisplay = "admin";
			}
		}

		#region Inits

		/// <summary>
		/// Shared by every constructor. The designer controls must exist before the grids are
		/// bound, and LoadGrid must bind the organization grid before LoadContacts reads its active
		/// row.
		/// </summary>
		private void FormInits()
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set Update Mode for Grid
			uwgOrg.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
			uwgContacts.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;

			//DataBinds
			LoadGrid();
			LoadContacts();
		}

		# endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Refresh the form
		/// <summary>
		/// Re-queries all organizations and rebinds the grid, replacing any sort, selection or
		/// activation from before.
		/// </summary>
		private void LoadGrid()
		{
			dsOrgs = OrganizationData.GetOrganizations();
			
			//Bind Data to the Grid
			uwgOrg.DataSource = dsOrgs.Tables[0];
			uwgOrg.DataBind();

			//set focus to the desirable row
			if (uwgOrg.Rows.Count > 0)
			{
				// Every row whose column 3 equals OrgId is both selected and activated. For
				// example, with OrgId 42, only the row holding 42 is chosen. When no row matches,
				// nothing is selected by this code.
				if (OrgId != 0) //moved form project orgs grid; search for match
				{
					for (int i = 0; i < uwgOrg.Rows.Count; i++)
					{
						if (Convert.ToInt32(uwgOrg.Rows[i].Cells[3].Value) == OrgId)
						{
							uwgOrg.Rows[i].Selected = true;
							uwgOrg.Rows[i].Activated = true;
						}
					}
				}
				else
				{
					// Only selects the first row; activation of that row is left to the grid.
					uwgOrg.Rows[0].Selected = true;
				}
			}

			

			//Manage visibility of buttons
			if (uwgOrg.Rows.Count > 0)
			{
				// The organization-level buttons are enabled only when the grid has at least one
				// row.
				btnEditOrg.Enabled = true;
				btnRemove.Enabled = true;
				btnLinkContact.Enabled = true;
				btnAdd.Enabled = true;
				btnAddAddress.Enabled = true;
			}
			else
			{
				btnEditOrg.Enabled = false;
				btnRemove.Enabled = false;
				btnLinkContact.Enabled = false;
				btnAdd.Enabled = false;
				btnAddAddress.Enabled = false;
			}
		}

		/// <summary>
		/// Reloads the contact grid for the active organization using an inline SQL query.
		/// </summary>
		public void LoadContacts()
		{
			DbConnection db = DbConnection.GetDbConnection();
			string SqlConnectString = db.DbConnectionString;
			int i = 0;
			
			// With no organizations, i stays 0, so the query filters on OrgID = 0. When the active
			// row's key is DBNull, i also keeps 0, and btnEditContact keeps its previous state
			// until the row count check below.
			if (uwgOrg.Rows.Count < 1)
			{
				i = 0;
				btnEditContact.Enabled = false;
			}
			else if (uwgOrg.ActiveRow.Cells[3].Value != DBNull.Value)
			{
				i = Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value);
				btnEditContact.Enabled = true;
			}
			
			// The column order here fixes the indices used elsewhere: column 0 is the button text,
			// 1 is the "Last,  First" name, 8 is ContactID (read by uwgContacts_ClickCellButton)
			// and 9 is the joined address. The LEFT OUTER JOIN keeps contacts that have no
			// matching address row.
			DataSet dsGrid = SqlHelper.ExecuteDataset(SqlConnectString, CommandType.Text, "Select 'Remove Contact' as Button, ContactLName + ',  ' + ContactFName as FullName, ContactJobTitle, ContactPhone, ContactExtension, ContactCellPhone, ContactFax, ContactEmail, ContactID, oa.Address + ' ' + oa.City + ' ' + oa.State + ' ' + oa.Zip from Contact LEFT OUTER JOIN OrgAddress oa ON Contact.OrgAddressID = oa.OrgAddressID Where Contact.OrgID = " + i + " order by ContactLName, ContactFName");

			uwgContacts.DataSource = dsGrid;
			uwgContacts.DataBind();

			// Overrides the earlier btnEditContact setting: the contact buttons are enabled only
			// when at least one contact came back, and then the first contact is selected.
			if (uwgContacts.Rows.Count < 1)
			{
				btnEditContact.Enabled = false;
				btnContactRemove.Enabled = false;
			}
			else
			{
				uwgContacts.Rows[0].Selected = true;
				btnEditContact.Enabled = true;
				btnContactRemove.Enabled = true;
			}
		}

		/// <summary>
		/// Reloads the address grid for the active organization. The same key rules apply as in
		/// LoadContacts: the query filters on 0 when there is no organization or the key is DBNull.
		/// </summary>
		public void LoadOrgAddress()
		{
			DbConnection db = DbConnection.GetDbConnection();
			string SqlConnectString = db.DbConnectionString;
			int i = 0;
			//Bind Organization Address Grid
			if (uwgOrg.Rows.Count < 1)
			{
				i = 0;
			}
			else if (uwgOrg.ActiveRow.Cells[3].Value != DBNull.Value)
			{
				i = Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value);
			}
			
			// Column positions: 1–7 are the editable address fields saved by saveOrgAddressGrid, 8
			// is OrgNotes, 9 is OrgAddressID and 10 is DirtyFlag. Each reload resets DirtyFlag to
			// 0 on every row, so grid edits that were not yet saved are replaced by database
			// values.
			DataSet dsGrid = SqlHelper.ExecuteDataset(SqlConnectString, CommandType.Text, "Select 'Remove Org Address' as Button, DepartmentOffice, Address, City, State, Zip, GeneralPhone, GeneralFax, OrgNotes, OrgAddressID, 0 AS DirtyFlag from OrgAddress Where OrgID = " + i );

			uwgOrgAddress.DataSource = dsGrid;
			uwgOrgAddress.DataBind();
			
			if (uwgOrgAddress.Rows.Count < 1)
			{
				btnAddressRemove.Enabled = false;
				btnEditOrgAddress.Enabled = false;
				txtTopOrganizationAddressNotes.Text = "";
			}
			else
			{	
				uwgOrgAddress.Rows[0].Selected = true;
				btnAddressRemove.Enabled = true;
				btnEditOrgAddress.Enabled = true;
				// The notes box shows the first address's notes; with no address it is empty.
				txtTopOrganizationAddressNotes.Text = uwgOrgAddress.Rows[0].Cells["OrgNotes"].Value.ToString(); 
			}
		}
		/// <summary>
		/// Wired to the Closing event. Answering No sets e.Cancel and keeps the form open;
		/// answering Yes lets the close go ahead.
		/// </summary>
		private void form_Exit(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if( blnGridDirty )
			{
				DialogResult dialog = MessageBox.Show("Changes have been made on the Organizations screen.  Do you want to discard these changes?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialog == DialogResult.No)
					e.Cancel = true;
			}
		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label3 = new System.Windows.Forms.Label();
            this.btnEditContact = new System.Windows.Forms.Button();
            this.btnLinkContact = new System.Windows.Forms.Button();
            this.btnEditOrg = new System.Windows.Forms.Button();
            this.btnLinkOrg = new System.Windows.Forms.Button();
            this.uwgOrg = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.uwgContacts = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.uwgOrgAddress = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnContactRemove = new System.Windows.Forms.Button();
            this.btnAddressRemove = new System.Windows.Forms.Button();
            this.btnAddAddress = new System.Windows.Forms.Button();
            this.btnEditAddress = new System.Windows.Forms.Button();
            this.btnLink = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnEditOrgAddress = new System.Windows.Forms.Button();
            this.btnLinkOrgAddressToProject = new System.Windows.Forms.Button();
            this.txtTopOrganizationAddressNotes = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.uwgOrg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgContacts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgOrgAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 387);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(377, 13);
            this.label3.TabIndex = 80;
            this.label3.Text = "Before clicking the buttons below, first select an organization in the grid above" +
                ".";
            // 
            // btnEditContact
            // 
            this.btnEditContact.Location = new System.Drawing.Point(355, 598);
            this.btnEditContact.Name = "btnEditContact";
            this.btnEditContact.Size = new System.Drawing.Size(102, 25);
            this.btnEditContact.TabIndex = 10;
            this.btnEditContact.Text = "Edit Contact";
            this.btnEditContact.UseVisualStyleBackColor = true;
            this.btnEditContact.Click += new System.EventHandler(this.btnEditContact_Click);
            // 
            // btnLinkContact
            // 
            this.btnLinkContact.Location = new System.Drawing.Point(15, 598);
            this.btnLinkContact.Name = "btnLinkContact";
            this.btnLinkContact.Size = new System.Drawing.Size(205, 25);
            this.btnLinkContact.TabIndex = 8;
            this.btnLinkContact.Text = "Link Contact to Organization";
            this.btnLinkContact.UseVisualStyleBackColor = true;
            this.btnLinkContact.Click += new System.EventHandler(this.btnLinkContact_Click);
            // 
            // btnEditOrg
            // 
            this.btnEditOrg.Location = new System.Drawing.Point(409, 403);
            this.btnEditOrg.Name = "btnEditOrg";
            this.btnEditOrg.Size = new System.Drawing.Size(135, 24);
            this.btnEditOrg.TabIndex = 5;
            this.btnEditOrg.Text = "Edit Organization";
            this.btnEditOrg.UseVisualStyleBackColor = true;
            this.btnEditOrg.Click += new System.EventHandler(this.btnEditOrg_Click);
            // 
            // btnLinkOrg
            // 
            this.btnLinkOrg.Location = new System.Drawing.Point(242, 403);
            this.btnLinkOrg.Name = "btnLinkOrg";
            this.btnLinkOrg.Size = new System.Drawing.Size(162, 24);
            this.btnLinkOrg.TabIndex = 4;
            this.btnLinkOrg.Text = "Add New Organization";
            this.btnLinkOrg.UseVisualStyleBackColor = true;
            this.btnLinkOrg.Click += new System.EventHandler(this.btnLinkOrg_Click);
            // 
            // uwgOrg
            // 
            this.uwgOrg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgOrg.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgOrg.Location = new System.Drawing.Point(12, 67);
            this.uwgOrg.Name = "uwgOrg";
            this.uwgOrg.Size = new System.Drawing.Size(698, 319);
            this.uwgOrg.TabIndex = 2;
            this.uwgOrg.Text = "Organizations";
            this.uwgOrg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uwgOrg_MouseDown);
            this.uwgOrg.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgOrg_ClickCellButton);
            this.uwgOrg.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgOrg_InitializeLayout);
            this.uwgOrg.AfterRowActivate += new System.EventHandler(this.uwgOrg_AfterRowActivate);
            // 
            // uwgContacts
            // 
            this.uwgContacts.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgContacts.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgContacts.Location = new System.Drawing.Point(12, 438);
            this.uwgContacts.Name = "uwgContacts";
            this.uwgContacts.Size = new System.Drawing.Size(940, 141);
            this.uwgContacts.TabIndex = 7;
            this.uwgContacts.Text = "Contacts";
            this.uwgContacts.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgContacts_ClickCellButton);
            this.uwgContacts.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgContacts_InitializeLayout);
            // 
            // uwgOrgAddress
            // 
            this.uwgOrgAddress.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgOrgAddress.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgOrgAddress.Location = new System.Drawing.Point(13, 632);
            this.uwgOrgAddress.Name = "uwgOrgAddress";
            this.uwgOrgAddress.Size = new System.Drawing.Size(892, 127);
            this.uwgOrgAddress.TabIndex = 12;
            this.uwgOrgAddress.Text = "Organization Address";
            this.uwgOrgAddress.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgOrgAddress_AfterCellUpdate);
            this.uwgOrgAddress.Leave += new System.EventHandler(this.uwgOrgAddress_Leave);
            this.uwgOrgAddress.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgOrgAddress_ClickCellButton);
            this.uwgOrgAddress.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgOrgAddress_InitializeLayout);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(307, 33);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(97, 23);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(548, 403);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(162, 24);
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Text = "Delete Organization";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 582);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(350, 13);
            this.label1.TabIndex = 81;
            this.label1.Text = "Before clicking the buttons below, first select a contact in the grid above.";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(226, 598);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(123, 25);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "Add New Contact";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnContactRemove
            // 
            this.btnContactRemove.Location = new System.Drawing.Point(461, 598);
            this.btnContactRemove.Name = "btnContactRemove";
            this.btnContactRemove.Size = new System.Drawing.Size(182, 25);
            this.btnContactRemove.TabIndex = 11;
            this.btnContactRemove.Text = "Unlink Contact from Org";
            this.btnContactRemove.UseVisualStyleBackColor = true;
            this.btnContactRemove.Click += new System.EventHandler(this.btnContactRemove_Click);
            // 
            // btnAddressRemove
            // 
            this.btnAddressRemove.Location = new System.Drawing.Point(425, 781);
            this.btnAddressRemove.Name = "btnAddressRemove";
            this.btnAddressRemove.Size = new System.Drawing.Size(181, 23);
            this.btnAddressRemove.TabIndex = 14;
            this.btnAddressRemove.Text = "Remove Org Address";
            this.btnAddressRemove.UseVisualStyleBackColor = true;
            this.btnAddressRemove.Click += new System.EventHandler(this.btnAddressRemove_Click);
            // 
            // btnAddAddress
            // 
            this.btnAddAddress.Location = new System.Drawing.Point(235, 781);
            this.btnAddAddress.Name = "btnAddAddress";
            this.btnAddAddress.Size = new System.Drawing.Size(181, 23);
            this.btnAddAddress.TabIndex = 13;
            this.btnAddAddress.Text = "Add New Org Address";
            this.btnAddAddress.UseVisualStyleBackColor = true;
            this.btnAddAddress.Click += new System.EventHandler(this.btnAddAddress_Click);
            // 
            // btnEditAddress
            // 
            this.btnEditAddress.Location = new System.Drawing.Point(774, 781);
            this.btnEditAddress.Name = "btnEditAddress";
            this.btnEditAddress.Size = new System.Drawing.Size(146, 23);
            this.btnEditAddress.TabIndex = 15;
            this.btnEditAddress.Text = "Save Org Address";
            this.btnEditAddress.UseVisualStyleBackColor = true;
            this.btnEditAddress.Visible = false;
            this.btnEditAddress.Click += new System.EventHandler(this.btnEditAddress_Click);
            // 
            // btnLink
            // 
            this.btnLink.Location = new System.Drawing.Point(8, 403);
            this.btnLink.Name = "btnLink";
            this.btnLink.Size = new System.Drawing.Size(229, 24);
            this.btnLink.TabIndex = 3;
            this.btnLink.Text = "Link Organization to Project";
            this.btnLink.UseVisualStyleBackColor = true;
            this.btnLink.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label10.Location = new System.Drawing.Point(10, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(387, 24);
            this.label10.TabIndex = 134;
            this.label10.Text = "Master Organization List   (Administrator)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 763);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(417, 13);
            this.label2.TabIndex = 135;
            this.label2.Text = "Before clicking the buttons below, first select an organization address in the g" +
                "rid above.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(278, 13);
            this.label4.TabIndex = 136;
            this.label4.Text = "To reload the page, click the REFRESH button:";
            // 
            // btnEditOrgAddress
            // 
            this.btnEditOrgAddress.Location = new System.Drawing.Point(618, 781);
            this.btnEditOrgAddress.Name = "btnEditOrgAddress";
            this.btnEditOrgAddress.Size = new System.Drawing.Size(144, 23);
            this.btnEditOrgAddress.TabIndex = 137;
            this.btnEditOrgAddress.Text = "Edit Org Address";
            this.btnEditOrgAddress.UseVisualStyleBackColor = true;
            this.btnEditOrgAddress.Click += new System.EventHandler(this.btnEditOrgAddress_Click);
            // 
            // btnLinkOrgAddressToProject
            // 
            this.btnLinkOrgAddressToProject.Location = new System.Drawing.Point(18, 780);
            this.btnLinkOrgAddressToProject.Name = "btnLinkOrgAddressToProject";
            this.btnLinkOrgAddressToProject.Size = new System.Drawing.Size(202, 24);
            this.btnLinkOrgAddressToProject.TabIndex = 138;
            this.btnLinkOrgAddressToProject.Text = "Link Org Address to Project";
            this.btnLinkOrgAddressToProject.UseVisualStyleBackColor = true;
            this.btnLinkOrgAddressToProject.Click += new System.EventHandler(this.btnLinkOrgAddressToProject_Click);
            // 
            // txtTopOrganizationAddressNotes
            // 
            this.txtTopOrganizationAddressNotes.BackColor = System.Drawing.Color.White;
            this.txtTopOrganizationAddressNotes.Location = new System.Drawing.Point(717, 101);
            this.txtTopOrganizationAddressNotes.Multiline = true;
            this.txtTopOrganizationAddressNotes.Name = "txtTopOrganizationAddressNotes";
            this.txtTopOrganizationAddressNotes.ReadOnly = true;
            this.txtTopOrganizationAddressNotes.Size = new System.Drawing.Size(235, 326);
            this.txtTopOrganizationAddressNotes.TabIndex = 139;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(717, 82);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(160, 13);
            this.label5.TabIndex = 140;
            this.label5.Text = "Top Organization Address Notes";
            // 
            // Organizations
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1240, 835);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtTopOrganizationAddressNotes);
            this.Controls.Add(this.btnLinkOrgAddressToProject);
            this.Controls.Add(this.btnEditOrgAddress);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnLink);
            this.Controls.Add(this.btnEditAddress);
            this.Controls.Add(this.btnAddAddress);
            this.Controls.Add(this.btnAddressRemove);
            this.Controls.Add(this.btnContactRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnLinkContact);
            this.Controls.Add(this.btnEditContact);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.uwgOrgAddress);
            this.Controls.Add(this.uwgOrg);
            this.Controls.Add(this.btnEditOrg);
            this.Controls.Add(this.btnLinkOrg);
            this.Controls.Add(this.uwgContacts);
            this.Name = "Organizations";
            this.Text = "Master Organization List";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.form_Exit);
            this.Activated += new System.EventHandler(this.Organizations_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Organizations_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Organizations_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.uwgOrg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgContacts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgOrgAddress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region grid activities
		/// <summary>
		/// The column indices assume the column order of the GetOrganizations result. Column 3 is
		/// hidden because handlers read it as the organization key.
		/// </summary>
		private void uwgOrg_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			// Column 0 is styled as a button column, but it is hidden, so its button is not shown.
			e.Layout.Bands[0].Columns[0].Width = 80;
			e.Layout.Bands[0].Columns[0].Hidden = true;
			e.Layout.Bands[0].Columns[0].Header.Caption = "Remove Organization";
			e.Layout.Bands[0].Columns[0].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
			e.Layout.Bands[0].Columns[0].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
			
			e.Layout.Bands[0].Columns[1].Width = 200;
			e.Layout.Bands[0].Columns[1].Header.Caption = "Organization";
			e.Layout.Bands[0].Columns[1].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			
			e.Layout.Bands[0].Columns[2].Width = 150;
			e.Layout.Bands[0].Columns[2].Header.Caption = "Organization Type";
			e.Layout.Bands[0].Columns[2].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;	
			
			// Hidden key column that LoadGrid, LoadContacts and most handlers read by position.
			e.Layout.Bands[0].Columns[3].Hidden = true;

			e.Layout.Bands[0].Columns[4].Width = 80;
			e.Layout.Bands[0].Columns[4].Header.Caption = "TaxID Number";
			e.Layout.Bands[0].Columns[4].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
						
			e.Layout.Bands[0].Columns[5].Width = 60;
			e.Layout.Bands[0].Columns[5].Header.Caption = "SBE";
			e.Layout.Bands[0].Columns[5].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			e.Layout.Bands[0].Columns[5].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
		
			e.Layout.Bands[0].Columns[6].Width = 60;
			e.Layout.Bands[0].Columns[6].Header.Caption = "DVBE";
			e.Layout.Bands[0].Columns[6].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			e.Layout.Bands[0].Columns[6].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;

			//Filter Controls
			e.Layout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			// The grid gets a filter row whose default operator is Contains, and clicking headers
			// sorts by several columns at once.
			e.Layout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
			e.Layout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
			e.Layout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
			e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
		}

		/// <summary>
		/// The indices follow the select list in LoadContacts. Column 8 is the hidden ContactID.
		/// </summary>
		private void uwgContacts_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns[0].Header.Caption = "Remove Contact";
			e.Layout.Bands[0].Columns[0].Hidden = true;
			e.Layout.Bands[0].Columns[0].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
			e.Layout.Bands[0].Columns[0].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

			e.Layout.Bands[0].Columns[1].Width = 110;
			e.Layout.Bands[0].Columns[1].Header.Caption = "Full Name";
			e.Layout.Bands[0].Columns[1].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[2].Width = 140;
			e.Layout.Bands[0].Columns[2].Header.Caption = "Job Title";
			e.Layout.Bands[0].Columns[2].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[3].Width = 100;
			e.Layout.Bands[0].Columns[3].Header.Caption = "Contact Phone";
			e.Layout.Bands[0].Columns[3].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[4].Width = 60;
			e.Layout.Bands[0].Columns[4].Header.Caption = "Extension";
			e.Layout.Bands[0].Columns[4].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[5].Width = 100;
			e.Layout.Bands[0].Columns[5].Header.Caption = "Cell Phone";
			e.Layout.Bands[0].Columns[5].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[6].Width = 100;
			e.Layout.Bands[0].Columns[6].Header.Caption = "Contact Fax";
			e.Layout.Bands[0].Columns[6].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[7].Width = 140;
			e.Layout.Bands[0].Columns[7].Header.Caption = "Contact Email";
			e.Layout.Bands[0].Columns[7].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			
			// ContactID stays hidden but is still read by position in uwgContacts_ClickCellButton
			// and by name in the button handlers.
			e.Layout.Bands[0].Columns[8].Hidden = true;

			e.Layout.Bands[0].Columns[9].Width = 150;
			e.Layout.Bands[0].Columns[9].Header.Caption = "Address";
			e.Layout.Bands[0].Columns[9].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			//Filter Controls
			e.Layout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			e.Layout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
			e.Layout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
			e.Layout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
			e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
		}

		/// <summary>
		/// Fires each time a different organization row becomes active, and refreshes both detail
		/// grids for that row.
		/// </summary>
		private void uwgOrg_AfterRowActivate(object sender, System.EventArgs e)
		{
			// A row with a DBNull key leaves the contact and address grids showing the previous
			// organization's data.
			if(uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value)
			{
				return;
			}
			LoadContacts();
			LoadOrgAddress();
			DataSet dsOrgEdit = ContactData.GetOrganizationData(Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value));

			if (dsOrgEdit.Tables[0].Rows.Count > 0)
			{
				DataRow row = dsOrgEdit.Tables[0].Rows[0];
			}

		}

		/// <summary>
		/// Opens the organization form in insert mode with key 0. Project mode only adds a reminder
		/// first; the new form is still opened in "admin" mode.
		/// </summary>
		private void btnLinkOrg_Click(object sender, System.EventArgs e)
		{
			int intUpdateKeys = 0;
			
			if (formActDisplay == "project")	
			{
				MessageBox.Show("Confirm that organization is not already on master list.", "New Organization Warning",MessageBoxButtons.OK);	
			}
			NewOrganization linkOrgs = new NewOrganization(intUpdateKeys, "insert", "admin");
			Form1 mymdi = (Form1)MdiParent;
			mymdi.OpenForm(linkOrgs, "Link Organization");
		}
		/// <summary>
		/// Project-mode link. For each selected or activated organization it adds a project role if
		/// the organization has none, then links each selected address row. Afterwards it reopens
		/// the project and closes this form.
		/// </summary>
		private void LinkOrgToProject()
		{
			string strProjectRoles = "";

			//for multiple organizations
			for (int i = 0; i < uwgOrg.Rows.Count; i++)
			{
				// Both selected and activated rows count, so the active row is linked even when it
				// is not highlighted.
				if (uwgOrg.Rows[i].Selected || uwgOrg.Rows[i].Activated)
				{
					// The direct cast needs the cell to hold a boxed Int32; any other type,
					// including DBNull, throws InvalidCastException.
					int orgId = (int)uwgOrg.Rows[i].Cells[3].Value;;
					//is Organization on project?
					if (!ProjectData.OrgHasProjectRole(orgId, GlobalSettings.projectId))
					{
						//get project role(s)
						strProjectRoles = ProjectRoles(uwgOrg.Rows[i].Cells[1].Text);

						// An empty string means the role dialog was cancelled or nothing was
						// chosen. Returning here keeps whatever links were made for earlier rows,
						// and the form stays open.
						if (strProjectRoles == String.Empty)
						{
							//no role selected
							return;
						}
						ProjectData.OrgProjectRoleInsert(orgId, GlobalSettings.projectId, strProjectRoles);

						
					}
					//for multiple selected addresses
					for (int j = 0; j < uwgOrgAddress.Rows.Count; j++)
					{
						// The address grid holds the addresses of the active organization only.
						// When several organizations are processed, each one is paired with the
						// same selected address rows.
						if (uwgOrgAddress.Rows[j].Selected)
						{
							string stmAddresses = "select * from Org_Project_Address" + " where (ProjectId = " + GlobalSettings.projectId + " and OrgId = " + Convert.ToInt32(uwgOrg.Rows[i].Cells[3].Value) + " and OrgAddressId = " + Convert.ToInt32(uwgOrgAddress.Rows[j].Cells["OrgAddressID"].Value) + ")";
							DataSet dsOrgAddresses = SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, CommandType.Text, stmAddresses);
							// Inserts the project/organization/address triple only when it is not
							// already present, so repeating the link adds no duplicate rows.
							if (dsOrgAddresses.Tables[0].Rows.Count == 0)
							{
								//if organization is one of the branches, it's already hooked to the project; just need the address
								SqlHelper.ExecuteNonQuery(GlobalSettings.ConnectionString, CommandType.Text, "INSERT INTO Org_Project_Address(ProjectId,OrgId,OrgAddressId) values(" + GlobalSettings.projectId + "," + Convert.ToInt32(uwgOrg.Rows[i].Cells[3].Value) + "," + Convert.ToInt32(uwgOrgAddress.Rows[j].Cells["OrgAddressID"].Value) + ")");
							}
							
						}
					}

				}

			}
			// Runs only when the loop finishes without the empty-role return.
			OpenContact(GlobalSettings.projectId);
			this.Close();
		}
		/// <summary>
		/// Opens the current project (GlobalSettings.projectId) in the parent window, refreshes its
		/// contact list and switches it to tab index 1. The projectId argument is not what is
		/// opened.
		/// </summary>
		public void OpenContact(int projectId)
		{
			Form1 mymdi = (Form1)MdiParent;
			mymdi.OpenProject(GlobalSettings.projectId, ProjectData.GetProjectName(GlobalSettings.projectId));
			ProjectForm childform = null;
			mymdi.GetCurrentProject(out childform);
			childform.RefreshContacts();
			childform.SetTabIndex(1);

		}
		/// <summary>
		/// Shows the project roles in a GridSelect dialog with column 0 hidden. When the dialog
		/// returns OK, the result is built from the keys in column 0; any other result returns an
		/// empty string.
		/// </summary>
		private string ProjectRoles(string orgname)
		{
			string strProjectRoles = "";
			GridSelect listform = new GridSelect();
			DialogResult result;

			listform.lblTitle.Text = "Select One or More Project Roles";
			listform.Text = "Linking Organization:" + "  " + orgname;
			listform.DataSet(ProjectData.GetProjectRoles());
			listform.ColumnHide(0);
			listform.ColumnWidth(1, 300);
			listform.ColumnName(1, "Project Role");
			result = listform.ShowDialog();

			if (result == DialogResult.OK)
			{
				strProjectRoles = listform.SelectedKeys(0, false);

			}
			return strProjectRoles;
		}
		/// <summary>
		/// Opens LinkContact for the active organization. A DBNull key means there is nothing to
		/// link to.
		/// </summary>
		private void btnLinkContact_Click(object sender, System.EventArgs e)
		{
			//ensure there's at least one org in grid
			if (uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value)
			{
				return;
			}
			LinkContact linkContact = new LinkContact(Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value), "admin");
			Form1 mymdi = (Form1)MdiParent;
			mymdi.OpenForm(linkContact, "Link Contact");  
		}

		/// <summary>
		/// Reads the contact key by column name. A contact is edited only after the user accepts
		/// the shared-record warning.
		/// </summary>
		private void btnEditContact_Click(object sender, System.EventArgs e)
		{
			//ensure there's at least one contact in grid
			if (uwgContacts.ActiveRow.Cells["ContactId"].Value == DBNull.Value)
			{
				return;
			}
			DialogResult result = MessageBox.Show("BE CAREFUL about making changes! Any changes to this contact will affect all other project linked to it.", "Edit Contact Warning",MessageBoxButtons.OKCancel);
			if (result==DialogResult.OK) 
			{
				// The third argument 0 is the value CreateContact receives for update mode here.
				// btnAdd_Click passes the organization key in that position instead.
				CreateContact newContact = new CreateContact(Convert.ToInt32(uwgContacts.ActiveRow.Cells["ContactId"].Value), "update", 0, "admin");
				newContact.Text = "Edit Contact";
				Form1 mymdi = (Form1)MdiParent;
				mymdi.OpenForm(newContact, "Edit Contact");
			}
		}

		/// <summary>
		/// The same warning-then-open flow as miEdit_Click, but without its check that the contact
		/// grid has rows.
		/// </summary>
		private void btnEditOrg_Click(object sender, System.EventArgs e)
		{
			//ensure there's at least one org in grid
			if(uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value)
			{
				return;
			}
			DialogResult result = MessageBox.Show("BE CAREFUL about making changes! Any changes to this organization will affect all other project linked to it.", "Edit Organization Warning",MessageBoxButtons.OKCancel);
			if (result==DialogResult.OK) 
			{
				NewOrganization editOrg = new NewOrganization(Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value), "update", "admin");
				editOrg.Text = "Edit Organization";  
				Form1 mymdi = (Form1)MdiParent;
				mymdi.OpenForm(editOrg, "Edit Organization");
			}
		}

		/// <summary>
		/// Deletes the active organization's row with direct SQL. Unlike btnRemove_Click, it does
		/// not check project links and does not reload any grid, so each caller must reload if it
		/// needs to.
		/// </summary>
		public void RemoveOrg()
		{
			//ensure there's at least one org in grid
			if(uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value)
			{
				return;
			}
			DbConnection db = DbConnection.GetDbConnection();
			string SqlConnectString = db.DbConnectionString;
			SqlHelper.ExecuteNonQuery(SqlConnectString, CommandType.Text, "delete from Organization where OrgID = " + Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value));
		}

		/// <summary>
		/// Reloads all three grids after the delete so no row still points at the removed key.
		/// </summary>
		private void uwgOrg_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			RemoveOrg();
			LoadGrid();
			LoadContacts();
			LoadOrgAddress();
		}
		/// <summary>
		/// Builds a context menu for the organization grid. Only five of its items get Click
		/// handlers; miClone and miRemove are created hidden and have none.
		/// </summary>
		public void SetContextMenu()
		{
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			System.Windows.Forms.MenuItem miAddExisting;
			System.Windows.Forms.MenuItem miAddNew;
			System.Windows.Forms.MenuItem miClone;
			System.Windows.Forms.MenuItem menuItem1;
			System.Windows.Forms.MenuItem miEdit;
			System.Windows.Forms.MenuItem menuItem2;
			System.Windows.Forms.MenuItem miRemove;
			System.Windows.Forms.MenuItem miRemove1;
			System.Windows.Forms.MenuItem menuItem3;
			System.Windows.Forms.MenuItem miRefresh;

			miAddExisting = new System.Windows.Forms.MenuItem();
			miAddExisting.Index = 0;
			miAddExisting.Text = "Add Existing Organization";

			miAddNew = new System.Windows.Forms.MenuItem();
			// Index values match the array order given to AddRange below, and the "-" items become
			// separators.
			miAddNew.Visible = false;
			miAddNew.Text = "Add New Organization";
			miAddNew.Index = 1;

			miClone = new System.Windows.Forms.MenuItem();
			miClone.Visible = false;
			miClone.Text = "Clone Contact";
			miClone.Index = 2;

			menuItem1 = new System.Windows.Forms.MenuItem();
			menuItem1.Text = "-";
			menuItem1.Index = 3;

			miEdit = new System.Windows.Forms.MenuItem();
			miEdit.Text = "Edit Organization";
			miEdit.Index = 4;

			menuItem2 = new System.Windows.Forms.MenuItem();
			menuItem2.Text = "-";
			menuItem2.Index = 5;

			miRemove = new System.Windows.Forms.MenuItem();
			miRemove.Visible = false;
			miRemove.Text = "Remove Contact";
			miRemove.Index = 6;

			miRemove1 = new System.Windows.Forms.MenuItem();
			miRemove1.Text = "Remove Organization";
			miRemove1.Index = 7;

			menuItem3 = new System.Windows.Forms.MenuItem();
			menuItem3.Text = "-";
			menuItem3.Index = 8;

			miRefresh = new System.Windows.Forms.MenuItem();
			miRefresh.Text = "Refresh";
			miRefresh.Index = 9;


			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 miAddExisting,
																						 miAddNew,
																						 miClone,
																						 menuItem1,
																						 miEdit,
																						 menuItem2,
																						 miRemove,
																						 miRemove1,
																						 menuItem3,
																						 miRefresh});
			
			// Assigning the menu replaces any context menu the grid had before.
			this.uwgOrg.ContextMenu = this.contextMenu1;

			// add Event Handlers
			miAddExisting.Click += new System.EventHandler(this.miAddExisting_Click);
			miAddNew.Click += new System.EventHandler(this.miAddNew_Click);
			miEdit.Click += new System.EventHandler(this.miEdit_Click);
			miRemove1.Click += new System.EventHandler(this.miRemove1_Click);
			miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
		}


		/// <summary>
		/// Unlike uwgOrg_ClickCellButton, this handler does not reload the grids after deleting.
		/// </summary>
		public void miRemove1_Click(object sender, System.EventArgs e)
		{
			RemoveOrg();
		}

		/// <summary>
		/// Unlike btnRefresh_Click, this leaves the address grid unrefreshed.
		/// </summary>
		public void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadGrid();
			LoadContacts();
		}

		/// <summary>
		/// LinkOrg is opened with 0 as its argument.
		/// </summary>
		public void miAddExisting_Click(object sender, System.EventArgs e)
		{
			Form1 mymdi = (Form1)MdiParent;
			LinkOrg linkOrg = new LinkOrg(0);
			mymdi.OpenForm(linkOrg, "Link Organization");
		}
		/// <summary>
		/// Needs MdiParent to be a ProjectForm; the cast throws InvalidCastException when the
		/// parent is a Form1, as the other handlers expect.
		/// </summary>
		public void miAddNew_Click(object sender, System.EventArgs e)
		{
			ProjectForm mymdi = (ProjectForm)MdiParent;
			ContactCreateOrUpdate formContactCreate = new ContactCreateOrUpdate();

			formContactCreate.Location = new Point(0, 0);
			// pass projectId for look up when adding to contact-project list
			formContactCreate.ProjectId = mymdi.ProjectId;
			formContactCreate.ProjectName = mymdi.ProjectName;

			DialogResult result = formContactCreate.ShowDialog();
			if (result == DialogResult.OK)
			{
				// return new contact to list.. for linking to originating org
				mymdi.GetMasterDetailControl.ContactId = formContactCreate.ContactId;
				mymdi.RefreshContacts();
			}
		}

		public void miEdit_Click(object sender, System.EventArgs e)
		{
			//ensure there's at least one org in grid and one contact in grid
			if (uwgContacts.Rows.Count < 1)
			{
				return;
			}
			// Both guards must pass: the contact grid needs at least one row and the active
			// organization needs a non-null key.
			if (uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value)
			{
				return;
			}
			DialogResult result = MessageBox.Show("BE CAREFUL about making changes! Any changes to this organization will affect all other project linked to it.\nIf you want to designate a new branch address for this organization, cancel and select the\nLink Organization to this Project button and follow the instructions. ", "Edit Organization Warning",MessageBoxButtons.OKCancel);
			if (result==DialogResult.OK) 
			{
				NewOrganization editOrg = new NewOrganization(Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value), "update", "admin");
				editOrg.Text = "Edit Organization";  
				Form1 mymdi = (Form1)MdiParent;
				mymdi.OpenForm(editOrg, "Edit Organization");
			}
		}


		private void uwgOrg_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		#endregion


		/// <summary>
		/// Unlinks the contact on the active row: its OrgID is set to NULL while the contact record
		/// itself stays. Unlike btnContactRemove_Click, project links are not checked first.
		/// </summary>
		private void uwgContacts_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			DialogResult result = MessageBox.Show("You are about to remove a contact linked with the selected organization !\n The organization information will remain. ?"
				, "Remove Contact Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
			
			if (result==DialogResult.OK) 
			{
				DbConnection db = DbConnection.GetDbConnection();
				string SqlConnectString = db.DbConnectionString;
				// Column 8 is ContactID, following the select list in LoadContacts.
				SqlHelper.ExecuteNonQuery(SqlConnectString, CommandType.Text, "UPDATE Contact SET OrgID = NULL where ContactID = " + Convert.ToInt32(uwgContacts.ActiveRow.Cells[8].Value));
				LoadContacts();
			}


		}

		/// <summary>
		/// Column indices follow the select list in LoadOrgAddress. OrgNotes is hidden here because
		/// its text goes to the notes box instead.
		/// </summary>
		private void uwgOrgAddress_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			
			e.Layout.Bands[0].Columns[0].Width = 130;
			e.Layout.Bands[0].Columns[0].Hidden = true;
			e.Layout.Bands[0].Columns[0].Header.Caption = "Remove Org Address";
			e.Layout.Bands[0].Columns[0].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
			e.Layout.Bands[0].Columns[0].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

			e.Layout.Bands[0].Columns[1].Width = 190;
			e.Layout.Bands[0].Columns[1].Header.Caption = "Department/Office";
			e.Layout.Bands[0].Columns[1].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[2].Width = 160;
			e.Layout.Bands[0].Columns[2].Header.Caption = "Street";
			e.Layout.Bands[0].Columns[2].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[3].Width = 80;
			e.Layout.Bands[0].Columns[3].Header.Caption = "City";
			e.Layout.Bands[0].Columns[3].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[4].Width = 80;
			e.Layout.Bands[0].Columns[4].Header.Caption = "State";
			e.Layout.Bands[0].Columns[4].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[5].Width = 80;
			e.Layout.Bands[0].Columns[5].Header.Caption = "Zip";
			e.Layout.Bands[0].Columns[5].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[6].Width = 100;
			e.Layout.Bands[0].Columns[6].Header.Caption = "Phone";
			e.Layout.Bands[0].Columns[6].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

			e.Layout.Bands[0].Columns[7].Width = 100;
			e.Layout.Bands[0].Columns[7].Header.Caption = "Fax";
			e.Layout.Bands[0].Columns[7].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			
			// Hiding by name and then hiding index 9 both act on OrgAddressID, which sits at
			// position 9 in the query.
			e.Layout.Bands[0].Columns["OrgNotes"].Hidden = true;
			e.Layout.Bands[0].Columns["OrgAddressID"].Hidden = true;
			
			//key = OrgAddressID
			e.Layout.Bands[0].Columns[9].Hidden = true;

			//Filter Controls
			e.Layout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			e.Layout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
			e.Layout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
			e.Layout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
			e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;

		}

		/// <summary>
		/// Deletes the address on the active row after confirmation.
		/// </summary>
		private void uwgOrgAddress_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			DbConnection db = DbConnection.GetDbConnection();
			string SqlConnectString = db.DbConnectionString;
			
			DialogResult result = MessageBox.Show("You are about to remove the selected organization address ? "
				, "Remove Organization Address Warning", MessageBoxButtons.OKCancel);
			
			if (result==DialogResult.OK) 
			{	
				
				SqlHelper.ExecuteNonQuery(SqlConnectString, CommandType.Text, "delete from OrgAddress where OrgAddressID = "+ Convert.ToInt32(uwgOrgAddress.ActiveRow.Cells["OrgAddressID"].Value));
			}
			// Runs whether the user confirmed or cancelled, so the grid is re-queried either way.
			LoadOrgAddress();
		}

		/// <summary>
		/// Full reload in the required order: organizations, then contacts and addresses for the
		/// newly active row.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			LoadGrid();
			LoadContacts();
			LoadOrgAddress();
		}

		/// <summary>
		/// Runs every time the form regains focus, so any address grid edits not yet saved are
		/// replaced. This reload is also when a nonzero OrgId first selects its row.
		/// </summary>
		private void Organizations_Activated(object sender, System.EventArgs e)
		{
			LoadGrid();
			LoadContacts();
			LoadOrgAddress();
		}

		/// <summary>
		/// Works in two passes so that a delete is all-or-nothing with respect to project links. If
		/// any selected organization is linked to a project, nothing is deleted. For example,
		/// selecting A (unlinked) and B (linked) shows B's file numbers and leaves both A and B in
		/// place.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			//ensure there is no project attached to this org before unlinking from all projects
			for (int j = 0; j < uwgOrg.Rows.Count; j++)
			{
					if (uwgOrg.Rows[j].Selected)
					{
						// This reads the key by the column name "OrgId", while other handlers read
						// position 3.
						DataSet orgProjects = ProjectData.OrganizationProjects(Convert.ToInt32(uwgOrg.Rows[j].Cells["OrgId"].Value));

						if (orgProjects.Tables[0].Rows.Count > 0) 
						{
							string strWarning = uwgOrg.Rows[j].Cells["Organization"].Value + " can't be deleted because it is linked to the following project(s): \n\n ";

							foreach (DataRow row in orgProjects.Tables[0].Rows)
							{
								
								strWarning = strWarning + row["FileNumber"]  + "\n";
							}
							MessageBox.Show(strWarning, "Delete Organization Warning",MessageBoxButtons.OK);
							// Stops at the first linked organization found, so only that
							// organization's projects are listed.
							return;
						}
					}
			}
			// Second pass: each selected organization is deleted on its own, and a failure is
			// shown without stopping the remaining deletes.
			for (int i = 0; i < uwgOrg.Rows.Count; i++)
			{
				if (uwgOrg.Rows[i].Selected)
				{
					try
					{
						ContactData.OrganizationDelete(Convert.ToInt32(uwgOrg.Rows[i].Cells["OrgId"].Value));
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, "Delete Organization Failure!",MessageBoxButtons.OK);
					}
				}
			}
			LoadGrid();
			LoadContacts();
			LoadOrgAddress();

		}

		/// <summary>
		/// Same two-pass rule as btnRemove_Click: one selected contact linked to a project blocks
		/// the unlinking of all of them. Otherwise each unlink runs separately, and a failure is
		/// reported and skipped.
		/// </summary>
		private void btnContactRemove_Click(object sender, System.EventArgs e)
		{
			for (int j = 0; j < uwgContacts.Rows.Count; j++)
			{
				if (uwgContacts.Rows[j].Selected)
				{
					DataSet contactProjects = ProjectData.ContactProjects(Convert.ToInt32(uwgContacts.Rows[j].Cells["ContactId"].Value));

					if (contactProjects.Tables[0].Rows.Count > 0) 
					{
						string strWarning = "Contact " + uwgContacts.Rows[j].Cells["FullName"].Value + " can't be removed because it is linked to the following project(s): \n\n ";

						foreach (DataRow row in contactProjects.Tables[0].Rows)
						{
							
							strWarning = strWarning + row["FileNumber"]  + "\n";
						}
						MessageBox.Show(strWarning, "Remove Contact Warning",MessageBoxButtons.OK);
						return;
					}
				}
			}
			for(int i = 0; i < uwgContacts.Rows.Count; i++)
			{
				if (uwgContacts.Rows[i].Selected)
				{
					try 
					{
						ContactData.OrgContactUnlink(Convert.ToInt32(uwgContacts.Rows[i].Cells["ContactId"].Value));
					} 
					catch (Exception ex) 
					{
						MessageBox.Show(ex.Message, "Unlink Contact Failure!",MessageBoxButtons.OK);
					}
				}
			}
			LoadContacts();
		}

		/// <summary>
		/// Opens CreateContact in "addlink" mode with the active organization's key, so the new
		/// contact is created already linked to it.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			
					//ensure there's at least one org in grid
					if (uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value)
					{
						return;
					}
					int intUpdateKeys = 0;
					int intOrgsId = Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value);
					CreateContact createContact = new CreateContact(intUpdateKeys, "addlink", intOrgsId, "admin");
					Form1 mymdi = (Form1)MdiParent;
					mymdi.OpenForm(createContact, "Create Contact");
					// Reloads right after OpenForm returns. A contact saved later in the opened
					// form appears only after a later reload.
					LoadContacts();
		}

		/// <summary>
		/// Deletes every selected address without a confirmation prompt or any project-link check.
		/// Contacts are reloaded afterwards because their address column comes from OrgAddress.
		/// </summary>
		private void btnAddressRemove_Click(object sender, System.EventArgs e)
		{

			for (int i = 0; i < uwgOrgAddress.Rows.Count; i++)
			{	
				if (uwgOrgAddress.Rows[i].Selected)
				{
					DbConnection db = DbConnection.GetDbConnection();
					string SqlConnectString = db.DbConnectionString;
					SqlHelper.ExecuteNonQuery(SqlConnectString, CommandType.Text, "delete from OrgAddress where OrgAddressID = "+ Convert.ToInt32(uwgOrgAddress.Rows[i].Cells["OrgAddressID"].Value));
				}
			}
			LoadOrgAddress();
			LoadContacts();
		}

		/// <summary>
		/// Opens the address form for the active organization. GlobalSettings.projectId is kept,
		/// so the project link handlers on this form still act on the current project.
		/// </summary>
		private void btnAddAddress_Click(object sender, System.EventArgs e)
		{
			//ensure there's at least one org in grid
			if (uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value)
			{
				return;
			}
			// Opens the organization form in "address" mode for the active organization.
			NewOrganization editOrg = new NewOrganization(Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value), "address", "admin");
			Form1 mymdi = (Form1)MdiParent;
			mymdi.OpenForm(editOrg, "Add Address");
			LoadOrgAddress();
			LoadContacts();
		}
		/// <summary>
		/// Writes back only rows whose DirtyFlag is "1". The parameters come from cells 1–7, by the
		/// position order of the LoadOrgAddress query. The closing reload resets every DirtyFlag to
		/// 0.
		/// </summary>
		private void saveOrgAddressGrid()
		{
			DbConnection db = DbConnection.GetDbConnection();
			string SqlConnectString = db.DbConnectionString;

			//go through each row in organization address grid and save data
			for (int i = 0; i < uwgOrgAddress.Rows.Count; i++)
			{
				//if row has changed, save
				if (uwgOrgAddress.Rows[i].Cells["DirtyFlag"].Value.ToString() == "1")
				{
					// Only the seven address fields are written. OrgNotes is not part of the
					// update.
					SqlHelper.ExecuteNonQuery(SqlConnectString, CommandType.Text, "UPDATE OrgAddress SET DepartmentOffice = @DepartmentOffice,Address = @Address,City = @City,State = @State,Zip = @Zip,GeneralPhone = @GeneralPhone,GeneralFax = @GeneralFax where OrgAddressID = @OrgAddressID",
						new SqlParameter("@DepartmentOffice", uwgOrgAddress.Rows[i].Cells[1].Value.ToString()),
						new SqlParameter("@Address", uwgOrgAddress.Rows[i].Cells[2].Value.ToString()),
						new SqlParameter("@City", uwgOrgAddress.Rows[i].Cells[3].Value.ToString()),
						new SqlParameter("@State", uwgOrgAddress.Rows[i].Cells[4].Value.ToString()),
						new SqlParameter("@Zip", uwgOrgAddress.Rows[i].Cells[5].Value.ToString()),
						new SqlParameter("@GeneralPhone", uwgOrgAddress.Rows[i].Cells[6].Value.ToString()),
						new SqlParameter("@GeneralFax", uwgOrgAddress.Rows[i].Cells[7].Value.ToString()),
						new SqlParameter("@OrgAddressID", Convert.ToInt32(uwgOrgAddress.Rows[i].Cells["OrgAddressID"].Value)));
				}
			}
			//turn off blnDataDirty flag
			blnDataDirty = false;
			LoadOrgAddress();
		}

		/// <summary>
		/// Marks the active row as changed. This assumes the edited cell belongs to the active row.
		/// The "0" check means an already marked row is not written again.
		/// </summary>
		private void uwgOrgAddress_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			if(uwgOrgAddress.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
			{
				uwgOrgAddress.ActiveRow.Cells["DirtyFlag"].Value ="1";
			}
			blnDataDirty = true; 
		}

		/// <summary>
		/// Saves the marked address rows, then reloads contacts because their address text is
		/// joined from OrgAddress.
		/// </summary>
		private void btnEditAddress_Click(object sender, System.EventArgs e)
		{
			saveOrgAddressGrid();
			LoadContacts();
		}
		private void Organizations_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{

		}

		private void uwgOrgAddress_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// In project mode the button links to the current project. In admin mode it opens a modal
		/// ProjectList for the active organization.
		/// </summary>
		private void btnLink_Click(object sender, System.EventArgs e)
		{
			if(formActDisplay == "project")	
			{
				LinkOrgToProject();

			}
			else 
			{
			if (uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value)
			{
				return;
			}
			ProjectList formProjectList = new ProjectList(Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value));
			formProjectList.ShowDialog();
			}
		}

		/// <summary>
		/// F5 gives the same full reload as the Refresh button.
		/// </summary>
		private void Organizations_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Refresh Data Sets on F5
			if(e.KeyCode==Keys.F5)
			{
				LoadGrid();
				LoadContacts();
				LoadOrgAddress();
			}
		}

		/// <summary>
		/// Both the active organization and the active address need non-null keys before the edit
		/// form opens.
		/// </summary>
		private void btnEditOrgAddress_Click(object sender, System.EventArgs e)
		{
			if(uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value || uwgOrgAddress.ActiveRow.Cells["OrgAddressID"].Value == DBNull.Value)
			{
				return;
			}

			DialogResult result = MessageBox.Show("BE CAREFUL about making changes! Any changes to this org address will affect all other project linked to it.", "Edit Org Address Warning",MessageBoxButtons.OKCancel);
			if (result == DialogResult.OK) 
			{
				OrgAddressId = Convert.ToInt32(uwgOrgAddress.ActiveRow.Cells["OrgAddressID"].Value);
				// Storing the key in the OrgId field also makes later LoadGrid calls select this
				// organization, for example the reload when the form is activated again.
				OrgId = Convert.ToInt32(uwgOrg.ActiveRow.Cells[3].Value);
				NewOrganization editOrgAddress = new NewOrganization("update", "admin", OrgAddressId, OrgId);
				Form1 mymdi = (Form1)MdiParent;
				mymdi.OpenForm(editOrgAddress, "Edit Organization Address");   
			}
		}

		/// <summary>
		/// Same flow as LinkOrgToProject, but the organization key is read by the column name
		/// "OrgID" instead of by position 3. A cancelled role dialog again leaves earlier
		/// organizations linked and the form open.
		/// </summary>
		private void btnLinkOrgAddressToProject_Click(object sender, System.EventArgs e)
		{
			string strProjectRoles = "";
			
			//for multiple organizations
			for (int i = 0; i < uwgOrg.Rows.Count; i++)
			{
				if (uwgOrg.Rows[i].Selected || uwgOrg.Rows[i].Activated )
				{	
					//add org to project
					int orgId = (int)uwgOrg.Rows[i].Cells["OrgID"].Value;
					//is Organization on project?
					if (!ProjectData.OrgHasProjectRole(orgId, GlobalSettings.projectId))
					{
						//get project role(s)
						strProjectRoles = ProjectRoles(uwgOrg.Rows[i].Cells[1].Text);

						if (strProjectRoles == String.Empty)
						{
							//no role selected
							return;
						}
						ProjectData.OrgProjectRoleInsert(orgId, GlobalSettings.projectId, strProjectRoles);
					}
					//for multiple selected addresses
					for (int j = 0; j < uwgOrgAddress.Rows.Count; j++)
					{
						if (uwgOrgAddress.Rows[j].Selected)
						{
							string stmAddresses = "select * from Org_Project_Address" + " where (ProjectId = " + GlobalSettings.projectId + " and OrgId = " + Convert.ToInt32(uwgOrg.Rows[i].Cells["OrgID"].Value) + " and OrgAddressId = " + Convert.ToInt32(uwgOrgAddress.Rows[j].Cells["OrgAddressID"].Value) + ")";
							DataSet dsOrgAddresses = SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, CommandType.Text, stmAddresses);
							if (dsOrgAddresses.Tables[0].Rows.Count == 0)
							{
								//if organization is one of the branches, it's already hooked to the project; just need the address
								SqlHelper.ExecuteNonQuery(GlobalSettings.ConnectionString, CommandType.Text, "INSERT INTO Org_Project_Address(ProjectId,OrgId,OrgAddressId) values(" + GlobalSettings.projectId + "," + Convert.ToInt32(uwgOrg.Rows[i].Cells["OrgID"].Value) + "," + Convert.ToInt32(uwgOrgAddress.Rows[j].Cells["OrgAddressID"].Value) + ")");
							}
						}
					}
				}
			}
			OpenContact(GlobalSettings.projectId);
			this.Close();
		}

	}
}
