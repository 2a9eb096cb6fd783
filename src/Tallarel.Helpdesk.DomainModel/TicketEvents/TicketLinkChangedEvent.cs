/*
 * Records a change to a ticket link, storing the link, its LinkType and a caller-supplied time. It
 * is flagged not to affect the end user's last-update date.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketLinkChangedEvent : TicketEvent
    {
        internal TicketLinkChangedEvent(Origin origin, Ticket ticket, TicketLink link, LinkType linkType, DateTime creationDate)
            : base(origin, ticket, creationDate, TicketEventType.TicketLinkChanged, false)
        {
            TicketLink = link;
            LinkType = linkType;
        }

        protected TicketLinkChangedEvent()
        {
        }
    }
}
