using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;

namespace RALTEZA.Data
{
    /// <summary>
    /// Contacts, and the organizations' links to a project, for the Contacts tab, the Master
    /// Organization List and the contact dialogs.
    /// </summary>
    public class ContactData
    {
        private static string connectionString
        {
            get { return GlobalSettings.ConnectionString; }
        }

        public static DataSet GetOrganizationByProject(int projectId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "OrganizationByProject", projectId);
        }

        /// <summary>
        /// The organization's contacts on the current project (GlobalSettings.projectId), the
        /// project every load of the Contacts tab reads.
        /// </summary>
        public static DataSet GetContactByOrganization(int orgId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "ContactByOrganization", orgId, GlobalSettings.projectId);
        }

        /// <summary>
        /// The organization's addresses on the current project (GlobalSettings.projectId).
        /// </summary>
        public static DataSet GetAddressByOrganization(int orgId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "AddressByOrganization", orgId, GlobalSettings.projectId);
        }

        public static DataSet GetOrganizationData(int orgId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "OrganizationGet", orgId);
        }

        /// <summary>
        /// Takes the organization, its addresses and its contacts off the project. The master
        /// records stay.
        /// </summary>
        public static void OrgContactRemove(int projectId, int orgId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "OrgContactRemove", projectId, orgId);
        }

        public static void ContactRemove(int projectId, int contactId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ContactRemove", projectId, contactId);
        }

        /// <summary>
        /// Deletes the organization and its addresses; its contacts are kept without an
        /// organization. The callers check project links first.
        /// </summary>
        public static void OrganizationDelete(int orgId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "OrganizationDelete", orgId);
        }

        public static void OrgContactUnlink(int contactId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "OrgContactUnlink", contactId);
        }

        public static DataSet GetContact(int contactId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "ContactGet", contactId);
        }

        /// <summary>
        /// Returns the new contact's id. orgId and orgAddressId may be null.
        /// </summary>
        public static int ContactInsert(object orgId, object orgAddressId, string fName, string lName, string jobTitle, string phone, string extension, string cellPhone, string fax, string email)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(connectionString, "ContactInsert", orgId, orgAddressId, fName, lName, jobTitle, phone, extension, cellPhone, fax, email));
        }

        public static void ContactUpdate(int contactId, object orgAddressId, string fName, string lName, string jobTitle, string phone, string extension, string cellPhone, string fax, string email)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ContactUpdate", contactId, orgAddressId, fName, lName, jobTitle, phone, extension, cellPhone, fax, email);
        }

        /// <summary>
        /// Puts the contact on the project; a contact already on it is left as it is.
        /// </summary>
        public static void ContactProjectInsert(int contactId, int projectId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ContactProjectInsert", contactId, projectId);
        }

        /// <summary>
        /// Moves the contact into the organization (its old address goes).
        /// </summary>
        public static void ContactOrgLink(int contactId, int orgId)
        {
            SqlHelper.ExecuteNonQuery(connectionString, "ContactOrgLink", contactId, orgId);
        }

        /// <summary>
        /// The contacts that can be linked: with a project id, the organization's contacts not yet
        /// on that project; with null, every contact outside the organization.
        /// </summary>
        public static DataSet GetContactLinkList(int orgId, object projectId)
        {
            return SqlHelper.ExecuteDataset(connectionString, "ContactLinkList", orgId, projectId);
        }
    }
}
