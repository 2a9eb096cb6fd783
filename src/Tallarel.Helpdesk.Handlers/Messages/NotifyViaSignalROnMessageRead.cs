/*
 * Relays each MessageRead domain event to connected clients by raising a SignalR MessageReadEvent
 * that carries the event's origin, the reading user's id and the message id.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Messages;
namespace Tallarel.Helpdesk.Handlers.Messages
{
    public class NotifyViaSignalROnMessageRead : IHandle<MessageRead>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnMessageRead(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(MessageRead domainEvent)
        {
            _context.TrigerEvent(new MessageReadEvent(domainEvent.Origin, domainEvent.UserId, domainEvent.MessageId));
        }

    }
}
