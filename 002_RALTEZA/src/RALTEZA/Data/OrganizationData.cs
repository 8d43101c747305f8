using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;

namespace RALTEZA.Data
{
    /// <summary>
    /// Organizations and their addresses, for the Master Organization List, the Contacts tab and
    /// the organization dialogs.
    /// </summary>
    public class OrganizationData
    {
        private static string connectionString
        {
            get { return GlobalSettings.ConnectionString; }
        }

        /// <summary>
        /// True when the organization holds a contract on the project.
        /// </summary>
        public static bool OrgHasProjectContract(int orgId, int projectId)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(connectionString, "OrgHasProjectContract", orgId, projectId)) > 0;
        }

        /// <summary>
        /// True when the organization gives matching funds to the project.
        /// </summary>
        public static bool OrgHasProjectMatching(int orgId, int projectId)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(connectionString, "OrgHasProjectMatching", orgId, projectId)) > 0;
        }

        public static DataSet GetOrganizations()
        {
            return SqlHelper.ExecuteDataset(connectionString, "OrganizationList");
        }

        public static DataSet GetOrgTypes()
        {
            return SqlHelper.ExecuteDataset(connectionString, "OrgTypeList");
        }

        /// <summary>
        /// Returns the new organization's id. orgTypeId may be null.
        /// </summary>
        public static int OrganizationInsert(string organization, object orgTypeId, string taxId, bool sbe, bool dvbe, string certificationNumber)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(connectionString, "OrganizationInsert", organization, orgTypeId, taxId, sbe, dvbe, certificationNumber));
        }

        public static void OrganizationUpdate(int orgId, string organization, object orgTypeId, string taxId, bool sbe, bool dvbe, string certificationNumber)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "OrganizationUpdate", orgId, organization, orgTypeId, taxId, sbe, dvbe, certificationNumber);
        }

        /// <summary>
        /// Every address of the organization (OrgAddressID, AddressText and the address fields).
        /// </summary>
        public static DataSet GetOrgAddresses(int orgId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "OrgAddressList", orgId);
        }

        public static DataSet GetOrgAddress(int orgAddressId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "OrgAddressGet", orgAddressId);
        }

        /// <summary>
        /// Returns the new address's id.
        /// </summary>
        public static int OrgAddressInsert(int orgId, string departmentOffice, string address, string city, string state, string zip, string phone, string fax, string notes)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(connectionString, "OrgAddressInsert", orgId, departmentOffice, address, city, state, zip, phone, fax, notes));
        }

        public static void OrgAddressUpdate(int orgAddressId, string departmentOffice, string address, string city, string state, string zip, string phone, string fax, string notes)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "OrgAddressUpdate", orgAddressId, departmentOffice, address, city, state, zip, phone, fax, notes);
        }

        /// <summary>
        /// Puts the organization on the project (with no role when it has none yet) and, when
        /// orgAddressId is not null, that address too. Links already there are kept.
        /// </summary>
        public static void OrgProjectLink(int orgId, int projectId, object orgAddressId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "OrgProjectLink", orgId, projectId, orgAddressId);
        }
    }
}
