/*
 * Turns each CategoryRemoved domain event into two SignalR notifications: one for the category
 * collection and one for the single removed category. Both carry the event's Origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Categories;

namespace Tallarel.Helpdesk.Handlers.Categories
{
    public class NotifyViaSignalROnCategoryRemoved : IHandle<CategoryRemoved>
    {
        /// <summary>
        /// Set once by the constructor and used by every Handle call on this instance.
        /// </summary>
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnCategoryRemoved(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(CategoryRemoved domainEvent)
        {
            // The list-wide event goes out first, then the per-category event, keyed by the
            // removed category's Id.
            _signalRContext.TrigerEvent(new CategoriesUpdatedEvent(domainEvent.Origin));
            _signalRContext.TrigerEvent(new CategoryUpdatedEvent(domainEvent.Origin, domainEvent.Id));
        }
    }
}
