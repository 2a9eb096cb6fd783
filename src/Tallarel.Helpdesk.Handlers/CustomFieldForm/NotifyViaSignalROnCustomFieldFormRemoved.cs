/*
 * Pushes a SignalR notification when a custom field form is deleted, sending the form id and the
 * event's Origin.
 */
namespace Tallarel.Helpdesk.Handlers.CustomFieldForm
{
    using Tallarel.Core.Domain.Interface.EventBus;
    using Tallarel.Helpdesk.CustomFieldForm.DomainEvents;
    using Tallarel.Helpdesk.SignalR;
    using Tallarel.Helpdesk.SignalR.SignalREvents;
    using Tallarel.Helpdesk.SignalR.SignalREvents.CustomFieldForm;

    public class NotifyViaSignalROnCustomFieldFormRemoved : IHandle<CustomFieldFormDeleted>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnCustomFieldFormRemoved(ISignalRContext context)
        {
            this._context = context;
        }

        public void Handle(CustomFieldFormDeleted domainEvent)
        {
            // No repository lookup is made, so only the id from the domain event is sent and no
            // form data goes with it.
            this._context.TrigerEvent(new CustomFieldFormRemoved(domainEvent.CustomFieldFormId, domainEvent.Origin));
        }
    }
}
