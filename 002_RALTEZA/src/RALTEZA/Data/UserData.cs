/*
 * Static data-access methods for users, their roles and their recent projects, each a single call
 * through SqlHelper with a fresh read of the connection string. Most pass their arguments to
 * stored procedures; user deletion, role assignment and the role listing build SQL text here
 * instead. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using System.Data;

namespace RALTEZA.Data
{
    public class UserData
    {
        /// <summary>
        /// Read on every call, so a change to GlobalSettings.ConnectionString takes effect on the
        /// next query.
        /// </summary>
        static string connectionString
        {
            get
            {
                return GlobalSettings.ConnectionString;
            }
        }

        public static int InsertUser(string username, string password, int roleId)
        {
            // The cast expects an int in the first column of the first row; a null or DBNull
            // result makes it throw.
            return (int)SqlHelper.ExecuteScalar(connectionString, "UserCreate", username, password, roleId);
        }
        public static int UserSave(int UserId, string UserName, string Password, bool IsActive)
        {
            // SqlHelper binds these values to the procedure's parameters by position, so their
            // order must match the procedure's.
            return (int)SqlHelper.ExecuteScalar(connectionString, "UserSave", UserId, UserName, Password, IsActive);
        }
        public static void UserDelete(int UserId)
        {
            string sql = "delete [user] where userid = " + UserId;
            SqlHelper.ExecuteNonQuery(connectionString, CommandType.Text, sql);
        }
        public static int UserRoleSave(int UserId, string roles)
        {
            // The delete always heads the batch, so the user's roles are replaced, not merged; an
            // empty string leaves only the delete and clears every role.
            string sql = "delete User_UserRole where UserId = " + UserId + ";\n";
            if (roles.Length > 0)
            {
                List<string> roleIds = new List<string>();
                // Entries that do not parse are dropped: " 2, x,5" keeps 2 and 5, and the select
                // inserts only ids that exist in UserRole.
                foreach (string role in roles.Split(','))
                {
                    int roleId;
                    if (int.TryParse(role.Trim(), out roleId))
                    {
                        roleIds.Add(roleId.ToString());
                    }
                }
                if (roleIds.Count > 0)
                {
                    sql += "insert User_UserRole (UserId, UserRoleId) \n    select " + UserId + ", UserRoleId from UserRole \n    where UserRoleId in (" + string.Join(",", roleIds.ToArray()) + ");";
                }
            }
            // Returns the affected-row count that ExecuteNonQuery reports for the whole batch.
            return SqlHelper.ExecuteNonQuery(connectionString, CommandType.Text, sql);
        }

        public static int UpdateUser(string username, string password, int roleId, int userId)
        {
            return (int)SqlHelper.ExecuteScalar(connectionString, "UserUpdate", username, password, roleId, userId);
        }

        public static void DeleteUser(int userId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "UserDelete", userId);
        }

        public static DataSet GetAllUsers()
        {
            DataSet ds = new DataSet();
            ds = SqlHelper.ExecuteDataset(connectionString, CommandType.StoredProcedure, "UserGetAll");
            // Naming the first table lets callers look it up as "User"; the procedure must return
            // at least one table.
            ds.Tables[0].TableName = "User";
            return ds;
        }

        public static DataSet GetUserRoles(int uid)
        {
            string sql = "";
            // For a stored user the left join lists every role with inRole 1 where the user holds
            // it; for zero or a negative id every role comes back with inRole 0.
            if (uid > 0)
            {
                sql = "select UserRole.UserRoleId " +
                    ", UserRole.UserRoleName " +
                    ", convert(bit, (case when (User_UserRole.UserRoleId) is null then 0 else 1 end)) as inRole " +
                    "from UserRole " +
                    "left outer join User_UserRole on User_UserRole.UserRoleId = UserRole.UserRoleId     and User_UserRole.UserId = "
                    + uid + " order by UserRole.UserRoleName";
            }
            else
            {
                sql = "select UserRoleId, UserRoleName, convert(bit, 0) as inRole from UserRole order by UserRoleName";
            }
            return SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sql);
        }

        public static DataSet GetUserByUsername(string username)
        {
            return SqlHelper.ExecuteDataset(connectionString, "UserGetByUsername", username);
        }

        public static DataSet GetUser(string username, string password)
        {
            return SqlHelper.ExecuteDataset(connectionString, "UserGet", username, password);
        }

        public static DataSet GetRecentProjects(string username)
        {
            return SqlHelper.ExecuteDataset(connectionString, "RecentProjectGet", username);
        }

        public static void InsertRecentProjects(string username, int projectId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "RecentProjectInsert", username, projectId);
        }
    }
}
