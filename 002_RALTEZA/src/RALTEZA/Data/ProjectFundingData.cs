// placeholder: funding
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace RALTEZA.Data
{
    public class ProjectFundingData
    {
        public static decimal GetFundTotal(int projectId, string fundType)
        {
            return decimal.Zero;
        }

        public static DataSet GetFundSelectionList(bool activeOnly)
        {
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "FundSelectionList", activeOnly);
        }

        /// <summary>
        /// The table is taken out of its DataSet and left unnamed, so the caller can add several to one DataSet.
        /// </summary>
        public static DataTable GetFundingSourceAuthorizations(int projectId, int fundId)
        {
            DataSet ds = SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "FundingSourceAuthorizations", projectId, fundId);
            DataTable dt = ds.Tables[0];
            ds.Tables.Remove(dt);
            dt.TableName = string.Empty;
            return dt;
        }

        public static string ReservEncumbInsert(SqlTransaction trans, int fundId, int authorizationId, DateTime reserveDate, decimal amount, decimal grantAmount, string reimbTypeId, string grantSource)
        {
            string retValue = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(trans, "ReservEncumbInsert", fundId, authorizationId, reserveDate, amount, grantAmount, reimbTypeId, grantSource);
            }
            catch (SqlException ex)
            {
                retValue = ex.Message;
            }
            return retValue;
        }

        public static string ReservEncumbUpdate(SqlTransaction trans, int reservEncumbId, int fundId, int authorizationId, DateTime reserveDate, decimal amount, decimal grantAmount, string reimbTypeId, string grantSource)
        {
            string retValue = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(trans, "ReservEncumbUpdate", reservEncumbId, fundId, authorizationId, reserveDate, amount, grantAmount, reimbTypeId, grantSource);
            }
            catch (SqlException ex)
            {
                retValue = ex.Message;
            }
            return retValue;
        }
    }
}
