/*
 * Turns each NewMessageAdded domain event into two SignalR events built from the same origin,
 * receiver, sender and message id: one for the receiving side and one for the sending side.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Messages;
namespace Tallarel.Helpdesk.Handlers.Messages
{
    public class NotifyViaSignalROnNewMessageAdded : IHandle<NewMessageAdded>
    {
        private readonly ISignalRContext _context;
        public NotifyViaSignalROnNewMessageAdded(ISignalRContext context)
        {
            _context = context;
        }
        public void Handle(NewMessageAdded domainEvent)
        {
            _context.TrigerEvent(new NewMessageReceivedEvent(domainEvent.Origin, domainEvent.Receiver, domainEvent.Sender, domainEvent.Id));
            // The two events are raised in sequence, so if the first trigger throws, this
            // sent-side event is never raised.
            _context.TrigerEvent(new NewMessageSentEvent(domainEvent.Origin, domainEvent.Receiver, domainEvent.Sender, domainEvent.Id));
        }

    }
}
