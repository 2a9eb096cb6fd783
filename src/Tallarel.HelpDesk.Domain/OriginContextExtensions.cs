/*
 * Answers who is acting through an origin context. A context counts as authorized only when it,
 * its origin and the origin's user are all non-null and the origin type is User. CurrentUser and
 * HasRole both start from that check, so Job or NVision origins never yield a user, and HasRole is
 * false for them.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.Exceptions;
using System.Linq;

namespace Tallarel.HelpDesk.Domain;

public static class OriginContextExtensions
{
    public static User CurrentUser(this IOriginContext originContext)
    {
        if (originContext.IsAuthorized())
        {
            return originContext.Origin.User;
        }
        // An unauthorized context throws instead of returning null.
        throw new UnauthorizedException(ExceptionType.Undefined);
    }

    public static bool IsAuthorized(this IOriginContext originContext)
    {
        // The null checks run left to right and stop at the first failure, so each later member
        // access is reached only on a non-null object.
        return originContext is not null &&
               originContext.Origin is not null &&
               originContext.Origin.Type == OriginType.User &&
               originContext.Origin.User is not null;
    }

    public static bool HasRole(this IOriginContext originContext, params UserRoleHd[] acceptableRoles)
    {
        if (IsAuthorized(originContext))
        {
#pragma warning disable CS8602 // Dereference of a possibly null reference.
            var currentUser = originContext.Origin.User;
#pragma warning restore CS8602 // Dereference of a possibly null reference.
            // Passing no roles gives an empty array, and Contains on it returns false.
            return acceptableRoles.Contains(currentUser.UserRoleHd);
        }

        return false;
    }
}
