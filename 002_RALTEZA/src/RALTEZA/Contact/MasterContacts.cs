/*
 * Shows the organizations linked to the current project in a WinForms user control, and for the
 * active organization it shows the contacts, addresses and project roles in three more grids. The
 * organization grid drives the others: LoadContacts, LoadOrgAddress and LoadProjectRole each read
 * the id from the organization grid's active row, so LoadOrg has to run before them on every full
 * reload. Edits go two ways: child forms are opened through the MDI parent, and direct SQL
 * statements are sent with SqlHelper. Unsaved work is tracked in two places, the blnRoleChange
 * flag for role check boxes and a "1" marker in a hidden address column. The user is asked to save
 * the roles when the active organization changes, and both kinds of pending edit when the control
 * loses focus.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.Data;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using RALTEZA.Data;
using RALTEZA.Project;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Infragistics.Win;

namespace RALTEZA.Contact {
    /// <summary>
    /// A panel of four grids and their buttons. The handlers share the active organization row as
    /// their input, and most of them end by reloading some or all of the grids from the database.
    /// </summary>
    public class MasterContacts : UserControl {

        private bool isProjectView = false;
        /// <summary>
        /// Set by MasterContacts_Leave when any address row has "1" in hidden column 9. Cleared
        /// after the edits are saved or discarded, so it never stays set between two focus losses.
        /// </summary>
        private bool blnDataDirty = false;
        /// <summary>
        /// Set through ProjectId. It is read by the contact grid's cell-button handler, while the
        /// other queries here take the project from GlobalSettings.projectId.
        /// </summary>
        private int projectId = 0;
        /// <summary>
        /// Filled by SetContextMenu, which builds a new menu and attaches it to the organization
        /// grid.
        /// </summary>
        private ContextMenu contextMenu1;
        /// <summary>
        /// True after any cell update in the role grid. LoadProjectRole and SaveProjectRole reset
        /// it. It is checked before the active organization changes and on Leave, so pending role
        /// checks can be saved first.
        /// </summary>
        private bool blnRoleChange = false;
        /// <summary>
        /// Organization whose roles are currently bound in the role grid, or 0 when none are
        /// loaded. SaveProjectRole writes nothing while this is 0, so role checks can only be saved
        /// for the organization they were loaded for.
        /// </summary>
        private int roleOrgId = 0;

        private IContainer components = null;
        private UltraGrid uwgOrg;
        private UltraGrid uwgContacts;
        private Button btnEditContact;
        private Button btnLinkContact;
        private Button btnEditOrg;
        private Button btnLinkOrg;
        private UltraGrid uwgOrgAddress;
        private Button btnRefresh;
        private Label label1;
        private Button btnRemove;
        private Button btnAdd;
        private Label label2;
        private Button btnContactRemove;
        private Button btnContactAdd;
        private Button btnAddAddress;
        private Button btnAddressRemove;
        private Button btnEditAddress;
        private UltraGrid uwgProjectRole;
        private Button btnSaveRole;
        private Button btnLinkOrgAddress;
        private Button btnEditOrgAddress;
        private Button btnAllContacts;

        #region Public Properties
        public bool IsProjectView {
            get {
                return this.isProjectView;
            }
            set {
                this.isProjectView = value;
            }
        }
        public int ProjectId {
            get {
                return this.projectId;
            }
            set {
                this.projectId = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the controls, then binds the four grids. The order matters: organizations come
        /// first, because the three dependent loads take their organization id from the
        /// organization grid's active row.
        /// </summary>
        public MasterContacts() {
            InitializeComponent();
            this.uwgOrg.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            this.uwgProjectRole.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            this.uwgContacts.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            this.uwgOrgAddress.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            // Both grids share one menu instance.
            this.uwgContacts.ContextMenu = this.contextMenu1;
            this.uwgOrg.ContextMenu = this.contextMenu1;
            // Runs before the dependent loads so their row-count checks see the freshly bound
            // organization list.
            this.LoadOrg();
            this.LoadContacts();
            this.LoadOrgAddress();
            this.LoadProjectRole();
            this.Focus();
            // Puts focus in the organization grid, so keyboard row changes there raise
            // AfterRowActivate and reload the dependent grids.
            this.uwgOrg.Focus();
        }
        #endregion

        #region Page Load and Util Methods
        /// <summary>
        /// Binds the organizations of GlobalSettings.projectId and toggles the seven buttons that
        /// need an organization. With no rows, those buttons are disabled and the method returns
        /// before selecting anything. Otherwise the first row is selected and the same seven
        /// buttons are re-enabled.
        /// </summary>
        public void LoadOrg() {
            DataSet dsOrg = ContactData.GetOrganizationByProject(GlobalSettings.projectId);
            this.uwgOrg.DataSource = dsOrg;
            this.uwgOrg.DataBind();
            if (this.uwgOrg.Rows.Count < 1) {
                this.btnEditOrg.Enabled = false;
                this.btnRemove.Enabled = false;
                this.btnLinkContact.Enabled = false;
                this.btnContactAdd.Enabled = false;
                this.btnAddAddress.Enabled = false;
                this.btnSaveRole.Enabled = false;
                this.btnLinkOrgAddress.Enabled = false;
                return;
            }
            // Only highlights row 0. The dependent loads read ActiveRow, not the selection.
            this.uwgOrg.Rows[0].Selected = true;
            this.btnEditOrg.Enabled = true;
            this.btnRemove.Enabled = true;
            this.btnLinkContact.Enabled = true;
            this.btnContactAdd.Enabled = true;
            this.btnAddAddress.Enabled = true;
            this.btnSaveRole.Enabled = true;
            this.btnLinkOrgAddress.Enabled = true;
        }

        /// <summary>
        /// Takes the organization id from hidden column 3 of the active organization row and binds
        /// that organization's contacts. An empty organization grid queries with id 0. A null id
        /// returns early and leaves the contact grid and its buttons as they were.
        /// </summary>
        public void LoadContacts() {
            int orgId = 0;
            if (this.uwgOrg.Rows.Count < 1) {
                orgId = 0;
            }
            else {
                // This return also skips the button toggling below, so the edit and remove buttons
                // keep their previous state.
                if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                    return;
                }
                orgId = System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value);
            }
            DataSet dsContact = ContactData.GetContactByOrganization(orgId);
            this.uwgContacts.DataSource = dsContact;
            this.uwgContacts.DataBind();
            // Editing and unlinking need a contact row, so both buttons follow the row count. For
            // example, 0 rows disables both and 3 rows selects the first and enables both.
            if (this.uwgContacts.Rows.Count < 1) {
                this.btnEditContact.Enabled = false;
                this.btnContactRemove.Enabled = false;
            }
            else {
                this.uwgContacts.Rows[0].Selected = true;
                this.btnEditContact.Enabled = true;
                this.btnContactRemove.Enabled = true;
            }
        }

        /// <summary>
        /// Same id lookup as LoadContacts, but binds the organization's addresses. The remove and
        /// edit address buttons follow the returned row count.
        /// </summary>
        public void LoadOrgAddress() {
            int orgId = 0;
            if (this.uwgOrg.Rows.Count < 1) {
                orgId = 0;
            }
            else {
                if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                    return;
                }
                orgId = System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value);
            }
            // Rebinding replaces any values typed into the grid, including the column 9 change
            // markers, with what the query returns.
            DataSet dsAddress = ContactData.GetAddressByOrganization(orgId);
            this.uwgOrgAddress.DataSource = dsAddress;
            this.uwgOrgAddress.DataBind();
            if (this.uwgOrgAddress.Rows.Count < 1) {
                this.btnAddressRemove.Enabled = false;
                this.btnEditOrgAddress.Enabled = false;
            }
            else {
                this.uwgOrgAddress.Rows[0].Selected = true;
                this.btnAddressRemove.Enabled = true;
                this.btnEditOrgAddress.Enabled = true;
            }
        }

        /// <summary>
        /// Resets roleOrgId to 0 first, so it only names an organization whose roles were actually
        /// bound. With no organizations the role grid is unbound. Here the id is read from the
        /// "OrgId" column by name, not by index.
        /// </summary>
        public void LoadProjectRole() {
            this.roleOrgId = 0;
            if (this.uwgOrg.Rows.Count < 1) {
                this.uwgProjectRole.DataSource = null;
                this.uwgProjectRole.DataBind();
            }
            else {
                // A null id returns before the final reset, so blnRoleChange keeps whatever value
                // it had.
                if (this.uwgOrg.ActiveRow.Cells["OrgId"].Value == DBNull.Value) {
                    return;
                }
                this.roleOrgId = System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells["OrgId"].Value);
                // Loads the roles for this organization within the current project.
                DataSet dsRole = ProjectData.GetOrgProjectRoles(this.roleOrgId, GlobalSettings.projectId);
                this.uwgProjectRole.DataSource = dsRole;
                this.uwgProjectRole.DataBind();
            }
            // Freshly bound check boxes match the database, so no role change is pending.
            this.blnRoleChange = false;
        }
        #endregion       

        #region Grid Events

        /// <summary>
        /// Sets up the organization columns by position. Column 0 is a hidden remove button, column
        /// 3 is hidden and holds the id the other handlers read, columns 5 and 6 are read-only
        /// check boxes, and the rest are read-only text. The indices depend on the column order of
        /// GetOrganizationByProject's result, so a change in that query shifts every setting here.
        /// </summary>
        private void uwgOrg_InitializeLayout_1(object sender, InitializeLayoutEventArgs e) {
            //modify display              
            e.Layout.Bands[0].Columns[0].Width = 80;
            // Hidden, but styled as a button, and its click is wired to uwgOrg_ClickCellButton.
            e.Layout.Bands[0].Columns[0].Hidden = true;
            e.Layout.Bands[0].Columns[0].Header.Caption = "Remove Organization";
            e.Layout.Bands[0].Columns[0].Style = ColumnStyle.Button;
            e.Layout.Bands[0].Columns[0].ButtonDisplayStyle = ButtonDisplayStyle.Always;
            e.Layout.Bands[0].Columns[1].Width = 220;
            e.Layout.Bands[0].Columns[1].Header.Caption = "Organization";
            e.Layout.Bands[0].Columns[1].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[2].Width = 150;
            e.Layout.Bands[0].Columns[2].Header.Caption = "Organization Type";
            e.Layout.Bands[0].Columns[2].CellActivation = Activation.NoEdit;
            // This column's value is the organization id passed to every per-organization query
            // and form.
            e.Layout.Bands[0].Columns[3].Hidden = true;
            e.Layout.Bands[0].Columns[4].Width = 80;
            e.Layout.Bands[0].Columns[4].Header.Caption = "TaxID Number";
            e.Layout.Bands[0].Columns[4].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[5].Width = 60;
            e.Layout.Bands[0].Columns[5].Header.Caption = "SBE";
            e.Layout.Bands[0].Columns[5].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[5].Style = ColumnStyle.CheckBox;
            e.Layout.Bands[0].Columns[6].Width = 60;
            e.Layout.Bands[0].Columns[6].Header.Caption = "DVBE";
            e.Layout.Bands[0].Columns[6].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[6].Style = ColumnStyle.CheckBox;
            e.Layout.Bands[0].Columns[7].Width = 80;
            e.Layout.Bands[0].Columns[7].Header.Caption = "Certification #";
            e.Layout.Bands[0].Columns[7].CellActivation = Activation.NoEdit;
            // The next five settings add a filter row that matches by "contains", a clear button
            // on the row and cell, and multi-column sorting by header click. The other two grids
            // with filtering use the same settings.
            e.Layout.Override.AllowRowFiltering = DefaultableBoolean.True;
            e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.RowAndCell;
            e.Layout.Override.FilterUIType = FilterUIType.FilterRow;
            e.Layout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
            e.Layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
        }

        /// <summary>
        /// Sets up the contact columns by position. Column 0 is a hidden remove button, columns 1
        /// to 8 are read-only, and column 9 is hidden.
        /// </summary>
        private void uwgContacts_InitializeLayout_1(object sender, InitializeLayoutEventArgs e) {
            e.Layout.Bands[0].Columns[0].Header.Caption = "Remove Contact";
            e.Layout.Bands[0].Columns[0].Hidden = true;
            e.Layout.Bands[0].Columns[0].Style = ColumnStyle.Button;
            e.Layout.Bands[0].Columns[0].ButtonDisplayStyle = ButtonDisplayStyle.Always;
            e.Layout.Bands[0].Columns[1].Width = 110;
            e.Layout.Bands[0].Columns[1].Header.Caption = "Full Name";
            e.Layout.Bands[0].Columns[1].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[2].Width = 150;
            e.Layout.Bands[0].Columns[2].Header.Caption = "Job Title";
            e.Layout.Bands[0].Columns[2].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[3].Width = 150;
            e.Layout.Bands[0].Columns[3].Header.Caption = "Address";
            e.Layout.Bands[0].Columns[3].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[4].Width = 100;
            e.Layout.Bands[0].Columns[4].Header.Caption = "Contact Phone";
            e.Layout.Bands[0].Columns[4].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[5].Width = 70;
            e.Layout.Bands[0].Columns[5].Header.Caption = "Extension";
            e.Layout.Bands[0].Columns[5].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[6].Width = 100;
            e.Layout.Bands[0].Columns[6].Header.Caption = "Contact Cell Phone";
            e.Layout.Bands[0].Columns[6].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[7].Width = 100;
            e.Layout.Bands[0].Columns[7].Header.Caption = "Contact Fax";
            e.Layout.Bands[0].Columns[7].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[8].Width = 150;
            e.Layout.Bands[0].Columns[8].Header.Caption = "Contact Email";
            e.Layout.Bands[0].Columns[8].CellActivation = Activation.NoEdit;
            // Hidden. Other handlers look up the contact id by the "ContactId" column name, not by
            // this position.
            e.Layout.Bands[0].Columns[9].Hidden = true;
            e.Layout.Override.AllowRowFiltering = DefaultableBoolean.True;
            e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.RowAndCell;
            e.Layout.Override.FilterUIType = FilterUIType.FilterRow;
            e.Layout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
            e.Layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
        }

        /// <summary>
        /// Runs when another organization row becomes active. Unsaved role checks belong to
        /// roleOrgId, the organization shown before, so the save prompt has to come before
        /// LoadProjectRole overwrites both the grid and roleOrgId. A null id returns before
        /// anything is reloaded.
        /// </summary>
        private void uwgOrg_AfterRowActivate_1(object sender, EventArgs e) {
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            // With no pending change, no prompt appears. Answering No drops the checks when
            // LoadProjectRole rebinds below.
            if (this.blnRoleChange && DialogResult.Yes == MessageBox.Show("Save role changes?", "Role Changes", MessageBoxButtons.YesNo)) {
                this.SaveProjectRole();
            }
            // Reloads the three grids that depend on the new active row.
            this.LoadContacts();
            this.LoadOrgAddress();
            this.LoadProjectRole();      
            DataSet dsOrg = ContactData.GetOrganizationData(System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value));
            if (dsOrg.Tables[0].Rows.Count > 0) {
                DataRow dr = dsOrg.Tables[0].Rows[0];
            }
        }
        #endregion           
        
        #region Buttons

        /// <summary>
        /// Opens the Organizations form in "project" mode with no organization id, as an MDI child.
        /// The cast assumes the hosting form's MdiParent is a Form1, and the grids are not reloaded
        /// here.
        /// </summary>
        private void btnLinkOrg_Click(object sender, EventArgs e) {
            Form1 formMain = (Form1)this.ParentForm.MdiParent;
            Organizations formOrg = new Organizations("project", null);
            formOrg.MdiParent = formMain;
            formMain.OpenForm(formOrg, "Link Organization");
        }
        /// <summary>
        /// Needs an organization id. Opens LinkContact for that organization in "project" mode.
        /// </summary>
        private void btnLinkContact_Click(object sender, EventArgs e) {
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            LinkContact formCon = new LinkContact(System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value), "project");
            Form1 formMain = (Form1)this.ParentForm.MdiParent;
            formMain.OpenForm(formCon, "Link Contact");
        }

        /// <summary>
        /// Needs both an organization id and a ContactId. The warning is shown because contact
        /// records are shared across projects. Only OK opens CreateContact in "update" mode for
        /// that contact and organization.
        /// </summary>
        private void btnEditContact_Click(object sender, EventArgs e) {
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value || this.uwgContacts.ActiveRow.Cells["ContactId"].Value == DBNull.Value) {
                return;
            }
            DialogResult result = MessageBox.Show("BE CAREFUL about making changes! Any changes to this contact will affect all other project linked to it.", "Edit Contact Warning", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK) {
                String conName = String.Empty;
                // A DBNull name passes this check, and its ToString gives an empty string, so the
                // title is just the "Edit Contact: " prefix.
                if (this.uwgContacts.ActiveRow.Cells["FullName"].Value != null) {
                    conName = this.uwgContacts.ActiveRow.Cells["FullName"].Value.ToString();
                }
                CreateContact formCon = new CreateContact(System.Convert.ToInt32(this.uwgContacts.ActiveRow.Cells["ContactId"].Value), "update", System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value), "project");
                Form1 formMain = (Form1)this.ParentForm.MdiParent;
                formMain.OpenForm(formCon, "Edit Contact: " + conName);
            }
        }

        /// <summary>
        /// Warns that organization records are shared across projects, then opens NewOrganization
        /// in "update" mode on OK. The title carries the name from column 1.
        /// </summary>
        private void btnEditOrg_Click(object sender, EventArgs e) {
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            DialogResult result = MessageBox.Show("BE CAREFUL about making changes! Any changes to this organization will affect all other project linked to it.\n" +
                "If you want to designate a new address for this organization, cancel and select the\nLink Organization to this Project button and follow the instructions. ", "Edit Organization Warning", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK) {
                String orgName = String.Empty;
                if (this.uwgOrg.ActiveRow.Cells[3].Value != null) {
                    orgName = this.uwgOrg.ActiveRow.Cells[1].Value.ToString();
                }
                NewOrganization formOrg = new NewOrganization(System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value), "update", "project");
                Form1 formMain = (Form1)this.ParentForm.MdiParent;
                formMain.OpenForm(formOrg, "Edit Organization:" + orgName);                
            }
        }

        /// <summary>
        /// Builds a new ten-item menu with fixed indices 0 to 9. Three items are hidden and three
        /// are "-" separators. Click handlers are attached to five items: add existing, add new,
        /// edit, remove organization and refresh. Add new is hidden but still wired.
        /// </summary>
        public void SetContextMenu() {
            // Replaces the field, so the organization grid gets the new menu below and the contact
            // grid keeps whatever the constructor assigned.
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            System.Windows.Forms.MenuItem miAddExisting = new System.Windows.Forms.MenuItem();
            miAddExisting.Index = 0;
            miAddExisting.Text = "Add Existing Organization";

            System.Windows.Forms.MenuItem miAddNew = new System.Windows.Forms.MenuItem();
            miAddNew.Visible = false;
            miAddNew.Text = "Add New Organization";
            miAddNew.Index = 1;

            System.Windows.Forms.MenuItem miClone = new System.Windows.Forms.MenuItem();
            miClone.Visible = false;
            miClone.Text = "Clone Contact";
            miClone.Index = 2;

            System.Windows.Forms.MenuItem mnAddSep = new System.Windows.Forms.MenuItem();
            mnAddSep.Text = "-";
            mnAddSep.Index = 3;

            System.Windows.Forms.MenuItem miEdit = new System.Windows.Forms.MenuItem();
            miEdit.Text = "Edit Organization";
            miEdit.Index = 4;

            System.Windows.Forms.MenuItem mnEditSep = new System.Windows.Forms.MenuItem();
            mnEditSep.Text = "-";
            mnEditSep.Index = 5;

            System.Windows.Forms.MenuItem miRemove = new System.Windows.Forms.MenuItem();
            miRemove.Visible = false;
            miRemove.Text = "Remove Contact";
            miRemove.Index = 6;

            System.Windows.Forms.MenuItem miRemove1 = new System.Windows.Forms.MenuItem();
            miRemove1.Text = "Remove Organization";
            miRemove1.Index = 7;

            System.Windows.Forms.MenuItem mnRefreshSep = new System.Windows.Forms.MenuItem();
            mnRefreshSep.Text = "-";
            mnRefreshSep.Index = 8;

            System.Windows.Forms.MenuItem miRefresh = new System.Windows.Forms.MenuItem();
            miRefresh.Text = "Refresh";
            miRefresh.Index = 9;

            // The array order matches the Index values set above.
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                miAddExisting, miAddNew, miClone, mnAddSep, miEdit, mnEditSep, miRemove, miRemove1, mnRefreshSep, miRefresh});

            this.uwgOrg.ContextMenu = this.contextMenu1;
            miAddExisting.Click += new System.EventHandler(this.miAddExisting_Click);
            miAddNew.Click += new System.EventHandler(this.miAddNew_Click);
            miEdit.Click += new System.EventHandler(this.miEdit_Click);
            miRemove1.Click += new System.EventHandler(this.miRemove1_Click);
            miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
        }

        /// <summary>
        /// Context-menu entry point for unlinking the active organization.
        /// </summary>
        public void miRemove1_Click(object sender, System.EventArgs e) {
            this.RemoveOrg();
        }

        /// <summary>
        /// Unlinks the active organization from the project after two guards, each of which shows a
        /// warning and returns. The first blocks organizations with a contract in this project, the
        /// second blocks those with matching funds. After the user confirms with OK,
        /// OrgContactRemove drops the organization and its contacts from the project and the four
        /// grids reload.
        /// </summary>
        public void RemoveOrg() {
            //remove org contacts
            if (this.uwgOrg.Rows.Count < 1) {
                // An empty organization grid has no row to unlink.
                return;
            }
            int iOrg = System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells["OrgId"].Value);
            if (OrganizationData.OrgHasProjectContract(iOrg, GlobalSettings.projectId)) {
                MessageBox.Show("This organization is under contract and can't be unlinked from this project.", "Unlink Organization Failure",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                return;
            }

            if (OrganizationData.OrgHasProjectMatching(iOrg, GlobalSettings.projectId)) {
                MessageBox.Show("Organization has matching funds in this project and can't be unlinked.", "Unlink Organization Failure",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                return;
            }

            DialogResult result = MessageBox.Show("You are about to unlink the selected organization and any associated contact information from this project!\n" +
                        " This will not affect the master organization or contact lists nor any other projects linked to this organization?", "Unlink Organization Confirmation", 
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK) {
                // The project link is removed, while the master organization and contact records
                // stay, as the confirmation text tells the user.
                ContactData.OrgContactRemove(GlobalSettings.projectId, iOrg);
                this.LoadContacts();
                // Rebinding the organization list makes the unlinked row disappear.
                this.LoadOrg();
                this.LoadOrgAddress();
                this.LoadProjectRole();
            }
        }

        /// <summary>
        /// Full reload, organizations first so the dependent grids read a current active row.
        /// </summary>
        public void miRefresh_Click(object sender, System.EventArgs e) {
            this.LoadOrg();
            this.LoadContacts();
            this.LoadOrgAddress();
            this.LoadProjectRole();
        }

        /// <summary>
        /// Opens LinkOrg with id 0, the same call the hidden Add New Organization button makes.
        /// </summary>
        public void miAddExisting_Click(object sender, System.EventArgs e) {
            Form1 formMain = (Form1)this.ParentForm.MdiParent;
            LinkOrg formOrg = new LinkOrg(0);
            formOrg.MdiParent = formMain;
            formMain.OpenForm(formOrg, "Link Organization");
        }

        /// <summary>
        /// Needs the hosting form to be a ProjectForm. Opens ContactCreateOrUpdate modally at the
        /// top-left, preset with the project's id and name. ShowDialog blocks, so the result is
        /// read only after the dialog closes. On OK, the new ContactId is passed to the form's
        /// master-detail control and the form refreshes its contacts.
        /// </summary>
        public void miAddNew_Click(object sender, System.EventArgs e) {            
            ProjectForm formProject = (ProjectForm)this.ParentForm;
            ContactCreateOrUpdate formCCU = new ContactCreateOrUpdate();
            formCCU.Location = new Point(0, 0);
            formCCU.ProjectId = formProject.ProjectId;
            formCCU.ProjectName = formProject.ProjectName;
            DialogResult result = formCCU.ShowDialog();

            if (result == DialogResult.OK) {                
                formProject.GetMasterDetailControl.ContactId = formCCU.ContactId;
                formProject.RefreshContacts();
            }                       
        }

        /// <summary>
        /// Returns when the contact grid is empty or the organization id is null. Otherwise it
        /// shows the same warning as Edit Organization and opens NewOrganization in "update" mode,
        /// with a title that has no name.
        /// </summary>
        public void miEdit_Click(object sender, System.EventArgs e) {
            if (this.uwgContacts.Rows.Count < 1) {
                return;
            }
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            DialogResult result = MessageBox.Show("BE CAREFUL about making changes! Any changes to this organization will affect all other project linked to it.\n" +
                "If you want to designate a new branch address for this organization, cancel and select the\nLink Organization to this Project button and follow the instructions. ", "Edit Organization Warning", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK) {
                NewOrganization formOrg = new NewOrganization(System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value), "update", "project");
                Form1 formMain = (Form1)this.ParentForm.MdiParent;
                formMain.OpenForm(formOrg, "Edit Organization");
            }
        }

        /// <summary>
        /// When the user confirms, RemoveOrg reloads the grids itself, so they load twice. When a
        /// guard stops the unlink or the user cancels, they still reload once here.
        /// </summary>
        private void uwgOrg_ClickCellButton(object sender, CellEventArgs e) {
            this.RemoveOrg();
            this.LoadOrg();
            this.LoadContacts();
            this.LoadOrgAddress();
            this.LoadProjectRole();            
        }

        private void uwgOrg_MouseDown(object sender, MouseEventArgs e) {
        }

        /// <summary>
        /// Asks for confirmation. On OK it calls ContactRemove with the ProjectId property and the
        /// value of the active row's column 8, then reloads only the contacts.
        /// </summary>
        private void uwgContacts_ClickCellButton(object sender, CellEventArgs e) {           
            DialogResult result = MessageBox.Show("You are about to remove a contact linked with the selected organization !\n" +
                        " The organization information will remain. ?", "Remove Contact Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.OK) {
                        ContactData.ContactRemove(this.ProjectId, System.Convert.ToInt32(this.uwgContacts.ActiveRow.Cells[8].Value));
                        this.LoadContacts();
                    }
        }

        /// <summary>
        /// Sets up the address columns by position. Column 0 is a hidden remove button, columns 1
        /// to 7 are read-only address fields, column 8 is the hidden OrgAddressID, and column 9 is
        /// the hidden change marker.
        /// </summary>
        private void uwgOrgAddress_InitializeLayout(object sender, InitializeLayoutEventArgs e) {
            e.Layout.Bands[0].Columns[0].Width = 100;
            e.Layout.Bands[0].Columns[0].Header.Caption = "Remove Org Address";
            e.Layout.Bands[0].Columns[0].Hidden = true;
            e.Layout.Bands[0].Columns[0].Style = ColumnStyle.Button;
            e.Layout.Bands[0].Columns[0].ButtonDisplayStyle = ButtonDisplayStyle.Always;
            e.Layout.Bands[0].Columns[1].Width = 190;
            e.Layout.Bands[0].Columns[1].Header.Caption = "Department/Office";
            e.Layout.Bands[0].Columns[1].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[2].Width = 160;
            e.Layout.Bands[0].Columns[2].Header.Caption = "Street";
            e.Layout.Bands[0].Columns[2].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[3].Width = 80;
            e.Layout.Bands[0].Columns[3].Header.Caption = "City";
            e.Layout.Bands[0].Columns[3].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[4].Width = 80;
            e.Layout.Bands[0].Columns[4].Header.Caption = "State";
            e.Layout.Bands[0].Columns[4].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[5].Width = 80;
            e.Layout.Bands[0].Columns[5].Header.Caption = "Zip";
            e.Layout.Bands[0].Columns[5].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[6].Width = 100;
            e.Layout.Bands[0].Columns[6].Header.Caption = "Phone";
            e.Layout.Bands[0].Columns[6].CellActivation = Activation.NoEdit;
            e.Layout.Bands[0].Columns[7].Width = 100;
            e.Layout.Bands[0].Columns[7].Header.Caption = "Fax";
            e.Layout.Bands[0].Columns[7].CellActivation = Activation.NoEdit;
            // The OrgAddressID read by the delete, update and edit handlers.
            e.Layout.Bands[0].Columns[8].Hidden = true;
            // Change marker: uwgOrgAddress_AfterCellUpdate turns "0" into "1", and only rows
            // marked "1" are saved.
            e.Layout.Bands[0].Columns[9].Hidden = true;
            e.Layout.Override.AllowRowFiltering = DefaultableBoolean.True;
            e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.RowAndCell;
            e.Layout.Override.FilterUIType = FilterUIType.FilterRow;
            e.Layout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
            e.Layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
        }

        /// <summary>
        /// After OK, deletes the OrgAddress record itself by id, not just its link to this project.
        /// This is unlike btnAddressRemove_Click, which deletes from Org_Project_Address. The grid
        /// reloads whether or not the user confirmed.
        /// </summary>
        private void uwgOrgAddress_ClickCellButton(object sender, CellEventArgs e) {
            // The connection string is fetched before the prompt, so it is also built when the
            // user cancels.
            DbConnection Db = DbConnection.GetDbConnection();
            string strConnString = Db.DbConnectionString;
            DialogResult result = MessageBox.Show("You are about to remove the selected organization address ? ", "Remove Organization Address Warning", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK) {
                SqlHelper.ExecuteNonQuery(strConnString, System.Data.CommandType.Text,
                    "delete from OrgAddress where OrgAddressID = @OrgAddressId",
                    new SqlParameter("@OrgAddressId", System.Convert.ToInt32(this.uwgOrgAddress.ActiveRow.Cells[8].Value)));
            }
            this.LoadOrgAddress();
        }

        /// <summary>
        /// Full reload, organizations first.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e) {
            this.LoadOrg();
            this.LoadContacts();
            this.LoadOrgAddress();
            this.LoadProjectRole();
        }
       
        /// <summary>
        /// Three-way prompt. Yes opens NewOrganization in "address" mode with address id 0 for the
        /// active organization. No opens LinkOrg for that organization, to link an existing
        /// address. Cancel opens nothing. The addresses and contacts reload right after, in every
        /// case.
        /// </summary>
        private void btnAddAddress_Click(object sender, System.EventArgs e) {           
            // The cast runs before the null-id check, so it is evaluated even when the method
            // returns early.
            Form1 formMain = (Form1)this.ParentForm.MdiParent;
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            DialogResult result = MessageBox.Show("This will add a new organization address-have you confirmed that it\ndoes not already exist ?",
                "New Org Address Warning", MessageBoxButtons.YesNoCancel);
            if (result == DialogResult.Yes) {
                NewOrganization formOrg = new NewOrganization("address", "project", 0, System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value));
                formMain.OpenForm(formOrg, "Add Organization Address");
            }
            else if (result == DialogResult.No) {
                LinkOrg formOrg = new LinkOrg(System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value));
                formMain.OpenForm(formOrg, "Link Organization");
            }
            this.LoadOrgAddress();
            this.LoadContacts();
        }

        /// <summary>
        /// Deletes the Org_Project_Address link for GlobalSettings.projectId for each selected
        /// address row and keeps the OrgAddress records. No confirmation is shown. For example,
        /// rows 0 and 2 selected send two DELETE statements, and no selection sends none, though
        /// the grids still reload.
        /// </summary>
        private void btnAddressRemove_Click(object sender, System.EventArgs e) {            
            for (int i = 0; i < this.uwgOrgAddress.Rows.Count; i++) {
                if (this.uwgOrgAddress.Rows[i].Selected) {
                    DbConnection Db = DbConnection.GetDbConnection();
                    string strConnString = Db.DbConnectionString;
                    SqlHelper.ExecuteNonQuery(strConnString, System.Data.CommandType.Text,
                        "delete from Org_Project_Address where (OrgAddressId = @OrgAddressId and ProjectId = @ProjectId)",
                        new SqlParameter("@OrgAddressId", System.Convert.ToInt32(this.uwgOrgAddress.Rows[i].Cells[8].Value)),
                        new SqlParameter("@ProjectId", GlobalSettings.projectId));
                }
            }
            this.LoadOrgAddress();
            this.LoadContacts();
        }

        /// <summary>
        /// Same sequence as the organization cell button: unlink, then a full reload.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e) {
            RemoveOrg();
            this.LoadOrg();
            this.LoadContacts();
            this.LoadOrgAddress();
            this.LoadProjectRole(); 
        }

        /// <summary>
        /// Opens LinkOrg with id 0 and reloads the organizations right after OpenForm returns.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e) {            
            Form1 formMain = (Form1)this.ParentForm.MdiParent;
            LinkOrg formOrg = new LinkOrg(0);
            formOrg.MdiParent = formMain;
            formMain.OpenForm(formOrg, "Add Organization");
            this.LoadOrg();
        }

        /// <summary>
        /// Needs an organization id. Opens CreateContact with contact id 0 in "addlink" mode for
        /// that organization, then reloads the contacts.
        /// </summary>
        private void btnContactAdd_Click(object sender, System.EventArgs e) {            
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            int conId = 0;
            Int32 orgId = System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value);
            CreateContact formCon = new CreateContact(conId, "addlink", orgId, "project");
            Form1 formMain = (Form1)this.ParentForm.MdiParent;
            formMain.OpenForm(formCon, "Add Contact");
            this.LoadContacts();
        }

        /// <summary>
        /// Deletes the Contact_Project link for each selected contact in the global project and
        /// leaves the contact records. No confirmation is shown. Contact ids are read by column
        /// name, so a change in the column order does not affect this delete.
        /// </summary>
        private void btnContactRemove_Click(object sender, System.EventArgs e) {
            for (int i = 0; i < this.uwgContacts.Rows.Count; i++) {
                if (this.uwgContacts.Rows[i].Selected) {
                    DbConnection Db = DbConnection.GetDbConnection();
                    string strConnString = Db.DbConnectionString;
                    SqlHelper.ExecuteNonQuery(strConnString, System.Data.CommandType.Text,
                        "DELETE Contact_Project where (ContactID = @ContactId and ProjectId = @ProjectId)",
                        new SqlParameter("@ContactId", System.Convert.ToInt32(this.uwgContacts.Rows[i].Cells["ContactId"].Value)),
                        new SqlParameter("@ProjectId", GlobalSettings.projectId));
                }
            }
            this.LoadContacts();
        }

        /// <summary>
        /// Runs after any cell update in the address grid. The zip, phone and fax of the active row
        /// are all checked every time, not just the cell that changed. Invalid values are reported
        /// and set to "". The row's marker is then turned from "0" to "1", so Leave and
        /// saveOrgAddressGrid treat it as edited.
        /// </summary>
        private void uwgOrgAddress_AfterCellUpdate(object sender, CellEventArgs e) {
            // Accepts 5 digits, 5+4 digits with a hyphen, or 9 digits in a row. For example,
            // "95814", "95814-1234" and "958141234" pass, while "9581" fails.
            string zipPattern = "^(\\d{5}-\\d{4}|\\d{5}|\\d{9})$";
            // Parentheses around the area code are optional, but each of the two separators must
            // be one "-" or a space. For example, "916-555-1234" and "(916) 555-1234" both match.
            string pString = @"^\(?(\d{3})\)?[- ](\d{3})[- ](\d{4})$";
            // Parentheses are required here and separators are optional. For example,
            // "(916)5551234" matches.
            string ppString = @"^\((\d{3})\)[- ]?(\d{3})[- ]?(\d{4})$";

            /* verify zip */
            if (this.uwgOrgAddress.ActiveRow.Cells[5].Value.ToString() != String.Empty) {
                // A zip that fails is cleared rather than kept, so the saved value is either valid
                // or empty.
                if (!System.Text.RegularExpressions.Regex.IsMatch(this.uwgOrgAddress.ActiveRow.Cells[5].Value.ToString(), zipPattern)) {
                    MessageBox.Show("Invalid Zip Code !!", "Data Entry Error", MessageBoxButtons.OK);
                    this.uwgOrgAddress.ActiveRow.Cells[5].Value = "";
                }

            }
            /* Verify & format phone number */
            if (this.uwgOrgAddress.ActiveRow.Cells[6].Value.ToString() != String.Empty) {
                // A number matching either strict pattern is kept exactly as typed. Only input
                // that matches the looser pattern alone is reformatted.
                if (!System.Text.RegularExpressions.Regex.IsMatch(this.uwgOrgAddress.ActiveRow.Cells[6].Value.ToString(), ppString)) {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(this.uwgOrgAddress.ActiveRow.Cells[6].Value.ToString(), pString)) {
                        // The looser pattern also allows one separator or none. Such input is
                        // rebuilt from its digit groups, so "9165551234" becomes "(916) 555 1234".
                        string pattern = @"^\(?(\d{3})\)?[- ]?(\d{3})[- ]?(\d{4})$";
                        // Input that fails even the loose pattern, such as the seven-digit
                        // "555-1234", is reported and cleared.
                        if (!System.Text.RegularExpressions.Regex.IsMatch(this.uwgOrgAddress.ActiveRow.Cells[6].Value.ToString(), pattern)) {
                            MessageBox.Show("Invalid Phone Number !!", "Data Entry Error", MessageBoxButtons.OK);
                            this.uwgOrgAddress.ActiveRow.Cells[6].Value = "";
                        } else {
                            // Rebuilds the value from the three captured digit groups.
                            this.uwgOrgAddress.ActiveRow.Cells[6].Value = System.Text.RegularExpressions.Regex.Replace(this.uwgOrgAddress.ActiveRow.Cells[6].Value.ToString(), pattern, "($1) $2 $3");
                        }
                    }
                }
            }
            /* Verify & format Fax number */
            if (this.uwgOrgAddress.ActiveRow.Cells[7].Value.ToString() != String.Empty) {
                // The fax in column 7 goes through the same three-step check and reformat as the
                // phone.
                if (!System.Text.RegularExpressions.Regex.IsMatch(this.uwgOrgAddress.ActiveRow.Cells[7].Value.ToString(), ppString)) {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(this.uwgOrgAddress.ActiveRow.Cells[7].Value.ToString(), pString)) {
                        string pattern = @"^\(?(\d{3})\)?[- ]?(\d{3})[- ]?(\d{4})$";
                        if (!System.Text.RegularExpressions.Regex.IsMatch(this.uwgOrgAddress.ActiveRow.Cells[7].Value.ToString(), pattern)) {
                            MessageBox.Show("Invalid Fax Number !!", "Data Entry Error", MessageBoxButtons.OK);
                            this.uwgOrgAddress.ActiveRow.Cells[7].Value = "";
                        } else {
                            this.uwgOrgAddress.ActiveRow.Cells[7].Value = System.Text.RegularExpressions.Regex.Replace(this.uwgOrgAddress.ActiveRow.Cells[7].Value.ToString(), pattern, "($1) $2 $3");
                        }
                    }
                }
            }
            // Only "0" is turned into "1". A row already marked stays marked, and any other value
            // is left as it is.
            if (this.uwgOrgAddress.ActiveRow.Cells[9].Value.ToString() == "0") {
                this.uwgOrgAddress.ActiveRow.Cells[9].Value = "1";
            }
        }

        /// <summary>
        /// For each address row marked "1", sends one UPDATE of the OrgAddress fields from columns
        /// 1 to 7, keyed by the id in column 8. Values are sent as ToString, so DBNull cells are
        /// written as empty strings. Afterwards the dirty flag is cleared and the addresses and
        /// contacts reload from the database.
        /// </summary>
        private void saveOrgAddressGrid() {
            DbConnection Db = DbConnection.GetDbConnection();
            string strConnString = Db.DbConnectionString;
            for (int i = 0; i < this.uwgOrgAddress.Rows.Count; i++) {
                if (this.uwgOrgAddress.Rows[i].Cells[9].Value.ToString() == "1") {
                    SqlHelper.ExecuteNonQuery(strConnString, System.Data.CommandType.Text,
                    "UPDATE OrgAddress SET DepartmentOffice = @DepartmentOffice,Address = @Address,City = @City,State = @State,Zip = @Zip," +
                    "GeneralPhone = @GeneralPhone,GeneralFax = @GeneralFax where OrgAddressID = @OrgAddressId",
                    new SqlParameter("@DepartmentOffice", this.uwgOrgAddress.Rows[i].Cells[1].Value.ToString()),
                    new SqlParameter("@Address", this.uwgOrgAddress.Rows[i].Cells[2].Value.ToString()),
                    new SqlParameter("@City", this.uwgOrgAddress.Rows[i].Cells[3].Value.ToString()),
                    new SqlParameter("@State", this.uwgOrgAddress.Rows[i].Cells[4].Value.ToString()),
                    new SqlParameter("@Zip", this.uwgOrgAddress.Rows[i].Cells[5].Value.ToString()),
                    new SqlParameter("@GeneralPhone", this.uwgOrgAddress.Rows[i].Cells[6].Value.ToString()),
                    new SqlParameter("@GeneralFax", this.uwgOrgAddress.Rows[i].Cells[7].Value.ToString()),
                    new SqlParameter("@OrgAddressId", System.Convert.ToInt32(this.uwgOrgAddress.Rows[i].Cells[8].Value)));
                }
            }
            // Reset before the reload, so the next Leave starts from a fresh scan of the markers.
            this.blnDataDirty = false;
            this.LoadOrgAddress();
            this.LoadContacts();
        }

        // save grid edits
        private void MasterContacts_Leave(object sender, System.EventArgs e) {
            // Runs when focus leaves the control. Pending role checks are offered for saving
            // first, then the address grid is scanned for rows marked "1".
            if (this.blnRoleChange && DialogResult.Yes == MessageBox.Show("Save role changes?", "Role Changes", MessageBoxButtons.YesNo)) {
                this.SaveProjectRole();
            }
            // Any single marked row is enough to set the flag. For example, markers "0","1","0"
            // set it.
            for (int i = 0; i < this.uwgOrgAddress.Rows.Count; i++) {
                if (this.uwgOrgAddress.Rows[i].Cells[9].Value.ToString() == "1") {
                    this.blnDataDirty = true;
                }
            }
            if (this.blnDataDirty) {
                DialogResult result = MessageBox.Show("Data has been changed in Organization Address Grid. Do You want to save changes ?", "Data Change Warning", MessageBoxButtons.YesNo);
                // Yes writes the marked rows. No reloads the addresses from the database, which
                // drops the typed values and their markers.
                if (result == DialogResult.Yes) {
                    saveOrgAddressGrid();
                    this.blnDataDirty = false;
                } else {
                    this.blnDataDirty = false;
                    this.LoadOrgAddress();
                }
            }
        }

        /// <summary>
        /// Saves the marked address rows directly, without a prompt.
        /// </summary>
        private void btnEditAddress_Click(object sender, System.EventArgs e) {
            saveOrgAddressGrid();
        }       
     
        #endregion 

        #region UI Events

        /// <summary>
        /// Column 0 is the editable Include check box, column 1 is the read-only role name, and
        /// column 2 is the hidden role id that SaveProjectRole collects.
        /// </summary>
        private void uwgProjectRole_InitializeLayout(object sender, InitializeLayoutEventArgs e) {
            e.Layout.Bands[0].Columns[0].Width = 70;
            e.Layout.Bands[0].Columns[0].Header.Caption = "Include";
            e.Layout.Bands[0].Columns[0].CellActivation = Activation.AllowEdit;
            e.Layout.Bands[0].Columns[0].Style = ColumnStyle.CheckBox;
            e.Layout.Bands[0].Columns[1].Width = 150;
            e.Layout.Bands[0].Columns[1].Header.Caption = "Organization Project Role";
            e.Layout.Bands[0].Columns[1].CellActivation = Activation.NoEdit;

            e.Layout.Bands[0].Columns[2].Hidden = true;

        }

        // Delete the project role
        private void btnRemoveRole_Click(object sender, EventArgs e) {
            // Returns when the active organization has no id.
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            DbConnection Db = DbConnection.GetDbConnection();
            string strConnString = Db.DbConnectionString;

            // With more than one role row, the Org_ProjectRole row for this project, organization
            // and active role is deleted. With one row or fewer, that row is kept and its
            // ProjectRoleId is set to NULL, so the organization keeps its project row without a
            // role.
            if(this.uwgProjectRole.Rows.Count > 1) {
                SqlHelper.ExecuteNonQuery(strConnString, System.Data.CommandType.Text,
                    "delete from Org_ProjectRole where (ProjectId = @ProjectId and OrgId = @OrgId and ProjectRoleId = @ProjectRoleId)",
                    new SqlParameter("@ProjectId", GlobalSettings.projectId),
                    new SqlParameter("@OrgId", System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value)),
                    new SqlParameter("@ProjectRoleId", System.Convert.ToInt32(this.uwgProjectRole.ActiveRow.Cells[2].Value)));
            } else {
                SqlHelper.ExecuteNonQuery(strConnString, System.Data.CommandType.Text,
                    "Update Org_ProjectRole SET ProjectRoleId = NULL where (ProjectId = @ProjectId and OrgId = @OrgId and ProjectRoleId = @ProjectRoleId)",
                    new SqlParameter("@ProjectId", GlobalSettings.projectId),
                    new SqlParameter("@OrgId", System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value)),
                    new SqlParameter("@ProjectRoleId", System.Convert.ToInt32(this.uwgProjectRole.ActiveRow.Cells[2].Value)));
            }
            this.LoadProjectRole();
        }

        /// <summary>
        /// Needs an organization id. Opens the ProjectRole dialog modally for that organization,
        /// then reloads the roles. Unsaved role checks are lost by that reload without a prompt.
        /// </summary>
        private void btnAddRole_Click(object sender, System.EventArgs e) {
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            ProjectRole frm = new ProjectRole(System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value));
            frm.ShowDialog();
            this.LoadProjectRole();
        }

        private void uwgOrgAddress_CellChange(object sender, CellEventArgs e) {
          
        }

        /// <summary>
        /// Releasing Shift reloads all four grids. This drops unsaved role checks and typed address
        /// values without a prompt.
        /// </summary>
        private void MasterContacts_KeyUp(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.ShiftKey) {
                this.LoadOrg();
                this.LoadContacts();
                this.LoadOrgAddress();
                this.LoadProjectRole();
            }
        }

        private void uwgOrgAddress_AfterCellActivate(object sender, EventArgs e) {

        }

        /// <summary>
        /// Writes only when there is a pending change and roleOrgId names a loaded organization. It
        /// collects the column 2 role ids of rows whose Include cell text is "1" into a
        /// comma-separated list. For example, ids 4, 7 and 9 with Include values 1, 0 and 1 give
        /// "4,9", and no included rows give "". The list goes to OrgProjectRoleSave, then the flag
        /// is cleared and the hosting ProjectForm refreshes its page.
        /// </summary>
        private void SaveProjectRole() {
            if (this.blnRoleChange) {
                if (this.roleOrgId != 0) {
                    String roleIds = "";
                    // save
                    for (int i = 0; i < this.uwgProjectRole.Rows.Count; i++) {
                        if (this.uwgProjectRole.Rows[i].Cells[0].Value.ToString() == "1") {
                            // A comma is added only before the second and later ids, so the list
                            // has no leading or trailing separator.
                            roleIds = roleIds + (roleIds == String.Empty ? "" : ",") + this.uwgProjectRole.Rows[i].Cells[2].Value.ToString();
                        }
                    }
                    ProjectData.OrgProjectRoleSave(this.roleOrgId, GlobalSettings.projectId, roleIds);
                    this.blnRoleChange = false;
                    ProjectForm formProject = (ProjectForm)this.ParentForm;
                    // The cast requires the hosting form to be a ProjectForm.
                    formProject.RefreshProjectPage();            
                }
            }
        }

        /// <summary>
        /// Does nothing unless a role cell has changed since the last load or save.
        /// </summary>
        private void btnSaveRole_Click(object sender, EventArgs e) {
            this.SaveProjectRole();
        }

        /// <summary>
        /// Opens the Organizations form in "project" mode with the active organization id.
        /// btnLinkOrg_Click passes null instead. The DBNull case has already returned above, so
        /// orgId is set whenever the active row's value is not null.
        /// </summary>
        private void btnLinkOrgAddress_Click(object sender, EventArgs e) {
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            Form1 formMain = (Form1)this.ParentForm.MdiParent;
            int? orgId = null;
            if (this.uwgOrg.ActiveRow != null && this.uwgOrg.ActiveRow.Cells[3].Value != null) 
                orgId = Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value);
            Organizations formOrg = new Organizations("project", orgId);
            formOrg.MdiParent = formMain;
            formMain.OpenForm(formOrg, "Link Organization Address");
        }

        /// <summary>
        /// After the warning that addresses are shared across projects, opens NewOrganization in
        /// "update" mode with the address id from column 8 and the organization id. The argument
        /// order matches the four-argument call in btnAddAddress_Click.
        /// </summary>
        private void btnEditOrgAddress_Click(object sender, EventArgs e) {
            if (this.uwgOrg.ActiveRow.Cells[3].Value == DBNull.Value) {
                return;
            }
            DialogResult result = MessageBox.Show("BE CAREFUL about making changes! Any changes to this org address will affect all other project linked to it.", "Edit Org Address Warning", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK) {
                Form1 formMain = (Form1)this.ParentForm.MdiParent;
                Int32 orgAddressId = System.Convert.ToInt32(this.uwgOrgAddress.ActiveRow.Cells[8].Value);
                Int32 orgId = System.Convert.ToInt32(this.uwgOrg.ActiveRow.Cells[3].Value);
                NewOrganization formOrgAddress = new NewOrganization("update", "project", orgAddressId, orgId);
                formOrgAddress.MdiParent = formMain;
                formMain.OpenForm(formOrgAddress, "Edit Organization Address");
            }                           
        }

        /// <summary>
        /// Any updated cell in the role grid marks the roles as changed, so the next organization
        /// change or Leave asks the user to save them.
        /// </summary>
        private void uwgProjectRole_AfterCellUpdate(object sender, CellEventArgs e) {
            this.blnRoleChange = true;
        }

        /// <summary>
        /// Shows every contact of the global project in a modal GridSelect, with column 0 hidden,
        /// three column widths set and Select All hidden. Nothing is read back after the dialog
        /// closes.
        /// </summary>
        private void btnAllContacts_Click(object sender, EventArgs e) {
            GridSelect grid = new GridSelect();
            grid.lblTitle.Text = "All Contacts for Project";
            grid.DataSet(ProjectData.ProjectContacts(GlobalSettings.projectId));
            grid.Width = 950;
            grid.btnSelectAll.Visible = false;
            grid.ColumnHide(0);
            grid.ColumnWidth(1, 160);
            grid.ColumnWidth(3, 200);
            grid.ColumnWidth(4, 200);
            grid.ShowDialog();

        }

        #endregion 

        #region Component Designer generated code

        /// <summary>
        /// Disposes the components container when disposing from code and the container exists,
        /// then lets the base control release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: it creates the controls, places them and wires their events. Event
        /// wiring here is the only link between the handlers and the controls. Add New
        /// Organization, Add New Contact and Save Org Address start invisible. BeginInit/EndInit
        /// and SuspendLayout/ResumeLayout batch the setup so layout runs once at the end.
        /// </summary>
        private void InitializeComponent() {
            this.uwgOrg = new UltraGrid();
            this.uwgContacts = new UltraGrid();
            this.btnEditContact = new Button();
            this.btnLinkContact = new Button();
            this.btnEditOrg = new Button();
            this.btnLinkOrg = new Button();
            this.uwgOrgAddress = new UltraGrid();
            this.btnRefresh = new Button();
            this.label1 = new Label();
            this.btnRemove = new Button();
            this.btnAdd = new Button();
            this.label2 = new Label();
            this.btnContactRemove = new Button();
            this.btnContactAdd = new Button();
            this.btnAddAddress = new Button();
            this.btnAddressRemove = new Button();
            this.btnEditAddress = new Button();
            this.uwgProjectRole = new UltraGrid();
            this.btnSaveRole = new Button();
            this.btnLinkOrgAddress = new Button();
            this.btnEditOrgAddress = new Button();
            this.btnAllContacts = new Button();
            ((ISupportInitialize)(this.uwgOrg)).BeginInit();
            ((ISupportInitialize)(this.uwgContacts)).BeginInit();
            ((ISupportInitialize)(this.uwgOrgAddress)).BeginInit();
            ((ISupportInitialize)(this.uwgProjectRole)).BeginInit();
            this.SuspendLayout();
            // 
            // uwgOrg
            // 
            this.uwgOrg.Cursor = Cursors.Hand;
            this.uwgOrg.Font = new Font("Arial", 8F);
            this.uwgOrg.Location = new Point(15, 19);
            this.uwgOrg.Name = "uwgOrg";
            this.uwgOrg.Size = new Size(688, 177);
            this.uwgOrg.TabIndex = 3;
            this.uwgOrg.Text = "Organization";
            this.uwgOrg.MouseDown += new MouseEventHandler(this.uwgOrg_MouseDown);
            this.uwgOrg.ClickCellButton += new CellEventHandler(this.uwgOrg_ClickCellButton);
            this.uwgOrg.InitializeLayout += new InitializeLayoutEventHandler(this.uwgOrg_InitializeLayout_1);
            this.uwgOrg.AfterRowActivate += new EventHandler(this.uwgOrg_AfterRowActivate_1);
            // 
            // uwgContacts
            // 
            this.uwgContacts.Cursor = Cursors.Hand;
            this.uwgContacts.Font = new Font("Arial", 8F);
            this.uwgContacts.Location = new Point(15, 255);
            this.uwgContacts.Name = "uwgContacts";
            this.uwgContacts.Size = new Size(957, 168);
            this.uwgContacts.TabIndex = 4;
            this.uwgContacts.Text = "Contacts";
            this.uwgContacts.ClickCellButton += new CellEventHandler(this.uwgContacts_ClickCellButton);
            this.uwgContacts.InitializeLayout += new InitializeLayoutEventHandler(this.uwgContacts_InitializeLayout_1);
            // 
            // btnEditContact
            // 
            this.btnEditContact.Location = new Point(197, 446);
            this.btnEditContact.Name = "btnEditContact";
            this.btnEditContact.Size = new Size(155, 23);
            this.btnEditContact.TabIndex = 79;
            this.btnEditContact.Text = "Edit Contact";
            this.btnEditContact.UseVisualStyleBackColor = true;
            this.btnEditContact.Click += new EventHandler(this.btnEditContact_Click);
            // 
            // btnLinkContact
            // 
            this.btnLinkContact.Location = new Point(22, 446);
            this.btnLinkContact.Name = "btnLinkContact";
            this.btnLinkContact.Size = new Size(155, 23);
            this.btnLinkContact.TabIndex = 78;
            this.btnLinkContact.Text = "Link Contact to Project";
            this.btnLinkContact.UseVisualStyleBackColor = true;
            this.btnLinkContact.Click += new EventHandler(this.btnLinkContact_Click);
            // 
            // btnEditOrg
            // 
            this.btnEditOrg.Location = new Point(197, 219);
            this.btnEditOrg.Name = "btnEditOrg";
            this.btnEditOrg.Size = new Size(155, 23);
            this.btnEditOrg.TabIndex = 77;
            this.btnEditOrg.Text = "Edit Organization";
            this.btnEditOrg.UseVisualStyleBackColor = true;
            this.btnEditOrg.Click += new EventHandler(this.btnEditOrg_Click);
            // 
            // btnLinkOrg
            // 
            this.btnLinkOrg.Location = new Point(22, 219);
            this.btnLinkOrg.Name = "btnLinkOrg";
            this.btnLinkOrg.Size = new Size(155, 23);
            this.btnLinkOrg.TabIndex = 76;
            this.btnLinkOrg.Text = "Link Organization to Project";
            this.btnLinkOrg.UseVisualStyleBackColor = true;
            this.btnLinkOrg.Click += new EventHandler(this.btnLinkOrg_Click);
            // 
            // uwgOrgAddress
            // 
            this.uwgOrgAddress.Cursor = Cursors.Hand;
            this.uwgOrgAddress.Font = new Font("Arial", 8F);
            this.uwgOrgAddress.Location = new Point(15, 481);
            this.uwgOrgAddress.Name = "uwgOrgAddress";
            this.uwgOrgAddress.Size = new Size(957, 152);
            this.uwgOrgAddress.TabIndex = 6;
            this.uwgOrgAddress.Text = "Organization Address";
            this.uwgOrgAddress.AfterCellUpdate += new CellEventHandler(this.uwgOrgAddress_AfterCellUpdate);
            this.uwgOrgAddress.AfterCellActivate += new EventHandler(this.uwgOrgAddress_AfterCellActivate);
            this.uwgOrgAddress.ClickCellButton += new CellEventHandler(this.uwgOrgAddress_ClickCellButton);
            this.uwgOrgAddress.InitializeLayout += new InitializeLayoutEventHandler(this.uwgOrgAddress_InitializeLayout);
            this.uwgOrgAddress.CellChange += new CellEventHandler(this.uwgOrgAddress_CellChange);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(801, 639);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(95, 23);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Refresh Page";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 201);
            this.label1.Name = "label1";
            this.label1.Size = new Size(377, 13);
            this.label1.TabIndex = 81;
            this.label1.Text = "Before clicking the buttons below, first select an organization in the grid above.";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(371, 219);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(155, 23);
            this.btnRemove.TabIndex = 82;
            this.btnRemove.Text = "Unlink Organization";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(542, 218);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(155, 23);
            this.btnAdd.TabIndex = 83;
            this.btnAdd.Text = "Add New Organization";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 426);
            this.label2.Name = "label2";
            this.label2.Size = new Size(350, 13);
            this.label2.TabIndex = 84;
            this.label2.Text = "Before clicking the buttons below, first select a contact in the grid above.";
            // 
            // btnContactRemove
            // 
            this.btnContactRemove.Location = new Point(374, 446);
            this.btnContactRemove.Name = "btnContactRemove";
            this.btnContactRemove.Size = new Size(155, 23);
            this.btnContactRemove.TabIndex = 13;
            this.btnContactRemove.Text = "Unlink Contact";
            this.btnContactRemove.UseVisualStyleBackColor = true;
            this.btnContactRemove.Click += new EventHandler(this.btnContactRemove_Click);
            // 
            // btnContactAdd
            // 
            this.btnContactAdd.Location = new Point(741, 446);
            this.btnContactAdd.Name = "btnContactAdd";
            this.btnContactAdd.Size = new Size(155, 23);
            this.btnContactAdd.TabIndex = 86;
            this.btnContactAdd.Text = "Add New Contact";
            this.btnContactAdd.UseVisualStyleBackColor = true;
            this.btnContactAdd.Visible = false;
            this.btnContactAdd.Click += new EventHandler(this.btnContactAdd_Click);
            // 
            // btnAddAddress
            // 
            this.btnAddAddress.Location = new Point(197, 639);
            this.btnAddAddress.Name = "btnAddAddress";
            this.btnAddAddress.Size = new Size(155, 23);
            this.btnAddAddress.TabIndex = 16;
            this.btnAddAddress.Text = "Add New Org Address";
            this.btnAddAddress.UseVisualStyleBackColor = true;
            this.btnAddAddress.Click += new EventHandler(this.btnAddAddress_Click);
            // 
            // btnAddressRemove
            // 
            this.btnAddressRemove.Location = new Point(548, 639);
            this.btnAddressRemove.Name = "btnAddressRemove";
            this.btnAddressRemove.Size = new Size(155, 23);
            this.btnAddressRemove.TabIndex = 17;
            this.btnAddressRemove.Text = "Unlink Org Address";
            this.btnAddressRemove.UseVisualStyleBackColor = true;
            this.btnAddressRemove.Click += new EventHandler(this.btnAddressRemove_Click);
            // 
            // btnEditAddress
            // 
            this.btnEditAddress.Location = new Point(657, 668);
            this.btnEditAddress.Name = "btnEditAddress";
            this.btnEditAddress.Size = new Size(155, 23);
            this.btnEditAddress.TabIndex = 18;
            this.btnEditAddress.Text = "Save Org Address";
            this.btnEditAddress.UseVisualStyleBackColor = true;
            this.btnEditAddress.Visible = false;
            this.btnEditAddress.Click += new EventHandler(this.btnEditAddress_Click);
            // 
            // uwgProjectRole
            // 
            this.uwgProjectRole.Cursor = Cursors.Hand;
            this.uwgProjectRole.Font = new Font("Arial", 8F);
            this.uwgProjectRole.Location = new Point(719, 19);
            this.uwgProjectRole.Name = "uwgProjectRole";
            this.uwgProjectRole.Size = new Size(255, 177);
            this.uwgProjectRole.TabIndex = 91;
            this.uwgProjectRole.Text = "Organization Project Role";
            this.uwgProjectRole.AfterCellUpdate += new CellEventHandler(this.uwgProjectRole_AfterCellUpdate);
            this.uwgProjectRole.InitializeLayout += new InitializeLayoutEventHandler(this.uwgProjectRole_InitializeLayout);
            // 
            // btnSaveRole
            // 
            this.btnSaveRole.Location = new Point(804, 220);
            this.btnSaveRole.Name = "btnSaveRole";
            this.btnSaveRole.Size = new Size(75, 23);
            this.btnSaveRole.TabIndex = 8;
            this.btnSaveRole.Text = "Save";
            this.btnSaveRole.UseVisualStyleBackColor = true;
            this.btnSaveRole.Click += new EventHandler(this.btnSaveRole_Click);
            // 
            // btnLinkOrgAddress
            // 
            this.btnLinkOrgAddress.Location = new Point(17, 639);
            this.btnLinkOrgAddress.Name = "btnLinkOrgAddress";
            this.btnLinkOrgAddress.Size = new Size(155, 23);
            this.btnLinkOrgAddress.TabIndex = 95;
            this.btnLinkOrgAddress.Text = "Link Org Address to Project";
            this.btnLinkOrgAddress.UseVisualStyleBackColor = true;
            this.btnLinkOrgAddress.Click += new EventHandler(this.btnLinkOrgAddress_Click);
            // 
            // btnEditOrgAddress
            // 
            this.btnEditOrgAddress.Location = new Point(377, 639);
            this.btnEditOrgAddress.Name = "btnEditOrgAddress";
            this.btnEditOrgAddress.Size = new Size(138, 23);
            this.btnEditOrgAddress.TabIndex = 96;
            this.btnEditOrgAddress.Text = "Edit Org Address";
            this.btnEditOrgAddress.UseVisualStyleBackColor = true;
            this.btnEditOrgAddress.Click += new EventHandler(this.btnEditOrgAddress_Click);
            // 
            // btnAllContacts
            // 
            this.btnAllContacts.Location = new Point(542, 446);
            this.btnAllContacts.Name = "btnAllContacts";
            this.btnAllContacts.Size = new Size(155, 23);
            this.btnAllContacts.TabIndex = 14;
            this.btnAllContacts.Text = "Show All Contacts";
            this.btnAllContacts.UseVisualStyleBackColor = true;
            this.btnAllContacts.Click += new EventHandler(this.btnAllContacts_Click);
            // 
            // MasterContacts
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.btnAllContacts);
            this.Controls.Add(this.btnEditOrgAddress);
            this.Controls.Add(this.btnLinkOrgAddress);
            this.Controls.Add(this.btnSaveRole);
            this.Controls.Add(this.uwgProjectRole);
            this.Controls.Add(this.btnEditAddress);
            this.Controls.Add(this.btnAddAddress);
            this.Controls.Add(this.btnContactAdd);
            this.Controls.Add(this.btnContactRemove);
            this.Controls.Add(this.btnAddressRemove);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnEditContact);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnLinkContact);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.uwgOrgAddress);
            this.Controls.Add(this.btnLinkOrg);
            this.Controls.Add(this.btnEditOrg);
            this.Controls.Add(this.uwgContacts);
            this.Controls.Add(this.uwgOrg);
            this.Name = "MasterContacts";
            this.Size = new Size(1005, 1024);
            this.Leave += new EventHandler(this.MasterContacts_Leave);
            this.KeyUp += new KeyEventHandler(this.MasterContacts_KeyUp);
            ((ISupportInitialize)(this.uwgOrg)).EndInit();
            ((ISupportInitialize)(this.uwgContacts)).EndInit();
            ((ISupportInitialize)(this.uwgOrgAddress)).EndInit();
            ((ISupportInitialize)(this.uwgProjectRole)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
