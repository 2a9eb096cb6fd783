/*
 * Relays chat typing notices to SignalR only when the event's origin is of type User; notices from
 * any other origin type are dropped.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Chat;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class NotifyViaSignalRUserIsTyping : IHandle<UserIsTyping>
    {
        private readonly ISignalRContext _context;
        private readonly IUserService _userService;

        public NotifyViaSignalRUserIsTyping(ISignalRContext context,
            IUserService userService)
        {
            _context = context;
            _userService = userService;
        }

        public void Handle(UserIsTyping domainEvent)
        {
            if (domainEvent.Origin.Type != OriginType.User) return;

            // The origin is rebuilt around the user loaded by id, so the outgoing event carries
            // that loaded user rather than the User object the domain event held.
            var user = _userService.Get(domainEvent.Origin.User.Id);
            var origin = new Origin(OriginType.User) { User = user };

            _context.TrigerEvent(new UserIsTypingEvent(domainEvent.ReceiverId, domainEvent.RoomId, origin) { CreationDate = domainEvent.CreationDateTime });
        }
    }
}
