/*
 * Shows the links stored for one project in a read-only grid, with an open button on each row and
 * a word-wrapped description column. Rows come from ResourceData.LinkList as a data set whose
 * table is named "Table". Adding a link or a folder link, editing a description and deleting a
 * link are each reachable from both the context menu and a button. Every action that ends with OK
 * reloads the data set and then re-measures row heights. Column replacement and the first height
 * pass wait for Load, because AutoSizeGrid reads a column that only SetModifiedColumns adds.
 */
using System.Diagnostics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RALTEZA.Data;
using System.Data.SqlClient;

namespace RALTEZA.Links
{
	public class LinkList : System.Windows.Forms.UserControl
	{
		private int projectId;
		private DataGrid dgLinks;
		private DataGridTableStyle dataGridTableStyle1;
		private DataGridTextBoxColumn colFilePath;
		private DataGridTextBoxColumn colDescription;

		private ContextMenu contextMenu1;
		private MenuItem miAddLink;
		private DataSet linkListDataSet;
		private MenuItem miEditDescription;
		private MenuItem menuItem1;
		private MenuItem miDeleteLink;
		private MenuItem miAddFolder;
		private Button btnAddLink;
		private Button btnDeleteLink;
		private Button btnEditLinkDesc;
        private Button btnAddFolderLink;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public int ProjectId
		{
			get
			{
				return this.projectId;
			}
			set
			{
				this.projectId = value;
			}
		}

		public LinkList(int projectId)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This is set before BindList, which loads links by this id.
			this.ProjectId = projectId;

            // Add any constructor code after InitializeComponent call
            BindList();

            Load += new EventHandler(LinkList_Load);

            // Right-clicking the control opens the same four actions that the buttons offer.
            ContextMenu = contextMenu1;
		}

		private void BindList()
		{
            linkListDataSet = ResourceData.LinkList(this.ProjectId);

			// "Table" must match the table style's MappingName, or the grid ignores the style and
			// shows raw columns. Source and member are set in one call: set one after the other,
			// Mono binds the data set itself first and drops the table style's columns.
			dgLinks.SetDataBinding(this.linkListDataSet, "Table");
		}

		private void SetModifiedColumns()
		{
			DataGridButton.DataGridButtonColumn col1 = null;

			// Grid column for the displayed icons
			col1 = new DataGridButton.DataGridButtonColumn(0);
			col1.HeaderText = string.Empty;
			col1.MappingName = "Open";
			col1.Width = 80;
			col1.CellButtonClicked += new DataGridButton.DataGridCellButtonClickEventHandler(HandleOpenButtonClick);

			// This replaces the designer's colDescription with a wrapping column of the same
			// width, 425, which AutoSizeGrid also uses as its measuring width.
			WrapColumn.DataGridTextBoxColumnWrap col3 = new WrapColumn.DataGridTextBoxColumnWrap();
			col3.HeaderText = "Description";
			col3.MappingName = "Description";
			col3.NullText = string.Empty;
			col3.Width = 425;

			// The final order is button, link path, description, so the description is grid column
			// 2, the index that AutoSizeGrid measures.
			DataGridColumnStyle[] aColStyle = new DataGridColumnStyle[] { 
				col1, this.colFilePath, col3 };
			this.dataGridTableStyle1.GridColumnStyles.Clear();
			this.dataGridTableStyle1.GridColumnStyles.AddRange(aColStyle);

			// The button column needs the grid's raw mouse events to track presses on its cells.
			// These handlers are added on each call, and the method is called only from Load.
			dgLinks.MouseDown += new MouseEventHandler(col1.HandleMouseDown);
			dgLinks.MouseUp += new MouseEventHandler(col1.HandleMouseUp);
		}

