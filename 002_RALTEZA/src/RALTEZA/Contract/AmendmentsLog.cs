/*
 * Shows the contracts and amendments log in an editable grid and writes edits back one row at a
 * time. Data comes from ContractData.GetAmendmentLog into uwgContract. Each binding runs
 * uwgContract_InitializeLayout to set up the columns, then SetSecurity to apply the role locks. A
 * hidden DirtyFlag column tracks each row: an edit turns "0" into "1", a row added in the grid
 * gets "3", and SaveAmendmentGrid goes through every row by that flag before reloading. Removal
 * works as a mark: Delete sets RemoveRow, and the update call carries it to the database. The
 * handlers share blnViewOnly to block writes and blnGridDirty to ask before reloads or closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win;
using RALTEZA.Data;
using GIS_Risk_AdvApp.GIS;


namespace RALTEZA.Contract {
	/// <summary>
	/// Summary description for AmendmentsLog.
	/// </summary>
	public class AmendmentsLog : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnNewContract;
		private System.Windows.Forms.Button btnNewAmendment;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDelete;
		private Infragistics.Win.UltraWinGrid.UltraGrid uwgContract;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnRefresh;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbProjectNumber;
		private System.Windows.Forms.Label label10;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbContractNumber;
		/// <summary>
		/// Holds the last result of GetAmendmentLog; its first table is the grid's data source.
		/// </summary>
		private System.Data.DataSet dsContract;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Label lblFilter;
		private System.Windows.Forms.Button btnFilter;
		private System.Windows.Forms.Label lblFilterOn;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnSeeAll;
		/// <summary>
		/// Staff list whose first two columns fill the grid's "Name" value list as id and display
		/// text.
		/// </summary>
		private System.Data.DataSet dsProjectStaff;
		/// <summary>
		/// Starts true, and only SetSecurity clears it, for contracts managers, contracts staff and
		/// accounting managers. While it is true, delete, save, edit tracking and the close prompt
		/// all return early.
		/// </summary>
		bool blnViewOnly = true;
		
        /// <summary>
        /// Set by cell edits and delete marks, and cleared by each reload. Refresh, See All and
        /// closing ask to save only while it is set.
        /// </summary>
        bool blnGridDirty;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; base.Dispose runs in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnNewContract = new System.Windows.Forms.Button();
            this.btnNewAmendment = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.uwgContract = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.cmbProjectNumber = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbContractNumber = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.btnExport = new System.Windows.Forms.Button();
            this.lblFilter = new System.Windows.Forms.Label();
            this.btnFilter = new System.Windows.Forms.Button();
            this.lblFilterOn = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSeeAll = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uwgContract)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbProjectNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbContractNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(332, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "To add a NEW CONTRACT, enter Project Number and click button :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(347, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "To add a NEW AMENDMENT, enter Contract Number and click button:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(364, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Project #:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(364, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Contract #:";
            // 
            // btnNewContract
            // 
            this.btnNewContract.Location = new System.Drawing.Point(558, 51);
            this.btnNewContract.Name = "btnNewContract";
            this.btnNewContract.Size = new System.Drawing.Size(136, 23);
            this.btnNewContract.TabIndex = 2;
            this.btnNewContract.Text = "Add New Contract";
            this.btnNewContract.UseVisualStyleBackColor = true;
            this.btnNewContract.Click += new System.EventHandler(this.btnNewContract_Click);
            // 
            // btnNewAmendment
            // 
            this.btnNewAmendment.Location = new System.Drawing.Point(558, 77);
            this.btnNewAmendment.Name = "btnNewAmendment";
            this.btnNewAmendment.Size = new System.Drawing.Size(136, 23);
            this.btnNewAmendment.TabIndex = 4;
            this.btnNewAmendment.Text = "Add New Amendment";
            this.btnNewAmendment.UseVisualStyleBackColor = true;
            this.btnNewAmendment.Click += new System.EventHandler(this.btnNewAmendment_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(24, 111);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(106, 111);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 6;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Visible = false;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(188, 111);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // uwgContract
            // 
            this.uwgContract.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgContract.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgContract.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgContract.Location = new System.Drawing.Point(15, 150);
            this.uwgContract.Name = "uwgContract";
            this.uwgContract.RowUpdateCancelAction = Infragistics.Win.UltraWinGrid.RowUpdateCancelAction.RetainDataAndActivation;
            this.uwgContract.Size = new System.Drawing.Size(912, 445);
            this.uwgContract.TabIndex = 12;
            this.uwgContract.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgContract_AfterCellUpdate);
            this.uwgContract.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.uwgContract_DoubleClickRow_1);
            this.uwgContract.Enter += new System.EventHandler(this.uwgContract_Enter);
            this.uwgContract.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uwgContract_KeyPress);
            this.uwgContract.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgContract_InitializeLayout);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(270, 111);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(352, 111);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 9;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // cmbProjectNumber
            // 
            this.cmbProjectNumber.CheckedListSettings.CheckStateMember = "";
            this.cmbProjectNumber.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbProjectNumber.Location = new System.Drawing.Point(441, 51);
            this.cmbProjectNumber.Name = "cmbProjectNumber";
            this.cmbProjectNumber.Size = new System.Drawing.Size(111, 22);
            this.cmbProjectNumber.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label10.Location = new System.Drawing.Point(11, 13);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(356, 24);
            this.label10.TabIndex = 132;
            this.label10.Text = "New Contracts and Amendments Log";
            // 
            // cmbContractNumber
            // 
            this.cmbContractNumber.CheckedListSettings.CheckStateMember = "";
            this.cmbContractNumber.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbContractNumber.Location = new System.Drawing.Point(441, 77);
            this.cmbContractNumber.Name = "cmbContractNumber";
            this.cmbContractNumber.Size = new System.Drawing.Size(111, 22);
            this.cmbContractNumber.TabIndex = 3;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(620, 111);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 11;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(781, 76);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(29, 26);
            this.lblFilter.TabIndex = 135;
            this.lblFilter.Text = "Filter\r\n\r\n";
            // 
            // btnFilter
            // 
            this.btnFilter.Location = new System.Drawing.Point(538, 111);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(75, 23);
            this.btnFilter.TabIndex = 10;
            this.btnFilter.Text = "Filter";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // lblFilterOn
            // 
            this.lblFilterOn.AutoSize = true;
            this.lblFilterOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilterOn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblFilterOn.Location = new System.Drawing.Point(780, 46);
            this.lblFilterOn.Name = "lblFilterOn";
            this.lblFilterOn.Size = new System.Drawing.Size(91, 24);
            this.lblFilterOn.TabIndex = 137;
            this.lblFilterOn.Text = "Filter On";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(881, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(268, 15);
            this.label5.TabIndex = 142;
            this.label5.Text = "(To clear all filters, click See All Records button) ";
            this.label5.Visible = false;
            // 
            // btnSeeAll
            // 
            this.btnSeeAll.Location = new System.Drawing.Point(434, 111);
            this.btnSeeAll.Name = "btnSeeAll";
            this.btnSeeAll.Size = new System.Drawing.Size(97, 23);
            this.btnSeeAll.TabIndex = 143;
            this.btnSeeAll.Text = "See All Records";
            this.btnSeeAll.UseVisualStyleBackColor = true;
            this.btnSeeAll.Click += new System.EventHandler(this.btnSeeAll_Click);
            // 
            // AmendmentsLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 614);
            this.Controls.Add(this.btnSeeAll);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblFilterOn);
            this.Controls.Add(this.btnFilter);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.cmbContractNumber);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cmbProjectNumber);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.uwgContract);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnNewAmendment);
            this.Controls.Add(this.btnNewContract);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "AmendmentsLog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "New Contracts and Amendments Log";
            this.Load += new System.EventHandler(this.AmendmentsLog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AmendmentsLog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.uwgContract)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbProjectNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbContractNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

            }
		#endregion

		public AmendmentsLog() {
			InitializeComponent();
            this.Location = new Point(0, 0);			
			// The SortSingle set below is replaced by SortMulti in InitializeLayout, which runs
			// when LoadGridAll binds the grid.
			uwgContract.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
			uwgContract.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
			uwgContract.DisplayLayout.TabNavigation = TabNavigation.NextCell;			

			// The project combo binds to the second table of the result, with its first column
			// hidden; it shows FileNumber and returns ProjectId.
			DataSet ds = ProjectData.GetProjectListRange("0,2");			
			cmbProjectNumber.DataSource = null;
			cmbProjectNumber.DataSource = ds.Tables[1];
			cmbProjectNumber.DisplayLayout.Bands[0].Columns[0].Hidden = true;
			cmbProjectNumber.DisplayMember = "FileNumber";
			cmbProjectNumber.ValueMember = "ProjectId";

			ds = null;
			ds = ContractData.GetContractList();
			cmbContractNumber.DataSource = ds.Tables[0];
			cmbContractNumber.DisplayLayout.Bands[0].Columns[0].Hidden = true;
			cmbContractNumber.DisplayMember = "ContractNumber";
			cmbContractNumber.ValueMember = "ContractId";

			dsProjectStaff = ProjectData.ProjectStaffList();			
			// The "Name" list must exist before LoadGridAll binds, because InitializeLayout looks
			// it up and attaches it to ProjectManagerId.
			uwgContract.DisplayLayout.ValueLists.Add("Name");

			for (int i=0; i < dsProjectStaff.Tables[0].Rows.Count; i++)
			{
				ValueListItem val = new ValueListItem();				
				val.DataValue  = dsProjectStaff.Tables[0].Rows[i].ItemArray.GetValue(0);				
				// The display text is cast to string, so a DBNull name in column 1 throws here.
				val.DisplayText =(System.String) dsProjectStaff.Tables[0].Rows[i].ItemArray.GetValue(1);
				uwgContract.DisplayLayout.ValueLists["Name"].ValueListItems.Add(val);
			}

			LoadGridAll();
            // This runs after LoadGridAll has enabled Delete by row count. For the restricted
            // roles, the button therefore ends up disabled on first load.
            SetSecurity();
		}
		/// <summary>
		/// Works in three tiers. The editing roles only clear blnViewOnly and leave the controls as
		/// they are. Project managers lose the four action buttons and have the date, remove, flag
		/// and notes columns disabled. Everyone else loses the buttons but keeps the columns
		/// editable, though blnViewOnly still stops their edits from being tracked or saved.
		/// </summary>
		private void SetSecurity()
		{
			if (GlobalSettings.IsContractsManager || GlobalSettings.IsContractsStaff || GlobalSettings.IsAccountingManager)
				blnViewOnly = false;
			else if (GlobalSettings.IsProjectManager)
			{
				btnSave.Enabled  = false;
				btnDelete.Enabled = false;
				btnNewContract.Enabled = false;
				btnNewAmendment.Enabled = false;
				// Columns are looked up by name on the bound band, so this only works after a
				// binding; LoadData calls it straight after DataBind.
				UltraGridBand band = uwgContract.DisplayLayout.Bands[0];
				band.Columns["LegalDate"].CellActivation			= Activation.Disabled;
				band.Columns["ProofreaderDate"].CellActivation		= Activation.Disabled;
				band.Columns["GranteeDate"].CellActivation			= Activation.Disabled;
				band.Columns["ReturnedDate"].CellActivation			= Activation.Disabled;
				band.Columns["ExecutedDate"].CellActivation			= Activation.Disabled;
				band.Columns["DGSDateTo"].CellActivation			= Activation.Disabled;
				band.Columns["DGSDateFrom"].CellActivation			= Activation.Disabled;
				band.Columns["ControllerDate"].CellActivation		= Activation.Disabled;
				band.Columns["FinalDate"].CellActivation			= Activation.Disabled;
				band.Columns["RegisteredDate"].CellActivation		= Activation.Disabled;
				band.Columns["RemoveRow"].CellActivation			= Activation.Disabled;
				band.Columns["Flag"].CellActivation					= Activation.Disabled;
				band.Columns["Notes"].CellActivation				= Activation.Disabled;
			}
			else
			{
				btnSave.Enabled  = false;
				btnDelete.Enabled = false;
				btnNewContract.Enabled = false;
				btnNewAmendment.Enabled = false;
			}
		}

		/// <summary>
		/// Reloads only once the grid has a data source and keeps the column filters, then resets
		/// the dirty state. Save stays disabled until AfterCellUpdate enables it on the first edit
		/// of a clean row.
		/// </summary>
		private void LoadGrid()
		{
			if (uwgContract.DataSource != null)
			{
				LoadData();
			}
			// This runs after LoadData's SetSecurity, so Delete follows the row count for every
			// role; the blnViewOnly check in btnDelete_Click still stops read-only users.
			btnDelete.Enabled = uwgContract.Rows.Count > 0 ? true : false;
			blnGridDirty = false;
			btnSave.Enabled = false;
		}

		/// <summary>
		/// Same as LoadGrid, but it always reloads and first clears the filter labels and every
		/// column filter on the band.
		/// </summary>
		private void LoadGridAll()
		{
			lblFilter.Text = "";
			lblFilterOn.Text = "";
			uwgContract.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();						
			LoadData();
			btnDelete.Enabled = uwgContract.Rows.Count > 0 ? true : false;
			blnGridDirty = false;
			btnSave.Enabled = false;
		}

		/// <summary>
		/// Fetches a fresh data set and rebinds, so any unsaved grid edits are lost.
		/// </summary>
		private void LoadData()
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			dsContract = ContractData.GetAmendmentLog();
			this.Cursor = System.Windows.Forms.Cursors.Default;
			uwgContract.DataSource = dsContract.Tables[0];
            uwgContract.DataBind();
			// Each binding runs InitializeLayout, which makes the columns editable again, so the
			// role locks are set again.
			SetSecurity();
		}

		/// <summary>
		/// Columns are looked up by name, so the log query must return each one, including the
		/// hidden AmendmentId, ContractId and DirtyFlag. The first six columns are read-only and
		/// left out of the tab order. The date, RemoveRow, Flag and Notes columns stay editable
		/// until SetSecurity locks them.
		/// </summary>
		private void uwgContract_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{			
			e.Layout.Bands[0].Columns["ContractNumber"].Width = 120;
			e.Layout.Bands[0].Columns["ContractNumber"].Header.Caption = "Contract Number";
			e.Layout.Bands[0].Columns["ContractNumber"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["ContractNumber"].TabStop = false;
			e.Layout.Bands[0].Columns["ContractNumber"].CellAppearance.BackColor		= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["ContractNumber"].CellAppearance.BackColorDisabled	= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["ContractNumber"].CellAppearance.ForeColorDisabled	= GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["AmendmentNumber"].Width = 50;
			e.Layout.Bands[0].Columns["AmendmentNumber"].Header.Caption = "Amend No.";
			e.Layout.Bands[0].Columns["AmendmentNumber"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["AmendmentNumber"].TabStop = false;
			e.Layout.Bands[0].Columns["AmendmentNumber"].CellAppearance.BackColor		= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["AmendmentNumber"].CellAppearance.BackColorDisabled	= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["AmendmentNumber"].CellAppearance.ForeColorDisabled	= GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["TypeCode"].Width = 80;
			e.Layout.Bands[0].Columns["TypeCode"].Header.Caption = "Contract Type";
			e.Layout.Bands[0].Columns["TypeCode"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["TypeCode"].TabStop = false;
			e.Layout.Bands[0].Columns["TypeCode"].CellAppearance.BackColor		= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["TypeCode"].CellAppearance.BackColorDisabled	= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["TypeCode"].CellAppearance.ForeColorDisabled	= GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["Organization"].Width = 70;
			e.Layout.Bands[0].Columns["Organization"].Header.Caption = "Grantee/Contractor";
			e.Layout.Bands[0].Columns["Organization"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["Organization"].TabStop = false;
			e.Layout.Bands[0].Columns["Organization"].CellAppearance.BackColor		= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["Organization"].CellAppearance.BackColorDisabled	= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["Organization"].CellAppearance.ForeColorDisabled	= GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["ProjectName"].Width = 100;
			e.Layout.Bands[0].Columns["ProjectName"].Header.Caption = "Project Name";
			e.Layout.Bands[0].Columns["ProjectName"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["ProjectName"].TabStop = false;
			e.Layout.Bands[0].Columns["ProjectName"].CellAppearance.BackColor		= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["ProjectName"].CellAppearance.BackColorDisabled	= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["ProjectName"].CellAppearance.ForeColorDisabled	= GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["StatusCode"].Width = 80;
			e.Layout.Bands[0].Columns["StatusCode"].Header.Caption = "Contract Status";
			e.Layout.Bands[0].Columns["StatusCode"].CellActivation = Activation.Disabled;
			e.Layout.Bands[0].Columns["StatusCode"].TabStop = false;
			e.Layout.Bands[0].Columns["StatusCode"].CellAppearance.BackColor		= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["StatusCode"].CellAppearance.BackColorDisabled	= GlobalSettings.nonEditableBackColor;
			e.Layout.Bands[0].Columns["StatusCode"].CellAppearance.ForeColorDisabled	= GlobalSettings.nonEditableForeColor;

			e.Layout.Bands[0].Columns["ProjectManagerId"].Width	= 80;
			e.Layout.Bands[0].Columns["ProjectManagerId"].Header.Caption = "Project Contract Manager";
			e.Layout.Bands[0].Columns["ProjectManagerId"].Style = ColumnStyle.DropDownList;
			e.Layout.Bands[0].Columns["ProjectManagerId"].ValueList = uwgContract.DisplayLayout.ValueLists["Name"];		
			// Each staff entry shows both its id and its name in the drop-down.
			e.Layout.ValueLists["Name"].DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DataValueAndDisplayText;			

			e.Layout.Bands[0].Columns["LegalDate"].Width = 80;						
			e.Layout.Bands[0].Columns["LegalDate"].Header.Caption = "Date to Legal";
			e.Layout.Bands[0].Columns["LegalDate"].CellActivation = Activation.AllowEdit;
			
			e.Layout.Bands[0].Columns["ProofreaderDate"].Width = 80;
			e.Layout.Bands[0].Columns["ProofreaderDate"].Header.Caption = "Date to Proofreader";
			e.Layout.Bands[0].Columns["ProofreaderDate"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["GranteeDate"].Width = 80;
			e.Layout.Bands[0].Columns["GranteeDate"].Header.Caption = "Date to Grantee/Contractor";
			e.Layout.Bands[0].Columns["GranteeDate"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["ReturnedDate"].Width = 80;
			e.Layout.Bands[0].Columns["ReturnedDate"].Header.Caption = "Date Returned";
			e.Layout.Bands[0].Columns["ReturnedDate"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["ExecutedDate"].Width = 80;
			e.Layout.Bands[0].Columns["ExecutedDate"].Header.Caption = "Date Executed";
			e.Layout.Bands[0].Columns["ExecutedDate"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["DGSDateTo"].Width = 80;
			e.Layout.Bands[0].Columns["DGSDateTo"].Header.Caption = "Date to DGS";
			e.Layout.Bands[0].Columns["DGSDateTo"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["DGSDateFrom"].Width = 80;
			e.Layout.Bands[0].Columns["DGSDateFrom"].Header.Caption = "Date from DGS";
			e.Layout.Bands[0].Columns["DGSDateFrom"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["ControllerDate"].Width = 80;
			e.Layout.Bands[0].Columns["ControllerDate"].Header.Caption = "Date to Controller";
			e.Layout.Bands[0].Columns["ControllerDate"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["FinalDate"].Width = 100;
			e.Layout.Bands[0].Columns["FinalDate"].Header.Caption = "Date Final to Grantee/Contractor";
			e.Layout.Bands[0].Columns["FinalDate"].CellActivation = Activation.AllowEdit;
				
			e.Layout.Bands[0].Columns["RegisteredDate"].Width = 80;
			e.Layout.Bands[0].Columns["RegisteredDate"].Header.Caption = "Date Registered(SCPRS)";
			e.Layout.Bands[0].Columns["RegisteredDate"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["RemoveRow"].Width = 50;
			e.Layout.Bands[0].Columns["RemoveRow"].Hidden = false;
			e.Layout.Bands[0].Columns["RemoveRow"].Header.Caption = "Remove Row?";
			e.Layout.Bands[0].Columns["RemoveRow"].CellActivation = Activation.AllowEdit;
			e.Layout.Bands[0].Columns["RemoveRow"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
								
			e.Layout.Bands[0].Columns["Flag"].Width = 50;
			e.Layout.Bands[0].Columns["Flag"].Header.Caption = "Flag";
			e.Layout.Bands[0].Columns["Flag"].CellActivation = Activation.AllowEdit;
			e.Layout.Bands[0].Columns["Flag"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;

			e.Layout.Bands[0].Columns["Notes"].Width = 100;
			e.Layout.Bands[0].Columns["Notes"].Header.Caption = "Notes";
			e.Layout.Bands[0].Columns["Notes"].CellActivation = Activation.AllowEdit;

			e.Layout.Bands[0].Columns["AmendmentId"].Hidden	= true;
			e.Layout.Bands[0].Columns["ContractId"].Hidden = true;
			e.Layout.Bands[0].Columns["DirtyFlag"].Hidden	= true;
			e.Layout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			e.Layout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
			e.Layout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;			
			// By default, filter row cells match by substring.
			e.Layout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
			// Replaces the constructor's SortSingle, so header clicks can sort on several columns.
			e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;			
		}

		private void btnNewContract_Click(object sender, System.EventArgs e)
		{
			// Looks the project up by the combo's typed text; column 0 of the first match is taken
			// as the project id.
			DataSet ds = ContractData.GetProject(cmbProjectNumber.Text.ToString());
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow dr = ds.Tables[0].Rows[0];
				int projectId = System.Convert.ToInt32(dr[0]);
                // The parent is read before Close. The cast assumes this form is an MDI child of
                // Form1.
                Form1 f1 = (Form1)this.MdiParent;
                ContractDetail detail = new ContractDetail(projectId);
                // Close raises FormClosing, so the user may be asked to save pending edits before
                // the detail form opens.
                this.Close();
                f1.OpenForm(detail, "Contract Detail: " + ProjectData.GetProjectName(projectId));
			}
			else 
			{
				MessageBox.Show("The Project Number doesn't exist !!","Error",MessageBoxButtons.OK );
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (blnViewOnly)
				return;

			// Selected rows are marked for removal and flagged "1", so SaveAmendmentGrid sends
			// them through AmendmentLogUpdate with RemoveRow "True".
			bool MultiDelete = false;				
			for (int i = 0; i < uwgContract.Rows.Count ; i++)
			{
				if (uwgContract.Rows[i].Selected)
				{
					uwgContract.Rows[i].Cells["RemoveRow"].Value = "True";
					uwgContract.Rows[i].Cells["DirtyFlag"].Value = 1;
					blnGridDirty = true;
				}
			}
			// Any visible row already marked also takes the multi-row path, including rows ticked
			// in the Remove Row column.
			for(int j=0;j<uwgContract.Rows.Count;j++)
			{								
				if (uwgContract.Rows[j].Cells["RemoveRow"].Value.ToString() == "True" && !uwgContract.Rows[j].Hidden)
				{
					MultiDelete = true;
				}
			}

			if (MultiDelete) 
			{
				DialogResult res = System.Windows.Forms.MessageBox.Show("Do you want to remove the selected row(s) from the New Contracts & Amendments Log? This will not delete the Contract Details." , "Delete Row", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (res == DialogResult.Yes)
				{		
					// The save writes every dirty row, not only the marked ones, and then reloads
					// the grid.
					SaveAmendmentGrid();
					GridManager.FirstButtonHandler(this.uwgContract);
					blnGridDirty = false;
					MultiDelete  = false;
				}
				else
				{
					// No keeps the selected rows: their removal mark is taken back.
					for (int i = 0; i < uwgContract.Rows.Count ; i++)
					{
						if (uwgContract.Rows[i].Selected)
						{
							// DirtyFlag stays "1", so a later save still writes these rows, now
							// with RemoveRow "False".
							uwgContract.Rows[i].Cells["RemoveRow"].Value = "False";
						}
					}
				}
			}
			else 
			{
				// With nothing selected, the active row is used instead. A stored row, edited or not, is
				// hidden and marked so the save removes it. A grid-only row ("3") is dropped from the
				// grid without a second prompt.
				UltraGridRow gridrow = uwgContract.ActiveRow;
				if (null != gridrow)
				{
					DialogResult res = System.Windows.Forms.MessageBox.Show("Do you want to remove the selected row(s) from the New Contracts & Amendments Log? This will not delete the Contract Details." , "Delete Row", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (res == DialogResult.Yes)
					{
						if (gridrow.Cells["DirtyFlag"].Value.ToString() != "3")
						{
							gridrow.Hidden = true;
							gridrow.Cells["RemoveRow"].Value = "True";
							blnGridDirty = true;
						}
						else 
						{
							// A grid-only row has nothing to save, and its cells are gone.
							gridrow.Delete(false);
							return;
						}

						// Only a row that already has an AmendmentId is saved at once; otherwise
						// the mark waits for the next save.
						if (gridrow.Cells["AmendmentId"].Value != DBNull.Value)
						{
							SaveAmendmentGrid();	
							GridManager.FirstButtonHandler(this.uwgContract);
							blnGridDirty = false;
						}
					}
				}
				else 
				{
					// Reached when no row is selected or marked and the grid has no active row.
					MessageBox.Show("Please select a single row to delete.");
				}
			}		
		}
		
		private void btnNewAmendment_Click(object sender, System.EventArgs e)
		{			
			// Checks the typed number against ContractDetails with a parameterised query. If it
			// exists, the MDI parent opens that contract by its number, and the returned id is not
			// used.
			DataSet ds = SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, CommandType.Text, "SELECT ContractId FROM ContractDetails WHERE ContractNumber = @ContractNumber", new SqlParameter("@ContractNumber", cmbContractNumber.Text.ToString()));
			if (ds.Tables[0].Rows.Count > 0)
			{
                Form1 f1 = (Form1)this.MdiParent;
                f1.OpenContract(cmbContractNumber.Text.ToString());
			}
			else 
			{
				MessageBox.Show("The Contract Number doesn't exist !!","Error",MessageBoxButtons.OK );
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Adds a grid-only row flagged "3"; SaveAmendmentGrid skips such rows and Delete
			// removes them directly. The designer hides this button.
			UltraGridRow row = uwgContract.DisplayLayout.Bands[0].AddNew();
			row.Cells["DirtyFlag"].Value = "3";
		}

		private void uwgContract_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{	
			if (blnViewOnly)
				return;

			// Uses ActiveRow rather than the updated cell's row. Only a clean row ("0") becomes
			// "1" and enables Save; rows flagged "2" or "3" keep their flag.
			if (uwgContract.ActiveRow.Cells["DirtyFlag"].Value.ToString() == "0")
			{
				uwgContract.ActiveRow.Cells["DirtyFlag"].Value = "1";								
				btnSave.Enabled = true;
			}			
			// When ExecutedDate is the cell being edited and ReturnedDate is blank, the executed
			// date is copied into ReturnedDate. A ReturnedDate that already holds a value is left
			// as it is.
			if (uwgContract.ActiveRow.Cells["ExecutedDate"].IsActiveCell)
			{
				string edate = uwgContract.ActiveRow.Cells["ExecutedDate"].Value.ToString();
				if (edate != string.Empty && uwgContract.ActiveRow.Cells["ReturnedDate"].Value.ToString() == string.Empty)
				{
					uwgContract.ActiveRow.Cells["ReturnedDate"].Value = uwgContract.ActiveRow.Cells["ExecutedDate"].Value;
				}
			}
			blnGridDirty = true;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			SaveAmendmentGrid();				
		}

		/// <summary>
		/// Goes through every row, hidden ones included, and acts on DirtyFlag. "3" is skipped; "1"
		/// sends ContractId, AmendmentId and every editable value to AmendmentLogUpdate; "2" goes
		/// to AmendmentDelete; any other value is left alone.
		/// </summary>
		private void SaveAmendmentGrid()
		{
			if (blnViewOnly)
				return;
			string retVal;			
			for(int i=0;i < uwgContract.Rows.Count ; i++)
			{
				switch (uwgContract.Rows[i].Cells["DirtyFlag"].Value.ToString())
				{
					case "3":
						break;						
					case "1":						
						retVal = ContractData.AmendmentLogUpdate( Convert.ToInt32(uwgContract.Rows[i].Cells["ContractId"].Value)
								, uwgContract.Rows[i].Cells["AmendmentId"].Value
								, uwgContract.Rows[i].Cells["LegalDate"].Value
								, uwgContract.Rows[i].Cells["ProofreaderDate"].Value								
								, uwgContract.Rows[i].Cells["GranteeDate"].Value
								, uwgContract.Rows[i].Cells["ReturnedDate"].Value
								, uwgContract.Rows[i].Cells["ExecutedDate"].Value								
								, uwgContract.Rows[i].Cells["DGSDateTo"].Value
								, uwgContract.Rows[i].Cells["DGSDateFrom"].Value
								, uwgContract.Rows[i].Cells["ControllerDate"].Value
								, uwgContract.Rows[i].Cells["FinalDate"].Value
								, uwgContract.Rows[i].Cells["RegisteredDate"].Value								
								, Convert.ToString(uwgContract.Rows[i].Cells["RemoveRow"].Value)								 
								, Convert.ToString(uwgContract.Rows[i].Cells["Flag"].Value)								 
								, Convert.ToString(uwgContract.Rows[i].Cells["Notes"].Value)
								, uwgContract.Rows[i].Cells["ProjectManagerId"].Value);								
											
						// A failed row only shows a message. The loop carries on, and the reload
						// below replaces what failed with database values.
						if (retVal != "success")
						{
							System.Windows.Forms.MessageBox.Show("Update failed " ,"Database Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
						}
						break;
					case "2":
						retVal = ContractData.AmendmentDelete(Convert.ToInt32(uwgContract.ActiveRow.Cells[19].Value));												
						if (retVal != "success")
						{
							System.Windows.Forms.MessageBox.Show("Delete failed" ,"Database Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
						}						
						break;
				}
			}
			// The reload clears blnGridDirty and disables Save, even if some rows failed.
			LoadGrid();			
		}

		private void uwgContract_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			if (uwgContract.Rows.Count > 0)
			{
				// Opens the active row's contract through Form1's integer overload of
				// OpenContract.
				int contractId = Convert.ToInt32(uwgContract.ActiveRow.Cells["ContractId"].Value);
                Form1 f1 = (Form1)this.MdiParent;
                f1.OpenContract(contractId);
			}			
		}	

		private void AmendmentsLog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{			
			if (blnViewOnly)
				return;

			if (blnGridDirty)
			{
				// Yes saves and No discards; there is no cancel, so the form always closes.
				DialogResult res = MessageBox.Show(	"Do you want to save changes ?", "Warning" , System.Windows.Forms.MessageBoxButtons.YesNo);												
				if (res == DialogResult.Yes)
				{						
					SaveAmendmentGrid();
				}
			}		
		}

		private void AmendmentsLog_Activated(object sender, System.EventArgs e)
		{
			// Reloads without asking, so unsaved edits would be replaced.
			LoadGrid();		
		}		

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			// Unlike See All, this reload keeps the column filters; answering No drops the edits.
			if (blnGridDirty)
			{
				DialogResult res = MessageBox.Show("Do you want to save changes ?", "Warning",MessageBoxButtons.YesNo);												
				if (res == DialogResult.Yes)
				{						
					SaveAmendmentGrid();												
				}
			}
			label5.Visible = false;
			LoadGrid();
		}
		
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			string strFileName = GlobalCode.ExcelFileName(@"c:\Temp","ralteza_export.xls",false);
			// Export and open run only when ExcelFileName returns a non-empty name.
			if ( strFileName != string.Empty )
			{
				GlobalCode.ExportGridToExcel(uwgContract, strFileName);        
				GlobalCode.OpenAssociatedFile(strFileName);
			}
		}

		private void btnFilter_Click(object sender, System.EventArgs e)
		{		
			// The dialog gets the grid and both filter labels. After it closes, the See All hint
			// shows only while lblFilter holds text.
			GridFilter filter = new GridFilter(uwgContract ,lblFilter ,lblFilterOn, this.Text);
			filter.ShowDialog();            
			if (lblFilter.Text != string.Empty )
			{
				label5.Visible = true;
			}
			else 
			{
				label5.Visible = false;
			}
		}				

		private void uwgContract_Enter(object sender, System.EventArgs e)
		{
			// Whenever focus enters a non-empty grid, the first cell of the first row is
			// activated.
			if (uwgContract.Rows.Count > 0)
				uwgContract.Rows[0].Cells[0].Activate();		
		}

		private void uwgContract_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == Convert.ToChar(System.Windows.Forms.Keys.Tab))
			{
				// A Tab key press selects the active cell.
				uwgContract.ActiveCell.Selected = true;
			}
		}

		private void uwgContract_DoubleClickRow_1(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			Form1 f1 = (Form1)this.MdiParent;			
			// Passes the first cell's value as a string to OpenContract; the grid's DoubleClickRow
			// event is wired to this handler.
			f1.OpenContract(Convert.ToString(uwgContract.ActiveRow.Cells[0].Value));            
		}

		private void btnSeeAll_Click(object sender, System.EventArgs e)
		{
			if (blnGridDirty)
			{
				DialogResult res = MessageBox.Show("Do you want to save changes ?", "Warning",MessageBoxButtons.YesNo);
				if (res == DialogResult.Yes)
				{
					SaveAmendmentGrid();
				}
			}
			label5.Visible = false;
			// After the save prompt, LoadGridAll clears every filter and reloads.
			LoadGridAll();
		}

        private void AmendmentsLog_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Public reload through LoadGrid: filters stay in place, and unsaved edits are dropped
        /// without a prompt.
        /// </summary>
        public void UpdateForm()
        {
            LoadGrid();
        }

	}
}
