using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Domain.Users;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Users.Repositories;

/// <summary>
/// Repository of the nVision users as Reporting reads them.
/// </summary>
public interface IUserRepository : IGenericRepository<User, int>
{
    /// <summary>
    /// The ids of every group the user belongs to, directly or through another group.
    /// </summary>
    Task<IReadOnlyCollection<int>> GetUserGroupIdsAsync(int userId, CancellationToken cancellationToken);

    /// <summary>
    /// The user as a DTO; null when the user is unknown or deleted.
    /// </summary>
    Task<UserDto?> GetUserDtoAsync(int userId, CancellationToken cancellationToken);

    /// <summary>
    /// The ids of the templates the user marked as favorites.
    /// </summary>
    Task<IReadOnlyCollection<Guid>> GetFavoriteTemplates(int userId);
}
