namespace RALTEZA.Contract {
    partial class Contracts {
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.uwgContractsTab = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnViewContract = new System.Windows.Forms.Button();
            this.btnViewMonitoring = new System.Windows.Forms.Button();
            this.btnViewRepayment = new System.Windows.Forms.Button();
            this.btnViewInvoice = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uwgContractsTab)).BeginInit();
            this.SuspendLayout();
            // 
            // uwgContractsTab
            // 
            this.uwgContractsTab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uwgContractsTab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uwgContractsTab.Font = new System.Drawing.Font("Arial", 8F);
            this.uwgContractsTab.Location = new System.Drawing.Point(8, 121);
            this.uwgContractsTab.Name = "uwgContractsTab";
            this.uwgContractsTab.Size = new System.Drawing.Size(971, 502);
            this.uwgContractsTab.TabIndex = 7;
            this.uwgContractsTab.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uwgContractsTab_InitializeLayout);
            this.uwgContractsTab.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.uwgContractsTab_AfterCellUpdate);
            this.uwgContractsTab.Enter += new System.EventHandler(this.uwgContractsTab_Enter);
            this.uwgContractsTab.AfterRowActivate += new System.EventHandler(this.uwgContractsTab_AfterRowActivate);
            this.uwgContractsTab.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.uwgContractsTab_DoubleClickRow);
            // 
            // btnViewContract
            // 
            this.btnViewContract.Location = new System.Drawing.Point(36, 84);
            this.btnViewContract.Name = "btnViewContract";
            this.btnViewContract.Size = new System.Drawing.Size(140, 22);
            this.btnViewContract.TabIndex = 1;
            this.btnViewContract.Text = "View Contract Details";
            this.btnViewContract.UseVisualStyleBackColor = true;
            this.btnViewContract.Click += new System.EventHandler(this.btnViewContract_Click);
            // 
            // btnViewMonitoring
            // 
            this.btnViewMonitoring.Location = new System.Drawing.Point(551, 84);
            this.btnViewMonitoring.Name = "btnViewMonitoring";
            this.btnViewMonitoring.Size = new System.Drawing.Size(155, 22);
            this.btnViewMonitoring.TabIndex = 4;
            this.btnViewMonitoring.Text = "View Monitoring Details";
            this.btnViewMonitoring.UseVisualStyleBackColor = true;
            this.btnViewMonitoring.Click += new System.EventHandler(this.btnViewMonitoring_Click);
            // 
            // btnViewRepayment
            // 
            this.btnViewRepayment.Location = new System.Drawing.Point(368, 84);
            this.btnViewRepayment.Name = "btnViewRepayment";
            this.btnViewRepayment.Size = new System.Drawing.Size(159, 22);
            this.btnViewRepayment.TabIndex = 3;
            this.btnViewRepayment.Text = "View Repayment Details";
            this.btnViewRepayment.UseVisualStyleBackColor = true;
            this.btnViewRepayment.Click += new System.EventHandler(this.btnViewRepayment_Click);
            // 
            // btnViewInvoice
            // 
            this.btnViewInvoice.Location = new System.Drawing.Point(207, 84);
            this.btnViewInvoice.Name = "btnViewInvoice";
            this.btnViewInvoice.Size = new System.Drawing.Size(140, 22);
            this.btnViewInvoice.TabIndex = 2;
            this.btnViewInvoice.Text = "View Invoice Details";
            this.btnViewInvoice.UseVisualStyleBackColor = true;
            this.btnViewInvoice.Click += new System.EventHandler(this.btnViewInvoice_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(27, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 33);
            this.label1.TabIndex = 113;
            this.label1.Text = "To go to contract details, select contract below and click:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(203, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 33);
            this.label2.TabIndex = 114;
            this.label2.Text = "To go to invoice details, select contract and click:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(365, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(169, 33);
            this.label3.TabIndex = 115;
            this.label3.Text = "To go to repayment details, select contract below and click:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(547, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(169, 33);
            this.label4.TabIndex = 116;
            this.label4.Text = "To go to monitoring details, select contract below and click:";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(776, 84);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 22);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(872, 84);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(80, 22);
            this.btnRefresh.TabIndex = 6;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // Contracts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnViewInvoice);
            this.Controls.Add(this.btnViewRepayment);
            this.Controls.Add(this.btnViewMonitoring);
            this.Controls.Add(this.btnViewContract);
            this.Controls.Add(this.uwgContractsTab);
            this.Name = "Contracts";
            this.Size = new System.Drawing.Size(987, 1024);
            this.Leave += new System.EventHandler(this.Contracts_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.uwgContractsTab)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid uwgContractsTab;
        private System.Windows.Forms.Button btnViewContract;
        private System.Windows.Forms.Button btnViewMonitoring;
        private System.Windows.Forms.Button btnViewRepayment;
        private System.Windows.Forms.Button btnViewInvoice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnRefresh;
    }
}
