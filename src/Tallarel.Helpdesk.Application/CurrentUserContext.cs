/*
 * Resolves the signed-in user from the request origin: an origin of type User with a user id leads
 * to a lookup through IUserService, and every other origin throws UnauthorizedException.
 */
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Application
{
    public class CurrentUserContext : ICurrentUserContext
    {
        private readonly IOriginContext _originContext;
        private readonly IUserService _userService;

        /// <summary>
        /// Each access re-reads the origin and calls the user service again, with nothing cached.
        /// </summary>
        public User CurrentUser
        {
            get
            {
                if (_originContext.Origin.Type == OriginType.User && _originContext.Origin.UserId != null)
                {
                    return _userService.Get(_originContext.Origin.UserId.Value);
                }

                throw new UnauthorizedException();
            }
        } 

        public CurrentUserContext(IOriginContext originContext, IUserService userService)
        {
            _originContext = originContext;
            _userService = userService;
        }
    }
}
