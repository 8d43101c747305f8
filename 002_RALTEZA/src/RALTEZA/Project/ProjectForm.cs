/*
 * Shows one project in an MDI child window with nine tabs. The General Information tab is built by
 * hand from a database read. Most other tabs get their control the first time they are selected;
 * the links list is the exception and is added at construction. SetDisplay reads the project data
 * set and lays out bold captions on the left with wrapped values beside them, moving a running
 * vertical position down row by row. RefreshProjectPage disposes those labels and calls SetDisplay
 * again after an edit. Editing opens ProjectCreateOrUpdate behind the lock checks in ProjectData.
 * GlobalSettings.projectId is written on construction and on every activation, and a tab change is
 * undone while the objectives, funding or images control holds unsaved work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RALTEZA;
using RALTEZA.Data;

namespace RALTEZA.Project {
    /// <summary>
    /// Holds one project's id, the data read for the General Information page and one field per tab
    /// control. The fields for lazily built tab controls stay null until their tab is first
    /// selected or a refresh or accessor creates them, and callers of the public accessors see that
    /// null.
    /// </summary>
    public class ProjectForm : System.Windows.Forms.Form {

        /// <summary>
        /// The constructor sets the backing field. Assigning a new value later changes the id used
        /// by tab controls created afterwards and by later refreshes. It does not reload the page
        /// or update GlobalSettings.projectId.
        /// </summary>
        public int ProjectId {
            get { return projectId; }
            set { projectId = value; }
        }

        /// <summary>
        /// SetDisplay overwrites this from the ProjectName column on every rebuild. It becomes the
        /// window title and follows "Update: " in the editor title when the editor is opened from
        /// the button.
        /// </summary>
        public string ProjectName {
            get { return projectName; }
            set { projectName = value; }
        }

        /// <summary>
        /// Filled from the FileNumber column by SetDisplay and shown beside the Project Number
        /// caption.
        /// </summary>
        public string FileNumber {
            get { return fileNumber; }
            set { fileNumber = value; }
        }

        #region private vars for db calls

        /// <summary>
        /// Row 0 of the Project table, kept from the last SetDisplay call. Every section of the
        /// General Information page reads columns from it, so it is assigned before any label is
        /// built.
        /// </summary>
        private System.Data.DataRow drProject;
        /// <summary>
        /// Result of ProjectData.GetProject. Besides Project, SetDisplay indexes tables by name:
        /// ProjectManager, ProjectAttorney, ProjectProgramType, ProjectType, ProjectObjective,
        /// ProjectCounty, ProjectCity, ProjectRegion, ProjectWatershed, the three district tables
        /// and DynamicMultiSelect1. All of them must be present for the page to build.
        /// </summary>
        private System.Data.DataSet dsProject;
        /// <summary>
        /// Grantee organizations for the project. Only its first table and that table's
        /// Organization column are read.
        /// </summary>
        private System.Data.DataSet dsGrantee;
        /// <summary>
        /// Both start empty and are overwritten once the project row has been read.
        /// </summary>
        private string projectName = string.Empty;
        private string fileNumber = string.Empty;
        #endregion

        #region enum
        /// <summary>
        /// Positions of the pages in tabControl1, in the order InitializeComponent adds them:
        /// General is 0 and Reports is 8. TabValidation and TabSelectionChanged compare
        /// SelectedIndex with these values, so moving or inserting a page means renumbering them.
        /// The TabIndex values the designer gives each page follow a different order and are not
        /// what these constants match.
        /// </summary>
        private const int tabGeneral = 0;
        private const int tabContacts = 1;
        private const int tabObjectives = 2;
        private const int tabFunding = 3;
        private const int tabContract = 4;
        private const int tabImages = 5;
        private const int tabLinks = 6;
        private const int tabRelatedProjects = 7;
        private const int tabReport = 8;
        #endregion

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.MenuItem miEditProject;
        private System.Windows.Forms.MenuItem miProjectUpdateClose;
        /// <summary>
        /// Context menu of the General Information page, with Edit, a separator, Refresh and Close.
        /// Each item is wired in InitializeComponent to a handler further down.
        /// </summary>
        private System.Windows.Forms.ContextMenu generalInfoContextMenu;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem miGeneralInfoRefresh;
        #region fields
        /// <summary>
        /// Id of the project shown. Every data call and every lazily created tab control in this
        /// form takes it, except the contract control, which is built from
        /// GlobalSettings.projectId.
        /// </summary>
        private int projectId;
        /// <summary>
        /// Last tab the user was allowed to stay on. It starts at 0, the General tab, and
        /// TabSelectionChanged moves it only when the tab being left has no unsaved work.
        /// </summary>
        private int currentTabIndex;
        private RALTEZA.Contact.MasterDetailControl mdc;
        /// <summary>
        /// Contacts control, created the first time the contacts tab is selected. It is null before
        /// that, which is why RefreshContracts and RefreshContacts check for null.
        /// </summary>
        private RALTEZA.Contact.MasterContacts mc;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem miAuthorization;
        private System.Windows.Forms.MenuItem miAddAuthorization;
        private System.Windows.Forms.MenuItem miEditAuthorization;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem miDeleteAuthorization;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miMatchingFund;
        private System.Windows.Forms.MenuItem miAddMatchingFund;
        private System.Windows.Forms.MenuItem miEditMatchingFund;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem miDeleteMatchingFund;
        /// <summary>
        /// Funding page control, created on the first visit to the funding tab or by
        /// RefreshFundingDisplay, which also replaces it. TabValidation and TabSelectionChanged
        /// read its GridDirty flag to decide whether the user may leave the tab.
        /// </summary>
        private RALTEZA.Authorization.Authorizations funding;
        private RALTEZA.MatchingFund.MatchingFunds MatchingFunds;
        /// <summary>
        /// Strategic objectives control, created on the first visit to its tab. Its GridDirty flag
        /// keeps the user on the tab until the changes are saved.
        /// </summary>
        private RALTEZA.Project.StrategicObjectives Objectives;
        /// <summary>
        /// Images control, created on the first visit to its tab. While its _mode equals _AddMode
        /// or _EditMode, leaving the tab is refused.
        /// </summary>
        private RALTEZA.ProjectImages.Images images;
        private RALTEZA.Report.ReportList reportList;
        /// <summary>
        /// VerifyLinks builds this from the constructor, so unlike the other tab controls it exists
        /// as soon as the form does.
        /// </summary>
        private RALTEZA.Links.LinkList linkList;
        /// <summary>
        /// Created by EnsureRelatedListIsInitialized, either on the first visit to its tab or on
        /// the first read of RelatedProjectListControl, whichever comes first.
        /// </summary>
        private RALTEZA.RelatedProjects.RelatetProjectList relatedProjectList;
        /// <summary>
        /// Built with GlobalSettings.projectId when the contract tab is first shown, and replaced
        /// by RefreshContracts.
        /// </summary>
        private RALTEZA.Contract.Contracts contract;
        private System.Windows.Forms.TabPage reportsPage;
        private System.Windows.Forms.TabPage relatedProjectPage;
        private System.Windows.Forms.TabPage linksPage;
        private System.Windows.Forms.TabPage imagesPage;
        private System.Windows.Forms.TabPage fundingTab;
        private System.Windows.Forms.TabPage objectivesPage;
        private System.Windows.Forms.TabPage ContactsPage;
        private System.Windows.Forms.TabPage ProjectPage;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage contractTab;
        /// <summary>
        /// A borderless, zero-width, white text box at the bottom of the General Information page.
        /// SetDisplay and the General tab case move focus to it. RefreshProjectPage keeps it while
        /// disposing every other control on that page.
        /// </summary>
        private System.Windows.Forms.TextBox lblScroll;
        #endregion


        #region public properties

        /// <summary>
        /// Returns null until the contacts tab has been shown once.
        /// </summary>
        public RALTEZA.Contact.MasterContacts GetMasterContacts {
            get { return mc;}
        }
        public RALTEZA.Contact.MasterDetailControl GetMasterDetailControl {
            get { return mdc; }
        }
        /// <summary>
        /// Null until the funding tab has been shown or RefreshFundingDisplay has run. After a
        /// refresh it returns the new control, and a reference taken earlier points to the disposed
        /// one.
        /// </summary>
        public RALTEZA.Authorization.Authorizations FundingControl {
            get { return funding; }
        }
        /// <summary>
        /// Returns null until the images tab has been shown once.
        /// </summary>
        public RALTEZA.ProjectImages.Images ImagesControl {
            get { return images; }
        }
        /// <summary>
        /// Already set when the constructor finishes, because the constructor calls VerifyLinks.
        /// </summary>
        public RALTEZA.Links.LinkList LinkListControl {
            get { return linkList; }
        }
        /// <summary>
        /// Unlike the other accessors, this one creates the related projects list and adds it to
        /// its page when it does not exist yet. A caller therefore always gets a list, even before
        /// the tab has been opened.
        /// </summary>
        public RALTEZA.RelatedProjects.RelatetProjectList RelatedProjectListControl {
            get {
                EnsureRelatedListIsInitialized();
                return relatedProjectList;
            }
        }
        
        
        #endregion


        #region constructor
        /// <summary>
        /// The order matters. GlobalSettings.projectId is set first so that controls reading it see
        /// this project. InitializeComponent must create the pages before SetDisplay adds labels to
        /// ProjectPage. VerifyLinks then puts the link list on its page, and it runs even when
        /// SetDisplay found no project and closed the form.
        /// </summary>
        public ProjectForm(int projectId) {

            this.projectId = projectId;
            // Shared by every open project window. ProjectForm_Activated writes it again, so it
            // holds the id of whichever window was created or activated last.
            GlobalSettings.projectId = projectId;
            InitializeComponent();
            SetDisplay();
            VerifyLinks();
        }
        #endregion


        #region Display
        /// <summary>
        /// Builds every label of the General Information page from a fresh read. The running value
        /// maxHeight holds the bottom of the last row. Each section sets yPos from it plus yOffset,
        /// puts a bold caption at langInset and a wrapped value at dataInset, then moves maxHeight
        /// down by the value label's measured height. Labels collect in arr and are added to the
        /// page in one call at the end. Nothing here removes earlier labels, so callers clear them
        /// first, as RefreshProjectPage does.
        /// </summary>
        private void SetDisplay() {
            
            #region Initialize DataTable

            // One call returns the project row and all the related tables read below. The funding
            // totals, the grantees and the dynamic dropdown lists come from separate calls.
            dsProject = ProjectData.GetProject(projectId);
            // If the project could not be read or no project row is found, the error is shown and
            // the method returns before any label is built. Every later step reads drProject.
            if (dsProject == null || dsProject.Tables["Project"].Rows.Count == 0) {
                // Project not found, display message, close form
                MessageBox.Show("Error loading project", "Invalid Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            // Only the first row is used. The data set was requested for this one projectId.
            drProject = dsProject.Tables["Project"].Rows[0];

            // These direct casts need non-null string values in both columns.
            ProjectName = (string)drProject["ProjectName"];
            FileNumber = (string)drProject["FileNumber"];
            // Kept in the field so the Grantees section further down can list the organizations.
            dsGrantee = RALTEZA.Data.ProjectData.GetProjectGrantees(projectId);
            #endregion

            #region Initialize Variables
            // The window title follows the project name, so it also changes on each refresh.
            this.Text = ProjectName;
            bool mb = true;
            // yPos is the top of the row being built and maxHeight the bottom of the rows built so
            // far. Each section first sets yPos = maxHeight = maxHeight + yOffset, which leaves a
            // 5-pixel gap between rows.
            int yPos = 0;
            int yOffset = 5;
            int maxHeight = 0;

            // Layout columns in pixels. Captions start at langInset 20 and are measured within
            // 130. Values start at dataInset 150 (20 + 130) and wrap within dataWidth 550 (700 -
            // 150). In the right column, the Date Completed value sits at 630 (500 + 130), the web
            // map caption at 750 and its value at 950 (750 + 130 + 70).
            const int xOffset = 130;
            int langInset = 20;
            int dataInset = langInset + xOffset;
            int dataWidth = 700 - dataInset;

            const int rightColumnXOffset = 500;
            int rightColumnInset = rightColumnXOffset + xOffset;
            int rightColumnDateInset = 750;
            int rightColumnBoolInset = rightColumnDateInset + xOffset + 70;

            int xPos = 0;
            int extraYPos = 0;
            // Holds only Label instances, because it is turned into a Label[] at the end. The edit
            // button is therefore kept out of it and added to the page separately.
            System.Collections.ArrayList arr = new System.Collections.ArrayList();
            // Used only to measure text for label sizes, and disposed once all labels are on the
            // page.
            System.Drawing.Graphics g = this.CreateGraphics();
            System.Drawing.Size size;
            System.Drawing.Font boldFont = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
            System.Drawing.Font regularFont = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
            #endregion

            #region Edit Button

            // The button goes at (20, 5): xPos is langInset, and yPos and maxHeight both become 0
            // + 5. A click runs editBtn_Click, which opens the editor and then rebuilds this page.
            Button editBtn = new Button();
            editBtn.Text = "Edit General Information";
            xPos = langInset;
            yPos = maxHeight = yPos + yOffset;
            editBtn.Width = 200;
            // Tall enough for the 10 pt caption under Mono, which draws no text on the default 23 px.
            editBtn.Height = 25;
            System.Drawing.Font buttonFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            editBtn.Font = buttonFont;
            System.Drawing.Point editBtnLocation = new Point(xPos, yPos);
            editBtn.Location = editBtnLocation;
            editBtn.BackColor = Color.LightGray;
            editBtn.ForeColor = Color.Black;
            editBtn.Click += new EventHandler(editBtn_Click);

            #endregion

            #region Project Name
            
            string txt = "Project Name:";
            xPos = langInset;
            // The first data row clears the button. maxHeight goes from 5 to 35 (5 + 5 + 25), so
            // with the button 25 pixels high there is a 5-pixel gap beneath it.
            yPos = maxHeight = maxHeight + yOffset + 25;
            // labelHeight is the height of this bold caption, measured within 130 pixels. Every
            // later row falls back to it when its value label measures 0 pixels high, so a row
            // with an empty value still takes one line.
            size = GetLabelSize(txt, boldFont, xOffset, g);
            int labelHeight = size.Height;
            arr.Add(LabelFactory("lblName", txt, boldFont, size, xPos, yPos));

            txt = ProjectName;
            xPos = dataInset;
            size = GetLabelSize(txt, regularFont, dataWidth, g);
            arr.Add(LabelFactory("name", txt, regularFont, size, xPos, yPos));
            // Rows advance by the value label's height, not the caption's. A value that wraps to
            // three lines pushes the next row down by three lines, while a caption that wraps does
            // not change the step.
            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
            #endregion

            #region File Number
            txt = "Project Number: ";
            xPos = langInset;
            yPos = maxHeight = maxHeight + yOffset;
            size = GetLabelSize(txt, boldFont, xOffset, g);
            arr.Add(LabelFactory("fileNumberLbl", txt, boldFont, size, xPos, yPos));

            txt = FileNumber;
            xPos = dataInset;
            size = GetLabelSize(txt, regularFont, dataWidth, g);
            arr.Add(LabelFactory("fileNumber", txt, regularFont, size, xPos, yPos));
            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
            #endregion

            #region Status
            txt = "Status:";
            xPos = langInset;
            yPos = maxHeight = maxHeight + yOffset;
            size = GetLabelSize(txt, boldFont, xOffset, g);
            arr.Add(LabelFactory("lblStatus", txt, boldFont, size, xPos, yPos));

            string strStatus = string.Empty;
            // StatusId is unboxed as an int. Values 0 to 3 choose the text, and any other value
            // leaves the status empty. Statuses 1 to 3 append StatusDate in the current culture's
            // short date pattern, so status 2 reads "Complete - Marked complete on " followed by
            // that date.
            switch ((int)drProject["StatusId"]) {
                case 0:
                    strStatus = "Active";
                    break;
                case 1:
                    strStatus = string.Format("Inactive - Marked inactive on {0:d}", drProject["StatusDate"]);
                    break;
                case 2:
                    strStatus = string.Format("Complete - Marked complete on {0:d}", drProject["StatusDate"]);
                    break;
                case 3:
                    strStatus = string.Format("Closed - Marked closed on {0:d}", drProject["StatusDate"]);
                    break;
            }
            xPos = dataInset;
            size = GetLabelSize(strStatus, regularFont, dataWidth, g);
            arr.Add(LabelFactory("status", strStatus, regularFont, size, xPos, yPos));
            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
            #endregion

            #region Date Completed
            // Date Completed sits on the status row. yPos is not changed and maxHeight is not
            // advanced, so the status value's height alone decides how far the next row moves
            // down.
            txt = "Date Completed:";
            xPos = rightColumnXOffset;
            size = GetLabelSize(txt, boldFont, xOffset, g);
            arr.Add(LabelFactory("lblDateCompleted", txt, boldFont, size, xPos, yPos));

            string strDate = string.Empty;
            // {0:d} prints the completion date in the current culture's short date pattern.
            strDate = string.Format("{0:d}", drProject["DateCompleted"]);
            xPos = rightColumnInset;

            size = GetLabelSize(strDate, regularFont, dataWidth, g);
            arr.Add(LabelFactory("DateCompleted", strDate, regularFont, size, xPos, yPos));
            #endregion

            #region Include on Website
            // Also on the status row, starting at x 750. The caption is measured within dataWidth
            // rather than xOffset, so it keeps to one line unless it is wider than 550 pixels.
            txt = "Include project on web map: ";
            xPos = rightColumnDateInset;
            size = GetLabelSize(txt, boldFont, dataWidth, g);
            arr.Add(LabelFactory("lblIsWebsite", txt, boldFont, size, xPos, yPos));

            string strIsWebsite = string.Empty;

            // The column is unboxed as a bool. false shows nothing and true shows "Yes"; mb holds
            // true, so the second test covers every true value.
            if ((bool)drProject["IsWebsite"] == false) {
                strIsWebsite = "";
            } else if ((bool)drProject["IsWebsite"] == mb) {
                strIsWebsite = "Yes";
            }
            xPos = rightColumnBoolInset;
            size = GetLabelSize(strIsWebsite, regularFont, dataWidth, g);
            arr.Add(LabelFactory("chkIsWebsite", strIsWebsite, regularFont, size, xPos, yPos));

            #endregion

            #region Staff

            txt = "Project Manager: ";
            xPos = langInset;
            yPos = maxHeight = maxHeight + yOffset;
            size = GetLabelSize(txt, boldFont, xOffset, g);
            arr.Add(LabelFactory("lblStaff", txt, boldFont, size, xPos, yPos));

            // The ProjectManager table may list several managers. The current one, identified by
            // the project row's CurrentPM id, is shown first in bold, and the rest follow in
            // regular type on the same row.
            System.Data.DataTable dtPM = dsProject.Tables["ProjectManager"];
            xPos = dataInset;
            string pmName = string.Empty;

            #region Display current PM
            // The current-manager step is skipped when the Project table has no CurrentPM column
            // or the value is null. In that case no name is bold.
            if (drProject.Table.Columns.Contains("CurrentPM") && drProject["CurrentPM"] != System.DBNull.Value) {
                foreach (DataRow drPM in dtPM.Rows) {
                    if ((int)drPM["ProjectManagerID"] == (int)drProject["CurrentPM"]) {
                        System.Drawing.Font f = new Font(regularFont, FontStyle.Bold);
                        // A comma follows the bold name whenever the table has more than one row,
                        // counting the current manager, so the regular list continues from it.
                        // Example: managers 1 X, 2 Y and 3 Z with CurrentPM 2 give a bold "Y,"
                        // followed by "X, Z".
                        string pmAsString = drPM["Name"].ToString().Trim() + (dtPM.Rows.Count > 1 ? "," : string.Empty)  ;
                        size = GetLabelSize(pmAsString, f, dataWidth, g);
                        arr.Add(LabelFactory("currentPM", pmAsString, f, size, xPos, yPos));
                        // The regular list label then starts where the bold label ends.
                        xPos = xPos + size.Width;
                        break;
                    }
                }
            }
            // The second pass lists every manager except the current one, joined with ", ". When
            // CurrentPM is DBNull all managers are listed. When CurrentPM matches no row, nobody
            // is bold and every manager appears here.
            foreach (DataRow drPM in dtPM.Rows) {
                if ((drProject["CurrentPM"] == System.DBNull.Value) || ((int)drPM["ProjectManagerID"] != (int)drProject["CurrentPM"])) {
                    pmName = pmName + (pmName == string.Empty ? string.Empty : ", ") + (string)drPM["Name"];
                }
            }
            #endregion 

            size = GetLabelSize(pmName, regularFont, dataWidth, g);
            arr.Add(LabelFactory("staff", pmName, regularFont, size, xPos, yPos));
            // With only the current manager, pmName is empty and the row advances by labelHeight.
            // The bold label's own height is not part of the step.
            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);

            #endregion

            #region Attorney
            {
                txt = "Attorney: ";
                xPos = langInset;
                yPos = maxHeight = maxHeight + yOffset;
                size = GetLabelSize(txt, boldFont, xOffset, g);
                arr.Add(LabelFactory("lblAttorney", txt, boldFont, size, xPos, yPos));

                string attorneyName = string.Empty;
                {
                    System.Data.DataTable dtAttorney = dsProject.Tables["ProjectAttorney"];
                    // Every attorney row is joined with ", ". An empty table leaves the value
                    // empty, and the row still takes labelHeight.
                    foreach (DataRow drAttorney in dtAttorney.Rows) {
                        attorneyName = attorneyName + (attorneyName == string.Empty ? string.Empty : ", ") + (string)drAttorney["Name"];
                    }
                    xPos = dataInset;

                    size = GetLabelSize(attorneyName, regularFont, dataWidth, g);
                    arr.Add(LabelFactory("attorney", attorneyName, regularFont, size, xPos, yPos));
                    maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                }
            }
            #endregion

            #region WCB Contribution
            
            {
                txt = "Conservancy Contribution: ";
                xPos = langInset;
                yPos = maxHeight = maxHeight + yOffset;
                // These three money captions are measured within 260 pixels, twice xOffset, so
                // they wrap later than the other captions.
                size = GetLabelSize(txt, boldFont, xOffset * 2, g);
                arr.Add(LabelFactory("lbltotalContribution", txt, boldFont, size, xPos, yPos));

                {
                    // GetFundTotal is called three times for this project, with "N", "M" and "P",
                    // for the three totals shown here.
                    decimal AmtText = RALTEZA.Data.ProjectFundingData.GetFundTotal(projectId, "N");
                    {
                        // The format groups thousands and keeps two decimals. 1234567.5 shows as
                        // $1,234,567.50, and 0 shows as $.00 because the # places print nothing
                        // when the integer part is zero.
                        string valText = AmtText.ToString("$###,###,###.00");
                        // The amounts start at x 250 (150 * 2 - 50) instead of dataInset.
                        xPos = (dataInset * 2) - 50;

                        size = GetLabelSize(valText, regularFont, dataWidth, g);


                        Label lbl = LabelFactory("totalContribution", valText, regularFont, size, xPos, yPos);

                        // The measured height is kept but the width is fixed at 110 and the text
                        // aligned bottom right. The three amounts therefore line up at a common
                        // right edge, x 360.
                        lbl.Width = 110;
                        lbl.TextAlign = ContentAlignment.BottomRight;
                        arr.Add(lbl);
                        // The row advances by the text's height measured within 550 pixels, not
                        // within the 110-pixel width the label is given.
                        maxHeight += (size.Height == 0 ? labelHeight : size.Height);


                        txt = "Matching Funds: ";
                        xPos = langInset;
                        yPos = maxHeight = maxHeight + yOffset;
                        size = GetLabelSize(txt, boldFont, xOffset * 2, g);
                        arr.Add(LabelFactory("lbltotalFunds", txt, boldFont, size, xPos, yPos));

                        {
                            decimal MatchAmtText = RALTEZA.Data.ProjectFundingData.GetFundTotal(projectId, "M");
                            {
                                valText = MatchAmtText.ToString("$###,###,###.00");
                                xPos = (dataInset * 2) - 50;

                                size = GetLabelSize(valText, regularFont, dataWidth, g);


                                lbl = LabelFactory("totalMatching", valText, regularFont, size, xPos, yPos);

                                lbl.Width = 110;
                                lbl.TextAlign = ContentAlignment.BottomRight;
                                arr.Add(lbl);
                                maxHeight += (size.Height == 0 ? labelHeight : size.Height);

                                txt = "Total Project Cost: ";
                                xPos = langInset;
                                yPos = maxHeight = maxHeight + yOffset;
                                size = GetLabelSize(txt, boldFont, xOffset * 2, g);
                                arr.Add(LabelFactory("lbltotalCosts", txt, boldFont, size, xPos, yPos));

                                {
                                    decimal costAmtText = RALTEZA.Data.ProjectFundingData.GetFundTotal(projectId, "P");
                                    {
                                        valText = costAmtText.ToString("$###,###,###.00");
                                        xPos = (dataInset * 2) - 50;

                                        size = GetLabelSize(valText, regularFont, dataWidth, g);


                                        lbl = LabelFactory("totalContribution", valText, regularFont, size, xPos, yPos);

                                        lbl.Width = 110;
                                        lbl.TextAlign = ContentAlignment.BottomRight;
                                        arr.Add(lbl);
                                        maxHeight += (size.Height == 0 ? labelHeight : size.Height);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region Grantee
            
            {
                txt = "Grantees: ";
                xPos = langInset;
                yPos = maxHeight = maxHeight + yOffset;
                size = GetLabelSize(txt, boldFont, xOffset, g);
                arr.Add(LabelFactory("lblGrantees", txt, boldFont, size, xPos, yPos));
                {
                    string granteeText = "";
                    // Organizations from the grantee table are joined with ", ". Each value goes
                    // through ToString, so a DBNull organization adds nothing but still adds its
                    // separator.
                    foreach (System.Data.DataRow dr in this.dsGrantee.Tables[0].Rows) {
                        if (granteeText.Length > 0) {
                            granteeText += ", ";
                        }
                        granteeText += dr["Organization"].ToString();
                    }
                    xPos = dataInset;
                    {
                        {
                            // With no grantee, an italic hint sends the user to the contacts tab,
                            // where grantees are entered.
                            if (granteeText.Length == 0) {
                                string strNoInfo = "Enter Grantee on Project Contacts Page";
                                System.Drawing.Font italic = new Font(regularFont, FontStyle.Italic);
                                size = GetLabelSize(strNoInfo, italic, dataWidth, g);
                                arr.Add(LabelFactory("strGranteeHint", strNoInfo, italic, size, xPos, yPos));
                                maxHeight += (size.Height == 0 ? labelHeight : size.Height);
                            } else {
                                size = GetLabelSize(granteeText, regularFont, dataWidth, g);
                                arr.Add(LabelFactory("strGranteeList", granteeText, regularFont, size, xPos, yPos));
                                maxHeight += (size.Height == 0 ? labelHeight : size.Height);
                            }


                            #endregion

                            #region Summary
                            {
                                txt = "Summary: ";
                                xPos = langInset;
                                yPos = maxHeight = maxHeight + yOffset;
                                size = GetLabelSize(txt, boldFont, xOffset, g);
                                arr.Add(LabelFactory("lblSummary", txt, boldFont, size, xPos, yPos));
                                {
                                    // Cast to string, so the Summary column must hold a non-null
                                    // value. Description and ProjectNotes below are read the same
                                    // way.
                                    string sumText = (string)drProject["Summary"];
                                    xPos = dataInset;

                                    size = GetLabelSize(sumText, regularFont, dataWidth, g);

                                    arr.Add(LabelFactory("summary", sumText, regularFont, size, xPos, yPos));
                                    maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);

                                    #endregion

                                    #region Description
                                    {
                                        txt = "Description: ";
                                        xPos = langInset;
                                        yPos = maxHeight = maxHeight + yOffset;
                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                        arr.Add(LabelFactory("lblDescription", txt, boldFont, size, xPos, yPos));
                                        {
                                            string descriptionText = (string)drProject["Description"];
                                            xPos = dataInset;
                                            // extraYPos is 0, so this leaves yPos on the caption's
                                            // line and the description starts beside its caption
                                            // like every other value.
                                            yPos = maxHeight = maxHeight + extraYPos;

                                            size = GetLabelSize(descriptionText, regularFont, dataWidth, g);

                                            arr.Add(LabelFactory("description", descriptionText, regularFont, size, xPos, yPos));
                                            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);


                                            #endregion

                                            #region Program Type
                                            {
                                                txt = "Program Type: ";
                                                xPos = langInset;
                                                yPos = maxHeight = maxHeight + yOffset;
                                                size = GetLabelSize(txt, boldFont, xOffset, g);
                                                arr.Add(LabelFactory("lblProgram", txt, boldFont, size, xPos, yPos));

                                                string programType = string.Empty;
                                                {
                                                    System.Data.DataTable dtProgramType = dsProject.Tables["ProjectProgramType"];
                                                    foreach (DataRow drProgram in dtProgramType.Rows) {
                                                        // Program types are joined with ", ". The next six
                                                        // sections (project type, objectives, county, city,
                                                        // region and watershed) repeat this pattern, each
                                                        // with its own table and column, and an empty table
                                                        // gives an empty value that still takes labelHeight.
                                                        programType = programType + (programType == string.Empty ? string.Empty : ", ") + (string)drProgram["ProgramType"];
                                                    }
                                                    xPos = dataInset;
                                                    size = GetLabelSize(programType, regularFont, dataWidth, g);
                                                    arr.Add(LabelFactory("programType", programType, regularFont, size, xPos, yPos));
                                                    maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                    #endregion

                                                    #region Project Type
                                                    {
                                                        txt = "Project Type: ";
                                                        xPos = langInset;
                                                        yPos = maxHeight = maxHeight + yOffset;
                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                        arr.Add(LabelFactory("lblProjectType", txt, boldFont, size, xPos, yPos));


                                                        string projectType = string.Empty;
                                                        {
                                                            System.Data.DataTable dtProjectType = dsProject.Tables["ProjectType"];
                                                            foreach (DataRow drProjectType in dtProjectType.Rows) {
                                                                projectType = projectType + (projectType == string.Empty ? string.Empty : ", ") + (string)drProjectType["ProjectType"];
                                                            }
                                                            xPos = dataInset;

                                                            size = GetLabelSize(projectType, regularFont, dataWidth, g);
                                                            arr.Add(LabelFactory("projectType", projectType, regularFont, size, xPos, yPos));

                                                            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                            #endregion

                                                            #region Objectives
                                                            {
                                                                txt = "Objectives: ";
                                                                xPos = langInset;
                                                                yPos = maxHeight = maxHeight + yOffset;
                                                                size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                arr.Add(LabelFactory("lblObjectives", txt, boldFont, size, xPos, yPos));

                                                                string objectives = string.Empty;
                                                                {
                                                                    System.Data.DataTable dtProjectObjective = dsProject.Tables["ProjectObjective"];
                                                                    foreach (DataRow drObjective in dtProjectObjective.Rows) {
                                                                        objectives = objectives + (objectives == string.Empty ? string.Empty : ", ") + (string)drObjective["Objective"];
                                                                    }
                                                                    xPos = dataInset;

                                                                    size = GetLabelSize(objectives, regularFont, dataWidth, g);
                                                                    arr.Add(LabelFactory("objectives", objectives, regularFont, size, xPos, yPos));

                                                                    maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                    #endregion

                                                                    #region APN Number
                                                                    {
                                                                        txt = "APN#: ";
                                                                        xPos = langInset;
                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                        arr.Add(LabelFactory("lblAPNnum", txt, boldFont, size, xPos, yPos));
                                                                        {
                                                                            // ToString rather than a cast, so a null APN shows
                                                                            // as empty text. LocationDescription below is read
                                                                            // the same way.
                                                                            string apnText = drProject["APNNumber"].ToString();
                                                                            xPos = dataInset;

                                                                            size = GetLabelSize(apnText, regularFont, dataWidth, g);

                                                                            arr.Add(LabelFactory("apnnum", apnText, regularFont, size, xPos, yPos));
                                                                            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);

                                                                            #endregion

                                                                            #region County
                                                                            {
                                                                                txt = "County: ";
                                                                                xPos = langInset;
                                                                                yPos = maxHeight = maxHeight + yOffset;
                                                                                size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                arr.Add(LabelFactory("lblCounty", txt, boldFont, size, xPos, yPos));

                                                                                string countyText = string.Empty;
                                                                                {
                                                                                    DataTable dtCounty = dsProject.Tables["ProjectCounty"];
                                                                                    foreach (DataRow drCounty in dtCounty.Rows) {
                                                                                        countyText = countyText + (countyText == string.Empty ? string.Empty : ", ") + (string)drCounty["CountyName"];
                                                                                    }
                                                                                    xPos = dataInset;

                                                                                    size = GetLabelSize(countyText, regularFont, dataWidth, g);
                                                                                    arr.Add(LabelFactory("county", countyText, regularFont, size, xPos, yPos));

                                                                                    maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                    #endregion

                                                                                    #region City
                                                                                    {
                                                                                        txt = "City: ";
                                                                                        xPos = langInset;
                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                        arr.Add(LabelFactory("lblCity", txt, boldFont, size, xPos, yPos));

                                                                                        string cityText = string.Empty;
                                                                                        {
                                                                                            System.Data.DataTable dtCity = dsProject.Tables["ProjectCity"];
                                                                                            foreach (DataRow drCity in dtCity.Rows) {
                                                                                                cityText = cityText + (cityText == string.Empty ? string.Empty : ", ") + (string)drCity["CityName"];
                                                                                            }
                                                                                            xPos = dataInset;

                                                                                            size = GetLabelSize(cityText, regularFont, dataWidth, g);
                                                                                            arr.Add(LabelFactory("city", cityText, regularFont, size, xPos, yPos));
                                                                                            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                            #endregion

                                                                                            #region Region
                                                                                            {
                                                                                                txt = "Region: ";
                                                                                                xPos = langInset;
                                                                                                yPos = maxHeight = maxHeight + yOffset;
                                                                                                size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                arr.Add(LabelFactory("lblRegion", txt, boldFont, size, xPos, yPos));
                                                                                                {
                                                                                                    string regionText = string.Empty;
                                                                                                    foreach (DataRow drRegion in dsProject.Tables["ProjectRegion"].Rows) {
                                                                                                        regionText = regionText + (regionText == string.Empty ? string.Empty : ", ") + (string)drRegion["Region"];
                                                                                                    }
                                                                                                    xPos = dataInset;
                                                                                                    size = GetLabelSize(regionText, regularFont, dataWidth, g);
                                                                                                    arr.Add(LabelFactory("region", regionText, regularFont, size, xPos, yPos));
                                                                                                    maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                    #endregion

                                                                                                    #region Watershed
                                                                                                    {
                                                                                                        txt = "Watershed: ";
                                                                                                        xPos = langInset;
                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                        arr.Add(LabelFactory("lblwatershed", txt, boldFont, size, xPos, yPos));
                                                                                                        {
                                                                                                            string watershedText = string.Empty;
                                                                                                            foreach (DataRow drWatershed in dsProject.Tables["ProjectWatershed"].Rows) {
                                                                                                                watershedText = watershedText + (watershedText == string.Empty ? string.Empty : ", ") + (string)drWatershed["Watershed"];
                                                                                                            }
                                                                                                            xPos = dataInset;
                                                                                                            size = GetLabelSize(watershedText, regularFont, dataWidth, g);
                                                                                                            arr.Add(LabelFactory("watershed", watershedText, regularFont, size, xPos, yPos));

                                                                                                            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                            #endregion

                                                                                                            #region Latitude Longitude
                                                                                                            {
                                                                                                                txt = "Lat/Long:";
                                                                                                                xPos = langInset;
                                                                                                                yPos = maxHeight = maxHeight + yOffset;
                                                                                                                size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                                arr.Add(LabelFactory("lbllongLat", txt, boldFont, size, xPos, yPos));
                                                                                                                {
                                                                                                                    // These are three-section formats:
                                                                                                                    // positive;negative;zero. The zero sections are
                                                                                                                    // empty, so a coordinate of 0 prints nothing after
                                                                                                                    // its heading. The longitude format has its own
                                                                                                                    // section with an explicit minus. Example: 38.25 and
                                                                                                                    // -122.5 give "N: 38.25 / W: -122.5". Each value
                                                                                                                    // shows at most six decimals.
                                                                                                                    string latLongText = string.Format("N: {0:#.######;;} / W: {1:#.######;-#.######;}", drProject["Latitude"], drProject["Longitude"]);
                                                                                                                    xPos = dataInset;

                                                                                                                    size = GetLabelSize(latLongText, regularFont, dataWidth, g);
                                                                                                                    arr.Add(LabelFactory("latLong", latLongText, regularFont, size, xPos, yPos));

                                                                                                                    maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                                    #endregion

                                                                                                                    #region Location Description

                                                                                                                    {
                                                                                                                        txt = "Coordinates Represent:";
                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblLocationDescription", txt, boldFont, size, xPos, yPos));
                                                                                                                        {
                                                                                                                            string locationDescription = drProject["LocationDescription"].ToString();

                                                                                                                            xPos = dataInset;

                                                                                                                            size = GetLabelSize(locationDescription, regularFont, dataWidth, g);
                                                                                                                            arr.Add(LabelFactory("locationDescription", locationDescription, regularFont, size, xPos, yPos));

                                                                                                                            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                                        }
                                                                                                                    }

                                                                                                                    #endregion

                                                                                                                    #region Political
                                                                                                                    {
                                                                                                                        // An extra 20 pixels separate the districts block
                                                                                                                        // from the rows above it.
                                                                                                                        maxHeight += 20;
                                                                                                                        txt = "Districts:";
                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblPolical", txt, boldFont, size, xPos, yPos));

                                                                                                                        string assemblyDistrict = string.Empty;
                                                                                                                        // Each district table is joined with ", " through
                                                                                                                        // ToString, so the district numbers need no cast.
                                                                                                                        foreach (DataRow drPerson in dsProject.Tables["ProjectAssemblyDistrict"].Rows) {
                                                                                                                            assemblyDistrict = assemblyDistrict + (assemblyDistrict == string.Empty ? string.Empty : ", ") + drPerson["AssemblyDistrictNumber"].ToString();
                                                                                                                        }

                                                                                                                        string senateDistrict = string.Empty;
                                                                                                                        foreach (DataRow drPerson in dsProject.Tables["ProjectSenateDistrict"].Rows) {
                                                                                                                            senateDistrict = senateDistrict + (senateDistrict == string.Empty ? string.Empty : ", ") + drPerson["SenateDistrictNumber"].ToString();
                                                                                                                        }

                                                                                                                        string congressionalDistrict = string.Empty;
                                                                                                                        foreach (DataRow drPerson in dsProject.Tables["ProjectCongressionalDistrict"].Rows) {
                                                                                                                            congressionalDistrict = congressionalDistrict + (congressionalDistrict == string.Empty ? string.Empty : ", ") + drPerson["CongressionalDistrictNumber"].ToString();
                                                                                                                        }

                                                                                                                        // The \n breaks make three lines, and the measured
                                                                                                                        // height includes all of them, so the next row
                                                                                                                        // starts below the last one. An empty list still
                                                                                                                        // prints its heading, as in "Assembly:  \nState
                                                                                                                        // Senate: 5 \nCongressional: 2".
                                                                                                                        string politicalDistricts = string.Format("Assembly: {0} \nState Senate: {1} \nCongressional: {2}", assemblyDistrict, senateDistrict, congressionalDistrict);
                                                                                                                        xPos = dataInset;

                                                                                                                        size = GetLabelSize(politicalDistricts, regularFont, dataWidth, g);
                                                                                                                        arr.Add(LabelFactory("politicalDistricts", politicalDistricts, regularFont, size, xPos, yPos));

                                                                                                                        maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                                    }
                                                                                                                    #endregion

                                                                                                                    #region drop down 1

                                                                                                                    {
                                                                                                                        // The caption comes from the first row of the
                                                                                                                        // dropdown table; with no entries it is empty.
                                                                                                                        DataSet dsDynamicDD = ProjectData.GetDynamicDropDown("DynamicDD1");

                                                                                                                        string txtA = "Dropdown 1:";
                                                                                                                        txtA = dsDynamicDD.Tables[0].Rows.Count > 0 ? dsDynamicDD.Tables[0].Rows[0]["LabelName"].ToString() + ": " : string.Empty;


                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txtA, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblDropDown1", txtA, boldFont, size, xPos, yPos));

                                                                                                                        string strDynamicDD1 = string.Empty;
                                                                                                                        {
                                                                                                                            if (drProject["DynamicDD1"].ToString() != string.Empty) {
                                                                                                                                // Single quotes in the stored code are doubled so
                                                                                                                                // the value stays one string literal in the
                                                                                                                                // DataTable.Select filter. A code of A'B becomes the
                                                                                                                                // filter Code = 'A''B'.
                                                                                                                                DataRow[] drCodes = dsDynamicDD.Tables[0].Select("Code = '" + drProject["DynamicDD1"].ToString().Replace("'", "''") + "'");
                                                                                                                                // Reads the first matching row; a code no longer
                                                                                                                                // in the table shows nothing.
                                                                                                                                if (drCodes.Length > 0)
                                                                                                                                    strDynamicDD1 = drCodes[0]["DisplayName"].ToString();
                                                                                                                            }

                                                                                                                            xPos = dataInset;

                                                                                                                            size = GetLabelSize(strDynamicDD1, regularFont, dataWidth, g);
                                                                                                                            arr.Add(LabelFactory("dd1", strDynamicDD1, regularFont, size, xPos, yPos));

                                                                                                                            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);


                                                                                                                        }
                                                                                                                    }

                                                                                                                    #endregion

                                                                                                                    #region dynamic dropdown 2

                                                                                                                    {
                                                                                                                        // Same caption and lookup as dropdown 1, this time
                                                                                                                        // against the DynamicDD2 list.
                                                                                                                        DataSet dsDynamicDD = ProjectData.GetDynamicDropDown("DynamicDD2");

                                                                                                                        string txtA = "Dropdown 2: ";
                                                                                                                        txtA = dsDynamicDD.Tables[0].Rows.Count > 0 ? dsDynamicDD.Tables[0].Rows[0]["LabelName"].ToString() + ": " : string.Empty;

                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txtA, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblDropDown2", txtA, boldFont, size, xPos, yPos));

                                                                                                                        string strDynamicDD2 = string.Empty;
                                                                                                                        // This starts as the raw stored code and is replaced
                                                                                                                        // by the display name when the code is in the table.
                                                                                                                        strDynamicDD2 = drProject["DynamicDD2"].ToString();
                                                                                                                        {
                                                                                                                            if (drProject["DynamicDD2"].ToString() != string.Empty) {
                                                                                                                                DataRow[] drCodes = dsDynamicDD.Tables[0].Select("Code = '" + drProject["DynamicDD2"].ToString().Replace("'", "''") + "'");
                                                                                                                                // Only a match replaces the raw code. A code missing
                                                                                                                                // from the list is therefore shown as stored,
                                                                                                                                // whereas dropdown 1 shows nothing in that case.
                                                                                                                                if (drCodes.Length > 0)
                                                                                                                                    strDynamicDD2 = drCodes[0]["DisplayName"].ToString();
                                                                                                                            }

                                                                                                                            xPos = dataInset;

                                                                                                                            size = GetLabelSize(strDynamicDD2, regularFont, dataWidth, g);
                                                                                                                            arr.Add(LabelFactory("dd2", strDynamicDD2, regularFont, size, xPos, yPos));

                                                                                                                            maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                                        }
                                                                                                                    }

                                                                                                                    #endregion

                                                                                                                    #region Dynamic Multiselect List 1

                                                                                                                    {
                                                                                                                        // This call supplies only the caption. The project's
                                                                                                                        // selections come from the DynamicMultiSelect1 table
                                                                                                                        // of dsProject, and only their DisplayName values
                                                                                                                        // are shown.
                                                                                                                        DataTable dtDynamicMultiSelect = ProjectData.GetDynamicMultiSelect("Project_ProjectDynamicMultiSelect1");

                                                                                                                        string txtA = "MultiSelect 1: ";
                                                                                                                        // As with the dropdowns, the caption comes from row
                                                                                                                        // 0 and is empty when the table has no rows.
                                                                                                                        txtA = dtDynamicMultiSelect.Rows.Count > 0 ? dtDynamicMultiSelect.Rows[0]["LabelName"].ToString() + ": " : string.Empty;


                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txtA, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblDynamicMultiSelect1", txtA, boldFont, size, xPos, yPos));

                                                                                                                        string strDDM = string.Empty;
                                                                                                                        if (dsProject.Tables["DynamicMultiSelect1"].Rows.Count > 0) {

                                                                                                                            foreach (System.Data.DataRow dr in dsProject.Tables["DynamicMultiSelect1"].Rows) {
                                                                                                                                // Each name is followed by ", ", and TrimEnd then
                                                                                                                                // removes the trailing separator, so "A, B, "
                                                                                                                                // becomes "A, B". TrimEnd also drops any commas or
                                                                                                                                // spaces at the end of the last name itself.
                                                                                                                                strDDM = strDDM + dr["DisplayName"].ToString() + ", ";
                                                                                                                            }
                                                                                                                        }


                                                                                                                        strDDM = strDDM.TrimEnd(',', ' ');

                                                                                                                        xPos = dataInset;

                                                                                                                        size = GetLabelSize(strDDM, regularFont, dataWidth, g);
                                                                                                                        arr.Add(LabelFactory("lbMultiSelect1", strDDM, regularFont, size, xPos, yPos));

                                                                                                                        maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);

                                                                                                                    }
                                                                                                                    #endregion

                                                                                                                    #region Land Size
                                                                                                                    {
                                                                                                                        txt = "Acreage: ";
                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblcreage", txt, boldFont, size, xPos, yPos));

                                                                                                                        // Both columns are unboxed as decimal, so they must
                                                                                                                        // hold non-null decimal values. The trail and stream
                                                                                                                        // rows below read their columns the same way.
                                                                                                                        decimal AcreageText = (decimal)drProject["acreage"];
                                                                                                                        decimal SquareMilesText = (decimal)drProject["SquareMiles"];

                                                                                                                        // #0.## prints at least one integer digit and up to
                                                                                                                        // two decimals, and the empty zero section prints
                                                                                                                        // nothing for 0. Acreage 12.5 with 0 square miles
                                                                                                                        // gives "Acreage: 12.5\nSquare Miles: ". The coastal
                                                                                                                        // trail, other trail and stream rows use the same
                                                                                                                        // format.
                                                                                                                        string AcrSqMile_Text = string.Format("Acreage: {0:#0.##;;}\nSquare Miles: {1:#0.##;;}", AcreageText, SquareMilesText);


                                                                                                                        xPos = dataInset;

                                                                                                                        size = GetLabelSize(AcrSqMile_Text, regularFont, dataWidth, g);
                                                                                                                        arr.Add(LabelFactory("landSize", AcrSqMile_Text, regularFont, size, xPos, yPos));

                                                                                                                        maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                                    }
                                                                                                                    #endregion

                                                                                                                    #region Coastal Trail
                                                                                                                    {
                                                                                                                        txt = "CA Coastal Trail: ";
                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblCoastTrail", txt, boldFont, size, xPos, yPos));


                                                                                                                        decimal CCTMilesText = (decimal)drProject["CCTmiles"];
                                                                                                                        decimal CCTLFText = (decimal)drProject["CCTLinearFeet"];

                                                                                                                        string CCT_Text = string.Format("Trail Miles: {0:#0.##;;}\nTrail Linear Feet: {1:#0.##;;}", CCTMilesText, CCTLFText);


                                                                                                                        xPos = dataInset;

                                                                                                                        size = GetLabelSize(CCT_Text, regularFont, dataWidth, g);
                                                                                                                        arr.Add(LabelFactory("coasttrail", CCT_Text, regularFont, size, xPos, yPos));

                                                                                                                        maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                                    }
                                                                                                                    #endregion

                                                                                                                    #region Other Trail
                                                                                                                    {
                                                                                                                        txt = "Other Trail: ";
                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblTrail", txt, boldFont, size, xPos, yPos));


                                                                                                                        decimal TrailMilesText = (decimal)drProject["TrailMiles"];
                                                                                                                        decimal TrailLFText = (decimal)drProject["TrailLinearFeet"];

                                                                                                                        string trail_Text = string.Format("Trail Miles: {0:#0.##;;}\nTrail Linear Feet: {1:#0.##;;}", TrailMilesText, TrailLFText);


                                                                                                                        xPos = dataInset;

                                                                                                                        size = GetLabelSize(trail_Text, regularFont, dataWidth, g);
                                                                                                                        arr.Add(LabelFactory("trail", trail_Text, regularFont, size, xPos, yPos));

                                                                                                                        maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                                    }
                                                                                                                    #endregion

                                                                                                                    #region Stream
                                                                                                                    {
                                                                                                                        txt = "Stream: ";
                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblStream", txt, boldFont, size, xPos, yPos));

                                                                                                                        decimal StreamMilesText = (decimal)drProject["StreamMiles"];
                                                                                                                        decimal StreamLFText = (decimal)drProject["StreamLinearFeet"];

                                                                                                                        string stream_Text = string.Format("Stream Miles: {0:#0.##;;}\nStream Linear Feet: {1:#0.##;;}", StreamMilesText, StreamLFText);


                                                                                                                        xPos = dataInset;

                                                                                                                        size = GetLabelSize(stream_Text, regularFont, dataWidth, g);
                                                                                                                        arr.Add(LabelFactory("stream", stream_Text, regularFont, size, xPos, yPos));

                                                                                                                        maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);
                                                                                                                    }
                                                                                                                    #endregion

                                                                                                                    #region Notes
                                                                                                                    {
                                                                                                                        txt = "Notes: ";
                                                                                                                        xPos = langInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        size = GetLabelSize(txt, boldFont, xOffset, g);
                                                                                                                        arr.Add(LabelFactory("lblNotes", txt, boldFont, size, xPos, yPos));

                                                                                                                        string notesText = (string)drProject["ProjectNotes"];
                                                                                                                        xPos = dataInset;

                                                                                                                        size = GetLabelSize(notesText, regularFont, dataWidth, g);

                                                                                                                        arr.Add(LabelFactory("notes", notesText, regularFont, size, xPos, yPos));
                                                                                                                        maxHeight = maxHeight + (size.Height == 0 ? labelHeight : size.Height);


                                                                                                                        #endregion

                                                                                                                        #region add spacer

                                                                                                                        xPos = dataInset;
                                                                                                                        yPos = maxHeight = maxHeight + yOffset;
                                                                                                                        // A 20-by-20 label holding a single space ends the
                                                                                                                        // page 5 pixels below the notes. ProjectPage scrolls
                                                                                                                        // automatically to take in all of its controls, so
                                                                                                                        // this leaves a margin under the last row when
                                                                                                                        // scrolled to the end.
                                                                                                                        size = new Size(20, 20);
                                                                                                                        arr.Add(LabelFactory("lblSpacer", " ", boldFont, size, xPos, yPos));
                                                                                                                        #endregion

                                                                                                                        // ToArray with typeof(Label) needs every element of
                                                                                                                        // arr to be a Label, which is why the button was
                                                                                                                        // kept out of it.
                                                                                                                        System.Windows.Forms.Label[] lbl = (System.Windows.Forms.Label[])arr.ToArray(typeof(System.Windows.Forms.Label));

                                                                                                                        ProjectPage.Controls.AddRange(lbl);
                                                                                                                        ProjectPage.Controls.Add(editBtn);
                                                                                                                        // Moves focus to the zero-width text box that stays
                                                                                                                        // on the page.
                                                                                                                        lblScroll.Select();
                                                                                                                        // The Graphics was only needed to measure the labels.
                                                                                                                        g.Dispose();
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Create label control
        /// <summary>
        /// The update form opens through the MDI parent, which requires this window to be an MDI
        /// child of Form1. The page is rebuilt right after the form is opened, not after it is
        /// closed. As on the menu path, a project locked by another user is not opened, and the
        /// lock is released when the editor closes.
        /// </summary>
        private void editBtn_Click(object sender, System.EventArgs e) {
            if (ProjectData.ProjectIsLocked(this.projectId)) {
                MessageBox.Show("This project is currently open for editing by another user");
                return;
            }
            ProjectCreateOrUpdate pc = new ProjectCreateOrUpdate();
            pc.IsUpdateMode = true;
            pc.ProjectId = projectId;
            // The anonymous handler releases the lock whenever the editor closes, whichever way it
            // is closed.
            pc.FormClosed += delegate { ProjectData.UnlockProject(this.projectId); };

            Form1 mdiForm1 = (Form1)this.MdiParent;
            // The editor title uses the project name read by the last SetDisplay call.
            mdiForm1.OpenForm(pc, "Update: " + projectName);

            RefreshProjectPage();
        }

        /// <summary>
        /// Removes and disposes every control on the General Information page but the focus text
        /// box, and rebuilds it from a fresh database read. This is how edits appear on the page.
        /// </summary>
        public void RefreshProjectPage() {

            // Counts down from the last index because disposing a child removes it from
            // ProjectPage.Controls and shifts the items after it. Going backwards keeps every
            // index still to be visited valid.
            for (int i = ProjectPage.Controls.Count - 1; i >= 0; i--) {
                // lblScroll is created once by InitializeComponent and is not rebuilt by
                // SetDisplay, so it is kept.
                if (ProjectPage.Controls[i] != lblScroll) {
                    ProjectPage.Controls[i].Dispose();
                }
            }

            // The form repaints with the page cleared before the database is read again and the
            // new labels are added.
            this.Refresh();

            // SetDisplay reads the project again, so the page shows what is now stored. If the
            // project can no longer be read, it shows the error and closes the form.
            SetDisplay();
        }

        /// <summary>
        /// Reloads the contact control's organizations, contacts, organization addresses and
        /// project roles, in that order. It does nothing before the contacts tab has been opened,
        /// because mc stays null until then.
        /// </summary>
        public void RefreshContacts() {
            if (mc != null) {
                mc.LoadOrg();
                mc.LoadContacts();
                mc.LoadOrgAddress();
                mc.LoadProjectRole();
            }
        }

        /// <summary>
        /// Selecting a page raises SelectedIndexChanged, so TabSelectionChanged runs. It may build
        /// that tab's control or, when the tab being left has unsaved work, switch back to it.
        /// </summary>
        public void SetTabIndex(int index) {
            tabControl1.SelectedIndex = index;
        }

        /// <summary>
        /// Simple factory method to create and initialize a label
        /// </summary>
        /// <param name="name"></param>
        /// <param name="txt"></param>
        /// <param name="font"></param>
        /// <param name="size"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public System.Windows.Forms.Label LabelFactory(string name, string txt, Font font, Size size, int x, int y) {
            System.Windows.Forms.Label newLbl = new System.Windows.Forms.Label();
            newLbl.Name = name;
            newLbl.Text = txt;
            newLbl.Font = font;
            // The label takes the measured size as given. A Label created in code does not size
            // itself by default, so this size decides where the text wraps and what is cut off.
            newLbl.Size = size;
            newLbl.Left = x;
            newLbl.Top = y;
            return newLbl;
        }
        /// <summary>
        /// MeasureString wraps the text at the given width, so the height grows with the number of
        /// lines. Both dimensions are rounded up so a fractional size does not cut off the last
        /// pixel; for example, 123.2 by 16.4 becomes 124 by 17.
        /// </summary>
        public System.Drawing.Size GetLabelSize(string txt, System.Drawing.Font font, int width, System.Drawing.Graphics g) {
            System.Drawing.SizeF sizeF = g.MeasureString(txt, font, width);
            return new System.Drawing.Size(System.Convert.ToInt32(System.Math.Ceiling(sizeF.Width)), System.Convert.ToInt32(System.Math.Ceiling(sizeF.Height)));
        }
        /// <summary>
        /// Measures text to be drawn at (x, y) within a fixed 620-pixel width, wrapping at 620 - x;
        /// an x of 150 leaves 470 pixels. The result is a rectangle at that point with the measured
        /// size.
        /// </summary>
        public System.Drawing.RectangleF GetDrawCoord(string stringToDraw, System.Drawing.Font font, int x, int y, System.Drawing.Graphics g) {
            const int formWidth = 620;
            System.Drawing.SizeF size = g.MeasureString(stringToDraw, font, formWidth - x);
            PointF point = new System.Drawing.Point(x, y);
            RectangleF rect = new System.Drawing.RectangleF(point, size);
            return rect;
        }
        #endregion

        #region misc

        /// <summary>
        /// Replaces the funding control: the old one is taken off the page and disposed, and a new
        /// one is docked to fill the page. The new control stays on the page, so a later visit to
        /// the funding tab finds it and calls LoadTotals instead of creating another.
        /// </summary>
        public void RefreshFundingDisplay() {
            fundingTab.Controls.Remove(funding);
            if (funding != null) {
                funding.Dispose();
            }
            funding = new RALTEZA.Authorization.Authorizations();
            funding.Dock = DockStyle.Fill;
            fundingTab.Controls.Add(funding);
        }

        /// <summary>
        /// Works like the funding refresh. The new contract control is built with
        /// GlobalSettings.projectId, which holds this form's id only while this window is the last
        /// project window created or activated.
        /// </summary>
        public void RefreshContracts() {
            contractTab.Controls.Remove(contract);
            if (contract != null) {
                contract.Dispose();
            }
            contract = new RALTEZA.Contract.Contracts(GlobalSettings.projectId);
            contract.Dock = DockStyle.Fill;
            contractTab.Controls.Add(contract);
        }
        #endregion

        /// <summary>
        /// The designer container is released only during explicit disposal. base.Dispose then
        /// disposes the form together with its child controls, including any tab controls created
        /// on demand.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It creates the menus and the nine pages and adds the pages to
        /// tabControl1 in the order the tab constants expect. It docks the tab control to fill a
        /// 994-by-654 client area and wires the form's Load, Activated and Enter events and the tab
        /// control's Validating and SelectedIndexChanged events. Apart from lblScroll on the
        /// General page, the pages start empty.
        /// </summary>
        private void InitializeComponent() {
            this.generalInfoContextMenu = new System.Windows.Forms.ContextMenu();
            this.miEditProject = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miGeneralInfoRefresh = new System.Windows.Forms.MenuItem();
            this.miProjectUpdateClose = new System.Windows.Forms.MenuItem();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.miAuthorization = new System.Windows.Forms.MenuItem();
            this.miAddAuthorization = new System.Windows.Forms.MenuItem();
            this.miEditAuthorization = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miDeleteAuthorization = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miMatchingFund = new System.Windows.Forms.MenuItem();
            this.miAddMatchingFund = new System.Windows.Forms.MenuItem();
            this.miEditMatchingFund = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miDeleteMatchingFund = new System.Windows.Forms.MenuItem();
            this.reportsPage = new System.Windows.Forms.TabPage();
            this.relatedProjectPage = new System.Windows.Forms.TabPage();
            this.linksPage = new System.Windows.Forms.TabPage();
            this.imagesPage = new System.Windows.Forms.TabPage();
            this.fundingTab = new System.Windows.Forms.TabPage();
            this.objectivesPage = new System.Windows.Forms.TabPage();
            this.ContactsPage = new System.Windows.Forms.TabPage();
            this.ProjectPage = new System.Windows.Forms.TabPage();
            this.lblScroll = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.contractTab = new System.Windows.Forms.TabPage();
            this.ProjectPage.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // generalInfoContextMenu
            // 
            this.generalInfoContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miEditProject,
            this.menuItem3,
            this.miGeneralInfoRefresh,
            this.miProjectUpdateClose});
            // 
            // miEditProject
            // 
            this.miEditProject.Index = 0;
            this.miEditProject.Text = "Edit";
            this.miEditProject.Click += new System.EventHandler(this.miEditProject_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            // 
            // miGeneralInfoRefresh
            // 
            this.miGeneralInfoRefresh.Index = 2;
            this.miGeneralInfoRefresh.Text = "Refresh";
            this.miGeneralInfoRefresh.Click += new System.EventHandler(this.miGeneralInfoRefresh_Click);
            // 
            // miProjectUpdateClose
            // 
            this.miProjectUpdateClose.Index = 3;
            this.miProjectUpdateClose.Text = "Close";
            this.miProjectUpdateClose.Click += new System.EventHandler(this.miProjectUpdateClose_Click);
            // 
            // miAuthorization
            // 
            this.miAuthorization.Index = -1;
            this.miAuthorization.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddAuthorization,
            this.miEditAuthorization,
            this.menuItem4,
            this.miDeleteAuthorization});
            this.miAuthorization.Text = "";
            // 
            // miAddAuthorization
            // 
            this.miAddAuthorization.Index = 0;
            this.miAddAuthorization.Text = "";
            // 
            // miEditAuthorization
            // 
            this.miEditAuthorization.Index = 1;
            this.miEditAuthorization.Text = "";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "";
            // 
            // miDeleteAuthorization
            // 
            this.miDeleteAuthorization.Index = 3;
            this.miDeleteAuthorization.Text = "";
            // 
            // menuItem1
            // 
            this.menuItem1.Index = -1;
            this.menuItem1.Text = "";
            // 
            // miMatchingFund
            // 
            this.miMatchingFund.Index = -1;
            this.miMatchingFund.Text = "";
            // 
            // miAddMatchingFund
            // 
            this.miAddMatchingFund.Index = -1;
            this.miAddMatchingFund.Text = "";
            // 
            // miEditMatchingFund
            // 
            this.miEditMatchingFund.Index = -1;
            this.miEditMatchingFund.Text = "";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = -1;
            this.menuItem2.Text = "";
            // 
            // miDeleteMatchingFund
            // 
            this.miDeleteMatchingFund.Index = -1;
            this.miDeleteMatchingFund.Text = "";
            // 
            // reportsPage
            // 
            this.reportsPage.Location = new System.Drawing.Point(4, 22);
            this.reportsPage.Name = "reportsPage";
            this.reportsPage.Size = new System.Drawing.Size(986, 628);
            this.reportsPage.TabIndex = 6;
            this.reportsPage.Text = "Reports";
            this.reportsPage.UseVisualStyleBackColor = true;
            // 
            // relatedProjectPage
            // 
            this.relatedProjectPage.Location = new System.Drawing.Point(4, 22);
            this.relatedProjectPage.Name = "relatedProjectPage";
            this.relatedProjectPage.Size = new System.Drawing.Size(986, 628);
            this.relatedProjectPage.TabIndex = 5;
            this.relatedProjectPage.Text = "Related Projects";
            this.relatedProjectPage.UseVisualStyleBackColor = true;
            // 
            // linksPage
            // 
            this.linksPage.Location = new System.Drawing.Point(4, 22);
            this.linksPage.Name = "linksPage";
            this.linksPage.Size = new System.Drawing.Size(986, 628);
            this.linksPage.TabIndex = 4;
            this.linksPage.Text = "Links";
            this.linksPage.UseVisualStyleBackColor = true;
            // 
            // imagesPage
            // 
            this.imagesPage.Location = new System.Drawing.Point(4, 22);
            this.imagesPage.Name = "imagesPage";
            this.imagesPage.Size = new System.Drawing.Size(986, 628);
            this.imagesPage.TabIndex = 3;
            this.imagesPage.Text = "Images";
            this.imagesPage.UseVisualStyleBackColor = true;
            // 
            // fundingTab
            // 
            this.fundingTab.ContextMenu = this.contextMenu1;
            this.fundingTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fundingTab.Location = new System.Drawing.Point(4, 22);
            this.fundingTab.Name = "fundingTab";
            this.fundingTab.Size = new System.Drawing.Size(986, 628);
            this.fundingTab.TabIndex = 2;
            this.fundingTab.Text = "Funding";
            this.fundingTab.ToolTipText = "Funding that is associated with this project";
            this.fundingTab.UseVisualStyleBackColor = true;
            // 
            // objectivesPage
            // 
            this.objectivesPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objectivesPage.Location = new System.Drawing.Point(4, 22);
            this.objectivesPage.Name = "objectivesPage";
            this.objectivesPage.Size = new System.Drawing.Size(986, 628);
            this.objectivesPage.TabIndex = 7;
            this.objectivesPage.Text = "Strategic Objectives";
            this.objectivesPage.UseVisualStyleBackColor = true;
            this.objectivesPage.Click += new System.EventHandler(this.objectivesPage_Click);
            // 
            // ContactsPage
            // 
            this.ContactsPage.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.ContactsPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContactsPage.Location = new System.Drawing.Point(4, 22);
            this.ContactsPage.Name = "ContactsPage";
            this.ContactsPage.Size = new System.Drawing.Size(986, 628);
            this.ContactsPage.TabIndex = 1;
            this.ContactsPage.Text = "Project Contacts";
            this.ContactsPage.ToolTipText = "Contacts that are associated with this project";
            this.ContactsPage.UseVisualStyleBackColor = true;
            // 
            // ProjectPage
            // 
            this.ProjectPage.AutoScroll = true;
            this.ProjectPage.BackColor = System.Drawing.Color.White;
            this.ProjectPage.ContextMenu = this.generalInfoContextMenu;
            this.ProjectPage.Controls.Add(this.lblScroll);
            this.ProjectPage.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.ProjectPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProjectPage.Location = new System.Drawing.Point(4, 22);
            this.ProjectPage.Name = "ProjectPage";
            this.ProjectPage.Size = new System.Drawing.Size(986, 628);
            this.ProjectPage.TabIndex = 0;
            this.ProjectPage.Text = "General Information";
            this.ProjectPage.ToolTipText = "General Project Information";
            this.ProjectPage.UseVisualStyleBackColor = true;
            this.ProjectPage.Click += new System.EventHandler(this.ProjectPage_Click);
            // 
            // lblScroll
            // 
            this.lblScroll.BackColor = System.Drawing.Color.White;
            this.lblScroll.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblScroll.Location = new System.Drawing.Point(0, 613);
            this.lblScroll.Name = "lblScroll";
            this.lblScroll.Size = new System.Drawing.Size(0, 15);
            this.lblScroll.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.ProjectPage);
            this.tabControl1.Controls.Add(this.ContactsPage);
            this.tabControl1.Controls.Add(this.objectivesPage);
            this.tabControl1.Controls.Add(this.fundingTab);
            this.tabControl1.Controls.Add(this.contractTab);
            this.tabControl1.Controls.Add(this.imagesPage);
            this.tabControl1.Controls.Add(this.linksPage);
            this.tabControl1.Controls.Add(this.relatedProjectPage);
            this.tabControl1.Controls.Add(this.reportsPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(994, 654);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Validating += new System.ComponentModel.CancelEventHandler(this.TabValidation);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.TabSelectionChanged);
            // 
            // contractTab
            // 
            this.contractTab.Location = new System.Drawing.Point(4, 22);
            this.contractTab.Name = "contractTab";
            this.contractTab.Size = new System.Drawing.Size(986, 628);
            this.contractTab.TabIndex = 8;
            this.contractTab.Text = "Contract/Invoices";
            this.contractTab.UseVisualStyleBackColor = true;
            // 
            // ProjectForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Yellow;
            this.ClientSize = new System.Drawing.Size(994, 654);
            this.Controls.Add(this.tabControl1);
            this.Name = "ProjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ProjectForm";
            this.Load += new System.EventHandler(this.ProjectForm_Load);
            this.Activated += new System.EventHandler(this.ProjectForm_Activated);
            this.Enter += new System.EventHandler(this.ProjectForm_Enter);
            this.ProjectPage.ResumeLayout(false);
            this.ProjectPage.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each time this window becomes active it writes its own id back into the shared
        /// GlobalSettings.projectId, so later code reading that value sees this project, and then
        /// restores and focuses itself.
        /// </summary>
        public void ProjectForm_Activated(object sender, EventArgs e) {
            GlobalSettings.projectId = projectId;

            RestoreWindowState();
        }

        /// <summary>
        /// Finds this form among the open forms, then restores and focuses it. It is matched as
        /// itself, not by title, since two projects may share a name.
        /// </summary>
        private void RestoreWindowState() {
            Form childToFocus = null;
            // Find it
            foreach (Form childForm in Application.OpenForms) {
                if (childForm is ProjectForm)   // Must identify your child forms somehow
                {
                    if (childForm == this)
                    {
                        childToFocus = childForm;
                        // A minimized window is returned to normal size before it is brought to
                        // the front.
                        if (childToFocus.WindowState == FormWindowState.Minimized)
                            childToFocus.WindowState = FormWindowState.Normal;
                        childToFocus.BringToFront();
                        // Focus is requested only when the form can take it, which requires it to
                        // be visible and enabled.
                        if (childToFocus.CanFocus) {
                            childToFocus.Focus();
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Public route to the Edit menu action. Its EventHandler signature lets other code wire it
        /// to its own events.
        /// </summary>
        public void EditProjectGeneralInfoHandler(object sender, System.EventArgs e) {
            this.miEditProject_Click(sender, e);
        }

        /// <summary>
        /// Menu path to the editor. ShowDialog is modal, so the page is rebuilt only after the
        /// editor closes. A locked project only shows a message.
        /// </summary>
        private void miEditProject_Click(object sender, System.EventArgs e) {
            if (!ProjectData.ProjectIsLocked(this.projectId)) {
                try {
                    ProjectCreateOrUpdate pc = new ProjectCreateOrUpdate();
                    pc.IsUpdateMode = true;
                    pc.ProjectId = projectId;
                    pc.ShowDialog();

                    RefreshProjectPage();
                } catch (Exception ex) {
                    // Wrapping keeps the original exception as the inner exception and adds the
                    // project id to the message.
                    throw new ApplicationException("Error updating project " + this.projectId.ToString(), ex);
                } finally {
                    // Runs whether the edit succeeds or throws, so the project is unlocked on both
                    // paths.
                    ProjectData.UnlockProject(this.projectId);
                }

            } else {
                MessageBox.Show("This project is currently open for editing by another user");

            }
        }

        #region methods
        /// <summary>
        /// True only when the objectives control exists and reports unsaved grid changes. A tab
        /// that was never opened counts as having nothing to save.
        /// </summary>
        private bool ObjectivesCheckPage() {
            if (Objectives != null) {
                if (Objectives.GridDirty) {
                    return true;
                }
            }
            return false;
        }
        private bool MatchingFundsCheckPage() {
            if (MatchingFunds != null) {
                if (MatchingFunds.GridDirty) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True only when the funding control exists and its grid has unsaved changes. Before the
        /// first visit or refresh it returns false.
        /// </summary>
        private bool FundingCheckPage() {
            if (funding != null) {
                if (funding.GridDirty) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True while the images control is in its add or edit mode. The | operator evaluates both
        /// comparisons, which gives the same result as || for these bool values.
        /// </summary>
        private bool ImageCheckPage() {
            if (images != null) {
                if (images._mode == images._AddMode | images._mode == images._EditMode) {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Runs when the tab control validates as focus leaves it. For objectives, funding and
        /// images in turn, an existing control with unsaved work shows its reminder, selects its
        /// tab and cancels validation, which keeps focus in the tab control. Each check also sets
        /// GlobalSettings.okayToClose: false when its control has unsaved work, true when it does
        /// not.
        /// </summary>
        private void TabValidation(object sender, System.ComponentModel.CancelEventArgs e) {
            if (Objectives != null) {
                if (Objectives.GridDirty) {
                    Objectives.ObjectivesSaveReminderMsg();
                    // When more than one control has unsaved work, every reminder appears, and the
                    // selected tab ends on the last one checked.
                    this.tabControl1.SelectedIndex = tabObjectives;
                    GlobalSettings.okayToClose = false;
                    e.Cancel = true;
                } else {
                    GlobalSettings.okayToClose = true;
                }
            }
            if (funding != null) {
                if (funding.GridDirty) {
                    funding.FundingSaveReminderMsg();
                    this.tabControl1.SelectedIndex = tabFunding;
                    GlobalSettings.okayToClose = false;
                    e.Cancel = true;
                } else {
                    GlobalSettings.okayToClose = true;
                }
            }
            if (images != null) {
                if (images._mode == images._AddMode | images._mode == images._EditMode) {
                    images.ImagesSaveReminderMsg();
                    this.tabControl1.SelectedIndex = tabImages;
                    GlobalSettings.okayToClose = false;
                    e.Cancel = true;
                } else {
                    GlobalSettings.okayToClose = true;
                }
            }
        }

        /// <summary>
        /// Runs after the selection has already changed. If the tab being left, currentTabIndex,
        /// has unsaved work, it selects that tab again and shows its reminder; otherwise the new
        /// tab becomes current. It then makes sure the selected tab has its control, creating it on
        /// the first visit.
        /// </summary>
        private void TabSelectionChanged(object sender, System.EventArgs e) {
            bool okayToChangeTabs = true;
            int newTabIndex = this.tabControl1.SelectedIndex;
            if (this.currentTabIndex != newTabIndex) {
                if (this.currentTabIndex == tabObjectives && this.ObjectivesCheckPage()) {
                    // Setting SelectedIndex here raises this handler again. In that nested call
                    // the old and new indexes are equal, so only the switch below runs, for the
                    // tab being returned to. The reminder appears after the nested call returns.
                    this.tabControl1.SelectedIndex = tabObjectives;
                    Objectives.ObjectivesSaveReminderMsg();
                    okayToChangeTabs = false;
                } else if (this.currentTabIndex == tabFunding && this.FundingCheckPage()) {
                    this.tabControl1.SelectedIndex = tabFunding;
                    this.funding.FundingSaveReminderMsg();
                    okayToChangeTabs = false;
                } else if (this.currentTabIndex == tabImages && this.ImageCheckPage()) {
                    this.tabControl1.SelectedIndex = tabImages;
                    this.images.ImagesSaveReminderMsg();
                    okayToChangeTabs = false;
                }

                if (okayToChangeTabs) {
                    this.currentTabIndex = newTabIndex;
                }
            }
            // SelectedIndex is read again here, so after a refused change the switch acts on the
            // tab the user was sent back to.
            switch (tabControl1.SelectedIndex) {

                case tabGeneral:
                    // The General page is built by the constructor and by refreshes, so selecting
                    // it only moves focus to the hidden text box.
                    lblScroll.Select();
                    break;
                case tabContacts:

                    #region project contact
                    bool projectContactAdded = false;
                    // Looks for a control of exactly this type on the page; because GetType is
                    // compared with ==, a subclass would not count. A new control is created only
                    // when none is found, and the tabs below use the same check.
                    foreach (Control ctrl in ContactsPage.Controls) {
                        if (ctrl.GetType() == typeof(RALTEZA.Contact.MasterContacts)) {

                            projectContactAdded = true;
                            break;
                        }
                    }
                    if (!projectContactAdded) {
                        // Project view and project id are set on the new control before it is put
                        // on the page.
                        mc = new RALTEZA.Contact.MasterContacts();
                        mc.Dock = System.Windows.Forms.DockStyle.Fill;
                        mc.IsProjectView = true;
                        mc.ProjectId = this.ProjectId;
                        ContactsPage.Controls.Add(mc);
                    }
                    #endregion
                    break;
                case tabObjectives:

                    #region objectives
                    bool objectiveAdded = false;
                    foreach (Control ctrl in objectivesPage.Controls) {
                        if (ctrl.GetType() == typeof(RALTEZA.Project.StrategicObjectives)) {
                            objectiveAdded = true;
                            break;
                        }
                    }
                    if (!objectiveAdded) {
                        Objectives = new RALTEZA.Project.StrategicObjectives();
                        objectivesPage.Controls.Add(Objectives);
                    }
                    #endregion
                    break;
                case tabFunding:
                    #region funding
                    bool fundingAdded = false;
                    foreach (Control ctrl in fundingTab.Controls) {
                        if (ctrl.GetType() == typeof(RALTEZA.Authorization.Authorizations)) {
                            fundingAdded = true;
                            break;
                        }
                    }
                    if (!fundingAdded) {
                        funding = new RALTEZA.Authorization.Authorizations();
                        funding.Dock = DockStyle.Fill;
                        fundingTab.Controls.Add(funding);
                    } else {
                        // On later visits the existing funding control reloads its totals. No
                        // other tab does any reloading when revisited.
                        funding.LoadTotals();
                    }
                    #endregion
                    break;

               
                case tabContract:

                    #region contracts

                    bool contractAdded = false;
                    foreach (Control ctrl in this.contractTab.Controls) {
                        if (ctrl.GetType() == typeof(RALTEZA.Contract.Contracts)) {
                            contractAdded = true;
                            break;
                        }
                    }
                    if (!contractAdded) {
                        // Built with GlobalSettings.projectId rather than this.ProjectId. The two
                        // match while this window is the active project window, since Activated
                        // writes the shared value.
                        contract = new RALTEZA.Contract.Contracts(GlobalSettings.projectId);
                        contract.Dock = DockStyle.Fill;
                        contractTab.Controls.Add(contract);
                    }


                    #endregion

                    break;

                case tabImages:

                    #region images
                    bool imageAdded = false;
                    foreach (Control ctrl in imagesPage.Controls) {
                        if (ctrl.GetType() == typeof(RALTEZA.ProjectImages.Images)) {
                            imageAdded = true;
                            break;
                        }
                    }
                    if (!imageAdded) {
                        // The images control receives the project id through its constructor.
                        images = new RALTEZA.ProjectImages.Images(ProjectId);
                        images.Dock = DockStyle.Fill;
                        imagesPage.Controls.Add(images);
                    }
                    #endregion
                    break;
                case tabLinks:
                    // VerifyLinks already ran in the constructor, so this finds the existing list
                    // unless it was removed from the page.
                    this.VerifyLinks();
                    break;
                case tabRelatedProjects:
                    #region related projects
                    bool relatedListAdded = false;
                    foreach (Control ctrl in relatedProjectPage.Controls) {

                        if (ctrl.GetType() == typeof(RALTEZA.RelatedProjects.RelatetProjectList)) {
                            relatedListAdded = true;
                            break;
                        }
                    }
                    if (!relatedListAdded) {
                        // EnsureRelatedListIsInitialized checks the field rather than the page, so
                        // a list created earlier through RelatedProjectListControl is not added a
                        // second time.
                        EnsureRelatedListIsInitialized();
                    }
                    #endregion
                    break;
                case tabReport:
                    bool reportlistAdded = false;
                    foreach (Control ctrl in reportsPage.Controls) {

                        if (ctrl.GetType() == typeof(RALTEZA.Report.ReportList)) {
                            reportlistAdded = true;
                            break;
                        }
                    }
                    if (!reportlistAdded) {
                        // The report list is created once with the project id and docked to fill
                        // the reports page.
                        reportList = new RALTEZA.Report.ReportList(this.ProjectId);
                        reportList.Dock = DockStyle.Fill;
                        reportsPage.Controls.Add(reportList);
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates the related projects list once, docks it and adds it to its page. Later calls do
        /// nothing while the field is set.
        /// </summary>
        private void EnsureRelatedListIsInitialized() {
            if (relatedProjectList == null) {
                relatedProjectList = new RALTEZA.RelatedProjects.RelatetProjectList(this.ProjectId);
                relatedProjectList.Dock = DockStyle.Fill;
                relatedProjectPage.Controls.Add(relatedProjectList);
            }
        }

        /// <summary>
        /// Close item of the General Information context menu.
        /// </summary>
        private void miProjectUpdateClose_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Refresh item of the same menu; it rebuilds the page from the database.
        /// </summary>
        private void miGeneralInfoRefresh_Click(object sender, System.EventArgs e) {
            this.RefreshProjectPage();
        }

        /// <summary>
        /// When the form gets focus it reports its project id to the parent's CurrentProjectFocus.
        /// The cast needs MdiParent to be a Form1.
        /// </summary>
        private void ProjectForm_Enter(object sender, System.EventArgs e) {
            Form1 form1 = (Form1)this.MdiParent;
            form1.CurrentProjectFocus = this.ProjectId;
        }

        private void objectivesPage_Click(object sender, System.EventArgs e) {
        }

        #region links
        /// <summary>
        /// Adds the links list to its page unless a LinkList is already there. The constructor
        /// calls it, so the page has its list from the start, and later calls leave that list in
        /// place.
        /// </summary>
        private void VerifyLinks() {

            bool linksAdded = false;
            foreach (Control ctrl in this.linksPage.Controls) {

                if (ctrl.GetType() == typeof(RALTEZA.Links.LinkList)) {
                    linksAdded = true;
                    break;
                }
            }
            if (!linksAdded) {
                linkList = new RALTEZA.Links.LinkList(this.ProjectId);
                linkList.Dock = DockStyle.Fill;
                linksPage.Controls.Add(linkList);
            }

        }
        #endregion

        private void ProjectPage_Click(object sender, EventArgs e) {
           
        }

        private void ProjectForm_Load(object sender, EventArgs e) {
        }
    }
}
