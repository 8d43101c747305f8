using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using RALTEZA;
namespace RALTEZA.Data
{
    /// <summary>
    /// All data functions related to Project Objective edit and display.
    /// </summary>
    public class ProjectObjectiveData
    {
        #region ProjectObjectiveData
        private static string connectionString
        {
            get
            {
                return RALTEZA.GlobalSettings.ConnectionString;
            }
        }
        /// <summary>
        /// Read on every insert and update, so each write carries the user logged in now.
        /// </summary>
        private static String userid
        {
            get
            {
                return GlobalSettings.userid;
            }
        }
        /// <summary>
        /// Returns the objectives for a project
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public static DataSet GetProjectObjectives(Int32 projectId)
        {
            // DirtyFlag is always 0 here and marks unchanged rows for the grid that edits them;
            // rows come back in the objectives' SortOrder.
            string sqlStr = "SELECT ppo.RecordID, po.Objective,  ppo.NumberOfUnits, po.UnitOfMeasurement, 0 AS DirtyFlag, ppo.ObjectiveID FROM Project_ProjectObjective ppo INNER JOIN vwProjectObjectiveSelectionList po ON ppo.ObjectiveID = po.ObjectiveID WHERE ProjectID = " + projectId.ToString() + " ORDER BY po.SortOrder";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStr);
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method; every query
                // method below does the same.
                throw e;
            }
            return ds;
        }
        /// <summary>
        /// Returns the list of project objectives for a project.
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public static DataSet GetListProjectObjective(Int32 projectId)
        {
            string sqlStr = "SELECT * FROM vwProject_ProjectObjective WHERE ProjectID=" + projectId.ToString();
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStr);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }
        public static DataSet GetProjectObjectiveDetail(Int32 RecordID)
        {
            string sqlStr = "SELECT * FROM Project_ProjectObjective WHERE RecordID = " + RecordID.ToString();
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStr);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }
        public static DataSet GetObjectiveSelectionList(bool IsActive)
        {
            string sqlStr = "SELECT ObjectiveID, Objective, UnitOfMeasurement, SortOrder FROM vwProjectObjectiveSelectionList " +
                (IsActive ? " where IsActive = 1 " : "") + " order by SortOrder";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStr);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }
        public static DataSet GetObjectiveSearchSelectionList()
        {
            string sqlStr =
                "SELECT ObjectiveID, CAST(ObjectiveNumber + ': ' + ObjectiveShortName + '  (' + UnitOfMeasurement + ') ' AS varchar(80)) AS Objective FROM ProjectObjective ORDER BY SortOrder";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStr);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }

        /// <summary>
        /// Description: The GetObjectives function returns a full list of objectives in the database.
        /// Input Variables: none
        /// Output Variables: A dataset containing a list objectives in sort order.
        /// </summary>
        public static DataSet GetObjectives()
        {
            string sqlStr = "SELECT ObjectiveID, ObjectiveLongName, ObjectiveShortName, ObjectiveNumber, UnitOfMeasurement, Target, SortOrder, PlanYear, IsActive, 0 AS DirtyFlag FROM ProjectObjective ORDER BY SortOrder";
            DataSet ds = null;
            try
            {
                ds = SqlHelper.ExecuteDataset(connectionString, CommandType.Text, sqlStr);
            }
            catch (Exception e)
            {
                throw e;
            }
            return ds;
        }
        /// <summary>
        /// Description: The ObjectiveUpdate subroutine updates a objective in the
        ///      strategic plan.
        /// Input Variables: The ObjectiveID and all fields in the strategic plan
        ///      table of the database.
        /// Output Variables: A status message.
        /// </summary>
        public static string ObjectiveUpdate(
            int ObjectiveID,
            string ObjectiveLongName,
            string ObjectiveShortName,
            string ObjectiveNumber,
            string UnitOfMeasurement,
            int Target,
            int SortOrder,
            int IsActive,
            string PlanYear)
        {
            // Returns "success" or a fixed error text; the exception itself is dropped, so callers
            // should compare with "success".
            string retStr = "success";
            try
            {
                // Arguments are matched to the procedure parameters by position, so this order
                // must follow the parameter order of ProjectObjectiveUpdate, with userid before
                // PlanYear.
                SqlHelper.ExecuteNonQuery(connectionString, "ProjectObjectiveUpdate", ObjectiveID, ObjectiveLongName, ObjectiveShortName, ObjectiveNumber, UnitOfMeasurement, Target, SortOrder, IsActive, userid, PlanYear);
            }
            catch
            {
                retStr = "There was a problem updating the Objective record.";
            }

            return retStr;
        }
        /// <summary>
        /// Description: The ObjectiveInsert function inserts a new objective into the
        ///      strategic plan.  It returns the new record ID to user controls.
        /// Input Variables: All fields in the project objective table.
        /// Output Variables: The record ID of the new objective records.
        /// </summary>
        public static int ObjectiveInsert(
            string ObjectiveLongName,
            string ObjectiveShortName,
            string ObjectiveNumber,
            string UnitOfMeasurement,
            int Target,
            int SortOrder,
            int IsActive,
            string PlanYear)
        {
            Int32 newRecordID = 0;
            try
            {
                // Parameter order must match ProjectObjectiveInsert exactly, with userid in the
                // second-to-last place as in the update call.
                object retVal = SqlHelper.ExecuteScalar(connectionString, "ProjectObjectiveInsert", ObjectiveLongName, ObjectiveShortName, ObjectiveNumber, UnitOfMeasurement, Target, SortOrder, IsActive, userid, PlanYear);
                // The procedure is expected to return the new ObjectiveID as its first column; a
                // null or non-integer result throws, unlike ProjectObjectiveInsert, which returns
                // -1.
                newRecordID = Int32.Parse(retVal.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
            return newRecordID;
        }
        /// <summary>
        /// Delete an objective
        /// </summary>
        /// <param name="ObjectiveID"></param>
        /// <returns></returns>
        public static string ObjectiveDelete(int ObjectiveID)
        {
            string retStr = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "ProjectObjectiveDelete", ObjectiveID);
            }
            catch
            {
                retStr = "There was a problem deleting the Objective record.";
            }

            return retStr;
        }
        /// <summary>
        /// Description: The GetObjectiveDescription function returns objective number and name.
        /// Input Variables: ObjectiveID
        /// Output Variables: ObjectiveNumber + ': ' + ObjectiveShortName
        /// </summary>
        public static string GetObjectiveDescription(int ObjectiveID)
        {
            string sqlStr = "SELECT ObjectiveNumber + ': ' + ObjectiveShortName FROM ProjectObjective WHERE ObjectiveID=" + ObjectiveID.ToString();
            string result = string.Empty;
            try
            {
                object retVal = SqlHelper.ExecuteScalar(connectionString, CommandType.Text, sqlStr);
                // An unknown ObjectiveID gives a null scalar, so ToString() throws instead of
                // returning an empty string.
                result = retVal.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Description: The ProjectObjectiveUpdate subroutine updates an objective
        /// assigned to a project.
        /// Input Variables: The RecordID, ProjectId, ObjectiveID and NumberOfUnits.
        /// Output Variables: A status message.
        /// </summary>
        public static string ProjectObjectiveUpdate(int RecordID, int ProjectId, int ObjectiveID, decimal NumberOfUnits)
        {
            string retStr = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "Project_ProjectObjectiveUpdate", RecordID, ProjectId, ObjectiveID, NumberOfUnits, userid);
            }
            catch
            {
                retStr = "There was a problem updating the Strategic Objective record.";
            }

            return retStr;
        }
        /// <summary>
        /// Description: The ProjectObjectiveInsert function assigns an objective to a
        ///      project.  It returns the new record ID, or -1 on failure.
        /// Input Variables: ProjectId, ObjectiveID and NumberOfUnits.
        /// Output Variables: The record ID of the new project objective record.
        /// </summary>
        public static int ProjectObjectiveInsert(int ProjectId, int ObjectiveID, decimal NumberOfUnits)
        {
            Int32 newRecordID = 0;
            try
            {
                // Any failure, including a null or unparsable scalar, turns into -1, so callers
                // must check for -1 and not for 0.
                object retVal = SqlHelper.ExecuteScalar(connectionString, "Project_ProjectObjectiveInsert", ProjectId, ObjectiveID, NumberOfUnits, userid);
                newRecordID = Int32.Parse(retVal.ToString());
            }
            catch
            {
                newRecordID = -1;
            }
            return newRecordID;
        }
        /// <summary>
        /// Delete a project objective
        /// </summary>
        /// <param name="RecordID"></param>
        /// <returns></returns>
        public static string ProjectObjectiveDelete(int RecordID)
        {
            string retStr = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(connectionString, "Project_ProjectObjectiveDelete", RecordID);
            }
            catch
            {
                retStr = "There was a problem deleting the Strategic Objective record.";
            }

            return retStr;
        }

        /// <summary>
        /// ProjectObjectiveValidate
        /// </summary>
        public static String ProjectObjectiveValidate(
            string mode,
            string strRecordID,
            int ProjectID,
            string strObjectiveID,
            string strNumberOfUnits)
        {
            Int32 duplicateCount = 0;
            Boolean ok = true;
            string msg = "valid";

            // A blank units entry counts as zero, so an objective can be saved without a quantity;
            // only non-blank text that does not convert fails.
            if (strNumberOfUnits.Trim() == "")
            {
                strNumberOfUnits = "0";
            }
            if (!IsDecimal(strNumberOfUnits))
            {
                ok = false;
                msg = "Number of Units must be a numeric entry.";
            }
            // This check runs after the units check and overwrites its message, so when both
            // fields are bad the user sees only "You must select an objective."
            if (!IsDecimal(strObjectiveID))
            {
                ok = false;
                msg = "You must select an objective.";
            }


            if (ok)
            {
                // check for exising record

                int RecordID = 0;
                // Outside EDIT mode RecordID stays 0, so the duplicate check compares against
                // every existing link for the project; in EDIT mode the row being edited is passed
                // so the check can tell it apart from other rows.
                if (mode == "EDIT")
                {
                    RecordID = Convert.ToInt32(strRecordID);
                }
                try
                {
                    // strObjectiveID passed IsDecimal, which accepts any double, so a value such
                    // as "2.5" reaches Convert.ToInt32 and is rounded to 2 before the check.
                    object temp = SqlHelper.ExecuteScalar(connectionString, "Project_ProjectObjectiveDupCheck",
                        RecordID, ProjectID, Convert.ToInt32(strObjectiveID));
                    // Any nonzero result from the procedure is read as a duplicate; a null result
                    // makes temp.ToString() throw and lands in the catch below.
                    duplicateCount = Int32.Parse(temp.ToString());
                    if (duplicateCount != 0)
                    {
                        msg = "The selected objective already exists for the project.";
                    }
                }
                catch
                {
                    msg = "An error occurred when checking for duplicate records.";
                }
            }
            // Callers must compare the result with "valid": the duplicate and error messages do
            // not clear ok, so the message text is the only signal.
            return msg;
        }

        public static bool IsDecimal(string theValue)
        {
            try
            {
                Convert.ToDouble(theValue);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
