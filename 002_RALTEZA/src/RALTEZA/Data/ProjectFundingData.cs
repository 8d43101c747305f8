// placeholder: funding
using System;
using System.Data;
using System.Data.SqlClient;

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
