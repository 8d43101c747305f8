// placeholder: contacts
using System.Data;

namespace RALTEZA.Data
{
    public class ContactData
    {
        public static DataSet GetOrganizationByProject(int projectId)
        {
            return null;
        }

        public static DataSet GetContactByOrganization(int orgId)
        {
            return null;
        }

        public static DataSet GetAddressByOrganization(int orgId)
        {
            return null;
        }

        public static DataSet GetOrganizationData(int orgId)
        {
            return null;
        }

        public static void OrgContactRemove(int projectId, int orgId)
        {
        }

        public static void ContactRemove(int projectId, int contactId)
        {
        }

        public static void OrganizationDelete(int orgId)
        {
        }

        public static void OrgContactUnlink(int contactId)
        {
        }
    }
}
