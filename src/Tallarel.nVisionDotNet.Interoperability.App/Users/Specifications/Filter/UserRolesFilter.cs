/*
 * Selects users whose UserRoleHd appears in the given roles; duplicate roles change nothing, and
 * an empty collection matches no user.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Filter;

public sealed class UserRolesFilter(IReadOnlyCollection<UserRoleHd> roles) : IFilter<User>
{
    public Expression<Func<User, bool>> Filter => u => roles.Contains(u.UserRoleHd);
}
