/*
 * A domain event carrying a ticket id and an OriginSnapshot. Unlike the events for added, updated
 * and deleted automations, its id names a ticket.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Automations.DomainEvents
{
    public class AutomationOnCreateFinished : IDomainEvent
    {
        public AutomationOnCreateFinished(Guid ticketId, OriginSnapshot origin)
        {
            TicketId = ticketId;
            Origin = origin;
        }

        public OriginSnapshot Origin { get; private set; }
        public Guid TicketId { get; private set; }
    }
}
