/*
 * Adds a lookup of the current user to an int-keyed User repository.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;

public interface IUserRepository : IGenericRepository<User, int>
{
    Task<User> GetCurrentUserAsync(CancellationToken cancellationToken);
}
