/*
 * Answers user-related reporting queries (group ids, a mapped user DTO, favourite template ids),
 * each as one query on the injected context. The generic base gets the same mapper and context, so
 * these queries and the inherited data access share one context.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Domain.Users;
using Tallarel.nVisionDotNet.Reporting.App.Features.Users.Repositories;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Repositories;

/// <summary>
/// Users keyed by int; all data access comes from the generic repository over the shared scoped
/// context.
/// </summary>
internal sealed class UserRepository : GenericRepository<User, int, NVisionDbContext>, IUserRepository
{
    private readonly IMapper _mapper;
    private readonly NVisionDbContext _dbContext;

    public UserRepository(IMapper mapper, NVisionDbContext dbContext) : base(mapper, dbContext)
    {
        _mapper = mapper;
        _dbContext = dbContext;
    }

    /// <summary>
    /// Lists every group id linked to the user, or an empty list. Unlike the DTO lookup, it applies
    /// no deleted filter.
    /// </summary>
    public async Task<IReadOnlyCollection<int>> GetUserGroupIdsAsync(int userId, CancellationToken cancellationToken) =>
        await _dbContext.UserAllGroups.Where(x => x.UserId == userId).Select(x => x.UserGroupId).ToListAsync(cancellationToken);

    public async Task<UserDto?> GetUserDtoAsync(int userId, CancellationToken cancellationToken)
    {
        // A soft-deleted user is treated as missing, so callers get null as for an unknown id.
        var user = await _dbContext.Users.FirstOrDefaultAsync(x => x.Id == userId && !x.Deleted, cancellationToken);
        return user is null ? null : _mapper.Map<UserDto>(user);
    }

    /// <summary>
    /// Distinct collapses repeated favourite rows for one template. This query takes no
    /// cancellation token.
    /// </summary>
    public async Task<IReadOnlyCollection<Guid>> GetFavoriteTemplates(int userId) =>
        await _dbContext.FavoriteReports.Where(x => x.UserId == userId).Select(x => x.TemplateId).Distinct().ToListAsync();
}
