/*
 * Shows the images that belong to one project and lets the user add, edit and delete them. The
 * control moves through three modes held in _mode: view (0), add (1) and edit (2). SetButtons
 * derives every enabled state from the current mode. The loading flag is raised whenever code
 * fills the fields, so that a programmatic text change never counts as a user edit. ShowImage
 * rereads the selected image from the database and always returns to view mode. Save and Delete
 * write through ResourceData and then rebuild the list with LoadList.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.ProjectImages
{
	/// <summary>
	/// The Images tab: the project's images by name, the selected one shown with its caption and
	/// credit. Add takes a new image from a file; changing the name, caption, credit or file of the
	/// shown image edits it. Save writes the change through ResourceData, Cancel drops it. The
	/// project window holds the user on this tab while _mode is _AddMode or _EditMode.
	/// </summary>
	public class Images : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The mode values are 0 for viewing, 1 for adding a new image and 2 for editing the shown
		/// one.
		/// </summary>
		public int _mode, _AddMode = 1, _EditMode = 2;
		private const int _ViewMode = 0;

		private int projectId;
		private DataSet dsImages;
		// Set while the fields are filled from the database, so that filling them is no edit.
		private bool loading;
		private ListBox lstImages;
		private PictureBox picImage;
		private Label lblName;
		private TextBox txtName;
		private Label lblCaption;
		private TextBox txtCaption;
		private Label lblCredit;
		private TextBox txtCredit;
		private Label lblFile;
		private TextBox txtFile;
		private Button btnBrowse;
		private Button btnAdd;
		private Button btnDelete;
		private Button btnSave;
		private Button btnCancel;

		public Images(int projectId)
		{
			InitializeComponent();

			this.projectId = projectId;
			this._mode = _ViewMode;
			// An id of 0 asks for no particular image, so the list keeps its default selection.
			LoadList(0);
		}

		public void ImagesSaveReminderMsg()
		{
			string msg = "Changes have been made on the Images screen. Please save or cancel your changes "
				+ "before closing the project form.";

			MessageBox.Show(this, msg, "Data Changed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Reloads the names and selects the image imageId, or the first image when it is not there.
		/// </summary>
		private void LoadList(int imageId)
		{
			// Binding the list raises SelectedIndexChanged. While loading is set, those events do
			// not show images; ShowImage is then called once at the end instead.
			loading = true;
			dsImages = ResourceData.ImageList(this.projectId);
			lstImages.DataSource = dsImages.Tables[0];
			lstImages.DisplayMember = "Name";
			lstImages.ValueMember = "ImageId";
			loading = false;

			if (imageId != 0)
			{
				lstImages.SelectedValue = imageId;
			}
			ShowImage();
		}

		/// <summary>
		/// Shows the selected image and its fields, or empty fields when the project has none.
		/// </summary>
		private void ShowImage()
		{
			// Every assignment below would otherwise raise TextChanged and switch the control into
			// edit mode.
			loading = true;
			txtFile.Text = string.Empty;
			// The previous picture is disposed before it is replaced, so its resources are
			// released instead of waiting for collection.
			if (picImage.Image != null)
			{
				picImage.Image.Dispose();
				picImage.Image = null;
			}
			DataRow row = null;
			if (lstImages.SelectedValue != null)
			{
				DataSet dsImage = ResourceData.ImageById(Convert.ToInt32(lstImages.SelectedValue));
				if (dsImage.Tables[0].Rows.Count > 0) row = dsImage.Tables[0].Rows[0];
			}
			// With no selection, or no matching row, all three fields are cleared.
			txtName.Text = row == null ? string.Empty : row["Name"].ToString();
			txtCaption.Text = row == null ? string.Empty : row["Caption"].ToString();
			txtCredit.Text = row == null ? string.Empty : row["ImageCredit"].ToString();
			if (row != null && row["Image"] != DBNull.Value)
			{
				// If the stored bytes cannot be read as an image, ReadImage gives null and the
				// picture box stays empty.
				picImage.Image = ReadImage((byte[])row["Image"]);
			}
			loading = false;

			_mode = _ViewMode;
			SetButtons();
		}

		/// <summary>
		/// The picture in buffer, or null when the bytes are no image the control can show.
		/// </summary>
		private static Image ReadImage(byte[] buffer)
		{
			try
			{
				// The stream stays open: the image reads from it for as long as it is shown.
				return Image.FromStream(new MemoryStream(buffer));
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		private void SetButtons()
		{
			// While adding or editing, the list is disabled so the selection cannot move away from
			// unsaved changes. When the project has no images and the control is in view mode,
			// only Add is enabled.
			bool editing = _mode == _AddMode || _mode == _EditMode;
			btnSave.Enabled = editing;
			btnCancel.Enabled = editing;
			btnAdd.Enabled = !editing;
			btnDelete.Enabled = !editing && lstImages.SelectedValue != null;
			lstImages.Enabled = !editing;
			bool fields = editing || lstImages.SelectedValue != null;
			txtName.Enabled = fields;
			txtCaption.Enabled = fields;
			txtCredit.Enabled = fields;
			txtFile.Enabled = fields;
			btnBrowse.Enabled = fields;
		}

		private void lstImages_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!loading && _mode == _ViewMode)
			{
				ShowImage();
			}
		}

		/// <summary>
		/// Any change to the shown image's fields starts an edit of it.
		/// </summary>
		private void Field_TextChanged(object sender, EventArgs e)
		{
			// Only view mode switches to edit. In add mode the same handler leaves the mode
			// unchanged.
			if (!loading && _mode == _ViewMode)
			{
				_mode = _EditMode;
				SetButtons();
			}
		}

		private void txtFile_TextChanged(object sender, EventArgs e)
		{
			// Clearing the path from ShowImage or Add must not reload the preview.
			if (loading) return;
			Field_TextChanged(sender, e);
			if (picImage.Image != null)
			{
				picImage.Image.Dispose();
				picImage.Image = null;
			}
			// While a path is still being typed and does not exist yet, the preview simply stays
			// empty. In add mode with a blank name, a file such as C:\pics\site.jpg fills the name
			// with "site.jpg".
			if (File.Exists(txtFile.Text))
			{
				picImage.Image = ReadImage(File.ReadAllBytes(txtFile.Text));
				if (_mode == _AddMode && txtName.Text == string.Empty)
				{
					txtName.Text = Path.GetFileName(txtFile.Text);
				}
			}
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Images|*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.tif;*.tiff|All files|*.*";
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// Setting the text raises TextChanged, which loads the preview and may fill in the
				// name.
				txtFile.Text = dlg.FileName;
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// The fields are cleared under the loading flag so they do not switch the control to
			// edit mode before add mode is set.
			loading = true;
			txtName.Text = string.Empty;
			txtCaption.Text = string.Empty;
			txtCredit.Text = string.Empty;
			txtFile.Text = string.Empty;
			if (picImage.Image != null)
			{
				picImage.Image.Dispose();
				picImage.Image = null;
			}
			loading = false;

			_mode = _AddMode;
			SetButtons();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			_mode = _ViewMode;
			// ShowImage rereads the stored image, which discards every unsaved change to the
			// fields.
			ShowImage();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (lstImages.SelectedValue == null) return;

			if (DialogResult.OK == MessageBox.Show("You are about to delete an image! Are you sure you want to do this?",
				"Delete Image Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop))
			{
				ResourceData.ImageDelte(Convert.ToInt32(lstImages.SelectedValue));
				// After a delete, the list is reloaded and the first remaining image is selected.
				LoadList(0);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			string file = txtFile.Text.Trim();
			// A new image needs an existing file. An edit needs one only when a path has been
			// entered; with an empty path the stored picture is kept.
			if ((_mode == _AddMode || file != string.Empty) && !File.Exists(file))
			{
				MessageBox.Show(this, "Please select an image file.", "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (txtName.Text.Trim() == string.Empty)
			{
				MessageBox.Show(this, "Please enter a name for the image.", "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			int imageId;
			if (_mode == _AddMode)
			{
				byte[] buffer = File.ReadAllBytes(file);
				ResourceData.ImageInsert(this.projectId, txtName.Text.Trim(), ref buffer);
				// ImageInsert returns no id: the new image is the project's highest one.
				imageId = 0;
				foreach (DataRow row in ResourceData.ImageList(this.projectId).Tables[0].Rows)
				{
					// For example, if the project's ids are 4, 7 and 9 after the insert, the new
					// image is taken to be 9.
					imageId = Math.Max(imageId, (int)row["ImageId"]);
				}
			}
			else
			{
				imageId = Convert.ToInt32(lstImages.SelectedValue);
				// The stored bytes are replaced only when a new file was given; the name is always
				// rewritten.
				if (file != string.Empty)
				{
					byte[] buffer = File.ReadAllBytes(file);
					ResourceData.ImageRplace(imageId, ref buffer);
				}
				ResourceData.ImageUpdateName(imageId, txtName.Text.Trim());
			}
			// Caption and credit are written untrimmed, for both new and edited images.
			ResourceData.ImageCaptionUpdate(imageId, txtCaption.Text, txtCredit.Text);

			// View mode is set before reloading, so that ShowImage runs and the buttons return to
			// their view state.
			_mode = _ViewMode;
			LoadList(imageId);
		}

		#region Component Designer generated code
		/// <summary>
		/// Name, caption and credit share Field_TextChanged. The file box has its own handler,
		/// which also loads the preview.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstImages = new System.Windows.Forms.ListBox();
			this.picImage = new System.Windows.Forms.PictureBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblCaption = new System.Windows.Forms.Label();
			this.txtCaption = new System.Windows.Forms.TextBox();
			this.lblCredit = new System.Windows.Forms.Label();
			this.txtCredit = new System.Windows.Forms.TextBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
			this.SuspendLayout();
			// 
			// lstImages
			// 
			this.lstImages.Location = new System.Drawing.Point(13, 17);
			this.lstImages.Name = "lstImages";
			this.lstImages.Size = new System.Drawing.Size(220, 420);
			this.lstImages.TabIndex = 0;
			this.lstImages.SelectedIndexChanged += new System.EventHandler(this.lstImages_SelectedIndexChanged);
			// 
			// picImage
			// 
			this.picImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picImage.Location = new System.Drawing.Point(245, 17);
			this.picImage.Name = "picImage";
			this.picImage.Size = new System.Drawing.Size(480, 320);
			this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picImage.TabStop = false;
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(245, 350);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(70, 20);
			this.lblName.Text = "Name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(320, 347);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(405, 20);
			this.txtName.TabIndex = 1;
			this.txtName.TextChanged += new System.EventHandler(this.Field_TextChanged);
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(245, 376);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(70, 20);
			this.lblCaption.Text = "Caption:";
			// 
			// txtCaption
			// 
			this.txtCaption.Location = new System.Drawing.Point(320, 373);
			this.txtCaption.Name = "txtCaption";
			this.txtCaption.Size = new System.Drawing.Size(405, 20);
			this.txtCaption.TabIndex = 2;
			this.txtCaption.TextChanged += new System.EventHandler(this.Field_TextChanged);
			// 
			// lblCredit
			// 
			this.lblCredit.Location = new System.Drawing.Point(245, 402);
			this.lblCredit.Name = "lblCredit";
			this.lblCredit.Size = new System.Drawing.Size(70, 20);
			this.lblCredit.Text = "Credit:";
			// 
			// txtCredit
			// 
			this.txtCredit.Location = new System.Drawing.Point(320, 399);
			this.txtCredit.Name = "txtCredit";
			this.txtCredit.Size = new System.Drawing.Size(405, 20);
			this.txtCredit.TabIndex = 3;
			this.txtCredit.TextChanged += new System.EventHandler(this.Field_TextChanged);
			// 
			// lblFile
			// 
			this.lblFile.Location = new System.Drawing.Point(245, 428);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(70, 20);
			this.lblFile.Text = "Image file:";
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(320, 425);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(324, 20);
			this.txtFile.TabIndex = 4;
			this.txtFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(650, 423);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 5;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(15, 455);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 23);
			this.btnAdd.TabIndex = 6;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(99, 455);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(64, 23);
			this.btnDelete.TabIndex = 7;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(183, 455);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(64, 23);
			this.btnSave.TabIndex = 8;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(267, 455);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Images
			// 
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.txtCredit);
			this.Controls.Add(this.lblCredit);
			this.Controls.Add(this.txtCaption);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.picImage);
			this.Controls.Add(this.lstImages);
			this.Name = "Images";
			this.Size = new System.Drawing.Size(943, 490);
			((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
