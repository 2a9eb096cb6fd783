/*
 * Contract for reading, saving and removing chat users, either by user id or by a sequence of
 * filters like those a specification builds.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Chat.Users
{
    public interface IChatUserDomainService
    {
        IEnumerable<ChatUser> Get(IEnumerable<IFilter<ChatUser>> filters = null);

        ChatUser Get(int userId);
        
        void AddOrUpdate(ChatUser chatUser);

        void Delete(int userId);
    }
}
