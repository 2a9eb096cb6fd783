/*
 * Domain events that PriorityRepository raises after it changes a priority in the context. Each
 * event carries only the priority's Id and the origin snapshot current when it was raised.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Priorities.DomainEvents
{
    public class PriorityAdded : IDomainEvent
    {
        public PriorityAdded(Guid id, OriginSnapshot origin)
        {
            Id = id;
            Origin = origin;
        }

        public Guid Id { get; private set; }
        public OriginSnapshot Origin { get; private set; }
    }

    /// <summary>
    /// Raised when Delete sets the Deleted flag; the row itself stays in the set.
    /// </summary>
    public class PriorityRemoved : IDomainEvent
    {
        public PriorityRemoved(Guid id, OriginSnapshot origin)
        {
            Id = id;
            Origin = origin;
        }

        public Guid Id { get; private set; }
        public OriginSnapshot Origin { get; private set; }
    }

    /// <summary>
    /// Raised for a rename and for each priority whose Default flag is switched on or off.
    /// </summary>
    public class PriorityUpdated : IDomainEvent
    {
        public PriorityUpdated(Guid id, OriginSnapshot origin)
        {
            Id = id;
            Origin = origin;
        }

        public Guid Id { get; private set; }
        public OriginSnapshot Origin { get; private set; }
    }
}
