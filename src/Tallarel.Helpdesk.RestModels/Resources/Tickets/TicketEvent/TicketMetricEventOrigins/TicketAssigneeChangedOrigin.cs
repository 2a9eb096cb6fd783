/*
 * Metric event origin holding the old and new assignee users; neither is marked Required, so
 * either may be null.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class TicketAssigneeChangedOrigin : TicketMetricEventOrigin
    {
        public User NewAssignee { get; set; }
        public User OldAssignee { get; set; }
    }
}
