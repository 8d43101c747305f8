/*
 * Lets a user move money on one contract from its current funding sources to other funding
 * sources, spreading each moved amount across that source's authorizations. Loading fills the fund
 * drop-down, binds the contract-fund grid and builds dsAuthorization, which holds one
 * authorization table per contract-fund row in grid order. The authorization grid is then rebound
 * to the table at the active row's index. Edits set a row's DirtyFlag to "1" and mark the form
 * dirty. SaveFundSourceGrid validates every flagged row, then writes invoice, contract-fund and
 * reservation changes for each one in a single SQL transaction and reloads everything from the
 * database.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Infragistics.Win.UltraWinGrid;

namespace RALTEZA.Contract
{
    public class FundSubstitute : System.Windows.Forms.Form
	{
		#region Variables

		#region private variables
		
		private System.ComponentModel.IContainer components;		
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label6;		
		public System.Windows.Forms.TextBox txtContractNumber;
		public System.Windows.Forms.TextBox txtProjectNumber;
		private System.Windows.Forms.Label label8;		
		private System.Windows.Forms.CheckBox chkFlag;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;		
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnCancelAuthorization;
		private System.Windows.Forms.Button btnSaveAuthorization;
		private System.Windows.Forms.Label label50;		
		private System.Windows.Forms.Button btnCancel;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgAuthorization;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgContractFund;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtFlagNote;
		private System.Windows.Forms.Button btnRefresh;
		private Infragistics.Win.UltraWinGrid.UltraDropDown uddFundingSource;
		/// <summary>
		/// Project that owns the contract, read once in the constructor; LoadFundSourceGrid uses it
		/// to fetch each fund's authorizations.
		/// </summary>
		private int projectID;				
		
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblBalance;

		#endregion		

        /// <summary>
        /// Contract being edited, passed to the constructor; it drives the fund query and the
        /// invoice detail insert, and ContractId exposes it.
        /// </summary>
        private int cid;
        private int pid;

		private int orgid;
		private int contactid;
		
		private int contractstatusid;
		private int projectmanagerid;
		private int contracttypeid;
		private int newStatusId;
		
		/// <summary>
		/// blnDataDirty is set by edits in either grid and by opening the new-fund list; SetButtons
		/// and the close and refresh prompts read it. blnDataChanged is cleared on load and save
		/// and is checked alongside it.
		/// </summary>
		private bool blnDataChanged;
		private bool blnDataDirty;
		private bool blnDataLoaded;
		private bool blnDataDirtyAuth;
		private bool blnGridResDirty;
		/// <summary>
		/// When true, the next authorization cell update is ignored once and the flag is cleared.
		/// </summary>
		private bool blnSkip;
        private bool blnDisplay;
		private bool blnViewGridOnly = true;
		
		
        private object dtCompletionDate;        
		
		/// <summary>
		/// Holds one DataTable per contract-fund row, added in the order the fund rows were read.
		/// Table i belongs to grid row i: LoadAuthorizationGrid and SaveFundSourceGrid both index
		/// it with the grid row's Index.
		/// </summary>
		DataSet dsAuthorization;
		/// <summary>
		/// FundID is made the primary key of table 0 so AddContractFund can look up the new fund
		/// with Rows.Find.
		/// </summary>
		public DataSet dsFundingSourceList;
		
		DataTable dtOrganization;
		DataTable dtContact;
		string contractNumber;

		public decimal TotalFundingSourceAmount;		

		string reason = "substitution of funds";	

		#endregion
		
		#region Constructors and Destructors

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
		#endregion

		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtContractNumber = new System.Windows.Forms.TextBox();
            this.txtProjectNumber = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.chkFlag = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.uddFundingSource = new Infragistics.Win.UltraWinGrid.UltraDropDown();
            this.uwgContractFund = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.label28 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.uwgAuthorization = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnCancelAuthorization = new System.Windows.Forms.Button();
            this.label50 = new System.Windows.Forms.Label();
            this.btnSaveAuthorization = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.txtFlagNote = new System.Windows.Forms.TextBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lblBalance = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uddFundingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgContractFund)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uwgAuthorization)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 146;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 23);
            this.label6.TabIndex = 145;
            // 
            // txtContractNumber
            // 
            this.txtContractNumber.Location = new System.Drawing.Point(0, 0);
            this.txtContractNumber.Name = "txtContractNumber";
            this.txtContractNumber.Size = new System.Drawing.Size(100, 20);
            this.txtContractNumber.TabIndex = 144;
            // 
            // txtProjectNumber
            // 
            this.txtProjectNumber.Location = new System.Drawing.Point(0, 0);
            this.txtProjectNumber.Name = "txtProjectNumber";
            this.txtProjectNumber.Size = new System.Drawing.Size(100, 20);
            this.txtProjectNumber.TabIndex = 143;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 23);
            this.label8.TabIndex = 140;
            // 
            // chkFlag
            // 
            this.chkFlag.Location = new System.Drawing.Point(0, 0);
            this.chkFlag.Name = "chkFlag";
            this.chkFlag.Size = new System.Drawing.Size(104, 24);
            this.chkFlag.TabIndex = 138;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(0, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 23);
            this.label17.TabIndex = 137;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(0, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 23);
            this.label18.TabIndex = 136;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.uddFundingSource);
            this.panel1.Controls.Add(this.uwgContractFund);
            this.panel1.Controls.Add(this.label28);
            this.panel1.Location = new System.Drawing.Point(19, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(646, 221);
            this.panel1.TabIndex = 24;
            // 
            // uddFundingSource
            // 
            this.uddFundingSource.Font = new System.Drawing.Font("Arial", 8F);
            this.uddFundingSource.Location = new System.Drawing.Point(150, 69);
            this.uddFundingSource.Name = "uddFundingSource";
            this.uddFundingSource.Size = new System.Drawing.Size(424, 111);
            this.uddFundingSource.TabIndex = 122;
            this.uddFundingSource.Visible = false;
            // 
            // uwgContractFund
            // 
            this.uwgContractFund.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgContractFund.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgContractFund.Location = new System.Drawing.Point(6, 24);
            this.uwgContractFund.Name = "uwgContractFund";
            this.uwgContractFund.RowUpdateCancelAction = Infragistics.Win.UltraWinGrid.RowUpdateCancelAction.RetainDataAndActivation;
            this.uwgContractFund.Size = new System.Drawing.Size(624, 183);
            this.uwgContractFund.TabIndex = 120;
            this.uwgContractFund.TabStop = false;
            this.uwgContractFund.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgContractFund_AfterCellUpdate);
            this.uwgContractFund.AfterEnterEditMode += new System.EventHandler(this.uwgContractFund_AfterEnterEditMode);
            this.uwgContractFund.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgContractFund_AfterCellListCloseUp);
            this.uwgContractFund.BeforeCellListDropDown += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.uwgContractFund_BeforeCellListDropDown);
            this.uwgContractFund.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgContractFund_InitializeLayout);
            this.uwgContractFund.AfterRowActivate += new System.EventHandler(this.uwgContractFund_AfterRowActivate);
            this.uwgContractFund.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uwgContractFund_KeyUp);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label28.Location = new System.Drawing.Point(4, 6);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(103, 15);
            this.label28.TabIndex = 34;
            this.label28.Text = "Contract Funds";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.uwgAuthorization);
            this.panel2.Controls.Add(this.btnCancelAuthorization);
            this.panel2.Controls.Add(this.label50);
            this.panel2.Location = new System.Drawing.Point(19, 279);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(646, 154);
            this.panel2.TabIndex = 25;
            // 
            // uwgAuthorization
            // 
            this.uwgAuthorization.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgAuthorization.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgAuthorization.Location = new System.Drawing.Point(6, 15);
            this.uwgAuthorization.Name = "uwgAuthorization";
            this.uwgAuthorization.RowUpdateCancelAction = Infragistics.Win.UltraWinGrid.RowUpdateCancelAction.RetainDataAndActivation;
            this.uwgAuthorization.Size = new System.Drawing.Size(624, 101);
            this.uwgAuthorization.TabIndex = 121;
            this.uwgAuthorization.TabStop = false;
            this.uwgAuthorization.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uwgAuthorization_MouseDown);
            this.uwgAuthorization.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgAuthorization_AfterCellUpdate);
            this.uwgAuthorization.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgAuthorization_InitializeLayout);
            this.uwgAuthorization.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uwgAuthorization_KeyUp);
            // 
            // btnCancelAuthorization
            // 
            this.btnCancelAuthorization.Location = new System.Drawing.Point(204, 121);
            this.btnCancelAuthorization.Name = "btnCancelAuthorization";
            this.btnCancelAuthorization.Size = new System.Drawing.Size(69, 23);
            this.btnCancelAuthorization.TabIndex = 35;
            this.btnCancelAuthorization.Text = "Cancel";
            this.btnCancelAuthorization.UseVisualStyleBackColor = true;
            this.btnCancelAuthorization.Visible = false;
            this.btnCancelAuthorization.Click += new System.EventHandler(this.btnCancelAuthorization_Click);
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label50.Location = new System.Drawing.Point(1, -1);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(87, 13);
            this.label50.TabIndex = 34;
            this.label50.Text = "Authorizations";
            // 
            // btnSaveAuthorization
            // 
            this.btnSaveAuthorization.Location = new System.Drawing.Point(380, 454);
            this.btnSaveAuthorization.Name = "btnSaveAuthorization";
            this.btnSaveAuthorization.Size = new System.Drawing.Size(69, 23);
            this.btnSaveAuthorization.TabIndex = 33;
            this.btnSaveAuthorization.Text = "Save";
            this.btnSaveAuthorization.UseVisualStyleBackColor = true;
            this.btnSaveAuthorization.Click += new System.EventHandler(this.btnSaveAuthorization_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(581, 454);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(69, 23);
            this.btnCancel.TabIndex = 41;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.label13.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label13.Location = new System.Drawing.Point(11, 13);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(166, 24);
            this.label13.TabIndex = 132;
            this.label13.Text = "Substitute Funds";
            // 
            // txtFlagNote
            // 
            this.txtFlagNote.Location = new System.Drawing.Point(1156, 810);
            this.txtFlagNote.MaxLength = 100;
            this.txtFlagNote.Multiline = true;
            this.txtFlagNote.Name = "txtFlagNote";
            this.txtFlagNote.Size = new System.Drawing.Size(80, 22);
            this.txtFlagNote.TabIndex = 45;
            this.txtFlagNote.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(482, 454);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(69, 23);
            this.btnRefresh.TabIndex = 40;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(221, 459);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 147;
            this.label3.Text = "Balance: ";
            // 
            // lblBalance
            // 
            this.lblBalance.AutoSize = true;
            this.lblBalance.Location = new System.Drawing.Point(279, 459);
            this.lblBalance.Name = "lblBalance";
            this.lblBalance.Size = new System.Drawing.Size(13, 13);
            this.lblBalance.TabIndex = 148;
            this.lblBalance.Text = "0";
            // 
            // FundSubstitute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 489);
            this.Controls.Add(this.lblBalance);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnSaveAuthorization);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.txtFlagNote);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.chkFlag);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtProjectNumber);
            this.Controls.Add(this.txtContractNumber);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FundSubstitute";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Substitute Funds";
            this.Load += new System.EventHandler(this.FundSubstitute_Load);
            this.Shown += new System.EventHandler(this.FundSubstitute_Shown);
            this.Activated += new System.EventHandler(this.FundSubstitute_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FundSubstitute_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uddFundingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgContractFund)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uwgAuthorization)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion		

		#region private properties
		/// <summary>
		/// Get the Contract ID
		/// </summary>
		public int ContractId
		{
			get {return cid;}
		}
		#endregion

		#region Methods

		/// <param name="ContractId">The Contract ID</param>
		public FundSubstitute(int ContractId) 
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            this.Location = new Point(0, 0);
            
            cid = ContractId;
            // If the contract has no ContractDetails row, the scalar is null and ToString throws.
            // If projectID is NULL, the empty string fails Convert.ToInt32. Either way the form
            // cannot be built.
            projectID = Convert.ToInt32(SqlHelper.ExecuteScalar(GlobalSettings.ConnectionString, CommandType.Text, "SELECT projectID FROM ContractDetails WHERE ContractID = @ContractID", new SqlParameter("@ContractID", cid)).ToString());
            // Loading must come before SetSecurity, because SetSecurity changes band 0 columns
            // that exist only after the fund grid is bound.
            LoadFundSubstitutePage();
			SetSecurity();			
		}
        
		private void SetSecurity()
		{
			// These three roles may edit. Other users keep the grids but lose the Save and Cancel
			// buttons and the two editable fund columns.
			if (GlobalSettings.IsContractsManager || GlobalSettings.IsContractsStaff || GlobalSettings.IsAccountingManager)
			{
				blnViewGridOnly = false;
			}
			else
			{
				blnViewGridOnly = true;
				btnSaveAuthorization.Enabled = false;
				btnCancel.Enabled = false;

				UltraGridBand band1 = this.uwgContractFund.DisplayLayout.Bands[0];
				// Disabling DisencumberAmount and NewFundId stops read-only users from starting a
				// substitution on any fund row.
				band1.Columns["DisencumberAmount"].CellActivation = Activation.Disabled;
				band1.Columns["NewFundId"].CellActivation = Activation.Disabled;
			}
		}

		/// <summary>
		/// The order is required. The fund list must be bound first because the fund grid's layout
		/// attaches uddFundingSource to NewFundId. The authorization grid must come last because it
		/// indexes dsAuthorization, which LoadFundSourceGrid rebuilds. Both dirty flags are cleared
		/// afterwards, so anything typed before a reload is gone.
		/// </summary>
		private void LoadFundSubstitutePage() 
		{
			blnDataLoaded = false;			
			LoadFundingSourceValueList();			
			LoadFundSourceGrid();			
			LoadAuthorizationGrid();

            blnDataDirty = false;
            blnDataChanged = false;
			blnDataLoaded = true;
			SetButtons();
		}

		private void LoadFundingSourceValueList()
		{
			dsFundingSourceList = RALTEZA.Data.ProjectFundingData.GetFundSelectionList(false);
			
			DataTable dt = dsFundingSourceList.Tables[0];
			DataColumn[] PrimaryColumn = new DataColumn[1];
			PrimaryColumn[0] = dsFundingSourceList.Tables[0].Columns["FundID"];
			// Setting the key throws if the list holds duplicate FundID values.
			dt.PrimaryKey = PrimaryColumn;

			this.uddFundingSource.DataSource = dsFundingSourceList.Tables[0];
			// The grid cell stores the FundID, and the drop-down shows FundingItem in its place.
			this.uddFundingSource.ValueMember = "FundID";
			this.uddFundingSource.DisplayMember = "FundingItem";
			this.uddFundingSource.DataBind();
		}

		private void LoadFundSourceGrid()
		{
			// Always re-reads from the database, so unsaved grid edits are dropped.
			DataSet dsCF = RALTEZA.Data.ContractData.GetContractFunds(cid);
			this.uwgContractFund.DataSource = dsCF.Tables[0];
			this.uwgContractFund.DataBind();
			// Rebuilt from scratch with one authorization query per fund row. For example, three
			// fund rows give three tables, and table 1 holds the second row's authorizations.
			dsAuthorization = new DataSet();
			foreach (DataRow dr in dsCF.Tables[0].Rows)
			{
				dsAuthorization.Tables.Add(RALTEZA.Data.ProjectFundingData.GetFundingSourceAuthorizations(this.projectID, Convert.ToInt32(dr["FundId"].ToString())));				
			}
		}

		private void LoadAuthorizationGrid()
		{
			// With no fund rows, the authorization grid keeps whatever it was bound to before.
			if (this.uwgContractFund.Rows.Count > 0)
			{
				// If no row is active, reading Index throws inside the try, the exception is
				// swallowed, and the previous binding stays.
				UltraGridRow grContractFund = this.uwgContractFund.ActiveRow;
				try
				{	
					// Pushes any pending authorization cell edit into its current table before
					// switching tables, so typed amounts are kept in dsAuthorization.
					this.uwgAuthorization.UpdateData();
					this.uwgAuthorization.DataSource = dsAuthorization.Tables[grContractFund.Index];
					this.uwgAuthorization.DataBind();
					this.uwgAuthorization.Refresh();					
				}
				catch{}
			}
		}

        private void btnSave_Click(object sender, System.EventArgs e)
        {
			// Saves, reloads the page, then looks for an open ProjectForm whose ProjectId equals
			// pid.
			SaveFundSourceGrid();
			contractNumber = txtContractNumber.Text;
			LoadFundSubstitutePage();

			this.AutoScrollPosition = new Point(0, 0);

			//Refresh contract
			
			for (int i = 0; i < this.MdiParent.MdiChildren.Length; i++)
			{
                if (this.MdiParent.MdiChildren[i] is RALTEZA.Project.ProjectForm)
                {
                    // Only the first matching project window has its contracts refreshed; the loop
                    // returns right after.
                    if (((RALTEZA.Project.ProjectForm)this.MdiParent.MdiChildren[i]).ProjectId == this.pid)
                    {
                        ((RALTEZA.Project.ProjectForm)this.MdiParent.MdiChildren[i]).RefreshContracts();
                        return;
                    }
                    
                }
			}
            			
        }

		/// <summary>
		/// Runs when the authorization grid is bound to a table. SubstitutedAmount is the only
		/// editable column; the rest are hidden or shown disabled in the non-editable colours.
		/// </summary>
		private void uwgAuthorization_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns["AuthorizationId"].Hidden = true;
			e.Layout.Bands[0].Columns["AuthorizationTypeId"].Hidden = true;

			//set column widths
			//************************************************************
			e.Layout.Bands[0].Columns["AuthorizationType"].Width = 200;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns["AuthorizationType"].Header.Caption = "Authorized By";

			//read only
			//************************************************************
			e.Layout.Bands[0].Columns["AuthorizationType"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["AuthorizationType"].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["AuthorizationType"].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["AuthorizationType"].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["AuthorizationDate"].Width = 100;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns["AuthorizationDate"].Header.Caption = "Date Authorized";

			//format
			//************************************************************
			e.Layout.Bands[0].Columns["AuthorizationDate"].Format = "MM/dd/yyyy";					
			e.Layout.Bands[0].Columns["AuthorizationDate"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["AuthorizationDate"].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["AuthorizationDate"].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["AuthorizationDate"].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["Amount"].Width = 120;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns["Amount"].Header.Caption = "Original Reservation";

			//format 
			//************************************************************
			e.Layout.Bands[0].Columns["Amount"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["Amount"].Format = GlobalSettings.MoneyFormat;
			// The mask allows up to twelve integer digits and two decimals.
			e.Layout.Bands[0].Columns["Amount"].MaskInput = "nnnnnnnnnnnn.nn";
			e.Layout.Bands[0].Columns["Amount"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
			e.Layout.Bands[0].Columns["Amount"].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["Amount"].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["Amount"].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["SubstitutedAmount"].Width = 120;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns["SubstitutedAmount"].Header.Caption = "Amount Substituted";

			//format 
			//************************************************************
			e.Layout.Bands[0].Columns["SubstitutedAmount"].CellActivation = Activation.AllowEdit;
			e.Layout.Bands[0].Columns["SubstitutedAmount"].Format = GlobalSettings.MoneyFormat;		
			e.Layout.Bands[0].Columns["SubstitutedAmount"].Format = "$###,###,###,##0.00";		

			e.Layout.Bands[0].Columns["SubstitutedAmount"].MaskInput = "nnnnnnnnnnnn.nn";
			e.Layout.Bands[0].Columns["SubstitutedAmount"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            
	        //define what show and not.
	        //************************************************************ 
			e.Layout.Bands[0].Columns["CreatedBy"].Hidden = true;
			e.Layout.Bands[0].Columns["DirtyFlag"].Hidden = true;
			// These hidden columns are still read when saving: ReduceReservation and
			// AddReservation pass them back to the database.
			e.Layout.Bands[0].Columns["ReservEncumbID"].Hidden = true;
			e.Layout.Bands[0].Columns["ReserveDate"].Hidden = true;
			e.Layout.Bands[0].Columns["GrantAmount"].Hidden = true;
			e.Layout.Bands[0].Columns["ReimbTypeId"].Hidden = true;
			e.Layout.Bands[0].Columns["GrantSource"].Hidden = true;
		}

        private void btnSaveAuthorization_Click(object sender, System.EventArgs e)
        {
			// Validation, the database write and the reload all happen inside SaveFundSourceGrid.
			SaveFundSourceGrid();
            
			this.AutoScrollPosition = new Point(0, 0);			
        }		
	
        /// <summary>
        /// Any authorization edit marks the form dirty and enables the save buttons through
        /// SetButtons. Unlike fund edits, it does not touch the fund row's DirtyFlag.
        /// </summary>
        private void uwgAuthorization_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{       
			if (blnSkip == true)
			{				
				blnSkip = false;
				return;
			}						

			blnDataDirty = true;
			blnGridResDirty = true;
			SetButtons();		
		}

		/// <summary>
		/// Acts only when something is dirty. Yes reloads the fund grid and all authorization
		/// tables from the database. No keeps the edits.
		/// </summary>
		private void btnCancelAuthorization_Click(object sender, System.EventArgs e)
		{
			if (blnDataDirty == true)
			{
				DialogResult result;
				result = MessageBox.Show("Data has changed - Do you want to cancel changes?", "Cancel Changes",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					this.blnDataDirty = false;					
					this.blnGridResDirty = false;
					LoadFundSourceGrid();
				}
				SetButtons();
			}
		}		
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Shares Refresh's behaviour: it offers to save first, then reloads.
			btnRefresh_Click(sender, e);
		}

		/// <summary>
		/// Runs when the fund grid is bound. Only DisencumberAmount (captioned Amount Substituted)
		/// and NewFundId can be edited. NewFundId picks from uddFundingSource.
		/// </summary>
		private void uwgContractFund_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns["ContractFundId"].Hidden = true;
			e.Layout.Bands[0].Columns["FundId"].Hidden = true;

			//set column widths
			//************************************************************
			e.Layout.Bands[0].Columns["FundingItem"].Width = 190;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns["FundingItem"].Header.Caption = "Funding Source";

			//read only
			//************************************************************
			e.Layout.Bands[0].Columns["FundingItem"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["FundingItem"].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["FundingItem"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDown;
			e.Layout.Bands[0].Columns["FundingItem"].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["FundingItem"].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["BalanceToDate"].Width = 110;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns["BalanceToDate"].Header.Caption = "Current Amount";

			//format 
			//************************************************************
			e.Layout.Bands[0].Columns["BalanceToDate"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["BalanceToDate"].Format = GlobalSettings.MoneyFormat;
			e.Layout.Bands[0].Columns["BalanceToDate"].MaskInput = "nnnnnnnnnnnn.nn";
			e.Layout.Bands[0].Columns["BalanceToDate"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
			e.Layout.Bands[0].Columns["BalanceToDate"].CellAppearance.BackColor = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["BalanceToDate"].CellAppearance.BackColorDisabled = GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["BalanceToDate"].CellAppearance.ForeColorDisabled = GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["DisencumberAmount"].Width = 110;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns["DisencumberAmount"].Header.Caption = "Amount Substituted";
			
			//format 
			//************************************************************
			e.Layout.Bands[0].Columns["DisencumberAmount"].CellActivation = Activation.AllowEdit;
			e.Layout.Bands[0].Columns["DisencumberAmount"].Format = "$###,###,###,##0.00";
			e.Layout.Bands[0].Columns["DisencumberAmount"].MaskInput = "nnnnnnnnnnnn.nn";
			e.Layout.Bands[0].Columns["DisencumberAmount"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;

			e.Layout.Bands[0].Columns["NewFundId"].Width = 190;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns["NewFundId"].Header.Caption = "New Funding Source";

			//format 
			//************************************************************
			e.Layout.Bands[0].Columns["NewFundId"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["NewFundId"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDown;
            // Binding the drop-down as the value list makes the cell hold a FundID and display
            // that fund's FundingItem.
            e.Layout.Bands[0].Columns["NewFundId"].ValueList = uddFundingSource;

			// These hidden columns are still needed: SaveFundSourceGrid and its helpers read
			// DirtyFlag, ContractedAmount, LiquidationDate and ContractId.
			e.Layout.Bands[0].Columns["LiquidationDate"].Hidden = true;
			e.Layout.Bands[0].Columns["ContractId"].Hidden = true;
			e.Layout.Bands[0].Columns["DirtyFlag"].Hidden = true;
			e.Layout.Bands[0].Columns["ContractedAmount"].Hidden = true;
		}

		private void uwgContractFund_AfterCellListCloseUp(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			// DirtyFlag holds the strings "0" or "1". Closing the new-fund list flags the active
			// row, not necessarily the row of e.Cell.
			if (this.uwgContractFund.Rows.Count > 0 && this.uwgContractFund.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
			{
				this.uwgContractFund.ActiveRow.Cells["DirtyFlag"].Value = "1";
			}
		}
		
		/// <summary>
		/// Runs in two passes. The first checks every flagged row and may reset its DirtyFlag. Any
		/// failed check shows a message and returns before a connection is opened, so nothing is
		/// written and both dirty flags stay set. The second pass writes each row still flagged
		/// "1".
		/// </summary>
		private void SaveFundSourceGrid()
		{
			for (int i=0; i < this.uwgContractFund.Rows.Count; i++)
			{
				int myIdx = i;
				if (this.uwgContractFund.Rows[myIdx].Cells["DirtyFlag"].Value.ToString() == "1")
				{
					decimal totalAuthAmt = 0;
					// A flagged row must name a replacement fund.
					if (this.uwgContractFund.Rows[myIdx].Cells["NewFundId"].Value.ToString() == string.Empty)
					{
						MessageBox.Show("Please select a valid substitution Funding Source for Funding Source " + this.uwgContractFund.Rows[myIdx].Cells["FundingItem"].Value.ToString(), "Data Entry Error",MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					// The replacement must differ from the current fund.
					if (this.uwgContractFund.Rows[myIdx].Cells["FundId"].Value.ToString() == this.uwgContractFund.Rows[myIdx].Cells["NewFundId"].Value.ToString())
					{
						MessageBox.Show("Please select a different Substituting Funding Source for the Funding Source " + this.uwgContractFund.Rows[myIdx].Cells["FundingItem"].Value.ToString(), "Data Entry Error",MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					decimal disencumberAmount = GlobalCode.ToDecimal(this.uwgContractFund.Rows[myIdx].Cells["DisencumberAmount"].Value);
					// SubstitutedAmount values are summed only across the authorization table that
					// belongs to this fund row.
					for(int j=0; j < this.dsAuthorization.Tables[myIdx].Rows.Count; j++)
					{
						totalAuthAmt += GlobalCode.ToDecimal(this.dsAuthorization.Tables[myIdx].Rows[j]["SubstitutedAmount"].ToString());
					}
					decimal difference = disencumberAmount - totalAuthAmt;
					// Example: DisencumberAmount 500 with authorizations of 300 and 150 gives a
					// total of 450. The message reports an imbalance of $50.00 and the save stops.
					if (disencumberAmount != totalAuthAmt)
					{
						MessageBox.Show("Total Amount Substituted for all Authorizations on a Funding Source must be equal to the Amount Substituted for that Funding Source in Contract Funds. " + "\n\r" + "\n\r" + "Please check Contract Funds Funding Source: " + this.uwgContractFund.Rows[myIdx].Cells["FundingItem"].Value.ToString() + ". There is currently an imbalance of " + difference.ToString("C"), "Data Entry Error",MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					// Rows whose amounts are both zero are cleared so the second pass skips them.
					// Other rows are first reset to "0", then set back to "1" only when the amount
					// is positive and the new source differs.
					if (disencumberAmount != 0 || totalAuthAmt != 0)
					{
						// Example: BalanceToDate 400 with a total of 450 is rejected. The absolute
						// value means a negative total is checked against the balance by size.
						if (GlobalCode.ToDecimal(this.uwgContractFund.Rows[myIdx].Cells["BalanceToDate"].Value) < Math.Abs(totalAuthAmt))
						{
							MessageBox.Show("Amount Substituted can not be more than the Current Amount. Please check Contract Funds Funding Source " + this.uwgContractFund.Rows[myIdx].Cells["FundingItem"].Value.ToString(), "Data Entry Error",MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return;
						}
						this.uwgContractFund.Rows[myIdx].Cells["DirtyFlag"].Value = "0";
						// A negative amount can pass every check but leaves the flag at "0", so
						// that row is not written.
						if (disencumberAmount > 0 && this.uwgContractFund.Rows[myIdx].Cells["FundId"].Value.ToString() != this.uwgContractFund.Rows[myIdx].Cells["NewFundId"].Value.ToString())
						{
							this.uwgContractFund.Rows[myIdx].Cells["DirtyFlag"].Value = "1";
						}
					}
					else
					{
						this.uwgContractFund.Rows[myIdx].Cells["DirtyFlag"].Value = "0";
					}
				}
			}
					
			// All flagged rows share one connection and one named transaction, so they commit or
			// roll back together.
			SqlConnection dbConn = new SqlConnection(GlobalSettings.ConnectionString);
			dbConn.Open();
			SqlTransaction transaction = dbConn.BeginTransaction("Substitute");
			String myReturn = "success";			

			// Each flagged row goes through the same steps in order: invoice detail, reduce the
			// old contract fund, move each authorization, insert the new contract fund. Every step
			// returns "success" or stops the loop.
			foreach (UltraGridRow grContractFund in this.uwgContractFund.Rows)
			{
				//	Determine if changed on grid.
				//************************************************************
				int myIdx = grContractFund.Index;
				if (this.uwgContractFund.Rows[myIdx].Cells["DirtyFlag"].Value.ToString() == "1")
				{
					//Disencumber dollars for Contract Fund **********************************
					//create Billing for cost associated with remaining dollars done in contract fund
					myReturn = DisencumberAmountFromInvoice(transaction, grContractFund);
					if (myReturn != "success")
					{
						break;
					}

					//Remove the dollars from contract funds source row for this reservation.
					myReturn = ReduceContractFunds(transaction, grContractFund);
					if (myReturn != "success")
					{
						break;
					}
					
					// For each authorization, the old reservation is reduced first and a new one
					// is then added under NewFundId.
					foreach (DataRow drRA in this.dsAuthorization.Tables[myIdx].Rows)
					{
						myReturn = ReduceReservation(transaction, grContractFund, drRA);
						if (myReturn != "success")
						{
							break;
						}

						//Add back/reencumber dollars for contract fund funding source. **********************************						
						myReturn = AddReservation(transaction, grContractFund, drRA);
						if (myReturn != "success")
						{
							break;
						}
					}
					// A break inside the authorization loop leaves only that loop; this check
					// carries the failure out of the row loop.
					if (myReturn != "success")
					{
						break;
					}

					myReturn = AddContractFund(transaction, grContractFund);
					if (myReturn != "success")
					{
						break;
					}
				}
			}

			// If no row was flagged, myReturn stays "success" and the empty transaction commits.
			if (myReturn != "success")
			{
				// Rolling back to the name used in BeginTransaction undoes the writes of every row
				// processed so far, not just the failing one.
				transaction.Rollback("Substitute");
				MessageBox.Show("There was an error committing your changes to the database. Please contact your system administrator for more information.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			else
			{
				transaction.Commit();
			}			

			if (dbConn.State == System.Data.ConnectionState.Open)
			{
				dbConn.Close();
			}
			this.Refresh();

			// The flags are cleared and the page reloaded after both commit and rollback, so edits
			// from a rolled-back save are discarded.
			this.blnDataDirty = false;
			this.blnGridResDirty = false;
			this.blnDataChanged = false;

			LoadFundSubstitutePage();
			// Resets the balance label to black "0.00" after the reload.
			SetBalance();
		}

		/// <summary>
		/// Adjust the dollar amounts for the contract funds with the substitution.
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="grContractFundSource"></param>
		/// <returns></returns>
		private string ReduceContractFunds(SqlTransaction transaction, UltraGridRow grContractFundSource)
		{
			// Example: ContractedAmount 10000, BalanceToDate 6000 and DisencumberAmount 2500 are
			// written as 7500 and 3500, with 2500 also passed on its own.
			String result = RALTEZA.Data.ContractData.ContractFundUpdate(transaction, 
													GlobalCode.ToInt32(grContractFundSource.Cells["ContractFundId"].Value), 
													GlobalCode.ToString(grContractFundSource.Cells["FundId"].Value),
													GlobalCode.ToDecimal(grContractFundSource.Cells["ContractedAmount"].Value) - GlobalCode.ToDecimal(grContractFundSource.Cells["DisencumberAmount"].Value),
													GlobalCode.ToDecimal(grContractFundSource.Cells["BalanceToDate"].Value) - GlobalCode.ToDecimal(grContractFundSource.Cells["DisencumberAmount"].Value),
													grContractFundSource.Cells["LiquidationDate"].Value,
													GlobalCode.ToDecimal(grContractFundSource.Cells["DisencumberAmount"].Value),
													false);
			return result;
		}
		/// <summary>
		/// Update the contractfund rows with balances
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="grContractFundSource"></param>
		/// <returns></returns>
		private string AddContractFund(SqlTransaction transaction, UltraGridRow grContractFundSource)
		{
			DateTime fundDate = Convert.ToDateTime("1/1/1901");
			// Looks up the new fund through the FundID primary key. If the fund is not in the
			// selection list, foundRow is null and the next line throws.
			DataRow foundRow = this.dsFundingSourceList.Tables[0].Rows.Find(grContractFundSource.Cells["NewFundId"].Value);
			fundDate = Convert.ToDateTime(foundRow["LiquidDate"].ToString());
			string myDateStr = String.Format("{0:M/d/yyyy}", fundDate);
			// Inserts a contract fund for NewFundId with DisencumberAmount passed twice, the new
			// fund's LiquidDate, zero, and the row's ContractId.
			String result = RALTEZA.Data.ContractData.ContractFundInsert(transaction, 
							Convert.ToString(grContractFundSource.Cells["NewFundId"].Value), 
							GlobalCode.ToDecimal(grContractFundSource.Cells["DisencumberAmount"].Value),
							GlobalCode.ToDecimal(grContractFundSource.Cells["DisencumberAmount"].Value),
							fundDate,
							GlobalCode.ToDecimal(0),
							GlobalCode.ToInt32(grContractFundSource.Cells["ContractId"].Value),
							false);

			return result;
		}
		private string AddReservation(SqlTransaction transaction , UltraGridRow grContractFundSource, DataRow drReservationAuthorization)
		{
			// Creates a reservation under the new fund for the same authorization and reserve
			// date, for SubstitutedAmount, copying the grant fields.
			String result = RALTEZA.Data.ProjectFundingData.ReservEncumbInsert(transaction, 
											Convert.ToInt32(grContractFundSource.Cells["NewFundId"].Value), 
											GlobalCode.ToInt32(drReservationAuthorization["AuthorizationId"]), 
											Convert.ToDateTime(drReservationAuthorization["ReserveDate"]),											
											GlobalCode.ToDecimal(drReservationAuthorization["SubstitutedAmount"]),
											GlobalCode.ToDecimal(drReservationAuthorization["GrantAmount"]),
											Convert.ToString(drReservationAuthorization["ReimbTypeId"]),
											Convert.ToString(drReservationAuthorization["GrantSource"]));
			return result;
		}
		
		/// <summary>
		/// Adjust funding on Reservations
		/// </summary>
		private string ReduceReservation(SqlTransaction transaction, UltraGridRow grContractFundSource, DataRow drReservationAuthorization)
		{
			// Keeps the reservation id and the old fund but sets the amount to Amount minus
			// SubstitutedAmount, so 1000 and 300 become 700. An authorization with zero
			// substituted is rewritten unchanged and still gets a zero-amount insert in
			// AddReservation.
			String result = RALTEZA.Data.ProjectFundingData.ReservEncumbUpdate(transaction, 
								GlobalCode.ToInt32(drReservationAuthorization["ReservEncumbID"]), GlobalCode.ToInt32(grContractFundSource.Cells["FundId"].Value), GlobalCode.ToInt32(drReservationAuthorization["AuthorizationId"]), Convert.ToDateTime(drReservationAuthorization["ReserveDate"]), GlobalCode.ToDecimal(drReservationAuthorization["Amount"])-GlobalCode.ToDecimal(drReservationAuthorization["SubstitutedAmount"]), GlobalCode.ToDecimal(drReservationAuthorization["GrantAmount"]), GlobalCode.ToString(drReservationAuthorization["ReimbTypeId"]), GlobalCode.ToString(drReservationAuthorization["GrantSource"]));
			return result;
		}

		private string DisencumberAmountFromInvoice(SqlTransaction transaction, UltraGridRow grContractFundSource)
		{
			// Writes an invoice detail for contract cid dated today, in two date formats, against
			// the old FundId. It carries BalanceToDate minus DisencumberAmount and the negated
			// DisencumberAmount: a balance of 3000 with 1000 substituted sends 2000 and -1000.
			String result = RALTEZA.Data.ContractData.InvoiceDetailInsert(transaction, cid, DateTime.Today.ToString("yyyy-MM-dd"), GlobalCode.ToDecimal(0), GlobalCode.ToString("1"), null, DateTime.Today.ToString("MM/dd/yyyy"), 0, 0, GlobalCode.ToDecimal(10), 0, GlobalCode.ToDecimal(grContractFundSource.Cells["BalanceToDate"].Value) - GlobalCode.ToDecimal(grContractFundSource.Cells["DisencumberAmount"].Value), null, null, null, null, null, null, "substitution of funds", null, "0", GlobalCode.ToInt32(grContractFundSource.Cells["FundId"].Value), "substitution of funds", GlobalCode.ToDecimal(grContractFundSource.Cells["DisencumberAmount"].Value) * -1);
			
			return result;

		}
		
		private void uwgContractFund_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			// Any fund-grid cell update flags the active row and marks the form dirty.
			if (this.uwgContractFund.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
			{
				this.uwgContractFund.ActiveRow.Cells["DirtyFlag"].Value = "1";
			}

			blnSkip = false;

			blnDataDirty = true;

			SetButtons();
		}

		private void uwgAuthorization_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		
		private void uddFundingSource_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			// Columns are set by position, so this layout depends on the column order of the fund
			// selection list and expects at least nine columns.
			e.Layout.Bands[0].Columns[0].Hidden = true;

			//set column widths
			//************************************************************
			e.Layout.Bands[0].Columns[1].Width = 65;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns[1].Header.Caption = "FY";
		
			//set column widths
			//************************************************************
			e.Layout.Bands[0].Columns[2].Width = 183;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns[2].Header.Caption = "Funding Item";

			//set column widths
			//************************************************************
			e.Layout.Bands[0].Columns[3].Width = 165;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns[3].Header.Caption = "Source/Nickname";

			//set column widths
			//************************************************************
			e.Layout.Bands[0].Columns[4].Width = 225;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns[4].Header.Caption = "Program Name";

			//set column widths
			//************************************************************
			e.Layout.Bands[0].Columns[5].Width = 140;

			//column header caption
			//************************************************************
			e.Layout.Bands[0].Columns[5].Header.Caption = "SubAccount";

			e.Layout.Bands[0].Columns[6].Hidden = true;
			e.Layout.Bands[0].Columns[7].Hidden = true;
			e.Layout.Bands[0].Columns[8].Hidden = true;
		}

		private void FundSubstitute_Load(object sender, System.EventArgs e)
		{
			blnDataChanged = false;
		}

		private void FundSubstitute_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Answering No closes the form without saving. Answering Yes saves; a failed
			// validation leaves the changes pending and keeps the form open.
			if (blnDataChanged || blnDataDirty)
			{
				DialogResult result;
				result = MessageBox.Show("Do you want to save changes ?","Save Data",MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					SaveFundSourceGrid();
					// SaveFundSourceGrid clears both flags on every path that reaches the
					// database, even after a rollback. Only a validation stop leaves them set and
					// keeps the form open.
					e.Cancel = blnDataChanged || blnDataDirty;
				}
			}
		}

		private void FundSubstitute_Activated(object sender, System.EventArgs e)
		{
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			if (blnDataDirty || blnDataChanged)
			{
				DialogResult result;
				result = MessageBox.Show("Do you want to save changes ?","Warning",MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					SaveFundSourceGrid();
				}
			}
			// Even when the save stopped on a validation message, this reload discards the pending
			// edits.
			this.blnDataDirty = false;
			LoadFundSubstitutePage();
			SetBalance();
		}

		private void uwgContractFund_AfterEnterEditMode(object sender, System.EventArgs e)
		{
			blnDisplay = true;
		}

		private void uwgAuthorization_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// SetBalance resets the label to black first, so red appears only when the current
			// keystroke leaves the balance below zero.
			SetBalance();
			if (this.uwgAuthorization.ActiveCell != null && this.uwgAuthorization.ActiveCell.Column.Key == "SubstitutedAmount")
			{
				decimal totalSubstituted = 0;
				decimal balance = 0;
				for (int i=0; i < this.uwgAuthorization.Rows.Count; i++)
				{
					// Cell Text is used so the value being typed counts before it is committed.
					totalSubstituted += GlobalCode.ToDecimal(this.uwgAuthorization.Rows[i].Cells["SubstitutedAmount"].Text);
				}
				balance = GlobalCode.ToDecimal(this.uwgContractFund.ActiveRow.Cells["DisencumberAmount"].Text) - totalSubstituted;
				// Example: DisencumberAmount 500 with substituted amounts 300 and 250 shows -50 in
				// red.
				this.lblBalance.Text = balance.ToString();
				if (balance < 0)
				{
					this.lblBalance.ForeColor = Color.Red;
				}
			}
		}

		private void uwgContractFund_AfterRowActivate(object sender, System.EventArgs e)
		{
			SetButtons();
			if (this.uwgAuthorization.Rows.Count > 0)
			{
				UltraGridRow grContractSubstituteSource = this.uwgContractFund.ActiveRow;
				
				try 
				{	
					Convert.ToInt32(grContractSubstituteSource.Cells["FundId"].Value);
				} 
				catch {}
			}
			// Rebinds the authorization grid to the table of the newly active fund row, then
			// recomputes that row's balance from committed Values.
			LoadAuthorizationGrid();
			SetBalance();
			decimal totalSubstituted = 0;
			decimal balance = 0;
			for (int i=0; i < this.uwgAuthorization.Rows.Count; i++)
			{
				totalSubstituted += GlobalCode.ToDecimal(this.uwgAuthorization.Rows[i].Cells["SubstitutedAmount"].Value);
			}
			balance = GlobalCode.ToDecimal(this.uwgContractFund.ActiveRow.Cells["DisencumberAmount"].Text) - totalSubstituted;
			this.lblBalance.Text = balance.ToString();
			if (balance < 0)
			{
				this.lblBalance.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// The dirty state sets the buttons first, then two overrides apply. With no active fund
		/// row, Save and Cancel are disabled. With no active authorization row, all three buttons
		/// are disabled. For example, dirty data with no authorization row selected still leaves
		/// Save off.
		/// </summary>
		private void SetButtons()
		{
			if (blnDataDirty == false)
			{
				this.uwgAuthorization.Enabled = true;
				this.uwgContractFund.Enabled = true;
				this.btnSaveAuthorization.Enabled = false;
				this.btnCancelAuthorization.Enabled = false;
				this.btnCancel.Enabled = false;								
			}
			else if (blnDataDirty == true)
			{
				this.uwgAuthorization.Enabled = true;				
				this.btnCancelAuthorization.Enabled = true;
				this.btnSaveAuthorization.Enabled = true;		
				this.btnCancelAuthorization.Enabled = true;
				this.btnCancel.Enabled = true;				
			}
			
			if (this.uwgContractFund.ActiveRow == null)
			{
				this.btnSaveAuthorization.Enabled = false;
				this.btnCancelAuthorization.Enabled = true;
				this.btnCancel.Enabled = false;
			}

			if (this.uwgAuthorization.ActiveRow == null)
			{
				this.btnSaveAuthorization.Enabled = false;
				this.btnCancelAuthorization.Enabled = false;
				this.btnCancel.Enabled = false;																												
			}
		}
		
		private void SetBalance()
		{
			this.lblBalance.ForeColor = Color.Black;
			this.lblBalance.Text = "0.00";
		}

		private void uwgContractFund_BeforeCellListDropDown(object sender, Infragistics.Win.UltraWinGrid.CancelableCellEventArgs e)
		{
			// Acts only when the list belongs to the NewFundId cell; other drop-downs are left
			// alone.
			if (this.uwgContractFund.ActiveRow.Cells["NewFundId"].IsActiveCell)
			{
				string newFundId = this.uwgContractFund.ActiveCell.Value.ToString();
				if (newFundId != string.Empty)
				{
					// in case they change funding sources, reselect the value from the dropdown based on the active row
					for (int i=0; i < this.uddFundingSource.Rows.Count; i++)
					{
						// The cell holds the fund ID, the drop-down's value member.
						if (newFundId == this.uddFundingSource.Rows[i].Cells["FundID"].Value.ToString())
						{
							this.uddFundingSource.Rows[i].Selected = true;
							this.uddFundingSource.Rows[i].Activated = true;
							break;
						}
					}
				}

				// Opening the list marks the form dirty even if no new fund is chosen.
				this.blnDataDirty = true;
				SetButtons();
			}
		}

		private void FundSubstitute_Shown(object sender, System.EventArgs e)
		{
		}
		
		private void uwgContractFund_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			decimal rowValToDisencbr = GlobalCode.ToDecimal(this.uwgContractFund.ActiveRow.Cells["DisencumberAmount"].OriginalValue);
			decimal rowVal = GlobalCode.ToDecimal(this.uwgContractFund.ActiveRow.Cells["DisencumberAmount"].Value);
			SetBalance();
			// The balance is recomputed only while DisencumberAmount is the active cell. Its Text
			// is used, so digits still being typed count, minus the committed substituted amounts
			// of the currently bound authorization table.
			if (this.uwgContractFund.ActiveCell != null && this.uwgContractFund.ActiveCell.Column.Key == "DisencumberAmount")
			{
				decimal totalSubstituted = 0;
				decimal balance = 0;
				for (int i=0; i < this.uwgAuthorization.Rows.Count; i++)
				{
					totalSubstituted += GlobalCode.ToDecimal(this.uwgAuthorization.Rows[i].Cells["SubstitutedAmount"].Value);
				}
				balance = GlobalCode.ToDecimal(this.uwgContractFund.ActiveRow.Cells["DisencumberAmount"].Text) - totalSubstituted;
				this.lblBalance.Text = balance.ToString();
				if (balance < 0)
				{
					this.lblBalance.ForeColor = Color.Red;
				}
			}
		}
		#endregion
	}
	
}
