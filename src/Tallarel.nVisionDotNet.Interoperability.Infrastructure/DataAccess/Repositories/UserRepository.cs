/*
 * Extends the generic User repository with reads of two link collections, merged users and
 * department access, always reached through users not marked deleted. Each read comes as a pair:
 * an unexecuted IQueryable that callers can filter further, and an async method that runs it with
 * ToArrayAsync.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Repositories;

public sealed class UserRepository(IMapper mapper, InteroperabilityDbContext dbContext)
    :  GenericRepository<User, int, InteroperabilityDbContext>(mapper, dbContext), IUserRepository
{
    /// <summary>
    /// SelectMany flattens each remaining user's UsersMerged rows into one query; only the owning
    /// user's Deleted flag is tested, nothing on the link rows.
    /// </summary>
    public IQueryable<UserUserMerged> GetAllMergeRelationsQuery()
        => DbSet
            .Where(x => !x.Deleted)
            .SelectMany(x => x.UsersMerged);

    public async Task<ICollection<UserUserMerged>> GetAllMergeRelations(CancellationToken cancellationToken)
        => await GetAllMergeRelationsQuery().ToArrayAsync(cancellationToken);

    public IQueryable<UserDepartmentAccess> GetAllUserDepartmentAccessQuery()
        => DbSet
            .Where(x => !x.Deleted)
            .SelectMany(x => x.HasAccessToDepartments);

    public async Task<ICollection<UserDepartmentAccess>> GetAllUserDepartmentAccess(CancellationToken cancellationToken)
        => await GetAllUserDepartmentAccessQuery().ToArrayAsync(cancellationToken);

    /// <summary>
    /// The user filter is added after flattening, so it runs in the same SQL query; an unknown or
    /// deleted user id gives an empty array rather than an error.
    /// </summary>
    public async Task<ICollection<UserDepartmentAccess>> GetUserDepartmentAccess(int userId, CancellationToken cancellationToken)
        => await GetAllUserDepartmentAccessQuery().Where(x => x.UserId == userId).ToArrayAsync(cancellationToken);
}
