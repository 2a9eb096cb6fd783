/*
 * Holds chat users keyed by int id in a thread-safe concurrent dictionary.
 */
using System.Collections.Concurrent;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.Chat.Users
{
    public interface IChatUserContext
    {
        ConcurrentDictionary<int, ChatUser> UserStatusesFromNvision { get; }
    }
}
