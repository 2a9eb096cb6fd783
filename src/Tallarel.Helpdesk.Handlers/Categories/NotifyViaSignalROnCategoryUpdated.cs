/*
 * Turns each CategoryUpdated domain event into two SignalR notifications: a per-category one and a
 * list-wide one. Both are built from the Origin of the same event.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Categories;

namespace Tallarel.Helpdesk.Handlers.Categories
{
    public class NotifyViaSignalROnCategoryUpdated : IHandle<CategoryUpdated>
    {
        /// <summary>
        /// Set once by the constructor and used by every Handle call on this instance.
        /// </summary>
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnCategoryUpdated(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(CategoryUpdated domainEvent)
        {
            // This order is the reverse of the remove handler: the per-category event keyed by Id
            // is raised before the collection event.
            _signalRContext.TrigerEvent(new CategoryUpdatedEvent(domainEvent.Origin, domainEvent.Id));
            _signalRContext.TrigerEvent(new CategoriesUpdatedEvent(domainEvent.Origin));
        }
    }
}
