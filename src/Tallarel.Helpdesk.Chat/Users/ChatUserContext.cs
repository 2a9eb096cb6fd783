/*
 * Keeps one shared, thread-safe map from user id to chat user status, and hands out that same
 * instance on every read.
 */
using System.Collections.Concurrent;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.Chat.Users
{
    public class ChatUserContext : IChatUserContext
    {
        public ConcurrentDictionary<int, ChatUser> UserStatusesFromNvision => _userStatusesFromNvision;

        private readonly ConcurrentDictionary<int, ChatUser> _userStatusesFromNvision = new ConcurrentDictionary<int, ChatUser>();
    }
}
