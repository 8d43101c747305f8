/*
 * Wraps the stored procedures for project funding: authorizations, matching funds and funding
 * totals. Each method is static and passes a procedure name and its argument values to SqlHelper,
 * which looks up the procedure's parameters and assigns the values by position. So the argument
 * order must follow the order the procedure declares its parameters. Reads return DataSets and
 * writes return nothing.
 */
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System;

namespace RALTEZA.Data
{
    public class FundingData
    {
        /// <summary>
        /// This is read again on every call rather than cached, so each query uses whatever
        /// GlobalSettings holds at that moment.
        /// </summary>
        private static string connectionString
        {
            get { return GlobalSettings.ConnectionString; }
        }

        #region Authorization
        public static DataSet GetAuthorizationsByProject(int projectId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "AuthorizationsByProject", projectId);
        }
        
        /// <summary>
        /// Amount comes before notes here, the reverse of AuthorizationUpdate. Each call must
        /// follow its own procedure's parameter order, because values are bound by position.
        /// </summary>
        public static void AuthorizationInsert(int projectId, int authTypeId, System.Int16 authYear, string authMonth, string dollarAmount, string notes)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "AuthorizationInsert", projectId, authTypeId, authYear, authMonth, dollarAmount, notes);
        }
        
        public static void AuthorizationUpdate(int authorizationId, int authorizationTypeId, System.Int16 authYear, string authMonth, string notes, string amount)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "AuthorizationUpdate", authorizationId, authorizationTypeId
                , authYear, authMonth, notes, amount);
        }
        
        public static DataSet AuthorizationById(int authorizationId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "AuthorizationById", authorizationId);
        }
        
        public static void AuthorizationDelete(int authorizationId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "AuthorizationDelete", authorizationId);
        }
        #endregion
        
        #region Matching Fund
        public static DataSet GetMatchingFundByProject(int projectId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "MatchingFundByProject", projectId);
        }
        
        /// <summary>
        /// The amount is passed as a string and left to the procedure to convert.
        /// </summary>
        public static void MatchingFundInsert(int projectId, int orgId, string amount) 
        {
            SqlHelper.ExecuteNonQuery(connectionString, "MatchingFundInsert", projectId, orgId, amount);
        }
        
        public static DataSet MatchingFundById(int matchingFundId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "MatchingFundById", matchingFundId);
        }
        
        public static void MatchingFundUpdate(int matchingFundId, int orgId, string money) 
        {
            SqlHelper.ExecuteNonQuery(connectionString, "MatchingFundEdit", matchingFundId, orgId
                , money);
        }
        
        public static void MatchingFundDelete(int matchingFundId) 
        {
            SqlHelper.ExecuteNonQuery(connectionString, "MatchingFundDelete"
                , matchingFundId);
        }
        #endregion
        
        #region Funding Totals
        /// <summary>
        /// This takes only the project id, and the totals come from the procedure, not from code
        /// here.
        /// </summary>
        static public DataSet FundingTotals(int projectId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "FundingTotals", projectId);
        }
        #endregion
    }
}
