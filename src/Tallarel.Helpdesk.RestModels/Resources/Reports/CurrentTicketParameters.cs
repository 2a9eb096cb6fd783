/*
 * Holds the same assignee, category, department and priority filters and report type as
 * ClosedTicketParameters, but has no date window and no time zone. It is plain data with no
 * validation, so unset lists remain null.
 */
using System.Collections.Generic;
namespace Tallarel.Helpdesk.RestModels.Resources.Reports
{
    public class CurrentTicketParameters
    {
        public bool AllAssignees { get; set; }
        
        public bool AllCategories { get; set; }
        
        public bool AllDepartments { get; set; }
        
        public bool AllPriorities { get; set; }
        
        public List<int> AssigneeIds { get; set; }
        
        public List<string> CategoryIds { get; set; }
        
        public List<int> DepartmentIds { get; set; }
        
        public bool NoDepartments { get; set; }
        
        public List<string> PriorityIds { get; set; }
        
        public string ReportType { get; set; }
        
        public bool Unassigned { get; set; }
    }
}
