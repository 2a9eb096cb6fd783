/*
 * On NVisionDisconnected, reads the current chat users from the chat user domain service and
 * writes back a new ChatUser for each one, keeping only the id.
 */
using System.Linq;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Courier.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.Handlers.Users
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
            // ToList takes a snapshot before AddOrUpdate, so the lazy Select that follows reads
            // from this list rather than from the service during the update.
            var users = _chatUserDomainService.Get().ToList();

            // Each known user is marked Offline with a default third value; this handler never
            // calls SaveChanges.
            _chatUserDomainService.AddOrUpdate(users
                .Select(u => new
                ChatUser(u.Id, Status.Offline, default)));
        }
    }
}
