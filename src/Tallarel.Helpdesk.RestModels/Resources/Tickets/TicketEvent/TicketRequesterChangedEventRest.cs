/*
 * Holds the REST shape of a requester change with old and new users; neither is marked required,
 * so either may be null.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketRequesterChangedEventRest : TicketEventRest
    {
        public TicketRequesterChangedEventRest() : base(TicketEventType.TicketRequesterChanged) { }

        public User NewRequester { get; set; }

        public User OldRequester { get; set; }
    }
}
