// placeholder: contracts
using System;
using System.Data;
using System.Data.SqlClient;

namespace RALTEZA.Data
{
    public class ContractData
    {
        public static DataSet GetContractList()
        {
            return null;
        }

        public static DataSet GetAmendmentLog()
        {
            return null;
        }

        public static DataSet GetProject(string fileNumber)
        {
            return null;
        }

        public static string AmendmentLogUpdate(int contractId, object amendmentId, object legalDate, object proofreaderDate, object granteeDate, object returnedDate, object executedDate, object dgsDateTo, object dgsDateFrom, object controllerDate, object finalDate, object registeredDate, string removeRow, string flag, string notes, object projectManagerId)
        {
            return string.Empty;
        }

        public static string AmendmentDelete(int amendmentId)
        {
            return string.Empty;
        }

        public static DataSet GetAllContractLog(int projectId)
        {
            return null;
        }

        public static DataSet GetProjectNumber(int projectId)
        {
            return null;
        }

        public static DataSet GetContractStatus()
        {
            return null;
        }

        public static int CompleteContractUpdate(object contractId, object statusCode, object projectManagerId, object isFlagged, object flagNote)
        {
            return -1;
        }

        public static void ProjectProjectManagerInsert(int contractId)
        {
        }

        public static DataSet GetCompleteContractLog()
        {
            return null;
        }

        public static DataSet GetContractFunds(int contractId)
        {
            return null;
        }

        public static string ContractFundUpdate(SqlTransaction trans, int contractFundId, string fundId, decimal contractedAmount, decimal balanceToDate, object liquidationDate, decimal disencumberAmount, bool flag)
        {
            return string.Empty;
        }

        public static string ContractFundInsert(SqlTransaction trans, string fundId, decimal contractedAmount, decimal balanceToDate, DateTime liquidationDate, decimal disencumberAmount, int contractId, bool flag)
        {
            return string.Empty;
        }

        public static string InvoiceDetailInsert(SqlTransaction trans, int contractId, string invoiceDate, decimal amount, string invoiceNumber, object a6, string receivedDate, int a8, int a9, decimal a10, int a11, decimal balance, object a13, object a14, object a15, object a16, object a17, object a18, string comments, object a20, string a21, int fundId, string reason, decimal disencumberAmount)
        {
            return string.Empty;
        }
    }
}
