// placeholder: contacts
using System.Data;

namespace RALTEZA.Data
{
    public class OrganizationData
    {
        public static bool OrgHasProjectContract(int orgId, int projectId)
        {
            return false;
        }

        public static bool OrgHasProjectMatching(int orgId, int projectId)
        {
            return false;
        }

        public static DataSet GetOrganizations()
        {
            return null;
        }
    }
}
