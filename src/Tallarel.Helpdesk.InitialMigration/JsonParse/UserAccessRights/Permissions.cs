/*
 * One permission set; GetAssignedDepartments reads only its CompanyId and HelpDeskTickets.
 */
namespace Tallarel.Helpdesk.InitialMigration.JsonParse.UserAccessRights
{
    public class Permissions
    {
        public int CompanyId { get; set; }

        public bool HelpDeskTickets { get; set; }

        public bool RemoteAccess { get; set; }

        public bool WebAccess { get; set; }

        public bool WebAccessHostInfo { get; set; }
    }
}
