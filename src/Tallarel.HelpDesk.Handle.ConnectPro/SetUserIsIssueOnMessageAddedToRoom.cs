using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;

namespace Tallarel.HelpDesk.Handle.ConnectPro
{
    /// <summary>
    /// On each message of a complaint room, tells nVision whether the room's complainant has an open
    /// issue. Messages of other rooms tell nothing.
    /// </summary>
    public class SetUserIsIssueOnMessageAddedToRoom : IHandle<MessageAddedToRoom>
    {
        private readonly IRoomRepository _roomRepository;
        private readonly IConnectProModule _connectProModule;

        public SetUserIsIssueOnMessageAddedToRoom(IRoomRepository roomRepository, IConnectProModule connectProModule)
        {
            _roomRepository = roomRepository;
            _connectProModule = connectProModule;
        }

        public void Handle(MessageAddedToRoom domainEvent)
        {
            if (_roomRepository.Get(domainEvent.RoomId) is ComplaintRoom complaintRoom)
            {
                _connectProModule.SetUserIsIssue(complaintRoom.Complainant.Id, complaintRoom.RoomStatus == ComplaintRoomStatus.IssueOpen);
            }
        }
    }
}
