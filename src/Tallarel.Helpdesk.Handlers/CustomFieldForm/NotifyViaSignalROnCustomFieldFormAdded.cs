/*
 * Pushes a SignalR notification when a custom field form is added. The handler reloads the form
 * from the repository by the id carried in the domain event. If the form is found, it sends that
 * form with the event's Origin through the SignalR context. The alias keeps the SignalR event type
 * apart from the domain event of the same name.
 */
namespace Tallarel.Helpdesk.Handlers.CustomFieldForm
{
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.CustomFieldForm.DomainEvents;
    using Tallarel.Helpdesk.CustomFieldForm.Repository;
    using Tallarel.Helpdesk.SignalR;
    using Tallarel.Helpdesk.SignalR.SignalREvents;
    using Tallarel.nVision.Web.DomainCore.CoreModels;
    using SignalRCustomFieldFormAdded = Tallarel.Helpdesk.SignalR.SignalREvents.CustomFieldForm.CustomFieldFormAdded;

    public class NotifyViaSignalROnCustomFieldFormAdded : IHandle<CustomFieldFormAdded>
    {
        private readonly ISignalRContext _context;
        private readonly ICustomFieldFormRepository _repository;

        public NotifyViaSignalROnCustomFieldFormAdded(ISignalRContext context, ICustomFieldFormRepository repository)
        {
            this._context = context;
            this._repository = repository;
        }

        public void Handle(CustomFieldFormAdded domainEvent)
        {
            var customFieldForm = this._repository.Get(domainEvent.CustomFieldFormId);
            // If the repository returns null, nothing is sent and no error is raised.
            if (!(customFieldForm is null))
            {
                // The loaded form, not just its id, goes into the SignalR event.
                this._context.TrigerEvent(new SignalRCustomFieldFormAdded(customFieldForm, domainEvent.Origin));
            }
        }
    }
}
