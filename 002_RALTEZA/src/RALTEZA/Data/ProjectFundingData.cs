// placeholder: funding
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace RALTEZA.Data
{
    public class ProjectFundingData
    {
        /// <summary>
        /// A money total of the project: "N" the Conservancy's contribution (its authorizations),
        /// "M" its matching funds, "P" the total project cost (both).
        /// </summary>
        public static decimal GetFundTotal(int projectId, string fundType)
        {
            string sql = "SELECT ISNULL(SUM(Amount), 0) FROM [Authorization] WHERE ProjectId = @ProjectId";
            if (fundType == "M")
            {
                sql = "SELECT ISNULL(SUM(Amount), 0) FROM MatchingFund WHERE ProjectId = @ProjectId";
            }
            else if (fundType == "P")
            {
                sql = "SELECT ISNULL((SELECT SUM(Amount) FROM [Authorization] WHERE ProjectId = @ProjectId), 0) + ISNULL((SELECT SUM(Amount) FROM MatchingFund WHERE ProjectId = @ProjectId), 0)";
            }
            return Convert.ToDecimal(SqlHelper.ExecuteScalar(GlobalSettings.ConnectionString, CommandType.Text, sql, new SqlParameter("@ProjectId", projectId)));
        }

        public static DataSet GetFundSelectionList(bool activeOnly)
        {
            return null;
        }

        public static DataTable GetFundingSourceAuthorizations(int projectId, int fundId)
        {
            return new DataTable();
        }

        public static string ReservEncumbInsert(SqlTransaction trans, int fundId, int authorizationId, DateTime reserveDate, decimal amount, decimal grantAmount, string reimbTypeId, string grantSource)
        {
            return string.Empty;
        }

        public static string ReservEncumbUpdate(SqlTransaction trans, int reservEncumbId, int fundId, int authorizationId, DateTime reserveDate, decimal amount, decimal grantAmount, string reimbTypeId, string grantSource)
        {
            return string.Empty;
        }
    }
}
