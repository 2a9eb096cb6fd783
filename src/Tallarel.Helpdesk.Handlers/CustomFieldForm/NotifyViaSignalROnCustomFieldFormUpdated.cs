/*
 * Pushes a SignalR notification when a custom field form is updated. The form is reloaded from the
 * repository by the event's id, so the notification carries the form as the repository returns it.
 * The alias separates the SignalR event type from the domain event with the same name.
 */
namespace Tallarel.Helpdesk.Handlers.CustomFieldForm
{
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.CustomFieldForm.DomainEvents;
    using Tallarel.Helpdesk.CustomFieldForm.Repository;
    using Tallarel.Helpdesk.SignalR;
    using Tallarel.Helpdesk.SignalR.SignalREvents;
    using Tallarel.nVision.Web.DomainCore.CoreModels;
    using SignalRCustomFieldFormUpdated = Tallarel.Helpdesk.SignalR.SignalREvents.CustomFieldForm.CustomFieldFormUpdated;

    public class NotifyViaSignalROnCustomFieldFormUpdated : IHandle<CustomFieldFormUpdated>
    {
        private readonly ISignalRContext _context;
        private readonly ICustomFieldFormRepository _repository;

        public NotifyViaSignalROnCustomFieldFormUpdated(ISignalRContext context, ICustomFieldFormRepository repository)
        {
            this._context = context;
            this._repository = repository;
        }

        public void Handle(CustomFieldFormUpdated domainEvent)
        {
            var customFieldForm = this._repository.Get(domainEvent.CustomFieldFormId);
            // A null result from the repository means no notification is sent for this update.
            if (!(customFieldForm is null))
            {
                // Origin is copied from the domain event into the SignalR event unchanged.
                this._context.TrigerEvent(new SignalRCustomFieldFormUpdated(customFieldForm, domainEvent.Origin));
            }
        }
    }
}
