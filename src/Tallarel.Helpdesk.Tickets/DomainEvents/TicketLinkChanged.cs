/*
 * Domain event for a change to a ticket link, carrying the link id, its link type and an origin
 * snapshot.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Tickets.DomainEvents {
    public class TicketLinkChanged : IDomainEvent
    {
        public TicketLinkChanged(Guid ticketLinkId, OriginSnapshot origin, LinkType linkType) {
            TicketLinkId = ticketLinkId;
            Origin = origin;
            LinkType = linkType;
        }

        /// <summary>
        /// The protected parameterless constructor sets no property, so every property keeps its
        /// default.
        /// </summary>
        protected TicketLinkChanged()
        {

        }

        public LinkType LinkType { get; private set; }
        public OriginSnapshot Origin { get; private set; }
        public Guid TicketLinkId { get; private set; }
    }
}
