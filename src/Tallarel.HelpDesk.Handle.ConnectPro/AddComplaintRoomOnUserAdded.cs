/*
 * Handles UserAdded by creating a complaint room for a new user whose helpdesk role is EndUser. It
 * skips users it cannot load, users with other roles and users who already have a room. It then
 * saves the unit of work and only afterwards queues a RoomAdded event on the chat events context
 * with the current origin.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.HelpDesk.Handle.ConnectPro
{
    /// <summary>
    /// A new staff user (the Helpdesk's end user) gets a complaint room, announced once saved.
    /// </summary>
    public class AddComplaintRoomOnUserAdded : IHandle<UserAdded>
    {
        private readonly ComplaintRoomApplicationService _complaintRoomApplicationService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IChatEventsContext _chatEventsContext;
        private readonly IOriginContext _originContext;

        public AddComplaintRoomOnUserAdded(ComplaintRoomApplicationService complaintRoomApplicationService, IUnitOfWork unitOfWork,
            IUserService userService, IChatEventsContext chatEventsContext, IOriginContext originContext)
        {
            _complaintRoomApplicationService = complaintRoomApplicationService;
            _unitOfWork = unitOfWork;
            _userService = userService;
            _chatEventsContext = chatEventsContext;
            _originContext = originContext;
        }

        public void Handle(UserAdded domainEvent)
        {
            // The existing-room check keeps a repeated UserAdded for the same user from creating a
            // second room.
            if (!_userService.TryGetUser(domainEvent.UserId, out var user) || user.UserRoleHd != UserRoleHd.EndUser
                || _complaintRoomApplicationService.GetComplaintRoom(user) != null)
            {
                return;
            }

            var room = _complaintRoomApplicationService.CreateComplaintRoom(user);
            // Saving comes before the event is queued, so RoomAdded is queued only when the save
            // has not thrown.
            _unitOfWork.SaveChanges();

            _chatEventsContext.Enqueue(new RoomAdded(room, _originContext.Origin));
        }
    }
}
