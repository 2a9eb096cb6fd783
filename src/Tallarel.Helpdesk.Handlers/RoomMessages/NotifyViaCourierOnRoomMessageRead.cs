using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Remote;

namespace Tallarel.Helpdesk.Handlers.RoomMessages
{
    /// <summary>
    /// Forwards the reading user, the room and the message to nVision; the event's Origin is not
    /// passed.
    /// </summary>
    public class NotifyViaCourierOnRoomMessageRead : IHandle<RoomMessageRead>
    {
        private readonly INotifyMessageRemoteModule _remoteModule;

        public NotifyViaCourierOnRoomMessageRead(INotifyMessageRemoteModule remoteModule)
        {
            _remoteModule = remoteModule;
        }

        public void Handle(RoomMessageRead domainEvent)
        {
            _remoteModule.NotifyRoomMessageRead(domainEvent.UserId, domainEvent.RoomId, domainEvent.MessageId);
        }
    }
}
