/*
 * Turns each CategoryAdded domain event into one list-wide CategoriesUpdatedEvent sent through the
 * SignalR context. No per-category event is raised, so only the collection notification goes out.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Categories;

namespace Tallarel.Helpdesk.Handlers.Categories
{
    public class NotifyViaSignalROnCategoryAdded : IHandle<CategoryAdded>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnCategoryAdded(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(CategoryAdded domainEvent)
        {
            // Only Origin is read from the domain event and passed on unchanged.
            _signalRContext.TrigerEvent(new CategoriesUpdatedEvent(domainEvent.Origin));
        }
    }
}
