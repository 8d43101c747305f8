/*
 * Reads and writes the project database through static calls to SqlHelper, and each call opens its
 * own connection from whatever connection string GlobalSettings holds at that moment. Small
 * lookups use plain SQL text, while most writes and lists go to stored procedures. For those,
 * SqlHelper discovers the parameters and fills them by position from an object array, so each
 * array's order must follow its procedure. Creating or editing a project runs the header procedure
 * and then InsertProjectRelated on one RepeatableRead transaction, so the header and its link rows
 * commit or roll back together.
 */
namespace RALTEZA.Data {
    using Microsoft.ApplicationBlocks.Data;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Holds no instance state: every member is static, and the two private properties re-read
    /// GlobalSettings, so each call sees the user id and connection string current at that moment.
    /// </summary>
    public class ProjectData
    {
        /// <summary>
        /// Read from GlobalSettings.userid on every access, so the watershed calls that pass it
        /// carry the user logged in now.
        /// </summary>
        private static string userid => GlobalSettings.userid;

        /// <summary>
        /// Rebuilds a comma-separated id list, keeping only the parts that parse as int once spaces
        /// and single quotes around them are trimmed. For " 3, '7',x, 12 " the parts become "3",
        /// "7", a failed "x" that is dropped, and "12", giving "3,7,12". Each kept id is
        /// re-rendered by int.ToString, so " 007" becomes "7" and "-4" stays "-4", and duplicates
        /// are kept. A null input, or one with no parsable part, yields an empty string.
        /// </summary>
        private static string SanitizeIdList(string ids)
        {
            List<string> result = new List<string>();
            if (ids != null)
            {
                foreach (string part in ids.Split(','))
                {
                    int id;
                    // The first Trim lets quotes sit inside surrounding spaces, and the last Trim
                    // removes spaces left inside the quotes, so "' 7 '" also parses as 7. A value
                    // too large for int, such as "99999999999", fails TryParse and is dropped
                    // rather than throwing.
                    if (int.TryParse(part.Trim().Trim('\'').Trim(), out id))
                    {
                        result.Add(id.ToString());
                    }
                }
            }
            // string.Join over an empty list returns an empty string, and OrgProjectRoleInsert
            // tests for exactly that result.
            return string.Join(",", result.ToArray());
        }

        /// <summary>
        /// Asks whether the organization holds at least one real role on the project. Rows with a
        /// null ProjectRoleId, which OrgProjectRoleSave writes when it is given no roles, do not
        /// count. "top 1 1" yields the value 1 when a row matches and no row otherwise, and
        /// GlobalCode.ToBoolean turns that scalar into the result.
        /// </summary>
        public static bool OrgHasProjectRole(int OrgId, int ProjectId)
        {
            string sql = "select top 1 1 from Org_ProjectRole where OrgId = " + OrgId.ToString() + " and ProjectId = " + ProjectId.ToString() + " and ProjectRoleId is not null ";
            return GlobalCode.ToBoolean(SqlHelper.ExecuteScalar(connectionString, CommandType.Text, sql));
        }

        /// <summary>
        /// Adds roles to an organization's roles on a project without removing any. The select
        /// draws its ids from ProjectRole, so ids with no ProjectRole row are ignored, and the not
        /// in clause skips roles that are already linked. For Roles "2,5", when role 2 is the only
        /// linked row, only role 5 is inserted and 1 is returned; the result is the number of rows
        /// inserted.
        /// </summary>
        public static int OrgProjectRoleInsert(int OrgId, int ProjectId, string Roles)
        {
            // No valid id means nothing to add, and an empty "in ()" is not valid SQL.
            string ids = SanitizeIdList(Roles);
            if (ids == string.Empty)
            {
                return 0;
            }
            string sql = "insert Org_ProjectRole (OrgId, ProjectId, ProjectRoleId) " + 
                " select " + OrgId.ToString() + ", " + ProjectId.ToString() + ", ProjectRoleId " + 
                " from ProjectRole where ProjectRoleId in (" + ids + ") " + 
                " and ProjectRoleId not in (select ProjectRoleId from Org_ProjectRole where OrgId = " + OrgId.ToString() + " and ProjectId = " + ProjectId.ToString() + ") ";
            return SqlHelper.ExecuteNonQuery(connectionString, CommandType.Text, sql);
        }

        /// <summary>
        /// Replaces the organization's role set on the project in one batch. The delete clears
        /// every existing row for the pair, and the insert then writes the new set. An empty Roles
        /// string writes one row with a null ProjectRoleId, so the pair stays recorded without a
        /// role: OrganizationProjects still lists such a project, while OrgHasProjectRole reports
        /// false. The returned count adds up the rows touched by both statements; for example, 3
        /// rows deleted and 2 inserted gives 5.
        /// </summary>
        public static int OrgProjectRoleSave(int OrgId, int ProjectId, string Roles)
        {
            string sql;
            sql = "delete Org_ProjectRole where OrgId = " + OrgId.ToString() + " and ProjectId = " + ProjectId.ToString() + "; ";
            if (Roles == string.Empty)
            {
                sql = sql + "insert Org_ProjectRole (OrgId, ProjectId, ProjectRoleId) " +
                " values (" + OrgId.ToString() + ", " + ProjectId.ToString() + ", null); ";
            }
            else
            {
                // The ids pass through SanitizeIdList and are joined to ProjectRole, so an id with
                // no ProjectRole row adds nothing.
                sql = sql + "insert Org_ProjectRole (OrgId, ProjectId, ProjectRoleId) " +
                    " select " + OrgId.ToString() + ", " + ProjectId.ToString() + ", ProjectRoleId " +
                    " from ProjectRole where ProjectRoleId in (" + SanitizeIdList(Roles) + ") ";
            }
            return SqlHelper.ExecuteNonQuery(connectionString, CommandType.Text, sql);
        }

        /// <summary>
        /// Lists the ProjectRole rows, active or not. Include is 1 where the organization holds
        /// that role on the project and 0 otherwise. The project and organization tests sit in the
        /// join's on clause, not in a where clause, so roles without a matching link row still come
        /// back with Include 0 instead of being filtered out. Rows are sorted by role name.
        /// </summary>
        public static DataSet GetOrgProjectRoles(int OrgId, int ProjectId)
        {
            string sql = "select (case when Org_ProjectRole.ProjectRoleId is null then 0 else 1 end) as Include, " +
                " ProjectRole.ProjectRole , ProjectRole.ProjectRoleId " +
                " from ProjectRole " +
                " left outer join Org_ProjectRole on Org_ProjectRole.ProjectRoleId = ProjectRole.ProjectRoleId " + 
                "     and Org_ProjectRole.ProjectId = " + ProjectId.ToString() + " and Org_ProjectRole.OrgId = " + OrgId.ToString() + " order by ProjectRole.ProjectRole";
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
        }

        /// <summary>
        /// Returns only active roles, unlike GetOrgProjectRoles, which also lists inactive ones.
        /// </summary>
        public static DataSet GetProjectRoles()
        {
            string sql = "select ProjectRoleId, ProjectRole from ProjectRole where IsActive = 1 order by ProjectRole";
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
        }

        /// <summary>
        /// Inactive staff are included, with IsActive returned as a column; ProjectManagerId is the
        /// key that StaffRoleSave and GetStaffRoles take as their id.
        /// </summary>
        public static DataSet GetAllStaff()
        {
            string sql = "select ProjectManagerId, [Name], Initials, Email, IsActive from ProjectStaff order by [Name]";
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
        }

        /// <summary>
        /// Both branches return the same three columns (StaffRoleId, StaffRoleName and a bit
        /// inRole), so a caller can bind either result the same way. For an id above zero, each
        /// StaffRole is matched against that staff member's links, with the id test in the on
        /// clause, so unassigned roles remain with inRole false. An id of zero or less gets every
        /// role with inRole false, without reading the link table.
        /// </summary>
        public static DataSet GetStaffRoles(int id)
        {
            string sql = "";

            if (id > 0)
            {
                sql = "select StaffRole.StaffRoleId " +
                    ", StaffRole.StaffRoleName " +
                    ", convert(bit, (case when (ProjectStaff_StaffRole.StaffRoleId) is null then 0 else 1 end)) as inRole " +
                    "from StaffRole " +
                    "left outer join ProjectStaff_StaffRole on ProjectStaff_StaffRole.StaffRoleId = StaffRole.StaffRoleId " +
                    "    and ProjectStaff_StaffRole.ProjectManagerId = " + id.ToString() + " " +
                    " order by StaffRole.StaffRoleName";
            }
            else
            {
                sql = "select StaffRoleId, StaffRoleName, convert(bit, 0) as inRole from StaffRole order by StaffRoleName";
            }
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
        }

