/*
 * Selects users whose Id is in the given collection; an empty collection matches no user.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Filter;

public sealed class UserIdsFilter(IReadOnlyCollection<int> ids) : IFilter<User>
{
    public Expression<Func<User, bool>> Filter => u => ids.Contains(u.Id);
}
