/*
 * Modal prompt form that collects one value: a text box by default, or a pair of date editors when
 * IsDateRange is set. Callers set Title and Caption, show the form, and read TextValue once it
 * closes with DialogResult.OK. The date editors, the labels and the hidden combo box are public
 * fields that callers can reach directly. IsInteger limits typed keys in the text box to digits
 * and backspace.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace RALTEZA
{
	public class InputBox : System.Windows.Forms.Form
	{

		#region " Windows Form Designer generated code "

		public InputBox()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Add any initialization after the InitializeComponent() call
			this.lblDate.Text = "";
			this.lblValue.Text = "";
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!(components == null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer

		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.TextBox txtValue;
		internal System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Label lblValue;
		public System.Windows.Forms.Label lblDate;
		public UltraDateTimeEditor dtpValue;
		public UltraDateTimeEditor dtpValue2;
		public System.Windows.Forms.ComboBox cmbValue;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.txtValue = new System.Windows.Forms.TextBox();
			this.lblCaption = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblValue = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.dtpValue = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.dtpValue2 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.cmbValue = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.dtpValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpValue2)).BeginInit();
			this.SuspendLayout();
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(47, 63);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(121, 20);
			this.txtValue.TabIndex = 0;
			this.txtValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValue_KeyPress);
			// 
			// lblCaption
			// 
			this.lblCaption.AutoSize = true;
			this.lblCaption.Location = new System.Drawing.Point(47, 27);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(43, 13);
			this.lblCaption.TabIndex = 1;
			this.lblCaption.Text = "Caption";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(47, 142);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(172, 142);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblValue
			// 
			this.lblValue.AutoSize = true;
			this.lblValue.Location = new System.Drawing.Point(190, 66);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(44, 13);
			this.lblValue.TabIndex = 5;
			this.lblValue.Text = "lblValue";
			// 
			// lblDate
			// 
			this.lblDate.AutoSize = true;
			this.lblDate.Location = new System.Drawing.Point(190, 107);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(40, 13);
			this.lblDate.TabIndex = 6;
			this.lblDate.Text = "lblDate";
			// 
			// dtpValue
			// 
			this.dtpValue.Location = new System.Drawing.Point(47, 103);
			this.dtpValue.Name = "dtpValue";
			this.dtpValue.Size = new System.Drawing.Size(92, 21);
			this.dtpValue.TabIndex = 1;
			this.dtpValue.Value = null;
			this.dtpValue.Visible = false;
			// 
			// dtpValue2
			// 
			this.dtpValue2.Location = new System.Drawing.Point(47, 186);
			this.dtpValue2.Name = "dtpValue2";
			this.dtpValue2.Size = new System.Drawing.Size(92, 21);
			this.dtpValue2.TabIndex = 2;
			this.dtpValue2.Value = null;
			this.dtpValue2.Visible = false;
			// 
			// cmbValue
			// 
			this.cmbValue.FormattingEnabled = true;
			this.cmbValue.Location = new System.Drawing.Point(47, 223);
			this.cmbValue.Name = "cmbValue";
			this.cmbValue.Size = new System.Drawing.Size(132, 21);
			this.cmbValue.TabIndex = 3;
			this.cmbValue.Visible = false;
			// 
			// InputBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(449, 244);
			this.Controls.Add(this.cmbValue);
			this.Controls.Add(this.dtpValue2);
			this.Controls.Add(this.dtpValue);
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.txtValue);
			this.Name = "InputBox";
			this.Text = "InputBox";
			((System.ComponentModel.ISupportInitialize)(this.dtpValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpValue2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Methods

		public string TextValue
		{
			get { return txtValue.Text; }
			set { txtValue.Text = value; }
		}

		public string Title
		{
			set { this.Text = value; }
		}

		public string Caption
		{
			set { lblCaption.Text = value; }
		}

		#endregion

		/// <summary>
		/// Only this path sets OK, so callers can tell a confirmed value from a dismissed box.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// A modal dialog closed without a result reports Cancel, which is the same outcome as
			// closing it from its window's close box.
			Close();
		}

		private bool _IsInteger;
		public bool IsInteger
		{
			get { return this._IsInteger; }
			set
			{
				this._IsInteger = value;
			}
		}

		private bool _IsDateRange;
		public bool IsDateRange
		{
			get { return this._IsDateRange; }
			set
			{
				// True switches to the two date editors and false back to the text box. dtpValue2
				// must take dtpValue's old Top before dtpValue moves up.
				this._IsDateRange = value;
				// With the designer layout, true moves dtpValue2 to 103 and dtpValue up to 63, the
				// text box's row.
				this.dtpValue2.Top = this.dtpValue.Top;
				this.dtpValue2.Visible = value;
				this.dtpValue.Top = this.txtValue.Top;
				this.dtpValue.Visible = value;
				this.txtValue.Visible = !value;
			}
		}

		private void txtValue_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this._IsInteger == true)
			{
				// Key code 8 is backspace, which is let through so typed digits can still be
				// erased; any other non-digit, such as a minus sign, is swallowed.
				if (e.KeyChar == 8) return;
				if (char.IsDigit(e.KeyChar) == false)
				{
					e.Handled = true;
				}
			}
		}
	}
}