        /// <summary>
        /// Replaces a staff member's roles. The delete removes every existing link, and then, when
        /// roles is not empty, the insert adds links for the given ids that exist in StaffRole. An
        /// empty string therefore clears all roles. roles must not be null, because roles.Length is
        /// read before anything else. The return is the rows deleted plus the rows inserted.
        /// </summary>
        public static int StaffRoleSave(int Id, string roles)
        {
            string sql = "delete ProjectStaff_StaffRole where ProjectManagerId = " + Id.ToString() + ";\n";
            if (roles.Length > 0)
            {
                sql = sql + "insert ProjectStaff_StaffRole (ProjectManagerId, StaffRoleId) \n" +
                    "    select " + Id.ToString() + ", StaffRoleId from StaffRole \n" +
                    "    where StaffRoleId in (" + SanitizeIdList(roles) + ");";
            }
            return SqlHelper.ExecuteNonQuery(connectionString, CommandType.Text, sql);
        }

        /// <summary>
        /// SqlHelper discovers the procedure's parameters and fills them by position from this
        /// array, so its order must match the procedure's. The scalar is unboxed straight to int,
        /// so the procedure has to return an int in the first column of its first row; if no row
        /// comes back, unboxing the null throws.
        /// </summary>
        public static int ProjectStaffSave(int ProjectManagerId, string Name, string Initials, string Email, bool IsActive)
        {
            return (int) SqlHelper.ExecuteScalar(connectionString, "ProjectStaffSave", new object[] { ProjectManagerId, Name, Initials, Email, IsActive });
        }

        /// <summary>
        /// Returns the affected-row count that ExecuteNonQuery reports for the procedure call.
        /// </summary>
        public static int ProjectStaffDelete(int projectManagerId)
        {
            return SqlHelper.ExecuteNonQuery(connectionString, "ProjectStaffDelete", new object[] { projectManagerId });
        }

        /// <summary>
        /// Creates a project from just a file number, name and description by calling the full
        /// overload with defaults: empty strings, zero decimals, a currentPM of 0, a null
        /// completion date, null dynamic dropdown values, "0" for isWebSite, and empty lists.
        /// Because every IntegerList and the multi-select list are empty, InsertProjectRelated adds
        /// no link rows. The result is the new project id.
        /// </summary>
        public static int InsertProject(string fileNumber, string projectName, string description)
        {
            return InsertProject(fileNumber, projectName, "", description, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, "", "", decimal.Zero, decimal.Zero, 0, new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), new IntegerList(new int[0]), null, null, "0", null, null, new List<string>());
        }

        /// <summary>
        /// Creates the project header and all its link rows on one connection, inside a
        /// RepeatableRead transaction named ProjectInsert, so rows it reads keep their shared locks
        /// until the end. The header procedure returns the new id as a scalar, which is read
        /// through ToString and int.Parse, so a boxed decimal 12 is accepted as well as an int 12.
        /// That id then keys every link row. Commit happens only after every link insert succeeds;
        /// any exception rolls back the header too and is thrown again, so a failed call leaves no
        /// partial project.
        /// </summary>
        public static int InsertProject(string fileNumber, string projectName, string summary, string description, decimal latitude, decimal longitude, decimal acreage, decimal squareMiles, decimal trailMiles, decimal trailLinearFeet, decimal streamMiles, decimal streamLinearFeet, string projectNotes, string parcelNumber, decimal coastalTrailMiles, decimal coastalLinearFeet, int currentPM, IntegerList projectAttorneys, IntegerList projectCounties, IntegerList projectCities, IntegerList projectManagers, IntegerList projectProgramTypes, IntegerList projectRegions, IntegerList projectWatersheds, IntegerList projectTypes, IntegerList assemblyList, IntegerList senateList, IntegerList congressionalList, string LocationDescription, object completionDate, string isWebSite, string dynamicDD1, string dynamicDD2, List<string> dynamicMultiSelect1)
        {
            int projectId;
            SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction(IsolationLevel.RepeatableRead, "ProjectInsert");
            try
            {
                // SqlHelper assigns these values by position to the procedure's discovered
                // parameters, so this array's order, not the method signature, decides which value
                // each parameter gets. Here projectNotes moves after parcelNumber, the coastal
                // figures and currentPM, and the multi-select values are not part of the header
                // call at all.
                object result = SqlHelper.ExecuteScalar(trans, "ProjectInsert", new object[] { 
                    fileNumber, projectName, summary, description, latitude, longitude, acreage, squareMiles, trailMiles, trailLinearFeet, streamMiles, streamLinearFeet, parcelNumber, coastalTrailMiles, coastalLinearFeet, currentPM, projectNotes, LocationDescription, completionDate, 
                    isWebSite, dynamicDD1, dynamicDD2 }
                 );
                // If the procedure returns no row, result is null and ToString throws; the catch
                // below then rolls back.
                projectId = int.Parse(result.ToString());
                // Runs on the same transaction, so the link inserts can see the new, still
                // uncommitted project row.
                InsertProjectRelated(trans, projectAttorneys, projectCounties, projectCities, projectManagers, projectProgramTypes, projectRegions, projectWatersheds, projectTypes, assemblyList, senateList, congressionalList, dynamicMultiSelect1, projectId);
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back by the transaction's name undoes both the header and any link rows
                // inserted before the failure.
                trans.Rollback("ProjectInsert");
                throw ex;
            }
            finally
            {
                // Disposing in finally closes the connection on both the commit path and the
                // failure path.
                trans.Dispose();
                conn.Dispose();
            }
            return projectId;
        }

        /// <summary>
        /// Updates the header and replaces every link set inside one RepeatableRead transaction.
        /// The header procedure also receives StatusId, statusDate and lastModified. When it
        /// reports no changed rows, the link tables are left untouched, the transaction commits
        /// with nothing written, and false is returned. Otherwise Project_DeleteRelated clears the
        /// links and InsertProjectRelated writes the new lists, so the lists passed in become the
        /// complete set rather than additions. Any exception rolls everything back and is thrown
        /// again.
        /// </summary>
        public static bool UpdateProject(string fileNumber, string projectName, int StatusId, DateTime statusDate, string summary, string description, decimal latitude, decimal longitude, decimal acreage, decimal squareMiles, decimal trailMiles, decimal trailLinearFeet, decimal streamMiles, decimal streamLinearFeet, string projectNotes, IntegerList projectAttorneys, IntegerList projectCounties, IntegerList projectCities, IntegerList projectManagers, IntegerList projectProgramTypes, IntegerList projectRegions, IntegerList projectWatersheds, IntegerList projectTypes, IntegerList assemblyDistricts, IntegerList senateDistricts, IntegerList congressionalDistricts, string parcelNumber, decimal coastalTrailMiles, decimal coastalTrailLinearFeet, int currentPM, int projectId, DateTime lastModified, string LocationDescription, object completionDate, string isWebSite, string dynamicDD1, string dynamicDD2, List<string> dynamicMultiSelect1)
        {
            bool retValue;
            SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction(IsolationLevel.RepeatableRead, "UpdateProject");
            try
            {
                // The values map by position to the procedure's parameters. projectId and
                // lastModified sit between currentPM and LocationDescription in this array, and
                // parcelNumber and the coastal figures come after projectNotes.
                int rowsAffected = SqlHelper.ExecuteNonQuery(trans, "ProjectUpdate", new object[] { 
                    fileNumber, projectName, StatusId, statusDate, summary, description, latitude, longitude, acreage, squareMiles, trailMiles, trailLinearFeet, streamMiles, streamLinearFeet, projectNotes, parcelNumber, coastalTrailMiles, coastalTrailLinearFeet, currentPM, projectId, lastModified, 
                    LocationDescription, completionDate, isWebSite, dynamicDD1, dynamicDD2 }
                 );
                // A count of zero is the only case that skips the link rewrite; any positive
                // count, not just 1, counts as success.
                retValue = rowsAffected != 0;
                if (retValue)
                {
                    // Deleting first makes the update a replace: an id dropped from a list loses
                    // its link, and an id kept in a list is written again. Both steps share the
                    // transaction, so a failure during the inserts restores the old links on
                    // rollback.
                    SqlHelper.ExecuteNonQuery(trans, "Project_DeleteRelated", new object[] { projectId });
                    InsertProjectRelated(trans, projectAttorneys, projectCounties, projectCities, projectManagers, projectProgramTypes, projectRegions, projectWatersheds, projectTypes, assemblyDistricts, senateDistricts, congressionalDistricts, dynamicMultiSelect1, projectId);
                }
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                trans.Dispose();
                conn.Dispose();
            }
            return retValue;
        }

