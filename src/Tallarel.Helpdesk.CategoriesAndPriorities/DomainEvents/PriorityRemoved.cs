/*
 * Event payload carrying a removed priority's id and the origin of the removal.
 */
using System;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.EventBus;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.DomainEvents
{
    public class PriorityRemoved : IDomainEvent
    {
        public Guid Id { get; set; }
        public Origin Origin { get; set; }
    }
}
