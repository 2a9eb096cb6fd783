/*
 * A domain event carrying an added automation's id and the OriginSnapshot given at construction,
 * both fixed once set.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Automations.DomainEvents
{
    public class AutomationAdded : IDomainEvent
    {
        public AutomationAdded(Guid id, OriginSnapshot origin)
        {
            Id = id;
            Origin = origin;
        }

        public Guid Id { get; private set; }

        public OriginSnapshot Origin { get; private set; }
    }
}
