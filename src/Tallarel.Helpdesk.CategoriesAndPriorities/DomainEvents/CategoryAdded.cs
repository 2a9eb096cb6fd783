/*
 * Event raised by CategoryRepository.Add, carrying the new category's id and name.
 */
using System;
using Tallarel.Helpdesk.EventBus;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.DomainEvents
{
    public class CategoryAdded : IDomainEvent
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
