/*
 * Looks up the user id for a session through the base authentication service and, when a user is
 * found, adds or updates that user in the chat user domain service before returning the id. A null
 * id skips the chat step and is returned as is.
 */
using System.Threading.Tasks;
using Tallarel.Core.App.Service.Users;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.HelpDesk.App.Service.Users
{
    public class AuthenticationService : AuthenticationServiceBase
    {
        private readonly IChatUserDomainService _chatUserDomainService;

        public AuthenticationService(IAuthenticationRemoteModule remote, IUserSession userSession, IChatUserDomainService chatUserDomainService) : base(remote, userSession)
        {
            _chatUserDomainService = chatUserDomainService;
        }

        public override async Task<int?> GetSessionUserId(string sessionId)
        {
            var userId = await base.GetSessionUserId(sessionId);
            if (userId != null)
            {
                // The chat user is built from the id alone; its other two constructor arguments
                // are left at default and null.
                _chatUserDomainService.AddOrUpdate(new ChatUser(userId.Value, default, null));
            }

            return userId;
        }
    }
}
