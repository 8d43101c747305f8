namespace RALTEZA.Contract {
    partial class ContractDetail {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tabContract = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.uwgContract = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tabFunds = new System.Windows.Forms.TabPage();
            this.uwgFunds = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tabAmendments = new System.Windows.Forms.TabPage();
            this.uwgAmendments = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tabInvoices = new System.Windows.Forms.TabPage();
            this.uwgInvoices = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tabRepayments = new System.Windows.Forms.TabPage();
            this.uwgRepayments = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tabMonitoring = new System.Windows.Forms.TabPage();
            this.uwgMonitoring = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblFundSource = new System.Windows.Forms.Label();
            this.cmbFundSource = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uwgContract)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgFunds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgAmendments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgInvoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgRepayments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgMonitoring)).BeginInit();
            this.SuspendLayout();
            // 
            // tabContract
            // 
            this.tabContract.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabContract.Controls.AddRange(new System.Windows.Forms.Control[] { this.tabGeneral, this.tabFunds, this.tabAmendments, this.tabInvoices, this.tabRepayments, this.tabMonitoring });
            this.tabContract.Location = new System.Drawing.Point(8, 40);
            this.tabContract.Name = "tabContract";
            this.tabContract.Size = new System.Drawing.Size(960, 486);
            this.tabContract.SelectedIndexChanged += new System.EventHandler(this.tabContract_SelectedIndexChanged);
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.uwgContract);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Text = "General";
            // 
            // uwgContract
            // 
            this.uwgContract.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgContract.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgContract.Location = new System.Drawing.Point(0, 0);
            this.uwgContract.Name = "uwgContract";
            this.uwgContract.Size = new System.Drawing.Size(952, 460);
            this.uwgContract.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grid_InitializeLayout);
            // 
            // tabFunds
            // 
            this.tabFunds.Controls.Add(this.uwgFunds);
            this.tabFunds.Name = "tabFunds";
            this.tabFunds.Text = "Funds";
            // 
            // uwgFunds
            // 
            this.uwgFunds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgFunds.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgFunds.Location = new System.Drawing.Point(0, 0);
            this.uwgFunds.Name = "uwgFunds";
            this.uwgFunds.Size = new System.Drawing.Size(952, 460);
            this.uwgFunds.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grid_InitializeLayout);
            // 
            // tabAmendments
            // 
            this.tabAmendments.Controls.Add(this.uwgAmendments);
            this.tabAmendments.Name = "tabAmendments";
            this.tabAmendments.Text = "Amendments";
            // 
            // uwgAmendments
            // 
            this.uwgAmendments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgAmendments.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgAmendments.Location = new System.Drawing.Point(0, 0);
            this.uwgAmendments.Name = "uwgAmendments";
            this.uwgAmendments.Size = new System.Drawing.Size(952, 460);
            this.uwgAmendments.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grid_InitializeLayout);
            // 
            // tabInvoices
            // 
            this.tabInvoices.Controls.Add(this.uwgInvoices);
            this.tabInvoices.Controls.Add(this.lblFundSource);
            this.tabInvoices.Controls.Add(this.cmbFundSource);
            this.tabInvoices.Name = "tabInvoices";
            this.tabInvoices.Text = "Invoices / Draw-downs";
            // 
            // uwgInvoices
            // 
            this.uwgInvoices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgInvoices.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgInvoices.Location = new System.Drawing.Point(0, 34);
            this.uwgInvoices.Name = "uwgInvoices";
            this.uwgInvoices.Size = new System.Drawing.Size(952, 426);
            this.uwgInvoices.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grid_InitializeLayout);
            // 
            // tabRepayments
            // 
            this.tabRepayments.Controls.Add(this.uwgRepayments);
            this.tabRepayments.Name = "tabRepayments";
            this.tabRepayments.Text = "Repayments";
            // 
            // uwgRepayments
            // 
            this.uwgRepayments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgRepayments.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgRepayments.Location = new System.Drawing.Point(0, 0);
            this.uwgRepayments.Name = "uwgRepayments";
            this.uwgRepayments.Size = new System.Drawing.Size(952, 460);
            this.uwgRepayments.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grid_InitializeLayout);
            // 
            // tabMonitoring
            // 
            this.tabMonitoring.Controls.Add(this.uwgMonitoring);
            this.tabMonitoring.Name = "tabMonitoring";
            this.tabMonitoring.Text = "Monitoring";
            // 
            // uwgMonitoring
            // 
            this.uwgMonitoring.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgMonitoring.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgMonitoring.Location = new System.Drawing.Point(0, 0);
            this.uwgMonitoring.Name = "uwgMonitoring";
            this.uwgMonitoring.Size = new System.Drawing.Size(952, 460);
            this.uwgMonitoring.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grid_InitializeLayout);
            // 
            // lblFundSource
            // 
            this.lblFundSource.Location = new System.Drawing.Point(6, 9);
            this.lblFundSource.Name = "lblFundSource";
            this.lblFundSource.Size = new System.Drawing.Size(90, 18);
            this.lblFundSource.Text = "Funding Source:";
            // 
            // cmbFundSource
            // 
            this.cmbFundSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFundSource.Location = new System.Drawing.Point(100, 6);
            this.cmbFundSource.Name = "cmbFundSource";
            this.cmbFundSource.Size = new System.Drawing.Size(320, 21);
            this.cmbFundSource.SelectionChangeCommitted += new System.EventHandler(this.cmbFundSource_SelectionChangeCommitted);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(8, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(80, 22);
            this.btnAdd.Text = "Add Row";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(96, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 22);
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(184, 8);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(80, 22);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // ContractDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(976, 534);
            this.Controls.Add(this.tabContract);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnRefresh);
            this.Name = "ContractDetail";
            this.Text = "Contract Detail";
            ((System.ComponentModel.ISupportInitialize)(this.uwgContract)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgFunds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgAmendments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgInvoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgRepayments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwgMonitoring)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabContract;
        private System.Windows.Forms.TabPage tabGeneral;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgContract;
        private System.Windows.Forms.TabPage tabFunds;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgFunds;
        private System.Windows.Forms.TabPage tabAmendments;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgAmendments;
        private System.Windows.Forms.TabPage tabInvoices;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgInvoices;
        private System.Windows.Forms.TabPage tabRepayments;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgRepayments;
        private System.Windows.Forms.TabPage tabMonitoring;
        private Infragistics.Win.UltraWinGrid.UltraGrid uwgMonitoring;
        private System.Windows.Forms.Label lblFundSource;
        private System.Windows.Forms.ComboBox cmbFundSource;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnRefresh;
    }
}
