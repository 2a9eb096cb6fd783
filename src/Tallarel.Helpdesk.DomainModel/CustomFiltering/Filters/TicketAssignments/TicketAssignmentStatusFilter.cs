/*
 * Ticket assignment filter on whether an assignment is active, reported as the TicketAssignment
 * subject with the Status sub-type. The flag comes only from the public constructor.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments
{
    public class TicketAssignmentStatusFilter : Filter
    {
        public override FilterType FilterType => new FilterType(TicketAssignmentFilterType.Status);
        public bool IsActiveTicketAssignment { get; protected set; }

        public TicketAssignmentStatusFilter(bool isActiveTicketAssignment)
        {
            IsActiveTicketAssignment = isActiveTicketAssignment;
        }

        // ReSharper disable once UnusedMember.Local
        protected TicketAssignmentStatusFilter()
        {
        }
    }
}
