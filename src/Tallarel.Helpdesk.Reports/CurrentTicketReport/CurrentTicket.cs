/*
 * Holds one ticket's report fields: optional assignee and department ids, category and priority
 * ids, creation time, status and whether a first reaction exists.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
    internal class CurrentTicket
    {
        public int? AssigneeId { get; set; }

        public Guid CategoryId { get; set; }

        public DateTime CreationDate { get; set; }

        public int? DepartmentId { get; set; }

        public bool HasFirstReaction { get; set; }

        public Guid PriorityId { get; set; }

        public TicketStatus Status { get; set; }
    }
}
