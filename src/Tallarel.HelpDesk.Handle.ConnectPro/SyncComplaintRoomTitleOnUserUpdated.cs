/*
 * When a user update event arrives, this looks the user up and, for end users only, ensures they
 * have a complaint room. It either creates the room or refreshes its title. It then saves through
 * the unit of work and afterwards queues a matching chat event stamped with the current origin.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.HelpDesk.Handle.ConnectPro
{
    public class SyncComplaintRoomTitleOnUserUpdated : IHandle<UserUpdated>
    {
        private readonly ComplaintRoomApplicationService _complaintRoomApplicationService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IChatEventsContext _chatEventsContext;
        /// <summary>
        /// Supplies the Origin value attached to every chat event this handler queues.
        /// </summary>
        private readonly IOriginContext _originContext;

        public SyncComplaintRoomTitleOnUserUpdated(IUnitOfWork unitOfWork,
            IUserService userService,
            ComplaintRoomApplicationService complaintRoomApplicationService,
            IChatEventsContext chatEventsContext,
            IOriginContext originContext)
        {
            _unitOfWork = unitOfWork;
            _userService = userService;
            _complaintRoomApplicationService = complaintRoomApplicationService;
            _chatEventsContext = chatEventsContext;
            _originContext = originContext;
        }

        public void Handle(UserUpdated domainEvent)
        {
            // If the lookup fails the event is ignored, so no room is created or changed.
            if (!_userService.TryGetUser(domainEvent.UserId, out var userDto))
            {
                return;
            }

            // Only staff users (the Helpdesk's end users) have complaint rooms; updates to any
            // other role leave rooms untouched.
            if (userDto.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser)    
            {
                var room = _complaintRoomApplicationService.GetComplaintRoom(userDto);

                // A null room means none exists yet, so one is created instead of updated.
                if (room == null)
                {
                    room = _complaintRoomApplicationService.CreateComplaintRoom(userDto);
                    // Changes are saved before the RoomAdded event is queued.
                    _unitOfWork.SaveChanges();

                    _chatEventsContext.Enqueue(new Tallarel.Helpdesk.Chat.DomainEvents.RoomAdded(room, _originContext.Origin));
                }
                else
                {
                    // The title is re-derived whether or not the update touched it. The
                    // RoomUpdated event carrying the resulting title is therefore queued on every
                    // end-user update.
                    room.SyncTitle(); 
                    _unitOfWork.SaveChanges();

                    _chatEventsContext.Enqueue(new Tallarel.Helpdesk.Chat.DomainEvents.RoomUpdated(room.Id,
                        new TitleChangedEvent(room, room.Title),
                        _originContext.Origin));
                }
            }
        }
    }
}
