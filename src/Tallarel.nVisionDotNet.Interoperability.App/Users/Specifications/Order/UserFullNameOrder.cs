using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Order;

/// <summary>
///     Orders users by full name (or user name when the full name is empty), then by id
/// </summary>
public sealed class UserFullNameOrder(bool asc = true) : AOrderThenOrder<User, string, int>(asc)
{
    /// <inheritdoc />
    public override Expression<Func<User, string>> OrderFunc =>
        user => string.IsNullOrEmpty(user.FullName) ? user.UserName : user.FullName;

    /// <inheritdoc />
    public override Expression<Func<User, int>> ThenOrderFunc => user => user.Id;
}
