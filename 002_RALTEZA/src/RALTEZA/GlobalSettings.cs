/*
 * Holds application-wide state in static members: handles to open forms, database connection
 * strings, the signed-in user's id and name, role flags, and shared display settings for money and
 * field colours. The role flags start false and are set by SetSecurity, which looks up roles for
 * the current user id, so UserId must be assigned before it is called. SetSecurity only ever turns
 * flags on, so anything set earlier, by a previous call or through the public setters, stays set.
 */
using System;
using System.Drawing;
using System.Data;
using RALTEZA.Data;
using RALTEZA.Project;


namespace RALTEZA
{
    public class GlobalSettings
    {
        /// <summary>
        /// handle to the MDI parent form. 
        /// </summary>
        public static Form1 mainFormHandle;

        /// <summary>
        /// handle to the ProjectSearch form
        /// </summary>
        public static RALTEZA.Project.ProjectSearch projectSearchHandle;

        /// <summary>
        /// handle to the OpenProject form
        /// </summary>
        public static RALTEZA.Project.OpenProject openProjectHandle;

        /// <summary>
        /// Read once from the ProjectNumberRegex app setting when the class is first touched;
        /// ProjectRegex has no setter, so changing the pattern requires changing configuration and
        /// restarting. If the key is absent, AppSettings yields null.
        /// </summary>
        private static string _projectRegex = System.Configuration.ConfigurationSettings.AppSettings["ProjectNumberRegex"];
        /// <summary>
        /// Starts empty and nothing in this class fills it; a caller must assign ConnectionString,
        /// as nothing here chooses among the test, dev and RALTEZA3 strings or consults IsTestDB.
        /// </summary>
        private static string _connectionString = "";
        private static string _testConnectionString = "Data Source=dbserver.example; Initial Catalog=CCPMTEST; UID=<db-user>; pwd=<db-password>;";
        private static string _connectionStringRALTEZA3 = "Data Source=dbserver.example;Initial Catalog=RALTEZA3; UID=<db-user>; pwd=<db-password>;";
        private static string _devConnectionString = "Data Source=dbserver.example; Initial Catalog=CCPMTEST; UID=<db-user>; pwd=<db-password>;";
        
        /// <summary>
        /// Zero until a caller sets UserId; SetSecurity passes whatever is here to GetUserRoles, so
        /// calling it first queries roles for id 0.
        /// </summary>
        private static int _userId = 0;
        private static string _userName = "";

        private static bool _isAdministrator = false;
        private static bool _isProjectManager = false;
        private static bool _isContractsManager = false;
        private static bool _isContractsStaff = false;
        private static bool _isAccountingManager = false;
        private static bool _isNCRegionalManager = false;
        private static bool _isBayRegionalManager = false;
        private static bool _isCCRegionalManager = false;
        private static bool _isSCRegionalManager = false;
        private static bool _isOPCRegionalManager = false;

        /// <summary>
        /// A .NET custom numeric format string, so 1234.5 formatted with it renders as $1,234.50,
        /// with a thousands separator and always two decimals.
        /// </summary>
        private static string _MoneyFormat = "$#,##0.00";

        private static bool _isTestDB = false;
        /// <summary>
        /// Starts true for the process and changes only when a caller assigns IsFirstOpen.
        /// </summary>
        private static bool _isFirstOpen = true;

        public static string userid = string.Empty;
        public static int projectId = 0;

        public static bool okayToClose = true;
        public static bool editInProgress = false;

        /// <summary>
        /// Shared colours for input controls: beige with black text for read-only fields, white
        /// background for editable ones.
        /// </summary>
        public static Color nonEditableBackColor = System.Drawing.Color.Beige;
        public static Color nonEditableForeColor = System.Drawing.Color.Black;
        public static Color EditableBackColor = System.Drawing.Color.White;

        public static string ProjectRegex
        {
            get { return _projectRegex; }
        }

