/*
 * Metric event origin holding the old and new requester users; neither is marked Required, so
 * either may be null.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class TicketRequesterChangedOrigin : TicketMetricEventOrigin
    {
        public User NewRequester { get; set; }
        public User OldRequester { get; set; }
    }
}
