// placeholder: contracts
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace RALTEZA.Data
{
    public class ContractData
    {
        public static DataSet GetContractList()
        {
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "ContractList");
        }

        public static DataSet GetAmendmentLog()
        {
            return null;
        }

        /// <summary>
        /// The project with that file number: column 0 is its ProjectId, no row when there is none.
        /// </summary>
        public static DataSet GetProject(string fileNumber)
        {
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "ProjectByFileNumber", fileNumber);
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
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "ContractLogByProject", projectId);
        }

        /// <summary>
        /// The project's ProjectName (the one column its caller reads).
        /// </summary>
        public static DataSet GetProjectNumber(int projectId)
        {
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "ProjectGetName", projectId);
        }

        public static DataSet GetContractStatus()
        {
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "ContractStatusList");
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
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "ContractFundsByContract", contractId);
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
