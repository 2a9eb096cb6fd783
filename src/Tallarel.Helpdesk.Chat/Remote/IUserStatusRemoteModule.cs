/*
 * Remote call that fetches user statuses as a sequence of ChatUser objects.
 */
using System.Collections.Generic;
using Tallarel.Core.App.Wcf;
using Tallarel.Core.App.Wcf.Services;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.Chat.Remote
{
    public interface IUserStatusRemoteModule
    {
        IEnumerable<ChatUser> GetUserStatuses();
    }
}
