/*
 * Binds the contract's fund rows into a read-only grid when the dialog is constructed. On OK or a
 * row double-click it copies the active row's FundId into FundingSource and sets DialogResult to
 * OK, which ends ShowDialog. Cancel closes with DialogResult.Cancel and leaves FundingSource as it
 * was, so callers should read it only after an OK result.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using RALTEZA.Data;

namespace RALTEZA.Contract
{
	/// <summary>
	/// A modal pick list of a contract's fund sources. OK returns the chosen fund's id in FundingSource.
	/// </summary>
	public class FundSourceSelection : Form
	{
		private UltraGrid uwgFundSource;
		private Button btnOK;
		private Button btnCancel;

		public Contracts MyParentForm1 { get; set; }

		public int FundingSource { get; set; }

		public FundSourceSelection(int contractId)
		{
			InitializeComponent();
			// Only the first table of the returned set is shown, and it must carry a FundId column
			// for OK to work.
			this.uwgFundSource.DataSource = ContractData.GetContractFunds(contractId).Tables[0];
			this.uwgFundSource.DataBind();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.uwgFundSource = new UltraGrid();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.uwgFundSource)).BeginInit();
			this.SuspendLayout();
			//
			// uwgFundSource
			//
			this.uwgFundSource.Font = new System.Drawing.Font("Arial", 8F);
			this.uwgFundSource.Location = new System.Drawing.Point(8, 8);
			this.uwgFundSource.Name = "uwgFundSource";
			this.uwgFundSource.Size = new System.Drawing.Size(476, 180);
			this.uwgFundSource.InitializeLayout += new InitializeLayoutEventHandler(this.uwgFundSource_InitializeLayout);
			this.uwgFundSource.DoubleClickRow += new DoubleClickRowEventHandler(this.uwgFundSource_DoubleClickRow);
			//
			// btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(316, 196);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 22);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(404, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 22);
			this.btnCancel.Text = "Cancel";
			//
			// FundSourceSelection
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(492, 226);
			this.Controls.Add(this.uwgFundSource);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FundSourceSelection";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select Funding Source";
			((System.ComponentModel.ISupportInitialize)(this.uwgFundSource)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Only the source's text and amounts are shown.
		/// </summary>
		private void uwgFundSource_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
			{
				// FundId is hidden here but stays in each row, which is where btnOK_Click reads
				// it.
				column.Hidden = column.Key != "FundingItem" && column.Key != "ContractedAmount" && column.Key != "BalanceToDate";
				column.CellActivation = Activation.NoEdit;
				if (column.DataType == typeof(decimal))
				{
					column.Format = GlobalSettings.MoneyFormat;
				}
			}
			e.Layout.Bands[0].Columns["FundingItem"].Header.Caption = "Funding Source";
			e.Layout.Bands[0].Columns["FundingItem"].Width = 250;
			e.Layout.Bands[0].Columns["ContractedAmount"].Header.Caption = "Contracted Amount";
			e.Layout.Bands[0].Columns["BalanceToDate"].Header.Caption = "Balance";
		}

		/// <summary>
		/// Nothing is chosen while the contract has no fund source.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.uwgFundSource.ActiveRow == null)
			{
				return;
			}
			this.FundingSource = Convert.ToInt32(this.uwgFundSource.ActiveRow.Cells["FundId"].Value);
			this.DialogResult = DialogResult.OK;
		}

		private void uwgFundSource_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			// A double-click takes the same path as OK, so the active-row check and the result are
			// the same.
			btnOK_Click(sender, e);
		}
	}
}
