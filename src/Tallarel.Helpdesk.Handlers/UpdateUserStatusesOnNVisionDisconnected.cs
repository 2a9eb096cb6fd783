/*
 * Sets every chat user returned by Get(null) to Status.Offline when the NVisionDisconnected event
 * arrives. It writes a new ChatUser with the same Id through AddOrUpdate.
 */
using System.Linq;
using Tallarel.Helpdesk.Courier.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.Users;
using Tallarel.Helpdesk.DomainCore;

namespace Tallarel.Helpdesk.Handlers
{
    public class UpdateUserStatusesOnNVisionDisconnected : IHandle<NVisionDisconnected>
    {
        private readonly IChatUserDomainService _chatUserDomainService;

        public UpdateUserStatusesOnNVisionDisconnected(IChatUserDomainService chatUserDomainService)
        {
            _chatUserDomainService = chatUserDomainService;
        }

        public void Handle(NVisionDisconnected domainEvent)
        {
            // Copied into a list before the loop, so the AddOrUpdate calls are not made while the
            // query result is still being read.
            var chatUsers = _chatUserDomainService.Get(null).ToList();

            foreach (var chatUser in chatUsers)
            {
                _chatUserDomainService.AddOrUpdate(new ChatUser(chatUser.Id, Status.Offline, null));
            }
        }
    }
}
