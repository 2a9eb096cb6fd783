/*
 * Request parameters for a closed-ticket report: a StartDate to EndDate window, a time zone name,
 * a report type, and assignee, category, department and priority filters, each given as an All
 * flag plus an ID list. The class is plain data with no validation, so unset lists stay null.
 */
using System.Collections.Generic;
using System;
namespace Tallarel.Helpdesk.RestModels.Resources.Reports
{
    public class ClosedTicketParameters
    {
        public bool AllAssignees { get; set; }
        
        public bool AllCategories { get; set; }
        
        public bool AllDepartments { get; set; }
        
        public bool AllPriorities { get; set; }
        
        public List<int> AssigneeIds { get; set; }
        
        /// <summary>
        /// Category and priority IDs are strings, while assignee and department IDs are ints.
        /// </summary>
        public List<string> CategoryIds { get; set; }
        
        public List<int> DepartmentIds { get; set; }
        
        public DateTime EndDate { get; set; }
        
        public bool NoDepartments { get; set; }
        
        public List<string> PriorityIds { get; set; }
        
        public string ReportType { get; set; }
        
        public DateTime StartDate { get; set; }
        
        public string TimeZoneInfo { get; set; }
        
        public bool Unassigned { get; set; }
    }
}
