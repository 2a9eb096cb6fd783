/*
 * Chat user store contract. It adds or updates users one at a time or in bulk and deletes by user
 * id. It reads one user by id or many through optional filters, and lists online users matching a
 * specification.
 */
using System.Collections.Generic;
using Tallarel.HelpDesk.Domain.Model.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.Domain.Interface.Chat
{
    public interface IChatUserDomainService
    {
        void AddOrUpdate(ChatUser chatUser);
        void AddOrUpdate(IEnumerable<ChatUser> chatUsers);
        void Delete(int userId);

        IEnumerable<ChatUser> Get(IEnumerable<IFilter<ChatUser>> filters = null);

        ChatUser Get(int userId);

        ChatUser[] GetOnlineUsers(ISpecification<ChatUser> specification);
    }
}
