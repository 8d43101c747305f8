using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA.Contract;
using RALTEZA.Data;
using RALTEZA.Project;

namespace RALTEZA
{
	/// <summary>
	/// The MDI parent. Its main menu opens the screens that no other screen opens, and its
	/// public methods let the child windows open further windows inside it.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miProject;
		private System.Windows.Forms.MenuItem miFindProject;
		private System.Windows.Forms.MenuItem miOpenProject;
		private System.Windows.Forms.MenuItem miNewProject;
		private System.Windows.Forms.MenuItem miSeparator1;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miOrganizations;
		private System.Windows.Forms.MenuItem miMasterOrganizations;
		private System.Windows.Forms.MenuItem miContracts;
		private System.Windows.Forms.MenuItem miAmendmentsLog;
		private System.Windows.Forms.MenuItem miCompleteContractLog;
		private System.Windows.Forms.MenuItem miFundSubstitute;
		private System.Windows.Forms.MenuItem miAdmin;
		private System.Windows.Forms.MenuItem miCities;
		private System.Windows.Forms.MenuItem miCounties;
		private System.Windows.Forms.MenuItem miRegions;
		private System.Windows.Forms.MenuItem miProjectStatus;
		private System.Windows.Forms.MenuItem miDynamicMultiSelects;
		private System.Windows.Forms.MenuItem miWindow;

		/// <summary>
		/// The project whose window last came to the front.
		/// </summary>
		private int currentProjectFocus = 0;

