/*
 * Wraps the contract, amendment, fund and invoice stored procedures in static calls through
 * SqlHelper, each reading GlobalSettings.ConnectionString at call time. Failures surface in three
 * ways. The reads and ProjectProjectManagerInsert let exceptions propagate. AmendmentLogUpdate and
 * AmendmentDelete catch any exception and return a message in place of success, and
 * CompleteContractUpdate returns -1. The fund and invoice writes run on the caller's
 * SqlTransaction, catch only SqlException and return its message, so committing or rolling back
 * stays with the caller.
 */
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
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "AmendmentLog");
        }

        /// <summary>
        /// The project with that file number: column 0 is its ProjectId, no row when there is none.
        /// </summary>
        public static DataSet GetProject(string fileNumber)
        {
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "ProjectByFileNumber", fileNumber);
        }

        /// <summary>
        /// Dates and ids are objects so they can carry DBNull.Value for empty fields; SqlHelper
        /// assigns the values to the procedure's parameters by position, so this argument order
        /// must match the procedure's.
        /// </summary>
        public static string AmendmentLogUpdate(int contractId, object amendmentId, object legalDate, object proofreaderDate, object granteeDate, object returnedDate, object executedDate, object dgsDateTo, object dgsDateFrom, object controllerDate, object finalDate, object registeredDate, string removeRow, string flag, string notes, object projectManagerId)
        {
            string retValue = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(GlobalSettings.ConnectionString, "AmendmentLogUpdate", contractId, amendmentId, legalDate, proofreaderDate, granteeDate, returnedDate, executedDate, dgsDateTo, dgsDateFrom, controllerDate, finalDate, registeredDate, removeRow, flag, notes, projectManagerId);
            }
            catch
            {
                // Any exception, not only SqlException, ends here and its details are dropped;
                // callers compare the result with success.
                retValue = "There was a problem updating the log row.";
            }
            return retValue;
        }

        public static string AmendmentDelete(int amendmentId)
        {
            string retValue = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(GlobalSettings.ConnectionString, "AmendmentDelete", amendmentId);
            }
            catch
            {
                retValue = "There was a problem deleting the amendment.";
            }
            return retValue;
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
            try
            {
                // Returns the rows-affected count that ExecuteNonQuery reports; any exception
                // becomes -1.
                return SqlHelper.ExecuteNonQuery(GlobalSettings.ConnectionString, "CompleteContractUpdate", contractId, statusCode, projectManagerId, isFlagged, flagNote);
            }
            catch
            {
                return -1;
            }
        }

        public static void ProjectProjectManagerInsert(int contractId)
        {
            // No catch here, so a database error reaches the caller.
            SqlHelper.ExecuteNonQuery(GlobalSettings.ConnectionString, "ProjectProjectManagerInsert", contractId);
        }

        public static DataSet GetCompleteContractLog()
        {
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "CompleteContractLog");
        }

        public static DataSet GetContractFunds(int contractId)
        {
            // FundSourceSelection binds Tables[0] of this result and reads FundingItem,
            // ContractedAmount, BalanceToDate and FundId from it.
            return SqlHelper.ExecuteDataset(GlobalSettings.ConnectionString, "ContractFundsByContract", contractId);
        }

        /// <summary>
        /// liquidationDate is an object so it can carry DBNull.Value, while fundId travels as a
        /// string.
        /// </summary>
        public static string ContractFundUpdate(SqlTransaction trans, int contractFundId, string fundId, decimal contractedAmount, decimal balanceToDate, object liquidationDate, decimal disencumberAmount, bool isSubstitute)
        {
            string retValue = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(trans, "ContractFundUpdate", contractFundId, fundId, contractedAmount, balanceToDate, liquidationDate, disencumberAmount, isSubstitute);
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught and nothing here commits or rolls back; the message
                // replaces success so the caller can decide whether to roll back.
                retValue = ex.Message;
            }
            return retValue;
        }

        /// <summary>
        /// liquidationDate is a DateTime here, so every insert sends a date, unlike
        /// ContractFundUpdate.
        /// </summary>
        public static string ContractFundInsert(SqlTransaction trans, string fundId, decimal contractedAmount, decimal balanceToDate, DateTime liquidationDate, decimal disencumberAmount, int contractId, bool isSubstitute)
        {
            string retValue = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(trans, "ContractFundInsert", fundId, contractedAmount, balanceToDate, liquidationDate, disencumberAmount, contractId, isSubstitute);
            }
            catch (SqlException ex)
            {
                retValue = ex.Message;
            }
            return retValue;
        }

        /// <summary>
        /// Flags such as isAdvance, isFinal and isRetentionReleased are ints, the invoice and
        /// received dates are strings, and the optional dates and numbers are objects so they can
        /// carry DBNull.Value; the order again follows the procedure's parameters.
        /// </summary>
        public static string InvoiceDetailInsert(SqlTransaction trans, int contractId, string invoiceDate, decimal amount, string invoiceNumber, object approvedDate, string receivedDate, int isAdvance, int isFinal, decimal retentionPercent, int isRetentionReleased, decimal balance, object sentToAccountingDate, object accountingApprovedDate, object paidDate, object warrantNumber, object periodFrom, object periodTo, string comments, object returnedDate, string invoiceStatus, int fundId, string reason, decimal disencumberAmount)
        {
            string retValue = "success";
            try
            {
                SqlHelper.ExecuteNonQuery(trans, "InvoiceDetailInsert", contractId, invoiceDate, amount, invoiceNumber, approvedDate, receivedDate, isAdvance, isFinal, retentionPercent, isRetentionReleased, balance, sentToAccountingDate, accountingApprovedDate, paidDate, warrantNumber, periodFrom, periodTo, comments, returnedDate, invoiceStatus, fundId, reason, disencumberAmount);
            }
            catch (SqlException ex)
            {
                // Same outcome as the fund writes: the SqlException message on failure, success
                // otherwise, with no commit or rollback here.
                retValue = ex.Message;
            }
            return retValue;
        }
    }
}
