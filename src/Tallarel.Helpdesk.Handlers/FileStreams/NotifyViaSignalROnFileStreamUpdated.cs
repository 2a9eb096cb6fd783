/*
 * Forwards each FileStreamUpdated event to SignalR as a FileStreamUpdatedEvent. The event carries
 * the origin, receiver id, stream id and state, and this handler reads or saves nothing through a
 * repository or unit of work.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.FileStreaming.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.FileStreams;

namespace Tallarel.Helpdesk.Handlers.FileStreams
{
    public class NotifyViaSignalROnFileStreamUpdated : IHandle<FileStreamUpdated>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnFileStreamUpdated(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(FileStreamUpdated domainEvent)
        {
            // State is passed as its ToString text rather than as its own type.
            var notification =
                new FileStreamUpdatedEvent(domainEvent.Origin, domainEvent.ReceiverId, domainEvent.Id,
                    domainEvent.State.ToString());

            _context.TrigerEvent(notification);
        }
    }
}
