/*
 * Extension methods on IUserRepository load users together with their ongoing absence and that
 * absence's replacement user, either as a page matching a specification or as one user by id. Both
 * methods pass the same include tree, built by CreateOngoingAbsenceIncludes.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Filter;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;

internal static class UserRepositoryExtensions
{
    public static Task<PageResultV2<User>> GetWithOngoingAbsenceAsync(
        this IUserRepository repository,
        ISpecification<User> specification,
        CancellationToken cancellationToken)
    {
        return repository.GetAsync(specification, CreateOngoingAbsenceIncludes(), cancellationToken);
    }

    public static Task<User?> GetByIdWithOngoingAbsenceAsync(
        this IUserRepository repository,
        int id,
        CancellationToken cancellationToken)
    {
        return repository.GetByIdAsync(id, CreateOngoingAbsenceIncludes(), cancellationToken);
    }

    /// <summary>
    /// Each call builds a new include node and array, so ThenInclude never changes a tree another
    /// caller holds.
    /// </summary>
    internal static IIncludeTreeExpression<User>[] CreateOngoingAbsenceIncludes()
    {
        var ongoingAbsence = new IncludeSingle<User, OngoingAbsence>(u => u.OngoingAbsence);
        // ReplacementUser is loaded through the absence node, not from the user directly.
        ongoingAbsence.ThenInclude(a => a.ReplacementUser);

        return [ongoingAbsence];
    }
}
