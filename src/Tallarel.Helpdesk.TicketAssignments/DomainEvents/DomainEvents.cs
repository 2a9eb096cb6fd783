/*
 * Defines the domain events raised around ticket assignment: a ticket being assigned to an
 * assignee or failing to be assigned, and assignment rules being added, deleted or updated. Each
 * is a plain data carrier implementing IDomainEvent, and the rule events carry the rule id
 * together with an OriginSnapshot.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.TicketAssignments.DomainEvents
{
    public class TicketAssignementSuccessful : IDomainEvent
    {
        public TicketAssignementSuccessful(Guid ticketId, int assigneeId)
        {
            TicketId = ticketId;
            AssigneeId = assigneeId;
        }

        /// <summary>
        /// Unlike the rule events, the assignment outcome events expose public setters, so their
        /// values can be changed after construction.
        /// </summary>
        public int AssigneeId { get; set; }
        public Guid TicketId { get; set; }      
    }

    public class TicketAssignementFailed : IDomainEvent
    {
        public TicketAssignementFailed(Guid ticketId)
        {
            TicketId = ticketId;
        }

        public Guid TicketId { get; set; }
    }

    public class TicketAssignmentAdded : IDomainEvent
    {
        public TicketAssignmentAdded(Guid id, Origin origin)
        {
            this.Id = id;
            // Added takes a live Origin and casts it to a snapshot here, while Deleted and Updated
            // receive an OriginSnapshot that is already converted.
            this.Origin = (OriginSnapshot)origin;
        }

        public Guid Id { get; private set; }
        public OriginSnapshot Origin { get; private set; }
    }

    public class TicketAssignmentDeleted : IDomainEvent
    {
        public TicketAssignmentDeleted(Guid id, OriginSnapshot origin)
        {
            this.Id = id;
            this.Origin = origin;
        }

        public Guid Id { get; private set; }
        public OriginSnapshot Origin { get; private set; }
    }

    public class TicketAssignmentUpdated : IDomainEvent
    {
        public TicketAssignmentUpdated(Guid id, OriginSnapshot origin)
        {
            this.Id = id;
            this.Origin = origin;
        }

        public Guid Id { get; private set; }
        public OriginSnapshot Origin { get; private set; }
    }
}
