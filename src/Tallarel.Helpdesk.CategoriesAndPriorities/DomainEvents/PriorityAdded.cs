/*
 * Event payload carrying the id and name of an added priority.
 */
using System;
using Tallarel.Helpdesk.EventBus;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.DomainEvents
{
    public class PriorityAdded : IDomainEvent
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
