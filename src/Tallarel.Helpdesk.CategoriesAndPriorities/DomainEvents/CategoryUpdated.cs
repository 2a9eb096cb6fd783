/*
 * Event raised when a category is renamed or its default flag changes, carrying its id, current
 * name and the request origin.
 */
using System;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.EventBus;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.DomainEvents
{
    public class CategoryUpdated : IDomainEvent
    {
        public Guid Id { get; set; }
        public Origin Origin { get; set; }
        public string Name { get; set; }
    }
}
