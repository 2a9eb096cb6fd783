/*
 * Event raised by CategoryRepository.Delete with the removed category's id and the origin of the
 * request.
 */
using System;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.EventBus;

namespace Tallarel.Helpdesk.CategoriesAndPriorities.DomainEvents
{
    public class CategoryRemoved : IDomainEvent
    {
        public Guid Id { get; set; }
        public Origin Origin { get; set; }
    }
}