		public Form1()
		{
			InitializeComponent();
			GlobalSettings.mainFormHandle = this;
			// Under Mono only Activate raises MdiChildActivate; the Window menu, Ctrl+F6, a click and closing
			// the front window bring a child to the front by laying out the MDI client.
			foreach (Control control in this.Controls)
			{
				if (control is MdiClient)
				{
					control.Layout += new LayoutEventHandler(this.Form1_MdiChildActivate);
				}
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miProject = new System.Windows.Forms.MenuItem("&Project");
			this.miFindProject = new System.Windows.Forms.MenuItem("&Find Project...", new System.EventHandler(this.miFindProject_Click));
			this.miOpenProject = new System.Windows.Forms.MenuItem("&Open Project...", new System.EventHandler(this.miOpenProject_Click));
			this.miNewProject = new System.Windows.Forms.MenuItem("&New Project...", new System.EventHandler(this.miNewProject_Click));
			this.miSeparator1 = new System.Windows.Forms.MenuItem("-");
			this.miExit = new System.Windows.Forms.MenuItem("E&xit", new System.EventHandler(this.miExit_Click));
			this.miOrganizations = new System.Windows.Forms.MenuItem("O&rganizations");
			this.miMasterOrganizations = new System.Windows.Forms.MenuItem("&Master Organization List", new System.EventHandler(this.miMasterOrganizations_Click));
			this.miContracts = new System.Windows.Forms.MenuItem("&Contracts");
			this.miAmendmentsLog = new System.Windows.Forms.MenuItem("New Contracts and &Amendments Log", new System.EventHandler(this.miAmendmentsLog_Click));
			this.miCompleteContractLog = new System.Windows.Forms.MenuItem("&Complete Contract Log", new System.EventHandler(this.miCompleteContractLog_Click));
			this.miFundSubstitute = new System.Windows.Forms.MenuItem("&Substitute Funds...", new System.EventHandler(this.miFundSubstitute_Click));
			this.miAdmin = new System.Windows.Forms.MenuItem("&Administration");
			this.miCities = new System.Windows.Forms.MenuItem("C&ities", new System.EventHandler(this.miCities_Click));
			this.miCounties = new System.Windows.Forms.MenuItem("C&ounties", new System.EventHandler(this.miCounties_Click));
			this.miRegions = new System.Windows.Forms.MenuItem("&Regions", new System.EventHandler(this.miRegions_Click));
			this.miProjectStatus = new System.Windows.Forms.MenuItem("Project &Status", new System.EventHandler(this.miProjectStatus_Click));
			this.miDynamicMultiSelects = new System.Windows.Forms.MenuItem("&Dynamic MultiSelects", new System.EventHandler(this.miDynamicMultiSelects_Click));
			this.miWindow = new System.Windows.Forms.MenuItem("&Window");
			//
			// mainMenu1
			//
			this.miProject.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.miFindProject, this.miOpenProject, this.miNewProject, this.miSeparator1, this.miExit });
			this.miOrganizations.MenuItems.Add(this.miMasterOrganizations);
			this.miContracts.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.miAmendmentsLog, this.miCompleteContractLog, this.miFundSubstitute });
			this.miAdmin.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.miCities, this.miCounties, this.miRegions, this.miProjectStatus, this.miDynamicMultiSelects });
			this.miWindow.MdiList = true;
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.miProject, this.miOrganizations, this.miContracts, this.miAdmin, this.miWindow });
			//
			// Form1
			//
			this.ClientSize = new System.Drawing.Size(1024, 700);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RALTEZA";
			this.MdiChildActivate += new System.EventHandler(this.Form1_MdiChildActivate);
		}
		#endregion

		#region members the child windows call
		public int CurrentProjectFocus
		{
			get { return currentProjectFocus; }
			set { currentProjectFocus = value; }
		}

		/// <summary>
		/// Shows child as an MDI child titled title. When a child of the same type with that title is
		/// already open, that one is brought to the front instead and child is discarded.
		/// </summary>
		public void OpenForm(Form child, string title)
		{
			foreach (Form open in this.MdiChildren)
			{
				if (open != child && !open.IsDisposed && open.GetType() == child.GetType() && open.Text == title)
				{
					child.Dispose();
					BringChildToFront(open);
					return;
				}
			}
			// Some callers make the child an MDI child of this form before they call.
			if (child.MdiParent != this)
			{
				child.MdiParent = this;
			}
			child.Text = title;
			child.Show();
			BringChildToFront(child);
		}

		/// <summary>
		/// Opens the project's window, or brings it to the front when it is open already, and
		/// records the project among the user's recent projects.
		/// </summary>
		public void OpenProject(int projectId, string projectName)
		{
			ProjectForm form = FindProjectForm(projectId);
			if (form == null)
			{
				form = new ProjectForm(projectId);
				// The window closes itself when the project cannot be loaded.
				if (form.IsDisposed)
				{
					return;
				}
				if (form.Text.Length == 0)
				{
					form.Text = projectName;
				}
				form.MdiParent = this;
				form.Show();
			}
			currentProjectFocus = projectId;
			BringChildToFront(form);
			UserData.InsertRecentProjects(GlobalSettings.UserName, projectId);
		}

		/// <summary>
		/// The window of the project that last had the focus, else the active project window,
		/// else null.
		/// </summary>
		public void GetCurrentProject(out ProjectForm form)
		{
			form = FindProjectForm(currentProjectFocus);
			if (form == null)
			{
				form = this.ActiveMdiChild as ProjectForm;
			}
		}

		/// <summary>
		/// Opens the contract's window, or brings it to the front when it is open already.
		/// </summary>
		public void OpenContract(int contractId)
		{
			ShowContract(contractId);
		}

		/// <summary>
		/// Opens the contract with that number; a number that does not exist says so.
		/// </summary>
		public void OpenContract(string contractNumber)
		{
			object contractId = SqlHelper.ExecuteScalar(GlobalSettings.ConnectionString, CommandType.Text, "SELECT ContractId FROM ContractDetails WHERE ContractNumber = @ContractNumber", new SqlParameter("@ContractNumber", contractNumber));
			if (contractId == null || contractId == DBNull.Value)
			{
				MessageBox.Show("The Contract Number doesn't exist !!", "Error", MessageBoxButtons.OK);
				return;
			}
			ShowContract(Convert.ToInt32(contractId));
		}

		public void OpenMonitoring(int contractId)
		{
			ShowContract(contractId).ShowTab(ContractDetail.TabMonitoring);
		}

		public void OpenRepayment(int contractId)
		{
			ShowContract(contractId).ShowTab(ContractDetail.TabRepayments);
		}

		/// <summary>
		/// The contract's window at the invoices of the fund source fundSource.
		/// </summary>
		public void OpenInvoiceDrawdown(int contractId, int fundSource)
		{
			ShowContract(contractId).ShowInvoices(fundSource);
		}

		/// <summary>
		/// Greys out the whole main menu, e.g. while a child has unsaved edits.
		/// </summary>
		public void DisableMenusAll()
		{
			SetMenusEnabled(false);
		}

		public void EnableMenusAll()
		{
			SetMenusEnabled(true);
		}
		#endregion

		#region private methods
		private ProjectForm FindProjectForm(int projectId)
		{
			foreach (Form open in this.MdiChildren)
			{
				ProjectForm projectForm = open as ProjectForm;
				if (projectForm != null && !projectForm.IsDisposed && projectForm.ProjectId == projectId)
				{
					return projectForm;
				}
			}
			return null;
		}

		/// <summary>
		/// The one window of the contract: the open one brought to the front, else a new one.
		/// </summary>
		private ContractDetail ShowContract(int contractId)
		{
			foreach (Form open in this.MdiChildren)
			{
				ContractDetail detail = open as ContractDetail;
				if (detail != null && !detail.IsDisposed && detail.ContractId == contractId)
				{
					BringChildToFront(detail);
					return detail;
				}
			}
			ContractDetail created = new ContractDetail(0, contractId);
			OpenForm(created, created.Text);
			return created;
		}

		/// <summary>
		/// The project window that becomes the active child is the current project (its own Enter and
		/// Activated do not come for an MDI child under Mono), before any of its tabs is built.
		/// </summary>
		private void Form1_MdiChildActivate(object sender, System.EventArgs e)
		{
			ProjectForm projectForm = this.ActiveMdiChild as ProjectForm;
			if (projectForm != null)
			{
				currentProjectFocus = projectForm.ProjectId;
				GlobalSettings.projectId = projectForm.ProjectId;
			}
		}

		private void SetMenusEnabled(bool enabled)
		{
			foreach (MenuItem item in this.mainMenu1.MenuItems)
			{
				item.Enabled = enabled;
			}
		}

		private static void BringChildToFront(Form child)
		{
			if (child.WindowState == FormWindowState.Minimized)
			{
				child.WindowState = FormWindowState.Normal;
			}
			child.BringToFront();
			child.Activate();
		}
		#endregion

		#region menu handlers
		private void miFindProject_Click(object sender, System.EventArgs e)
		{
			if (GlobalSettings.projectSearchHandle == null || GlobalSettings.projectSearchHandle.IsDisposed)
			{
				GlobalSettings.projectSearchHandle = new ProjectSearch();
			}
			OpenForm(GlobalSettings.projectSearchHandle, GlobalSettings.projectSearchHandle.Text);
		}

		private void miOpenProject_Click(object sender, System.EventArgs e)
		{
			if (GlobalSettings.openProjectHandle == null || GlobalSettings.openProjectHandle.IsDisposed)
			{
				GlobalSettings.openProjectHandle = new RALTEZA.Project.OpenProject();
			}
			OpenForm(GlobalSettings.openProjectHandle, GlobalSettings.openProjectHandle.Text);
		}

		private void miNewProject_Click(object sender, System.EventArgs e)
		{
			ProjectCreateOrUpdate pc = new ProjectCreateOrUpdate();
			pc.IsUpdateMode = false;
			OpenForm(pc, "New Project");
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void miMasterOrganizations_Click(object sender, System.EventArgs e)
		{
			Organizations org = new Organizations();
			OpenForm(org, org.Text);
		}

		private void miAmendmentsLog_Click(object sender, System.EventArgs e)
		{
			AmendmentsLog log = new AmendmentsLog();
			OpenForm(log, log.Text);
		}

		private void miCompleteContractLog_Click(object sender, System.EventArgs e)
		{
			CompleteContractLog log = new CompleteContractLog();
			OpenForm(log, log.Text);
		}

		/// <summary>
		/// Asks for a contract number, then opens the fund substitution dialog for that contract.
		/// </summary>
		private void miFundSubstitute_Click(object sender, System.EventArgs e)
		{
			string contractNumber;
			using (InputBox input = new InputBox())
			{
				input.Title = "Substitute Funds";
				input.Caption = "Contract Number:";
				if (input.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				contractNumber = input.TextValue.Trim();
			}
			object contractId = SqlHelper.ExecuteScalar(GlobalSettings.ConnectionString, CommandType.Text, "SELECT ContractId FROM ContractDetails WHERE ContractNumber = @ContractNumber", new SqlParameter("@ContractNumber", contractNumber));
			if (contractId == null || contractId == DBNull.Value)
			{
				MessageBox.Show("The Contract Number doesn't exist !!", "Error", MessageBoxButtons.OK);
				return;
			}
			using (FundSubstitute fs = new FundSubstitute(Convert.ToInt32(contractId)))
			{
				fs.txtContractNumber.Text = contractNumber;
				fs.txtProjectNumber.Text = Convert.ToString(SqlHelper.ExecuteScalar(GlobalSettings.ConnectionString, CommandType.Text, "SELECT p.FileNumber FROM ContractDetails c INNER JOIN Project p ON p.ProjectId = c.ProjectId WHERE c.ContractId = @ContractId", new SqlParameter("@ContractId", contractId)));
				fs.ShowDialog(this);
			}
		}

		private void miCities_Click(object sender, System.EventArgs e)
		{
			OpenCodeTable(CodeTableAdmin.CodeTable.City);
		}

		private void miCounties_Click(object sender, System.EventArgs e)
		{
			OpenCodeTable(CodeTableAdmin.CodeTable.County);
		}

		private void miRegions_Click(object sender, System.EventArgs e)
		{
			OpenCodeTable(CodeTableAdmin.CodeTable.Region);
		}

		private void miProjectStatus_Click(object sender, System.EventArgs e)
		{
			OpenCodeTable(CodeTableAdmin.CodeTable.ProjectStatus);
		}

		private void OpenCodeTable(CodeTableAdmin.CodeTable table)
		{
			CodeTableAdmin admin = new CodeTableAdmin(table);
			OpenForm(admin, admin.Text);
		}

		private void miDynamicMultiSelects_Click(object sender, System.EventArgs e)
		{
			DynamicMultiSelects dms = new DynamicMultiSelects();
			OpenForm(dms, dms.Text);
		}
		#endregion
	}
}
