/*
 * Ticket-created event for a ticket opened as a follow-up, keeping a snapshot of the previous
 * ticket's ID, subject and display ID.
 */
using System;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketCreatedAsFollowupEvent : TicketCreatedEvent
    {
        public Guid PreviousTicketId { get; protected set; }

        public string PreviousTicketSubject { get; private set; }

        public int PreviousTicketDisplayId { get; protected set; }


        /// <summary>
        /// previous must be non-null; its values are copied here, so later changes to that ticket's
        /// subject or IDs do not alter this event.
        /// </summary>
        public TicketCreatedAsFollowupEvent(Origin origin, Ticket ticket, Ticket previous)
            : base(origin, ticket)
        {
            PreviousTicketId = previous.Id;
            PreviousTicketSubject = previous.Subject;
            PreviousTicketDisplayId = previous.DisplayId;
        }

        protected TicketCreatedAsFollowupEvent()
        {

        }
    }
}
