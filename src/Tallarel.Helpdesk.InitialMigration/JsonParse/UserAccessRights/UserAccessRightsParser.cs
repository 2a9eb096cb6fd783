/*
 * Turns a user's access-rights JSON into a DepartmentAssignment. It takes the default entry's
 * HelpDeskTickets flag and sorts company IDs into an assigned list or an excluded list.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.InitialMigration.Services.TicketAssignmentMigration;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.InitialMigration.JsonParse.UserAccessRights
{
    public class UserAccessRightsParser
    {
        public DepartmentAssignment GetAssignedDepartments(string userAccessRights, List<int> departmentList)
        {
            var result = new DepartmentAssignment();
            // A blank string, or one without the text "helpDeskTickets", skips parsing and returns
            // the assignment as constructed.
            if (!string.IsNullOrWhiteSpace(userAccessRights) && userAccessRights.Contains("helpDeskTickets"))
            {
                var deserialized = JsonConvert.DeserializeObject<MapAccessRightsRoot>(userAccessRights);

                result.IsDefaultDepartmentAssigned = deserialized.MapAccessRights.Default.HelpDeskTickets;
                foreach (var companyPermission in deserialized.MapAccessRights.MapList)
                {
                    var companyId = companyPermission.Value.CompanyId;
                    // Entries with CompanyId 0, or with an ID outside departmentList, go into
                    // neither list. For example, CompanyId 7 present in the list with
                    // HelpDeskTickets false is added to ExcludedDepartmentList.
                    if (companyId != 0 && departmentList.Contains(companyId))
                    {
                        if (companyPermission.Value.HelpDeskTickets)
                        {
                            result.AssignedDepartmentList.Add(companyId);
                        }
                        else
                        {
                            result.ExcludedDepartmentList.Add(companyId);
                        }
                    }
                }
            }

            return result;
        }
    }
}
