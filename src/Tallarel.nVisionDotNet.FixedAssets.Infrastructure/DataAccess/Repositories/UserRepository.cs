/*
 * Generic repository for User rows keyed by int, extended with a lookup of the user behind the
 * current call. That lookup takes the id from the injected CallContext and loads the user together
 * with its department access.
 */
using MapsterMapper;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Repositories;

public sealed class UserRepository(IMapper mapper, FixedAssetDbContext dbContext, CallContext callContext)
    : GenericRepository<User, int, FixedAssetDbContext>(mapper, dbContext),
        IUserRepository
{
    private readonly CallContext _callContext = callContext;

    public async Task<User> GetCurrentUserAsync(CancellationToken cancellationToken)
    {
        var userId = _callContext.GetUserId();
        // Asks the base lookup to include HasAccessToDepartments, so the returned user carries its
        // department access.
        var user = await GetByIdAsync(userId,
            [
                new IncludeMany<User, UserDepartmentAccess>(u => u.HasAccessToDepartments)
            ],
            cancellationToken);

        // A call whose user id has no row throws instead of returning null, so callers never get
        // null.
        if (user == null)
        {
            throw new InvalidOperationException("Current user not found in the database.");
        }

        return user;
    }
}