		private void AutoSizeGrid()
		{
			// Each of the rCount table rows is matched to rowsArrayList by the same index, so the
			// grid must hold at least as many relationship rows as the table, in table order.
			int rCount = this.linkListDataSet.Tables[0].Rows.Count;
			Graphics graphics = Graphics.FromHwnd(dgLinks.Handle);
			StringFormat strFormat = new StringFormat(StringFormat.GenericTypographic);
			SizeF strSize;

			// use reflection to get the datagrid relation rows 
			System.Reflection.MethodInfo methodInfo = dgLinks.GetType().GetMethod("get_DataGridRows",  System.Reflection.BindingFlags.Public | 
				System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy | 
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | 
				System.Reflection.BindingFlags.IgnoreCase); 

			// The flags include NonPublic and IgnoreCase so that the grid's internal row-array
			// getter is found.
			System.Array rowsArray = (System.Array)methodInfo.Invoke(dgLinks, null);

			System.Collections.ArrayList rowsArrayList = new System.Collections.ArrayList();

			foreach (object row in rowsArray)
			{
				// Rows are kept only when their ToString text ends with the relationship row type
				// name; any other row kinds in the array are skipped.
				if (row.ToString().EndsWith("DataGridRelationshipRow"))
				{
					rowsArrayList.Add(row);
				}
			}

			// loop through rows
			for (int iCount = 0; iCount < rCount; iCount++)
			{ 
				// measure string
				strSize = graphics.MeasureString(dgLinks[iCount, 2].ToString(), dgLinks.Font, 425, strFormat);
				// The measured height is the description cell's text wrapped at 425 pixels in the
				// grid font, rounded to whole pixels.
				int rowHeight = Convert.ToInt32(strSize.Height);

				rowHeight += 8;
				// An empty description measures 0 and gives 8, which is not above 8, so the row
				// gets the 22-pixel default; a 30-pixel measure gives 38.
				rowHeight = (rowHeight > 8 ? rowHeight : 22);

				//set the height property of the relationship row
				System.Reflection.PropertyInfo propI = rowsArrayList[iCount].GetType().GetProperty("Height");
				propI.SetValue(rowsArrayList[iCount], rowHeight, null);
			}

			graphics.Dispose();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.dgLinks = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.colFilePath = new System.Windows.Forms.DataGridTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridTextBoxColumn();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.miAddLink = new System.Windows.Forms.MenuItem();
            this.miAddFolder = new System.Windows.Forms.MenuItem();
            this.miEditDescription = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miDeleteLink = new System.Windows.Forms.MenuItem();
            this.btnAddLink = new System.Windows.Forms.Button();
            this.btnDeleteLink = new System.Windows.Forms.Button();
            this.btnEditLinkDesc = new System.Windows.Forms.Button();
            this.btnAddFolderLink = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgLinks)).BeginInit();
            this.SuspendLayout();
            // 
            // dgLinks
            // 
            this.dgLinks.AllowSorting = false;
            this.dgLinks.DataMember = "";
            this.dgLinks.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgLinks.Location = new System.Drawing.Point(0, 0);
            this.dgLinks.Name = "dgLinks";
            this.dgLinks.ReadOnly = true;
            this.dgLinks.Size = new System.Drawing.Size(893, 408);
            this.dgLinks.TabIndex = 1;
            this.dgLinks.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.DataGrid = this.dgLinks;
            this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.colFilePath,
            this.colDescription});
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "Table";
            // 
            // colFilePath
            // 
            this.colFilePath.Format = "";
            this.colFilePath.FormatInfo = null;
            this.colFilePath.HeaderText = "Link";
            this.colFilePath.MappingName = "FilePath";
            this.colFilePath.Width = 205;
            // 
            // colDescription
            // 
            this.colDescription.Format = "";
            this.colDescription.FormatInfo = null;
            this.colDescription.HeaderText = "Description";
            this.colDescription.MappingName = "Description";
            this.colDescription.Width = 425;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddLink,
            this.miAddFolder,
            this.miEditDescription,
            this.menuItem1,
            this.miDeleteLink});
            // 
            // miAddLink
            // 
            this.miAddLink.Index = 0;
            this.miAddLink.Text = "Add Link";
            this.miAddLink.Click += new System.EventHandler(this.miAddLink_Click);
            // 
            // miAddFolder
            // 
            this.miAddFolder.Index = 1;
            this.miAddFolder.Text = "Add Folder Link";
            this.miAddFolder.Click += new System.EventHandler(this.miAddFolder_Click);
            // 
            // miEditDescription
            // 
            this.miEditDescription.Index = 2;
            this.miEditDescription.Text = "Edit Link Description";
            this.miEditDescription.Click += new System.EventHandler(this.miEditDescription_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            // 
            // miDeleteLink
            // 
            this.miDeleteLink.Index = 4;
            this.miDeleteLink.Text = "Delete Link";
            this.miDeleteLink.Click += new System.EventHandler(this.miDeleteLink_Click);
            // 
            // btnAddLink
            // 
            this.btnAddLink.Location = new System.Drawing.Point(12, 423);
            this.btnAddLink.Name = "btnAddLink";
            this.btnAddLink.Size = new System.Drawing.Size(86, 23);
            this.btnAddLink.TabIndex = 2;
            this.btnAddLink.Text = "Add Link";
            this.btnAddLink.UseVisualStyleBackColor = true;
            this.btnAddLink.Click += new System.EventHandler(this.btnAddLink_Click);
            // 
            // btnDeleteLink
            // 
            this.btnDeleteLink.Location = new System.Drawing.Point(430, 423);
            this.btnDeleteLink.Name = "btnDeleteLink";
            this.btnDeleteLink.Size = new System.Drawing.Size(102, 23);
            this.btnDeleteLink.TabIndex = 3;
            this.btnDeleteLink.Text = "Delete Link";
            this.btnDeleteLink.UseVisualStyleBackColor = true;
            this.btnDeleteLink.Click += new System.EventHandler(this.btnDeleteLink_Click);
            // 
            // btnEditLinkDesc
            // 
            this.btnEditLinkDesc.Location = new System.Drawing.Point(256, 423);
            this.btnEditLinkDesc.Name = "btnEditLinkDesc";
            this.btnEditLinkDesc.Size = new System.Drawing.Size(156, 23);
            this.btnEditLinkDesc.TabIndex = 4;
            this.btnEditLinkDesc.Text = "Edit Link Description";
            this.btnEditLinkDesc.UseVisualStyleBackColor = true;
            this.btnEditLinkDesc.Click += new System.EventHandler(this.btnEditLinkDesc_Click);
            // 
            // btnAddFolderLink
            // 
            this.btnAddFolderLink.Location = new System.Drawing.Point(116, 423);
            this.btnAddFolderLink.Name = "btnAddFolderLink";
            this.btnAddFolderLink.Size = new System.Drawing.Size(121, 23);
            this.btnAddFolderLink.TabIndex = 5;
            this.btnAddFolderLink.Text = "Add Folder Link";
            this.btnAddFolderLink.UseVisualStyleBackColor = true;
            this.btnAddFolderLink.Click += new System.EventHandler(this.btnAddFolderLink_Click);
            // 
            // LinkList
            // 
            this.Controls.Add(this.btnAddFolderLink);
            this.Controls.Add(this.btnEditLinkDesc);
            this.Controls.Add(this.btnDeleteLink);
            this.Controls.Add(this.btnAddLink);
            this.Controls.Add(this.dgLinks);
            this.Name = "LinkList";
            this.Size = new System.Drawing.Size(951, 528);
            ((System.ComponentModel.ISupportInitialize)(this.dgLinks)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void LinkList_Load(object sender, EventArgs e)
		{
			SetModifiedColumns();
			// Mono binds column styles only when data is bound, so the new columns are bound here.
			BindList();
			AutoSizeGrid();
		}

		private void HandleOpenButtonClick(object sender, DataGridButton.DataGridCellButtonClickEventArgs e)
		{
			// e.RowIndex is used as a table row index; AllowSorting is false in the designer, so
			// grid order stays in table order.
			DataRow row = this.linkListDataSet.Tables[0].Rows[e.RowIndex];
			string filePath = row["FilePath"].ToString();

			// try to open the file
			try
			{
				// Process.Start passes the path to the shell, so a folder path opens the folder
				// and a file opens in its associated program; any failure is shown in the message
				// box below.
				System.Diagnostics.Process.Start(filePath);
			}
			catch (Exception ex)
			{
				MessageBox.Show("An error occurred while processing the request! " + 
					"\nError message: " + ex.Message);
			}
		}

		public void miAddLink_Click(System.Object sender, System.EventArgs e)
		{
			AddLink form = new AddLink(this.ProjectId);
			form.StartPosition = FormStartPosition.CenterParent;
			// AddLink opens as a modal dialog, and only an OK result triggers a reload; the folder
			// handlers differ only by passing true.
			DialogResult dr = form.ShowDialog(this);

			if (dr == DialogResult.OK)
			{
				BindList();
				AutoSizeGrid();
			}
		}

		public void miEditDescription_Click(object sender, EventArgs e)
		{
			// An empty table has no row to edit, so the handler returns before indexing into it.
			if (this.linkListDataSet.Tables[0].Rows.Count < 1) return;

			DataRow row = this.linkListDataSet.Tables[0].Rows[dgLinks.CurrentRowIndex];
			string filePath = row["FilePath"].ToString();
			string linkDescription = row["Description"].ToString();
			// The cast requires LinkId to arrive as a non-null int; a null or any other type
			// throws.
			int linkId = (int)row["LinkId"];

			EditLinkDescription form = new EditLinkDescription(linkId, filePath, linkDescription);
			form.StartPosition = FormStartPosition.CenterParent;

			if (DialogResult.OK == form.ShowDialog(this))
			{
				BindList();
				AutoSizeGrid();
			}
		}

		public void miDeleteLink_Click(object sender, EventArgs e)
		{
			// A value of -1 means the grid has no current row; the delete runs only after the user
			// answers OK.
			if (dgLinks.CurrentRowIndex == -1) return;
			DataRow row = this.linkListDataSet.Tables[0].Rows[dgLinks.CurrentRowIndex];
			int linkId = (int)row["LinkId"];

			if (DialogResult.OK == MessageBox.Show("You are about to delete a link! Are you sure you want to do this?",
				"Delete Link Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop))
			{

                // The row is removed from storage and the list is reloaded rather than edited in
                // place, so the grid shows the stored data.
                ResourceData.LinkDelete(linkId);

				BindList();
				AutoSizeGrid();
			}
		}

		private void miAddFolder_Click(object sender, EventArgs e)
		{
			// This is the same flow as adding a link, with true passed to AddLink for the folder
			// form.
			AddLink form = new AddLink(this.ProjectId, true);
			form.StartPosition = FormStartPosition.CenterParent;
			DialogResult dr = form.ShowDialog(this);

			if (dr == DialogResult.OK)
			{
				BindList();
				AutoSizeGrid();
			}
		}

		private void btnAddLink_Click(object sender, EventArgs e)
		{
			// This is the button counterpart of miAddLink_Click and behaves the same way.
			AddLink form = new AddLink(this.ProjectId);
			form.StartPosition = FormStartPosition.CenterParent;
			DialogResult dr = form.ShowDialog(this);

			if (dr == DialogResult.OK)
			{
				BindList();
				AutoSizeGrid();
			}
		}

		private void btnAddFolderLink_Click(object sender, EventArgs e)
		{
			AddLink form = new AddLink(this.ProjectId, true);
			form.StartPosition = FormStartPosition.CenterParent;
			DialogResult dr = form.ShowDialog(this);

			if (dr == DialogResult.OK)
			{
				BindList();
				AutoSizeGrid();
			}
		}

		private void btnEditLinkDesc_Click(object sender, EventArgs e)
		{
			// This is the button counterpart of miEditDescription_Click, with the same empty-table
			// guard.
			if (this.linkListDataSet.Tables[0].Rows.Count < 1) return;

			DataRow row = this.linkListDataSet.Tables[0].Rows[dgLinks.CurrentRowIndex];
			string filePath = row["FilePath"].ToString();
			string linkDescription = row["Description"].ToString();
			int linkId = (int)row["LinkId"];

			EditLinkDescription form = new EditLinkDescription(linkId, filePath, linkDescription);
			form.StartPosition = FormStartPosition.CenterParent;

			if (DialogResult.OK == form.ShowDialog(this))
			{
				BindList();
				AutoSizeGrid();
			}
		}

		private void btnDeleteLink_Click(object sender, EventArgs e)
		{
			// This is the button counterpart of miDeleteLink_Click, with the same guard and
			// confirmation.
			if (dgLinks.CurrentRowIndex == -1) return;
			DataRow row = this.linkListDataSet.Tables[0].Rows[dgLinks.CurrentRowIndex];
			int linkId = (int)row["LinkId"];

			if (DialogResult.OK == MessageBox.Show("You are about to delete a link! Are you sure you want to do this?",
				"Delete Link Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop))
			{

                ResourceData.LinkDelete(linkId);

				BindList();
				AutoSizeGrid();
			}
		}

    }
}
