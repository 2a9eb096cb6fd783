/*
 * Turns the optional filtering, ordering and paging values of a user query into the filter and
 * order objects a repository consumes. AsEnumerableFilters yields one IFilter<User> for each
 * filled filtering criterion, and OrderBy picks the direction of the full-name ordering.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Order;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications;

/// <summary>
///     Contains user specification method implementations <see cref="ISpecification{T}" />.
/// </summary>
public class UserSpecification : ISpecification<User>
{
    /// <inheritdoc />
    public int? Skip { get; set; }

    /// <inheritdoc />
    public int? Take { get; set; }

    /// <summary>
    ///     Gets or sets values used to filter set of users
    /// </summary>
    public UserFiltering? Filtering { get; set; }

    /// <summary>
    ///     Gets or sets values used to order set of users
    /// </summary>
    public UserOrdering? Order { get; set; }

    /// <inheritdoc />
    public IEnumerable<IFilter<User>> AsEnumerableFilters()
    {
        // Yielded before the null check, so deleted and merged users are excluded even when no
        // Filtering is set. As an iterator, the criteria below are read only when the sequence is
        // enumerated.
        yield return new NotDeletedNotMergedFilter();

        if (Filtering is null)
        {
            yield break;
        }

        if (Filtering.Activated is not null)
        {
            yield return new UserActivatedFilter(Filtering.Activated.Value);
        }

        if (Filtering.Enabled is not null)
        {
            yield return new UserEnabledFilter(Filtering.Enabled.Value);
        }

        if (Filtering.ReplacementUserId is not null)
        {
            yield return new ReplacementUserFilter(Filtering.ReplacementUserId);
        }

        if (Filtering.Id is not null)
        {
            yield return new UserIdsFilter(Filtering.Id);
        }

        // Only a true value adds a filter. False and null both leave absent and present users in
        // the result.
        if (Filtering.Absent is true)
        {
            yield return new AbsentUserFilter();
        }

        if (Filtering.UsersWithChatPermission is not null)
        {
            yield return new UserChatPermissionFilter(Filtering.UsersWithChatPermission.Value);
        }

        // A null or empty roles array adds no role filter.
        if (Filtering.Roles is { Length: > 0 })
        {
            yield return new UserRolesFilter(Filtering.Roles);
        }

        if (Filtering.Search is not null)
        {
            yield return new UserFullNameAndUserNameFilter(Filtering.Search);
        }
    }

    /// <inheritdoc />
    public IOrder<User> OrderBy()
    {
        // When no direction is set the order is ascending. Otherwise the direction that IsSet
        // reports is passed on, and ties on the name are broken by user id.
        var isSet = OrderDirectionExtensions.IsSet(Order?.FullName, out var ascending);
        return new UserFullNameOrder(!isSet || ascending);
    }
}
