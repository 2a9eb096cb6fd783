/*
 * Event payload carrying a changed priority's id, its name and the origin of the change.
 */
using System;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.EventBus;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.DomainEvents
{
    public class PriorityUpdated : IDomainEvent
    {
        public Guid Id { get; set; }
        public Origin Origin { get; set; }
        public string Name { get; set; }
    }
}