        public static bool IsFirstOpen
        {
            get { return _isFirstOpen; }
            set { _isFirstOpen = value; }
        }
        public static string MoneyFormat
        {
            get { return _MoneyFormat; }
        }
        public static string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }
        public static string TestConnectionString
        {
            get { return _testConnectionString; }
            set { _testConnectionString = value; }
        }
        public static string ConnectionStringRALTEZA3
        {
            get { return _connectionStringRALTEZA3; }
            set { _connectionStringRALTEZA3 = value; }
        }
        public static string DevConnectionString
        {
            get { return _devConnectionString; }
            set { _devConnectionString = value; }
        }
        /// <summary>
        /// indicates if the test database should be accessed
        /// </summary>
        public static bool IsTestDB
        {
            get { return _isTestDB; }
            set { _isTestDB = value; }
        }

        public static int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        public static string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public static bool IsAdministrator
        {
            get { return _isAdministrator; }
            set { _isAdministrator = value; }
        }
        public static bool IsProjectManager
        {
            get { return _isProjectManager; }
            set { _isProjectManager = value; }
        }
        public static bool IsContractsManager
        {
            get { return _isContractsManager; }
            set { _isContractsManager = value; }
        }
        public static bool IsContractsStaff
        {
            get { return _isContractsStaff; }
            set { _isContractsStaff = value; }
        }
        public static bool IsAccountingManager
        {
            get { return _isAccountingManager; }
            set { _isAccountingManager = value; }
        }
        public static bool IsNCRegionalManager
        {
            get { return _isNCRegionalManager; }
            set { _isNCRegionalManager = value; }
        }
        public static bool IsBayRegionalManager
        {
            get { return _isBayRegionalManager; }
            set { _isBayRegionalManager = value; }
        }
        public static bool IsCCRegionalManager
        {
            get { return _isCCRegionalManager; }
            set { _isCCRegionalManager = value; }
        }
        public static bool IsSCRegionalManager
        {
            get { return _isSCRegionalManager; }
            set { _isSCRegionalManager = value; }
        }
        public static bool IsOPCRegionalManager
        {
            get { return _isOPCRegionalManager; }
            set { _isOPCRegionalManager = value; }
        }

        #region appwideMethods
        /// <summary>
        /// Walks every row of the first table returned for _userId. A row counts only when inRole
        /// converts to true; its UserRoleId, compared as a string, picks the flag to raise. For
        /// example, a row with inRole true and UserRoleId 3 sets _isContractsManager, while a row
        /// with inRole false or an id outside 1 to 10 changes nothing. No flag is cleared here, so
        /// to reflect a change of user or role the flags must be reset through their setters before
        /// calling again.
        /// </summary>
        public static void SetSecurity()
        {
            DataSet ds = RALTEZA.Data.UserData.GetUserRoles(_userId);
            // Assumes the result holds at least one table; an empty DataSet makes Tables[0] throw.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Convert.ToBoolean throws if inRole is DBNull, so every row must carry a value
                // here.
                if (Convert.ToBoolean(dr["inRole"]))
                {
                    // Matching is on the text form of the id, so the value must print exactly as 1
                    // to 10; a value such as 01 would fall through every case.
                    switch (dr["UserRoleId"].ToString())
                    {
                        case "1": //Administrator
                            _isAdministrator = true;
                            break;
                        case "2"://Project Manager
                            _isProjectManager = true;
                            break;
                        case "3"://Contracts Manager
                            _isContractsManager = true;
                            break;
                        case "4"://Contracts Staff
                            _isContractsStaff = true;
                            break;
                        case "5"://Accounting Manager
                            _isAccountingManager = true;
                            break;
                        case "6"://North Coast Regional Manager
                            _isNCRegionalManager = true;
                            break;
                        case "7"://Bay Regional Manager
                            _isBayRegionalManager = true;
                            break;
                        case "8"://Central Coast Regional Manager
                            _isCCRegionalManager = true;
                            break;
                        case "9"://South Coast Regional Manager
                            _isSCRegionalManager = true;
                            break;
                        case "10"://Ocean Protection Council Regional Manager
                            _isOPCRegionalManager = true;
                            break;
                    }
                }
            }
        }
        #endregion

    }
}
