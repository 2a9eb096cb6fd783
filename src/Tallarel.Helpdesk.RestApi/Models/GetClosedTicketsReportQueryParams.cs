/*
 * Query parameters for a closed-tickets report: a start and end date, id filters for assignee,
 * category, department and priority, and flags for Unassigned and Nodepartments.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class GetClosedTicketsReportQueryParams
    {
        public IEnumerable<int> AssigneeIds { get; set; }
        public IEnumerable<Guid> CategoryIds { get; set; }
        public IEnumerable<Guid> DepartmentIds { get; set; }
        public DateTime EndDate { get; set; }
        public bool Nodepartments { get; set; }
        public IEnumerable<Guid> PriorityIds { get; set; }
        public DateTime StartDate { get; set; }
        public bool Unassigned { get; set; }
    }
}
