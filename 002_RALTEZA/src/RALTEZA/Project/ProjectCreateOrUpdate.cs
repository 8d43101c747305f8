/*
 * Builds a project editor whose controls are laid out in code: AddField stacks captioned inputs
 * down a left column, and AddList puts captioned checked lists in a three-column grid on the
 * right, each tracking its next position in a field. On Load, the drop-downs and lists are filled
 * from ProjectData. In update mode the project row is then copied into the controls and kept in
 * drProject; otherwise the status is fixed and a project number is proposed. Save validates the
 * name, the number format, number uniqueness and each numeric box, calls UpdateProject or
 * InsertProject with the checked ids, then closes. IsUpdateMode and ProjectId must be set before
 * the form loads, because Load reads both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RALTEZA.Data;

namespace RALTEZA.Project
{
	/// <summary>
	/// The project editor: a new project, or (IsUpdateMode) the general information of project
	/// ProjectId. It saves through ProjectData.InsertProject / UpdateProject and then shows the
	/// project in its window.
	/// </summary>
	public class ProjectCreateOrUpdate : System.Windows.Forms.Form
	{
		/// <summary>
		/// One entry of a list or drop-down: the value stored and the text shown.
		/// </summary>
		private class Entry
		{
			/// <summary>
			/// Value is what gets saved: an integer id for status and the id lists, or a Code (null
			/// for the blank entry) for the dynamic controls.
			/// </summary>
			public object Value;
			public string Text;

			public Entry(object value, string text)
			{
				Value = value;
				Text = text;
			}

			/// <summary>
			/// The combo boxes and checked lists show each Entry through ToString, so this returns
			/// the display text.
			/// </summary>
			public override string ToString()
			{
				return Text;
			}
		}

		/// <summary>
		/// Load and Save both read this flag to choose between the update and the insert path.
		/// </summary>
		private bool isUpdateMode;
		/// <summary>
		/// In insert mode this stays at its default unless set, goes to the uniqueness check, and
		/// is then replaced by the id that InsertProject returns.
		/// </summary>
		private int projectId;
		/// <summary>
		/// The project as it was read (update mode): its status and LastModified go back with the update.
		/// </summary>
		private DataRow drProject;
		/// <summary>
		/// Y of the next left-column row; AddField advances it by the field height plus 6, so a
		/// 20-high field at 12 moves it to 38.
		/// </summary>
		private int fieldTop = 12;
		/// <summary>
		/// Number of lists placed so far; AddList turns it into a column (count % 3) and a row
		/// (count / 3).
		/// </summary>
		private int listCount = 0;

		private System.Windows.Forms.TextBox txtFileNumber;
		private System.Windows.Forms.TextBox txtProjectName;
		private System.Windows.Forms.ComboBox cboStatus;
		private System.Windows.Forms.ComboBox cboCurrentPM;
		private System.Windows.Forms.DateTimePicker dtpDateCompleted;
		private System.Windows.Forms.CheckBox chkIsWebsite;
		private System.Windows.Forms.TextBox txtSummary;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TextBox txtAPNNumber;
		private System.Windows.Forms.TextBox txtLatitude;
		private System.Windows.Forms.TextBox txtLongitude;
		private System.Windows.Forms.TextBox txtLocationDescription;
		private System.Windows.Forms.TextBox txtAcreage;
		private System.Windows.Forms.TextBox txtSquareMiles;
		private System.Windows.Forms.TextBox txtCCTmiles;
		private System.Windows.Forms.TextBox txtCCTLinearFeet;
		private System.Windows.Forms.TextBox txtTrailMiles;
		private System.Windows.Forms.TextBox txtTrailLinearFeet;
		private System.Windows.Forms.TextBox txtStreamMiles;
		private System.Windows.Forms.TextBox txtStreamLinearFeet;
		private System.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.ComboBox cboDynamicDD1;
		private System.Windows.Forms.ComboBox cboDynamicDD2;
		private System.Windows.Forms.CheckedListBox clbManagers;
		private System.Windows.Forms.CheckedListBox clbAttorneys;
		private System.Windows.Forms.CheckedListBox clbCounties;
		private System.Windows.Forms.CheckedListBox clbCities;
		private System.Windows.Forms.CheckedListBox clbRegions;
		private System.Windows.Forms.CheckedListBox clbWatersheds;
		private System.Windows.Forms.CheckedListBox clbProgramTypes;
		private System.Windows.Forms.CheckedListBox clbProjectTypes;
		private System.Windows.Forms.CheckedListBox clbAssembly;
		private System.Windows.Forms.CheckedListBox clbSenate;
		private System.Windows.Forms.CheckedListBox clbCongressional;
		private System.Windows.Forms.CheckedListBox clbDynamicMultiSelect1;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Only the controls are built here; data is loaded in the Load handler, so IsUpdateMode
		/// and ProjectId can still be set after construction.
		/// </summary>
		public ProjectCreateOrUpdate()
		{
			InitializeComponent();
		}

		public bool IsUpdateMode
		{
			get { return isUpdateMode; }
			set { isUpdateMode = value; }
		}

		public int ProjectId
		{
			get { return projectId; }
			set { projectId = value; }
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Call order fixes both the vertical order and the tab order, since each TabIndex is the
		/// control count at the time of adding. After the 23 fields, fieldTop is 742, so the
		/// buttons sit at y 712, level with the last drop-down and below the lists; AutoScroll lets
		/// the 560-high client reach them.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.txtFileNumber = AddField(new TextBox(), "txtFileNumber", "Project Number:", 20);
			this.txtProjectName = AddField(new TextBox(), "txtProjectName", "Project Name:", 20);
			this.cboStatus = AddField(new ComboBox(), "cboStatus", "Status:", 21);
			this.cboCurrentPM = AddField(new ComboBox(), "cboCurrentPM", "Current Project Manager:", 21);
			this.dtpDateCompleted = AddField(new DateTimePicker(), "dtpDateCompleted", "Date Completed:", 20);
			this.chkIsWebsite = AddField(new CheckBox(), "chkIsWebsite", "Include project on web map:", 20);
			this.txtSummary = AddField(new TextBox(), "txtSummary", "Summary:", 48);
			this.txtDescription = AddField(new TextBox(), "txtDescription", "Description:", 80);
			this.txtAPNNumber = AddField(new TextBox(), "txtAPNNumber", "APN#:", 20);
			this.txtLatitude = AddField(new TextBox(), "txtLatitude", "Latitude (N):", 20);
			this.txtLongitude = AddField(new TextBox(), "txtLongitude", "Longitude (W):", 20);
			this.txtLocationDescription = AddField(new TextBox(), "txtLocationDescription", "Coordinates Represent:", 20);
			this.txtAcreage = AddField(new TextBox(), "txtAcreage", "Acreage:", 20);
			this.txtSquareMiles = AddField(new TextBox(), "txtSquareMiles", "Square Miles:", 20);
			this.txtCCTmiles = AddField(new TextBox(), "txtCCTmiles", "CA Coastal Trail Miles:", 20);
			this.txtCCTLinearFeet = AddField(new TextBox(), "txtCCTLinearFeet", "CA Coastal Trail Linear Feet:", 20);
			this.txtTrailMiles = AddField(new TextBox(), "txtTrailMiles", "Other Trail Miles:", 20);
			this.txtTrailLinearFeet = AddField(new TextBox(), "txtTrailLinearFeet", "Other Trail Linear Feet:", 20);
			this.txtStreamMiles = AddField(new TextBox(), "txtStreamMiles", "Stream Miles:", 20);
			this.txtStreamLinearFeet = AddField(new TextBox(), "txtStreamLinearFeet", "Stream Linear Feet:", 20);
			this.txtNotes = AddField(new TextBox(), "txtNotes", "Notes:", 60);
			this.cboDynamicDD1 = AddField(new ComboBox(), "cboDynamicDD1", "Dropdown 1:", 21);
			this.cboDynamicDD2 = AddField(new ComboBox(), "cboDynamicDD2", "Dropdown 2:", 21);
			this.clbManagers = AddList("clbManagers", "Project Managers:");
			this.clbAttorneys = AddList("clbAttorneys", "Attorneys:");
			this.clbProgramTypes = AddList("clbProgramTypes", "Program Types:");
			this.clbProjectTypes = AddList("clbProjectTypes", "Project Types:");
			this.clbCounties = AddList("clbCounties", "Counties:");
			this.clbCities = AddList("clbCities", "Cities:");
			this.clbRegions = AddList("clbRegions", "Regions:");
			this.clbWatersheds = AddList("clbWatersheds", "Watersheds:");
			this.clbAssembly = AddList("clbAssembly", "Assembly Districts:");
			this.clbSenate = AddList("clbSenate", "State Senate Districts:");
			this.clbCongressional = AddList("clbCongressional", "Congressional Districts:");
			this.clbDynamicMultiSelect1 = AddList("clbDynamicMultiSelect1", "MultiSelect 1:");
			this.cboStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboCurrentPM.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboDynamicDD1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboDynamicDD2.DropDownStyle = ComboBoxStyle.DropDownList;
			this.dtpDateCompleted.Format = DateTimePickerFormat.Short;
			this.dtpDateCompleted.ShowCheckBox = true;
			this.dtpDateCompleted.Checked = false;
			//
			// btnSave, btnCancel
			//
			this.btnSave = new System.Windows.Forms.Button();
			this.btnSave.Name = "btnSave";
			this.btnSave.Text = "Save";
			this.btnSave.Location = new System.Drawing.Point(790, fieldTop - 30);
			this.btnSave.TabIndex = this.Controls.Count;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Location = new System.Drawing.Point(875, fieldTop - 30);
			this.btnCancel.TabIndex = this.Controls.Count + 1;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			//
			// ProjectCreateOrUpdate
			//
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(990, 560);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Name = "ProjectCreateOrUpdate";
			this.Text = "Project";
			this.Load += new System.EventHandler(this.ProjectCreateOrUpdate_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Puts a caption and the control on the next row of the left column.
		/// </summary>
		private T AddField<T>(T control, string name, string caption, int height) where T : Control
		{
			// The label is named "lbl" plus the control name; SetCaption and ReadNumber find it
			// again by that name.
			Label lbl = new Label();
			lbl.Name = "lbl" + name;
			lbl.Text = caption;
			// The label is 3 pixels lower than the control so its text lines up with the control's
			// text.
			lbl.Location = new Point(10, fieldTop + 3);
			lbl.Size = new Size(170, 17);
			control.Name = name;
			control.Location = new Point(180, fieldTop);
			control.Size = new Size(270, height);
			control.TabIndex = this.Controls.Count;
			// TextBoxes taller than 24 become multiline with a vertical scroll bar (Summary 48,
			// Description 80, Notes 60); the 20-high ones stay single-line.
			TextBox txt = control as TextBox;
			if (txt != null && height > 24)
			{
				txt.Multiline = true;
				txt.ScrollBars = ScrollBars.Vertical;
			}
			this.Controls.Add(lbl);
			this.Controls.Add(control);
			fieldTop += height + 6;
			return control;
		}

		/// <summary>
		/// Puts a captioned checked list in the next cell of the three columns on the right.
		/// </summary>
		private CheckedListBox AddList(string name, string caption)
		{
			// Columns fall at x 465, 635 and 805, and rows every 122 pixels (17-high label,
			// 96-high list, gaps). The fifth list (count 4) lands at column 1, row 1: x 635, y
			// 134.
			int x = 465 + (listCount % 3) * 170;
			int y = 12 + (listCount / 3) * 122;
			listCount++;
			Label lbl = new Label();
			lbl.Name = "lbl" + name;
			lbl.Text = caption;
			lbl.Location = new Point(x, y);
			lbl.Size = new Size(160, 17);
			CheckedListBox clb = new CheckedListBox();
			clb.Name = name;
			// A single click toggles the check without first selecting the item.
			clb.CheckOnClick = true;
			clb.Location = new Point(x, y + 18);
			clb.Size = new Size(160, 96);
			clb.TabIndex = this.Controls.Count;
			this.Controls.Add(lbl);
			this.Controls.Add(clb);
			return clb;
		}

		#region load
		/// <summary>
		/// Fills the lists, then shows the project (update mode) or offers the next project number.
		/// </summary>
		private void ProjectCreateOrUpdate_Load(object sender, System.EventArgs e)
		{
			// For a new project dsProject stays null, which LoadList reads as "nothing checked".
			DataSet dsRelated = isUpdateMode ? ProjectData.GetProjectRelated(projectId) : ProjectData.GetProjectRelated();
			DataSet dsProject = isUpdateMode ? ProjectData.GetProject(projectId) : null;

			Fill(cboStatus.Items, ProjectData.GetProjectStatus().Tables[0], "StatusId", "Status");
			// A blank entry with value 0 comes first, so "no current manager" can be chosen and is
			// saved as 0.
			cboCurrentPM.Items.Add(new Entry(0, string.Empty));
			// The same ProjectManager table feeds both this drop-down and clbManagers.
			Fill(cboCurrentPM.Items, dsRelated.Tables["ProjectManager"], "ProjectManagerId", "Name");
			LoadList(clbManagers, dsRelated.Tables["ProjectManager"], dsProject, "ProjectManager");
			LoadList(clbAttorneys, dsRelated.Tables["ProjectAttorney"], dsProject, "ProjectAttorney");
			LoadList(clbProgramTypes, dsRelated.Tables["ProjectProgramType"], dsProject, "ProjectProgramType");
			LoadList(clbProjectTypes, dsRelated.Tables["ProjectType"], dsProject, "ProjectType");
			LoadList(clbCounties, dsRelated.Tables["ProjectCounty"], dsProject, "ProjectCounty");
			LoadList(clbCities, dsRelated.Tables["ProjectCity"], dsProject, "ProjectCity");
			LoadList(clbRegions, dsRelated.Tables["ProjectRegion"], dsProject, "ProjectRegion");
			// Some lists read entries and checked ids from tables with different names, as here
			// (Watershed and ProjectWatershed) and for the senate districts.
			LoadList(clbWatersheds, dsRelated.Tables["Watershed"], dsProject, "ProjectWatershed");
			LoadList(clbAssembly, dsRelated.Tables["ProjectAssemblyDistrict"], dsProject, "ProjectAssemblyDistrict");
			LoadList(clbSenate, dsRelated.Tables["ProjectStateSenateDistrict"], dsProject, "ProjectSenateDistrict");
			LoadList(clbCongressional, dsRelated.Tables["ProjectCongressionalDistrict"], dsProject, "ProjectCongressionalDistrict");

			// The dynamic controls are captioned with their LabelName; their value is a Code.
			DataTable dtDD1 = ProjectData.GetDynamicDropDown("DynamicDD1").Tables[0];
			DataTable dtDD2 = ProjectData.GetDynamicDropDown("DynamicDD2").Tables[0];
			DataTable dtMultiSelect = ProjectData.GetDynamicMultiSelect("Project_ProjectDynamicMultiSelect1");
			// The blank entry carries a null Code, so leaving the drop-down blank saves null.
			cboDynamicDD1.Items.Add(new Entry(null, string.Empty));
			Fill(cboDynamicDD1.Items, dtDD1, "Code", "DisplayName");
			cboDynamicDD2.Items.Add(new Entry(null, string.Empty));
			Fill(cboDynamicDD2.Items, dtDD2, "Code", "DisplayName");
			LoadList(clbDynamicMultiSelect1, dtMultiSelect, dsProject, "DynamicMultiSelect1");
			// Each caption is replaced only when its table has rows; otherwise the caption from
			// InitializeComponent stays.
			SetCaption("cboDynamicDD1", dtDD1);
			SetCaption("cboDynamicDD2", dtDD2);
			SetCaption("clbDynamicMultiSelect1", dtMultiSelect);

			if (isUpdateMode)
			{
				// The row is kept because Save needs its StatusId, StatusDate and LastModified.
				drProject = dsProject.Tables["Project"].Rows[0];
				// Direct casts need the column to hold a string, while the ToString calls below
				// turn DBNull into empty text.
				txtFileNumber.Text = (string)drProject["FileNumber"];
				txtProjectName.Text = (string)drProject["ProjectName"];
				SelectValue(cboStatus, drProject["StatusId"]);
				// A null CurrentPM becomes 0, which selects the blank entry.
				SelectValue(cboCurrentPM, drProject["CurrentPM"] == DBNull.Value ? 0 : drProject["CurrentPM"]);
				// With no date the picker stays unchecked, as set in InitializeComponent, and Save
				// then sends null.
				if (drProject["DateCompleted"] != DBNull.Value)
				{
					dtpDateCompleted.Value = (DateTime)drProject["DateCompleted"];
					dtpDateCompleted.Checked = true;
				}
				chkIsWebsite.Checked = (bool)drProject["IsWebsite"];
				txtSummary.Text = (string)drProject["Summary"];
				txtDescription.Text = (string)drProject["Description"];
				txtAPNNumber.Text = drProject["APNNumber"].ToString();
				txtLatitude.Text = drProject["Latitude"].ToString();
				txtLongitude.Text = drProject["Longitude"].ToString();
				txtLocationDescription.Text = drProject["LocationDescription"].ToString();
				txtAcreage.Text = drProject["Acreage"].ToString();
				txtSquareMiles.Text = drProject["SquareMiles"].ToString();
				txtCCTmiles.Text = drProject["CCTmiles"].ToString();
				txtCCTLinearFeet.Text = drProject["CCTLinearFeet"].ToString();
				txtTrailMiles.Text = drProject["TrailMiles"].ToString();
				txtTrailLinearFeet.Text = drProject["TrailLinearFeet"].ToString();
				txtStreamMiles.Text = drProject["StreamMiles"].ToString();
				txtStreamLinearFeet.Text = drProject["StreamLinearFeet"].ToString();
				txtNotes.Text = (string)drProject["ProjectNotes"];
				// Convert.ToString gives "" for both DBNull and null, so a missing Code matches
				// the blank entry.
				SelectValue(cboDynamicDD1, drProject["DynamicDD1"]);
				SelectValue(cboDynamicDD2, drProject["DynamicDD2"]);
				if (this.Modal)
				{
					this.Text = "Update: " + txtProjectName.Text;
				}
			}
			else
			{
				// A new project is active; its number is offered as "yy-nnn" with the next serial.
				SelectValue(cboStatus, 0);
				cboStatus.Enabled = false;
				cboCurrentPM.SelectedIndex = 0;
				cboDynamicDD1.SelectedIndex = 0;
				cboDynamicDD2.SelectedIndex = 0;
				// The serial is padded to at least three digits after the two-digit year and a
				// hyphen: 7 becomes 007, while 1234 stays 1234.
				txtFileNumber.Text = string.Format("{0:yy}-{1:000}", DateTime.Today, ProjectData.GetNextProjectNumber());
			}
		}

		/// <summary>
		/// Each row becomes an Entry; ToString turns a DBNull text into an empty caption.
		/// </summary>
		private static void Fill(IList items, DataTable table, string valueColumn, string textColumn)
		{
			foreach (DataRow row in table.Rows)
			{
				items.Add(new Entry(row[valueColumn], row[textColumn].ToString()));
			}
		}

		/// <summary>
		/// Lists the entries (id, text) and checks those the project has: its table of GetProject
		/// holds the ids in column 1.
		/// </summary>
		private static void LoadList(CheckedListBox clb, DataTable entries, DataSet dsProject, string projectTable)
		{
			// Dynamic tables are read by their Code and DisplayName columns; all other tables are
			// read by position, with the id in column 0 and the text in column 1.
			int valueColumn = entries.Columns.Contains("Code") ? entries.Columns.IndexOf("Code") : 0;
			int textColumn = entries.Columns.Contains("DisplayName") ? entries.Columns.IndexOf("DisplayName") : 1;
			foreach (DataRow row in entries.Rows)
			{
				bool chosen = false;
				if (dsProject != null)
				{
					// Ids are compared as text, so both integer ids and string codes match. Every
					// chosen row is scanned for each entry.
					foreach (DataRow drChosen in dsProject.Tables[projectTable].Rows)
					{
						chosen = chosen || drChosen[1].ToString() == row[valueColumn].ToString();
					}
				}
				// The second argument checks the item as it is added.
				clb.Items.Add(new Entry(row[valueColumn], row[textColumn].ToString()), chosen);
			}
		}

		/// <summary>
		/// Selects the entry holding value; the first entry (the blank one) when none does.
		/// </summary>
		private static void SelectValue(ComboBox cbo, object value)
		{
			// Index 0 is the fallback. Every entry is compared, so if several match, the last one
			// wins.
			cbo.SelectedIndex = 0;
			for (int i = 0; i < cbo.Items.Count; i++)
			{
				if (Convert.ToString(((Entry)cbo.Items[i]).Value) == Convert.ToString(value))
				{
					cbo.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// The caption is the first row's LabelName plus a colon, written to the label that
		/// AddField or AddList named "lbl" plus the control name.
		/// </summary>
		private void SetCaption(string name, DataTable entries)
		{
			if (entries.Rows.Count > 0)
			{
				this.Controls["lbl" + name].Text = entries.Rows[0]["LabelName"].ToString() + ":";
			}
		}
		#endregion

		#region save
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The trimmed name and number are both checked and saved; the other text boxes are
			// saved as typed.
			string projectName = txtProjectName.Text.Trim();
			string fileNumber = txtFileNumber.Text.Trim();
			if (projectName == string.Empty)
			{
				MessageBox.Show("Please enter a Project Name", "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The format check is skipped when no ProjectRegex is set. Regex.IsMatch succeeds on a
			// match anywhere in the text unless the pattern is anchored.
			if (GlobalSettings.ProjectRegex != null && !Regex.IsMatch(fileNumber, GlobalSettings.ProjectRegex))
			{
				MessageBox.Show("Please enter a valid Project Number", "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The check gets projectId along with the number; a false result stops the save with a
			// message naming the number.
			if (!ProjectData.ProjectFileNumberIsUnuique(fileNumber, projectId))
			{
				MessageBox.Show("Project Number " + fileNumber + " is already used by another project.", "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			decimal latitude, longitude, acreage, squareMiles, cctMiles, cctLinearFeet, trailMiles, trailLinearFeet, streamMiles, streamLinearFeet;
			// The || chain stops at the first bad box, which shows its message and takes focus;
			// later boxes are not read.
			if (!ReadNumber(txtLatitude, out latitude) || !ReadNumber(txtLongitude, out longitude)
				|| !ReadNumber(txtAcreage, out acreage) || !ReadNumber(txtSquareMiles, out squareMiles)
				|| !ReadNumber(txtCCTmiles, out cctMiles) || !ReadNumber(txtCCTLinearFeet, out cctLinearFeet)
				|| !ReadNumber(txtTrailMiles, out trailMiles) || !ReadNumber(txtTrailLinearFeet, out trailLinearFeet)
				|| !ReadNumber(txtStreamMiles, out streamMiles) || !ReadNumber(txtStreamLinearFeet, out streamLinearFeet))
			{
				return;
			}
			// The blank entry gives 0.
			int currentPM = Convert.ToInt32(((Entry)cboCurrentPM.SelectedItem).Value);
			// Only the date part is sent, or null when the picker is unchecked.
			object completionDate = dtpDateCompleted.Checked ? (object)dtpDateCompleted.Value.Date : null;
			string isWebSite = chkIsWebsite.Checked ? "1" : "0";
			// The blank entry yields null; any other entry yields its Code.
			string dynamicDD1 = (string)((Entry)cboDynamicDD1.SelectedItem).Value;
			string dynamicDD2 = (string)((Entry)cboDynamicDD2.SelectedItem).Value;
			List<string> dynamicMultiSelect1 = new List<string>();
			// The checked Codes are collected in list order.
			foreach (Entry entry in clbDynamicMultiSelect1.CheckedItems)
			{
				dynamicMultiSelect1.Add((string)entry.Value);
			}

			if (isUpdateMode)
			{
				// The status date moves only when the status changes.
				int statusId = (int)((Entry)cboStatus.SelectedItem).Value;
				// If the status is unchanged, the stored StatusDate is sent again; if it changed,
				// the current time is sent.
				DateTime statusDate = statusId == (int)drProject["StatusId"] ? (DateTime)drProject["StatusDate"] : DateTime.Now;
				// The LastModified read at load goes along with the update. A false result leaves
				// the form open with the user's input.
				if (!ProjectData.UpdateProject(fileNumber, projectName, statusId, statusDate, txtSummary.Text, txtDescription.Text, latitude, longitude, acreage, squareMiles, trailMiles, trailLinearFeet, streamMiles, streamLinearFeet, txtNotes.Text,
					CheckedIds(clbAttorneys), CheckedIds(clbCounties), CheckedIds(clbCities), CheckedIds(clbManagers), CheckedIds(clbProgramTypes), CheckedIds(clbRegions), CheckedIds(clbWatersheds), CheckedIds(clbProjectTypes), CheckedIds(clbAssembly), CheckedIds(clbSenate), CheckedIds(clbCongressional),
					txtAPNNumber.Text, cctMiles, cctLinearFeet, currentPM, projectId, (DateTime)drProject["LastModified"], txtLocationDescription.Text, completionDate, isWebSite, dynamicDD1, dynamicDD2, dynamicMultiSelect1))
				{
					MessageBox.Show("The project was changed by another user after you opened it. Close this window and edit the project again.", "Project Not Saved", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				// An insert takes no status or status date. Its returned id replaces projectId so
				// the new project can be opened below.
				projectId = ProjectData.InsertProject(fileNumber, projectName, txtSummary.Text, txtDescription.Text, latitude, longitude, acreage, squareMiles, trailMiles, trailLinearFeet, streamMiles, streamLinearFeet, txtNotes.Text, txtAPNNumber.Text, cctMiles, cctLinearFeet, currentPM,
					CheckedIds(clbAttorneys), CheckedIds(clbCounties), CheckedIds(clbCities), CheckedIds(clbManagers), CheckedIds(clbProgramTypes), CheckedIds(clbRegions), CheckedIds(clbWatersheds), CheckedIds(clbProjectTypes), CheckedIds(clbAssembly), CheckedIds(clbSenate), CheckedIds(clbCongressional),
					txtLocationDescription.Text, completionDate, isWebSite, dynamicDD1, dynamicDD2, dynamicMultiSelect1);
			}

			// A modal editor (the project window's Edit) leaves the refresh to its caller; otherwise the
			// saved project is shown in its window.
			bool modal = this.Modal;
			// Setting DialogResult ends a ShowDialog call; Close covers the non-modal case.
			this.DialogResult = DialogResult.OK;
			this.Close();
			if (!modal)
			{
				// The project is opened in the main form, and after an update the current
				// project's page is refreshed.
				GlobalSettings.mainFormHandle.OpenProject(projectId, projectName);
				if (isUpdateMode)
				{
					ProjectForm pf;
					GlobalSettings.mainFormHandle.GetCurrentProject(out pf);
					pf.RefreshProjectPage();
				}
			}
		}

		/// <summary>
		/// An empty box reads as 0; other text must be a number.
		/// </summary>
		private bool ReadNumber(TextBox txt, out decimal value)
		{
			// Value is zeroed first, so an empty box, like a failed TryParse, leaves 0.
			value = decimal.Zero;
			if (txt.Text.Trim() == string.Empty || decimal.TryParse(txt.Text.Trim(), out value))
			{
				return true;
			}
			// The label's trailing colon is dropped, so a bad Acreage box shows "Please enter a
			// number for Acreage".
			MessageBox.Show("Please enter a number for " + this.Controls["lbl" + txt.Name].Text.TrimEnd(':'), "Data Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			txt.Focus();
			return false;
		}

		/// <summary>
		/// Each checked Entry value is converted to an int; this is used only for the id lists, not
		/// for the Code-based multi-select.
		/// </summary>
		private static IntegerList CheckedIds(CheckedListBox clb)
		{
			List<int> ids = new List<int>();
			foreach (Entry entry in clb.CheckedItems)
			{
				ids.Add(Convert.ToInt32(entry.Value));
			}
			return new IntegerList(ids.ToArray());
		}

		/// <summary>
		/// Cancel closes without saving and without setting DialogResult.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