        /// <summary>
        /// Changes only the project's primary manager through ProjectPrimaryPMUpdate and leaves the
        /// link tables alone. The transaction reuses the name UpdateProject. True means the
        /// procedure reported at least one changed row; a failure rolls back and is thrown again.
        /// </summary>
        public static bool UpdateProjectPrimaryPM(int currentPM, int projectId)
        {
            bool retValue;
            SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction(IsolationLevel.RepeatableRead, "UpdateProject");
            try
            {
                int rowsAffected = SqlHelper.ExecuteNonQuery(trans, "ProjectPrimaryPMUpdate", new object[] { currentPM, projectId });
                retValue = rowsAffected != 0;
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                trans.Dispose();
                conn.Dispose();
            }
            return retValue;
        }

        /// <summary>
        /// Writes the link rows by calling one insert procedure per element of each list, all on
        /// the caller's transaction, so none of them commits on its own and the caller's rollback
        /// removes them. The lists are processed in a fixed order, attorneys first and dynamic
        /// multi-select values last, and an empty list makes no call.
        /// </summary>
        private static void InsertProjectRelated(SqlTransaction trans, IntegerList projectAttorneys, IntegerList projectCounties, IntegerList projectCities, IntegerList projectManagers, IntegerList projectProgramTypes, IntegerList projectRegions, IntegerList projectWatersheds, IntegerList projectTypes, IntegerList assemblyList, IntegerList senateList, IntegerList congressionalList, List<string> dynamicMultiSelect1, int projectId)
        {
            string loginName = GlobalSettings.userid;

            // Each element is an id of a related lookup row; a list that holds an id twice calls
            // the procedure twice with the same pair.
            foreach (int i in projectAttorneys)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_ProjectAttorneyInsert", new object[] { projectId, i });
            }
            foreach (int i in projectCounties)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_ProjectCountyInsert", new object[] { projectId, i });
            }
            foreach (int i in projectCities)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_ProjectCityInsert", new object[] { projectId, i });
            }

            foreach (int i in projectManagers)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_ProjectManagerInsert", new object[] { projectId, i });
            }

            foreach (int i in projectProgramTypes)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_ProjectProgramTypeInsert", new object[] { projectId, i });
            }

            foreach (int i in projectRegions)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_ProjectRegionInsert", new object[] { projectId, i });
            }

            foreach (int i in projectWatersheds)
            {
                // The watershed link procedure alone also receives the user id.
                SqlHelper.ExecuteNonQuery(trans, "Project_ProjectWatershedInsert", new object[] { projectId, i, userid });
            }

            foreach (int i in projectTypes)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_ProjectTypeInsert", new object[] { projectId, i });
            }

            foreach (int i in assemblyList)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_AssemblyDistrictInsert", new object[] { projectId, i });
            }
            foreach (int i in senateList)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_SenateDistrictInsert", new object[] { projectId, i });
            }
            foreach (int i in congressionalList)
            {
                SqlHelper.ExecuteNonQuery(trans, "Project_CongressionalDistrictInsert", new object[] { projectId, i });
            }

            // The values here are strings rather than ids. The EXEC text binds them as named
            // parameters instead of going through SqlHelper's positional discovery. A null entry
            // is sent as an empty string, because a parameter whose Value is null is not sent at
            // all.
            foreach (string i in dynamicMultiSelect1)
            {
                SqlHelper.ExecuteNonQuery(trans, CommandType.Text, "EXEC Project_ProjectDynamicMultiSelect1Insert @ProjectId, @Value",
                    new SqlParameter("@ProjectId", projectId), new SqlParameter("@Value", i ?? string.Empty));
            }
        }

        /// <summary>
        /// Loads a project and its related rows from the ProjectGet procedure, which must return at
        /// least sixteen result sets in a fixed order, because they are named by position. The
        /// reads run in a RepeatableRead transaction that is never committed; disposing it rolls it
        /// back, and only reads ran inside it. Any failure, such as fewer result sets or a relation
        /// that cannot be built, is swallowed: the transaction is rolled back and null is returned,
        /// so callers must test for null.
        /// </summary>
        public static DataSet GetProject(int projectId)
        {
            DataSet ds = null;
            SqlConnection conn = new SqlConnection(connectionString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction(IsolationLevel.RepeatableRead, "GetProject");
            try
            {
                ds = SqlHelper.ExecuteDataset(trans, "ProjectGet", new object[] { projectId });
                // Names are set by index, so reordering the procedure's result sets would silently
                // rename tables. These names are what the relations below and the callers look up.
                ds.Tables[0].TableName = "Project";
                ds.Tables[1].TableName = "ProjectAttorney";
                ds.Tables[2].TableName = "ProjectCounty";
                ds.Tables[3].TableName = "ProjectCity";
                ds.Tables[4].TableName = "ProjectManager";
                ds.Tables[5].TableName = "ProjectProgramType";
                ds.Tables[6].TableName = "ProjectRegion";
                ds.Tables[7].TableName = "ProjectType";
                ds.Tables[8].TableName = "ProjectAssemblyDistrict";
                ds.Tables[9].TableName = "ProjectSenateDistrict";
                ds.Tables[10].TableName = "ProjectCongressionalDistrict";
                ds.Tables[11].TableName = "ProjectFunds";
                ds.Tables[12].TableName = "ProjectWatershed";
                ds.Tables[13].TableName = "ProjectObjective";
                ds.Tables[14].TableName = "ContractManager";
                ds.Tables[15].TableName = "DynamicMultiSelect1";

                // Twelve relations tie the child tables to Project by ProjectId. Relations.Add
                // with two columns also creates a unique constraint on Project.ProjectId and a
                // foreign key on each child. A child row whose ProjectId is missing from the
                // Project table therefore makes Add throw, and the method then returns null.
                // ProjectFunds, ContractManager and DynamicMultiSelect1 are named but get no
                // relation.
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectAttorney"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectCounty"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectCity"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectManager"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectProgramType"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectRegion"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectType"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectAssemblyDistrict"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectSenateDistrict"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectCongressionalDistrict"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectWatershed"].Columns["ProjectId"]);
                ds.Relations.Add(ds.Tables["Project"].Columns["ProjectId"], ds.Tables["ProjectObjective"].Columns["ProjectId"]);
            }
            catch
            {
                trans.Rollback("GetProject");
                ds = null;
            }
            finally
            {
                trans.Dispose();
                conn.Dispose();
            }
            return ds;
        }

        /// <summary>
        /// The scalar is unboxed straight to int, so a name with no match, where ExecuteScalar
        /// returns null, throws instead of returning 0. GetProjectIDByFileNumber handles that case
        /// by returning 0.
        /// </summary>
        public static int GetProjectId(string projectName)
        {
            return (int)SqlHelper.ExecuteScalar(connectionString, "ProjectGetId", new object[] { projectName });
        }

        /// <summary>
        /// Casting a null scalar to string gives null, so an unknown id returns null. A database
        /// NULL in the name column would make the cast throw instead.
        /// </summary>
        public static string GetProjectName(int projectId)
        {
            return (string)SqlHelper.ExecuteScalar(connectionString, "ProjectGetName", new object[] { projectId });
        }

        public static DataSet GetProjectGrantees(int ProjectId)
        {
            SqlParameter[] commandParameters = new SqlParameter[] { new SqlParameter("@ProjectId", SqlDbType.Int) };
            commandParameters[0].Value = ProjectId;
            return SqlHelper.ExecuteDataset(connectionString, CommandType.StoredProcedure, "ProjectGrantees", commandParameters);
        }

        /// <summary>
        /// Two typed Int parameters are matched to the procedure by name, not by position, so their
        /// order in the array does not matter.
        /// </summary>
        public static DataSet GetContactTypeByProject(int ProjectId, int ContactTypeId)
        {
            SqlParameter[] commandParameters = new SqlParameter[] { new SqlParameter("@ProjectId", SqlDbType.Int), new SqlParameter("@ContactTypeId", SqlDbType.Int) };
            commandParameters[0].Value = ProjectId;
            commandParameters[1].Value = ContactTypeId;
            return SqlHelper.ExecuteDataset(connectionString, CommandType.StoredProcedure, "ContactTypeByProject", commandParameters);
        }

        /// <summary>
        /// Calls ProjectGetRelated with no arguments and names its twelve result sets by position.
        /// The order differs from GetProject: managers come first, congressional sits at index 8
        /// before state senate at 9, the senate table is named ProjectStateSenateDistrict, and
        /// Watershed and Objective take the last two slots. Fewer than twelve result sets makes the
        /// indexer throw, and, unlike GetProject, the exception reaches the caller.
        /// </summary>
        public static DataSet GetProjectRelated()
        {
            DataSet ds = SqlHelper.ExecuteDataset(connectionString, CommandType.StoredProcedure, "ProjectGetRelated");
            ds.Tables[0].TableName = "ProjectManager";
            ds.Tables[1].TableName = "ProjectAttorney";
            ds.Tables[2].TableName = "ProjectCounty";
            ds.Tables[3].TableName = "ProjectCity";
            ds.Tables[4].TableName = "ProjectProgramType";
            ds.Tables[5].TableName = "ProjectRegion";
            ds.Tables[6].TableName = "ProjectType";
            ds.Tables[7].TableName = "ProjectAssemblyDistrict";
            ds.Tables[8].TableName = "ProjectCongressionalDistrict";
            ds.Tables[9].TableName = "ProjectStateSenateDistrict";
            ds.Tables[10].TableName = "Watershed";
            ds.Tables[11].TableName = "Objective";
            return ds;
        }

        /// <summary>
        /// Uses the same table names and order as the overload above. Here the project id is passed
        /// through parameter discovery, so ProjectGetRelated must take it as its first parameter.
        /// </summary>
        public static DataSet GetProjectRelated(int ProjectId)
        {
            DataSet ds = SqlHelper.ExecuteDataset(connectionString, "ProjectGetRelated", new object[] { ProjectId });
            ds.Tables[0].TableName = "ProjectManager";
            ds.Tables[1].TableName = "ProjectAttorney";
            ds.Tables[2].TableName = "ProjectCounty";
            ds.Tables[3].TableName = "ProjectCity";
            ds.Tables[4].TableName = "ProjectProgramType";
            ds.Tables[5].TableName = "ProjectRegion";
            ds.Tables[6].TableName = "ProjectType";
            ds.Tables[7].TableName = "ProjectAssemblyDistrict";
            ds.Tables[8].TableName = "ProjectCongressionalDistrict";
            ds.Tables[9].TableName = "ProjectStateSenateDistrict";
            ds.Tables[10].TableName = "Watershed";
            ds.Tables[11].TableName = "Objective";
            return ds;
        }


        /// <summary>
        /// Uses the same twelve names and order as GetProjectRelated but reads from
        /// ProjectGetRelatedInactive, so code that looks tables up by name works with either
        /// result.
        /// </summary>
        public static DataSet GetProjectRelatedInactive()
        {
            DataSet ds = SqlHelper.ExecuteDataset(connectionString, CommandType.StoredProcedure, "ProjectGetRelatedInactive");
            ds.Tables[0].TableName = "ProjectManager";
            ds.Tables[1].TableName = "ProjectAttorney";
            ds.Tables[2].TableName = "ProjectCounty";
            ds.Tables[3].TableName = "ProjectCity";
            ds.Tables[4].TableName = "ProjectProgramType";
            ds.Tables[5].TableName = "ProjectRegion";
            ds.Tables[6].TableName = "ProjectType";
            ds.Tables[7].TableName = "ProjectAssemblyDistrict";
            ds.Tables[8].TableName = "ProjectCongressionalDistrict";
            ds.Tables[9].TableName = "ProjectStateSenateDistrict";
            ds.Tables[10].TableName = "Watershed";
            ds.Tables[11].TableName = "Objective";
            return ds;
        }

        /// <summary>
        /// Passes the project id by position to ProjectGetRelatedInactive and names the tables
        /// exactly as the overload without an id does.
        /// </summary>
        public static DataSet GetProjectRelatedInactive(int ProjectId)
        {
            DataSet ds = SqlHelper.ExecuteDataset(connectionString, "ProjectGetRelatedInactive", new object[] { ProjectId });
            ds.Tables[0].TableName = "ProjectManager";
            ds.Tables[1].TableName = "ProjectAttorney";
            ds.Tables[2].TableName = "ProjectCounty";
            ds.Tables[3].TableName = "ProjectCity";
            ds.Tables[4].TableName = "ProjectProgramType";
            ds.Tables[5].TableName = "ProjectRegion";
            ds.Tables[6].TableName = "ProjectType";
            ds.Tables[7].TableName = "ProjectAssemblyDistrict";
            ds.Tables[8].TableName = "ProjectCongressionalDistrict";
            ds.Tables[9].TableName = "ProjectStateSenateDistrict";
            ds.Tables[10].TableName = "Watershed";
            ds.Tables[11].TableName = "Objective";
            return ds;
        }

        public static DataSet GetProjectList(int status)
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectList", new object[] { status });
        }
        /// <summary>
        /// The status is sent as a string, whole, to the procedure's first parameter; what text it
        /// accepts is defined by ProjectListRange.
        /// </summary>
        public static DataSet GetProjectListRange(string status)
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectListRange", new object[] { status });
        }

        /// <summary>
        /// The new DataSet is replaced at once by the procedure's result, and only that result is
        /// returned.
        /// </summary>
        public static DataSet GetProjectListEx(int status)
        {
            DataSet dsProject = new DataSet();
            dsProject = SqlHelper.ExecuteDataset(connectionString, "ProjectListEx", new object[] { status });
            return dsProject;
        }

        /// <summary>
        /// Selects every column of ProjectStatus, so the result's shape follows the table
        /// definition. Exceptions are caught only to be thrown again, a pattern the lookup readers
        /// below repeat, so callers still see every failure.
        /// </summary>
        public static DataSet GetProjectStatus()
        {
            string sql = "SELECT * FROM ProjectStatus";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// Fiscal years come back sorted by their Years column.
        /// </summary>
        public static DataSet GetFiscalYears()
        {
            string sql = "select FiscalYearId, Years from FiscalYear order by Years";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Returns one row per funding source, with display text built by dbo.usfFundingItem1. Rows
        /// are ordered newest fiscal year first, then by fund number, reference code, schedule and
        /// sub-schedule. The inner join drops funding sources whose FiscalYearID has no FiscalYear
        /// row.
        /// </summary>
        public static DataSet GetFundItem()
        {
            string sql = "SELECT FundID, dbo.usfFundingItem1(FundingSource.FundID) AS FundingItem FROM FundingSource " +
                "INNER JOIN FiscalYear ON FundingSource.FiscalYearID = FiscalYear.FiscalYearID " +
                "ORDER BY Years DESC, FundNumber, RefCode, ScheduleNum, SubScheduleNum";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// Uses the same rows and join as GetFundItem, but dbo.usfFundingItem2 builds the text and
        /// the fiscal year plays no part in the ordering, so sources from different years
        /// interleave by fund number.
        /// </summary>
        public static DataSet GetFundSource()
        {
            string sql = "SELECT FundID, dbo.usfFundingItem2(FundingSource.FundID) AS FundingItem FROM FundingSource " +
                "INNER JOIN FiscalYear ON FundingSource.FiscalYearID = FiscalYear.FiscalYearID " +
                "ORDER BY FundNumber, RefCode, ScheduleNum, SubScheduleNum";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// DISTINCT collapses repeated fund numbers, and the where clause leaves out nulls.
        /// </summary>
        public static DataSet GetFundNumber()
        {
            string sql = "SELECT DISTINCT FundNumber FROM FundingSource WHERE FundNumber is not null ORDER BY FundNumber ";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }
        /// <summary>
        /// Unlike GetFundNumber, nulls are not filtered, so a null Source appears as a single row,
        /// which SQL Server sorts ahead of the other values in ascending order.
        /// </summary>
        public static DataSet GetFundTitle()
        {
            string sql = "SELECT DISTINCT Source FROM FundingSource ORDER BY Source";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }


        /// <summary>
        /// Lists every organization by id and name, sorted by name, with no active filter.
        /// </summary>
        public static DataSet GetOrganizations()
        {
            string sql = "SELECT OrgID, Organization FROM Organization ORDER BY Organization ";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// Only organizations referenced by at least one MatchingFund row are returned. Using in
        /// with a subquery lists each organization once, however many funds it has.
        /// </summary>
        public static DataSet GetMatchingFundOrganizations()
        {
            string sql = "SELECT OrgID, Organization FROM Organization WHERE OrgId in (select OrgId from MatchingFund) ORDER BY Organization ";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        public static DataSet ReimbTypeSelect()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ReimbTypeSelect");
        }

        public static void ReimbTypeInsert(string ReimbType)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ReimbTypeInsert", new object[] { ReimbType });
        }

        /// <summary>
        /// ReimbTypeId goes first in the array although it is the method's last argument, because
        /// SqlHelper fills the procedure's parameters in their own order.
        /// </summary>
        public static void ReimbTypeUpdate(string ReimbType, bool IsActive, int ReimbTypeId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ReimbTypeUpdate", new object[] { ReimbTypeId, ReimbType, IsActive });
        }

        public static DataSet AuthorizationTypeSelect()
        {
            return SqlHelper.ExecuteDataset(connectionString, "AuthorizationTypeSelect", new object[] { 1 });
        }

        public static void AuthorizationTypeInsert(string AuthorizationType)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "AuthorizationTypeInsert", new object[] { AuthorizationType });
        }

        /// <summary>
        /// As with ReimbTypeUpdate, the id leads the array, then the text and the active flag.
        /// </summary>
        public static void AuthorizationTypeUpdate(string AuthorizationType, bool IsActive, int AuthorizationTypeId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "AuthorizationTypeUpdate", new object[] { AuthorizationTypeId, AuthorizationType, IsActive });
        }

        public static DataSet RelTypeSelect()
        {
            return SqlHelper.ExecuteDataset(connectionString, "RelTypeSelect", new object[] { 1, null });
        }

        public static void RelTypeInsert(string RelType)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "RelTypeInsert", new object[] { RelType });
        }

        /// <summary>
        /// The id leads the array, then the text and the flag.
        /// </summary>
        public static void RelTypeUpdate(string RelType, bool IsActive, int RelTypeId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "RelTypeUpdate", new object[] { RelTypeId, RelType, IsActive });
        }

        public static DataSet ContractTypeSelect()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ContractTypeSelect", new object[] { 1 });
        }

        public static void ContractTypeInsert(string TypeCode)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ContractTypeInsert", new object[] { TypeCode });
        }

        /// <summary>
        /// The id leads the array, then the type code and the flag.
        /// </summary>
        public static void ContractTypeUpdate(string TypeCode, bool IsActive, int ContractTypeId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ContractTypeUpdate", new object[] { ContractTypeId, TypeCode, IsActive });
        }

        public static DataSet MonitorOutcomeSelect()
        {
            return SqlHelper.ExecuteDataset(connectionString, "MonitorOutcomeSelect", new object[] { 1 });
        }

        public static void MonitorOutcomeInsert(string OutcomeCode)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "MonitorOutcomeInsert", new object[] { OutcomeCode });
        }

        /// <summary>
        /// The id leads the array, then the outcome code and the flag.
        /// </summary>
        public static void MonitorOutcomeUpdate(string OutcomeCode, bool IsActive, int OutcomeId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "MonitorOutcomeUpdate", new object[] { OutcomeId, OutcomeCode, IsActive });
        }

        public static DataSet ProjectAttorneyList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectAttorneyList", new object[] { 1, null });
        }

        public static void ProjectAttorneyInsert(string name)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectAttorneyInsert", new object[] { name });
        }

        public static void ProjectAttorneyUpdate(string name, bool isValid, int id)
        {
            // Here the id goes last, unlike the type updates above, so the array order is set
            // separately for each procedure.
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectAttorneyUpdate", new object[] { name, isValid, id });
        }

        public static DataSet ProjectStaffList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectStaffList", new object[] { 1, null });
        }

        public static void ProjectStaffInsert(string name)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectStaffInsert", new object[] { name });
        }

        public static void ProjectStaffUpdate(string name, bool isActive, int id)
        {
            // The name, active flag and id go in that order, as for attorneys.
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectStaffUpdate", new object[] { name, isActive, id });
        }

        public static DataSet ProjectTypeList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectTypeList", new object[] { 1 });
        }

        public static void ProjectTypeInsert(string projectType)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "projectTypeInsert", new object[] { projectType });
        }

        public static void ProjectTypeUpdate(string projectType, bool isActive, int projectTypeId)
        {
            // The array sends the type text, then the flag, then the id, in that order.
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectTypeUpdate", new object[] { projectType, isActive, projectTypeId });
        }

        public static void ProjectTypeDelete(int projectTypeId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectTypeDelete", new object[] { projectTypeId });
        }

        public static DataSet ProjectProgramTypeList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectProgramTypeList", new object[] { 1 });
        }

        public static void ProjectProgramTypeInsert(string programType)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectProgramTypeInsert", new object[] { programType });
        }

        public static void ProjectProgramTypeUpdate(string programType, bool isActive, int programTypeId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectProgramTypeUpdate", new object[] { programType, isActive, programTypeId });
        }

        public static DataSet ProjectAssemblyDistrictList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectAssemblyDistrictList", new object[] { 1 });
        }

        public static void ProjectAssemblyDistrictInsert(string districtNumber)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "projectAssemblyDistrictInsert", new object[] { districtNumber });
        }

        /// <summary>
        /// The district number argument is not sent; only the active flag and the id reach the
        /// procedure.
        /// </summary>
        public static void ProjectAssemblyDistrictUpdate(string unused, bool isActive, int assemblyDistrictId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "projectAssemblyDistrictUpdate", new object[] { isActive, assemblyDistrictId });
        }
        public static DataSet ProjectStateSenateDistrictList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectStateSenateDistrictList", new object[] { 1 });
        }

        public static void ProjectStateSenateDistrictInsert(string districtNumber)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "projectStateSenateDistrictInsert", new object[] { districtNumber });
        }

        public static void ProjectStateSenateDistrictUpdate(string unused, bool isActive, int stateSenateId)
        {
            // As with assembly districts, only the active flag and the id are sent.
            SqlHelper.ExecuteNonQuery(connectionString, "projectStateSenateDistrictUpdate", new object[] { isActive, stateSenateId });
        }

        public static DataSet ProjectCongressionalDistrictList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectCongressionalDistrictList", new object[] { 1 });
        }

        public static void ProjectCongressionalDistrictInsert(string districtNumber)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "projectCongressionalDistrictInsert", new object[] { districtNumber });
        }

        public static void ProjectCongressionalDistrictUpdate(string unused, bool isActive, int congressionalId)
        {
            // As with the other district updates, only the active flag and the id are sent.
            SqlHelper.ExecuteNonQuery(connectionString, "projectCongressionalDistrictUpdate", new object[] { isActive, congressionalId });
        }

        public static DataSet ProjectCounties()
        {
            // Reads the table directly and returns every county sorted by name, with no where
            // clause; ProjectCountyList goes through a procedure instead.
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, "select CountyId, CountyName from ProjectCounty order by CountyName");
        }

        public static DataSet ProjectCountyList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectCountyList", new object[] { 1 });
        }

        public static void ProjectCountyInsert(string countyName)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectCountyInsert", new object[] { countyName });
        }

        public static void ProjectCountyUpdate(string countyName, bool isActive, int countyId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectCountyUpdate", new object[] { countyName, isActive, countyId });
        }

        /// <summary>
        /// The county's own id is passed along with the name. True means the procedure returned a
        /// number above zero, for example 1; a result of 0, or no row at all, gives false.
        /// </summary>
        public static bool ProjectCountyDupCheck(int countyID, string countyName)
        {
            bool retValue = false;
            object result = SqlHelper.ExecuteScalar(connectionString, "ProjectCountyDupCheck", new object[] { countyID, countyName });
            if ((result != null) && (int.Parse(result.ToString()) > 0))
            {
                retValue = true;
            }
            return retValue;
        }

        public static void ProjectCountyDelete(int countyId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectCountyDelete", new object[] { countyId });
        }

        public static DataSet ProjectCities()
        {
            // Returns every city with its id and name only; ProjectCityList adds CountyId.
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, "select CityId, CityName from ProjectCity order by CityName");
        }

        public static DataSet ProjectCityList()
        {
            // Each row carries its CountyId, so a caller can tie a city to its county; the rows
            // are sorted by city name across all counties.
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, "select CityId, CountyId, CityName from ProjectCity order by CityName");
        }

        public static void ProjectCityInsert(string cityName)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectCityInsert", new object[] { cityName });
        }

        public static void ProjectCityUpdate(string cityName, bool isActive, int cityId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectCityUpdate", new object[] { cityName, isActive, cityId });
        }

        /// <summary>
        /// Sets the city's county as well, which ProjectCityInsert does not.
        /// </summary>
        public static void ProjectCityInsertEx(string cityName, int countyID)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectCityInsertEx", new object[] { cityName, countyID });
        }

        /// <summary>
        /// Sends the county id last, after the name, flag and city id.
        /// </summary>
        public static void ProjectCityUpdateEx(string cityName, bool isActive, int cityId, int countyID)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectCityUpdateEx", new object[] { cityName, isActive, cityId, countyID });
        }

        public static void ProjectCityDelete(int cityID)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectCityDelete", new object[] { cityID });
        }

        /// <summary>
        /// Same rule as ProjectCountyDupCheck: a positive scalar means true, while zero or no row
        /// means false.
        /// </summary>
        public static bool ProjectCityDupCheck(int cityID, string cityName)
        {
            bool retValue = false;
            object result = SqlHelper.ExecuteScalar(connectionString, "ProjectCityDupCheck", new object[] { cityID, cityName });
            if ((result != null) && (int.Parse(result.ToString()) > 0))
            {
                retValue = true;
            }
            return retValue;
        }



        public static DataSet ProjectRegionList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectRegionList", new object[] { 1 });
        }

        /// <summary>
        /// Reads regions directly and adds a DirtyFlag bit column that starts false on every row,
        /// alongside each region's RegionalManagerId.
        /// </summary>
        public static DataSet ProjectRegionSelect()
        {
            string sql = "select RegionId, Region, IsActive, RegionalManagerId, convert(bit, 0) as DirtyFlag from ProjectRegion order by Region";
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
        }

        public static void ProjectRegionInsert(string region)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectRegionInsert", new object[] { region });
        }

        public static void ProjectRegionUpdate(string region, bool isActive, int regionId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectRegionUpdate", new object[] { region, isActive, regionId });
        }

        /// <summary>
        /// Unlike ProjectRegionUpdate, this also sends RegionalManagerId, with the region id first
        /// in the array.
        /// </summary>
        public static void ProjectRegionSave(int RegionId, string Region, bool IsActive, int RegionalManagerId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectRegionSave", new object[] { RegionId, Region, IsActive, RegionalManagerId });
        }

        public static DataSet ProjectContractsManagerSelect(int projectId)
        {
            DataSet retValue;
            try
            {
                retValue = SqlHelper.ExecuteDataset(connectionString, "ProjectContractsManagerSelect", new object[] { projectId });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retValue;
        }

        /// <summary>
        /// contractList is passed to the procedure as one string; its format is whatever
        /// ProjectContractsManagerUpdate parses.
        /// </summary>
        public static void ProjectContractsManagerUpdate(int projectManagerId, string contractList)
        {
            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "ProjectContractsManagerUpdate", new object[] { projectManagerId, contractList });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void ProjectStatusUpdate(string status, bool isActive, int StatusId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectStatusUpdate", new object[] { status, StatusId });
        }

        public static void ProjectStatusInsert(string status)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectStatusInsert", new object[] { status });
        }

        /// <summary>
        /// Same rule as the other duplicate checks: a positive scalar means true, while zero or no
        /// row means false.
        /// </summary>
        public static bool ProjectRegionDupCheck(int regionID, string regionName)
        {
            bool retValue = false;
            object result = SqlHelper.ExecuteScalar(connectionString, "ProjectRegionDupCheck", new object[] { regionID, regionName });
            if ((result != null) && (int.Parse(result.ToString()) > 0))
            {
                retValue = true;
            }
            return retValue;
        }

        public static void ProjectRegionDelete(int RegionId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectRegionDelete", new object[] { RegionId });
        }

        public static DataSet ProjectWatershedList()
        {
            return SqlHelper.ExecuteDataset(connectionString, "ProjectWatershedList", new object[] { 1 });
        }

        public static void ProjectWatershedInsert(string watershed)
        {
            // Insert and update also record the user id, read from GlobalSettings on each call.
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectWatershedInsert", new object[] { watershed, userid });
        }

        public static void ProjectWatershedUpdate(string watershed, bool isActive, int watershedId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectWatershedUpdate", new object[] { watershed, isActive, watershedId, userid });
        }

        /// <summary>
        /// Only the id is sent; unlike insert and update, the delete does not send the user id.
        /// </summary>
        public static void ProjectWatershedDelete(int watershedId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectWatershedDelete", new object[] { watershedId });
        }

        /// <summary>
        /// Executes the SQL text exactly as the caller built it, so the result's shape is whatever
        /// that query selects.
        /// </summary>
        public static DataSet ProjectSearch(string sql)
        {
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
        }

        /// <summary>
        /// The scalar is unboxed to bool, so ProjectLock must return a bit value, which is returned
        /// as is.
        /// </summary>
        public static bool ProjectIsLocked(int projectId)
        {
            return (bool)SqlHelper.ExecuteScalar(connectionString, "ProjectLock", new object[] { projectId });
        }

        public static void UnlockProject(int projectId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectUnlock", new object[] { projectId });
        }

        /// <summary>
        /// Sends the project id together with the file number, and unboxes the procedure's result
        /// to bool, so that result must be a bit.
        /// </summary>
        public static bool ProjectFileNumberIsUnuique(string fileNumber, int projectId)
        {
            return (bool)SqlHelper.ExecuteScalar(connectionString, "ProjectFileNumberIsUnique", new object[] { fileNumber, projectId });
        }

        /// <summary>
        /// Returns 0 when no row comes back, because ExecuteScalar then yields null; a non-null
        /// result must be a boxed int for the cast to succeed.
        /// </summary>
        public static int GetProjectIDByFileNumber(string fileNumber)
        {
            int projectId = 0;
            object result = SqlHelper.ExecuteScalar(connectionString, "ProjectByFileNumber", new object[] { fileNumber });
            if (result != null)
            {
                projectId = (int)result;
            }
            return projectId;
        }

        /// <summary>
        /// Same rule as GetProjectIDByFileNumber: 0 when there is no row, otherwise the procedure's
        /// value, which must be an int.
        /// </summary>
        public static int GetNextProjectNumber()
        {
            int nextProjectNumber = 0;
            object result = SqlHelper.ExecuteScalar(connectionString, "GetNextProjectNumber");
            if (result != null)
            {
                nextProjectNumber = (int)result;
            }
            return nextProjectNumber;
        }


        /// <summary>
        /// Builds a comma-and-space separated list of a project's district numbers of one kind, in
        /// ascending order; for example, rows 3 and 12 give "3, 12". districtType must be exactly
        /// "AssemblyDistrict", "StateSenateDistrict" or "CongressionalDistrict", and no rows gives
        /// an empty string. Any exception instead returns a single space and discards any numbers
        /// already read. That includes an unrecognised type, which leaves the command text empty.
        /// </summary>
        public static string GetDistrictText(int projectId, string districtType)
        {
            string retValue = "";
            string sqlStatement = "";
            int districtNumber = 0;

            if (districtType == "AssemblyDistrict")
            {
                sqlStatement = "select AssemblyDistrictNumber as AssemblyDistrict from Project_AssemblyDistrict " +
                    "left join ProjectAssemblyDistrict on ProjectAssemblyDistrict.AssemblyDistrictId = Project_AssemblyDistrict.AssemblyDistrictId " +
                     "where ProjectID = " + projectId + " order by AssemblyDistrictNumber";
            }
            else if (districtType == "StateSenateDistrict")
            {
                sqlStatement = "select StateSenateDistrictNumber from Project_SenateDistrict " +
                    "left join ProjectStateSenateDistrict on Project_SenateDistrict.SenateDistrictId = ProjectStateSenateDistrict.StateSenateDistrictId " +
                    "where ProjectID =" + projectId + " order by StateSenateDistrictNumber";
            }
            else if (districtType == "CongressionalDistrict")
            {
                sqlStatement = "select CongressionalDistrictNumber from Project_CongressionalDistrict " +
                    "left join ProjectCongressionalDistrict on ProjectCongressionalDistrict.CongressionalDistrictId = Project_CongressionalDistrict.CongressionalDistrictId " +
                    "where ProjectID = " + projectId + " order by CongressionalDistrictNumber";
            }
            try
            {
                SqlDataReader dr = SqlHelper.ExecuteReader(connectionString, CommandType.Text, sqlStatement);
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // The separator goes before every number except the first, so no trailing
                        // comma is left.
                        if (retValue.Length > 0) { retValue += ", "; }
                        // GetInt32 needs an int column. A NULL number from the left join, where a
                        // link row has no matching district, throws, and the catch below takes
                        // over.
                        districtNumber = dr.GetInt32(0);
                        retValue += districtNumber.ToString();
                    }
                }
                // Closing the reader also closes its connection.
                dr.Close();
            }
            catch
            {
                retValue = " ";
            }
            return retValue;
        }

        /// <summary>
        /// True when at least one ContractDetails row references the project; "top 1 1" stops at
        /// the first match.
        /// </summary>
        public static bool ProjectHasContracts(int ProjectId)
        {
            bool retValue = false;
            string sqlStatement = "select top 1 1 from ContractDetails " +
                "where ProjectId = " + ProjectId.ToString();
            retValue = GlobalCode.ToBoolean(SqlHelper.ExecuteScalar(connectionString, CommandType.Text, sqlStatement));
            return retValue;
        }

        /// <summary>
        /// Checks that a Project row with this id exists; if ids repeated, ExecuteScalar would read
        /// just the first 1.
        /// </summary>
        public static bool ProjectIsValid(int ProjectId)
        {
            bool retValue = false;
            string sqlStatement = "select 1 from Project" +
                " where ProjectId = " + ProjectId.ToString();
            retValue = GlobalCode.ToBoolean(SqlHelper.ExecuteScalar(connectionString, CommandType.Text, sqlStatement));
            return retValue;
        }

        public static void ProjectDelete(int projectId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ProjectDelete", new object[] { projectId });
        }

        /// <summary>
        /// Reports the outcome as text rather than throwing: either "success" or a fixed message,
        /// so callers compare against the literal "success". The exception itself is dropped. The
        /// master and detail dropdown methods below follow the same pattern.
        /// </summary>
        public static string ProjectUnlockAll()
        {
            string retValue = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "ProjectUnlockAll");
            }
            catch
            {
                retValue = "There was a problem unlocking all projects.";
            }
            return retValue;
        }

        /// <summary>
        /// Lists the contacts linked to a project in display-ready columns. The name and address
        /// parts are joined with +, which under SQL Server's default setting yields NULL when any
        /// part is NULL, so a contact missing a zip gets a null Address. Full_Name reads "Last,
        /// First", with two spaces after the comma. Left joins keep link rows whose contact,
        /// organization or address row is missing, with nulls in those columns.
        /// </summary>
        public static DataSet ProjectContacts(int ProjectId)
        {
            string sqlStatement = "select Contact.ContactID, ContactLName + ',  ' + ContactFName as Full_Name, ContactJobTitle as Job_Title," +
                " Organization.Organization, oa.Address + ' ' + oa.City + ' ' + oa.State + ' ' + oa.Zip as Address, ContactPhone as Phone, ContactExtension as Extension, ContactCellPhone as Cell_Phone, ContactFax as Fax, ContactEmail as Email" +
                " from Contact_Project" +
                " left join Contact ON Contact.ContactId = Contact_Project.ContactId " +
                " left join Organization ON Contact.OrgId = Organization.OrgId" +
                 " left outer join OrgAddress oa ON Contact.OrgAddressId = oa.OrgAddressId" +
                " where Contact_Project.ProjectId = " + ProjectId +
                " order by ContactLName, ContactFName ";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// The inner join on Org_ProjectRole means only organizations holding the given role on the
        /// project appear; rows with a null role never equal an integer role id. Missing SBE and
        /// DVBE values are reported as 0 through isnull.
        /// </summary>
        public static DataSet ProjectOrganizations(int ProjectId, int projectRoleId)
        {
            string sqlStatement = "SELECT Organization.OrgID, Organization.Organization , TaxID, isnull(SBE, 0) as SBE, isnull(DVBE, 0) as DVBE, CertificationNumber " +
            "FROM Organization " +
            "join Org_ProjectRole on Org_ProjectRole.OrgId = Organization.OrgId " +
            "where (ProjectId = " + ProjectId.ToString() + " and Org_ProjectRole.ProjectRoleId = " + projectRoleId +
            ") ORDER BY Organization.Organization";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// A project qualifies through either link: any Org_ProjectRole row for the organization,
        /// including one with a null role, or any MatchingFund row. Using in with subqueries lists
        /// each project once, even when it is linked both ways or several times.
        /// </summary>
        public static DataSet OrganizationProjects(int OrgId)
        {
            string sqlStatement = "SELECT ProjectId, FileNumber, Description FROM Project where ProjectId in (select ProjectId from Org_ProjectRole where OrgId = " + OrgId + ")" +
                "     or ProjectId in (select ProjectId from MatchingFund where OrgId = " + OrgId + ") ORDER BY FileNumber";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// Returns each project linked to the contact through Contact_Project once, ordered by file
        /// number.
        /// </summary>
        public static DataSet ContactProjects(int ContactId)
        {
            string sqlStatement = "SELECT ProjectId, FileNumber, Description FROM Project where ProjectId in (select ProjectId from Contact_Project where ContactId = " + ContactId + ") ORDER BY FileNumber";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// Returns the entries of the dropdown whose master row names the given project column,
        /// with the master's label repeated on each row. Detail rows join their master through D.Id
        /// = M.DropdownId, so D.Id identifies the dropdown rather than the entry, and Code tells
        /// the entries apart. The name is sent as a parameter, and a null name becomes an empty
        /// string, because a parameter whose Value is null is not sent at all.
        /// </summary>
        public static DataSet GetDynamicDropDown(string ctlName)
        {
            string sqlStatement = " SELECT M.LabelName, D.Id, D.Code,D.DisplayName"
                                    + " FROM DynamicDropdownMaster M, DynamicDropdownDetail D "
                                    + " WHERE M.DropdownId=D.Id AND M.ProjectTableColumnName=@ctlName"
                                    + " ORDER BY D.DisplayName ASC";

            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement, new SqlParameter("@ctlName", ctlName ?? string.Empty));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// Works like GetDynamicDropDown but against the multi-select tables, matching on
        /// TableName, and returns the first table directly. No matching master gives an empty table
        /// rather than null.
        /// </summary>
        public static DataTable GetDynamicMultiSelect(string tableName)
        {
            string sqlStatement = " SELECT M.LabelName, D.Id, D.Code,D.DisplayName"
                                    + " FROM DynamicMultiSelectMaster M, DynamicMultiSelectDetail D "
                                    + " WHERE M.MultiSelectId=D.Id AND M.TableName=@tableName"
                                    + " ORDER BY D.DisplayName ASC";

            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement, new SqlParameter("@tableName", tableName ?? string.Empty));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// Lists every dropdown master with a DirtyFlag column fixed at 0; unlike
        /// ProjectRegionSelect, the flag here is an int, not a bit.
        /// </summary>
        public static DataSet GetDDLMaster()
        {
            string sqlStatement = " SELECT M.DropdownId, 0 AS DirtyFlag, M.ProjectTableColumnName, M.Location, M.LabelName " +
                                    " FROM DynamicDropdownMaster M " +
                                    " ORDER BY M.LabelName ASC";

            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// Same shape as GetDDLMaster for multi-select masters, with the int DirtyFlag at 0 and
        /// TableName in place of the project column name.
        /// </summary>
        public static DataSet GetDMSMaster()
        {
            string sqlStatement = " SELECT M.MultiSelectId, 0 AS DirtyFlag, M.TableName, M.Location, M.LabelName " +
                                    " FROM DynamicMultiSelectMaster M " +
                                    " ORDER BY M.LabelName ASC";

            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ds;
        }

        /// <summary>
        /// Returns every entry of one dropdown, since ctlDDLId matches the shared D.Id, together
        /// with two usage counts per entry: the number of projects whose DynamicDD1, and separately
        /// whose DynamicDD2, equals the entry's Code, skipping empty and null values. For example,
        /// an entry used by four projects in DynamicDD1 and none in DynamicDD2 shows 4 and 0. Both
        /// counts are computed for every dropdown, whichever column it feeds.
        /// </summary>
        public static DataSet GetDDLDetail(int ctlDDLId)
        {
            string sqlStatement = " SELECT D.Id, 0 AS DirtyFlag, D.Code,D.DisplayName,"
                                    + " (SELECT count(*) FROM project P1 WHERE P1.DynamicDD1 IS NOT NULL AND P1.DynamicDD1 <> '' AND D.Code = P1.DynamicDD1) AS IsDynamicDD1, "
                                    + " (SELECT count(*) FROM project P2 WHERE P2.DynamicDD2 IS NOT NULL AND P2.DynamicDD2 <> '' AND D.Code = P2.DynamicDD2) AS IsDynamicDD2 "
                                    + " FROM DynamicDropdownDetail D "
                                    + " WHERE D.ID = " + ctlDDLId
                                    + " ORDER BY D.Code ASC";

            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Same entry listing as GetDDLDetail for one multi-select, without usage counts.
        /// </summary>
        public static DataSet GetDMSDetail(int ctlDMSId)
        {
            string sqlStatement = " SELECT D.Id, 0 AS DirtyFlag, D.Code,D.DisplayName"
                                    + " FROM DynamicMultiSelectDetail D "
                                    + " WHERE D.ID = " + ctlDMSId
                                    + " ORDER BY D.Code ASC";

            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStatement);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// The values go through SqlHelper's params overload, which discovers
        /// MasterDropdownUpdate's parameters and fills them by position; the outcome comes back as
        /// text.
        /// </summary>
        public static string MasterDDLUpdate(int DropdownId, string LabelName)
        {
            string retValue = "success";

            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "MasterDropdownUpdate", DropdownId, LabelName);
            }
            catch
            {
                retValue = "There was a problem updating the Dropdown record.";
            }
            return retValue;
        }

        public static string MasterDMSUpdate(int MultiSelectId, string LabelName)
        {
            string retValue = "success";

            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "MasterMultiSelectUpdate", MultiSelectId, LabelName);
            }
            catch
            {
                retValue = "There was a problem updating the MultiSelect record.";
            }
            return retValue;
        }

        /// <summary>
        /// Has three outcomes. The first is the procedure's scalar parsed as an int, such as 17.
        /// The second is 0 when the scalar is a database NULL, whose ToString is empty. The third
        /// is -1 when anything fails, including no row at all, where objId is null and ToString
        /// throws, or a value that does not parse.
        /// </summary>
        public static int DetailDDLInsert(int ID, string Code, string DisplayName)
        {
            int retValue = 0;
            try
            {
                object objId = SqlHelper.ExecuteScalar(connectionString, "DetailDDLInsert", ID, Code, DisplayName);
                retValue = (objId.ToString() == string.Empty) ? 0 : int.Parse(objId.ToString());
            }
            catch
            {
                retValue = -1;
            }
            return retValue;
        }

        /// <summary>
        /// Same three outcomes as DetailDDLInsert: the parsed id, 0 for a database NULL, or -1 on
        /// any failure.
        /// </summary>
        public static int DetailDMSInsert(int ID, string Code, string DisplayName)
        {
            int retValue = 0;
            try
            {
                object objId = SqlHelper.ExecuteScalar(connectionString, "DetailDMSInsert", ID, Code, DisplayName);
                retValue = (objId.ToString() == string.Empty) ? 0 : int.Parse(objId.ToString());
            }
            catch
            {
                retValue = -1;
            }
            return retValue;
        }

        /// <summary>
        /// The dropdown id, code and display name reach DetailDDLUpdate by position; any failure
        /// comes back as the fixed message instead of an exception.
        /// </summary>
        public static string DetailDDLUpdate(int DropdownId, string Code, string DisplayName)
        {
            string retValue = "success";

            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "DetailDDLUpdate", DropdownId, Code, DisplayName);
            }
            catch
            {
                retValue = "There was a problem updating the Dropdown entry.";
            }
            return retValue;
        }

        public static string DetailDMSUpdate(int MultiSelectId, string Code, string DisplayName)
        {
            string retValue = "success";

            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "DetailDMSUpdate", MultiSelectId, Code, DisplayName);
            }
            catch
            {
                retValue = "There was a problem updating the MultiSelect entry.";
            }
            return retValue;
        }

        public static string MasterDDLDelete(int DropdownId, string ControlName)
        {
            string retValue = "success";

            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "MasterDDLDelete", DropdownId, ControlName);
            }
            catch
            {
                retValue = "There was a problem deleting the Dropdown entry.";
            }
            return retValue;
        }

        public static string MasterDMSDelete(int MultiSelectId, string ControlName)
        {
            string retValue = "success";

            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "MasterDMSDelete", MultiSelectId, ControlName);
            }
            catch
            {
                retValue = "There was a problem deleting the MultiSelect entry.";
            }
            return retValue;
        }

        /// <summary>
        /// An entry is named by the dropdown id together with its Code, since all detail rows of
        /// one dropdown share that id; ControlName is sent as a third value.
        /// </summary>
        public static string DetailDDLDelete(int DropdownId, string Code, string ControlName)
        {
            string retValue = "success";

            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "DetailDDLDelete", DropdownId, Code, ControlName);
            }
            catch
            {
                retValue = "There was a problem deleting the Dropdown entry.";
            }
            return retValue;
        }

        public static string DetailDMSDelete(int MultiSelectId, string Code, string ControlName)
        {
            string retValue = "success";

            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "DetailDMSDelete", MultiSelectId, Code, ControlName);
            }
            catch
            {
                retValue = "There was a problem deleting the MultiSelect entry.";
            }
            return retValue;
        }

        /// <summary>
        /// The new DataSet is replaced by the procedure's result, whose first table is renamed
        /// Agency so it can be looked up by name.
        /// </summary>
        public static DataSet GetAllAgency()
        {
            DataSet ds = new DataSet();

            ds = SqlHelper.ExecuteDataset(connectionString, CommandType.StoredProcedure, "AgencyGetALL");
            ds.Tables[0].TableName = "Agency";
            return ds;
        }

        public static int AgencyDelete(int AgencyId)
        {
            return SqlHelper.ExecuteNonQuery(connectionString, "AgencyDelete", new object[] { AgencyId });
        }
        /// <summary>
        /// agencyId goes last in the array to fit AgencyUpdate's parameter order, and the scalar
        /// must be a boxed int or the cast throws.
        /// </summary>
        public static int AgencySave(int agencyId, string agencyname, string address, string city, string state, string zip, string phone, string fax, string webaddress, bool isactive)
        {
            return (int)SqlHelper.ExecuteScalar(connectionString, "AgencyUpdate", new object[] { agencyname, address, city, state, zip, phone, fax, webaddress, isactive, agencyId });
        }

        /// <summary>
        /// Renames the procedure's first table to AlertEmails, as GetAllAgency does for Agency.
        /// </summary>
        public static DataSet GetAllAlertEmails()
        {
            DataSet ds = new DataSet();

            ds = SqlHelper.ExecuteDataset(connectionString, CommandType.StoredProcedure, "AlertEmailGetALL");
            ds.Tables[0].TableName = "AlertEmails";
            return ds;
        }

        public static int AlertEmailDelete(int AlertEmailId)
        {
            return SqlHelper.ExecuteNonQuery(connectionString, "AlertEmailDelete", new object[] { AlertEmailId });
        }
        /// <summary>
        /// alertId goes last in the array for AlertEmailUpdate's parameter order, and the scalar
        /// must be a boxed int or the cast throws.
        /// </summary>
        public static int AlertEmailSave(int alertId, string alerttype, string profilename, string recipients, string emailsubject, string emailtext, bool isactive)
        {
            return (int)SqlHelper.ExecuteScalar(connectionString, "AlertEmailUpdate", new object[] { alerttype, profilename, recipients, emailsubject, emailtext, isactive, alertId });
        }

        public static DataSet OrgRolesSelect()
        {
            return SqlHelper.ExecuteDataset(connectionString, "OrgRolesSelect");
        }

        public static void OrgRolesInsert(string ProjectRole)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "OrgRolesInsert", new object[] { ProjectRole });
        }

        /// <summary>
        /// The role text, the active flag and the id are sent in that order.
        /// </summary>
        public static void OrgRolesUpdate(string ProjectRole, bool IsActive, int ProjectRoleId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "OrgRolesUpdate", new object[] { ProjectRole, IsActive, ProjectRoleId });
        }

        /// <summary>
        /// Re-read on every access, so a change to GlobalSettings.ConnectionString applies to the
        /// next call.
        /// </summary>
        private static string connectionString => GlobalSettings.ConnectionString;
    }
}
