/*
 * When a user is removed, sets the origin context from the event, removes the user from chat rooms
 * through the removal service, commits, and then enqueues the original domain event on the chat
 * events context.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class RemoveUserFromChatRoomsOnUserRemoved : IHandle<UserRemoved>
    {
        private readonly IOriginContext _originContext;
        private readonly IUnitOfWork _unitOfWork;
        private readonly UserFromChatRoomsRemoveService _userFromChatRoomsRemoveService;
        private readonly IChatEventsContext _chatEventsContext;

        public RemoveUserFromChatRoomsOnUserRemoved(UserFromChatRoomsRemoveService userFromChatRoomsRemoveService,
                                                    IOriginContext originContext,
                                                    IUnitOfWork unitOfWork, IChatEventsContext chatEventsContext)
        {
            _userFromChatRoomsRemoveService = userFromChatRoomsRemoveService;
            _originContext = originContext;
            _unitOfWork = unitOfWork;
            _chatEventsContext = chatEventsContext;
        }

        public void Handle(UserRemoved domainEvent)
        {
            // Set first, so the removal service runs under this removal's origin.
            _originContext.Origin = domainEvent.Origin;

            _userFromChatRoomsRemoveService.RemoveUserFromChatRooms(domainEvent.UserId);

            _unitOfWork.SaveChanges();

            // The enqueue comes after SaveChanges, so the event is queued only once the removal is
            // committed; if SaveChanges throws, it is never queued.
            _chatEventsContext.Enqueue(domainEvent);
        }
    }
}
