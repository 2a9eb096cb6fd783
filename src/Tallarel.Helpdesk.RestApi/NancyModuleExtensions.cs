/*
 * Guard helpers called at the start of module handlers. Each one returns the current UserIdentity
 * or throws, which ends the handler before any work is done.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Exceptions;
using Nancy;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi
{
    public static class NancyModuleExtensions
    {
        public static UserIdentity RequireAuthentication(this NancyModule module)
        {
            var user = module.Context.CurrentUser as UserIdentity;
            // Anything that is not a UserIdentity, including no user at all, throws
            // UnauthorizedException.
            if (user == null) throw new UnauthorizedException();
            return user;
        }

        public static UserIdentity RequireUserRole(this NancyModule module, params UserRole[] acceptableRoles)
        {
            var user = module.RequireAuthentication();
            // Authentication is checked first, so an anonymous caller gets UnauthorizedException
            // rather than ForbiddenException. With an empty role list, every user is forbidden.
            if (!acceptableRoles.Contains(user.User.UserRole)) throw new ForbiddenException();
            return user;
        }
    }
}
